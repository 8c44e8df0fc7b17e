/*
 * Holds in-memory factory delegates that create the fantom and detectives; Unity does not
 * serialize these properties.
 */
using System;
using UnityEngine;

[CreateAssetMenu(fileName = "FactoryMethods", menuName = "Persistence")]
public class PlayerFactoryMethods : ScriptableObject
{
    public Func<GameGraphScript, IFantom> FantomFactoryMethod { get; set; }

    public Func<GameGraphScript, IDetectives> DetectivesFactoryMethod { get; set; }
}
