/// <summary>
/// Holds the song the player has chosen to play.
/// </summary>
public interface ISongSelector : IObservable<ISongSelectorObserver>
{
    ISong SelectedSong { get; }
    SBB_Player Player { get; }
    void SelectSong(ISong song);
}
