/*
 * Keeps the lock state of pallets, colors and levels, each saved as a PlayerPrefs string keyed by
 * its ID and holding a PurchaseType name. Awake loads the level data. On a first run it writes the
 * inspector defaults to PlayerPrefs; on later runs it reads them back over the inspector values.
 * Both paths fill ColorsList and the static PalletsDictionary. Start seeds or restores levels the
 * same way. The Unlock methods set Free in memory and in PlayerPrefs, and PurchaseSuccessful maps
 * a SKU back to what it unlocks.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class GameStore : MonoBehaviour  {
    public static GameStore instance;
    
    /// <summary>
    /// Authored in the inspector; it supplies the IDs, colors and default purchase types for both
    /// Awake branches.
    /// </summary>
    [SerializeField]
    List<Pallet> PalletList = new List<Pallet>();
    List<Item> ColorsList = new List<Item>();


    public static Dictionary<string, Pallet> PalletsDictionary = new Dictionary<string, Pallet>();

    private void Awake() {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
            return;
        }
        DontDestroyOnLoad(gameObject);
        LoadJSON.LoadAllJSONFiles();
        // A missing key reads as "none", so the first run takes this branch and stores the
        // defaults; once "v1.0" is saved, later runs restore the stored states instead.
        if (!PlayerPrefs.GetString("Version", "none").Equals("v1.0")) {
            for (int i = 0; i < PalletList.Count; i++) {
                // p is a separate Pallet holding only the ID and purchase type, so UnlockPallet
                // changes p and not the PalletList entry; its colors dictionary shares the same
                // Item objects.
                Pallet p = new Pallet();
                p.PalletID = PalletList[i].PalletID;
                p.purchaseType = PalletList[i].purchaseType;
                PlayerPrefs.SetString(PalletList[i].PalletID, PalletList[i].purchaseType.ToString());

                for (int j = 0; j < PalletList[i].PalletColorsList.Count; j++) {
                    ColorsList.Add(PalletList[i].PalletColorsList[j]);
                    PlayerPrefs.SetString(PalletList[i].PalletColorsList[j].itemID, PalletList[i].PalletColorsList[j].purchaseType.ToString());
                    // parentID lets PurchaseSuccessful find the owning pallet from a color alone.
                    PalletList[i].PalletColorsList[j].parentID = PalletList[i].PalletID;
                    // Dictionary.Add throws on a repeated itemID within one pallet, and the outer
                    // Add does the same on a repeated PalletID.
                    p.PalletColorsDictionary.Add(PalletList[i].PalletColorsList[j].itemID, PalletList[i].PalletColorsList[j]);
                }
                PalletsDictionary.Add(p.PalletID, p);
            }

            PlayerPrefs.SetString("Version", "v1.0");
        } else {
            PalletsDictionary.Clear();
            for(int i = 0; i < PalletList.Count; i++) {
                Pallet p = new Pallet();
                p.PalletID = PalletList[i].PalletID;
                // A missing key reads as empty, which EnumParse maps to Free.
                p.purchaseType = EnumParse(PlayerPrefs.GetString(PalletList[i].PalletID, string.Empty));
                for (int j = 0; j < PalletList[i].PalletColorsList.Count; j++) {
                    PalletList[i].PalletColorsList[j].purchaseType = EnumParse(PlayerPrefs.GetString(PalletList[i].PalletColorsList[j].itemID, string.Empty));
                    PalletList[i].PalletColorsList[j].parentID = PalletList[i].PalletID;
                    p.PalletColorsDictionary.Add(PalletList[i].PalletColorsList[j].itemID, PalletList[i].PalletColorsList[j]);
                    ColorsList.Add(PalletList[i].PalletColorsList[j]);
                }
                PalletsDictionary.Add(p.PalletID, p);
            }

           
        }
    }

    private void Start() {
        for (int i = 0; i < LoadJSON.CategoriesList.Count; i++) {
            for (int j = 0; j < LoadJSON.CategoriesList[i].LEVELS_LIST.Count; j++) {
                // The sentinel "-1" marks a level never stored: its JSON purchase type is saved;
                // otherwise the saved value replaces the JSON one.
                if (PlayerPrefs.GetString(LoadJSON.CategoriesList[i].LEVELS_LIST[j].ID, "-1").Equals("-1")) {
                    PlayerPrefs.SetString(LoadJSON.CategoriesList[i].LEVELS_LIST[j].ID, LoadJSON.CategoriesList[i].LEVELS_LIST[j].PURCHASE_TYPE.ToString());
                } else {
                    LoadJSON.CategoriesList[i].LEVELS_LIST[j].PURCHASE_TYPE = EnumParse(PlayerPrefs.GetString(LoadJSON.CategoriesList[i].LEVELS_LIST[j].ID, "-1"));
                }
            }
        }
    }

    public delegate void LockStatus();
    /// <summary>
    /// Raised after a level or a color is unlocked respectively; the null checks skip the call when
    /// nothing has subscribed.
    /// </summary>
    public static event LockStatus OnLockStatusUpdate;
    public static event LockStatus OnColorLockStatusUpdate;

    public void UnlockLevel(int cat,int level) {
        LoadJSON.CategoriesList[cat].LEVELS_LIST[level].PURCHASE_TYPE = PurchaseType.Free;
        PlayerPrefs.SetString(LoadJSON.CategoriesList[cat].LEVELS_LIST[level].ID, PurchaseType.Free.ToString());
        Debug.Log("selection lock should remove");
        if (OnLockStatusUpdate != null) {
            OnLockStatusUpdate();
            Debug.Log("selection lock removedd");
        }
    }

    public void UnlockColor(string PalletId,string ColorId) {
        Debug.Log("selection lock should remove");
        PlayerPrefs.SetString(ColorId, PurchaseType.Free.ToString());
        PalletsDictionary[PalletId].PalletColorsDictionary[ColorId].purchaseType = PurchaseType.Free;
        if (OnColorLockStatusUpdate != null) {
            OnColorLockStatusUpdate();
            Debug.Log("colorrr lock removed");
        }
    }

    public void UnlockPallet(string PalletId) {
        PlayerPrefs.SetString(PalletId, PurchaseType.Free.ToString());
        // Unlike the other Unlock methods this raises no event.
        PalletsDictionary[PalletId].purchaseType = PurchaseType.Free;
    }

    /// <summary>
    /// Matches the exact enum names that Awake, Start and the Unlock methods write; any other
    /// string, including empty, yields Free.
    /// </summary>
    PurchaseType EnumParse(string enumValue) {
        if (enumValue.Equals(PurchaseType.Free.ToString())) {
            return PurchaseType.Free;
        }else if (enumValue.Equals(PurchaseType.WatchVideo.ToString())) {
            return PurchaseType.WatchVideo;
        }else if (enumValue.Equals(PurchaseType.InAppPurchase.ToString())) {
            return PurchaseType.InAppPurchase;
        }

        return PurchaseType.Free;
    }

    public void PurchaseItem(string id) {
        InAppBilling.Billing.Purchase(id, PurchaseSuccessful, PurchaseCanceled);
    }

    public void PurchaseSuccessful(string sku) {
        // The SKU is checked against pallets, colors and levels independently, so a SKU shared by
        // several entries unlocks all of them.
        Pallet p = PalletList.Find(x => x.InAppID.Equals(sku));
        Item c = ColorsList.Find(x => x.InAppID.Equals(sku));
        Level l= LoadJSON.LevelsInAppList.Find(z => z.INAPP_ID.Equals(sku));
        if (p != null) {
            UnlockPallet(p.PalletID);
            Debug.Log("UNLOCK PALLET " + sku);
        }
        if (c != null) {
            UnlockColor(c.parentID, c.itemID);
            Debug.Log("UNLOCK COLOR " + sku);
        }
        if (l != null) {
            UnlockLevel(l.CATEGORY_ID, l.LevelNo);
        }
    }

    public void PurchaseCanceled(string sku) {

    }
}

[System.Serializable]
public class Pallet {
    public string PalletID;
    public string InAppID;
    public PurchaseType purchaseType;
    public Dictionary<string, Item> PalletColorsDictionary;
    public List<Item> PalletColorsList;

    public Pallet() {
        PalletColorsList = new List<Item>();
        PalletColorsDictionary = new Dictionary<string, Item>();
    }
}

[System.Serializable]
public class Item {
    public string itemID;
    public string InAppID;
    [HideInInspector]
    public string parentID;
    public Color ItemColor;
    public PurchaseType purchaseType;

    public Item() {

    }
}
