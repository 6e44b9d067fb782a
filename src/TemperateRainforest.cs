/*
 * Holds a named list of flora tiles; both members are plain get and set properties.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class TemperateRainforest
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
    /// No copy is made of the list, unlike the River and Lake constructors, so the group and its
    /// caller share one list object.
    /// </summary>
    public TemperateRainforest(List<FloraFeatureTile> tiles, string name)
    {
        this.Tiles = tiles;
        this.Name = name;
    }
}
