/*
 * Describes one tile's flora feature: its kind, depth, grid coordinates, an owner string, a
 * description and two sprite paths, all exposed as plain get and set properties.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// No constructor is declared, so a new tile starts with coordinates 0,0, null strings and the
/// first member of each enum.
/// </summary>
[System.Serializable]
public class FloraFeatureTile
{
    /// <summary>
    /// Type defaults to BorealForest, the member with value 0; inserting a member earlier in the
    /// list renumbers every later one.
    /// </summary>
    public enum FloraFeatureType { BorealForest, SeasonalForest, TemperateRainforest, TropicalRainforest}
    /// <summary>
    /// Depth defaults to FullDepth for the same reason.
    /// </summary>
    public enum FeatureDepth { FullDepth, HalfDepth}

    private FloraFeatureType type;
    private FeatureDepth depth;
    private int coordX;
    private int coordY;
    private string belongsTo;
    private string description;
    private string spritePath;
    /// <summary>
    /// A second sprite path that the geologic tile type lacks; like spritePath it is null until
    /// set.
    /// </summary>
    private string backSpritePath;
    public FloraFeatureType Type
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

    public string Description
    {
        get
        {
            return this.description;
        }

        set
        {
            this.description = value;
        }
    }

    public string SpritePath
    {
        get
        {
            return this.spritePath;
        }

        set
        {
            this.spritePath = value;
        }
    }

    public FeatureDepth Depth
    {
        get
        {
            return this.depth;
        }

        set
        {
            this.depth = value;
        }
    }

    public string BackSpritePath
    {
        get
        {
            return this.backSpritePath;
        }

        set
        {
            this.backSpritePath = value;
        }
    }
}
