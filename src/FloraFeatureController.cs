/*
 * Builds forest decoration for a world map and draws it as sprite GameObjects, rebuilding from
 * scratch on each run. GenerateFloraFeatures runs four steps in a fixed order. It takes the world
 * from mapGen and has floraGen load its data, then destroys earlier sprites and allocates empty
 * per-biome tile grids and lists sized to the world. Next it calls floraGen.GenerateFloraFeatures,
 * and finally it scans every grid cell and spawns sprites for the tiles found. The grids are only
 * read by rendering and start all null, so any tile that gets drawn must be written into them
 * during the floraGen step. RNG must be seeded beforehand, because every spawned sprite draws its
 * horizontal flip from it.
 */
using System.Collections.Generic;
using UnityEngine;

public class FloraFeatureController : MonoBehaviour
{
    /// <summary>
    /// Stays null until SeedFloraFeatureController runs. Rendering calls RNG.Next for every sprite,
    /// so seeding must come before GenerateFloraFeatures whenever any tile is present.
    /// </summary>
    public System.Random RNG { get; set; }
    public WorldMapGenerator mapGen;
    public FloraFeatureGenerator floraGen;
    
    /// <summary>
    /// Indexed [x, y] and sized World.Width by World.Height; a null cell means no feature of that
    /// biome there. Rendering checks these grids in the order boreal, seasonal, temperate, tropical
    /// and stops at the first non-null one, so a cell filled in several grids draws only the
    /// earliest.
    /// </summary>
    public FloraFeatureTile[,] BorealForestTiles { get; set; }
    public FloraFeatureTile[,] SeasonalForestTiles { get; set; }
    public FloraFeatureTile[,] TemperateRainforestTiles { get; set; }
    public FloraFeatureTile[,] TropicalRainforestTiles { get; set; }

    /// <summary>
    /// Replaced with empty lists by ClearOldData on every generation run.
    /// </summary>
    public List<BorealForest> BorealForests { get; set; }
    public List<SeasonalForest> SeasonalForests { get; set; }
    public List<TemperateRainforest> TemperateRainforests { get; set; }
    public List<TropicalRainforest> TropicalRainforests { get; set; }
    /// <summary>
    /// Holds every spawned object, back sprites included, so the next ClearOldData can destroy them
    /// all.
    /// </summary>
    public List<GameObject> FloraFeatureGOs { get; set; }

    //*****Flora Feature Classes
    public FloraFeatureClass[] floraFeatureClasses;

    //Map Specific Settings
    //############################### <World Data> #################################
    public World World { get; set; }
    //############################# </World Data> ################################

    internal void SeedFloraFeatureController(int seed)
    {
        // With the same seed, the same tile layout and the same call order, the sprite flips
        // repeat exactly.
        this.RNG = new System.Random(seed);
    }

    /// <summary>
    /// Generate Flora Features.
    /// </summary>
    internal void GenerateFloraFeatures()
    {
        // The order is required. ClearOldData sizes the grids from World, so the world must be
        // fetched first, and rendering reads grids that only placement fills.
        FetchMapGenData();
        ClearOldData();
        PlaceFloraFeatures();
        RenderFloraFeatureTiles();
    }

    /// <summary>
    /// Fetch the world from the map generator and load the flora generator's data.
    /// </summary>
    private void FetchMapGenData()
    {
        World = mapGen.world;
        // Runs before the grids are cleared, so anything LoadData sets up is in place before
        // placement begins.
        floraGen.LoadData();
    }

    /// <summary>
    /// Wipe previously generated data so we can generate all over again.
    /// </summary>
    private void ClearOldData()
    {
        // On the first run the list is null and is simply created. On later runs each earlier
        // sprite is destroyed and then the list is emptied. DestroyImmediate removes the objects
        // at once instead of at the end of the frame, so they are gone before new ones are
        // spawned.
        if(this.FloraFeatureGOs != null)
        {
            foreach (GameObject go in this.FloraFeatureGOs)
            {
                DestroyImmediate(go);
            }
            this.FloraFeatureGOs.Clear();
        }
        else
        {
            this.FloraFeatureGOs = new List<GameObject>();
        }

        // New arrays start all null, which drops every tile from the previous run. Their sizes
        // follow the current world, so a resized world gets matching grids.
        this.BorealForestTiles = new FloraFeatureTile[World.Width, World.Height];
        this.SeasonalForestTiles = new FloraFeatureTile[World.Width, World.Height];
        this.TemperateRainforestTiles = new FloraFeatureTile[World.Width, World.Height];
        this.TropicalRainforestTiles = new FloraFeatureTile[World.Width, World.Height];

        this.BorealForests = new List<BorealForest>();
        this.SeasonalForests = new List<SeasonalForest>();
        this.TemperateRainforests = new List<TemperateRainforest>();
        this.TropicalRainforests = new List<TropicalRainforest>();
    }

    /// <summary>
    /// Place flora features throughout world map.
    /// </summary>
    private void PlaceFloraFeatures()
    {
        this.floraGen.GenerateFloraFeatures();
    }

    /// <summary>
    /// Creates a sprite object for each flora feature tile, plus a back sprite for half-depth tiles.
    /// </summary>
    private void RenderFloraFeatureTiles()
    {
        // Visits every cell column by column, x outer and y inner. Sprites are spawned in that
        // order, and so are the RNG draws.
        for (int x = 0; x < World.Width; x++)
        {
            for (int y = 0; y < World.Height; y++)
            {
                // This else-if chain lets each cell spawn one biome's sprites at most.
                if (BorealForestTiles[x, y] != null)
                {
                    GameObject go = new GameObject();
                    // Produces "BelongsTo-x:y". For example, a tile at x = 3, y = 7 gets a name
                    // ending in "-3:7". A half-depth back sprite gets the identical name.
                    go.name = string.Concat(BorealForestTiles[x, y].BelongsTo, "-", x, ":", y);
                    go.tag = "Forest";
                    go.transform.position = new Vector3(x, y, 0);
                    // Passing true keeps the world position set just above while the object is
                    // parented under this controller.
                    go.transform.SetParent(this.transform, true);

                    SpriteRenderer spRend = go.AddComponent<SpriteRenderer>();
                    spRend.sprite = Resources.Load<Sprite>(BorealForestTiles[x, y].SpritePath);
                    // Sorting by pivot within the TileFeatures layer lets overlapping sprites
                    // order by their pivot points rather than their centres.
                    spRend.spriteSortPoint = SpriteSortPoint.Pivot;
                    spRend.sortingLayerID = SortingLayer.NameToID("TileFeatures");

                    // Next(0, 100) returns 0 to 99, and only 51 to 99 pass the check. That is 49
                    // of 100 values, so each sprite flips with a 49% chance.
                    if (RNG.Next(0, 100) > 50)
                    {
                        spRend.flipX = true;
                    }

                    this.FloraFeatureGOs.Add(go);
                    
                    // A half-depth tile becomes two sprites half a unit apart. For example, a tile
                    // at (3, 7) puts its front sprite at y = 6.75 and its back sprite at y = 7.25.
                    if(BorealForestTiles[x, y].Depth == FloraFeatureTile.FeatureDepth.HalfDepth)
                    {
                        go.transform.position = new Vector3(x, y - 0.25f, 0);

                        GameObject goBack = new GameObject();
                        goBack.name = string.Concat(BorealForestTiles[x, y].BelongsTo, "-", x, ":", y);
                        goBack.tag = "Forest";
                        goBack.transform.position = new Vector3(x, y + 0.25f, 0);
                        goBack.transform.SetParent(this.transform, true);

                        SpriteRenderer spRendBack = goBack.AddComponent<SpriteRenderer>();
                        // The back sprite loads from BackSpritePath, not SpritePath, so each
                        // half-depth tile needs both paths set.
                        spRendBack.sprite = Resources.Load<Sprite>(BorealForestTiles[x, y].BackSpritePath);
                        spRendBack.spriteSortPoint = SpriteSortPoint.Pivot;
                        spRendBack.sortingLayerID = SortingLayer.NameToID("TileFeatures");

                        // The back sprite's flip is drawn separately, so a half-depth tile uses
                        // two RNG values. It therefore shifts every flip that follows it in the
                        // scan.
                        if (RNG.Next(0, 100) > 50)
                        {
                            spRendBack.flipX = true;
                        }

                        // Added to the same list as the front sprite so ClearOldData destroys
                        // both.
                        this.FloraFeatureGOs.Add(goBack);
                    }
                }
                else if (SeasonalForestTiles[x, y] != null)
                {
                    // Same steps as the boreal branch, reading SeasonalForestTiles. It only runs
                    // when the boreal grid is empty at this cell.
                    GameObject go = new GameObject();
                    go.name = string.Concat(SeasonalForestTiles[x, y].BelongsTo, "-", x, ":", y);
                    go.tag = "Forest";
                    go.transform.position = new Vector3(x, y, 0);
                    go.transform.SetParent(this.transform, true);

                    SpriteRenderer spRend = go.AddComponent<SpriteRenderer>();
                    spRend.sprite = Resources.Load<Sprite>(SeasonalForestTiles[x, y].SpritePath);
                    spRend.spriteSortPoint = SpriteSortPoint.Pivot;
                    spRend.sortingLayerID = SortingLayer.NameToID("TileFeatures");

                    if (RNG.Next(0, 100) > 50)
                    {
                        spRend.flipX = true;
                    }

                    this.FloraFeatureGOs.Add(go);

                    // Same half-depth split as boreal: front at y - 0.25, back at y + 0.25, and a
                    // second RNG draw.
                    if (SeasonalForestTiles[x, y].Depth == FloraFeatureTile.FeatureDepth.HalfDepth)
                    {
                        go.transform.position = new Vector3(x, y - 0.25f, 0);

                        GameObject goBack = new GameObject();
                        goBack.name = string.Concat(SeasonalForestTiles[x, y].BelongsTo, "-", x, ":", y);
                        goBack.tag = "Forest";
                        goBack.transform.position = new Vector3(x, y + 0.25f, 0);
                        goBack.transform.SetParent(this.transform, true);

                        SpriteRenderer spRendBack = goBack.AddComponent<SpriteRenderer>();
                        spRendBack.sprite = Resources.Load<Sprite>(SeasonalForestTiles[x, y].BackSpritePath);
                        spRendBack.spriteSortPoint = SpriteSortPoint.Pivot;
                        spRendBack.sortingLayerID = SortingLayer.NameToID("TileFeatures");

                        if (RNG.Next(0, 100) > 50)
                        {
                            spRendBack.flipX = true;
                        }

                        this.FloraFeatureGOs.Add(goBack);
                    }
                }
                else if (TemperateRainforestTiles[x, y] != null)
                {
                    // Same steps again for TemperateRainforestTiles, reached only when the boreal
                    // and seasonal cells are both null.
                    GameObject go = new GameObject();
                    go.name = string.Concat(TemperateRainforestTiles[x, y].BelongsTo, "-", x, ":", y);
                    go.tag = "Forest";
                    go.transform.position = new Vector3(x, y, 0);
                    go.transform.SetParent(this.transform, true);

                    SpriteRenderer spRend = go.AddComponent<SpriteRenderer>();
                    spRend.sprite = Resources.Load<Sprite>(TemperateRainforestTiles[x, y].SpritePath);
                    spRend.spriteSortPoint = SpriteSortPoint.Pivot;
                    spRend.sortingLayerID = SortingLayer.NameToID("TileFeatures");

                    if (RNG.Next(0, 100) > 50)
                    {
                        spRend.flipX = true;
                    }

                    this.FloraFeatureGOs.Add(go);

                    // Same half-depth handling, with the back sprite loaded from this tile's
                    // BackSpritePath.
                    if (TemperateRainforestTiles[x, y].Depth == FloraFeatureTile.FeatureDepth.HalfDepth)
                    {
                        go.transform.position = new Vector3(x, y - 0.25f, 0);

                        GameObject goBack = new GameObject();
                        goBack.name = string.Concat(TemperateRainforestTiles[x, y].BelongsTo, "-", x, ":", y);
                        goBack.tag = "Forest";
                        goBack.transform.position = new Vector3(x, y + 0.25f, 0);
                        goBack.transform.SetParent(this.transform, true);

                        SpriteRenderer spRendBack = goBack.AddComponent<SpriteRenderer>();
                        spRendBack.sprite = Resources.Load<Sprite>(TemperateRainforestTiles[x, y].BackSpritePath);
                        spRendBack.spriteSortPoint = SpriteSortPoint.Pivot;
                        spRendBack.sortingLayerID = SortingLayer.NameToID("TileFeatures");

                        if (RNG.Next(0, 100) > 50)
                        {
                            spRendBack.flipX = true;
                        }

                        this.FloraFeatureGOs.Add(goBack);
                    }
                }
                else if (TropicalRainforestTiles[x, y] != null)
                {
                    // The last biome checked. It draws only when the other three grids are all
                    // null at this cell.
                    GameObject go = new GameObject();
                    go.name = string.Concat(TropicalRainforestTiles[x, y].BelongsTo, "-", x, ":", y);
                    go.tag = "Forest";
                    go.transform.position = new Vector3(x, y, 0);
                    go.transform.SetParent(this.transform, true);

                    SpriteRenderer spRend = go.AddComponent<SpriteRenderer>();
                    spRend.sprite = Resources.Load<Sprite>(TropicalRainforestTiles[x, y].SpritePath);
                    spRend.spriteSortPoint = SpriteSortPoint.Pivot;
                    spRend.sortingLayerID = SortingLayer.NameToID("TileFeatures");

                    if (RNG.Next(0, 100) > 50)
                    {
                        spRend.flipX = true;
                    }

                    this.FloraFeatureGOs.Add(go);

                    // Same half-depth split and extra RNG draw as in the other branches. Any
                    // change to the offsets or sorting has to be made in all four branches to keep
                    // the biomes consistent.
                    if (TropicalRainforestTiles[x, y].Depth == FloraFeatureTile.FeatureDepth.HalfDepth)
                    {
                        go.transform.position = new Vector3(x, y - 0.25f, 0);

                        GameObject goBack = new GameObject();
                        goBack.name = string.Concat(TropicalRainforestTiles[x, y].BelongsTo, "-", x, ":", y);
                        goBack.tag = "Forest";
                        goBack.transform.position = new Vector3(x, y + 0.25f, 0);
                        goBack.transform.SetParent(this.transform, true);

                        SpriteRenderer spRendBack = goBack.AddComponent<SpriteRenderer>();
                        spRendBack.sprite = Resources.Load<Sprite>(TropicalRainforestTiles[x, y].BackSpritePath);
                        spRendBack.spriteSortPoint = SpriteSortPoint.Pivot;
                        spRendBack.sortingLayerID = SortingLayer.NameToID("TileFeatures");

                        if (RNG.Next(0, 100) > 50)
                        {
                            spRendBack.flipX = true;
                        }

                        this.FloraFeatureGOs.Add(goBack);
                    }
                }
            }
        }
    }
}
