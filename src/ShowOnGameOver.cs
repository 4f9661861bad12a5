/*
 * At session end, activates and shows the highscore menu when the previous best was beaten with
 * more than 10 beats; otherwise it shows the game-over menu.
 */
using DoozyUI;
using UnityEngine;

public class ShowOnGameOver : SBB_BaseBehavior
{
    #region fields
    [SerializeField]
    private UIElement _gameOverMenu;

    [SerializeField]
    private UIElement _highScoreMenu;
    #endregion

    #region methods
    protected override void OnSessionEnded(SBB_GameSession session, EndOfSessionResult result)
    {
        // For example, a new best of 8 beats still shows the game-over menu.
        if (result.BeatPreviousHighscore && result.BeatsCollectedInSession > 10)
        {
            Show(_highScoreMenu);
        }
        else
        {
            Show(_gameOverMenu);
        }
    }

    private void Show(UIElement uiElement)
    {
        uiElement.gameObject.SetActive(true);
        uiElement.Show(false);
    }
    #endregion
}
