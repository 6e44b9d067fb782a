/*
 * Data records that pair a lookup key, such as a height, temperature, rainfall, energy level or a
 * combination of enum values, with display data such as colors, names and sprite or banner paths.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public struct Biome
{

    public string biome;
    public Color color;
    public Color featureColor;
    public string[] spritePaths;


}

[System.Serializable]
public struct ClimateType
{
    public float temperature;
    public Color color;
    public string climateZone;

}

[System.Serializable]
public struct ConstructionClass
{
    /// <summary>
    /// Keyed by construction type, road type and direction, using the same RoadDirection enum that
    /// ShortestPathStep.Direction carries.
    /// </summary>
    public ConstructionTile.ConstructionType conType;
    public ConstructionTile.RoadType rType;
    public ConstructionTile.RoadDirection rDirection;
    public string[] SpritePaths;

}


[System.Serializable]
public struct FloraFeatureClass
{
    public FloraFeatureTile.FloraFeatureType Type;
    public FloraFeatureTile.FeatureDepth Depth;
    public string[] SpritePaths;

}

[System.Serializable]
public struct GeologicFeatureClass
{
    public GeologicFeatureTile.GeoFeatureType Type;
    public string[] SpritePaths;
}

[System.Serializable]
public struct MagicEnergy
{
    public float energy;
    public Color color;
    public string magicZone;


}

/// <summary>
/// This is the only struct here without System.Serializable, so Unity does not serialize fields of
/// this type or show them in the Inspector.
/// </summary>
public struct PrecipZone
{
    public float rainfall;
    public Color color;
    public string precipClass;

}

[System.Serializable]
public struct SettlementClass
{
    public Faction.FactionRace Race;
    public Settlement.SettlementType Type;
    public string BannerPath;

}

[System.Serializable]
public struct TerrainType
{
    public float height;
    public Color color;
    public string regionType;


}

[System.Serializable]
public struct WaterFeatureClass
{
    public WaterFeatureTile.WaterFeatureType Type;
    public WaterFeatureTile.RiverSize Size;
    public WaterFeatureTile.WaterFeatureLength Length;
    public string[] SpritePaths;


}
