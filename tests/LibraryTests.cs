/*
 * Calls inspector methods by name through Press on scene objects and database assets, then checks
 * the state they leave behind. It also tests the pooling, list, camera, prefs, database and
 * coroutine helpers, either directly or through the running scene. Wait lets time pass, so the
 * spinner and coroutine results are read off the elapsed seconds.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DarkTonic.MasterAudio;
using ThirdParty.DorlaTo.Utility.ObjectPooling;
using UnityEngine;
using Xunit;

/// <summary>
/// The inspector buttons, and the library parts the game is built on.
/// </summary>
public class LibraryTests : GameTest
{
    #region Inspector buttons
    [Fact]
    public void ExtractMoreThemes_AddsTwoThemesFromTheHexList()
    {
        var themes = ScriptableObjectSingleton<ColorThemesDatabase>.Instance;
        Press(themes, "ExtractMoreThemes");
        // Two themes are added to the three already there: Size reaches 5, and the new themes sit
        // at indexes 3 and 4.
        Assert.Equal(5, themes.Size);
        Assert.Equal(new[] { "#1B4332", "#D8F3DC", "#40916C", "#F77F00", "#FCFCFC" }.Select(Hex), themes.GetThemeByIndex(3).Colors);
        Assert.Equal(Hex("#3D0066"), themes.GetThemeByIndex(4)[0]);
    }

    [Fact]
    public void GeneratePlaylist_MakesOneLoopingEntryPerSong_ReplacedOnRepeat()
    {
        var generator = Scene.Find<SBB_PlaylistGenerator>("Audio");
        Press(generator, "GeneratePlaylist");
        // The method is pressed twice, yet Single passes: the second run replaces the playlist
        // instead of adding another.
        Press(generator, "GeneratePlaylist");
        var playlist = MasterAudio.Instance.musicPlaylists.Single();
        Assert.Equal("SBB_Playlist", playlist.playlistName);
        Assert.Equal(new[] { "Blue Latency", "Rave Cereal", "Light Tie" }, playlist.MusicSettings.Select(m => m.alias));
        Assert.All(playlist.MusicSettings, m => Assert.True(m.isLoop && m.clip.name == m.songName));
    }

    [Fact]
    public void ColorThemeSelect_SelectsTheTheme()
    {
        var sunset = ScriptableObjectSingleton<ColorThemesDatabase>.Instance.GetThemeByName("Sunset");
        Press(sunset, "Select");
        Assert.Same(sunset, Scene.Player.GetPlayerComponent<IColorThemePicker>().SelectedColorTheme);
        // Selecting a theme also recolours the camera background.
        Assert.Equal(Hex("#2E1F27"), Scene.Camera.backgroundColor);
    }

    [Fact]
    public void ResetMarkers_ReleasesTheMarkers()
    {
        Click("Song Button");
        Wait(1f);
        var bar = Scene.Find<BeatMarkerBar>("Beat Marker Bar");
        // One second into a song the bar holds markers. The reset empties the list and leaves no
        // BeatMarkerUI object to find.
        Assert.NotEmpty(bar.ActiveBeatMarkers);
        Press(bar, "ResetMarkers");
        Assert.Empty(bar.ActiveBeatMarkers);
        Assert.Null(Scene.Find("BeatMarkerUI"));
    }

    [Fact]
    public void LoadingSpinner_SpinsWhileShownAndOnItsButton()
    {
        UIManager().ShowLoadingScreen();
        var spinner = Scene.Find("Spinner").transform;
        Wait(0.5f);
        // 90 degrees in 0.5 s means 180 degrees a second while shown, and the spinner holds still
        // once hidden.
        Assert.Equal(90f, spinner.localEulerAngles.z, 1);
        UIManager().HideLoadingScreen();
        Wait(0.5f);
        Assert.Equal(90f, spinner.localEulerAngles.z, 1);

        Press(spinner.GetComponent<RotatingLoadingIndicator>(), "PlayRotateAnimation");
        Wait(1f);
        // The button's animation moves the spinner from 90 to 225 degrees over the next second.
        Assert.Equal(225f, spinner.localEulerAngles.z, 1);
    }

    private static DoozyUI.UIManager UIManager()
    {
        return DoozyUI.UIManager.Instance;
    }
    #endregion

    #region Library parts
    [Fact]
    public void ObjectPool_GrowsWhenEmptyAndHandsOutReleasedInstances()
    {
        var pool = new ObjectPool<List<int>>(2, 3);
        var items = Enumerable.Range(0, 3).Select(i => pool.Allocate()).ToList();
        // A pool of 2 asked for 3 items grows by the second argument, 3, to a length of 5.
        Assert.Equal(5, pool.Length);
        Assert.Equal(3, items.Distinct().Count());
        var mine = new List<int>();
        // A list the pool never handed out can still be released. It is the next one allocated,
        // and the allocated count drops from 3 to 2.
        pool.Release(mine);
        Assert.Equal(2, pool.AllocatedItems);
        Assert.Same(mine, pool.Allocate());

        var fixedPool = new ObjectPool<List<int>>(1, 0);
        Assert.NotNull(fixedPool.Allocate());
        // With a growth of 0 the pool cannot grow, so once its single item is out, Allocate
        // returns null.
        Assert.Null(fixedPool.Allocate());
    }

    [Fact]
    public void GameObjectPool_ReusesReleasedInstances()
    {
        var template = EngineHost.CreatePrefab("Item");
        var first = GameObjectPool.Allocate(template);
        GameObjectPool.Release(template, first);
        // Released instances are deactivated, and reactivated when reused. Once the pool is empty
        // again, Allocate makes a new one.
        Assert.False(first.activeSelf);
        Assert.Same(first, GameObjectPool.Allocate(template));
        Assert.True(first.activeSelf);
        Assert.NotSame(first, GameObjectPool.Allocate(template));
    }

    [Fact]
    public void ChunkBy_SplitsInOrderWithAShorterLastChunk()
    {
        var chunks = Enumerable.Range(1, 12).ToList().ChunkBy(5);
        Assert.Equal(new[] { 5, 5, 2 }, chunks.Select(c => c.Count));
        Assert.Equal(new[] { 11, 12 }, chunks[2]);
    }

    [Fact]
    public void CameraExtensions_GiveTheEdgesOfAMovedCamera()
    {
        var camera = Scene.Camera;
        camera.transform.position = new Vector3(1, 3, -10);
        // Orthographic size 5 gives a height of 10, and half the width is 5 × 0.5625 = 2.8125.
        // With the camera at (1, 3), x runs from -1.8125 to 3.8125 and y from -2 to 8.
        var halfWidth = 5f * 1080 / 1920;
        var bounds = camera.GetBounds();
        Assert.Equal(10f, bounds.size.y, 4);
        Assert.Equal(2 * halfWidth, bounds.size.x, 4);
        Assert.Equal(3f, bounds.center.y, 4);
        Assert.Equal(new[] { 1 - halfWidth, 1 + halfWidth, -2, 8 }, new[] { camera.GetMinX(), camera.GetMaxX(), camera.GetMinY(), camera.GetMaxY() });
    }

    [Fact]
    public void ObservablePrefs_PersistAcrossARestart()
    {
        new ObservablePrefInt("i").Value = 7;
        new ObservablePrefBool("b").Value = true;
        new ObservablePrefFloat("f").Value = 1.5f;
        new ObservablePrefString("s").Value = "text";
        new ObservablePrefEnum<BPMGroups>("e").Value = BPMGroups.Fast;
        new ObservablePrefDictionary<ObservablePrefInt, int>("p_")["a"].Value = 5;
        // This stored name is no BPMGroups member; it is read below with Medium as the default.
        PlayerPrefs.SetString("bad", "NoSuchGroup");
        // PlayerPrefs reach the file only on Save, so this call is what carries the values through
        // the restart.
        PlayerPrefs.Save();

        EngineHost.Restart();
        Assert.Equal(7, new ObservablePrefInt("i").Value);
        Assert.True(new ObservablePrefBool("b").Value);
        Assert.Equal(1.5f, new ObservablePrefFloat("f").Value);
        Assert.Equal("text", new ObservablePrefString("s").Value);
        Assert.Equal(BPMGroups.Fast, new ObservablePrefEnum<BPMGroups>("e").Value);
        Assert.Equal(BPMGroups.Medium, new ObservablePrefEnum<BPMGroups>("bad", BPMGroups.Medium).Value);
        var records = new ObservablePrefDictionary<ObservablePrefInt, int>("p_");
        // Dictionary entries are stored under the prefix plus the key, here p_a, and the indexer
        // returns the same object for a key.
        Assert.Equal(5, PlayerPrefs.GetInt("p_a"));
        Assert.Same(records["a"], records["a"]);
        Assert.Equal(5, records["a"].Value);
    }

    [Fact]
    public void Databases_FindItemsByNameIndexAndGroup()
    {
        var songs = ScriptableObjectSingleton<SBB_SongDatabase>.Instance;
        foreach (var group in new[] { BPMGroups.Slow, BPMGroups.Medium, BPMGroups.Fast })
            Assert.Equal(group, songs.GetRandomSongFromBpmGroup(group).Bpm);
        Assert.Equal(100, songs.GetSongWithName("Light Tie").Price);
        // Name lookup is case-sensitive.
        Assert.Null(songs.GetSongWithName("light tie"));
        Assert.Equal(60, ScriptableObjectSingleton<CharacterDatabase>.Instance.GetCharacterByName("Star").Price);
        var themes = ScriptableObjectSingleton<ColorThemesDatabase>.Instance;
        // These are the themes at indexes 1 and 2.
        Assert.Equal(new[] { "Ocean", "Sunset" }, themes.GetRangeOfThemes(1, 2).Select(t => t.Name));
        Assert.Equal(20, themes.GetThemeByName("Ocean").Price);
    }

    [Fact]
    public void WaitForRealSeconds_EndsAfterItsTime()
    {
        var done = false;
        CoroutineHelper.Instance.StartCoroutine(Then(CoroutineHelper.WaitForRealSeconds(1f), () => done = true));
        // The one-second wait is still running at 0.9 s and has ended by 1.1 s.
        Wait(0.9f);
        Assert.False(done);
        Wait(0.2f);
        Assert.True(done);
    }

    /// <summary>
    /// Yielding the inner IEnumerator runs it to the end as a nested routine before the action
    /// runs.
    /// </summary>
    private static IEnumerator Then(IEnumerator wait, System.Action action)
    {
        yield return wait;
        action();
    }
    #endregion
}
