/*
 * Serializable record of one level: display name, string id, owning category id, in-app product
 * id, image, thumbnail and sound locations, and how it is unlocked. LevelNo is a public field,
 * while the rest sit behind upper-case properties that read and write the private fields
 * unchanged.
 */
using System;
using LitJson;

[Serializable]
public class Level
{
    public int LevelNo;
    private string Name;
    private string Id;
    private string ImageLocation;
    private string ImageThumb;
    private string SoundsLocation;
    private string InAppID;
    private int categoryID;
    /// <summary>
    /// CellView compares this against PurchaseType.Free to decide whether a level shows its lock.
    /// </summary>
    private PurchaseType purchaseType;

    public String NAME
    {
        get { return Name; }
        set { Name = value; }
    }

    public String ID
    {
        get
        {
            return Id;
        }
        set { Id = value; }
    }

    public int CATEGORY_ID
    {
        get { return categoryID; }
        set { categoryID = value; }
    }

    public String INAPP_ID
    {
        get { return InAppID; }
        set { InAppID = value; }
    }

    public String IMAGE_LOCATION
    {
        get { return ImageLocation; }
        set { ImageLocation = value; }
    }

    public String IMAGE_THUMB
    {
        get { return ImageThumb; }
        set { ImageThumb = value; }
    }



    public String SOUNDS_LOCATION
    {
        get { return SoundsLocation; }
        set { SoundsLocation = value; }
    }

    public PurchaseType PURCHASE_TYPE
    {
        get { return purchaseType; }
        set { purchaseType = value; }
    }
}
