/*
 * Defines a serializable song record with a name, koreography, price, BPM group and difficulty. As
 * a purchase item its Id is its Name, so two songs with equal names share an Id. SongNames holds
 * fixed display names for three songs.
 */
using System;
using FullInspector;
using SonicBloom.Koreo;
using UnityEngine;

[Serializable]
public class  SBB_Song : ISong, IPurchaseItem
{
    #region Overrides
    string IPurchaseItem.Id { get { return Name; } }
    #endregion

    public string Name { get; protected set; }
    public Koreography Koreography { get; protected set; }
    public int Price { get; protected set; }
    public BPMGroups Bpm { get; protected set; }
    public SessionDifficultySettings Difficulty { get; protected set; }
}

public class SongNames
{
    public static string BlueLatency {get { return "Blue Latency"; }}
    public static string RaveCereal {get { return "Rave Cereal"; }}
    public static string LightTie {get { return "Light Tie"; }}
}
