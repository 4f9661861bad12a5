using FullInspector;
using Plugins.AER.Scripts;

/// <summary>
/// Base for behaviours that follow the game session: override the On... methods to react to it.
/// </summary>
public class SBB_BaseBehavior : BaseBehavior
{
    protected override void Awake()
    {
        base.Awake();

        var relay = AdvancedEventRelay.Instance;
        relay.SubscribeToEvent(SBB_GameSessionEvents.SessionInitialized, args => OnSessionInitialized((SBB_GameSession) args.EventSender));
        relay.SubscribeToEvent(SBB_GameSessionEvents.SessionBegan, args => OnSessionBegan((SBB_GameSession) args.EventSender));
        relay.SubscribeToEvent(SBB_GameSessionEvents.SessionEnded, args => OnSessionEnded((SBB_GameSession) args.EventSender, (EndOfSessionResult) args.EventArgs));
        relay.SubscribeToEvent(SBB_GameSessionEvents.SessionReset, args => OnReset());
    }

    protected virtual void OnSessionInitialized(SBB_GameSession session)
    {
    }

    protected virtual void OnSessionBegan(SBB_GameSession session)
    {
    }

    protected virtual void OnSessionEnded(SBB_GameSession session, EndOfSessionResult result)
    {
    }

    protected virtual void OnReset()
    {
    }

    /// <summary>
    /// What a session ended with; sent as the args of SessionEnded.
    /// </summary>
    public class EndOfSessionResult
    {
        public int BeatsCollectedInSession { get; set; }
        public bool BeatPreviousHighscore { get; set; }
    }
}
