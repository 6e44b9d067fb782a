/*
 * Describes one tile's geologic feature with a type, grid coordinates, an owner string, a
 * description and a sprite path, with no logic behind its properties.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Unlike the flora tile it has no depth or back sprite, and with no constructor every field starts
/// at its default.
/// </summary>
[System.Serializable]
public class GeologicFeatureTile
{
    /// <summary>
    /// Has 26 members, so Type defaults to AlpineGlacier, the one with value 0; adding members
    /// before the end changes later members' numeric values.
    /// </summary>
    public enum GeoFeatureType { AlpineGlacier, Bay, Canyon, Cape, CaveEntrance, Cliff, Dune, Estuary, Fault, Fjord, FloodPlain, Geyser, Hill, Hotspring, Mesa, Mountain, Plain, Plateau, Ravine, RiverDelta, Sinkhole, Straight, Summit, Valley, Vale, Volcano};

    private GeoFeatureType type;
    private int coordX;
    private int coordY;
    private string belongsTo;
    private string description;
    private string spritePath;
    public GeoFeatureType Type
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
}
