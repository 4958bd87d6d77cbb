/*
 * Confirms each unlock request for a color, pallet or level with a popup, then starts either a
 * rewarded video or an in-app purchase. When the video-complete event calls WatchVideoCallBack, it
 * applies the unlock. Each Buy method stores its target in fields and the Yes handler sets
 * videoReward, so the callback acts on the most recent request. The kept instance survives scene
 * loads.
 */
using UnityEngine;
using EvlaTix;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameManager : MonoBehaviour {
    public static GameManager instance;
    private Pallet tempPallet;
    private Item tempItem;
    private int cat;
    private int level;

    private string videoReward = string.Empty;

    void Start() {
        if (instance == null) {
            instance = this;
        }
        else if (instance != this) {
            // A duplicate destroys itself and returns before subscribing, so only the kept
            // instance handles video completion.
            Destroy(gameObject);
            return;
        }
        DontDestroyOnLoad(gameObject);
        UnityAdsController.videoComplete += WatchVideoCallBack;
    }

    public void BuyItemClicked(Item pItem,Pallet pPallet) {
        tempItem = pItem;
        tempPallet = pPallet;
        // Only WatchVideo and InAppPurchase items open a popup; other purchase types do nothing.
        if(pItem.purchaseType == PurchaseType.WatchVideo) {
            Debug.Log("issue is here");
            GenericPopup.instance.ShowPopup("Information", "Watch Video To Unlock This Item.\n Click \"Yes\" To Watch Video.", null, () => {
                // The tag is set only when Yes is pressed, so declining keeps the previous tag.
                videoReward = "color";
                UnityAdsController.instance.showRewardedVideo();
                GenericPopup.instance.HidePopUp();
            }, NoAction);
        }else if(pItem.purchaseType == PurchaseType.InAppPurchase) {
            GenericPopup.instance.ShowPopup("Information", "Watch Video To Unlock This Item.\n Click \"Yes\" To Watch Video.", null, () => {
                GameStore.instance.PurchaseItem(pItem.InAppID);
                GenericPopup.instance.HidePopUp();
            }, NoAction);
        }
    }

    public void BuyPalletClicked(Pallet pPallet) {
        tempPallet = pPallet;
        GenericPopup.instance.ShowPopup("Information", "Watch Video To Unlock This Item.\n Click \"Yes\" To Watch Video.", null, () => {
            videoReward = "pallet";
            UnityAdsController.instance.showRewardedVideo();
            GenericPopup.instance.HidePopUp();
        }, NoAction);
    }

    void NoAction() {
        GenericPopup.instance.HidePopUp();
    }

    public void BuyLevelClicked(int cat, int level) {
        this.cat = cat;
        this.level = level;
        if (LoadJSON.CategoriesList[cat].LEVELS_LIST[level].PURCHASE_TYPE == PurchaseType.WatchVideo) {
            GenericPopup.instance.ShowPopup("Information", "Watch Video To Unlock This Item.\n Click \"Yes\" To Watch Video.", null, () => {
                videoReward = "selection";
                UnityAdsController.instance.showRewardedVideo();
                GenericPopup.instance.HidePopUp();
            }, NoAction);
        }
        else if (LoadJSON.CategoriesList[cat].LEVELS_LIST[level].PURCHASE_TYPE == PurchaseType.InAppPurchase) {
            // In-app levels skip the popup; GameStore.PurchaseSuccessful unlocks them by matching
            // the SKU.
            GameStore.instance.PurchaseItem(LoadJSON.CategoriesList[cat].LEVELS_LIST[level].INAPP_ID);
        }
    }

    public void WatchVideoCallBack() {
        // An empty tag, before any Yes click, matches no branch and nothing is unlocked.
        if(videoReward.Equals("color")) {
            Debug.Log(tempPallet.PalletID + "  " + tempItem.itemID);
            GameStore.instance.UnlockColor(tempPallet.PalletID, tempItem.itemID);
            MobilePaint.instance.paintColor = tempItem.ItemColor;
            GenericPopup.instance.ShowMessagePopup("Congratulations !", "Item Has been Successfully unlocked.");
        } else if(videoReward.Equals("pallet")) {
            GameStore.instance.UnlockPallet(tempPallet.PalletID);
            // tempItem is whatever BuyItemClicked last stored, if anything; BuyPalletClicked
            // leaves it unchanged, so this applies that earlier item's color.
            if (tempItem != null) {
               MobilePaint.instance.paintColor = tempItem.ItemColor;
            }
            GenericPopup.instance.ShowMessagePopup("Congratulations !", "Item Has been Successfully unlocked.");
        }else if(videoReward.Equals("selection")) {
            // cat and level are the indices saved by BuyLevelClicked.
            GameStore.instance.UnlockLevel(cat, level);
            GenericPopup.instance.ShowMessagePopup("Congratulations !", "Item Has been Successfully unlocked.");
        }
    }
}
