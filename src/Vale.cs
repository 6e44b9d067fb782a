/*
 * Keeps a list of geologic tiles and a name; the Name property reads and writes the valeName
 * field.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class Vale
{
    /// <summary>
    /// Has no access modifier, which in C# makes the field private like the others.
    /// </summary>
    List<GeologicFeatureTile> tiles;
    private string valeName;
    public List<GeologicFeatureTile> Tiles
    {
        get
        {
            return this.tiles;
        }

        set
        {
            this.tiles = value;
        }
    }

    public string Name
    {
        get
        {
            return this.valeName;
        }

        set
        {
            this.valeName = value;
        }
    }

    public Vale(List<GeologicFeatureTile> tiles, string name)
    {
        this.Tiles = tiles;
        this.Name = name;
    }
}
