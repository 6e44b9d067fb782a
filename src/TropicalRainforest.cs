/*
 * Gathers flora tiles under a name and has no behaviour beyond storing them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class TropicalRainforest
{
    private List<FloraFeatureTile> tiles;
    private string name;
    public List<FloraFeatureTile> Tiles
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
    /// Arguments are stored as passed: the list reference is shared with the caller and nothing is
    /// checked for null.
    /// </summary>
    public TropicalRainforest(List<FloraFeatureTile> tiles, string name)
    {
        this.Tiles = tiles;
        this.Name = name;
    }
}
