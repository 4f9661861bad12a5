using System.Collections.Generic;
using System.Linq;
using Plugins.AER.Scripts;

/// <summary>
/// The player: holds its beat coins and the player components that registered with it.
/// </summary>
public class SBB_Player : Singleton<SBB_Player>
{
    private const string TotalCollectedBeatsPrefKey = "SBB_TotalCollectedBeats";

    // Created with the object, so components may register before this Awake has run.
    private readonly List<IPlayerComponent> _playerComponents = new List<IPlayerComponent>();

    public bool HasSeenFtuThisSession { get; set; }
    public ObservablePrefInt TotalCollectedBeats { get; protected set; }

    protected override void Awake()
    {
        base.Awake();

        TotalCollectedBeats = new ObservablePrefInt(TotalCollectedBeatsPrefKey);
        TotalCollectedBeats.OnValueChanged += HandleTotalCollectedBeatsChanged;
    }

    public void AddPlayerComponent(IPlayerComponent playerComponent)
    {
        _playerComponents.Add(playerComponent);
        playerComponent.Player = this;
    }

    /// <summary>
    /// The first registered component that is a T, or null when there is none.
    /// </summary>
    public T GetPlayerComponent<T>()
    {
        return _playerComponents.OfType<T>().FirstOrDefault();
    }

    private void HandleTotalCollectedBeatsChanged()
    {
        AdvancedEventRelay.Instance.BroadcastEvent(SBB_PlayerEvents.OnReceivedBeats, this, TotalCollectedBeats.Value);
    }
}
