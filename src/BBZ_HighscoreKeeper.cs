/*
 * A player component that stores per-item high scores in prefs under a shared key prefix and
 * registers itself with the player in Awake. CheckForHighscore overwrites the stored value only
 * for a strictly greater score and then broadcasts the new-highscore event.
 * GetCurrentSongHighscore looks up the selected song by its name.
 */
using Plugins.AER.Scripts;
using UnityEngine;


public class BBZ_HighscoreKeeper : MonoBehaviour, IHighscoreKeeper, IPlayerComponent {
    private const string HighScorePrefPrefix = "BBZ_Highscore_";

    private ObservablePrefDictionary<ObservablePrefInt, int> _records;

    private void Awake() {
        _records = new ObservablePrefDictionary<ObservablePrefInt, int>(HighScorePrefPrefix);
        Singleton<SBB_Player>.Instance.AddPlayerComponent(this);
    }

    public int GetCurrentSongHighscore() {
        var song = Player.GetPlayerComponent<ISongSelector>().SelectedSong;

        var score = _records[song.Name].Value;
        return score;
    }

    public int GetHighscore(string itemName) {
        int score = _records[itemName];
        return score;
    }

    public bool CheckForHighscore(string itemName, int score) {

        // An equal score is not a record, so it neither overwrites the stored value nor broadcasts
        // the event.
        var isNewHighscore = score > _records[itemName].Value;
        if (isNewHighscore) {
            _records[itemName].Value = score;
            AdvancedEventRelay.Instance.BroadcastEvent(SBB_PlayerEvents.OnNewHighscore, this, score);
        }

        return isNewHighscore;
    }

    public SBB_Player Player { get; set; }
}
