/*
 * Pairs a name with the construction tiles of one stone road, storing the given list itself; like
 * DirtRoad it has no Serializable attribute.
 */
using System.Collections.Generic;
using UnityEngine;

public class StoneRoad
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

    public StoneRoad(List<ConstructionTile> tiles, string name)
    {
        Tiles = tiles;
        Name = name;
    }
}
