/*
 * Extension methods on DoozyUI's UIManager for shared panels in the InGame category. ShowInfoPanel
 * takes the first element named Info Prompt, sets its close-button animation, optional close
 * callback and message, then activates and shows it. The loading screen is shown or hidden by
 * name. The top element is the first entry of the visible-elements list. The uiManager argument
 * only enables the call syntax; the work goes through UIManager's static methods.
 */
using System;
using DoozyUI;
using UnityEngine;

public static class UIManagerExtensions
{
    #region constants
    private const string UiCategory = "InGame";
    private const string InfoPromptName = "Info Prompt";
    private const string LoadingScreenName = "Loading Screen";
    #endregion

    #region methods
    public static void ShowInfoPanel(this DoozyUI.UIManager uiManager, string text, bool animateCloseButton = true, Action onCloseCallback = null)
    {
        // Indexing [0] requires at least one matching element.
        UIElement infoPrompt = UIManager.GetUiElements(InfoPromptName, UiCategory)[0];
        var panel = infoPrompt.GetComponent<InfoPromptPanel>();

        panel.EnableCloseButtonAnimation(animateCloseButton);

        if (onCloseCallback != null)
            panel.OnCloseAction += onCloseCallback;

        panel.SetMessage(text);

        infoPrompt.gameObject.SetActive(true);
        infoPrompt.Show(true);
    }

    public static UIElement GetTopUiElement(this DoozyUI.UIManager uiManager)
    {
        return UIManager.GetVisibleUIElements()[0];
    }

    public static string GetTopElementName(this DoozyUI.UIManager uiManager)
    {
        return uiManager.GetTopUiElement().elementName;
    }

    public static void ShowLoadingScreen(this DoozyUI.UIManager uiManager)
    {
        ShowPanel(LoadingScreenName);
    }

    public static void HideLoadingScreen(this DoozyUI.UIManager uiManager)
    {
        HidePanel(LoadingScreenName);
    }

    private static void ShowPanel(string panelName)
    {
        UIManager.ShowUiElement(panelName, UiCategory);
    }

    private static void HidePanel(string panelName)
    {
        UIManager.HideUiElement(panelName, UiCategory);
    }
    #endregion
}
