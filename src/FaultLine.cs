/*
 * Pairs a list of geologic tiles with a name; the class is a plain holder with no behaviour.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class FaultLine
{
    private List<GeologicFeatureTile> tiles;
    private string name;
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
            return this.name;
        }

        set
        {
            this.name = value;
        }
    }

    /// <summary>
    /// The list is stored by reference, so a caller that reuses or clears it afterwards changes
    /// this group too.
    /// </summary>
    public FaultLine(List<GeologicFeatureTile> tiles, string name)
    {
        this.Tiles = tiles;
        this.Name = name;
    }
}
