/*
 * Reads the GameData text asset from Resources and builds static lists of categories and their
 * levels. Each Level records its position as CATEGORY_ID and LevelNo, which GameStore uses to call
 * UnlockLevel for an in-app SKU. LevelsInAppList receives every level, not only in-app ones. Both
 * lists are appended to, not cleared, on each LoadAllJSONFiles call.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using LitJson;

public class LoadJSON : MonoBehaviour {

    /// <summary>
    /// Parsed root of the GameData asset; LoadCategories reads only its "Categories" array.
    /// </summary>
    static JsonData JSONDATA;
    public static List<Category> CategoriesList = new List<Category>();
    public static List<Level> LevelsInAppList = new List<Level>();

    static void ReadJSONFile() {
        // The as cast yields null if the asset is missing or not text, and the next line then
        // throws.
        TextAsset jsonFile = Resources.Load("GameData", typeof(TextAsset)) as TextAsset;
        JSONDATA = JsonMapper.ToObject(jsonFile.text);
    }
    static void LoadCategories() {
        for (int i = 0, max = JSONDATA["Categories"].Count; i < max; i++) {
            Category category = new Category();
            category.NAME = JSONDATA["Categories"][i]["Name"].ToString();
            category.IMAGE_LOCATION = JSONDATA["Categories"][i]["CategoryImage"].ToString();
            for (int j = 0, maxLevel = JSONDATA["Categories"][i]["Levels"].Count; j < maxLevel; j++) {
                Level level = new Level();
                level.NAME = JSONDATA["Categories"][i]["Levels"][j]["Name"].ToString();
                level.IMAGE_LOCATION = JSONDATA["Categories"][i]["Levels"][j]["ImageLocation"].ToString();
                level.IMAGE_THUMB = JSONDATA["Categories"][i]["Levels"][j]["ImageThumb"].ToString();
                level.ID = JSONDATA["Categories"][i]["Levels"][j]["ID"].ToString();
                level.SOUNDS_LOCATION = JSONDATA["Categories"][i]["Levels"][j]["Sounds"].ToString();
                level.INAPP_ID = JSONDATA["Categories"][i]["Levels"][j]["InAppID"].ToString();
                level.CATEGORY_ID = i;
                level.LevelNo = j;
                // Only the lowercase values "free", "watchvideo" and "inapp" are recognized; any
                // other value leaves PURCHASE_TYPE at its default.
                if (JSONDATA["Categories"][i]["Levels"][j]["PurchaseType"].ToString().Equals("free")) {
                    level.PURCHASE_TYPE = PurchaseType.Free;
                }else if (JSONDATA["Categories"][i]["Levels"][j]["PurchaseType"].ToString().Equals("watchvideo")) {
                    level.PURCHASE_TYPE = PurchaseType.WatchVideo;
                }else if (JSONDATA["Categories"][i]["Levels"][j]["PurchaseType"].ToString().Equals("inapp")) {
                    level.PURCHASE_TYPE = PurchaseType.InAppPurchase;
                }
                LevelsInAppList.Add(level);
                category.LEVELS_LIST.Add(level);
                
            }
            CategoriesList.Add(category);
        }
    }

    public static void LoadAllJSONFiles() {
        ReadJSONFile();
        LoadCategories();
    }
}
