/*
 * Describes a lake as a named list of water tiles plus start and end coordinates, a layout shared
 * with River.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class Lake
{
    private List<WaterFeatureTile> lakeTiles;
    private string name;
    /// <summary>
    /// The constructor does not set these, so all four stay 0 until assigned through the
    /// properties.
    /// </summary>
    private int startX, startY;
    private int endX, endY;
    public List<WaterFeatureTile> LakeTiles
    {
        get
        {
            return lakeTiles;
        }

        // Unlike the constructor, the setter keeps the caller's list without copying it.
        set
        {
            lakeTiles = value;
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

    /// <summary>
    /// Coordinates are not checked against each other or the map size; any int is accepted.
    /// </summary>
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
    /// Stores a copy of the tile list, as River does, so each lake keeps its own tiles, and the
    /// name.
    /// </summary>
    public Lake(List<WaterFeatureTile> lakeTiles, string name)
    {
        // The list copy constructor throws ArgumentNullException when lakeTiles is null.
        this.LakeTiles = new List<WaterFeatureTile>(lakeTiles);
        this.Name = name;
    }
}
