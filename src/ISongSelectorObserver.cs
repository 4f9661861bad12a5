/// <summary>
/// Told each time an ISongSelector selects a song.
/// </summary>
public interface ISongSelectorObserver
{
    void OnSongSelected(ISongSelector selector);
}
