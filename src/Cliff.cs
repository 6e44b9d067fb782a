/*
 * Names one cliff and keeps its geologic feature tiles; the passed list is stored by reference,
 * and both properties can be replaced freely afterward.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Cliff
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

    public Cliff(List<GeologicFeatureTile> tiles, string name)
    {
        Tiles = tiles;
        Name = name;
    }
}
