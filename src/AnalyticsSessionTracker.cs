/*
 * Counts app sessions and reports their start and length to analytics, driven by the app pause
 * callback. Resuming while no session runs begins one: it increments a persisted session counter
 * and sends a game-start event. Pausing while one runs sends a game-end event with the top UI
 * element name and the elapsed minutes. A pause the game causes itself, announced by the
 * share-score or show-ad message, is skipped so it does not split the session.
 */
using Plugins.AER.Scripts;
using UnityEngine;
using com.ootii.Messages;

public class AnalyticsSessionTracker : Singleton<AnalyticsSessionTracker>
{
    private const string TotalSessionCountPrefKey = "total_sessions";

    private ObservablePrefInt _totalSessionCountPref;
    private float _startTime;
    private bool _sessionIsRunning;
    private bool _gameInducedPause;

    /// <summary>
    /// Creates the pref wrapper on first read, so the count can be read before any session has
    /// begun.
    /// </summary>
    public int TotalSessions
    {
        get
        {
            if (_totalSessionCountPref == null) {
                _totalSessionCountPref = new ObservablePrefInt(TotalSessionCountPrefKey);
            }
            return _totalSessionCountPref.Value;
        }
    }

    #region Lifecycle
    protected override void Awake() {
        base.Awake();
        MessageDispatcher.AddListener(BBZ_Messages.OnPreShareScore, message => OnPreGameInducedPause());
        MessageDispatcher.AddListener(BBZ_Messages.OnPreShowAd, message => OnPreGameInducedPause());
    }
#endregion Lifecycle

#region EventHandlers
    private void OnPreGameInducedPause() {
        _gameInducedPause = true;
    }
#endregion EventHandlers
    
#region OSCallbacks
    private void OnApplicationPause(bool paused) {
        // The flag is consumed by the first pause callback after the message. The resume that
        // follows is then ignored, because the session is still marked as running.
        if (_gameInducedPause) {
            _gameInducedPause = false;
            return;
        }

        if (paused) {

            if (_sessionIsRunning) {
                OnGameSessionEnded();
            }
        }
        else {

            if (!_sessionIsRunning) {
                OnGameSessionBegan();
            }
        }
    }
#endregion OSCallbacks

#region Analytics

    protected virtual void OnGameSessionBegan() {
        _sessionIsRunning = true;
        _startTime = Time.time;

        _totalSessionCountPref = new ObservablePrefInt(TotalSessionCountPrefKey);
        _totalSessionCountPref.Value += 1;

        BBZ_Analytics.Instance.GameStart(_totalSessionCountPref.Value);
    }

    protected virtual void OnGameSessionEnded() {
        var endTime = Time.time;
        // Example: started at Time.time 30 and ended at 150 gives 120 / 60 = 2.
        var elapsed = (endTime - _startTime) / 60; //in minutes

        BBZ_Analytics.Instance.GameEnded(DoozyUI.UIManager.Instance.GetTopElementName(), _totalSessionCountPref.Value, elapsed);
        _sessionIsRunning = false;
    }
#endregion Analytics
}
