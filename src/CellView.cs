using UnityEngine;
using UnityEngine.UI;
using EnhancedUI.EnhancedScroller;

/// <summary>
/// One cell shows two pictures: the level at cellIndex and the next one, if there is one.
/// </summary>
public class CellView : EnhancedScrollerCellView
{
	// the group sketchImage
	public Image sketchImage1;
    public Image sketchImage2;

    public GameObject lockButton1;
    public GameObject lockButton2;

    // Callback delegate 
    public delegate void CellViewClickedDelegate(int value);
    public CellViewClickedDelegate cellButtonClicked;

    /// <summary>
    /// The data index of the cell's first picture; the second picture is cellIndex + 1.
    /// </summary>
    private int cellIndex;
    
    public void SetIndex(int dataIndex)
    {
        this.cellIndex = dataIndex;
    }

    void OnEnable()
    {
        // Subscribe only while active so disabled cells get no lock updates and the static event
        // does not keep them.
        GameStore.OnLockStatusUpdate += GameStore_OnLockStatusUpdate;
    }

    void OnDisable()
    {
        GameStore.OnLockStatusUpdate -= GameStore_OnLockStatusUpdate;
    }

    private void GameStore_OnLockStatusUpdate()
    {

        Debug.Log("item lock statussss " + cellIndex);

        // Reads the current category; a cellIndex + 1 past its LEVELS_LIST counts as free.
        if (LoadJSON.CategoriesList[SessionManager.currentCategory].LEVELS_LIST[cellIndex].PURCHASE_TYPE == PurchaseType.Free)
        {
            Debug.Log("cell 1 lock free status");

            if(lockButton1)
            {
                Debug.Log("1 Yes");
            }
            else
            {
                Debug.Log("1 No");
            }
            // Free hides the lock; any other purchase type shows it.
            lockButton1.SetActive(false);
        }
        else
        {
            lockButton1.SetActive(true);
        }
        
        if (cellIndex + 1 >= LoadJSON.CategoriesList[SessionManager.currentCategory].LEVELS_LIST.Count || LoadJSON.CategoriesList[SessionManager.currentCategory].LEVELS_LIST[cellIndex+1].PURCHASE_TYPE == PurchaseType.Free)
        {
            Debug.Log("cell 2 lock free status");

            if (lockButton2)
            {
                Debug.Log("2 Yes");
            }
            else
            {
                Debug.Log("2 No");
            }

            lockButton2.SetActive(false);
        }
        else
        {
            lockButton2.SetActive(true);
        }
    }

    /// <summary>
    /// data1 fills the first picture slot and data2 the second; a null data2 hides the second.
    /// </summary>
    public void SetData(ScrollData data1, ScrollData data2)
	{
        //set sketchImage
        sketchImage1.sprite = data1.sketchSprite;
        sketchImage2.gameObject.SetActive(data2 != null);
        sketchImage2.sprite = data2 != null ? data2.sketchSprite : null;
    }

    //Called on Button Click
    public void OnClick(int index)
    {
        //Call The Callback
        if (cellButtonClicked != null)
        {
            // Index picks the picture within the cell, e.g. cellIndex 4 and index 1 give level 5.
            cellButtonClicked(index + cellIndex);
        }
        Debug.Log("Index = " + (index + cellIndex));
    }

    /// <summary>
    /// Same rule as the update handler, but with the types passed in.
    /// </summary>
    public void LockStatus(PurchaseType type, PurchaseType type2)
    {   
        if (type == PurchaseType.Free)
        {
            lockButton1.SetActive(false);
        }
        else
        {
            lockButton1.SetActive(true);
        }

        if (type2 == PurchaseType.Free)
        {
            lockButton2.SetActive(false);
        }
        else
        {
            lockButton2.SetActive(true);
        }
    }
}
