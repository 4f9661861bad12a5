/*
 * Runs the app-level flows through the GameTest helpers. Clicks and waits drive the scene, and
 * EngineHost pauses, steps and restarts the app. The assertions read the visible UI elements, the
 * info text, and the analytics and share lines written to Output. Shows and Count are the local
 * probes: Shows samples the info text whenever an element starts showing, and Count counts pattern
 * matches in the output so far.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using DoozyUI;
using StuckPixel;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The app around the game: removing ads, restoring purchases, sharing a record, app sessions, the info prompt, quit.
/// </summary>
public class AppTests : GameTest
{
    /// <summary>
    /// The info prompt's message at each show of the element.
    /// </summary>
    private List<string> Shows(string element)
    {
        var shows = new List<string>();
        // The Text is looked up once and read at each in-animation start, so each entry is the
        // message on screen at that moment.
        var info = UIManager.GetUiElements("Info Prompt", GameScene.Category)[0].GetComponentInChildren<Text>();
        UIManager.GetUiElements(element, GameScene.Category)[0].OnInAnimationsStart.AddListener(() => shows.Add(info.text));
        return shows;
    }

    private int Count(string pattern)
    {
        // The pattern is a regex over all output since the test began, so the count includes
        // earlier sessions.
        return Regex.Matches(Output.ToString(), pattern).Count;
    }

    [Fact]
    public void NoAds_RefusedByTheStore_ShowsTheLoadingScreenThenCancels()
    {
        var loading = Shows("Loading Screen");
        Assert.True(Click("No Ads"));
        Assert.Single(loading);
        // The prompt sits over the main menu, and the No Ads button stays because nothing was
        // bought.
        Assert.Equal(new[] { "Info Prompt", "Main Menu" }, Visible());
        Assert.Equal("The purchase was canceled.", Text("Info Text"));
        Click("Info Close");
        Assert.NotNull(Scene.Find("No Ads"));
    }

    [Fact]
    public void NoAds_Bought_KeepsBoostsOnAndHidesTheButtonAfterTheNotice()
    {
        var notices = Shows("Info Prompt");
        SIS.DBManager.SetPurchase(BBZ_IAPKeys.NoAds);
        // One frame with no elapsed time lets the purchase be handled. The two notices come in
        // this order, and the button goes only after the second one is closed.
        EngineHost.Step(0f);
        Assert.Equal(new[] { "Banner advertisements will be removed from the game!", "Advertisements removed!" }, notices);
        Assert.NotNull(Scene.Find("No Ads"));
        Click("Info Close");
        Assert.Null(Scene.Find("No Ads"));

        // Two rounds show that the purchase lasts across games: each Play(1) and swipe adds 2 to
        // the collected beats, with the multiplier enabled.
        for (var session = 0; session < 2; session++)
        {
            var coins = Scene.Player.TotalCollectedBeats.Value;
            Play(1);
            Assert.Contains("HUD", Visible());
            Swipe();
            Assert.Equal(coins + 2, Scene.Player.TotalCollectedBeats.Value);
            Assert.True(AdMultiplierButton.MultiplierEnabled);
            BackToMenu();
        }
    }

    [Fact]
    public void RestorePurchases_HidesItselfAtStart()
    {
        Assert.False(Click("Restore Purchases"));
        Assert.Null(Scene.Find("Restore Purchases"));
    }

    [Fact]
    public void ShareWithPermission_SharesTheRecordAndReportsItOnResume()
    {
        SPAndroidShare.PermissionGranted = true;
        Play(11);
        Assert.True(Click("Share"));
        Assert.Contains("[Share] \"New Record!\" \"Check out my score!\" with a picture of 720000 bytes", Output.ToString());

        EngineHost.SetApplicationPaused(true);
        EngineHost.SetApplicationPaused(false);
        Assert.Contains("[Analytics] shared_highscore current_menu=New Best, highscore=11, session_number=1", Output.ToString());
        // The pause and resume around sharing end no session: there is still one game_start and no
        // game_over.
        Assert.Equal(0, Count("game_over"));
        Assert.Equal(1, Count("game_start"));
    }

    [Fact]
    public void ShareWithoutPermission_AsksThenSharesTheWholeScreenOnResume()
    {
        Play(11);
        Click("Share");
        Assert.Contains("[Share] asks for permission", Output.ToString());
        Assert.DoesNotContain("picture", Output.ToString());

        SPAndroidShare.PermissionGranted = true;
        EngineHost.SetApplicationPaused(true);
        EngineHost.SetApplicationPaused(false);
        // The share waits for the resume plus one frame.
        EngineHost.Step(0f);
        // 1080 * 1920 * 4 = 8294400 bytes, four for each pixel of the fixed 1080 by 1920 screen.
        Assert.Contains("[Share] \"Check this!\" \"Look at my score!\" with a picture of " + 1080 * 1920 * 4 + " bytes", Output.ToString());
    }

    [Fact]
    public void AppSessions_AreCountedAndReported_ButNotPausesForAnAd()
    {
        Assert.Contains("[Analytics] game_start session_number=1", Output.ToString());
        Wait(3f);
        EngineHost.SetApplicationPaused(true);
        // 0.05 minutes is the 3 seconds waited (3 / 60). A plain pause ends the session and
        // reports it.
        Assert.Contains("[Analytics] game_over level_name=Main Menu, session_number=1, session_duration_minutes=0.05", Output.ToString());
        EngineHost.SetApplicationPaused(false);
        Assert.Contains("game_start session_number=2", Output.ToString());

        Advertisement.Ready = true;
        Play(0);
        Click("Extra Life Button");
        EngineHost.SetApplicationPaused(true);
        EngineHost.SetApplicationPaused(false);
        // The pause while the extra-life ad plays adds neither a game_over nor a game_start.
        Assert.Equal(1, Count("game_over"));
        Assert.Equal(2, Count("game_start"));

        RestartApp();
        Assert.Contains("game_start session_number=3", Output.ToString());
        // The count lives in PlayerPrefs, so it keeps rising across RestartApp.
        Assert.Equal(3, PlayerPrefs.GetInt("total_sessions"));
    }

    [Fact]
    public void InfoPrompt_BlocksOtherClicksAndRunsItsCloseActionOnce()
    {
        var closed = 0;
        UIManager.Instance.ShowInfoPanel("Hello", true, () => closed++);
        Assert.Equal("Info Prompt", Visible()[0]);
        Assert.Equal("Hello", Text("Info Text"));
        Assert.False(Click("Shop Button"));

        Assert.True(Click("Info Close"));
        Assert.Equal(1, closed);
        Assert.DoesNotContain("Info Prompt", Visible());
        // A later prompt with no close action does not run the first action again, so closed stays
        // 1.
        UIManager.Instance.ShowInfoPanel("Again");
        Click("Info Close");
        Assert.Equal(1, closed);
        Assert.True(Click("Shop Button"));
    }

    [Fact]
    public void Quit_EndsTheApp()
    {
        Assert.True(Click("Quit"));
        Assert.True(EngineHost.HasQuit);
    }
}
