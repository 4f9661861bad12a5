using Plugins.AER.Scripts;
using UnityEngine;
using com.ootii.Messages;

/// <summary>
/// The scene's one game session: plays the selected song, turns the player's moves into good or
/// bad beats, and ends when the ball dies.
/// </summary>
public class SBB_GameSession : SBB_BaseBehavior
{
    #region fields
    [SerializeField]
    private GameObject _hero;

    private bool _isRunning;
    private int _badBeatsConsumed;
    #endregion

    #region properties
    public SBB_Player Player { get { return Singleton<SBB_Player>.Instance; } }
    public GameObject Hero { get { return _hero; } }
    public SBB_KoreographyTrack MovementTrack { get; protected set; }
    public int DelayedSampleTime { get { return MovementTrack.Koreography.GetLatestSampleTime(); } }
    public Observable<int> TotalGoodBeatsConsumed { get; protected set; }

    private SBB_Song SelectedSong
    {
        get { return Player.GetPlayerComponent<ISongSelector>().SelectedSong as SBB_Song; }
    }
    #endregion

    #region Lifecycle
    protected override void Awake()
    {
        base.Awake();

        TotalGoodBeatsConsumed = new Observable<int>(0);
        MessageDispatcher.AddListener(BeatBallEvents.BeatBallDied, HandleBeatBallDied);
    }

    /// <summary>
    /// The session is only initialized here; it begins with the first RestartGameSession.
    /// </summary>
    private void Start()
    {
        InitializeSession();
    }
    #endregion Lifecycle

    #region methods
    public void RestartGameSession()
    {
        AdvancedEventRelay.Instance.BroadcastEvent(SBB_GameSessionEvents.SessionReset, this, null);
        TotalGoodBeatsConsumed.Value = 0;
        _badBeatsConsumed = 0;

        InitializeSession();
        // Restarts the song's timings now, so the session plays the song from its beginning.
        MovementTrack.Reset();

        _isRunning = true;
        AdvancedEventRelay.Instance.BroadcastEvent(SBB_GameSessionEvents.SessionBegan, this, null);
    }

    /// <summary>
    /// A move on a beat moves the hero; any other move is a bad beat, sent to the hero, whose
    /// lives decide if it dies.
    /// </summary>
    public void Move(Vector2 direction)
    {
        if (!_isRunning)
            return;

        if (MovementTrack.TryConsumeEventInsideHitWindow())
        {
            TotalGoodBeatsConsumed.Value++;
            Hero.GetComponent<TweenBasedMotor>().Move(direction);
            return;
        }

        _badBeatsConsumed++;
        MessageDispatcher.SendMessage(this, Hero, BadBeat.ConsumedEvent, null, 0f);
    }

    private void InitializeSession()
    {
        var song = SelectedSong;
        MovementTrack = new SBB_KoreographyTrack(song.Koreography, TrackNames.Beat.ToString(), song.Difficulty.HitWindowInMs);
        AdvancedEventRelay.Instance.BroadcastEvent(SBB_GameSessionEvents.SessionInitialized, this, null);
    }

    private void HandleBeatBallDied(IMessage message)
    {
        if (!_isRunning)
            return;

        _isRunning = false;

        int beats = TotalGoodBeatsConsumed;
        var reward = new BeatReward(beats);
        // Listeners may add multipliers to the reward before it is paid out.
        AdvancedEventRelay.Instance.BroadcastEvent(SBB_BeatRewardEvents.OnPreGrantReward, this, reward);
        Player.TotalCollectedBeats.Value += reward.Amount;

        var song = SelectedSong;
        var highscoreKeeper = Player.GetPlayerComponent<IHighscoreKeeper>();
        var highscore = highscoreKeeper.GetHighscore(song.Name);

        // More than one bad beat means a shield absorbed one before the ball died.
        BBZ_Analytics.Instance.LevelFail(song.Name, beats, _badBeatsConsumed > 1, reward.IsMultiplied, highscore);

        var result = new EndOfSessionResult { BeatsCollectedInSession = beats, BeatPreviousHighscore = beats > highscore };
        AdvancedEventRelay.Instance.BroadcastEvent(SBB_GameSessionEvents.SessionEnded, this, result);

        // Recorded after the end is broadcast, so the new best text is shown over the end text.
        highscoreKeeper.CheckForHighscore(song.Name, beats);
    }
    #endregion
}
