/*
 * Builds a procedural world map from layered noise and shows one layer of it as a preview texture.
 * An entry point reseeds the shared random generator and allocates the width-by-height maps. It
 * then generates elevation and volcanic activity, raises the land around volcanoes and smooths
 * small water patches. After that it generates a shifted elevation map, then temperature,
 * precipitation and magic maps, in that order, because each later map reads the ones before it.
 * Each noise map becomes a flat color array through a first-threshold-match lookup, a World is
 * built from the maps with a biome color and sprite per tile, and the map chosen by drawMode is
 * drawn.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

#region WorldMapGenerator Class
/// <summary>
/// Keeps every setting as an inspector field and every generated map as a field, so later steps and
/// DrawPreview read the results of earlier steps from shared state rather than from parameters.
/// </summary>
public class WorldMapGenerator : MonoBehaviour
{
    // Map Drawing Variables
    public MapDisplay display;
    /// <summary>
    /// Chooses which of the eleven maps DrawPreview sends to the display; changing it alone
    /// regenerates nothing, it only affects the next DrawPreview call.
    /// </summary>
    public DrawMode drawMode;
    /// <summary>
    /// Selects the ElevationNoise generator for both the elevation map and the shifted elevation
    /// map, so the two always share the same layout.
    /// </summary>
    public OceanPreset oceanPreset;
    public VolcanicPreset volcanicPreset;
    public TempPreset tempPreset;
    public PrecipPreset precipPreset;
    public MagicPreset magicPreset;

    // Map variables
    public int mapWidth;
    /// <summary>
    /// Together with mapWidth, sets the size of every noise map and every flat color array;
    /// OnValidate keeps both between 16 and 512.
    /// </summary>
    public int mapHeight;
    public string worldName;
    /// <summary>
    /// Limits the inspector slider to 4 through 16.
    /// </summary>
    [Range(4, 16)]
    public int factionCount;
    public int riverSourceCount;
    public int ruinCount;

    // noise map scale variables
    public float elevationNoiseScale;
    /// <summary>
    /// Each scale, octave, persistence, lacunarity and offset group is passed unchanged to its
    /// layer's noise generator; only octaves and lacunarity get a lower bound, from OnValidate.
    /// </summary>
    public float volcanicNoiseScale;
    public float temperatureNoiseScale;
    public float precipitationNoiseScale;
    public float magicNoiseScale;

    // noise map octaves
    public int elevationOctaves;
    public int volcanicOctaves;
    public int temperatureOctaves;
    public int precipitationOctaves;
    public int magicOctaves;

    // noise map persistence
    [Range(0, 1)]
    public float elevationPersistence;
    /// <summary>
    /// The Range attributes only shape the inspector sliders; OnValidate does not clamp
    /// persistence, so values set from code pass through as they are.
    /// </summary>
    [Range(0, 1)]
    public float volcanicPersistence;
    [Range(0, 1)]
    public float temperaturePersistence;
    [Range(0, 1)]
    public float precipitationPersistence;
    [Range(0, 1)]
    public float magicPersistence;

    // noise map lacunarity
    public float elevationLacunarity;
    public float volcanicLacunarity;
    public float temperatureLacunarity;
    public float precipitationLacunarity;
    public float magicLacunarity;

    // Seeds
    public int worldSeed;
    /// <summary>
    /// worldSeed seeds both the shared RNG and the biome sprite choice. The volcanic, temperature,
    /// precipitation and magic seeds each reach their generator with a fixed constant added, so
    /// volcanicSeed 0 is passed as 8.
    /// </summary>
    public int elevationSeed;
    public int volcanicSeed;
    public int tempSeed;
    public int precipSeed;
    public int magicSeed;
    public int riverSeed;
    public int geologicSeed;
    public int floraSeed;
    public int factionSeed;
    public int constructionSeed;

    // noise map Offsets
    public Vector2 elevationOffset;
    public Vector2 volcanicOffset;
    public Vector2 temperatureOffset;
    public Vector2 precipitationOffset;
    public Vector2 magicOffset;

    // rainShift
    public Vector2 rainShift;

    // autoupdate
    public bool autoUpdate;

    // edit the regions
    public TerrainType[] regions;
    /// <summary>
    /// Each zone table is scanned in order, and a value takes the color of the first entry whose
    /// threshold is at or above it, so thresholds must ascend. With heights 0.4, 0.6 and 1.0, a
    /// value of 0.5 takes the second color; a value above the last threshold leaves its pixel at
    /// the default Color.
    /// </summary>
    public TerrainType[] climateZones;
    public TerrainType[] precipZones;
    public TerrainType[] volcanicZones;
    /// <summary>
    /// Magic zones use the same first-match rule but compare against each entry's energy field
    /// instead of a height.
    /// </summary>
    public MagicEnergy[] energies;
    /// <summary>
    /// Matched to tiles by comparing each entry's biome string with the text of the tile's
    /// BiomeClass, so a name that differs in case or spelling never matches.
    /// </summary>
    public Biome[] biomes;

    // noise maps
    public float[,] elevationNoiseMap;
    /// <summary>
    /// Holds elevation sampled at elevationOffset plus rainShift, without the volcano and ocean
    /// adjustments; only the precipitation generators receive it.
    /// </summary>
    public float[,] shiftedElevationNoiseMap;
    public float[,] volcanicNoiseMap;
    public float[,] temperatureNoiseMap;
    public float[,] precipitationNoiseMap;
    public float[,] magicNoiseMap;

    // world
    public World world;

    // local textures
    private Color[] elevationRegionMap;
    /// <summary>
    /// Flat color arrays laid out row by row at index y * mapWidth + x, so tile (3, 2) on a
    /// 100-wide map is entry 203; only DrawPreview reads them.
    /// </summary>
    private Color[] volcanicRegionMap;
    private Color[] climateMap;
    private Color[] precipZoneMap;
    private Color[] magicMap;
    private Color[] biomePreview;

    // features controller
    public WorldMapFeaturesController wmfController;

    // RNG
    private System.Random rng;
    /// <summary>
    /// Both entry points replace this with a new generator seeded from worldSeed, so anything that
    /// reads it afterwards sees the same sequence for the same seed.
    /// </summary>
    public System.Random RNG
    {
        get { return rng; }
        set { rng = value; }
    }

    #region Methods

    #region Generator Initialization
    public enum DrawMode { ElevationMap, RegionMap, VolcanicMap, VolcanicRegions, TemperatureMap, ClimateZones, PrecipitationMap, PrecipZone, MagicMap, MagicZones, BiomeMap };
    public enum OceanPreset { Random, NorthernOcean, EasternOcean, SouthernOcean, WesternOcean, CentralOcean, Island, NorthSouthOcean, EastWestOcean };
    public enum VolcanicPreset { NoVolcanoes, RareVolcanicActivity, CommonVolcanicActivity };
    public enum TempPreset { Random, ByElevation, NorthPole, SouthPole, BothPoles };
    public enum PrecipPreset { Random, Normal, ExtraDry, ExtraWet };
    public enum MagicPreset { Random, GoodVsEvilNS, GoodVsEvilSN, GoodVsEvilEW, GoodVsEvilWE, Surrounded, HeartOfDarkness };

    /// <summary>
    /// Allocates all six noise maps at the current mapWidth by mapHeight, so every field holds an
    /// array of the current size from the start of a run; each is later replaced by the array its
    /// generator returns.
    /// </summary>
    public void InstantiateMaps()
    {
        // Initializing noise maps
        elevationNoiseMap = new float[mapWidth, mapHeight];
        volcanicNoiseMap = new float[mapWidth, mapHeight];
        shiftedElevationNoiseMap = new float[mapWidth, mapHeight];
        temperatureNoiseMap = new float[mapWidth, mapHeight];
        precipitationNoiseMap = new float[mapWidth, mapHeight];
        magicNoiseMap = new float[mapWidth, mapHeight];
    }
    #endregion

    #region Elevation Map Generation
    /// <summary>
    /// Runs the full generation with the texture loops written inline, then generates world
    /// features at the end. The order matters: AdjustElevationMap needs the elevation and volcanic
    /// maps, temperature reads the adjusted elevation, and precipitation reads elevation,
    /// temperature and the shifted elevation.
    /// </summary>
    public void generateMap()
    {
        // Reseeding here means a rerun with the same worldSeed starts from the same random
        // sequence.
        RNG = new System.Random(worldSeed);
        InstantiateMaps();

        // Generate noise maps for elevation generation
        // Elevation
        elevationNoiseMap = GenerateElevation();
        volcanicNoiseMap = GenerateVolcanicActivity();
        // Must come after both generators above, because it raises elevation from the volcanic map
        // and edits elevationNoiseMap in place; the region colors, temperature, precipitation and
        // the World all see the adjusted heights.
        AdjustElevationMap();

        // Elevation Regions
        elevationRegionMap = new Color[mapWidth * mapHeight];

        // This uses the same lookup as CreateElevationRegionTexture: the first region whose height
        // is at or above the tile value wins.
        for (int y = 0; y < mapHeight; y++)
        {
            for (int x = 0; x < mapWidth; x++)
            {
                float currentHeight = elevationNoiseMap[x, y];

                for (int i = 0; i < regions.Length; i++)
                {
                    // The test uses <=, so a value exactly equal to a threshold belongs to that
                    // entry; for example, 0.4 against a 0.4 threshold takes that region's color.
                    if (currentHeight <= regions[i].height)
                    {
                        elevationRegionMap[y * mapWidth + x] = regions[i].color;
                        break;
                    }
                }
            }
        }

        // Volcanic Regions
        volcanicRegionMap = new Color[mapWidth * mapHeight];

        // Colors the raw volcanic values against volcanicZones with the same first-match rule,
        // before any elevation change could matter, since this map is never modified.
        for (int y = 0; y < mapHeight; y++)
        {
            for (int x = 0; x < mapWidth; x++)
            {
                float currentHeight = volcanicNoiseMap[x, y];

                for (int i = 0; i < volcanicZones.Length; i++)
                {
                    if (currentHeight <= volcanicZones[i].height)
                    {
                        volcanicRegionMap[y * mapWidth + x] = volcanicZones[i].color;
                        break;
                    }
                }
            }
        }

        // generate shifted elevation noise map
        shiftedElevationNoiseMap = GenerateShiftedElevation();

        // Temperature
        temperatureNoiseMap = GenerateTemperature();

        // temp zones
        climateMap = new Color[mapWidth * mapHeight];

        // Climate colors come from the temperature map through the same lookup as
        // CreateTemperatureRegionTexture.
        for (int y = 0; y < mapHeight; y++)
        {
            for (int x = 0; x < mapWidth; x++)
            {
                float currentHeight = temperatureNoiseMap[x, y];

                for (int i = 0; i < climateZones.Length; i++)
                {
                    if (currentHeight <= climateZones[i].height)
                    {
                        climateMap[y * mapWidth + x] = climateZones[i].color;
                        break;
                    }
                }
            }
        }

        // generate precipitation noise map
        precipitationNoiseMap = GeneratePrecipitation();

        // Precipitation Zones
        precipZoneMap = new Color[mapWidth * mapHeight];

        // Precipitation colors use precipZones with the same ascending-threshold rule, so the
        // precipitation step above must already have filled its map.
        for (int y = 0; y < mapHeight; y++)
        {
            for (int x = 0; x < mapWidth; x++)
            {
                float currentHeight = precipitationNoiseMap[x, y];

                for (int i = 0; i < precipZones.Length; i++)
                {
                    if (currentHeight <= precipZones[i].height)
                    {
                        precipZoneMap[y * mapWidth + x] = precipZones[i].color;
                        break;
                    }
                }
            }
        }

        // genneate magic energies
        magicNoiseMap = GenerateMagicEnergies();

        // Magical Energies Zones
        magicMap = new Color[mapWidth * mapHeight];

        // Magic colors compare each value against the energies table's energy field; values above
        // every energy stay at the default Color.
        for (int y = 0; y < mapHeight; y++)
        {
            for (int x = 0; x < mapWidth; x++)
            {
                float currentHeight = magicNoiseMap[x, y];

                for (int i = 0; i < energies.Length; i++)
                {
                    if (currentHeight <= energies[i].energy)
                    {
                        magicMap[y * mapWidth + x] = energies[i].color;
                        break;
                    }
                }
            }
        }

        // Generate World and Biomes
        GenerateWorldAndBiomes();

        // draw preview texture
        DrawPreview();

        // show world generation features
        wmfController.GenerateFeatures();

    }

    /// <summary>
    /// A lighter entry point that runs the same generation in the same order and builds the same
    /// textures through the Create*Texture methods, then draws, but does not call the features
    /// controller.
    /// </summary>
    public void GenerateSimpleWorldGenPreview()
    {
        RNG = new System.Random(worldSeed);
        InstantiateMaps();

        // Generate noise maps for elevation generation
        // Elevation
        elevationNoiseMap = GenerateElevation();
        volcanicNoiseMap = GenerateVolcanicActivity();
        // Has to run before the texture methods and the temperature step so that they use the
        // volcano-raised, smoothed heights.
        AdjustElevationMap();
        CreateElevationRegionTexture();
        CreateVolcanicRegionTexture();

        // generate shifted elevation noise map
        shiftedElevationNoiseMap = GenerateShiftedElevation();

        // Temperature
        temperatureNoiseMap = GenerateTemperature();
        CreateTemperatureRegionTexture();

        // generate precipitation noise map
        precipitationNoiseMap = GeneratePrecipitation();
        CreatePrecipitationRegionTexture();

        // genneate magic energies
        magicNoiseMap = GenerateMagicEnergies();
        CreateMagicRegionTexture();

        // Generate World and Biomes
        GenerateWorldAndBiomes();

        // draw preview texture
        DrawPreview();
    }

    /// <summary>
    /// Dispatches on oceanPreset to one ElevationNoise generator, passing the elevation settings
    /// unchanged. Every OceanPreset value has a branch, so the array allocated first is returned
    /// only for a value outside the enum.
    /// </summary>
    public float[,] GenerateElevation()
    {
        float[,] tempNoiseMap = new float[mapWidth, mapHeight];
        if (oceanPreset == OceanPreset.Random)
            tempNoiseMap = ElevationNoise.generateRandomNoiseMap(mapWidth, mapHeight, elevationSeed, elevationNoiseScale,
                        elevationOctaves, elevationPersistence, elevationLacunarity, elevationOffset);
        else if (oceanPreset == OceanPreset.NorthernOcean)
            tempNoiseMap = ElevationNoise.GenerateNorthOceanNoiseMap(mapWidth, mapHeight, elevationSeed, elevationNoiseScale,
                        elevationOctaves, elevationPersistence, elevationLacunarity, elevationOffset);
        else if (oceanPreset == OceanPreset.EasternOcean)
            tempNoiseMap = ElevationNoise.GenerateEastOceanNoiseMap(mapWidth, mapHeight, elevationSeed, elevationNoiseScale,
                        elevationOctaves, elevationPersistence, elevationLacunarity, elevationOffset);
        else if (oceanPreset == OceanPreset.SouthernOcean)
            tempNoiseMap = ElevationNoise.GenerateSouthOceanNoiseMap(mapWidth, mapHeight, elevationSeed, elevationNoiseScale,
                       elevationOctaves, elevationPersistence, elevationLacunarity, elevationOffset);
        else if (oceanPreset == OceanPreset.WesternOcean)
            tempNoiseMap = ElevationNoise.GenerateWestOceanNoiseMap(mapWidth, mapHeight, elevationSeed, elevationNoiseScale,
                        elevationOctaves, elevationPersistence, elevationLacunarity, elevationOffset);
        else if (oceanPreset == OceanPreset.CentralOcean)
            tempNoiseMap = ElevationNoise.GenerateCentralOceanNoiseMap(mapWidth, mapHeight, elevationSeed, elevationNoiseScale,
                        elevationOctaves, elevationPersistence, elevationLacunarity, elevationOffset);
        else if (oceanPreset == OceanPreset.Island)
            tempNoiseMap = ElevationNoise.GenerateIslandNoiseMap(mapWidth, mapHeight, elevationSeed, elevationNoiseScale,
                        elevationOctaves, elevationPersistence, elevationLacunarity, elevationOffset);
        else if (oceanPreset == OceanPreset.EastWestOcean)
            tempNoiseMap = ElevationNoise.GenerateEWOceanNoiseMap(mapWidth, mapHeight, elevationSeed, elevationNoiseScale,
                        elevationOctaves, elevationPersistence, elevationLacunarity, elevationOffset);
        else if (oceanPreset == OceanPreset.NorthSouthOcean)
            tempNoiseMap = ElevationNoise.GenerateNSOceanNoiseMap(mapWidth, mapHeight, elevationSeed, elevationNoiseScale,
                        elevationOctaves, elevationPersistence, elevationLacunarity, elevationOffset);
        return tempNoiseMap;
    }

    /// <summary>
    /// Dispatches on volcanicPreset to one of three VolcanicNoise generators; each receives
    /// volcanicSeed plus 8, so changing that constant changes every volcanic map for a given seed.
    /// </summary>
    public float[,] GenerateVolcanicActivity()
    {
        float[,] tempNoiseMap = new float[mapWidth, mapHeight];
        if (volcanicPreset == VolcanicPreset.NoVolcanoes)
            tempNoiseMap = VolcanicNoise.GenerateNoVolcanicActivityMap(mapWidth, mapHeight, volcanicSeed + 8, volcanicNoiseScale,
                        volcanicOctaves, volcanicPersistence, volcanicLacunarity, volcanicOffset);
        else if (volcanicPreset == VolcanicPreset.RareVolcanicActivity)
            tempNoiseMap = VolcanicNoise.GenerateRareVolcanicActivityMap(mapWidth, mapHeight, volcanicSeed + 8, volcanicNoiseScale,
                        volcanicOctaves, volcanicPersistence, volcanicLacunarity, volcanicOffset);
        else if (volcanicPreset == VolcanicPreset.CommonVolcanicActivity)
            tempNoiseMap = VolcanicNoise.GenerateCommonVolcanicActivityMap(mapWidth, mapHeight, volcanicSeed + 8, volcanicNoiseScale,
                        volcanicOctaves, volcanicPersistence, volcanicLacunarity, volcanicOffset);
        return tempNoiseMap;
    }

    /// <summary>
    /// Edits elevationNoiseMap in place in four passes, each finished before the next starts. The
    /// two volcano passes read only volcanicNoiseMap, and adding then capping gives min(h + 0.55,
    /// 1) in either order. The two ocean passes read elevation values that earlier tiles in the
    /// same scan, x outer and y inner, may already have changed.
    /// </summary>
    public void AdjustElevationMap()
    {
        // if a volcano is found, adjust the elevation to create the volcano
        for (int x = 0; x < mapWidth; x++)
        {
            for (int y = 0; y < mapHeight; y++)
            {
                // A tile counts as a volcano when its volcanic value is above 0.97. This pass
                // covers every tile, including the border; for example, elevation 0.7 becomes 1.1
                // and is capped to 1.
                if (volcanicNoiseMap[x, y] > .97)
                {
                    elevationNoiseMap[x, y] = elevationNoiseMap[x, y] + 0.4f;

                    if (elevationNoiseMap[x, y] > 1)
                        elevationNoiseMap[x, y] = 1f;
                }
            }
        }

        // if the current tile is adjacent to a volcano, shift the elevation up by a little
        for (int x = 0; x < mapWidth; x++)
        {
            for (int y = 0; y < mapHeight; y++)
            {
                // Border tiles are skipped because they lack one of the four neighbours. A volcano
                // tile next to another volcano gets both raises, so 0.3 becomes 0.3 + 0.4 + 0.15 =
                // 0.85.
                if (x + 1 < mapWidth && x - 1 >= 0 &&
                    y + 1 < mapHeight && y - 1 >= 0)
                {
                    // Only the four orthogonal neighbours are checked. A tile next to a volcano
                    // rises by 0.15, so 0.5 becomes 0.65, capped at 1.
                    if (volcanicNoiseMap[x + 1, y] > .97 ||
                       volcanicNoiseMap[x - 1, y] > .97 ||
                       volcanicNoiseMap[x, y + 1] > .97 ||
                       volcanicNoiseMap[x, y - 1] > .97)
                    {
                        elevationNoiseMap[x, y] = elevationNoiseMap[x, y] + 0.15f;

                        if (elevationNoiseMap[x, y] > 1)
                            elevationNoiseMap[x, y] = 1f;
                    }
                }
            }
        }

        // ocean fill in
        for (int x = 0; x < mapWidth; x++)
        {
            for (int y = 0; y < mapHeight; y++)
            {
                if (x + 1 < mapWidth && x - 1 >= 0 &&
                    y + 1 < mapHeight && y - 1 >= 0)
                {
                    // Fills single-tile pits: a tile at or below 0.4 with all four neighbours
                    // above 0.4 is set to 0.43, so a 0.35 tile ringed by 0.5 tiles becomes 0.43. A
                    // two-tile pit stays, because each of its tiles has the other as a low
                    // neighbour.
                    if (elevationNoiseMap[x, y] <= 0.4f &&
                        elevationNoiseMap[x + 1, y] > 0.4f &&
                        elevationNoiseMap[x - 1, y] > 0.4f &&
                        elevationNoiseMap[x, y + 1] > 0.4f &&
                        elevationNoiseMap[x, y - 1] > 0.4f)
                        elevationNoiseMap[x, y] = 0.43f;
                }
            }
        }

        // ocean spread
        for (int x = 0; x < mapWidth; x++)
        {
            for (int y = 0; y < mapHeight; y++)
            {
                // Only tiles just above the 0.4 line, in the interval (0.4, 0.41], are considered,
                // and border tiles are skipped.
                if (elevationNoiseMap[x, y] > 0.4f &&
                    elevationNoiseMap[x, y] <= 0.41f &&
                    x + 1 < mapWidth && x - 1 >= 0 &&
                    y + 1 < mapHeight && y - 1 >= 0)
                {
                    // A thin-band tile surrounded by higher ground is lifted to 0.43; for example,
                    // 0.405 with all four neighbours above 0.4 becomes 0.43.
                    if (elevationNoiseMap[x + 1, y] > 0.4f &&
                        elevationNoiseMap[x - 1, y] > 0.4f &&
                        elevationNoiseMap[x, y + 1] > 0.4f &&
                        elevationNoiseMap[x, y - 1] > 0.4f)
                    {
                        elevationNoiseMap[x, y] = 0.43f;
                    }

                    else if (elevationNoiseMap[x + 1, y] <= 0.4f &&
                        elevationNoiseMap[x - 1, y] <= 0.4f &&
                        elevationNoiseMap[x, y + 1] <= 0.4f &&
                        elevationNoiseMap[x, y - 1] <= 0.4f)
                    {
                        // A thin-band tile with all four neighbours at or below 0.4 drops to 0.40,
                        // which every later <= 0.4 test treats as low. With mixed neighbours the
                        // tile keeps its value.
                        elevationNoiseMap[x, y] = 0.40f;
                    }

                }

            }
        }
    }

    /// <summary>
    /// Uses the same dispatch as GenerateElevation but samples at elevationOffset plus rainShift;
    /// for example, (10, 0) plus (5, 0) gives (15, 0), which displaces the whole elevation field by
    /// rainShift. The result is not passed through AdjustElevationMap.
    /// </summary>
    public float[,] GenerateShiftedElevation()
    {
        float[,] tempNoiseMap = new float[mapWidth, mapHeight];
        if (oceanPreset == OceanPreset.Random)
            tempNoiseMap = ElevationNoise.generateRandomNoiseMap(mapWidth, mapHeight, elevationSeed, elevationNoiseScale,
                        elevationOctaves, elevationPersistence, elevationLacunarity, elevationOffset + rainShift);
        else if (oceanPreset == OceanPreset.NorthernOcean)
            tempNoiseMap = ElevationNoise.GenerateNorthOceanNoiseMap(mapWidth, mapHeight, elevationSeed, elevationNoiseScale,
                        elevationOctaves, elevationPersistence, elevationLacunarity, elevationOffset + rainShift);
        else if (oceanPreset == OceanPreset.EasternOcean)
            tempNoiseMap = ElevationNoise.GenerateEastOceanNoiseMap(mapWidth, mapHeight, elevationSeed, elevationNoiseScale,
                        elevationOctaves, elevationPersistence, elevationLacunarity, elevationOffset + rainShift);
        else if (oceanPreset == OceanPreset.SouthernOcean)
            tempNoiseMap = ElevationNoise.GenerateSouthOceanNoiseMap(mapWidth, mapHeight, elevationSeed, elevationNoiseScale,
                        elevationOctaves, elevationPersistence, elevationLacunarity, elevationOffset + rainShift);
        else if (oceanPreset == OceanPreset.WesternOcean)
            tempNoiseMap = ElevationNoise.GenerateWestOceanNoiseMap(mapWidth, mapHeight, elevationSeed, elevationNoiseScale,
                        elevationOctaves, elevationPersistence, elevationLacunarity, elevationOffset + rainShift);
        else if (oceanPreset == OceanPreset.CentralOcean)
            tempNoiseMap = ElevationNoise.GenerateCentralOceanNoiseMap(mapWidth, mapHeight, elevationSeed, elevationNoiseScale,
                       elevationOctaves, elevationPersistence, elevationLacunarity, elevationOffset + rainShift);
        else if (oceanPreset == OceanPreset.Island)
            tempNoiseMap = ElevationNoise.GenerateIslandNoiseMap(mapWidth, mapHeight, elevationSeed, elevationNoiseScale,
                       elevationOctaves, elevationPersistence, elevationLacunarity, elevationOffset + rainShift);
        else if (oceanPreset == OceanPreset.EastWestOcean)
            tempNoiseMap = ElevationNoise.GenerateEWOceanNoiseMap(mapWidth, mapHeight, elevationSeed, elevationNoiseScale,
                       elevationOctaves, elevationPersistence, elevationLacunarity, elevationOffset + rainShift);
        else if (oceanPreset == OceanPreset.NorthSouthOcean)
            tempNoiseMap = ElevationNoise.GenerateNSOceanNoiseMap(mapWidth, mapHeight, elevationSeed, elevationNoiseScale,
                       elevationOctaves, elevationPersistence, elevationLacunarity, elevationOffset + rainShift);
        return tempNoiseMap;
    }

    /// <summary>
    /// Every temperature preset receives elevationNoiseMap, so this must run after
    /// AdjustElevationMap. The seed passed is tempSeed plus 1, and each of the five TempPreset
    /// values has a branch.
    /// </summary>
    public float[,] GenerateTemperature()
    {
        float[,] tempNoiseMap = new float[mapWidth, mapHeight];
        if (tempPreset == TempPreset.Random)
            tempNoiseMap = TemperatureNoise.GenerateRandomTemp(mapWidth, mapHeight, tempSeed + 1, temperatureNoiseScale,
                        temperatureOctaves, temperaturePersistence, temperatureLacunarity, temperatureOffset, elevationNoiseMap);
        else if (tempPreset == TempPreset.ByElevation)
            tempNoiseMap = TemperatureNoise.GenerateTempByElevation(mapWidth, mapHeight, tempSeed + 1, temperatureNoiseScale,
                        temperatureOctaves, temperaturePersistence, temperatureLacunarity, temperatureOffset, elevationNoiseMap);
        else if (tempPreset == TempPreset.NorthPole)
            tempNoiseMap = TemperatureNoise.GenerateNorthPole(mapWidth, mapHeight, tempSeed + 1, temperatureNoiseScale,
                        temperatureOctaves, temperaturePersistence, temperatureLacunarity, temperatureOffset, elevationNoiseMap);
        else if (tempPreset == TempPreset.BothPoles)
            tempNoiseMap = TemperatureNoise.GenerateBothPoles(mapWidth, mapHeight, tempSeed + 1, temperatureNoiseScale,
                        temperatureOctaves, temperaturePersistence, temperatureLacunarity, temperatureOffset, elevationNoiseMap);
        else if (tempPreset == TempPreset.SouthPole)
            tempNoiseMap = TemperatureNoise.GenerateSouthPole(mapWidth, mapHeight, tempSeed + 1, temperatureNoiseScale,
                        temperatureOctaves, temperaturePersistence, temperatureLacunarity, temperatureOffset, elevationNoiseMap);
        return tempNoiseMap;
    }

    /// <summary>
    /// All four presets read the elevation, temperature and shifted elevation fields, so those
    /// three maps must already be generated. The seed passed is precipSeed plus 2.
    /// </summary>
    public float[,] GeneratePrecipitation()
    {
        float[,] tempNoiseMap = new float[mapWidth, mapHeight];
        if (precipPreset == PrecipPreset.Random)
            tempNoiseMap = PrecipitationNoise.GenerateRandomPrecipitationMap(mapWidth, mapHeight, precipSeed + 2, precipitationNoiseScale,
                        precipitationOctaves, precipitationPersistence, precipitationLacunarity, precipitationOffset, elevationNoiseMap, temperatureNoiseMap, shiftedElevationNoiseMap);
        else if (precipPreset == PrecipPreset.Normal)
            tempNoiseMap = PrecipitationNoise.GenerateNormalPrecipitationMap(mapWidth, mapHeight, precipSeed + 2, precipitationNoiseScale,
                        precipitationOctaves, precipitationPersistence, precipitationLacunarity, precipitationOffset, elevationNoiseMap, temperatureNoiseMap, shiftedElevationNoiseMap);
        else if (precipPreset == PrecipPreset.ExtraDry)
            tempNoiseMap = PrecipitationNoise.GenerateDryPrecipitationMap(mapWidth, mapHeight, precipSeed + 2, precipitationNoiseScale,
                        precipitationOctaves, precipitationPersistence, precipitationLacunarity, precipitationOffset, elevationNoiseMap, temperatureNoiseMap, shiftedElevationNoiseMap);
        else if (precipPreset == PrecipPreset.ExtraWet)
            tempNoiseMap = PrecipitationNoise.GenerateWetPrecipitationMap(mapWidth, mapHeight, precipSeed + 2, precipitationNoiseScale,
                        precipitationOctaves, precipitationPersistence, precipitationLacunarity, precipitationOffset, elevationNoiseMap, temperatureNoiseMap, shiftedElevationNoiseMap);
        return tempNoiseMap;
    }

    /// <summary>
    /// Dispatches over all seven MagicPreset values with magicSeed plus 3. No other map and no RNG
    /// is passed in, so its result does not depend on where it runs in the sequence.
    /// </summary>
    public float[,] GenerateMagicEnergies()
    {
        float[,] tempNoiseMap = new float[mapWidth, mapHeight];
        if (magicPreset == MagicPreset.Random)
            tempNoiseMap = MagicNoise.GenerateRandomMagicMap(mapWidth, mapHeight, magicSeed + 3, magicNoiseScale,
                        magicOctaves, magicPersistence, magicLacunarity, magicOffset);
        else if (magicPreset == MagicPreset.GoodVsEvilEW)
            tempNoiseMap = MagicNoise.GenerateEWGoodVEvilMagicMap(mapWidth, mapHeight, magicSeed + 3, magicNoiseScale,
                        magicOctaves, magicPersistence, magicLacunarity, magicOffset);
        else if (magicPreset == MagicPreset.GoodVsEvilWE)
            tempNoiseMap = MagicNoise.GenerateWEGoodVEvilMagicMap(mapWidth, mapHeight, magicSeed + 3, magicNoiseScale,
                        magicOctaves, magicPersistence, magicLacunarity, magicOffset);
        else if (magicPreset == MagicPreset.GoodVsEvilNS)
            tempNoiseMap = MagicNoise.GenerateNSGoodVEvilMagicMap(mapWidth, mapHeight, magicSeed + 3, magicNoiseScale,
                        magicOctaves, magicPersistence, magicLacunarity, magicOffset);
        else if (magicPreset == MagicPreset.GoodVsEvilSN)
            tempNoiseMap = MagicNoise.GenerateSNGoodVEvilMagicMap(mapWidth, mapHeight, magicSeed + 3, magicNoiseScale,
                        magicOctaves, magicPersistence, magicLacunarity, magicOffset);
        else if (magicPreset == MagicPreset.Surrounded)
            tempNoiseMap = MagicNoise.GenerateSurroundedMagicMap(mapWidth, mapHeight, magicSeed + 3, magicNoiseScale,
                        magicOctaves, magicPersistence, magicLacunarity, magicOffset);
        else if (magicPreset == MagicPreset.HeartOfDarkness)
            tempNoiseMap = MagicNoise.GenerateHeartOfDarknessMagicMap(mapWidth, mapHeight, magicSeed + 3, magicNoiseScale,
                        magicOctaves, magicPersistence, magicLacunarity, magicOffset);
        return tempNoiseMap;
    }

    /// <summary>
    /// Builds the World from the five final maps, then gives each tile the colors and one randomly
    /// chosen sprite path of the first biomes entry whose name equals the tile's BiomeClass.
    /// </summary>
    public void GenerateWorldAndBiomes()
    {
        // Establish world
        System.Random determinedBiomeRNG = new System.Random(worldSeed);
        // The biome generator above is seeded from worldSeed and kept separate from RNG, so sprite
        // picks do not depend on draws made elsewhere. The World receives the adjusted elevation,
        // not the shifted map.
        world = new World(worldName, mapWidth, mapHeight, elevationNoiseMap, volcanicNoiseMap, temperatureNoiseMap,
            precipitationNoiseMap, magicNoiseMap);

        // Determine Biomes
        biomePreview = new Color[mapWidth * mapHeight];

        // Tiles with no matching biome entry keep the default preview color and get no colors or
        // sprite path here.
        for (int y = 0; y < mapHeight; y++)
        {
            for (int x = 0; x < mapWidth; x++)
            {
                for (int i = 0; i < biomes.Length; i++)
                {
                    if (world.WorldMap[x, y].BiomeClass.ToString().Equals(biomes[i].biome))
                    {
                        // Choose a sprite path
                        int numberOfPaths = biomes[i].spritePaths.Length;
                        // Next(0, n) returns a value from 0 to n - 1, so with three paths the pick
                        // is 0, 1 or 2. An entry with no paths gives n = 0, Next returns 0 and the
                        // index below throws, so every biome that can match needs at least one
                        // path. The generator is drawn once per matched tile in row-major order.
                        int numberWithinRange = determinedBiomeRNG.Next(0, numberOfPaths);

                        // Set colors and path
                        world.WorldMap[x, y].BiomeColor = new float[4] { biomes[i].color.r, biomes[i].color.g, biomes[i].color.b, biomes[i].color.a };
                        // Colors are copied onto the tile as r, g, b, a float arrays rather than
                        // as Color values.
                        world.WorldMap[x, y].FeatureColor = new float[4] { biomes[i].featureColor.r, biomes[i].featureColor.g, biomes[i].featureColor.b, biomes[i].featureColor.a };
                        biomePreview[y * mapWidth + x] = biomes[i].color;

                        string chosenPath = biomes[i].spritePaths[numberWithinRange];
                        world.WorldMap[x, y].BiomeSpritePath = chosenPath;
                        // Stops at the first match, so a duplicate biome name later in the table
                        // is never used.
                        break;
                    }
                }
            }
        }
    }

    #endregion

    #region Texture Creators
    /// <summary>
    /// Rebuilds elevationRegionMap from the current elevationNoiseMap; call it after
    /// AdjustElevationMap so the colors match the adjusted heights.
    /// </summary>
    public void CreateElevationRegionTexture()
    {
        // Determine Elevation Regions
        elevationRegionMap = new Color[mapWidth * mapHeight];

        for (int y = 0; y < mapHeight; y++)
        {
            for (int x = 0; x < mapWidth; x++)
            {
                float currentHeight = elevationNoiseMap[x, y];

                for (int i = 0; i < regions.Length; i++)
                {
                    if (currentHeight <= regions[i].height)
                    {
                        elevationRegionMap[y * mapWidth + x] = regions[i].color;
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Rebuilds volcanicRegionMap from volcanicNoiseMap, which can run as soon as
    /// GenerateVolcanicActivity has filled it.
    /// </summary>
    public void CreateVolcanicRegionTexture()
    {
        // Determine Volcanic Regions
        volcanicRegionMap = new Color[mapWidth * mapHeight];

        for (int y = 0; y < mapHeight; y++)
        {
            for (int x = 0; x < mapWidth; x++)
            {
                float currentHeight = volcanicNoiseMap[x, y];

                for (int i = 0; i < volcanicZones.Length; i++)
                {
                    if (currentHeight <= volcanicZones[i].height)
                    {
                        volcanicRegionMap[y * mapWidth + x] = volcanicZones[i].color;
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Rebuilds climateMap from temperatureNoiseMap against climateZones; tiles above the last
    /// threshold stay at the default Color.
    /// </summary>
    public void CreateTemperatureRegionTexture()
    {
        // Determine Temperature Regions
        climateMap = new Color[mapWidth * mapHeight];

        for (int y = 0; y < mapHeight; y++)
        {
            for (int x = 0; x < mapWidth; x++)
            {
                float currentHeight = temperatureNoiseMap[x, y];

                for (int i = 0; i < climateZones.Length; i++)
                {
                    if (currentHeight <= climateZones[i].height)
                    {
                        climateMap[y * mapWidth + x] = climateZones[i].color;
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Rebuilds precipZoneMap from precipitationNoiseMap, so it has to follow
    /// GeneratePrecipitation.
    /// </summary>
    public void CreatePrecipitationRegionTexture()
    {
        // Determine Precipitation Zones
        precipZoneMap = new Color[mapWidth * mapHeight];

        for (int y = 0; y < mapHeight; y++)
        {
            for (int x = 0; x < mapWidth; x++)
            {
                float currentHeight = precipitationNoiseMap[x, y];

                for (int i = 0; i < precipZones.Length; i++)
                {
                    if (currentHeight <= precipZones[i].height)
                    {
                        precipZoneMap[y * mapWidth + x] = precipZones[i].color;
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Rebuilds magicMap from magicNoiseMap, comparing against each entry's energy rather than a
    /// height.
    /// </summary>
    public void CreateMagicRegionTexture()
    {
        // Determine Magical Energies Zones
        magicMap = new Color[mapWidth * mapHeight];

        for (int y = 0; y < mapHeight; y++)
        {
            for (int x = 0; x < mapWidth; x++)
            {
                float currentHeight = magicNoiseMap[x, y];

                for (int i = 0; i < energies.Length; i++)
                {
                    if (currentHeight <= energies[i].energy)
                    {
                        magicMap[y * mapWidth + x] = energies[i].color;
                        break;
                    }
                }
            }
        }
    }
    #endregion

    #region OnValidate
    /// <summary>
    /// Unity calls this in the editor when an inspector value changes. It clamps width and height
    /// to 16 through 512, so 600 becomes 512 and 8 becomes 16. Scales, persistence, seeds and
    /// offsets are left as entered.
    /// </summary>
    void OnValidate()
    {
        if (mapWidth < 16)
        {
            mapWidth = 16;
        }
        else if (mapWidth > 512)
        {
            mapWidth = 512;
        }

        if (mapHeight < 16)
        {
            mapHeight = 16;
        }
        else if (mapHeight > 512)
        {
            mapHeight = 512;
        }

        // Raises any lacunarity or octave count below 1 to 1, so a lacunarity of 0.5 becomes 1 and
        // 0 octaves becomes 1.
        if (elevationLacunarity < 1)
        {
            elevationLacunarity = 1;
        }
        if (elevationOctaves < 1)
        {
            elevationOctaves = 1;
        }

        if (volcanicLacunarity < 1)
        {
            volcanicLacunarity = 1;
        }
        if (volcanicOctaves < 1)
        {
            volcanicOctaves = 1;
        }

        if (temperatureLacunarity < 1)
        {
            temperatureLacunarity = 1;
        }
        if (temperatureOctaves < 1)
        {
            temperatureOctaves = 1;
        }

        if (precipitationLacunarity < 1)
        {
            precipitationLacunarity = 1;
        }
        if (precipitationOctaves < 1)
        {
            precipitationOctaves = 1;
        }

        if (magicLacunarity < 1)
        {
            magicLacunarity = 1;
        }
        if (magicOctaves < 1)
        {
            magicOctaves = 1;
        }
    }
    #endregion

    /// <summary>
    /// Sends one texture chosen by drawMode to the display. Raw maps go through the map-specific
    /// TextureGenerator methods, and color arrays go through TextureFromColorMap with the current
    /// width and height. The chosen array must have been built by an earlier generation run.
    /// </summary>
    public void DrawPreview()
    {
        if (drawMode == DrawMode.ElevationMap)
        {
            display.DrawTexture(TextureGenerator.TextureFromHeightMap(elevationNoiseMap));
        }
        else if (drawMode == DrawMode.RegionMap)
        {
            display.DrawTexture(TextureGenerator.TextureFromColorMap(elevationRegionMap, mapWidth, mapHeight));
        }
        else if (drawMode == DrawMode.VolcanicMap)
        {
            // The raw volcanic map is drawn through the temperature texture method.
            display.DrawTexture(TextureGenerator.TextureFromTempMap(volcanicNoiseMap));
        }
        else if (drawMode == DrawMode.VolcanicRegions)
        {
            display.DrawTexture(TextureGenerator.TextureFromColorMap(volcanicRegionMap, mapWidth, mapHeight));
        }
        else if (drawMode == DrawMode.TemperatureMap)
        {
            display.DrawTexture(TextureGenerator.TextureFromTempMap(temperatureNoiseMap));
        }
        else if (drawMode == DrawMode.ClimateZones)
        {
            display.DrawTexture(TextureGenerator.TextureFromColorMap(climateMap, mapWidth, mapHeight));
        }
        else if (drawMode == DrawMode.PrecipitationMap)
        {
            display.DrawTexture(TextureGenerator.TextureFromPrecipMap(precipitationNoiseMap));
        }
        else if (drawMode == DrawMode.PrecipZone)
        {
            display.DrawTexture(TextureGenerator.TextureFromColorMap(precipZoneMap, mapWidth, mapHeight));
        }
        else if (drawMode == DrawMode.MagicMap)
        {
            display.DrawTexture(TextureGenerator.TextureFromMagicMap(magicNoiseMap));
        }
        else if (drawMode == DrawMode.MagicZones)
        {
            display.DrawTexture(TextureGenerator.TextureFromColorMap(magicMap, mapWidth, mapHeight));
        }
        else if (drawMode == DrawMode.BiomeMap)
        {
            // biomePreview is filled only in GenerateWorldAndBiomes, so this view needs a full run
            // of either entry point.
            display.DrawTexture(TextureGenerator.TextureFromColorMap(biomePreview, mapWidth, mapHeight));
        }
    }
    #endregion
}

#endregion
