/*
 * Holds the player's current song and notifies subscribed observers on each selection. Awake
 * registers the selector with the SBB_Player singleton, which must already exist, and looks up the
 * starting song by name in the song database.
 */
using SonicBloom.Koreo;
using UnityEngine;

/// <summary>
/// Keeps the player's selected song, starting with Blue Latency from the song database.
/// </summary>
public class BBZ_SongSelector : MonoBehaviour, ISongSelector, IPlayerComponent
{
    public SBB_Player Player { get; set; }
    public ISong SelectedSong { get; protected set; }

    public Koreography CurrentClipKoreography
    {
        // The cast assumes the selected song is an SBB_Song, as all songs built by GameScene are;
        // another ISong throws InvalidCastException, and a null selection throws on reading
        // Koreography.
        get { return ((SBB_Song) SelectedSong).Koreography; }
    }

    private void Awake()
    {
        Singleton<SBB_Player>.Instance.AddPlayerComponent(this);
        SelectedSong = ScriptableObjectSingleton<SBB_SongDatabase>.Instance.GetSongWithName(SongNames.BlueLatency);
    }

    public void SelectSong(ISong song)
    {
        SelectedSong = song;
        // Observers are notified even if the song did not change, and the selection is stored
        // before they run, so they read the new value.
        OnSongSelected(this);
    }

    #region observer pattern
    private delegate void SongSelectorEvent(ISongSelector selector);
    private event SongSelectorEvent SongSelected;

    public void AddObserver(ISongSelectorObserver observer)
    {
        SongSelected += observer.OnSongSelected;
    }

    public void RemoveObserver(ISongSelectorObserver observer)
    {
        SongSelected -= observer.OnSongSelected;
    }

    protected virtual void OnSongSelected(ISongSelector selector)
    {
        if (SongSelected != null)
            SongSelected(selector);
    }
    #endregion
}
