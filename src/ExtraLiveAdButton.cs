/*
 * A toggle button that trades a watched rewarded ad for extra lives in the next game session. A
 * finished ad sets an instance flag and turns the toggle on. When a session begins, the flag gives
 * the hero's life source the configured lives, and it is then cleared unless the no-ads product is
 * owned. Owning no-ads sets the flag at Start, and the remove-ads message also sets it. The toggle
 * shows the flag each time the owning panel finishes opening.
 */
using Plugins.AER.Scripts;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class ExtraLiveAdButton : ToggleButton {
    [SerializeField]
    private DoozyUI.UIElement _ownerPanel;

    private bool ExtraLivesEnabled { get; set; }
    private static bool AlwaysEnabled { get { return SIS.DBManager.isPurchased(BBZ_IAPKeys.NoAds); } }

    [SerializeField]
    private int _extraLives = 1;

    #region Lifecycle
    protected override void Awake() {
        base.Awake();
        _ownerPanel.OnInAnimationsFinish.AddListener(OnParentPanelOpen);
        AdvancedEventRelay.Instance.SubscribeToEvent(SBB_GameSessionEvents.SessionBegan, HandleSessionBeganEvent);
        com.ootii.Messages.MessageDispatcher.AddListener(BBZ_Messages.RemoveAds, HandleRemoveAdsMessage);
    }

    private void Start() {
        if (AlwaysEnabled) {
            ExtraLivesEnabled = true;
        }
    }
    #endregion Lifecycle

    #region MessageHandlers
    private void HandleRemoveAdsMessage(com.ootii.Messages.IMessage message) {
        ExtraLivesEnabled = true;
    }
    #endregion MessageHandlers

    #region EventHandlers
    private void HandleSessionBeganEvent(AdvancedEventArgs args) {
        if (!ExtraLivesEnabled) return;

        // The hero must carry an ILifeSource component for the next line to work.
        var lifeSource = Singleton<SBB_GameSession>.Instance.Hero.GetComponent<ILifeSource>();
        // BeatBallExtraLives adds the absolute value, so a negative setting would still add lives.
        lifeSource.GiveExtraLives(_extraLives);

        if (!AlwaysEnabled) {
            ExtraLivesEnabled = false;
        }
    }
    private void OnParentPanelOpen() {
        SetState(ExtraLivesEnabled ? ToggleState.On : ToggleState.Off);
    }
    #endregion EventHandlers

    #region EventListeners
    protected override void HandleOnClickEvent() {
        Debug.Log("Click Clack Clock Motherfucker!");
        // Lives are already granted for the next session, so no second ad is shown.
        if (ExtraLivesEnabled) return;

        var request = AdPlayer.Instance.SendShowAdRequest(new UnityRewardedAdvertisement(HandleShowResult));
        Debug.Log(request.Status);
    }

    private void HandleShowResult(ShowResult result) {
        switch (result) {
            case ShowResult.Finished: {
                ExtraLivesEnabled = true;
                SetState(ToggleState.On);
                // Example: 1 gives "1 more life" and 2 gives "2 more lives"; 0 also reads "life".
                DoozyUI.UIManager.Instance.ShowInfoPanel("Next round you will have " + _extraLives + " more " + (_extraLives <= 1 ?"life" : "lives")); 
                break;
            }
            // Skipped and Failed leave the flag off, so no lives are granted.
            case ShowResult.Skipped: {
                Debug.LogWarning("Video was skipped - Do NOT reward the player");
                break;
            }
            case ShowResult.Failed: {
                Debug.LogError("Video failed to show");
                break;
            }
        }
    }
    #endregion EventListeners
}
