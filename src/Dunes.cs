/*
 * Stores a named dune field as a list of geologic feature tiles, keeping the caller's list object
 * rather than a copy; both values stay settable afterward.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Dunes
{
    private List<GeologicFeatureTile> tiles;
    public List<GeologicFeatureTile> Tiles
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

    public Dunes(List<GeologicFeatureTile> tiles, string name)
    {
        Tiles = tiles;
        Name = name;
    }
}
