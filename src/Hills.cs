/*
 * Names a list of geologic tiles; only storage, with get and set on both members.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class Hills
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
    /// Assigns through the properties, and the list is shared with the caller rather than copied.
    /// </summary>
    public Hills(List<GeologicFeatureTile> tiles, string name)
    {
        this.Tiles = tiles;
        this.Name = name;
    }
}
