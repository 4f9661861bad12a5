/*
 * Keeps the singleton asset's song list and answers lookups by BPM group or exact name.
 */
using System.Collections.Generic;
using System.Linq;
using FullInspector;
using UnityEngine;

public class SBB_SongDatabase : ScriptableObjectSingleton<SBB_SongDatabase>
{
    [SerializeField]
    public List<SBB_Song> SongList { get; protected set; }

    public SBB_Song GetRandomSongFromBpmGroup(BPMGroups group)
    {
        List<SBB_Song> songsFromGroup = SongList.Where(song => song.Bpm.Equals(group)).ToList();
        // The upper bound of Random.Range with ints is exclusive. An empty group therefore gives
        // Range(0, 0) = 0, and indexing an empty list with it throws.
        return songsFromGroup[Random.Range(0, songsFromGroup.Count)];
    }

    public SBB_Song GetSongWithName(string songName)
    {
        // This is a case-sensitive exact match that returns null when no song has the name.
        return SongList.FirstOrDefault(song => song.Name.Equals(songName));
    }
}
