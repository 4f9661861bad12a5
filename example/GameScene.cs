/*
 * Builds the whole game world in code. Load first registers the databases and prefabs as named
 * resources, then builds an inactive object tree under Root and fills private serialized fields
 * through Set. Only then does it activate Root and run one engine step. The Build* methods compose
 * the tree from small helpers (Make, Element, Button, Label, Page) and wire clicks to closures
 * that hide and show UI elements by name through UIManager. Find and All walk the finished tree
 * for the console driver. Root, Session, Player, Hero and Camera are assigned once while building
 * and only read afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using DarkTonic.MasterAudio;
using DoozyUI;
using SonicBloom.Koreo;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The engine's part of loading the game: creates the assets and the one scene, sets serialized fields as the
/// engine's loader would and wires the buttons as the scene does. The start and the tests build the same scene.
/// </summary>
public class GameScene
{
    /// <summary>
    /// Every UIElement built here gets this category, and Hide and Switch pass the same value to
    /// UIManager, so each lookup pairs an element name with this category.
    /// </summary>
    public const string Category = "InGame";
    /// <summary>
    /// Samples per second of every Koreography built by Song; beat positions are counted in samples
    /// at this rate.
    /// </summary>
    private const int SampleRate = 44100;

    public GameObject Root { get; private set; }
    public SBB_GameSession Session { get; private set; }
    public SBB_Player Player { get; private set; }
    public GameObject Hero { get; private set; }
    public Camera Camera { get; private set; }

    /// <summary>
    /// Starts the game: assets and scene are built and the scene's first frame runs.
    /// </summary>
    public static GameScene Load()
    {
        // Assets must be registered before any scene object exists: BBZ_CharacterSelector's Awake,
        // for one, reads the CharacterDatabase instance.
        RegisterAssets();
        var scene = new GameScene();
        scene.BuildScene();
        // Activating the root only after BuildScene wakes every component at once, with all fields
        // already set.
        scene.Root.SetActive(true);
        EngineHost.Step(0f);
        return scene;
    }

    /// <summary>
    /// An active object of the scene by name; a clone answers to its prefab's name too.
    /// </summary>
    public GameObject Find(string name)
    {
        // Objects are checked depth-first, parent before children, root included, and the first
        // active match wins. Null comes back when nothing matches, and always when Root itself is
        // inactive, since then nothing is active in the hierarchy.
        return All(Root.transform).Select(t => t.gameObject)
            .FirstOrDefault(go => go.activeInHierarchy && (go.name == name || go.name == name + "(Clone)"));
    }

    public T Find<T>(string name) where T : Component
    {
        var go = Find(name);
        // A missing object gives null rather than an exception, and so does an object without a T
        // component.
        return go == null ? null : go.GetComponent<T>();
    }

    /// <summary>
    /// Lazy pre-order walk: each transform is yielded before its children, and children come in
    /// transform order. Every level nests its own iterator, so deeper objects cost more per yielded
    /// item.
    /// </summary>
    public static IEnumerable<Transform> All(Transform root)
    {
        yield return root;
        foreach (Transform child in root)
            foreach (var t in All(child))
                yield return t;
    }

    #region Assets
    private static void RegisterAssets()
    {
        var songs = ScriptableObject.CreateInstance<SBB_SongDatabase>();
        // The three songs cover the three tempo groups, with prices 0, 50 and 100; the last
        // argument is each song's hit window in milliseconds.
        Set(songs, "SongList", new List<SBB_Song>
        {
            Song(SongNames.BlueLatency, 60, 0, BPMGroups.Slow, 150),
            Song(SongNames.RaveCereal, 120, 50, BPMGroups.Fast, 100),
            Song(SongNames.LightTie, 90, 100, BPMGroups.Medium, 120)
        });
        Register(songs);

        var characters = ScriptableObject.CreateInstance<CharacterDatabase>();
        Set(characters, "CharacterList", new List<Character> { Character("Ball", 0), Character("Cube", 30), Character("Star", 60) });
        Register(characters);

        var themes = ScriptableObject.CreateInstance<ColorThemesDatabase>();
        // The colour list is read from Assets/ColorList.txt under the program's base directory;
        // File.ReadAllText throws if the file is missing, and that stops Load.
        themes.ColorList = new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Assets", "ColorList.txt"))) { name = "ColorList" };
        Set(themes, "_themesToExtract", 2);
        // Each theme passes five hex codes, one for each swatch that ThemeButtonPrefab builds.
        Set(themes, "ColorThemes", new List<ColorTheme>
        {
            Theme("Classic", 0, "#202020", "#FFFFFF", "#3FA7D6", "#FAC05E", "#F0F0F0"),
            Theme("Ocean", 20, "#0B3954", "#BFD7EA", "#087E8B", "#FF5A5F", "#E0F2F1"),
            Theme("Sunset", 40, "#2E1F27", "#F4D35E", "#EE964B", "#F95738", "#FFF8E7")
        });
        Register(themes);

        var factory = ScriptableObject.CreateInstance<BBZ_InstanceFactory>();
        Set(factory, "_particlePrefabs", new List<GameObject> { EngineHost.CreatePrefab("Shield Particle") });
        Register(factory);

        // The marker prefab is 100 high, like the HUD's Beat Marker Bar and its hit window, and 10
        // wide against the window's 20.
        var marker = Prefab("BeatMarkerUI", typeof(RectTransform), typeof(Image), typeof(BeatMarkerUI));
        marker.GetComponent<RectTransform>().sizeDelta = new Vector2(10, 100);
        var markerUi = marker.GetComponent<BeatMarkerUI>();
        markerUi.DefaultColor = Color.white;
        markerUi.ConsumedColor = new Color(0.2f, 0.9f, 0.3f);
        // This prefab is registered under a path rather than through Register, so it is found as
        // "UI/BeatMarkerUI" and not by its type name.
        EngineHost.RegisterResource("UI/BeatMarkerUI", marker);
    }

    private static void Register(ScriptableObject asset)
    {
        // The resource key is the asset's type name, e.g. "SBB_SongDatabase" or
        // "ColorThemesDatabase".
        asset.name = asset.GetType().Name;
        EngineHost.RegisterResource(asset.name, asset);
    }

    /// <summary>
    /// A song whose Beat track has one beat per tempo step, the first two seconds after the start.
    /// </summary>
    private static SBB_Song Song(string name, int bpm, int price, BPMGroups group, float hitWindowInMs)
    {
        // The track ID is the enum member's name as text.
        var track = new KoreographyTrack { ID = TrackNames.Beat.ToString() };
        for (var beat = 0; beat < 200; beat++)
            track.AddEvent(new KoreographyEvent { StartSample = SampleRate * 2 + beat * SampleRate * 60 / bpm });
        var koreography = ScriptableObject.CreateInstance<Koreography>();
        koreography.name = name;
        koreography.SampleRate = SampleRate;
        koreography.SourceClip = new AudioClip { name = name };
        koreography.AddTrack(track);

        var song = new SBB_Song();
        Set(song, "Name", name);
        Set(song, "Koreography", koreography);
        Set(song, "Price", price);
        // Bpm receives the tempo group, not the number used above to space the beats.
        Set(song, "Bpm", group);
        // Only the hit window is set on the difficulty; every other setting keeps its default.
        Set(song, "Difficulty", new SessionDifficultySettings { HitWindowInMs = hitWindowInMs });
        return song;
    }

    private static Character Character(string name, int price)
    {
        var character = new Character { Name = name, CharacterSprite = new Sprite { name = name } };
        Set(character, "Price", price);
        return character;
    }

    private static ColorTheme Theme(string name, int price, params string[] hexCodes)
    {
        var theme = new ColorTheme { Name = name, Colors = hexCodes.Select(Hex).ToList() };
        Set(theme, "Price", price);
        return theme;
    }

    private static Color Hex(string hexCode)
    {
        Color color;
        // The success flag is not read. Every code passed here has the form "#RRGGBB", which
        // parses with alpha 1.
        ColorUtility.TryParseHtmlString(hexCode, out color);
        return color;
    }
    #endregion

    #region Scene
    private void BuildScene()
    {
        Root = new GameObject("Scene");
        // Root stays inactive while the tree is built, so nothing below it wakes before Load
        // activates it with every field set.
        Root.SetActive(false);

        // The player object carries SBB_Player together with the components that register with it
        // from Awake; the selectors reach it through Singleton<SBB_Player>, so it must exist when
        // they wake.
        var playerObject = Make("Player", Root, typeof(SBB_Player), typeof(BBZ_SongSelector), typeof(BBZ_PurchaseMaker),
            typeof(BBZ_CharacterSelector), typeof(BBZ_ColorThemePicker), typeof(BBZ_HighscoreKeeper));
        Player = playerObject.GetComponent<SBB_Player>();
        Make("UIManager", Root, typeof(UIManager));
        Make("Analytics", Root, typeof(AnalyticsSessionTracker));
        Make("Ads", Root, typeof(AdPlayer), typeof(AdRequestHandlerUI));
        Make("Store Listener", Root, typeof(BBZ_IAPListener));
        Make("Audio", Root, typeof(MasterAudio), typeof(SBB_PlaylistGenerator));

        Camera = Make("Main Camera", Root, typeof(Camera)).GetComponent<Camera>();
        // z = -10 places the camera behind the z = 0 plane, where the Hero keeps its default local
        // position.
        Camera.transform.localPosition = new Vector3(0, 0, -10);
        Watch(Camera.gameObject.AddComponent<ChangeCameraBackgroundColor>(), EThemeColors.Background);

        Hero = Make("Ball", Root, typeof(SpriteRenderer), typeof(LoadCurrentCharacterSprite), typeof(TweenBasedMotor), typeof(BeatBallExtraLives));
        // The hero's sprite colour follows the Primary slot, and this is the only observer built
        // here with _updateOnEnable turned on.
        Set(Watch(Hero.AddComponent<ChangeSpriteColor>(), EThemeColors.Primary), "_updateOnEnable", true);
        Session = Make("Game Session", Root, typeof(SBB_GameSession)).GetComponent<SBB_GameSession>();
        // _hero points the session at the Ball object built just above.
        Set(Session, "_hero", Hero);

        var canvas = Make("Canvas", Root, typeof(RectTransform));
        // The canvas is 1080 by 1920; the Record panel in BuildNewBest is placed at its centre.
        canvas.GetComponent<RectTransform>().sizeDelta = new Vector2(1080, 1920);
        // Only the main menu starts shown; every other element starts hidden until UIManager shows
        // it.
        var mainMenu = Element("Main Menu", canvas, false);
        var hud = Element("HUD", canvas, true);
        var howToPlay = Element("How to Play", canvas, true, typeof(HowToPlayUI));
        var infoPrompt = Element("Info Prompt", canvas, true, typeof(InfoPromptPanel), typeof(BlockCanvasInputWhileShowing));
        var loadingScreen = Element("Loading Screen", canvas, true);
        var gameOver = Element("Game Over", canvas, true);
        var newBest = Element("New Best", canvas, true);
        var shop = Element("Shop", canvas, true);

        // The builders run after all elements exist, because their buttons switch between elements
        // made above, such as main menu to shop and game over to main menu.
        BuildMainMenu(mainMenu, shop);
        BuildHud(hud);
        Label("How to Play Text", howToPlay.gameObject, "Swipe on the beat!");
        // The prompt's text label and close button are created inline and handed to its fields;
        // the close button hides the prompt itself.
        Set(infoPrompt.GetComponent<InfoPromptPanel>(), "_textContainer", Label("Info Text", infoPrompt.gameObject, ""));
        Set(infoPrompt.GetComponent<InfoPromptPanel>(), "_closePanelButton", Button("Info Close", infoPrompt.gameObject, Hide(infoPrompt)).GetComponent<UIButton>());
        // _parentUI points the input blocker at the prompt element it sits on.
        Set(infoPrompt.GetComponent<BlockCanvasInputWhileShowing>(), "_parentUI", infoPrompt);
        Make("Spinner", loadingScreen.gameObject, typeof(RotatingLoadingIndicator));
        BuildGameOver(gameOver, mainMenu);
        BuildNewBest(newBest, mainMenu);
        BuildShop(shop, mainMenu);

        // Game-over wiring sits on its own object: ShowOnGameOver receives both end panels, and
        // the GameOver event of SBB_UnityGameEvents hides the HUD.
        var controller = Make("Game Over Controller", Root, typeof(ShowOnGameOver), typeof(SBB_UnityGameEvents));
        Set(controller.GetComponent<ShowOnGameOver>(), "_gameOverMenu", gameOver);
        Set(controller.GetComponent<ShowOnGameOver>(), "_highScoreMenu", newBest);
        controller.GetComponent<SBB_UnityGameEvents>().GameOver.AddListener(Hide(hud));
    }

    private void BuildMainMenu(UIElement mainMenu, UIElement shop)
    {
        var menu = mainMenu.gameObject;
        Watch(Label("Title", menu, "Rhythm").gameObject.AddComponent<ChangeTextColor>(), EThemeColors.Text);
        // The song page gets its own button prefab and data source. Only this page is set to
        // refresh on Awake; the shop pages keep their default.
        var songPage = Page("Song Page", menu, mainMenu, SongButtonPrefab(), new SongDatabaseDataSource());
        Set(songPage, "_refreshOnAwake", true);
        // The page text and the index indicator both read from this same songPage instance.
        Set(Make("Song Page Text", menu, typeof(Text), typeof(CurrentSongPageText)).GetComponent<CurrentSongPageText>(), "_songContentPage", songPage);
        PageIndex("Song Page Index", menu, songPage);
        Make("Selected Song", menu, typeof(Text), typeof(SelectedSongText));
        Make("Current Song", menu, typeof(Text), typeof(CurrentSongTextUI));
        Make("Song Price", menu, typeof(Text), typeof(SongPriceTextUI));
        // Buy Song gets no click listener here, and its visibility follows the selected song's
        // state events.
        var buySong = Button("Buy Song", menu, null, typeof(BuySelectedSongButton));
        var songState = Make("Song State", menu, typeof(OnSelectedSongStateChanged)).GetComponent<OnSelectedSongStateChanged>();
        songState.IfSongLocked.AddListener(() => buySong.SetActive(true));
        songState.IfSongUnlocked.AddListener(() => buySong.SetActive(false));
        // The button starts hidden, and only IfSongLocked shows it.
        buySong.SetActive(false);
        Make("Total Beats", menu, typeof(Text), typeof(TotalBeatsUI));
        Button("No Ads", menu, null, typeof(NoAdsButton));
        Button("Restore Purchases", menu, null, typeof(RestorePurchasesButton));
        // Shop Button hides the main menu first and then shows the shop.
        Button("Shop Button", menu, Switch(mainMenu, shop));
        Button("Quit", menu, null, typeof(QuitGameButton));
    }

    private void BuildHud(UIElement hud)
    {
        var go = hud.gameObject;
        var goodBeats = Make("Good Beats", go, typeof(Text), typeof(GoodBeatsConsumedUI)).GetComponent<GoodBeatsConsumedUI>();
        goodBeats.Amount = 0.2f;
        goodBeats.Duration = 0.2f;
        var bar = Make("Beat Marker Bar", go, typeof(RectTransform), typeof(BeatMarkerBar));
        bar.GetComponent<RectTransform>().sizeDelta = new Vector2(1000, 100);
        bar.GetComponent<BeatMarkerBar>().BeatMarkerSpeed = 250f;
        // The hit window is a child of the bar: 20 wide inside the bar's 1000, both 100 high.
        var hitWindow = Make("Hit Window", bar, typeof(RectTransform));
        hitWindow.GetComponent<RectTransform>().sizeDelta = new Vector2(20, 100);
        Watch(hitWindow.AddComponent<ChangeImageColor>(), EThemeColors.Accent);
        // _hitWindowUi receives the window's RectTransform, not its GameObject.
        Set(bar.GetComponent<BeatMarkerBar>(), "_hitWindowUi", hitWindow.GetComponent<RectTransform>());
        Make("Beat Indicator", go, typeof(BeatIndicator), typeof(ActivateDuringGameSession));
    }

    private void BuildGameOver(UIElement gameOver, UIElement mainMenu)
    {
        var go = gameOver.gameObject;
        Make("End Score", go, typeof(Text), typeof(EndScoreTextUI));
        Make("Best Score", go, typeof(Text), typeof(SBB_HighscoreUI));

        var multiplier = Button("Multiplier Button", go, null, typeof(AdMultiplierButton));
        // The label is a child of the multiplier button, and both the button's image and the
        // label's text use the button as their toggle source.
        var multiplierLabel = Make("Multiplier Label", multiplier, typeof(Text));
        Set(multiplier.GetComponent<AdMultiplierButton>(), "_multiplierLabel", multiplierLabel.GetComponent<Text>());
        Set(multiplier.GetComponent<AdMultiplierButton>(), "_ownerPanel", gameOver);
        // The image watches Accent with grey as its other colour; the label's text watches Text
        // with black as its other colour.
        var multiplierImage = Watch(multiplier.AddComponent<ToggleImageColor>(), EThemeColors.Accent);
        multiplierImage.ToggleSource = multiplier;
        Set(multiplierImage, "_otherColor", new Color(0.5f, 0.5f, 0.5f));
        var multiplierText = Watch(multiplierLabel.AddComponent<ToggleTextColor>(), EThemeColors.Text);
        multiplierText.ToggleSource = multiplier;
        Set(multiplierText, "_otherColor", Color.black);
        var multiplierActive = Label("Multiplier Active", go, "Multiplier on!").gameObject;
        // The "Multiplier on!" label is shown and hidden by the button's toggle events and starts
        // hidden.
        var toggleEvents = Make("Multiplier Events", go, typeof(ToggleSourceUnityEvents)).GetComponent<ToggleSourceUnityEvents>();
        toggleEvents.ToggleSource = multiplier;
        toggleEvents.OnToggleOn.AddListener(() => multiplierActive.SetActive(true));
        toggleEvents.OnToggleOff.AddListener(() => multiplierActive.SetActive(false));
        multiplierActive.SetActive(false);

        var extraLife = Button("Extra Life Button", go, null, typeof(ExtraLiveAdButton));
        Set(extraLife.GetComponent<ExtraLiveAdButton>(), "_ownerPanel", gameOver);
        // Set up like the multiplier image, with the same Accent slot and grey other colour, plus
        // _invert turned on.
        var extraLifeImage = Watch(extraLife.AddComponent<ToggleImageColor>(), EThemeColors.Accent);
        extraLifeImage.ToggleSource = extraLife;
        Set(extraLifeImage, "_invert", true);
        Set(extraLifeImage, "_otherColor", new Color(0.5f, 0.5f, 0.5f));
        // This button hides the game-over panel, then shows the main menu.
        Button("Game Over Menu", go, Switch(gameOver, mainMenu));
    }

    private void BuildNewBest(UIElement newBest, UIElement mainMenu)
    {
        var go = newBest.gameObject;
        Make("New Best Score", go, typeof(Text), typeof(EndScoreTextUI));
        Make("New Best Text", go, typeof(Text), typeof(SBB_HighscoreUI));
        var record = Make("Record", go, typeof(RectTransform), typeof(ShareNewRecord));
        record.GetComponent<RectTransform>().sizeDelta = new Vector2(600, 300);
        // Record is 600 by 300 and sits at (540, 960), half of the 1080 by 1920 canvas.
        record.transform.localPosition = new Vector3(540, 960, 0);
        Set(record.GetComponent<ShareNewRecord>(), "_rectTransform", record.GetComponent<RectTransform>());
        // The closure looks up ShareNewRecord when the button is clicked.
        Button("Share", go, () => record.GetComponent<ShareNewRecord>().Share());
        Button("New Best Menu", go, Switch(newBest, mainMenu));
    }

    private void BuildShop(UIElement shop, UIElement mainMenu)
    {
        var go = shop.gameObject;
        // Each shop page is built first and its index indicator pointed at it; both pages have the
        // shop as their owner panel.
        PageIndex("Character Page Index", go, Page("Character Page", go, shop, CharacterButtonPrefab(), new CharacterDatabaseDataSource()));
        Make("Selected Character", go, typeof(Image), typeof(SelectedCharacterUI));
        PageIndex("Theme Page Index", go, Page("Theme Page", go, shop, ThemeButtonPrefab(), new ColorThemeDatabaseDataSource()));
        Button("Shop Back", go, Switch(shop, mainMenu));
    }

    private static PurchaseItemContentPage Page(string name, GameObject parent, UIElement owner, GameObject prefab, IDataSource<IPurchaseItem> source)
    {
        var page = Make(name, parent, typeof(PurchaseItemContentPage)).GetComponent<PurchaseItemContentPage>();
        // With one visualizer per page, each page shows a single item.
        page.VisualizersPerPage = 1;
        page.DataVisualizerPrefab = prefab;
        Set(page, "DataSource", source);
        Set(page, "_ownerPanel", owner);
        // Items are placed under a child named after the page, e.g. "Theme Page Items".
        Set(page, "_contentHolder", Make(name + " Items", page.gameObject).transform);
        // " Page" is removed for the paging buttons: "Character Page" gives "Next Character" and
        // "Previous Character".
        var prefix = name.Replace(" Page", "");
        Set(page, "_nextPageButton", Button("Next " + prefix, page.gameObject, null).GetComponent<UIButton>());
        Set(page, "_previousPageButton", Button("Previous " + prefix, page.gameObject, null).GetComponent<UIButton>());
        return page;
    }

    private static void PageIndex(string name, GameObject parent, IContentPage page)
    {
        var indicator = Make(name, parent, typeof(CurrentPageIndexIndicator)).GetComponent<CurrentPageIndexIndicator>();
        Set(indicator, "_contentPage", page);
        // Each indicator gets its own new index and selector prefabs, each carrying only an Image.
        Set(indicator, "_indexPrefab", Prefab("Page Index", typeof(Image)));
        Set(indicator, "_selectorPrefab", Prefab("Page Selector", typeof(Image)));
    }

    private static GameObject SongButtonPrefab()
    {
        var prefab = Prefab("Song Button", typeof(UIButton), typeof(SongGateButton));
        // The Play and Price children are built under the prefab, so every copy of the button
        // carries them.
        Set(prefab.GetComponent<SongGateButton>(), "_playImage", Make("Play", prefab, typeof(Image)).GetComponent<Image>());
        Set(prefab.GetComponent<SongGateButton>(), "_priceLabel", Make("Price", prefab, typeof(Text)));
        return prefab;
    }

    private static GameObject CharacterButtonPrefab()
    {
        var prefab = Prefab("Character Button", typeof(UIButton), typeof(CharacterGateButton));
        Set(prefab.GetComponent<CharacterGateButton>(), "_priceLabel", Make("Price", prefab, typeof(Text)).GetComponent<Text>());
        Set(prefab.GetComponent<CharacterGateButton>(), "_characterImage", Make("Character Image", prefab, typeof(Image)).GetComponent<Image>());
        return prefab;
    }

    private static GameObject ThemeButtonPrefab()
    {
        var prefab = Prefab("Theme Button", typeof(UIButton), typeof(ColorThemeGateButton));
        Set(prefab.GetComponent<ColorThemeGateButton>(), "_priceLabel", Make("Price", prefab, typeof(Text)).GetComponent<Text>());
        Set(prefab.GetComponent<ColorThemeGateButton>(), "_colorThemeImages",
            Enumerable.Range(1, 5).Select(i => Make("Swatch " + i, prefab, typeof(Image)).GetComponent<Image>()).ToArray());
        return prefab;
    }
    #endregion

    #region Building blocks
    private static GameObject Make(string name, GameObject parent, params Type[] components)
    {
        var go = new GameObject(name);
        // Passing false keeps the new object's local position, rotation and scale instead of
        // preserving its world placement.
        go.transform.SetParent(parent.transform, false);
        // Components are added after parenting, in the order given.
        foreach (var type in components)
            go.AddComponent(type);
        return go;
    }

    private static GameObject Prefab(string name, params Type[] components)
    {
        var prefab = EngineHost.CreatePrefab(name);
        foreach (var type in components)
            prefab.AddComponent(type);
        return prefab;
    }

    private static UIElement Element(string name, GameObject parent, bool startHidden, params Type[] components)
    {
        // UIElement is added first, then any extra types on the same object.
        var element = Make(name, parent, typeof(UIElement)).GetComponent<UIElement>();
        element.elementName = name;
        element.elementCategory = Category;
        element.startHidden = startHidden;
        foreach (var type in components)
            element.gameObject.AddComponent(type);
        return element;
    }

    private static Text Label(string name, GameObject parent, string text)
    {
        var label = Make(name, parent, typeof(Text)).GetComponent<Text>();
        label.text = text;
        return label;
    }

    private static GameObject Button(string name, GameObject parent, UnityAction onClick, params Type[] components)
    {
        // Image and UIButton always come first, then the caller's types; a null onClick adds no
        // listener.
        var button = Make(name, parent, new[] { typeof(Image), typeof(UIButton) }.Concat(components).ToArray());
        if (onClick != null)
            button.GetComponent<UIButton>().OnClick.AddListener(onClick);
        return button;
    }

    private static UnityAction Hide(UIElement element)
    {
        // The closure looks the element up by name and category when it runs, not by reference.
        return () => UIManager.HideUiElement(element.elementName, Category);
    }

    private static UnityAction Switch(UIElement from, UIElement to)
    {
        return () =>
        {
            // The source is hidden before the target is shown.
            UIManager.HideUiElement(from.elementName, Category);
            UIManager.ShowUiElement(to.elementName, Category);
        };
    }

    private static T Watch<T>(T observer, EThemeColors slot) where T : ColorThemePickerObserver
    {
        // The observer is returned so the call can be passed on to Set or stored.
        observer.ColorToWatch = slot;
        return observer;
    }

    /// <summary>
    /// The loader's part: sets a serialized field or property, whatever its access.
    /// </summary>
    public static void Set(object target, string member, object value)
    {
        // The loop walks from the runtime type up through its base classes, because a private
        // member declared on a base class is not returned for the derived type. DeclaredOnly
        // limits each step to the one class.
        for (var type = target.GetType(); type != null; type = type.BaseType)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            var field = type.GetField(member, flags);
            // On the same class a field beats a property of the same name, and a member of a
            // subclass beats one of its base; a value of the wrong type makes SetValue throw.
            if (field != null) { field.SetValue(target, value); return; }
            var property = type.GetProperty(member, flags);
            // A property without a setter is passed over, and the search goes on to the base
            // class.
            if (property != null && property.CanWrite) { property.SetValue(target, value); return; }
        }
        // If no settable member exists anywhere, this throws, so a misspelled name fails at load
        // instead of leaving a default.
        throw new MissingMemberException(target.GetType().Name, member);
    }
    #endregion
}
