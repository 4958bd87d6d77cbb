/*
 * Plays the example game as a player would. Each test calls Game.Start, which resets the engine
 * and the game's statics and points the game at a new data folder, then sends Program.Act commands
 * such as click, wait, touch, key and slide. The checks look at objects found by path, the saved
 * PlayerPrefs strings and the text printed to the console. Tests that need a watched video or a
 * paid purchase set Advertisement.result or Billing.paid first, and Engine.Reset undoes these on
 * the next start. Passing the previous DataPath to Game.Start is a restart: what was saved on disk
 * carries over, while everything in memory starts anew.
 */
using System.IO;
using System.Linq;
using BigGustave;
using EvlaTix;
using InAppBilling;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

/// <summary>One test a job, played through the example's scenes.</summary>
public class JobTests {
    /// <summary>
    /// The alpha defaults to 1, so this equals the pixels and paint colour that pure red gives
    /// under Color's exact comparison.
    /// </summary>
    static Color Red => new Color(1, 0, 0);

    [Fact]
    public void Start_loads_the_pictures_saves_the_default_locks_and_reads_them_back() {
        Game.Start();
        Assert.Equal(4, LoadJSON.CategoriesList[0].LEVELS_LIST.Count);
        Assert.Equal(new[] { "Free", "Free", "WatchVideo", "InAppPurchase" }, new[] { "level1", "level2", "level3", "level4" }.Select(Game.Pref));
        Assert.Equal(new[] { "WatchVideo", "InAppPurchase" }, new[] { "pallet2", "blue" }.Select(Game.Pref));
        Assert.Contains("[Sounds] plays mainmenu", Game.Output.ToString());
        Assert.Contains("Unity Ads initialised", Game.Output.ToString());
        // Waiting 0.3 s lets the main menu's tweens run, so the hand has moved off x = 0 and the
        // Play button's scale is no longer 1.
        Game.Act("wait 0.3");
        Assert.NotEqual(0, Game.Find("Hand").transform.position.x);
        Assert.NotEqual(1, Game.Find("Play").transform.localScale.x);

        // The lock is changed only in the saved prefs. After the restart on the same folder,
        // level1 reads back as WatchVideo, so the saved value wins over the one the pictures were
        // loaded with.
        PlayerPrefs.SetString("level1", "WatchVideo");
        Game.Start(Game.DataPath);
        Assert.Equal(PurchaseType.WatchVideo, LoadJSON.CategoriesList[0].LEVELS_LIST[0].PURCHASE_TYPE);
    }

    [Fact]
    public void Play_shows_the_pictures_two_to_a_row_with_a_lock_on_each_locked_one() {
        Game.Start();
        Game.Act("click Play", "wait 1");
        Assert.Null(Game.Find("MainMenu"));
        // Four pictures fill two rows. Cell0 holds level1 and level2, both Free, so it has no
        // locks. Cell1 holds level3 (WatchVideo) and level4 (InAppPurchase), so each of its
        // pictures is locked.
        Assert.Equal(new[] { false, false, true, true }, new[] { "Cell0/Lock1", "Cell0/Lock2", "Cell1/Lock1", "Cell1/Lock2" }.Select(p => Game.Find(p) != null));
        Assert.Null(Game.Find("Cell2"));
        Assert.Equal(4, Game.Find("Levels").transform.children.Count);
        Assert.Equal(1, Game.Find("Scrollbar").GetComponent<Scrollbar>().value);
        Assert.Contains("[Sounds] plays selection", Game.Output.ToString());
        Assert.Contains("[analytics] screen: go to Selection Screen", Game.Output.ToString());
    }

    [Fact]
    public void Back_and_escape_lead_from_painting_to_selection_to_main_menu_and_out() {
        Game.Start();
        Pallet pallet = GameStore.PalletsDictionary["pallet1"];
        Game.Act("click Play", "click Cell0/Picture1", "click Back");
        Assert.NotNull(Game.Find("Cell0"));
        // The reloaded Menu's second store leaves the first one's pallets in place.
        Assert.Same(pallet, GameStore.PalletsDictionary["pallet1"]);
        Game.Act("click Back");
        Assert.NotNull(Game.Find("Play"));
        Game.Act("click Play", "click Cell0/Picture1", "key Escape");
        Assert.NotNull(Game.Find("Cell0"));
        Game.Act("key Escape");
        Assert.NotNull(Game.Find("Play"));
        Assert.False(Engine.quit);
        Game.Act("key Escape");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void A_free_picture_opens_for_painting() {
        Game.Start();
        Game.Act("click Play", "click Cell0/Picture2");
        Assert.Equal(1, SessionManager.currentPaintingMaskIndex);
        Assert.NotNull(Game.Find("Canvas"));
        Assert.Contains("[Sounds] plays gameplay", Game.Output.ToString());
    }

    /// <summary>
    /// This first pass runs with the engine's reset ad result and with Billing.paid false. Yes on
    /// the video offer and the purchase then leaves both locks and level3's saved WatchVideo in
    /// place.
    /// </summary>
    [Fact]
    public void A_locked_picture_unlocks_only_after_a_finished_video_or_a_paid_purchase() {
        Game.Start();
        Game.Act("click Play", "click Cell1/Picture1", "click No");
        Assert.Null(Game.Find("PopUpPanel"));
        Game.Act("click Cell1/Picture1", "click Yes", "click Cell1/Picture2");
        Assert.NotNull(Game.Find("Cell1/Lock1"));
        Assert.NotNull(Game.Find("Cell1/Lock2"));
        Assert.Equal("WatchVideo", Game.Pref("level3"));

        // With a finished video, Picture1 (level3) unlocks. With a paid purchase, Picture2
        // (level4) unlocks. Both are saved as Free, and an unlock brings up PopUpPanel1.
        Advertisement.result = ShowResult.Finished;
        Billing.paid = true;
        Game.Act("click Cell1/Picture1", "click Yes", "click Cell1/Picture2");
        Assert.Null(Game.Find("Cell1/Lock1"));
        Assert.Null(Game.Find("Cell1/Lock2"));
        Assert.Equal(new[] { "Free", "Free" }, new[] { "level3", "level4" }.Select(Game.Pref));
        Assert.NotNull(Game.Find("PopUpPanel1"));
    }

    [Fact]
    public void Brush_paints_fill_stops_at_a_line_and_clear_restores_the_picture() {
        Game.Start();
        // The touch path runs down x = 32 from y = 0 to 64 in steps of 4 (i = 0..16), drawing a
        // black line. The fill then starts at (5, 5), left of that line.
        Game.Act("click Play", "click Cell0/Picture1", "touch " + string.Join(" ", Enumerable.Range(0, 17).Select(i => "32 " + i * 4)));
        Game.Act("click red", "click Fill", "touch 5 5");
        Texture2D shot = MobilePaint.instance.GetScreenshot();
        // (32, 30) lies on the line and stays black. (0, 63) is in the filled left part and is
        // red. (40, 30) is across the line, where the fill did not reach, and stays white.
        Assert.Equal(Color.black, shot.GetPixel(32, 30));
        Assert.Equal(Red, shot.GetPixel(0, 63));
        Assert.Equal(Color.white, shot.GetPixel(40, 30));
        Game.Act("click Clear");
        Assert.Equal(Color.white, MobilePaint.instance.GetScreenshot().GetPixel(32, 30));
    }

    [Fact]
    public void A_free_colour_paints_and_a_locked_one_unlocks_through_its_video_or_purchase() {
        Game.Start();
        // Red is free and becomes the paint colour. Green is a video offer and blue a purchase,
        // and both fail with the reset ad result and unpaid billing. The colour stays red and both
        // locks stay shown.
        Game.Act("click Play", "click Cell0/Picture1", "click red", "click green", "click Yes", "click blue", "click Yes");
        Assert.Equal(Red, MobilePaint.instance.paintColor);
        Assert.True(Game.Find("green/Lock").GetComponent<Image>().enabled);
        Assert.True(Game.Find("blue/Lock").GetComponent<Image>().enabled);

        Advertisement.result = ShowResult.Finished;
        Billing.paid = true;
        Game.Act("click green", "click Yes");
        // Once its video finishes, green is both unlocked and chosen as the paint colour, (0, 1,
        // 0).
        Assert.Equal(new Color(0, 1, 0), MobilePaint.instance.paintColor);
        Game.Act("click blue", "click Yes");
        Assert.False(Game.Find("green/Lock").GetComponent<Image>().enabled);
        Assert.False(Game.Find("blue/Lock").GetComponent<Image>().enabled);
        Assert.Equal(new[] { "Free", "Free" }, new[] { "green", "blue" }.Select(Game.Pref));
    }

    [Fact]
    public void Tools_set_the_brush_size_the_mode_the_pallet_scroll_and_the_start_colour() {
        Game.Start();
        // The slider passes 12.7 as is, and the brush size comes out as 12, the whole part.
        Game.Act("click Play", "click Cell0/Picture1", "slide BrushSize 12.7", "click Fill");
        Assert.Equal(12, MobilePaint.instance.brushSize);
        Assert.Equal(DrawMode.FloodFill, MobilePaint.instance.drawMode);
        Game.Act("click Brush", "click Right");
        Assert.Equal(DrawMode.Default, MobilePaint.instance.drawMode);
        // Right scrolls the pallet bar to its end, 1, and Left back to 0. Scrollbar keeps values
        // within 0 to 1.
        Assert.Equal(1, Game.Find("PalletScrollbar").GetComponent<Scrollbar>().value);
        Game.Act("click Left");
        Assert.Equal(0, Game.Find("PalletScrollbar").GetComponent<Scrollbar>().value);
        Assert.Equal(Color.black, Game.Find("StartColor").GetComponent<GUITexture>().color);
    }

    [Fact]
    public void The_sound_button_plays_a_clip_of_the_pictures_sound_folder() {
        Game.Start();
        Game.Act("click Play", "click Cell0/Picture1", "click Sound");
        Assert.Contains("[Music] plays silent", Game.Output.ToString());
    }

    [Fact]
    public void Share_saves_the_painting_sends_it_and_the_ad_services_take_turns() {
        Game.Start();
        // The touch at (10, 10) paints black there. The saved PNG stores rows from the top, so on
        // the 64-pixel-high picture that point is row 63 − 10 = 53, while (40, 10) stays white.
        Game.Act("click Play", "click Cell0/Picture1", "touch 10 10", "click Share");
        string file = Directory.GetFiles(Game.DataPath, "*.png").Single();
        Png png = Png.Open(file);
        Assert.Equal(new Pixel(0, 0, 0, 255, false), png.GetPixel(10, 63 - 10));
        Assert.Equal(new Pixel(255, 255, 255, 255, false), png.GetPixel(40, 10));
        Assert.Contains("EXTRA_STREAM parse(file://" + file + "), setType image/png, putExtra EXTRA_TEXT Look what I painted!", Game.Output.ToString());
        // The two ad services alternate on Share: the first share shows only the video ad, and the
        // second shows the interstitial.
        Assert.Contains("Unity Ads shows video", Game.Output.ToString());
        Assert.DoesNotContain("Chartboost", Game.Output.ToString());
        Game.Act("click Share");
        Assert.Contains("Chartboost interstitial", Game.Output.ToString());
    }

    [Fact]
    public void Settings_move_the_buttons_and_the_volumes_are_saved_for_the_next_start() {
        Game.Start();
        // Each settings toggle, after a 0.5 s wait, has moved MusicToggle: out to y = 300, then
        // back to y = 400, checked to one decimal place.
        Game.Act("click SettingsToggle", "wait 0.5");
        Assert.Equal(300, Game.Find("MusicToggle").transform.position.y, 1);
        // Muting music and sounds is saved, so the restart on the same folder starts both audio
        // sources at volume 0.
        Game.Act("click MusicToggle", "click SoundToggle", "click SettingsToggle", "wait 0.5");
        Assert.Equal(400, Game.Find("MusicToggle").transform.position.y, 1);
        Game.Start(Game.DataPath);
        Assert.Equal(0, Game.Find("MusicManager/Music").GetComponent<AudioSource>().volume);
        Assert.Equal(0, Game.Find("MusicManager/Sounds").GetComponent<AudioSource>().volume);
    }

    [Fact]
    public void An_unlock_survives_a_restart() {
        Game.Start();
        Advertisement.result = ShowResult.Finished;
        // Only the video is finished, so only level3 unlocks. After the restart on the same
        // folder, Cell1 has lost Lock1 and still shows Lock2 for level4.
        Game.Act("click Play", "click Cell1/Picture1", "click Yes");
        Game.Start(Game.DataPath);
        Game.Act("click Play");
        Assert.Null(Game.Find("Cell1/Lock1"));
        Assert.NotNull(Game.Find("Cell1/Lock2"));
    }
}
