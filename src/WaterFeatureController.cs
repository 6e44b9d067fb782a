/*
 * Places rivers and lakes on a finished world map and draws them as sprite GameObjects under this
 * object. GenerateWaterFeatures runs the steps in order: it copies the map size and noise maps,
 * destroys earlier sprites and allocates empty tile grids, and hands random source cells that pass
 * elevation, moisture and occupancy tests to the river generator. It then re-marks lake cells in
 * the world map and spawns sprites from the river and lake grids. This class only allocates and
 * reads the three tile grids. It exposes them as public properties and reads them after the river
 * generator runs. RNG must be set, through SeedWaterFeatureController or the setter, before
 * generation, because source placement draws from it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class WaterFeatureController : MonoBehaviour
{
    #region References

    public WorldMapGenerator mapGen;
    public RiverGenerator rGen;
    public LakeGenerator lGen;

    public WaterFeatureClass[] waterFeatureClasses;

    /// <summary>
    /// These hold references to mapGen's noise arrays, indexed [x, y], which are set in
    /// FetchMapGenData. Arrays are reference types, so the data is shared rather than copied.
    /// </summary>
    private float[,] heightMap;
    private float[,] precipMap;
    private float[,] tempMap;

    /// <summary>
    /// These are only valid after FetchMapGenData has run. ClearOldData sizes the tile grids from
    /// them.
    /// </summary>
    private int width, height;

    /// <summary>
    /// This stays null until it is seeded or assigned, so PlaceWaterSources and
    /// ComputeWaterSourceCount need it set first.
    /// </summary>
    private System.Random rng;

    #endregion

    #region Properties

    //Data Storage

    private WaterFeatureTile[,] riverTiles, lakeTiles, waterfallTiles;
    private List<River> rivers;
    private List<Lake> lakes;
    private List<WaterFeatureTile> waterFeatures;

    #region Visualization

    /// <summary>
    /// This holds the sprite objects spawned by RenderRivers. The next ClearOldData destroys them.
    /// </summary>
    private List<GameObject> waterFeatureTiles;

    #endregion

    #endregion

    #region Getters Setters

    public List<River> Rivers
    {
        get { return rivers; }
        set { rivers = value; }
    }

    public List<Lake> Lakes
    {
        get { return lakes; }
        set { lakes = value; }
    }

    public List<GameObject> WaterFeatureTiles
    {
        get { return waterFeatureTiles; }
        set { waterFeatureTiles = value; }
    }

    public List<WaterFeatureTile> WaterFeatures
    {
        get { return waterFeatures; }
        set { waterFeatures = value; }
    }

    public WaterFeatureTile[,] RiverTiles
    {
        get
        {
            return riverTiles;
        }

        set
        {
            riverTiles = value;
        }
    }

    public WaterFeatureTile[,] LakeTiles
    {
        get
        {
            return lakeTiles;
        }

        set
        {
            lakeTiles = value;
        }
    }

    public WaterFeatureTile[,] WaterfallTiles
    {
        get
        {
            return waterfallTiles;
        }

        set
        {
            waterfallTiles = value;
        }
    }

    public WaterFeatureClass[] WaterFeatureClasses
    {
        get
        {
            return waterFeatureClasses;
        }

        set
        {
            waterFeatureClasses = value;
        }
    }

    public System.Random RNG
    {
        get
        {
            return rng;
        }

        set
        {
            rng = value;
        }
    }

    #endregion

    #region Methods

    //RNG

    public void SeedWaterFeatureController(int seed)
    {
        // The same seed and the same maps give the same sequence of source cells.
        RNG = new System.Random(seed);
    }

    //Procedural Generation

    public void GenerateWaterFeatures()
    {
        // FetchMapGenData must come first because ClearOldData sizes the new grids from width and
        // height.
        FetchMapGenData();
        ClearOldData();

        // The count is taken from mapGen.riverSourceCount. ComputeWaterSourceCount is not called
        // here.
        int riverCount = mapGen.riverSourceCount;
        PlaceWaterSources(riverCount);
        // This runs after placement so the lake grid is filled, and before RenderRivers because
        // lake sprites are tinted from the BiomeColor set here.
        UpdateLakeBiome();
        RenderRivers();
    }

    private void UpdateLakeBiome()
    {
        // The first pass sends every tile currently marked Lake back through DetermineBiome. The
        // second pass then re-marks only the cells that hold a lake tile now.
        for (int x = 0; x < mapGen.mapWidth; x++)
        {
            for (int y = 0; y < mapGen.mapHeight; y++)
            {
                if (mapGen.world.WorldMap[x, y].BiomeClass == WorldTile.TileBiome.Lake)
                {
                    mapGen.world.WorldMap[x, y].DetermineBiome();
                }
            }
        }

        // foreach over a 2D array visits every cell, and empty cells are skipped.
        foreach (WaterFeatureTile wTile in LakeTiles)
        {
            if (wTile != null)
            {
                mapGen.world.WorldMap[wTile.CoordX, wTile.CoordY].BiomeClass = WorldTile.TileBiome.Lake;

                // Every biome entry whose name equals the Lake enum name overwrites the colors, so
                // the last match wins. With no match, the tile keeps its previous colors.
                for (int i = 0; i < mapGen.biomes.Length; i++)
                {
                    if (mapGen.biomes[i].biome == WorldTile.TileBiome.Lake.ToString())
                    {
                        mapGen.world.WorldMap[wTile.CoordX, wTile.CoordY].BiomeColor = new float[]
                        {
                                mapGen.biomes[i].color.r,
                                mapGen.biomes[i].color.g,
                                mapGen.biomes[i].color.b,
                                mapGen.biomes[i].color.a
                        };

                        mapGen.world.WorldMap[wTile.CoordX, wTile.CoordY].FeatureColor = new float[]
                        {
                                mapGen.biomes[i].featureColor.r,
                                mapGen.biomes[i].featureColor.g,
                                mapGen.biomes[i].featureColor.b,
                                mapGen.biomes[i].featureColor.a
                        };
                    }
                }

                mapGen.world.WorldMap[wTile.CoordX, wTile.CoordY].BiomeSpritePath = wTile.SpritePath;
            }
        }
    }

    private void FetchMapGenData()
    {
        width = mapGen.mapWidth;
        height = mapGen.mapHeight;

        heightMap = mapGen.elevationNoiseMap;
        tempMap = mapGen.temperatureNoiseMap;
        precipMap = mapGen.precipitationNoiseMap;

        // Both generators reload their data on every run, before any river is generated.
        rGen.LoadData();
        lGen.LoadData();
    }

    private void ClearOldData()
    {
        if (this.WaterFeatureTiles != null)
        {
            foreach (GameObject tile in this.WaterFeatureTiles)
            {
                // DestroyImmediate removes each object at once instead of at the end of the frame.
                DestroyImmediate(tile);
            }
            this.WaterFeatureTiles.Clear();
        }
        else
        {
            this.WaterFeatureTiles = new List<GameObject>();
        }


        Rivers = new List<River>();
        Lakes = new List<Lake>();
        // Fresh grids drop all tiles from the previous run and match the current map size.
        LakeTiles = new WaterFeatureTile[width, height];
        RiverTiles = new WaterFeatureTile[width, height];
        WaterfallTiles = new WaterFeatureTile[width, height];
        
    }

    //Water Source Methods

    public int ComputeWaterSourceCount()
    {
        // As an example, on a 64x64 map this is 2*(8+8) = 32. roll lies between 1.01 and 1.99, and
        // both ratios are 1, so the result runs from ceil(32.32) = 33 to ceil(63.68) = 64.
        float mapPermiter = 2 * (Mathf.Sqrt(mapGen.mapWidth) + Mathf.Sqrt(mapGen.mapHeight));
        float roll = RNG.Next(1, 100) / 100f + 1;
        float widthRatio = (mapGen.mapWidth) / 64f;
        float heightRatio = (mapGen.mapHeight) / 64f;

        return (Mathf.CeilToInt(mapPermiter * roll * widthRatio * heightRatio));
    }

    private void PlaceWaterSources(int wsCount)
    {
        // Each iteration tries to find one valid source cell. When it finds one, it asks the river
        // generator for a river with index nr.
        for (int nr = 0; nr < wsCount; nr++)
        {
            int seedX = -1;
            int seedY = -1;
            bool validWater = false;
            int errorCount = 0;

            while (!validWater)
            {
                // The check comes before the increment, so a source gets 101 attempts. After that,
                // the break leaves validWater false and that source is skipped without stopping
                // the outer loop.
                if (errorCount > 100)
                {
                    Debug.LogError("Water Source Placement Failed");
                    break;
                }

                errorCount++;

                // Next's upper bound is exclusive, so cells fall in 5..width-7, away from the
                // edges. Next throws if width or height is below 11.
                seedX = RNG.Next(5, width - 6);
                seedY = RNG.Next(5, height - 6);

                validWater = true;

                // A cell passes if its elevation is within 0.65 to 0.92 inclusive and
                // precipitation minus half the temperature is above zero. Only the temperature is
                // halved: precip 0.4 and temp 0.6 give 0.4 - 0.3 = 0.1, which passes.
                if (heightMap[seedX, seedY] < 0.65f || heightMap[seedX, seedY] > 0.92f)
                {
                    validWater = false;
                }
                else if (((precipMap[seedX, seedY]) - (tempMap[seedX, seedY]) / 2f) <= 0)
                {
                    validWater = false;
                }
                else if (LakeTiles[seedX, seedY] != null || RiverTiles[seedX, seedY] != null || WaterfallTiles[seedX, seedY] != null)
                {
                    // Cells already holding any feature are rejected, so rivers placed earlier in
                    // this loop narrow the later picks.
                    validWater = false;
                }
            }

            if (validWater)
            {
                rGen.GenerateNewRiver(seedX, seedY, nr);
            }
        }
    }

    //Visualization

    private void RenderRivers()
    {
        for (int x = 0; x < width; x++)
        {
            for (int y = 0; y < height; y++)
            {
                // River-grid entries typed Lake are skipped here. Lake sprites come only from the
                // lake grid below.
                if (riverTiles[x, y] != null && riverTiles[x, y].Type != WaterFeatureTile.WaterFeatureType.Lake)
                {

                    GameObject newRiverTile = new GameObject();
                    // The name is the owning feature's BelongsTo value plus the cell, for example
                    // "3-10:20" for a tile that belongs to 3 at cell (10, 20).
                    newRiverTile.name = riverTiles[x, y].BelongsTo + "-" + x + ":" + y;
                    newRiverTile.tag = "RiverTile";
                    newRiverTile.transform.position = new Vector3(x, y, 0);
                    newRiverTile.transform.SetParent(this.transform, true);

                    SpriteRenderer rend = newRiverTile.AddComponent<SpriteRenderer>();
                    rend.sprite = Resources.Load<Sprite>(riverTiles[x, y].SpritePath);
                    rend.spriteSortPoint = SpriteSortPoint.Pivot;
                    // Rivers use order 0 and lakes use 1 on the same sorting layer, so a lake
                    // sprite draws over a river sprite in the same cell.
                    rend.sortingOrder = 0;
                    rend.sortingLayerID = SortingLayer.NameToID("WaterFeatures");

                    // Flow directions are rotated in pairs: NorthEast and East turn -90 degrees,
                    // SouthEast and South -180, SouthWest and West -270. North, NorthWest and any
                    // other value stay unrotated. Rotating about the tile's own position leaves it
                    // in its cell.
                    switch (riverTiles[x, y].Flow)
                    {
                        case WaterFeatureTile.WaterFlow.NorthEast:
                            newRiverTile.transform.RotateAround(new Vector3(x, y, 0), new Vector3(0, 0, 1), -90);
                            break;
                        case WaterFeatureTile.WaterFlow.East:
                            newRiverTile.transform.RotateAround(new Vector3(x, y, 0), new Vector3(0, 0, 1), -90);
                            break;
                        case WaterFeatureTile.WaterFlow.SouthEast:
                            newRiverTile.transform.RotateAround(new Vector3(x, y, 0), new Vector3(0, 0, 1), -180);
                            break;
                        case WaterFeatureTile.WaterFlow.South:
                            newRiverTile.transform.RotateAround(new Vector3(x, y, 0), new Vector3(0, 0, 1), -180);
                            break;
                        case WaterFeatureTile.WaterFlow.SouthWest:
                            newRiverTile.transform.RotateAround(new Vector3(x, y, 0), new Vector3(0, 0, 1), -270);
                            break;
                        case WaterFeatureTile.WaterFlow.West:
                            newRiverTile.transform.RotateAround(new Vector3(x, y, 0), new Vector3(0, 0, 1), -270);                         
                            break;
                        case WaterFeatureTile.WaterFlow.North:
                            break;
                        case WaterFeatureTile.WaterFlow.NorthWest:
                            break;
                        default:
                            break;
                    }

                    this.WaterFeatureTiles.Add(newRiverTile);
                }

                // The lake grid is checked separately from the river grid, so one cell can receive
                // both a river and a lake sprite.
                if (LakeTiles[x, y] != null && LakeTiles[x, y].Type == WaterFeatureTile.WaterFeatureType.Lake)
                {

                    GameObject newLakeTile = new GameObject();
                    newLakeTile.name = lakeTiles[x, y].BelongsTo + "-" + x + ":" + y;
                    newLakeTile.tag = "LakeTile";
                    newLakeTile.transform.position = new Vector3(x, y, 0);
                    newLakeTile.transform.SetParent(this.transform, true);

                    SpriteRenderer rend = newLakeTile.AddComponent<SpriteRenderer>();
                    rend.sprite = Resources.Load<Sprite>(lakeTiles[x, y].SpritePath);
                    rend.spriteSortPoint = SpriteSortPoint.Pivot;
                    rend.sortingOrder = 1;
                    rend.sortingLayerID = SortingLayer.NameToID("WaterFeatures");

                    // The tint comes from the BiomeColor written in UpdateLakeBiome, which needs
                    // four components: r, g, b and a.
                    rend.color = new Color(mapGen.world.WorldMap[x,y].BiomeColor[0],
                        mapGen.world.WorldMap[x, y].BiomeColor[1],
                        mapGen.world.WorldMap[x, y].BiomeColor[2],
                        mapGen.world.WorldMap[x, y].BiomeColor[3]);

                    this.WaterFeatureTiles.Add(newLakeTile);
                }
                
            }
        }
    }

    #endregion
}
