/*
 * Builds the Menu and GamePlay scenes out of plain GameObjects and hands their builder methods to
 * Engine by name. Each builder creates objects through Go and Add, with each Add making a new
 * GameObject. It wires components by setting public fields, adding listeners, or setting private
 * fields through reflection with Set. Pallets returns a new list on each call, read by GameStore
 * in Menu and turned into one colour object per item in GamePlay. Objects the game copies are
 * built as ordinary objects and then passed to Engine.Prefab.
 */
using System.Collections.Generic;
using System.Reflection;
using EnhancedUI.EnhancedScroller;
using EvlaTix;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds the scenes "Menu" and "GamePlay" with the game's components, wired as the Unity editor's
/// inspector wires them, and registers them with the engine.
/// </summary>
public static class Scenes {
    public static void Register() {
        Engine.Register("Menu", Menu);
        Engine.Register("GamePlay", GamePlay);
    }

    /// <summary>GameStore's pallets: a free one with a free, a "watch video" and an in-app colour, and a
    /// "watch video" one with a "watch video" and an in-app colour.</summary>
    static List<Pallet> Pallets() => new List<Pallet> {
        Pallet("pallet1", PurchaseType.Free, Item("red", new Color(1, 0, 0), PurchaseType.Free, ""),
            Item("green", new Color(0, 1, 0), PurchaseType.WatchVideo, ""), Item("blue", new Color(0, 0, 1), PurchaseType.InAppPurchase, "color.blue")),
        Pallet("pallet2", PurchaseType.WatchVideo, Item("yellow", new Color(1, 1, 0), PurchaseType.WatchVideo, ""),
            Item("purple", new Color(0.5f, 0, 0.5f), PurchaseType.InAppPurchase, "color.purple")),
    };

    static Pallet Pallet(string id, PurchaseType type, params Item[] colors) =>
        new Pallet { PalletID = id, InAppID = "", purchaseType = type, PalletColorsList = new List<Item>(colors) };

    static Item Item(string id, Color color, PurchaseType type, string inAppId) =>
        new Item { itemID = id, ItemColor = color, purchaseType = type, InAppID = inAppId, parentID = "" };

    static void Menu() {
        // PalletList is not public, so Set writes it through reflection. GetField finds only a
        // non-public instance field of that exact name and returns null otherwise, and SetValue on
        // that null then throws.
        Set(Add<GameStore>("GameStore"), "PalletList", Pallets());
        Add<GameManager>("GameManager");
        MusicManager music = Add<MusicManager>("MusicManager");
        // Both sources are children of the MusicManager's object, so look prints them indented
        // under it.
        music.musicAudioSource = Add<AudioSource>("Music", music.gameObject);
        music.soundsAudioSource = Add<AudioSource>("Sounds", music.gameObject);
        // Named gives a clip with nothing but a name, which AudioSource.Play prints.
        music.mainmenu = Named<AudioClip>("mainmenu");
        music.selection = Named<AudioClip>("selection");
        music.gameplay = Named<AudioClip>("gameplay");
        music.clickButton = Named<AudioClip>("click");
        music.popup = Named<AudioClip>("popup");
        UnityAdsController ads = Add<UnityAdsController>("Ads");
        ads.zoneId = "";
        ads.gameObject.AddComponent<ChartboostAdController>();
        GoogleAnalyticsController analytics = Add<GoogleAnalyticsController>("Analytics");
        // googleAnalytics is private, so the GoogleAnalyticsV4 added to the same object is set
        // through reflection.
        Set(analytics, "googleAnalytics", analytics.gameObject.AddComponent<GoogleAnalyticsV4>());
        Popup();

        GameObject main = Go("MainMenu");
        // SelectionScreen starts inactive, so Find and look skip it and all its children until it
        // is activated.
        GameObject selection = Go("SelectionScreen", null, false);
        MainMenuScript menu = Add<MainMenuScript>("MenuController");
        menu.MainMenuScreen = main;
        menu.selectionScreen = selection;
        // Menu gets the back button hidden, while the Escape object that BackButtons also makes
        // stays active.
        menu.BackButton = BackButtons(false);

        MainMenuHandAnimation hand = Add<MainMenuHandAnimation>("HandAnimation", main);
        // The Play button's click calls GoToSelectionScreen, and the same object is handed to the
        // hand animation.
        hand.PlayButton = Button("Play", main, menu.GoToSelectionScreen).gameObject;
        hand.Hand = Go("Hand", main);
        hand.Elephent = Add<Image>("Picture", main);
        hand.Elephent1 = Named<Sprite>("elephant1");
        hand.Elephent2 = Named<Sprite>("elephant2");
        hand.Elephent3 = Named<Sprite>("elephant3");
        // Point gives an empty child of main at the given world position, so these five objects
        // carry nothing but a position.
        hand.HandInitial = Point("HandInitial", main, 200, -200);
        hand.PaintPoint1 = Point("PaintPoint1", main, -150, -250);
        hand.PaintPoint2 = Point("PaintPoint2", main, -100, -250);
        hand.ElephentPoint1 = Point("ElephentPoint1", main, 0, 50);
        hand.ElephentPoint2 = Point("ElephentPoint2", main, 50, 100);

        SettingsScript settings = Add<SettingsScript>("Settings", main);
        // Toggle sets the starting value before adding the listener, so the settings toggle starts
        // off and music and sound start on without firing their listeners. The music and sound
        // listeners ignore the value they are passed.
        Toggle settingsToggle = Toggle("SettingsToggle", main, false, settings.onClick);
        settings.musicToggle = Toggle("MusicToggle", main, true, on => settings.MusicToggle());
        settings.soundToggle = Toggle("SoundToggle", main, true, on => settings.SoundToggle());
        settings.Buttons = new[] { settingsToggle.gameObject, settings.musicToggle.gameObject, settings.soundToggle.gameObject };
        // All three toggles start at (300, 400), and the two placeholders sit below them at y 300
        // and 200.
        foreach (GameObject b in settings.Buttons) b.transform.position = new Vector3(300, 400, 0);
        settings.Placeholders = new[] { Point("MusicPlace", main, 300, 300).gameObject, Point("SoundPlace", main, 300, 200).gameObject };

        ScrollerController grid = Add<ScrollerController>("Grid", selection);
        grid.myScroller = grid.gameObject.AddComponent<EnhancedScroller>();
        // The cell is built at the top level, not under SelectionScreen, and passed to
        // Engine.Prefab before it becomes the grid's cell prefab.
        CellView cell = Add<CellView>("Cell");
        // Each picture is a Button whose click calls the cell's OnClick with 0 or 1. The Image
        // added to that same object becomes sketchImage1 or sketchImage2.
        cell.sketchImage1 = Button("Picture1", cell.gameObject, () => cell.OnClick(0)).gameObject.AddComponent<Image>();
        cell.sketchImage2 = Button("Picture2", cell.gameObject, () => cell.OnClick(1)).gameObject.AddComponent<Image>();
        cell.lockButton1 = Go("Lock1", cell.gameObject);
        cell.lockButton2 = Go("Lock2", cell.gameObject);
        Engine.Prefab(cell.gameObject);
        grid.cellViewPrefab = cell;
        Add<ScrollerAnimation>("ScrollerAnimation", selection).bar = Add<Scrollbar>("Scrollbar", selection);
        PopulateUI populate = Add<PopulateUI>("PopulateUI", selection);
        populate.UIParent = Go("Levels", selection).transform;
        // The level button gets an Image and a Button beside its LevelButton before Engine.Prefab
        // takes it. It sits at the top level, while UIParent is the Levels object under
        // SelectionScreen.
        populate.RefferncePrefab = Add<LevelButton>("LevelButton").gameObject;
        populate.RefferncePrefab.AddComponent<Image>();
        populate.RefferncePrefab.AddComponent<Button>();
        Engine.Prefab(populate.RefferncePrefab);
    }

    /// <summary>GenericPopup: the yes/no panel and the message panel, both hidden.</summary>
    static void Popup() {
        GenericPopup popup = Add<GenericPopup>("Popup");
        // Both panels are inactive children of Popup, so look shows neither a panel nor its texts
        // and buttons.
        popup.PopUpPanel = Go("PopUpPanel", popup.gameObject, false);
        popup.HeadingText = Add<Text>("Heading", popup.PopUpPanel);
        popup.MessageText = Add<Text>("Message", popup.PopUpPanel);
        popup.ToolImage = Add<Image>("ToolImage", popup.PopUpPanel);
        popup.YesButton = Add<Button>("Yes", popup.PopUpPanel);
        popup.NoButton = Add<Button>("No", popup.PopUpPanel);
        popup.PopUpPanel1 = Go("PopUpPanel1", popup.gameObject, false);
        popup.HeadingText1 = Add<Text>("Heading1", popup.PopUpPanel1);
        popup.MessageText1 = Add<Text>("Message1", popup.PopUpPanel1);
        popup.okButton = Add<Button>("OK", popup.PopUpPanel1);
    }

    /// <summary>The back button, wired to BackButton.backBtnClick, and the always active BackButton that
    /// answers Escape.</summary>
    static GameObject BackButtons(bool visible) {
        // The Escape object holds the BackButton, and the Back button, a separate top-level
        // object, calls its backBtnClick.
        BackButton escape = Add<BackButton>("Escape");
        GameObject back = Button("Back", null, escape.backBtnClick).gameObject;
        back.SetActive(visible);
        return back;
    }

    static void GamePlay() {
        MobilePaint paint = Add<MobilePaint>("Canvas");
        paint.paintColor = Color.black;
        Add<Slider>("BrushSize").gameObject.AddComponent<BrushSizeUI>().mobilePaint = paint;
        Toggle brush = Add<Toggle>("Brush");
        brush.isOn = true;
        // Fill and Brush set each other to the opposite value, so turning one on turns the other
        // off. Both listeners are added after the starting values, Brush on and Fill off, are set.
        Toggle fill = Toggle("Fill", null, false, on => brush.isOn = !on);
        brush.onValueChanged.AddListener(on => fill.isOn = !on);
        brush.gameObject.AddComponent<ToggleBrushModeUI>().mobilePaint = paint;
        fill.gameObject.AddComponent<ToggleFloodFillModeUI>().mobilePaint = paint;
        Add<ClearButton>("Clear").painter = paint.gameObject;
        Add<GUITexture>("StartColor").gameObject.AddComponent<GetStartColor>().canvas = paint.gameObject;
        // Pallets builds a new list here, separate from GameStore's. Its two pallets give five
        // colour objects: red, green and blue from pallet1, and yellow and purple from pallet2.
        foreach (Pallet pallet in Pallets()) {
            foreach (Item item in pallet.PalletColorsList) {
                GameObject color = Add<Image>(item.itemID).gameObject;
                color.AddComponent<Button>();
                // The script carries both the item's id and its pallet's id, and the Lock image is
                // a child of the colour.
                ColorItemScript script = color.AddComponent<ColorItemScript>();
                script.itemID = item.itemID;
                script.PalletID = pallet.PalletID;
                Add<Image>("Lock", color);
            }
        }
        PalletsScrollScript pallets = Add<PalletsScrollScript>("Pallets");
        pallets.palletScrollBar = Add<Scrollbar>("PalletScrollbar", pallets.gameObject);
        // Left and Right are children of Pallets.
        Button("Left", pallets.gameObject, pallets.ShowLeftPallet);
        Button("Right", pallets.gameObject, pallets.ShowRightPallet);
        PlaySoundUI sound = Add<PlaySoundUI>("Sound");
        sound.gameObject.AddComponent<Button>().onClick.AddListener(sound.PlaySound);
        NativeShare share = Add<NativeShare>("Share");
        share.gameObject.AddComponent<Button>().onClick.AddListener(() => share.ShareScreenshotWithText("Look what I painted!"));
        // GamePlay shows its back button.
        BackButtons(true);
    }

    static GameObject Go(string name, GameObject parent = null, bool active = true) {
        var g = new GameObject(name);
        // An object made with active false still exists and is parented, but Program's walk skips
        // it and its children.
        if (parent != null) g.transform.SetParent(parent.transform);
        g.SetActive(active);
        return g;
    }

    /// <summary>
    /// Every call makes its own GameObject; further components go onto that object with
    /// AddComponent.
    /// </summary>
    static T Add<T>(string name, GameObject parent = null) where T : Component, new() => Go(name, parent).AddComponent<T>();

    /// <summary>
    /// The asset has only its name set, and nothing is loaded.
    /// </summary>
    static T Named<T>(string name) where T : Object, new() => new T { name = name };

    static Transform Point(string name, GameObject parent, float x, float y) {
        Transform point = Go(name, parent).transform;
        point.position = new Vector3(x, y, 0);
        return point;
    }

    static Button Button(string name, GameObject parent, UnityAction click) {
        Button button = Add<Button>(name, parent);
        button.onClick.AddListener(click);
        return button;
    }

    static Toggle Toggle(string name, GameObject parent, bool on, UnityAction<bool> changed) {
        Toggle toggle = Add<Toggle>(name, parent);
        toggle.isOn = on;
        toggle.onValueChanged.AddListener(changed);
        return toggle;
    }

    /// <summary>A private [SerializeField] field, as the inspector sets it.</summary>
    static void Set(object component, string field, object value) =>
        component.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(component, value);
}
