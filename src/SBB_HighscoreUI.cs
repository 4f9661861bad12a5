/*
 * Shows the best score for the selected song on the attached Text. At session end it writes
 * DefaultPrefix plus the stored highscore for that song's name. An OnNewHighscore relay event
 * instead writes NewHighscorePrefix plus the event's value and starts an endlessly looping scale
 * punch, which OnReset kills.
 */
using DG.Tweening;
using Plugins.AER.Scripts;
using UnityEngine;
using UnityEngine.UI;

public class SBB_HighscoreUI : SBB_BaseBehavior {
    #region fields
    private Text _textContainer;
    public string DefaultPrefix = "BEST: ";
    public string NewHighscorePrefix = "NEW BEST: ";
    #endregion

    #region methods
    protected override void Awake() {
        base.Awake();

        _textContainer = GetComponent<Text>();
        AdvancedEventRelay.Instance.SubscribeToEvent(SBB_PlayerEvents.OnNewHighscore, HandleNewHighscoreEvent);
    }

    protected override void OnSessionEnded(SBB_GameSession session, EndOfSessionResult result) {
        IHighscoreKeeper player = session.Player.GetPlayerComponent<IHighscoreKeeper>();
        ISong song = session.Player.GetPlayerComponent<ISongSelector>().SelectedSong;

        _textContainer.text = DefaultPrefix + player.GetHighscore(song.Name);
    }

    protected override void OnReset() {
        transform.DOKill();
    }

    private void HandleNewHighscoreEvent(AdvancedEventArgs args) {
        // The payload goes through Convert.ToInt32, so it must be a value that converts to an int.
        _textContainer.text = NewHighscorePrefix + System.Convert.ToInt32(args.EventArgs);
        transform.DOPunchScale(Vector3.one * 0.1f, 3f, 10, 1).SetLoops(-1);
    }
    #endregion
}
