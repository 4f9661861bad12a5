// Stand-in for the audio manager (DarkTonic.MasterAudio): only the members the game calls, written from its callers.
// No sound is played; it keeps the music playlists.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DarkTonic.MasterAudio
{
    /// <summary>
    /// The scene's audio manager (Instance is set on Awake) with its music playlists.
    /// </summary>
    public class MasterAudio : MonoBehaviour
    {
        public List<Playlist> musicPlaylists = new List<Playlist>();

        public static MasterAudio Instance { get; private set; }

        private void Awake()
        {
            Instance = this;
        }

        /// <summary>
        /// A named list of songs.
        /// </summary>
        [Serializable]
        public class Playlist
        {
            public string playlistName;
            public List<MusicSetting> MusicSettings = new List<MusicSetting>();
        }
    }

    /// <summary>
    /// One song of a playlist.
    /// </summary>
    [Serializable]
    public class MusicSetting
    {
        public AudioClip clip;
        public string songName;
        public string alias;
        public bool isLoop;
    }
}
