/*
 * Builds one button per level of the current category, giving each its thumbnail loaded from
 * Resources.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopulateUI : MonoBehaviour {
    public GameObject RefferncePrefab;
    public Transform UIParent;


    void Awake() {
        // The level lists are loaded in Awake so that Start can read them.
        LoadJSON.LoadAllJSONFiles();
    }
    void Start () {
        for(int i = 0; i < LoadJSON.CategoriesList[SessionManager.currentCategory].LEVELS_LIST.Count; i++) {
            GameObject g = Instantiate(RefferncePrefab, UIParent);
            Sprite s = Resources.Load<Sprite>(LoadJSON.CategoriesList[SessionManager.currentCategory].LEVELS_LIST[i].IMAGE_THUMB);
            g.GetComponent<LevelButton>().SetImage(s);
            // Passing false keeps the prefab's local layout values under the parent.
            g.transform.SetParent(UIParent, false);
        }
	}
}

public class ScrollData {
    public UnityEngine.Sprite sketchSprite;

}
