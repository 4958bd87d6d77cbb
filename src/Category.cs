/*
 * Serializable record of a category's name, image location and levels; the constructor starts
 * LEVELS_LIST as an empty list, which its setter can replace.
 */
using System;
using System.Collections.Generic;


[Serializable]
public class Category
{
    private string Name;
    private string ImageLocation;
    private List<Level> Levels;

    public Category()
    {
        Levels = new List<Level>();
    }

    public String NAME
    {
        get { return Name; }
        set { Name = value; }
    }

    public String IMAGE_LOCATION
    {
        get { return ImageLocation; }
        set { ImageLocation = value; }
    }

    public List<Level> LEVELS_LIST
    {
        get { return Levels; }
        set { Levels = value; }
    }
}
