/*
 * Pairs a name with the construction tiles of one dirt road, keeping the caller's list; like
 * StoneRoad it lacks the Serializable attribute the geologic containers carry.
 */
using System.Collections.Generic;
using UnityEngine;

public class DirtRoad
{
    private List<ConstructionTile> tiles;
    public List<ConstructionTile> Tiles
    {
        get { return tiles; }
        set { tiles = value; }
    }

    private string name;
    public string Name
    {
        get { return name; }
        set { name = value; }
    }

    public DirtRoad(List<ConstructionTile> tiles, string name)
    {
        Tiles = tiles;
        Name = name;
    }
}
