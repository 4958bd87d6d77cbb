/*
 * Checks the edge cases behind the job tests: lock values that can't be read, a purchase type in
 * the game data that does not parse, the order in which offers apply when a colour and its pallet
 * are both locked, and a last row holding one picture.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

/// <summary>The rules and branches the jobs rest on.</summary>
public class RuleTests {
    [Fact]
    public void An_unknown_or_missing_saved_lock_reads_as_free() {
        Game.Start();
        // "Locked" is no PurchaseType name. The prefs file holds tab-separated key and value
        // lines, and removing yellow's line leaves it with no saved value. Both read as Free on
        // restart, while purple keeps InAppPurchase.
        PlayerPrefs.SetString("pallet2", "Locked");
        string prefs = Path.Combine(Game.DataPath, "PlayerPrefs.txt");
        File.WriteAllLines(prefs, File.ReadAllLines(prefs).Where(l => !l.StartsWith("yellow\t")));
        Game.Start(Game.DataPath);
        Assert.Equal(PurchaseType.Free, GameStore.PalletsDictionary["pallet2"].purchaseType);
        Assert.Equal(PurchaseType.Free, GameStore.PalletsDictionary["pallet2"].PalletColorsDictionary["yellow"].purchaseType);
        Assert.Equal(PurchaseType.InAppPurchase, GameStore.PalletsDictionary["pallet2"].PalletColorsDictionary["purple"].purchaseType);
    }

    [Fact]
    public void An_unknown_purchase_type_in_the_game_data_is_left_unassigned() {
        string file = Path.Combine(AppContext.BaseDirectory, "Resources", "GameData.json");
        string data = File.ReadAllText(file);
        try {
            // Capitalised, level3's purchase type no longer matches what the loader accepts, so
            // the field keeps the enum's default. The finally block puts the shared data file back
            // for the other tests.
            File.WriteAllText(file, data.Replace("\"watchvideo\"", "\"WatchVideo\""));
            Game.Start();
            Assert.Equal(default(PurchaseType), LoadJSON.CategoriesList[0].LEVELS_LIST[2].PURCHASE_TYPE);
        } finally {
            File.WriteAllText(file, data);
        }
    }

    [Fact]
    public void A_colours_video_offer_comes_before_an_in_app_one_and_the_colour_before_its_pallet() {
        Game.Start();
        Advertisement.result = ShowResult.Finished;
        // Purple is a purchase, but its pallet has a video, so the finished video unlocks pallet2
        // and purple stays InAppPurchase. Yellow has its own video, which is taken first and frees
        // yellow alone.
        Game.Act("click Play", "click Cell0/Picture1", "click purple", "click Yes");
        Assert.Equal(new[] { "Free", "InAppPurchase" }, new[] { "pallet2", "purple" }.Select(Game.Pref));

        Game.Start();
        Advertisement.result = ShowResult.Finished;
        Game.Act("click Play", "click Cell0/Picture1", "click yellow", "click Yes");
        Assert.Equal(new[] { "WatchVideo", "Free" }, new[] { "pallet2", "yellow" }.Select(Game.Pref));
    }

    [Fact]
    public void An_odd_last_picture_gets_a_row_of_its_own_that_lock_updates_pass_over() {
        Game.Start();
        // A fifth picture gives Cell2 only Picture1 and no Lock2. Unlocking level3 must still
        // reach PopUpPanel1, and Cell2's picture opens mask index 4.
        LoadJSON.CategoriesList[0].LEVELS_LIST.Add(new Level { ID = "level5", IMAGE_THUMB = "Pictures/blank" });
        Advertisement.result = ShowResult.Finished;
        Game.Act("click Play", "click Cell1/Picture1", "click Yes");
        Assert.NotNull(Game.Find("PopUpPanel1"));
        Assert.Null(Game.Find("Cell2/Picture2"));
        Assert.Null(Game.Find("Cell2/Lock2"));
        Game.Act("click Cell2/Picture1");
        Assert.Equal(4, SessionManager.currentPaintingMaskIndex);
    }
}
