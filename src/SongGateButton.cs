/*
 * Purchase gate for a song. While locked it shows a price label filled from the song's price, and
 * while unlocked it shows a play image. Passing the purchase test hides the main menu and shows
 * the HUD in the InGame category. It also shows the how-to-play panel the first time in this
 * player session, selects the song and restarts the game session.
 */
using DoozyUI;
using UnityEngine;
using UnityEngine.UI;

public class SongGateButton : PurchaseGateButton
{
    #region constants
    private const string UiCategory = "InGame";
    private const string MainMenuName = "Main Menu";
    private const string HudName = "HUD";
    private const string FtuName = "How to Play";
    #endregion

    #region fields
    [SerializeField]
    private SBB_GameSession _session;

    [SerializeField]
    private Image _playImage;

    [SerializeField]
    private GameObject _priceLabel;
    #endregion

    #region properties
    private SBB_Song SongToLoad
    {
        get { return ItemToBuy as SBB_Song; }
    }
    #endregion

    #region methods
    protected override void Awake()
    {
        base.Awake();

        // The serialized value is replaced here by the singleton session.
        _session = Singleton<SBB_GameSession>.Instance;
    }

    protected override void OnPurchaseTestPassed()
    {
        UIManager.HideUiElement(MainMenuName, UiCategory);
        UIManager.ShowUiElement(HudName, UiCategory);

        // ShowFtu sets HasSeenFtuThisSession, so later plays skip the panel while that flag stays
        // true.
        if (!Singleton<SBB_Player>.Instance.HasSeenFtuThisSession)
            ShowFtu();

        // The song is selected before RestartGameSession runs, so the selection is already in
        // place when the session restarts.
        SelectSong(SongToLoad);

        _session.RestartGameSession();
    }

    private static void ShowFtu()
    {
        UIManager.ShowUiElement(FtuName, UiCategory);
        Singleton<SBB_Player>.Instance.HasSeenFtuThisSession = true;
    }

    protected override void OnGateButtonLocked()
    {
        ShowPriceLabel(true);
        ShowPlayImage(false);
    }

    protected override void OnGateButtonUnlocked()
    {
        ShowPriceLabel(false);
        ShowPlayImage(true);
    }

    private void SelectSong(ISong song)
    {
        Singleton<SBB_Player>.Instance
            .GetPlayerComponent<ISongSelector>()
            .SelectSong(song);
    }

    private void ShowPriceLabel(bool show)
    {
        if (show)
            _priceLabel.GetComponentInChildren<Text>().text = SongToLoad.Price.ToString();

        _priceLabel.gameObject.SetActive(show);
    }

    private void ShowPlayImage(bool show)
    {
        _playImage.gameObject.SetActive(show);
    }
    #endregion
}
