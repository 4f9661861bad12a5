/*
 * A toggle button that lets the player watch a rewarded ad so the next beat reward gets a
 * multiplier. A click requests an ad only while the multiplier is off. A finished ad sets the
 * static MultiplierEnabled flag and turns the toggle on. Just before a reward is granted, the
 * handler adds the multiplier to it and clears the flag unless the no-ads product is owned. Owning
 * no-ads sets the flag at Start, and the toggle is refreshed from the flag each time the owning
 * panel finishes opening.
 */
using System;
using Plugins.AER.Scripts;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using com.ootii.Messages;

public class AdMultiplierButton : ToggleButton {
    [SerializeField]
    private BeatRewardMultiplier _multiplier;
    [SerializeField]
    private Text _multiplierLabel;
    [SerializeField]
    private DoozyUI.UIElement _ownerPanel;
    /// <summary>
    /// Static, so every instance of this button reads and writes the same flag.
    /// </summary>
    public static bool MultiplierEnabled { get; protected set; }
    /// <summary>
    /// Evaluated on every read, so a purchase made after Start still counts at the next reward.
    /// </summary>
    private static bool AlwaysEnabled { get { return SIS.DBManager.isPurchased(BBZ_IAPKeys.NoAds); } }

    #region Lifecycle
    protected override void Awake() {
        base.Awake();
        _multiplierLabel.text = "x" + _multiplier.Multiplier;
        _ownerPanel.OnInAnimationsFinish.AddListener(OnParentPanelOpen);
        AdvancedEventRelay.Instance.SubscribeToEvent(SBB_BeatRewardEvents.OnPreGrantReward, HandlePreGrantRewardEvent);
        MessageDispatcher.AddListener(BBZ_Messages.RemoveAds, HandleRemoveAdsMessage);
    }

    private void Start() {
        if (AlwaysEnabled) {
            MultiplierEnabled = true;
        }
    }
#endregion Lifecycle

#region MessageHandlers
    private void HandleRemoveAdsMessage(IMessage message) {
        MultiplierEnabled = true;
    }
#endregion MessageHandlers

#region EventHandlers
    private void OnParentPanelOpen() {
        SetState(MultiplierEnabled ? ToggleState.On : ToggleState.Off);
        _multiplierLabel.text = "x" + _multiplier.Multiplier;
    }

    private void HandlePreGrantRewardEvent(AdvancedEventArgs args) {
        // Without a watched ad or the no-ads purchase there is nothing to apply.
        if (!MultiplierEnabled) return;

        // Assumes the event payload is a BeatReward; any other payload type makes this cast throw.
        var reward = (BeatReward) args.EventArgs;
        reward.AddMultiplier(_multiplier);
        if (!AlwaysEnabled) {
            MultiplierEnabled = false;
        }
        // The toggle goes off even when AlwaysEnabled keeps the flag set; the next panel opening
        // turns it back on through OnParentPanelOpen.
        SetState(ToggleState.Off);
    }
#endregion EventHandlers

#region EventListeners
    protected override void HandleOnClickEvent() {
        // Already enabled, so no second ad is shown.
        if (MultiplierEnabled) return;

        var request = AdPlayer.Instance.SendShowAdRequest(new UnityRewardedAdvertisement(HandleShowResult));
        Debug.Log(request.Status);
    }

    private void HandleShowResult(ShowResult result) {
        // Only a finished ad grants the multiplier; Skipped and Failed just log.
        switch (result) {
            case ShowResult.Finished: {
                Debug.Log("[" + GetType().Name + "]Finished watching ad");
                EnableMultiplier();
                DoozyUI.UIManager.Instance.ShowInfoPanel("Next round you will receive <size=50>x" + _multiplier.Multiplier + "</size> more beat coins!");
                break;
            }
            case ShowResult.Skipped: {
                Debug.Log("[" + GetType().Name + "]Ad skiped");
                break;
            }
            case ShowResult.Failed: {
                Debug.Log("[" + GetType().Name + "]Failed to show ad");
                break;
            }
        }
    }
#endregion EventListeners
    private void EnableMultiplier() {
        MultiplierEnabled = true;
        SetState(ToggleState.On);
    }
}
