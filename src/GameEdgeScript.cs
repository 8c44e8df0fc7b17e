/*
 * Draws one graph edge: the LineRenderer gets the texture chosen by index from TextureOptions and
 * the given points as its vertices.
 */
using UnityEngine;

public class GameEdgeScript : MonoBehaviour
{
    [SerializeField] private Texture2D[] TextureOptions;
    [SerializeField] private LineRenderer ChildLineRenderer;
    
    public void SetSprite(int pos, Vector3[] points)
    {
        var texture2D = TextureOptions[pos];
        ChildLineRenderer.material.mainTexture = texture2D;
        ChildLineRenderer.positionCount = points.Length;
        ChildLineRenderer.SetPositions(points);
    }

}
