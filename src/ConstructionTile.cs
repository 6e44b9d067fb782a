/*
 * Describes one placed construction at a map cell: its kind, road surface and heading, integer
 * coordinates, owner name, description and sprite path. WorldController.FinalizeWorld compares
 * CoordX and CoordY with each cell position to attach the construction to that tile's
 * Constructions list.
 */
using UnityEngine;

[System.Serializable]
public class ConstructionTile
{
    public enum ConstructionType { Road, Temple, Obelisk, Monolith, Tower, RuinedFortification }
    private ConstructionType conType;
    public ConstructionType ConType
    {
        get { return conType; }
        set { conType = value; }
    }

    /// <summary>
    /// NotARoad is the first member of both road enums and so their default value; a tile whose
    /// road fields are never set reads as not a road.
    /// </summary>
    public enum RoadType { NotARoad, DirtRoad, StoneRoad }
    private RoadType rType;
    public RoadType RType
    {
        get { return rType; }
        set { rType = value; }
    }

    public enum RoadDirection { NotARoad, North, NorthEast, East, SouthEast, South, SouthWest, West, NorthWest }
    private RoadDirection roadDirection;
    public RoadDirection RDirection
    {
        get { return roadDirection; }
        set { roadDirection = value; }
    }

    private int coordX;
    public int CoordX
    {
        get { return coordX; }
        set { coordX = value; }
    }

    private int coordY;
    public int CoordY
    {
        get { return coordY; }
        set { coordY = value; }
    }

    private string belongsTo;
    public string BelongsTo
    {
        get { return belongsTo; }
        set { belongsTo = value; }
    }

    private string description;
    public string Description
    {
        get { return description; }
        set { description = value; }
    }

    private string spritePath;
    public string SpritePath
    {
        get { return spritePath; }
        set { spritePath = value; }
    }
    
}
