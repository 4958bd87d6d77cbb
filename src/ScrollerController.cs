/*
 * Fills a two-column scrolling grid with the current category's level thumbnails, and opens or
 * sells a level when one is tapped. Start loads one thumbnail sprite per level into a list, then
 * registers itself as the scroller's delegate and reloads. The reload makes the scroller ask these
 * methods for the row count, the row height and each row's view. Each row view gets the click
 * handler, its left picture's index, both sprites and both purchase types. A tap on a free level
 * stores its index in SessionManager and loads the GamePlay scene; any other level goes to
 * GameManager for buying.
 */
using System.Collections.Generic;
using EnhancedUI.EnhancedScroller;
using EnhancedUI;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ScrollerController : MonoBehaviour, IEnhancedScrollerDelegate
{

    /// <summary>
    /// One entry per level, in the level list's order, so a list index is also the level index.
    /// </summary>
    private List<ScrollData> _data;
    public EnhancedScroller myScroller;
    public CellView cellViewPrefab;
    int index;

    void Start()
    {

        _data = new List<ScrollData>();

        for (int i = 0; i < LoadJSON.CategoriesList[SessionManager.currentCategory].LEVELS_LIST.Count; i++)
        {
            Sprite thumb = Resources.Load<Sprite>(LoadJSON.CategoriesList[SessionManager.currentCategory].LEVELS_LIST[i].IMAGE_THUMB);
            ScrollData d = new ScrollData()
            {
                sketchSprite = thumb
            };
            _data.Add(d);
        }

        // The delegate must be set before ReloadData, because the reload calls back into the
        // methods below.
        myScroller.Delegate = this;
        myScroller.ReloadData();
    }

    public int GetNumberOfCells(EnhancedScroller scroller)
    {
        // Each row shows two pictures, and an odd last picture gets a row of its own: 7 levels
        // give 4 rows.
        return (_data.Count + 1) / 2;
    }

    public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
    {
        // Every row has the same fixed height.
        return 389f;
    }

    public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
    {
        CellView cellView = scroller.GetCellView(cellViewPrefab) as CellView;
        cellView.cellButtonClicked = CellButtonClicked;

        int rowCount = GetNumberOfCells(scroller);
        int second = 1 + (dataIndex % rowCount) * 2;

        // Row r shows pictures 2r and 2r+1, so row 3 shows 6 and 7. The index passed here is the
        // left picture's. An odd last row has no second picture, and no lock shows for it.
        cellView.SetIndex(((dataIndex % rowCount) * 2));
        cellView.SetData(_data[(dataIndex % rowCount) * 2], second < _data.Count ? _data[second] : null);
        cellView.LockStatus(LoadJSON.CategoriesList[SessionManager.currentCategory].LEVELS_LIST[((dataIndex % rowCount) * 2)].PURCHASE_TYPE, second < _data.Count ? LoadJSON.CategoriesList[SessionManager.currentCategory].LEVELS_LIST[second].PURCHASE_TYPE : PurchaseType.Free);
        index++;

        return cellView;
    }

    void CellButtonClicked(int value)
    {

        // Video and in-app levels both take the buying path.
        if (LoadJSON.CategoriesList[SessionManager.currentCategory].LEVELS_LIST[value].PURCHASE_TYPE == PurchaseType.Free)
        {
            MusicManager.instance.PlayMusic(MusicManager.instance.clickButton);
            SessionManager.currentPaintingMaskIndex = value;
            SessionManager.currentScreen = "gamePlay";
            GoogleAnalyticsController.Instance.LogScreen("go to GamePlay");
            MusicManager.instance.PlaySound(MusicManager.instance.gameplay);
            SceneManager.LoadScene("GamePlay");
        }

        else
        { 
            MusicManager.instance.PlayMusic(MusicManager.instance.popup);
            GameManager.instance.BuyLevelClicked(SessionManager.currentCategory, value);
            GoogleAnalyticsController.Instance.LogScreen("locked level clicked. Level No : " + (value + 1));
        }

    }

}
