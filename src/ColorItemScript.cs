/*
 * Drives one color swatch button: Start looks up its pallet by PalletID and its color by itemID in
 * GameStore, tints its Image and wires the click. A color that is free in a free pallet plays a
 * click and becomes the MobilePaint brush color; otherwise a popup sound plays and GameManager is
 * asked to buy the item or pallet. The lock overlay is refreshed on Start and on each
 * OnColorLockStatusUpdate while enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class ColorItemScript : GeneralItemScript
{
    private ColorItemScript instance;
    private Pallet tempPallet;
    private Item tempItem;

    
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    void OnEnable()
    {
        GameStore.OnColorLockStatusUpdate += ColorLockStatus;
    }

    void OnDisable()
    {
        GameStore.OnColorLockStatusUpdate -= ColorLockStatus;
    }

    // Use this for initialization
    void Start ()
    {
        if (GameStore.PalletsDictionary.TryGetValue(PalletID, out tempPallet))
        {
            GameDebug.Log("Pallet Found");

            if (tempPallet.PalletColorsDictionary.TryGetValue(itemID, out tempItem))
            {
                GameDebug.Log("Color Found");
            }
        }

        Button itemBtn = GetComponent<Button>();
        Image itemImage = GetComponent<Image>();

        // A missing Button or unmatched color leaves the swatch untinted and unclickable, and
        // ColorLockStatus then returns early.
        if (itemBtn != null && tempItem != null)
        {
            itemImage.color = tempItem.ItemColor;
            itemBtn.onClick.AddListener(() => OnButtonClick());
        }
        ColorLockStatus();
    }

    public void ColorLockStatus()
    {
        if (tempItem == null)
        {
            return;
        }
        if (tempItem.purchaseType == PurchaseType.Free)
        {
            // Index 0 is this object's own Image, so index 1 is the first Image below it, shown as
            // the lock whenever the color is not free.
            GetComponentsInChildren<Image>()[1].enabled = false;
        }
        else
        {
            GetComponentsInChildren<Image>()[1].enabled = true;
        }
    }

    void OnButtonClick()
    {
        Debug.Log(tempItem.itemID);

        if ((tempItem.purchaseType == PurchaseType.Free) && (tempPallet.purchaseType == PurchaseType.Free))
        {
            MusicManager.instance.PlayMusic(MusicManager.instance.clickButton);
            EvlaTix.MobilePaint.instance.paintColor = tempItem.ItemColor;
        }else
        {
            MusicManager.instance.PlayMusic(MusicManager.instance.popup);
            // Checks run item video, pallet video, item purchase, pallet purchase; the first match
            // decides which GameManager call gets the request.
            if(tempItem.purchaseType == PurchaseType.WatchVideo)
            {
                GameManager.instance.BuyItemClicked(tempItem, tempPallet);
            }else if(tempPallet.purchaseType == PurchaseType.WatchVideo)
            {
                GameManager.instance.BuyPalletClicked(tempPallet);
            }else if(tempItem.purchaseType == PurchaseType.InAppPurchase)
            {
                GameManager.instance.BuyItemClicked(tempItem, tempPallet);
            }else if(tempPallet.purchaseType == PurchaseType.InAppPurchase)
            {
                GameManager.instance.BuyPalletClicked(tempPallet);
            }
        }
    }
}
