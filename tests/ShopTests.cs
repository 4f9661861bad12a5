/*
 * Checks the paged pickers of the main menu and the shop and what buying does. The tests read the
 * page text, which index dot holds the selector, the coin balance after a purchase and what a
 * locked item shows. They also check whether ownership and the choice survive RestartApp. The
 * prices seen are 50 and 100 for the second and third songs, 30 for the second character and 20
 * for the second theme. The tests expect a purchase only when the balance covers the price.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The song pages of the main menu and the shop: paging, buying with beat coins, choosing a character and a theme.
/// </summary>
public class ShopTests : GameTest
{
    /// <summary>
    /// The selector is parented under the current index dot, so its parent tells which page is
    /// showing.
    /// </summary>
    private Transform SelectorIndex()
    {
        return Scene.Find("Page Selector").transform.parent;
    }

    [Fact]
    public void SongPages_WrapAroundAndTheSelectorAndTextFollow()
    {
        var indexes = Scene.Find("Song Page Index").transform;
        Assert.Equal(indexes.GetChild(0), SelectorIndex());

        // The three pages wrap both ways: going back from page 0 lands on 2, and going forward
        // from 2 returns to 0.
        Assert.True(Click("Previous Song"));
        Assert.Equal("Light Tie", Text("Song Page Text"));
        Assert.Equal(indexes.GetChild(2), SelectorIndex());

        Click("Next Song");
        Assert.Equal("Blue Latency", Text("Song Page Text"));
        Assert.Equal(indexes.GetChild(0), SelectorIndex());
        Click("Next Song");
        Assert.Equal("Rave Cereal", Text("Song Page Text"));
        Assert.Equal(indexes.GetChild(1), SelectorIndex());
    }

    [Fact]
    public void SongGate_BuysWithEnoughCoinsOnlyAndKeepsTheSong()
    {
        // 60 coins buy the 50 coin song, leaving 10. The same click reveals Play and stays on the
        // main menu. The shown total catches up only after the wait.
        Scene.Player.TotalCollectedBeats.Value = 60;
        Click("Next Song");
        Assert.Equal("50", Text("Price"));
        Assert.Null(Scene.Find("Play"));

        Click("Song Button");
        Assert.Equal(10, Scene.Player.TotalCollectedBeats.Value);
        Assert.Null(Scene.Find("Price"));
        Assert.NotNull(Scene.Find("Play"));
        Assert.Contains("Main Menu", Visible());
        Assert.Contains("consumable_spent consumable_name=beat_coins, consumable_amount=50, consumable_balance=10, item_received=Rave Cereal", Output.ToString());
        Wait(3f);
        Assert.Equal("10", Text("Total Beats"));

        // 10 coins do not reach the next song's price of 100, so the click changes neither the
        // balance nor the price shown.
        Click("Next Song");
        Click("Song Button");
        Assert.Equal(10, Scene.Player.TotalCollectedBeats.Value);
        Assert.Equal("100", Text("Price"));

        // After a restart the song is still owned, so Song Button plays it, first showing How to
        // Play.
        RestartApp();
        Click("Next Song");
        Assert.NotNull(Scene.Find("Play"));
        Click("Song Button");
        Assert.Equal(new[] { "How to Play", "HUD" }, Visible());
        Assert.Equal("Rave Cereal", Scene.Player.GetPlayerComponent<ISongSelector>().SelectedSong.Name);
    }

    [Fact]
    public void BuySongButton_ShowsForALockedSelectedSongAndBuysIt()
    {
        Assert.Null(Scene.Find("Buy Song"));
        Click("Next Song");
        // The song is chosen through ISongSelector instead of Next Song. A zero-length engine step
        // then lets the menu show Buy Song with its price.
        var rave = ScriptableObjectSingleton<SBB_SongDatabase>.Instance.GetSongWithName(SongNames.RaveCereal);
        Scene.Player.GetPlayerComponent<ISongSelector>().SelectSong(rave);
        EngineHost.Step(0f);
        Assert.Equal("50", Text("Song Price"));
        Assert.Equal("Rave Cereal", Text("Current Song"));

        // With no coins, the click logs a failed purchase and the button stays. With exactly 50
        // coins, the balance drops to 0 and the button gives way to Play.
        Assert.True(Click("Buy Song"));
        Assert.Contains("Purchase was succesful: False", Output.ToString());
        Assert.NotNull(Scene.Find("Buy Song"));

        Scene.Player.TotalCollectedBeats.Value = 50;
        Click("Buy Song");
        Assert.Null(Scene.Find("Buy Song"));
        Assert.Equal(0, Scene.Player.TotalCollectedBeats.Value);
        Assert.NotNull(Scene.Find("Play"));
    }

    [Fact]
    public void Character_LockedShowsASilhouetteThenIsBoughtAndChosen()
    {
        Assert.True(Click("Shop Button"));
        Assert.Equal(new[] { "Shop" }, Visible());
        Assert.Equal(Color.white, Scene.Find<Image>("Character Image").color);
        // A locked character is drawn black. The first click with 30 coins buys it without
        // choosing it, and only a second click swaps the hero's sprite.
        Click("Next Character");
        Assert.Equal(Color.black, Scene.Find<Image>("Character Image").color);
        Assert.Equal("30", Part("Character Button", "Price").GetComponent<Text>().text);

        Scene.Player.TotalCollectedBeats.Value = 30;
        Click("Character Button");
        Assert.Equal(0, Scene.Player.TotalCollectedBeats.Value);
        Assert.Equal(Color.white, Scene.Find<Image>("Character Image").color);
        Assert.Equal("Ball", Scene.Hero.GetComponent<SpriteRenderer>().sprite.name);

        Click("Character Button");
        Assert.Equal("Cube", Scene.Hero.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal("Cube", Scene.Find<Image>("Selected Character").sprite.name);

        // Reopening the shop after a restart shows the second character drawn white on index 1, so
        // the purchase was kept.
        RestartApp();
        EngineHost.Click(Scene.Find("Shop Button"));
        EngineHost.Click(Scene.Find("Next Character"));
        EngineHost.Step(0f);
        Assert.Equal(Color.white, Scene.Find<Image>("Character Image").color);
        Assert.Equal(Scene.Find("Character Page Index").transform.GetChild(1), SelectorIndex());
    }

    [Fact]
    public void Theme_LockedShowsBlackSwatchesThenIsBoughtAndRecoloursTheScene()
    {
        // These are the expected palette colours in swatch order. Below, each index is checked
        // against a different part of the scene.
        var ocean = new[] { "#0B3954", "#BFD7EA", "#087E8B", "#FF5A5F", "#E0F2F1" }.Select(Hex).ToArray();
        Click("Shop Button");
        Click("Next Theme");
        var swatches = Enumerable.Range(1, 5).Select(i => Part("Theme Button", "Swatch " + i).GetComponent<Image>()).ToArray();
        Assert.All(swatches, s => Assert.Equal(Color.black, s.color));
        Assert.Equal("20", Part("Theme Button", "Price").GetComponent<Text>().text);

        // Without coins the click leaves the swatches black. Once the theme is bought, they show
        // the palette, but the camera keeps its old colour. A second click applies the theme to
        // the camera, hero, menu title and hit window.
        Click("Theme Button");
        Assert.All(swatches, s => Assert.Equal(Color.black, s.color));
        Scene.Player.TotalCollectedBeats.Value = 20;
        Click("Theme Button");
        Assert.Equal(ocean, swatches.Select(s => s.color));
        Assert.Equal(Hex("#202020"), Scene.Camera.backgroundColor);

        Click("Theme Button");
        Assert.Equal(ocean[0], Scene.Camera.backgroundColor);
        Assert.Equal(ocean[1], Scene.Hero.GetComponent<SpriteRenderer>().color);
        Click("Shop Back");
        Assert.Equal(ocean[4], Scene.Find<Text>("Title").color);
        Click("Song Button");
        Assert.Equal(ocean[3], Scene.Find<Image>("Hit Window").color);
    }
}
