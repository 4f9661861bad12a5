/*
 * Drives whole play sessions from the main menu and checks what the player sees and keeps: the
 * visible menus, the beat counter, the end and best scores, the coin total and the logged
 * analytics lines. Time moves only through Wait, so each timing below is measured in seconds after
 * the song starts. The tests rely on Play(n) ending a session with a score of n. Every later
 * session is entered after BackToMenu.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Playing a song: the HUD, the beats, the end of a session, its reward and the best score.
/// </summary>
public class SessionTests : GameTest
{
    [Fact]
    public void SongStart_ShowsHudAndHowToPlayOnlyTheFirstTime()
    {
        Assert.True(Click("Song Button"));
        Assert.Equal(new[] { "How to Play", "HUD" }, Visible());

        // 2.5 s is half a second past the 2 s beat that the other tests hit, so this swipe misses
        // and ends the session. The second start then skips How to Play.
        Wait(2.5f);
        Swipe();
        Assert.Equal(new[] { "Game Over" }, Visible());
        BackToMenu();
        Assert.True(Click("Song Button"));
        Assert.Equal(new[] { "HUD" }, Visible());
    }

    [Fact]
    public void GoodBeat_CountsMovesTheBallAndColoursItsMarker()
    {
        Click("Song Button");
        var indicator = Scene.Find("Beat Indicator").transform;
        Wait(1f);
        // At 1 s the indicator is part way to the beat, so its x scale lies inside 1.1 to 1.9.
        var halfWay = indicator.localScale.x;
        Assert.InRange(halfWay, 1.1f, 1.9f);
        Assert.NotNull(Scene.Find("BeatMarkerUI"));

        Wait(1f);
        // By 2 s the indicator has shrunk further, which shows the scale runs down toward the
        // beat.
        Assert.True(indicator.localScale.x < halfWay);
        Swipe();
        Wait(0.3f);
        Assert.Equal("1", Text("Good Beats"));
        // One good beat moves the hero to a local height of 2 and paints the consumed marker in
        // its ConsumedColor. Single fails if no marker or several markers were consumed.
        Assert.Equal(new Vector3(0, 2, 0), Scene.Hero.transform.localPosition);
        var hit = Scene.Find<BeatMarkerBar>("Beat Marker Bar").ActiveBeatMarkers.Single(m => m.ConsumableKoreographyEvent.IsConsumed);
        Assert.Equal(hit.ConsumedColor, hit.GetComponent<Image>().color);
        Assert.Contains("HUD", Visible());
    }

    [Fact]
    public void HitWindow_CountsABeatOnceInsideItsWindowAndAgainAfterAReset()
    {
        Click("Song Button");
        // 1.88 s and 2.12 s are each 0.12 s from the 2 s beat, so both edges of the window count.
        // The immediate second swipe meets a beat that is already consumed and ends the session.
        Wait(1.88f);
        Swipe();
        Assert.Equal(1, Scene.Session.TotalGoodBeatsConsumed.Value);
        Swipe();
        Assert.Contains("Game Over", Visible());

        BackToMenu();
        Click("Song Button");
        Wait(2.12f);
        Swipe();
        Assert.Equal(1, Scene.Session.TotalGoodBeatsConsumed.Value);
        Assert.Contains("HUD", Visible());
    }

    [Fact]
    public void BadBeat_EndsTheSessionWithScoreBestAndReward()
    {
        // Two good beats, then a bad one. The score of 2 becomes this song's first best, is logged
        // with the song name and is added to the coins, which the menu shows after a one second
        // count.
        Play(2);
        Assert.Equal(new[] { "Game Over" }, Visible());
        Assert.Null(Scene.Find("Beat Indicator"));
        Assert.Equal("2", Text("End Score"));
        Assert.Equal("NEW BEST: 2", Text("Best Score"));
        Assert.Contains("level_fail level_name=Blue Latency, collected_beats=2", Output.ToString());
        Assert.Equal(2, Scene.Player.TotalCollectedBeats.Value);
        BackToMenu();
        Wait(1f);
        Assert.Equal("2", Text("Total Beats"));
    }

    [Fact]
    public void Highscore_OnlyAStrictlyHigherScoreCounts()
    {
        // The second score of 1 only equals the stored best, so the text drops the NEW prefix.
        Play(1);
        BackToMenu();
        Play(1);
        Assert.Equal("BEST: 1", Text("Best Score"));
    }

    [Fact]
    public void NewBestAboveTenBeats_ShowsTheNewBestMenu()
    {
        // A score above ten opens New Best instead of Game Over. After it closes, the menu total
        // counts up: it is between 1 and 10 at 0.3 s and reaches 11 by 0.8 s.
        Play(11);
        Assert.Equal(new[] { "New Best" }, Visible());
        Assert.Equal("11", Text("New Best Score"));
        Assert.Equal("NEW BEST: 11", Text("New Best Text"));
        Assert.True(Click("New Best Menu"));
        Assert.Equal(new[] { "Main Menu" }, Visible());
        Wait(0.3f);
        Assert.InRange(int.Parse(Text("Total Beats")), 1, 10);
        Wait(0.5f);
        Assert.Equal("11", Text("Total Beats"));
    }

    [Fact]
    public void BestScorePerSongAndCoins_AreKeptAcrossRestarts()
    {
        // Traced: 3 coins survive the restart. With 53 coins, the first Song Button buys the 50
        // coin song, leaving 3, and the second click starts it. One good beat and a miss at 2.25 s
        // set that song's best to 1 and bring the coins to 4. Back on the first song, its best is
        // still 3, and one more beat makes 5.
        Play(3);
        RestartApp();
        Assert.Equal("3", Text("Total Beats"));
        Scene.Player.TotalCollectedBeats.Value = 53;
        Click("Next Song");
        Click("Song Button");
        Click("Song Button");
        Wait(2f);
        Swipe();
        Wait(0.25f);
        Swipe();
        Assert.Equal("NEW BEST: 1", Text("Best Score"));

        BackToMenu();
        Click("Previous Song");
        Play(1);
        Assert.Equal("BEST: 3", Text("Best Score"));
        Assert.Equal(5, Scene.Player.TotalCollectedBeats.Value);
    }

    [Fact]
    public void ExtraLifeFromAnAd_AbsorbsOneBadBeatThenTheBallDies()
    {
        // With an ad ready, the extra life is granted behind an info dialog, and the loading
        // screen blocks input after the dialog closes.
        Advertisement.Ready = true;
        Play(0);
        Assert.True(Click("Extra Life Button"));
        Assert.Equal("Next round you will have 1 more life", Text("Info Text"));
        Click("Info Close");
        Assert.True(DoozyUI.UIManager.GetUiElements("Loading Screen", GameScene.Category)[0].CanvasGroup.blocksRaycasts);
        BackToMenu();

        // The next round shows the shield on the hero. That round survives the bad beat in Play(0)
        // and dies only on the next swipe. The round after it has no shield.
        Play(0);
        Assert.Contains("HUD", Visible());
        Assert.Equal(Scene.Hero.transform, Scene.Find("Shield Particle").transform.parent);
        Swipe();
        Assert.Contains("Game Over", Visible());
        Assert.Contains("used_shield_boost=True", Output.ToString());

        BackToMenu();
        Play(0);
        Assert.Contains("Game Over", Visible());
    }

    [Fact]
    public void MultiplierFromAnAd_DoublesTheNextRewardOnce()
    {
        Advertisement.Ready = true;
        // The x2 boost turns on only after the click and doubles the next reward: 1 coin plus 1×2
        // gives 3. After that reward the boost and its indicator switch off.
        Play(1);
        var multiplier = Scene.Find<AdMultiplierButton>("Multiplier Button");
        var image = multiplier.GetComponent<Image>();
        Assert.Equal("x2", Text("Multiplier Label"));
        Assert.Null(Scene.Find("Multiplier Active"));

        Assert.True(Click("Multiplier Button"));
        Assert.Equal(ToggleState.On, multiplier.CurrentState);
        Assert.NotNull(Scene.Find("Multiplier Active"));
        Assert.Equal(Hex("#FAC05E"), image.color);
        Click("Info Close");
        BackToMenu();

        Play(1);
        Assert.Equal(3, Scene.Player.TotalCollectedBeats.Value);
        Assert.Contains("used_beat_multiplier_boost=True", Output.ToString());
        Assert.False(AdMultiplierButton.MultiplierEnabled);
        Assert.Equal(ToggleState.Off, multiplier.CurrentState);
        Assert.Null(Scene.Find("Multiplier Active"));
    }
}
