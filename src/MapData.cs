/*
 * Asset holding one map as JSON and a selection flag.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "MapData", menuName = "Map")]
public class MapData : ScriptableObject
{
    public string jsonData;
    public bool mapSelected;
}
