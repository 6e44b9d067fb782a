using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Named chain of water tiles. The start and end coordinates are independent fields and are not
/// derived from RiverTiles.
/// </summary>
[System.Serializable]
public class River
{
    private List<WaterFeatureTile> riverTiles;
    private string name;
    private int startX, startY;
    private int endX, endY;
    public List<WaterFeatureTile> RiverTiles
    {
        get
        {
            return this.riverTiles;
        }

        set
        {
            this.riverTiles = value;
        }
    }

    public string Name
    {
        get
        {
            return name;
        }

        set
        {
            name = value;
        }
    }

    public int StartX
    {
        get
        {
            return startX;
        }

        set
        {
            startX = value;
        }
    }

    public int StartY
    {
        get
        {
            return startY;
        }

        set
        {
            startY = value;
        }
    }

    public int EndX
    {
        get
        {
            return endX;
        }

        set
        {
            endX = value;
        }
    }

    public int EndY
    {
        get
        {
            return endY;
        }

        set
        {
            endY = value;
        }
    }

    /// <summary>
    /// This stores a copy of the tile list, so the generator can reuse its list for the next river,
    /// and the name. The start and end coordinates keep their default value of 0 until they are
    /// set.
    /// </summary>
    public River(List<WaterFeatureTile> riverTiles, string name)
    {
        this.RiverTiles = new List<WaterFeatureTile>(riverTiles);
        this.Name = name;
    }
}
