/*
 * Turns an energy float into one of three types at construction, with SetType choosing the type
 * from the value.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class MagicEnergyTile
{
    public enum MagicEnergyType { Normal, Blessed, Tainted };
    private MagicEnergyType type;
    private float magicEnergy;
    private string spritePath;
    public MagicEnergyType Type
    {
        get
        {
            return this.type;
        }

        set
        {
            this.type = value;
        }
    }

    public float MagicEnergy
    {
        get
        {
            return this.magicEnergy;
        }

        set
        {
            this.magicEnergy = value;
        }
    }

    public string SpritePath
    {
        get
        {
            return this.spritePath;
        }

        set
        {
            spritePath = value;
        }
    }

    public MagicEnergyTile(float energy)
    {
        this.MagicEnergy = energy;
        // Must run after MagicEnergy is set; later changes to MagicEnergy do not reclassify the
        // tile.
        this.SetType();
    }

    void SetType()
    {
        // Bounds are inclusive: 0.2 gives Tainted, 0.8 gives Blessed, 0.5 gives Normal; values
        // below 0 or above 1 still fall into the two end cases.
        if(this.MagicEnergy <= 0.2f)
        {
            this.Type = MagicEnergyType.Tainted;
        }
        else if(this.MagicEnergy >= 0.8f)
        {
            this.Type = MagicEnergyType.Blessed;
        }
        else
        {
            this.Type = MagicEnergyType.Normal;
        }
    }
}
