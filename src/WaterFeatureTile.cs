/*
 * Carries the data of one water tile: its feature type, flow direction, extent, river size, grid
 * coordinates, climate values, owner string, source number and sprite path, with get and set only.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// With no constructor, each field starts at its default: numbers at 0, strings null, and each enum
/// at its first member.
/// </summary>
[System.Serializable]
public class WaterFeatureTile
{
    public enum WaterFeatureType { River, Lake, Waterfall };
    /// <summary>
    /// Flow defaults to NoFlow; the eight directions follow clockwise from North.
    /// </summary>
    public enum WaterFlow { NoFlow, North, NorthEast, East, SouthEast, South, SouthWest, West, NorthWest };
    /// <summary>
    /// Length defaults to ToNeighbor, the member with value 0.
    /// </summary>
    public enum WaterFeatureLength { ToNeighbor, ToMapEdge, ToSea };
    /// <summary>
    /// Size defaults to NotARiver until set, whatever Type holds; Type itself defaults to River.
    /// </summary>
    public enum RiverSize { NotARiver, Creek, River, GrandRiver };

    private WaterFeatureType type;
    private WaterFlow flow;
    private WaterFeatureLength length;
    private RiverSize size;
    private int coordX;
    private int coordY;
    /// <summary>
    /// Rainfall, temp and strength are stored as given, with no range checks.
    /// </summary>
    private float rainfall;
    private float temp;
    private float strength;
    /// <summary>
    /// A plain string with no link to any object; nothing here checks that it matches a group name.
    /// </summary>
    private string belongsTo;
    /// <summary>
    /// Defaults to 0, so an unassigned tile reports source 0.
    /// </summary>
    private int waterSourceID;
    private string spritePath;
    public WaterFeatureType Type
    {
        get
        {
            return this.type;
        }

        set
        {
            this.type = value;
        }
    }

    public RiverSize Size
    {
        get
        {
            return this.size;
        }

        set
        {
            this.size = value;
        }
    }

    public WaterFlow Flow
    {
        get
        {
            return this.flow;
        }

        set
        {
            this.flow = value;
        }
    }

    public WaterFeatureLength Length
    {
        get
        {
            return this.length;
        }

        set
        {
            this.length = value;
        }
    }

    public int CoordX
    {
        get
        {
            return this.coordX;
        }

        set
        {
            this.coordX = value;
        }
    }

    public int CoordY
    {
        get
        {
            return this.coordY;
        }

        set
        {
            this.coordY = value;
        }
    }

    public float Rainfall
    {
        get
        {
            return this.rainfall;
        }

        set
        {
            this.rainfall = value;
        }
    }

    public float Temp
    {
        get
        {
            return this.temp;
        }

        set
        {
            this.temp = value;
        }
    }

    public float Strength
    {
        get
        {
            return this.strength;
        }

        set
        {
            this.strength = value;
        }
    }

    public string BelongsTo
    {
        get
        {
            return this.belongsTo;
        }

        set
        {
            this.belongsTo = value;
        }
    }

    public string SpritePath
    {
        get
        {
            return spritePath;
        }

        set
        {
            spritePath = value;
        }
    }

    public int WaterSourceID
    {
        get
        {
            return waterSourceID;
        }

        set
        {
            waterSourceID = value;
        }
    }
}
