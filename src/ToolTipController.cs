/*
 * Fills a set of UI text fields from one WorldTile. These show coordinates, biome, elevation,
 * temperature, rainfall, magic class, faction, settlement and a single features line. The features
 * line is built from four lists of "| ... |" entries, each deduplicated by exact string. They are
 * joined in the order water, geologic, flora, constructions. MouseController calls LoadTooltip on
 * the frames where it shows the panel, passing either the hovered tile or the pinned one.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Serve para implementar um tooltip quando se passa o rato em cima 
/// de uma area especifica (Em fase de desenvolvimento)
/// </summary>
public class ToolTipController : MonoBehaviour
{
    /// <summary>
    /// The most recently loaded tile.
    /// </summary>
    WorldTile tile;
    public Text tileCoords;
    public Text tileBiome;
    public Text tileElevation;
    public Text tileTemp;
    public Text tileRainfall;
    public Text tileEnergy;
    public Text tileFaction;
    public Text tileSettlement;
    public Text tileFeatures;

    public void LoadTooltip(WorldTile tileUnderMouse)
    {
        // The argument is used without a null check; MouseController calls this only after its own
        // null test on the tile.
        tile = tileUnderMouse;

        // Shows the coordinates as "x : y", for example "12 : 7".
        tileCoords.text = tile.XCoord + " : " + tile.YCoord;
        tileBiome.text = tile.Biome;
        tileElevation.text = tile.ElevationInMeters + " m";        
        tileTemp.text = tile.TemperatureInCelcius + " C";
        tileRainfall.text = tile.RainfallInCM + " cm";
        tileEnergy.text = tile.MagicClass.ToString();

        // Settlement name is read only when a faction is set; tiles without a faction show both
        // fields empty.
        if (tile.Faction != null)
        {
            tileFaction.text = tile.Faction.FactionName;
            tileSettlement.text = tile.Settlement.SettlementName;
        }
        else 
        {
            tileFaction.text = "";
            tileSettlement.text = "";
        }
        // Cleared first, so nothing from the previous tile survives if every list is empty.
        tileFeatures.text = "";

        string waterFeatureList = "";
        string geologicFeatureList = "";
        string floraFeatureList = "";
        string constructionList = "";
        //This part controls how the information regarding the features 
        //presented in the tile is displayed
        if (tile.WaterFeatures.Count > 0)
        {
            List<string> waterFeaturesDisplay = new List<string>();
            foreach (WaterFeatureTile wft in tile.WaterFeatures)
            {
                //if the feature is a lake, only the type is displayed as it overrides
                //the other features
                if (wft.Type == WaterFeatureTile.WaterFeatureType.Lake)
                {
                    // A lake discards any entries collected before it and ends the loop; for
                    // example, two river entries followed by a lake give just "| Lake |".
                    string newEntry = "| " + wft.Type.ToString() + " |";
                    waterFeaturesDisplay.Clear();
                    waterFeaturesDisplay.Add(newEntry);
                    break;
                }
                else
                {
                    //if the list doesnt have the feature already it gets added,
                    //to avoid repeated features.
                    string newEntry = "| " + wft.Type.ToString() + " - " + wft.Size.ToString() + " |";
                    // Deduplicates on type and size together, so two equal entries show once but
                    // two sizes of the same type both show.
                    if (!waterFeaturesDisplay.Contains(newEntry))
                    {
                        waterFeaturesDisplay.Add(newEntry);
                    }
                }
            }
            //The list is reorganized into a single string, in preparation for output
            waterFeatureList = string.Concat(waterFeaturesDisplay);
        }

        if (tile.GeologicFeatures.Count > 0)
        {
            List<string> geologicFeaturesDisplay = new List<string>();
            foreach (GeologicFeatureTile gft in tile.GeologicFeatures)
            {
                // Geologic and flora entries deduplicate on type alone.
                string newEntry = "| " + gft.Type + " |";
                if (!geologicFeaturesDisplay.Contains(newEntry))
                {
                    geologicFeaturesDisplay.Add(newEntry);
                }
            }
            geologicFeatureList = string.Concat(geologicFeaturesDisplay);
        }

        if (tile.Flora.Count > 0)
        {
            List<string> floraFeaturesDisplay = new List<string>();
            foreach (FloraFeatureTile fft in tile.Flora)
            {
                string newEntry = "| " + fft.Type + " |";
                if (!floraFeaturesDisplay.Contains(newEntry))
                {
                    floraFeaturesDisplay.Add(newEntry);
                }
            }
            floraFeatureList = string.Concat(floraFeaturesDisplay);
        }

        if (tile.Constructions.Count > 0)
        {
            List<string> constructionsDisplay = new List<string>();
            foreach (ConstructionTile con in tile.Constructions)
            {
                // Ruined fortifications also show their RType; other construction types show only
                // the type.
                if (con.ConType == ConstructionTile.ConstructionType.RuinedFortification)
                {
                    string newEntry = "| " + con.ConType.ToString() + " - " + con.RType + " |";
                    if (!constructionsDisplay.Contains(newEntry))
                    {
                        constructionsDisplay.Add(newEntry);
                    }
                }
                else
                {
                    string newEntry = "| " + con.ConType.ToString() + " |";
                    if (!constructionsDisplay.Contains(newEntry))
                    {
                        constructionsDisplay.Add(newEntry);
                    }
                }
            }
            constructionList = string.Concat(constructionsDisplay);
        }

        // Categories join with no separator, so adjacent entries meet as "||".
        tileFeatures.text = waterFeatureList + geologicFeatureList + floraFeatureList + constructionList;
    }
}
