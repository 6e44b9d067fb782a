/*
 * Builds per-cell geologic feature layers for the world map and turns them into sprite objects.
 * GenerateGeologicFeatures runs four steps in a fixed order. It reads the map size and noise maps
 * from mapGen and has geoGen load its data. It then destroys the previous run's objects and
 * allocates fresh empty tile grids and feature lists. Next it hands placement to geoGen, and
 * finally it walks the grids and creates one tagged, parented SpriteRenderer object per filled
 * cell. The grids and lists are public through properties, and the created objects are kept in
 * GeologicFeatureGOs so the next run can destroy them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// Each feature kind has its own grid, so one cell can hold several kinds at once and rendering
/// stacks one object per non-null entry. A null entry means that kind is absent there.
/// </summary>
public class GeologicFeatureController : MonoBehaviour
{
    /// <summary>
    /// Supplies the map size, the elevation, temperature and precipitation noise maps, the biome
    /// table, and the world map whose per-cell biome picks the tint for rendered features.
    /// </summary>
    public WorldMapGenerator mapGen;
    /// <summary>
    /// Gets LoadData on every fetch and GenerateGeologicFeatures between clearing and rendering.
    /// This controller writes no tile entries itself; it only allocates the grids and draws what
    /// they hold.
    /// </summary>
    public GeologicFeatureGenerator geoGen;
    public GeologicFeatureClass[] geologicFeatureClasses;
    /// <summary>
    /// References to mapGen's noise arrays, not copies, refreshed on every run, so later changes to
    /// those arrays in mapGen are visible through them.
    /// </summary>
    private float[,] heightMap;
    private float[,] precipMap;
    private float[,] tempMap;
    /// <summary>
    /// Map dimensions taken from mapGen. They size every grid allocated in ClearOldData and bound
    /// the render loops, so FetchMapGenData has to run before either.
    /// </summary>
    private int width;
    private int height;
    /// <summary>
    /// Random stream created by SeedGeologicFeatureController and exposed as RNG; it stays null
    /// until that method or the setter assigns one.
    /// </summary>
    private System.Random rng;
    /// <summary>
    /// Per-kind grids indexed [x, y], width by height. Each run replaces them with new all-null
    /// arrays, so entries never carry over from a previous run.
    /// </summary>
    private GeologicFeatureTile[,] alpineGlacierTiles;
    private GeologicFeatureTile[,] bayTiles;
    private GeologicFeatureTile[,] canyonTiles;
    private GeologicFeatureTile[,] capeTiles;
    private GeologicFeatureTile[,] caveEntranceTiles;
    private GeologicFeatureTile[,] cliffTiles;
    private GeologicFeatureTile[,] duneTiles;
    private GeologicFeatureTile[,] estuaryTiles;
    private GeologicFeatureTile[,] faultTiles;
    private GeologicFeatureTile[,] fjordTiles;
    private GeologicFeatureTile[,] floodPlainTiles;
    private GeologicFeatureTile[,] geyserTiles;
    private GeologicFeatureTile[,] hillTiles;
    private GeologicFeatureTile[,] hotspringTiles;
    private GeologicFeatureTile[,] mesaTiles;
    private GeologicFeatureTile[,] mountainTiles;
    private GeologicFeatureTile[,] plainTiles;
    private GeologicFeatureTile[,] plateauTiles;
    private GeologicFeatureTile[,] ravineTiles;
    private GeologicFeatureTile[,] riverDeltaTiles;
    private GeologicFeatureTile[,] sinkholeTiles;
    private GeologicFeatureTile[,] straightTiles;
    private GeologicFeatureTile[,] summitTiles;
    private GeologicFeatureTile[,] valleyTiles;
    private GeologicFeatureTile[,] valeTiles;
    private GeologicFeatureTile[,] volcanoTiles;
    private List<Glacier> glaciers;
    private List<Canyon> canyons;
    private List<CaveSystem> caveSystems;
    private List<Cliff> cliffs;
    private List<FaultLine> faultLines;
    private List<Hills> hills;
    private List<MountainRange> mountainRanges;
    private List<Plains> plains;
    private List<Vale> vales;
    private List<Valley> valleys;
    private List<Dunes> dunes;
    /// <summary>
    /// Every object made by RenderGeologicFeatureTiles is added here, and ClearOldData destroys all
    /// of them on the next run. Objects added to this list from elsewhere would be destroyed too.
    /// </summary>
    private List<GameObject> geologicFeatureGOs;
    public System.Random RNG { get => rng; set => rng = value; }
    public GeologicFeatureTile[,] AlpineGlacierTiles { get => alpineGlacierTiles; set => alpineGlacierTiles = value; }
    public GeologicFeatureTile[,] BayTiles { get => bayTiles; set => bayTiles = value; }
    public GeologicFeatureTile[,] CanyonTiles { get => canyonTiles; set => canyonTiles = value; }
    public GeologicFeatureTile[,] CapeTiles { get => capeTiles; set => capeTiles = value; }
    public GeologicFeatureTile[,] CaveEntranceTiles { get => caveEntranceTiles; set => caveEntranceTiles = value; }
    public GeologicFeatureTile[,] CliffTiles { get => cliffTiles; set => cliffTiles = value; }
    public GeologicFeatureTile[,] DuneTiles { get => duneTiles; set => duneTiles = value; }
    public GeologicFeatureTile[,] EstuaryTiles { get => estuaryTiles; set => estuaryTiles = value; }
    public GeologicFeatureTile[,] FaultTiles { get => faultTiles; set => faultTiles = value; }
    public GeologicFeatureTile[,] FjordTiles { get => fjordTiles; set => fjordTiles = value; }
    public GeologicFeatureTile[,] FloodPlainTiles { get => floodPlainTiles; set => floodPlainTiles = value; }
    public GeologicFeatureTile[,] GeyserTiles { get => geyserTiles; set => geyserTiles = value; }
    public GeologicFeatureTile[,] HillTiles { get => hillTiles; set => hillTiles = value; }
    public GeologicFeatureTile[,] HotspringTiles { get => hotspringTiles; set => hotspringTiles = value; }
    public GeologicFeatureTile[,] MesaTiles { get => mesaTiles; set => mesaTiles = value; }
    public GeologicFeatureTile[,] MountainTiles { get => mountainTiles; set => mountainTiles = value; }
    public GeologicFeatureTile[,] PlainTiles { get => plainTiles; set => plainTiles = value; }
    public GeologicFeatureTile[,] PlateauTiles { get => plateauTiles; set => plateauTiles = value; }
    public GeologicFeatureTile[,] RavineTiles { get => ravineTiles; set => ravineTiles = value; }
    public GeologicFeatureTile[,] RiverDeltaTiles { get => riverDeltaTiles; set => riverDeltaTiles = value; }
    public GeologicFeatureTile[,] SinkholeTiles { get => sinkholeTiles; set => sinkholeTiles = value; }
    public GeologicFeatureTile[,] StraightTiles { get => straightTiles; set => straightTiles = value; }
    public GeologicFeatureTile[,] SummitTiles { get => summitTiles; set => summitTiles = value; }
    public GeologicFeatureTile[,] ValleyTiles { get => valleyTiles; set => valleyTiles = value; }
    public GeologicFeatureTile[,] ValeTiles { get => valeTiles; set => valeTiles = value; }
    public GeologicFeatureTile[,] VolcanoTiles { get => volcanoTiles; set => volcanoTiles = value; }
    public List<Glacier> Glaciers { get => glaciers; set => glaciers = value; }
    public List<Canyon> Canyons { get => canyons; set => canyons = value; }
    public List<CaveSystem> CaveSystems { get => caveSystems; set => caveSystems = value; }
    public List<Cliff> Cliffs { get => cliffs; set => cliffs = value; }
    public List<FaultLine> FaultLines { get => faultLines; set => faultLines = value; }
    public List<Hills> Hills { get => hills; set => hills = value; }
    public List<MountainRange> MountainRanges { get => mountainRanges; set => mountainRanges = value; }
    public List<Plains> Plains { get => plains; set => plains = value; }
    public List<Vale> Vales { get => vales; set => vales = value; }
    public List<Valley> Valleys { get => valleys; set => valleys = value; }
    public List<GameObject> GeologicFeatureGOs { get => geologicFeatureGOs; set => geologicFeatureGOs = value; }
    public List<Dunes> Dunes { get => dunes; set => dunes = value; }

    /// <summary>
    /// Replaces the stream with a fresh System.Random. Equal seeds yield equal sequences, so
    /// reseeding with the same value restarts the same draws for anything that reads RNG.
    /// </summary>
    internal void SeedGeologicFeatureController(int seed)
    {
        RNG = new System.Random(seed);
    }

    /// <summary>
    /// Runs the whole pipeline, and the order matters. Clearing needs the fetched width and height
    /// to size the grids, placement needs the fresh empty grids, and rendering reads only what the
    /// grids hold afterwards. Calling it twice rebuilds everything rather than adding to the
    /// previous result.
    /// </summary>
    internal void GenerateGeologicFeatures()
    {
        FetchMapGenData();
        ClearOldData();
        PlaceGeologicFeatures();
        RenderGeologicFeatureTiles();
    }

    /// <summary>
    /// Refreshes dimensions and noise-map references from mapGen on every run, so a change of map
    /// size in mapGen is picked up before the grids are reallocated.
    /// </summary>
    private void FetchMapGenData()
    {
        width = mapGen.mapWidth;
        height = mapGen.mapHeight;
        heightMap = mapGen.elevationNoiseMap;
        tempMap = mapGen.temperatureNoiseMap;
        precipMap = mapGen.precipitationNoiseMap;
        geoGen.LoadData();
    }

    /// <summary>
    /// Removes the last run's scene objects and resets all storage. On the first run
    /// GeologicFeatureGOs is null, so the list is created instead; on later runs the same list
    /// object is kept and emptied.
    /// </summary>
    private void ClearOldData()
    {
        if (GeologicFeatureGOs != null)
        {
            foreach (var go in GeologicFeatureGOs)
            {
                // DestroyImmediate removes the object at once instead of at the end of the frame,
                // so the old objects are already gone when rendering creates their replacements.
                // Unlike Destroy, it also works in edit mode.
                DestroyImmediate(go);
            }
            // Emptying the list drops the references to destroyed objects, so the next run does
            // not try to destroy them again.
            GeologicFeatureGOs.Clear();
        }
        else
        {
            GeologicFeatureGOs = new List<GameObject>();
        }
        // All 26 grids are reallocated at the current width and height. New arrays start all null,
        // which the render loop reads as no feature; for example, a 100 by 50 map gives 26 grids
        // of 5,000 null cells each.
        AlpineGlacierTiles = new GeologicFeatureTile[width, height];
        BayTiles = new GeologicFeatureTile[width, height];
        CanyonTiles = new GeologicFeatureTile[width, height];
        CapeTiles = new GeologicFeatureTile[width, height];
        CaveEntranceTiles = new GeologicFeatureTile[width, height];
        CliffTiles = new GeologicFeatureTile[width, height];
        DuneTiles = new GeologicFeatureTile[width, height];
        EstuaryTiles = new GeologicFeatureTile[width, height];
        FaultTiles = new GeologicFeatureTile[width, height];
        FjordTiles = new GeologicFeatureTile[width, height];
        FloodPlainTiles = new GeologicFeatureTile[width, height];
        GeyserTiles = new GeologicFeatureTile[width, height];
        HillTiles = new GeologicFeatureTile[width, height];
        HotspringTiles = new GeologicFeatureTile[width, height];
        MesaTiles = new GeologicFeatureTile[width, height];
        MountainTiles = new GeologicFeatureTile[width, height];
        PlainTiles = new GeologicFeatureTile[width, height];
        PlateauTiles = new GeologicFeatureTile[width, height];
        RavineTiles = new GeologicFeatureTile[width, height];
        RiverDeltaTiles = new GeologicFeatureTile[width, height];
        SinkholeTiles = new GeologicFeatureTile[width, height];
        StraightTiles = new GeologicFeatureTile[width, height];
        SummitTiles = new GeologicFeatureTile[width, height];
        ValeTiles = new GeologicFeatureTile[width, height];
        ValleyTiles = new GeologicFeatureTile[width, height];
        VolcanoTiles = new GeologicFeatureTile[width, height];
        // The eleven feature lists are replaced, not cleared, so lists handed out earlier through
        // the properties keep their old members.
        Glaciers = new List<Glacier>();
        Canyons = new List<Canyon>();
        CaveSystems = new List<CaveSystem>();
        Cliffs = new List<Cliff>();
        Dunes = new List<Dunes>();
        FaultLines = new List<FaultLine>();
        Hills = new List<Hills>();
        MountainRanges = new List<MountainRange>();
        Plains = new List<Plains>();
        Vales = new List<Vale>();
        Valleys = new List<Valley>();
    }

    /// <summary>
    /// Delegates placement to geoGen. It runs between ClearOldData and rendering, so the grids
    /// reachable through this controller's properties are the new empty ones, and everything
    /// rendered comes from entries set after the reset.
    /// </summary>
    private void PlaceGeologicFeatures()
    {
        geoGen.GenerateGeologicFeatures();
    }

    /// <summary>
    /// Scans every cell and creates one sprite object per non-null entry in the drawn grids. Only
    /// the alpine glacier, cave entrance, dune, fault, geyser, hill, hotspring, mesa, mountain,
    /// plateau, sinkhole, summit and volcano grids are read here; the other grids allocated in
    /// ClearOldData produce no objects. The object count equals the number of filled entries across
    /// these thirteen grids.
    /// </summary>
    private void RenderGeologicFeatureTiles()
    {
        for (int x = 0; x < width; x++)
        {
            for (int y = 0; y < height; y++)
            {
                
                // Each drawn kind follows the same steps: name, tag, position at the cell, parent
                // under this object, sprite from the tile's path, pivot sorting on TileFeatures,
                // optional biome tint, then registration for cleanup.
                if (AlpineGlacierTiles[x, y] != null)
                {
                    GameObject rendererGO = new GameObject();
                    // The name joins the owning feature and the cell; for example, BelongsTo
                    // "Ridge" at x 3, y 7 gives "Ridge-3:7", so all objects of one feature share a
                    // prefix.
                    rendererGO.name = AlpineGlacierTiles[x, y].BelongsTo + "-" + x + ":" + y;
                    // The tag must be defined in the project's tag settings, otherwise Unity
                    // throws when it is assigned.
                    rendererGO.tag = "GeologicFeature";
                    rendererGO.transform.position = new Vector3(x, y, 0);
                    // worldPositionStays is true, so the object keeps the world position just set
                    // (one unit per cell) rather than having it treated as local to this
                    // controller. Under a moved or scaled parent the two would differ.
                    rendererGO.transform.SetParent(this.transform, true);
                    SpriteRenderer tileRen = rendererGO.AddComponent<SpriteRenderer>();
                    // Resources.Load returns null when no sprite exists at SpritePath under a
                    // Resources folder, and the renderer then draws nothing without an error.
                    tileRen.sprite = Resources.Load<Sprite>(AlpineGlacierTiles[x, y].SpritePath);
                    // Pivot sorting orders overlapping sprites on the same layer by their pivot
                    // positions rather than by their bounds centre.
                    tileRen.spriteSortPoint = SpriteSortPoint.Pivot;
                    tileRen.sortingLayerID = SortingLayer.NameToID("TileFeatures");
                    // Tints the sprite with the featureColor of the biome whose name matches the
                    // cell's BiomeClass. The loop does not stop at a match, so with duplicate
                    // names the last entry wins; with no match the renderer keeps its default
                    // white.
                    for (int i = 0; i < mapGen.biomes.Length; i++)
                    {
                        // BiomeClass is compared through ToString, so each biome entry's string
                        // must spell the value exactly, case included.
                        if (mapGen.world.WorldMap[x, y].BiomeClass.ToString() == mapGen.biomes[i].biome)
                        {
                            tileRen.color = mapGen.biomes[i].featureColor;
                        }
                    }
                    // Registered so ClearOldData can destroy it on the next run.
                    GeologicFeatureGOs.Add(rendererGO);
                }
                
                if (CaveEntranceTiles[x, y] != null)
                {
                    GameObject rendererGO = new GameObject();
                    rendererGO.name = CaveEntranceTiles[x, y].BelongsTo + "-" + x + ":" + y;
                    rendererGO.tag = "GeologicFeature";
                    // Shifted 0.3 right and 0.23 down from the cell, so the cave sprite is not
                    // placed at the cell origin like most kinds. The name still carries the
                    // unshifted cell coordinates.
                    rendererGO.transform.position = new Vector3(x + 0.3f, y -0.23f, 0);
                    rendererGO.transform.SetParent(this.transform, true);
                    SpriteRenderer tileRen = rendererGO.AddComponent<SpriteRenderer>();
                    tileRen.sprite = Resources.Load<Sprite>(CaveEntranceTiles[x, y].SpritePath);
                    tileRen.spriteSortPoint = SpriteSortPoint.Pivot;
                    tileRen.sortingLayerID = SortingLayer.NameToID("TileFeatures");
                    for (int i = 0; i < mapGen.biomes.Length; i++)
                    {
                        if (mapGen.world.WorldMap[x, y].BiomeClass.ToString() == mapGen.biomes[i].biome)
                        {
                            tileRen.color = mapGen.biomes[i].featureColor;
                        }
                    }
                    GeologicFeatureGOs.Add(rendererGO);
                }
                // The dune, fault, geyser, hill, mesa, mountain, plateau, sinkhole and summit
                // blocks repeat the glacier steps unchanged. Because each kind has its own check,
                // a cell filled in several grids gets one stacked object per kind.
                if (DuneTiles[x, y] != null)
                {
                    GameObject rendererGO = new GameObject();
                    rendererGO.name = DuneTiles[x, y].BelongsTo + "-" + x + ":" + y;
                    rendererGO.tag = "GeologicFeature";
                    rendererGO.transform.position = new Vector3(x, y, 0);
                    rendererGO.transform.SetParent(this.transform, true);
                    SpriteRenderer tileRen = rendererGO.AddComponent<SpriteRenderer>();
                    tileRen.sprite = Resources.Load<Sprite>(DuneTiles[x, y].SpritePath);
                    tileRen.spriteSortPoint = SpriteSortPoint.Pivot;
                    tileRen.sortingLayerID = SortingLayer.NameToID("TileFeatures");
                    for (int i = 0; i < mapGen.biomes.Length; i++)
                    {
                        if (mapGen.world.WorldMap[x, y].BiomeClass.ToString() == mapGen.biomes[i].biome)
                        {
                            tileRen.color = mapGen.biomes[i].featureColor;
                        }
                    }
                    GeologicFeatureGOs.Add(rendererGO);
                }

                if (FaultTiles[x, y] != null)
                {
                    GameObject rendererGO = new GameObject();
                    rendererGO.name = FaultTiles[x, y].BelongsTo + "-" + x + ":" + y;
                    rendererGO.tag = "GeologicFeature";
                    rendererGO.transform.position = new Vector3(x, y, 0);
                    rendererGO.transform.SetParent(this.transform, true);
                    SpriteRenderer tileRen = rendererGO.AddComponent<SpriteRenderer>();
                    tileRen.sprite = Resources.Load<Sprite>(FaultTiles[x, y].SpritePath);
                    tileRen.spriteSortPoint = SpriteSortPoint.Pivot;
                    tileRen.sortingLayerID = SortingLayer.NameToID("TileFeatures");
                    for (int i = 0; i < mapGen.biomes.Length; i++)
                    {
                        if (mapGen.world.WorldMap[x, y].BiomeClass.ToString() == mapGen.biomes[i].biome)
                        {
                            tileRen.color = mapGen.biomes[i].featureColor;
                        }
                    }
                    GeologicFeatureGOs.Add(rendererGO);
                }

                if (GeyserTiles[x, y] != null)
                {
                    GameObject rendererGO = new GameObject();
                    rendererGO.name = GeyserTiles[x, y].BelongsTo + "-" + x + ":" + y;
                    rendererGO.tag = "GeologicFeature";
                    rendererGO.transform.position = new Vector3(x, y, 0);
                    rendererGO.transform.SetParent(this.transform, true);
                    SpriteRenderer tileRen = rendererGO.AddComponent<SpriteRenderer>();
                    tileRen.sprite = Resources.Load<Sprite>(GeyserTiles[x, y].SpritePath);
                    tileRen.spriteSortPoint = SpriteSortPoint.Pivot;
                    tileRen.sortingLayerID = SortingLayer.NameToID("TileFeatures");
                    for (int i = 0; i < mapGen.biomes.Length; i++)
                    {
                        if (mapGen.world.WorldMap[x, y].BiomeClass.ToString() == mapGen.biomes[i].biome)
                        {
                            tileRen.color = mapGen.biomes[i].featureColor;
                        }
                    }
                    GeologicFeatureGOs.Add(rendererGO);
                }
                if (HillTiles[x, y] != null)
                {
                    GameObject rendererGO = new GameObject();
                    rendererGO.name = HillTiles[x, y].BelongsTo + "-" + x + ":" + y;
                    rendererGO.tag = "GeologicFeature";
                    rendererGO.transform.position = new Vector3(x, y, 0);
                    rendererGO.transform.SetParent(this.transform, true);
                    SpriteRenderer tileRen = rendererGO.AddComponent<SpriteRenderer>();
                    tileRen.sprite = Resources.Load<Sprite>(HillTiles[x, y].SpritePath);
                    tileRen.spriteSortPoint = SpriteSortPoint.Pivot;
                    tileRen.sortingLayerID = SortingLayer.NameToID("TileFeatures");
                    for (int i = 0; i < mapGen.biomes.Length; i++)
                    {
                        if (mapGen.world.WorldMap[x, y].BiomeClass.ToString() == mapGen.biomes[i].biome)
                        {
                            tileRen.color = mapGen.biomes[i].featureColor;
                        }
                    }
                    GeologicFeatureGOs.Add(rendererGO);
                }
                // Hot springs sit 0.1 below the cell and get no biome tint, so they keep the
                // renderer's default colour whatever the biome.
                if (HotspringTiles[x, y] != null)
                {
                    GameObject rendererGO = new GameObject();
                    rendererGO.name = HotspringTiles[x, y].BelongsTo + "-" + x + ":" + y;
                    rendererGO.tag = "GeologicFeature";
                    rendererGO.transform.position = new Vector3(x, y-0.1f, 0);
                    rendererGO.transform.SetParent(this.transform, true);
                    SpriteRenderer tileRen = rendererGO.AddComponent<SpriteRenderer>();
                    tileRen.sprite = Resources.Load<Sprite>(HotspringTiles[x, y].SpritePath);
                    tileRen.spriteSortPoint = SpriteSortPoint.Pivot;
                    tileRen.sortingLayerID = SortingLayer.NameToID("TileFeatures");
                    GeologicFeatureGOs.Add(rendererGO);
                }

                if (MesaTiles[x, y] != null)
                {
                    GameObject rendererGO = new GameObject();
                    rendererGO.name = MesaTiles[x, y].BelongsTo + "-" + x + ":" + y;
                    rendererGO.tag = "GeologicFeature";
                    rendererGO.transform.position = new Vector3(x, y, 0);
                    rendererGO.transform.SetParent(this.transform, true);
                    SpriteRenderer tileRen = rendererGO.AddComponent<SpriteRenderer>();
                    tileRen.sprite = Resources.Load<Sprite>(MesaTiles[x, y].SpritePath);
                    tileRen.spriteSortPoint = SpriteSortPoint.Pivot;
                    tileRen.sortingLayerID = SortingLayer.NameToID("TileFeatures");
                    for (int i = 0; i < mapGen.biomes.Length; i++)
                    {
                        if (mapGen.world.WorldMap[x, y].BiomeClass.ToString() == mapGen.biomes[i].biome)
                        {
                            tileRen.color = mapGen.biomes[i].featureColor;
                        }
                    }
                    GeologicFeatureGOs.Add(rendererGO);
                }
                // A feature spanning many cells becomes many separate objects, all named with the
                // same BelongsTo prefix.
                if (MountainTiles[x, y] != null)
                {
                    GameObject rendererGO = new GameObject();
                    rendererGO.name = MountainTiles[x, y].BelongsTo + "-" + x + ":" + y;
                    rendererGO.tag = "GeologicFeature";
                    rendererGO.transform.position = new Vector3(x, y, 0);
                    rendererGO.transform.SetParent(this.transform, true);
                    SpriteRenderer tileRen = rendererGO.AddComponent<SpriteRenderer>();
                    tileRen.sprite = Resources.Load<Sprite>(MountainTiles[x, y].SpritePath);
                    tileRen.spriteSortPoint = SpriteSortPoint.Pivot;
                    tileRen.sortingLayerID = SortingLayer.NameToID("TileFeatures");
                    for (int i = 0; i < mapGen.biomes.Length; i++)
                    {
                        if (mapGen.world.WorldMap[x, y].BiomeClass.ToString() == mapGen.biomes[i].biome)
                        {
                            tileRen.color = mapGen.biomes[i].featureColor;
                        }
                    }
                    GeologicFeatureGOs.Add(rendererGO);
                }
                if (PlateauTiles[x, y] != null)
                {
                    GameObject rendererGO = new GameObject();
                    rendererGO.name = PlateauTiles[x, y].BelongsTo + "-" + x + ":" + y;
                    rendererGO.tag = "GeologicFeature";
                    rendererGO.transform.position = new Vector3(x, y, 0);
                    rendererGO.transform.SetParent(this.transform, true);
                    SpriteRenderer tileRen = rendererGO.AddComponent<SpriteRenderer>();
                    tileRen.sprite = Resources.Load<Sprite>(PlateauTiles[x, y].SpritePath);
                    tileRen.spriteSortPoint = SpriteSortPoint.Pivot;
                    tileRen.sortingLayerID = SortingLayer.NameToID("TileFeatures");
                    for (int i = 0; i < mapGen.biomes.Length; i++)
                    {
                        if (mapGen.world.WorldMap[x, y].BiomeClass.ToString() == mapGen.biomes[i].biome)
                        {
                            tileRen.color = mapGen.biomes[i].featureColor;
                        }
                    }
                    GeologicFeatureGOs.Add(rendererGO);
                }
                if (SinkholeTiles[x, y] != null)
                {
                    GameObject rendererGO = new GameObject();
                    rendererGO.name = SinkholeTiles[x, y].BelongsTo + "-" + x + ":" + y;
                    rendererGO.tag = "GeologicFeature";
                    rendererGO.transform.position = new Vector3(x, y, 0);
                    rendererGO.transform.SetParent(this.transform, true);
                    SpriteRenderer tileRen = rendererGO.AddComponent<SpriteRenderer>();
                    tileRen.sprite = Resources.Load<Sprite>(SinkholeTiles[x, y].SpritePath);
                    tileRen.spriteSortPoint = SpriteSortPoint.Pivot;
                    tileRen.sortingLayerID = SortingLayer.NameToID("TileFeatures");
                    for (int i = 0; i < mapGen.biomes.Length; i++)
                    {
                        if (mapGen.world.WorldMap[x, y].BiomeClass.ToString() == mapGen.biomes[i].biome)
                        {
                            tileRen.color = mapGen.biomes[i].featureColor;
                        }
                    }
                    GeologicFeatureGOs.Add(rendererGO);
                }
                if (SummitTiles[x, y] != null)
                {
                    GameObject rendererGO = new GameObject();
                    rendererGO.name = SummitTiles[x, y].BelongsTo + "-" + x + ":" + y;
                    rendererGO.tag = "GeologicFeature";
                    rendererGO.transform.position = new Vector3(x, y, 0);
                    rendererGO.transform.SetParent(this.transform, true);
                    SpriteRenderer tileRen = rendererGO.AddComponent<SpriteRenderer>();
                    tileRen.sprite = Resources.Load<Sprite>(SummitTiles[x, y].SpritePath);
                    tileRen.spriteSortPoint = SpriteSortPoint.Pivot;
                    tileRen.sortingLayerID = SortingLayer.NameToID("TileFeatures");
                    for (int i = 0; i < mapGen.biomes.Length; i++)
                    {
                        if (mapGen.world.WorldMap[x, y].BiomeClass.ToString() == mapGen.biomes[i].biome)
                        {
                            tileRen.color = mapGen.biomes[i].featureColor;
                        }
                    }
                    GeologicFeatureGOs.Add(rendererGO);
                }
                // Volcanoes are placed at the cell like most kinds but skip the biome tint, so
                // their sprites show their own colours.
                if (VolcanoTiles[x, y] != null)
                {
                    GameObject rendererGO = new GameObject();
                    rendererGO.name = VolcanoTiles[x, y].BelongsTo + "-" + x + ":" + y;
                    rendererGO.tag = "GeologicFeature";
                    rendererGO.transform.position = new Vector3(x, y, 0);
                    rendererGO.transform.SetParent(this.transform, true);
                    SpriteRenderer tileRen = rendererGO.AddComponent<SpriteRenderer>();
                    tileRen.sprite = Resources.Load<Sprite>(VolcanoTiles[x, y].SpritePath);
                    tileRen.spriteSortPoint = SpriteSortPoint.Pivot;
                    tileRen.sortingLayerID = SortingLayer.NameToID("TileFeatures");
                    GeologicFeatureGOs.Add(rendererGO);
                }
            }
        }
    }
}
