/*
 * Builds and maintains the on-screen tile map and assembles the final World data. GenerateWorld
 * takes the world from mapGen, clears or allocates the tile-object grid, then creates one rotated,
 * layered sprite object per cell; UpdateLakes later rebuilds only the cells mapGen marks as lakes.
 * FinalizeWorld copies size, seeds and every generated feature from the features controller's
 * sub-controllers onto the World and its tiles, so features must be generated first. DeleteWorld
 * destroys the stored tile objects, and the static Instance is set in Start.
 */
using UnityEngine;

public class WorldController : MonoBehaviour
{
    // Singleton
    private static WorldController instance;

    /// <summary>
    /// Set from Start, so code running earlier, including other components' Awake, reads null; only
    /// this class or a subclass can assign it.
    /// </summary>
    public static WorldController Instance
    {
        get
        {
            return instance;
        }
        protected set
        {
            instance = value;
        }
    }

    /// <summary>
    /// Stays null until GenerateWorld runs, and that null is GenerateWorld's only guard against
    /// building a second time.
    /// </summary>
    private World world;

    public World World
    {
        get
        {
            return world;
        }
        protected set
        {
            world = value;
        }
    }

    /// <summary>
    /// Source of the generated world, its dimensions, name and every seed; it must be assigned
    /// before GenerateWorld, UpdateLakes or FinalizeWorld is called.
    /// </summary>
    public WorldMapGenerator mapGen;
    /// <summary>
    /// Gives FinalizeWorld access to the magic, water, geologic, flora, faction and construction
    /// controllers whose results it copies into the World.
    /// </summary>
    public WorldMapFeaturesController wmfController;
    /// <summary>
    /// One object per cell, indexed [x, y]; allocated by ClearOldData at mapGen's size and kept so
    /// UpdateLakes and DeleteWorld can replace or destroy individual tiles.
    /// </summary>
    private GameObject[,] worldTileGameObjects;

    // Start is called before the first frame update
    void Start()
    {
       
        // A second controller logs an error and leaves the first one registered; it returns
        // without disabling itself and never becomes Instance.
        if (Instance != null)
        {
            Debug.LogError("ERROR: There is already an instance of WorldController!");
            return;
        }
        Instance = this;
    }

    /// <summary>
    /// Tiles sit at integer x, y positions, so rounding maps a point to its nearest cell and
    /// ignores z: (2.4, 3.6, 5) gives tile (2, 4), and a halfway 2.5 rounds to the even 2.
    /// </summary>
    public WorldTile GetTileAtWorldCoord(Vector3 coord)
    {
        int x = Mathf.RoundToInt(coord.x);
        int y = Mathf.RoundToInt(coord.y);

        return World.GetTileAt(x, y);
    }

    /// <summary>
    /// Only the first call builds anything, because the body runs solely while World is null and
    /// World is assigned straight away.
    /// </summary>
    public void GenerateWorld()
    {
        if(World == null)
        {
            World = mapGen.world;

            // Must come after World is assigned and before the loop: on the first call it
            // allocates the grid at mapGen.mapWidth by mapGen.mapHeight, while the loop fills it
            // up to World.Width and World.Height, so those sizes have to agree.
            ClearOldData();

            // Seeding from worldSeed repeats the same rotations for the same seed; cells draw
            // numbers in x-major order, so changing the map size shifts every later cell's angle.
            System.Random rand = new System.Random(mapGen.worldSeed);
            for (int x = 0; x < World.Width; x++)
            {
                for (int y = 0; y < World.Height; y++)
                {
                    GameObject worldTile = new GameObject();
                    // Names encode the cell, so cell x = 3, y = 7 becomes WorldTile_3_7.
                    worldTile.name = "WorldTile_" + x + "_" + y;
                    worldTile.tag = "WorldTile";
                    worldTile.transform.position = new Vector3(x, y, 0f);
                    // Passing true keeps the tile at world position (x, y, 0) whatever this
                    // controller's transform is at parenting time; moving the controller afterward
                    // moves every tile with it.
                    worldTile.transform.SetParent(this.transform, true);


                    SpriteRenderer tileRenderer = worldTile.AddComponent<SpriteRenderer>();
                    // Resources.Load returns null when no sprite exists at the path, which leaves
                    // the renderer with no sprite rather than stopping generation.
                    tileRenderer.sprite = Resources.Load<Sprite>(World.WorldMap[x, y].BiomeSpritePath);
                    // Distance-based sorting between sprites then measures from each sprite's
                    // pivot rather than its center.
                    tileRenderer.spriteSortPoint = SpriteSortPoint.Pivot;
                    // Every biome starts on the BiomeTiles layer; only the Lake case below moves
                    // its tile to WaterFeatures.
                    tileRenderer.sortingLayerID = SortingLayer.NameToID("BiomeTiles");

                    // Within a layer a higher sortingOrder draws on top, so the ladder runs from
                    // ShallowSea at 0 through ocean, ice, shores, wetlands, grass and dry lands,
                    // forests, Taiga, Tundra and Summit to Glacier at 18. Only Summit, Savannah,
                    // Desert, AridBadlands, Lake, Tundra, ShallowSea and OpenOcean take BiomeColor
                    // as a tint; the others keep the renderer's default white, and a biome with no
                    // case keeps order 0.
                    switch (World.WorldMap[x, y].BiomeClass)
                    {
                        case WorldTile.TileBiome.Summit:
                            tileRenderer.sortingOrder = 17;
                            // BiomeColor supplies red, green, blue and alpha at indexes 0 to 3,
                            // the argument order of Color's constructor.
                            tileRenderer.color = new Color(World.WorldMap[x, y].BiomeColor[0], World.WorldMap[x, y].BiomeColor[1], World.WorldMap[x, y].BiomeColor[2], World.WorldMap[x, y].BiomeColor[3]);
                            break;

                        case WorldTile.TileBiome.Glacier:
                            tileRenderer.sortingOrder = 18;
                            break;

                        case WorldTile.TileBiome.TropicalRainforest:
                            tileRenderer.sortingOrder = 13;
                            break;

                        case WorldTile.TileBiome.Swamp:
                            tileRenderer.sortingOrder = 7;
                            break;

                        case WorldTile.TileBiome.Savannah:
                            tileRenderer.sortingOrder = 9;
                            tileRenderer.color = new Color(World.WorldMap[x, y].BiomeColor[0], World.WorldMap[x, y].BiomeColor[1], World.WorldMap[x, y].BiomeColor[2], World.WorldMap[x, y].BiomeColor[3]);
                            break;

                        case WorldTile.TileBiome.Desert:
                            tileRenderer.sortingOrder = 11;
                            tileRenderer.color = new Color(World.WorldMap[x, y].BiomeColor[0], World.WorldMap[x, y].BiomeColor[1], World.WorldMap[x, y].BiomeColor[2], World.WorldMap[x, y].BiomeColor[3]);
                            break;

                        case WorldTile.TileBiome.SeasonalForest:
                            tileRenderer.sortingOrder = 14;      
                            break;

                        case WorldTile.TileBiome.AridBadlands:                                                  
                            tileRenderer.sortingOrder = 10;
                            tileRenderer.color = new Color(World.WorldMap[x, y].BiomeColor[0], World.WorldMap[x, y].BiomeColor[1], World.WorldMap[x, y].BiomeColor[2], World.WorldMap[x, y].BiomeColor[3]);
                            break;

                        case WorldTile.TileBiome.Lake:
                            // On the WaterFeatures layer, this order of 1 ranks the lake only
                            // against other sprites on that layer, not against the biome ladder.
                            tileRenderer.sortingLayerID = SortingLayer.NameToID("WaterFeatures");
                            tileRenderer.color = new Color(World.WorldMap[x, y].BiomeColor[0], World.WorldMap[x, y].BiomeColor[1], World.WorldMap[x, y].BiomeColor[2], World.WorldMap[x, y].BiomeColor[3]);
                            tileRenderer.sortingOrder = 1;
                            break;

                        case WorldTile.TileBiome.TemperateRainforest:                     
                            tileRenderer.sortingOrder = 12;
                            break;

                        case WorldTile.TileBiome.Marsh:
                            tileRenderer.sortingOrder = 6;                         
                            break;

                        case WorldTile.TileBiome.Grasslands:
                            tileRenderer.sortingOrder = 8;                           
                            break;

                        case WorldTile.TileBiome.Taiga:
                            tileRenderer.sortingOrder = 15;    
                            break;

                        case WorldTile.TileBiome.Bog:
                            tileRenderer.sortingOrder = 5;                      
                            break;

                        case WorldTile.TileBiome.Tundra:
                            tileRenderer.sortingOrder = 16;
                            tileRenderer.color = new Color(World.WorldMap[x, y].BiomeColor[0], World.WorldMap[x, y].BiomeColor[1], World.WorldMap[x, y].BiomeColor[2], World.WorldMap[x, y].BiomeColor[3]);
                            break;

                        case WorldTile.TileBiome.TropicalBeach:                   
                            tileRenderer.sortingOrder = 4;
                            break;

                        case WorldTile.TileBiome.RockyShore:
                            tileRenderer.sortingOrder = 3;                            
                            break;

                        case WorldTile.TileBiome.ShallowSea: 
                            tileRenderer.sortingOrder = 0;                         
                            tileRenderer.color = new Color(World.WorldMap[x, y].BiomeColor[0], World.WorldMap[x, y].BiomeColor[1], World.WorldMap[x, y].BiomeColor[2], World.WorldMap[x, y].BiomeColor[3]);
                            break;

                        case WorldTile.TileBiome.OpenOcean:
                            tileRenderer.sortingOrder = 1;
                            tileRenderer.color = new Color(World.WorldMap[x, y].BiomeColor[0], World.WorldMap[x, y].BiomeColor[1], World.WorldMap[x, y].BiomeColor[2], World.WorldMap[x, y].BiomeColor[3]);
                            break;

                        case WorldTile.TileBiome.IceSheet:
                            tileRenderer.sortingOrder = 2;
                            break;

                    }

                    // Next with these bounds yields -360 through 359 whole degrees, turned about
                    // the z axis; for example -90 and 270 give the same facing.
                    int degreeToRotate = rand.Next(-360, 360);
                    worldTile.transform.RotateAround(new Vector3(0.0f, 0.0f, 1.0f), degreeToRotate);

                    // Kept so UpdateLakes can replace, and DeleteWorld or a later ClearOldData can
                    // destroy, this exact object.
                    worldTileGameObjects[x, y] = worldTile;
                }
            }
        }       
        
    }

    /// <summary>
    /// Re-copies lake data from mapGen.world for each cell mapGen marks as Lake and swaps that
    /// cell's object for a newly built lake sprite; cells not marked Lake keep their data and
    /// objects. GenerateWorld must have run so World and the object grid exist.
    /// </summary>
    public void UpdateLakes()
    {
        // One generator serves every rebuilt lake tile, so each gets its own angle.
        System.Random rand = new System.Random(mapGen.worldSeed);
        // Reseeding with worldSeed on each call gives the k-th lake cell in x-major order the k-th
        // draw, so repeated calls repeat the same angles, which need not match the angle
        // GenerateWorld gave that cell.
        for(int x = 0; x < World.Width; x++)
        {
            for(int y = 0; y < World.Height; y++)
            {
                if(mapGen.world.WorldMap[x, y].BiomeClass == WorldTile.TileBiome.Lake)
                {
                    // BiomeClass, both colors and the sprite path are copied field by field; other
                    // data on the World tile, such as its feature lists, stays as it was.
                    World.WorldMap[x, y].BiomeClass = WorldTile.TileBiome.Lake;
                    World.WorldMap[x, y].BiomeColor = mapGen.world.WorldMap[x, y].BiomeColor;
                    World.WorldMap[x, y].FeatureColor = mapGen.world.WorldMap[x, y].FeatureColor;
                    World.WorldMap[x, y].BiomeSpritePath = mapGen.world.WorldMap[x, y].BiomeSpritePath;

                    // DestroyImmediate removes the old object at once, so it never coexists with
                    // its same-named replacement.
                    DestroyImmediate(worldTileGameObjects[x, y]);

                    GameObject worldTile = new GameObject();
                    worldTile.name = "WorldTile_" + x + "_" + y;
                    worldTile.tag = "WorldTile";
                    worldTile.transform.position = new Vector3(x, y, 0f);
                    worldTile.transform.SetParent(this.transform, true);


                    SpriteRenderer tileRenderer = worldTile.AddComponent<SpriteRenderer>();
                    tileRenderer.sprite = Resources.Load<Sprite>(World.WorldMap[x, y].BiomeSpritePath);
                    tileRenderer.spriteSortPoint = SpriteSortPoint.Pivot;
                    // Uses the same layer, tint and order 1 that GenerateWorld gives Lake cells,
                    // so a rebuilt lake layers exactly like an original one.
                    tileRenderer.sortingLayerID = SortingLayer.NameToID("WaterFeatures");
                    tileRenderer.color = new Color(World.WorldMap[x, y].BiomeColor[0], World.WorldMap[x, y].BiomeColor[1], World.WorldMap[x, y].BiomeColor[2], World.WorldMap[x, y].BiomeColor[3]);
                    tileRenderer.sortingOrder = 1;
                   

                    int degreeToRotate = rand.Next(-360, 360);
                    worldTile.transform.RotateAround(new Vector3(0.0f, 0.0f, 1.0f), degreeToRotate);

                    worldTileGameObjects[x, y] = worldTile;
                }
            }
        }
    }

    /// <summary>
    /// Copies identity, size and seeds from mapGen, then attaches every generated feature to its
    /// tile and hands the feature collections to World. GenerateWorld and the features controller's
    /// GenerateFeatures must both have run first.
    /// </summary>
    public void FinalizeWorld()
    {
        // Save all generation seeds to world data
        World.WorldName = mapGen.worldName;
        // Width and Height are overwritten before the loop, so the loop runs over mapGen's size
        // and every feature array read below must be at least that large.
        World.Width = mapGen.mapWidth;
        World.Height = mapGen.mapHeight;
        World.WorldSeed = mapGen.worldSeed;
        World.ElevationSeed = mapGen.elevationSeed;
        World.VolcanicSeed = mapGen.volcanicSeed;
        World.TempSeed = mapGen.tempSeed;
        World.PrecipSeed = mapGen.precipSeed;
        World.MagicSeed = mapGen.magicSeed;
        World.RiverSeed = mapGen.riverSeed;
        World.GeologicSeed = mapGen.geologicSeed;
        World.FloraSeed = mapGen.floraSeed;
        World.FactionSeed = mapGen.factionSeed;
        World.ConstructionSeed = mapGen.constructionSeed;
 

        // Add features lists to data
        for(int x = 0; x < World.Width; x++)
        {
            for(int y = 0; y < World.Height; y++)
            {
                // Magic features are assigned, replacing what the tile held, while water,
                // geologic, flora and construction entries are appended; a second FinalizeWorld
                // call therefore adds those again but leaves magic unchanged.
                if(wmfController.meController.EnergyArray[x, y] != null)
                {
                    World.WorldMap[x, y].MagicFeatures = wmfController.meController.EnergyArray[x, y];
                }
                if (wmfController.wfController.RiverTiles[x, y] != null)
                {
                    // Each tile's WaterFeatures, GeologicFeatures, Flora and Constructions lists
                    // must already exist, since entries are added to them without creating them.
                    World.WorldMap[x, y].WaterFeatures.Add(wmfController.wfController.RiverTiles[x, y]);
                }
                if (wmfController.wfController.WaterfallTiles[x, y] != null)
                {
                    World.WorldMap[x, y].WaterFeatures.Add(wmfController.wfController.WaterfallTiles[x, y]);
                }
                if (wmfController.wfController.LakeTiles[x, y] != null)
                {
                    World.WorldMap[x, y].WaterFeatures.Add(wmfController.wfController.LakeTiles[x, y]);
                }
                // Each geologic array holds at most one tile per cell, so a cell gains one entry
                // for each array that is non-null there, in this fixed order.
                if (wmfController.gfController.AlpineGlacierTiles[x, y] != null)
                {
                    World.WorldMap[x, y].GeologicFeatures.Add(wmfController.gfController.AlpineGlacierTiles[x, y]);
                }
                if (wmfController.gfController.BayTiles[x, y] != null)
                {
                    World.WorldMap[x, y].GeologicFeatures.Add(wmfController.gfController.BayTiles[x, y]);
                }
                if (wmfController.gfController.CanyonTiles[x, y] != null)
                {
                    World.WorldMap[x, y].GeologicFeatures.Add(wmfController.gfController.CanyonTiles[x, y]);
                }
                if (wmfController.gfController.CapeTiles[x, y] != null)
                {
                    World.WorldMap[x, y].GeologicFeatures.Add(wmfController.gfController.CapeTiles[x, y]);
                }
                if (wmfController.gfController.CaveEntranceTiles[x, y] != null)
                {
                    World.WorldMap[x, y].GeologicFeatures.Add(wmfController.gfController.CaveEntranceTiles[x, y]);
                }
                if (wmfController.gfController.CliffTiles[x, y] != null)
                {
                    World.WorldMap[x, y].GeologicFeatures.Add(wmfController.gfController.CliffTiles[x, y]);
                }
                if (wmfController.gfController.DuneTiles[x, y] != null)
                {
                    World.WorldMap[x, y].GeologicFeatures.Add(wmfController.gfController.DuneTiles[x, y]);
                }
                if (wmfController.gfController.EstuaryTiles[x, y] != null)
                {
                    World.WorldMap[x, y].GeologicFeatures.Add(wmfController.gfController.EstuaryTiles[x, y]);
                }
                if (wmfController.gfController.FaultTiles[x, y] != null)
                {
                    World.WorldMap[x, y].GeologicFeatures.Add(wmfController.gfController.FaultTiles[x, y]);
                }
                if (wmfController.gfController.FjordTiles[x, y] != null)
                {
                    World.WorldMap[x, y].GeologicFeatures.Add(wmfController.gfController.FjordTiles[x, y]);
                }
                if (wmfController.gfController.FloodPlainTiles[x, y] != null)
                {
                    World.WorldMap[x, y].GeologicFeatures.Add(wmfController.gfController.FloodPlainTiles[x, y]);
                }
                if (wmfController.gfController.GeyserTiles[x, y] != null)
                {
                    World.WorldMap[x, y].GeologicFeatures.Add(wmfController.gfController.GeyserTiles[x, y]);
                }
                if (wmfController.gfController.HillTiles[x, y] != null)
                {
                    World.WorldMap[x, y].GeologicFeatures.Add(wmfController.gfController.HillTiles[x, y]);
                }
                if (wmfController.gfController.HotspringTiles[x, y] != null)
                {
                    World.WorldMap[x, y].GeologicFeatures.Add(wmfController.gfController.HotspringTiles[x, y]);
                }
                if (wmfController.gfController.MesaTiles[x, y] != null)
                {
                    World.WorldMap[x, y].GeologicFeatures.Add(wmfController.gfController.MesaTiles[x, y]);
                }
                if (wmfController.gfController.MountainTiles[x, y] != null)
                {
                    World.WorldMap[x, y].GeologicFeatures.Add(wmfController.gfController.MountainTiles[x, y]);
                }
                if (wmfController.gfController.PlainTiles[x, y] != null)
                {
                    World.WorldMap[x, y].GeologicFeatures.Add(wmfController.gfController.PlainTiles[x, y]);
                }
                if (wmfController.gfController.PlateauTiles[x, y] != null)
                {
                    World.WorldMap[x, y].GeologicFeatures.Add(wmfController.gfController.PlateauTiles[x, y]);
                }
                if (wmfController.gfController.RavineTiles[x, y] != null)
                {
                    World.WorldMap[x, y].GeologicFeatures.Add(wmfController.gfController.RavineTiles[x, y]);
                }
                if (wmfController.gfController.RiverDeltaTiles[x, y] != null)
                {
                    World.WorldMap[x, y].GeologicFeatures.Add(wmfController.gfController.RiverDeltaTiles[x, y]);
                }
                if (wmfController.gfController.SinkholeTiles[x, y] != null)
                {
                    World.WorldMap[x, y].GeologicFeatures.Add(wmfController.gfController.SinkholeTiles[x, y]);
                }
                if (wmfController.gfController.StraightTiles[x, y] != null)
                {
                    World.WorldMap[x, y].GeologicFeatures.Add(wmfController.gfController.StraightTiles[x, y]);
                }
                if (wmfController.gfController.SummitTiles[x, y] != null)
                {
                    World.WorldMap[x, y].GeologicFeatures.Add(wmfController.gfController.SummitTiles[x, y]);
                }
                if (wmfController.gfController.ValleyTiles[x, y] != null)
                {
                    World.WorldMap[x, y].GeologicFeatures.Add(wmfController.gfController.ValleyTiles[x, y]);
                }
                if (wmfController.gfController.ValeTiles[x, y] != null)
                {
                    World.WorldMap[x, y].GeologicFeatures.Add(wmfController.gfController.ValeTiles[x, y]);
                }
                if (wmfController.gfController.VolcanoTiles[x, y] != null)
                {
                    World.WorldMap[x, y].GeologicFeatures.Add(wmfController.gfController.VolcanoTiles[x, y]);
                }
                if (wmfController.vfController.BorealForestTiles[x, y] != null)
                {
                    World.WorldMap[x, y].Flora.Add(wmfController.vfController.BorealForestTiles[x, y]);
                }
                if (wmfController.vfController.SeasonalForestTiles[x, y] != null)
                {
                    World.WorldMap[x, y].Flora.Add(wmfController.vfController.SeasonalForestTiles[x, y]);
                }
                if (wmfController.vfController.TemperateRainforestTiles[x, y] != null)
                {
                    World.WorldMap[x, y].Flora.Add(wmfController.vfController.TemperateRainforestTiles[x, y]);
                }
                if (wmfController.vfController.TropicalRainforestTiles[x, y] != null)
                {
                    World.WorldMap[x, y].Flora.Add(wmfController.vfController.TropicalRainforestTiles[x, y]);
                }
                // Later matches overwrite earlier ones: within a faction the capital beats cities,
                // cities beat villages, villages beat outposts, and across factions the later one
                // in the list wins. Settlements left at -1 never match a cell.
                foreach(Faction faction in wmfController.fController.Factions)
                {
                    foreach(Settlement outpost in faction.FactionOutposts)
                    {
                        if(outpost.XCoord == x && outpost.YCoord == y)
                        {
                            World.WorldMap[x, y].Faction = faction;
                            World.WorldMap[x, y].Settlement = outpost;
                        }
                    }
                    foreach(Settlement village in faction.FactionVillages)
                    {
                        if(village.XCoord == x && village.YCoord == y)
                        {
                            World.WorldMap[x, y].Faction = faction;
                            World.WorldMap[x, y].Settlement = village;
                        }
                    }
                    foreach(Settlement city in faction.FactionCities)
                    {
                        if(city.XCoord == x && city.YCoord == y)
                        {
                            World.WorldMap[x, y].Faction = faction;
                            World.WorldMap[x, y].Settlement = city;
                        }
                    }

                    // FactionCapital must be set for every faction, because its coordinates are
                    // read here unconditionally.
                    if(faction.FactionCapital.XCoord == x && faction.FactionCapital.YCoord == y)
                    {
                        World.WorldMap[x, y].Faction = faction;
                        World.WorldMap[x, y].Settlement = faction.FactionCapital;
                    }
                }
                // Every construction list is scanned in full for every cell, so cost grows as
                // cells times constructions: a 200 by 100 map with 50 roads makes 1,000,000 road
                // comparisons. Several constructions on one cell are all added.
                foreach(ConstructionTile road in wmfController.mmController.Roads)
                {
                    if(road.CoordX == x && road.CoordY == y)
                    {
                        World.WorldMap[x, y].Constructions.Add(road);
                    }
                }
                foreach (ConstructionTile monolith in wmfController.mmController.Monoliths)
                {
                    if (monolith.CoordX == x && monolith.CoordY == y)
                    {
                        World.WorldMap[x, y].Constructions.Add(monolith);
                    }
                }
                foreach (ConstructionTile obelisk in wmfController.mmController.Obelisks)
                {
                    if (obelisk.CoordX == x && obelisk.CoordY == y)
                    {
                        World.WorldMap[x, y].Constructions.Add(obelisk);
                    }
                }
                foreach (ConstructionTile temple in wmfController.mmController.Temples)
                {
                    if (temple.CoordX == x && temple.CoordY == y)
                    {
                        World.WorldMap[x, y].Constructions.Add(temple);
                    }
                }
                foreach (ConstructionTile tower in wmfController.mmController.Towers)
                {
                    if (tower.CoordX == x && tower.CoordY == y)
                    {
                        World.WorldMap[x, y].Constructions.Add(tower);
                    }
                }
            }
        }

        // These assign the controllers' collections to World after the per-tile pass, so World's
        // lists and its tiles refer to the same settlement and construction objects.
        World.Factions = wmfController.fController.Factions;
        
        World.Rivers = wmfController.wfController.Rivers;
        World.Lakes = wmfController.wfController.Lakes;

        World.Glaciers = wmfController.gfController.Glaciers;
        World.Canyons = wmfController.gfController.Canyons;
        World.CaveSystems = wmfController.gfController.CaveSystems;
        World.Cliffs = wmfController.gfController.Cliffs;
        World.FaultLines = wmfController.gfController.FaultLines;
        World.Hills = wmfController.gfController.Hills;
        World.MountainRanges = wmfController.gfController.MountainRanges;
        World.Plains = wmfController.gfController.Plains;
        World.Vales = wmfController.gfController.Vales;
        World.Valleys = wmfController.gfController.Valleys;
        World.Dunes = wmfController.gfController.Dunes;

        World.BorealForests = wmfController.vfController.BorealForests;
        World.SeasonalForests = wmfController.vfController.SeasonalForests;
        World.TemperateRainforests = wmfController.vfController.TemperateRainforests;
        World.TropicalRainforests = wmfController.vfController.TropicalRainforests;

        World.Roads = wmfController.mmController.Roads;
        World.Monoliths = wmfController.mmController.Monoliths;
        World.Obelisks = wmfController.mmController.Obelisks;
        World.Temples = wmfController.mmController.Temples;
        World.Towers = wmfController.mmController.Towers;
    }

    /// <summary>
    /// Destroy is deferred to the end of the frame, so the objects still exist for the rest of it;
    /// afterwards the grid holds references Unity reports as null. World and the grid array are
    /// kept, so GenerateWorld's null check still skips any rebuild.
    /// </summary>
    public void DeleteWorld()
    {
        // Bounds come from World, which must be non-null and no larger than the grid ClearOldData
        // allocated.
        for (int x = 0; x < World.Width; x++)
        {
            for (int y = 0; y < World.Height; y++)
            {
                Destroy(worldTileGameObjects[x, y]);
            }
        }
    }

    /// <summary>
    /// On the first call allocates the grid at mapGen's size; on later calls destroys every stored
    /// object immediately but keeps the existing array, so its size stays what the first call
    /// chose.
    /// </summary>
    private void ClearOldData()
    {
        if (worldTileGameObjects != null)
        {
            // foreach over a two-dimensional array visits every element across both dimensions,
            // including cells never filled.
            foreach (var tile in worldTileGameObjects)
                DestroyImmediate(tile);
        }
        else
        {
            worldTileGameObjects = new GameObject[mapGen.mapWidth, mapGen.mapHeight];
        }
    }
}
