using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using DoozyUI;
using StuckPixel;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of the tests: each starts the app afresh with its own prefs file, and acts on the scene as the user does.
/// What the game prints (analytics, shares) is captured in Output.
/// </summary>
public abstract class GameTest : IDisposable
{
    private readonly TextWriter _console = Console.Out;
    private readonly string _prefsPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");
    protected readonly StringWriter Output = new StringWriter();
    protected GameScene Scene;

    protected GameTest()
    {
        Console.SetOut(Output);
        EngineHost.Restart();
        EngineHost.PrefsPath = _prefsPath;
        typeof(AdMultiplierButton).GetProperty("MultiplierEnabled").SetValue(null, false);
        typeof(ShareNewRecord).GetProperty("IsSharing").SetValue(null, false);
        Advertisement.Ready = false;
        Advertisement.NextResult = ShowResult.Finished;
        SPAndroidShare.PermissionGranted = false;
        Scene = GameScene.Load();
    }

    /// <summary>
    /// An exception the engine caught and logged (in Update, Start, a coroutine) fails the test too.
    /// </summary>
    public void Dispose()
    {
        Console.SetOut(_console);
        File.Delete(_prefsPath);
        Assert.DoesNotContain("Exception", Output.ToString());
    }

    protected void RestartApp()
    {
        EngineHost.Restart();
        Scene = GameScene.Load();
    }

    protected static void Wait(float seconds)
    {
        for (var time = seconds; time > 0.01f; time -= 0.02f)
            EngineHost.Step(0.02f);
    }

    protected bool Click(string name)
    {
        var clicked = EngineHost.Click(Scene.Find(name));
        EngineHost.Step(0f);
        return clicked;
    }

    protected void Swipe()
    {
        Scene.Session.Move(Vector2.up);
        EngineHost.Step(0f);
    }

    protected string Text(string name)
    {
        return Scene.Find<Text>(name).text;
    }

    protected static List<string> Visible()
    {
        return UIManager.GetVisibleUIElements().Select(e => e.elementName).ToList();
    }

    /// <summary>
    /// A named object inside an active one, active or not.
    /// </summary>
    protected GameObject Part(string parent, string name)
    {
        return GameScene.All(Scene.Find(parent).transform).First(t => t.gameObject.name == name).gameObject;
    }

    protected static void Press(object target, string method)
    {
        var info = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        Assert.True(info.IsDefined(typeof(FullInspector.InspectorButtonAttribute)));
        info.Invoke(target, null);
    }

    protected static Color Hex(string code)
    {
        Color color;
        ColorUtility.TryParseHtmlString(code, out color);
        return color;
    }

    /// <summary>
    /// Plays the song on the current page: good beats on the first beats (one a second), then a bad beat between two.
    /// </summary>
    protected void Play(int goodBeats)
    {
        Assert.True(Click("Song Button"));
        for (var beat = 0; beat < goodBeats; beat++)
        {
            Wait(beat == 0 ? 2f : 1f);
            Swipe();
        }
        Wait(goodBeats == 0 ? 2.5f : 0.5f);
        Swipe();
    }

    /// <summary>
    /// Back from the end-of-session menu to the main menu.
    /// </summary>
    protected void BackToMenu()
    {
        if (!Click("Game Over Menu"))
            Assert.True(Click("New Best Menu"));
    }
}
