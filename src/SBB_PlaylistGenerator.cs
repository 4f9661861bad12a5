/*
 * Builds a MasterAudio playlist named SBB_Playlist from the song database. Each song becomes one
 * looping entry, using its Koreography source clip and its name as both song name and alias. The
 * playlist is installed on the MasterAudio instance, replacing a playlist with the same name.
 */
using System.Collections.Generic;
using System.Linq;
using DarkTonic.MasterAudio;
using FullInspector;

/// <summary>
/// Creates a playlist from all songs in a songList
/// </summary>
public class SBB_PlaylistGenerator : Singleton<SBB_PlaylistGenerator>
{
    [InspectorButton]
    public void GeneratePlaylist()
    {
        CreatePlaylist("SBB_Playlist", ScriptableObjectSingleton<SBB_SongDatabase>.Instance.SongList);
    }
    
    private static MasterAudio.Playlist CreatePlaylist(string playlistName, List<SBB_Song> songs)
    {
        var playlist = new MasterAudio.Playlist {playlistName = playlistName};

        List<MusicSetting> musicSettings = songs.Select(song => new MusicSetting
        {
            clip = song.Koreography.SourceClip,
            songName = song.Name,
            alias = song.Name,
            isLoop = true
        }).ToList();

        playlist.MusicSettings = musicSettings;

        MasterAudio instance = MasterAudio.Instance;

        MasterAudio.Playlist existingPlaylist = instance.musicPlaylists.FirstOrDefault(p => p.playlistName.Equals(playlistName));

        // Removing the old playlist before adding keeps repeated generation from piling up copies
        // under the same name.
        if(existingPlaylist != null)
        {
            instance.musicPlaylists.Remove(existingPlaylist);
        }

        instance.musicPlaylists.Add(playlist);
        return playlist;
    }
}
