/*
 * Builds forest flora features over the world map in two stages: for each of four forest biomes it
 * creates one tile per matching map cell, then it groups touching tiles of each biome into named
 * forest formations. LoadData must run before GenerateFloraFeatures, because every pass reads the
 * world's size and map through the world field that LoadData sets. A tile's depth depends on
 * whether any of the geologic controller's seven feature grids has an entry at the same cell, and
 * that depth together with the tile's type picks a sprite from the controller's class table. The
 * tile grids, class table, random source and formation lists all live on vfController, which this
 * component fills in and never clears.
 */
using System.Collections.Generic;
using UnityEngine;

public class FloraFeatureGenerator : MonoBehaviour
{
    /// <summary>
    /// Source of the map generator (and through it the world), the four per-biome tile grids, the
    /// sprite class table, the random source and the four formation lists. All output of this
    /// component is written into it.
    /// </summary>
    public FloraFeatureController vfController;
    /// <summary>
    /// Only read here: its seven geologic grids are tested per cell to decide half depth. They are
    /// indexed with the same x and y as the world map, so each must span at least Width by Height.
    /// </summary>
    public GeologicFeatureController gfController;
    /// <summary>
    /// Null until LoadData runs; every generate and define method dereferences it.
    /// </summary>
    World world;
    internal void LoadData()
    {
        // Reads through vfController.mapGen, so both must already be assigned when this is called.
        world = vfController.mapGen.world;
    }

    /// <summary>
    /// Tiles must exist before DefineForestRegions, which only reads the four tile grids. The four
    /// biome passes write separate grids and do not depend on each other, but they all draw from
    /// the same vfController.RNG, so their order decides which random values each tile's sprite
    /// choice receives.
    /// </summary>
    internal void GenerateFloraFeatures()
    {
        GenerateBoreal();

        GenerateSeasonal();

        GenerateTemperate();

        GenerateTropical();

        DefineForestRegions();
    }

    /// <summary>
    /// Scans column by column (x outer, y inner) and builds a BorealForest tile for each Taiga
    /// cell. Cells of BorealForestTiles whose biome is not Taiga are not written here, so they keep
    /// whatever they held before.
    /// </summary>
    private void GenerateBoreal()
    {
        for (int x = 0; x < world.Width; x++)
        {
            for (int y = 0; y < world.Height; y++)
            {
                if (world.WorldMap[x, y].BiomeClass == WorldTile.TileBiome.Taiga)
                {
                    // A new object per cell, so each grid entry is its own tile; the formation
                    // pass tells tiles apart with List.Contains on these objects.
                    FloraFeatureTile borealTile = new FloraFeatureTile();
                    borealTile.Type = FloraFeatureTile.FloraFeatureType.BorealForest;
                    // CoordX and CoordY repeat the grid index; the formation pass reads them back
                    // to find a tile's neighbours, and SelectSprite logs them when no sprite is
                    // found.
                    borealTile.CoordX = x;
                    borealTile.CoordY = y;
                    //If Is Geologically Significant Set To Half Depth
                    if (gfController.GeyserTiles[x, y] != null ||
                        gfController.HillTiles[x, y] != null ||
                        gfController.HotspringTiles[x, y] != null ||
                        gfController.MountainTiles[x, y] != null ||
                        gfController.PlateauTiles[x, y] != null ||
                        gfController.SinkholeTiles[x, y] != null ||
                        gfController.VolcanoTiles[x, y] != null)
                    {
                        // One entry in any of the seven grids is enough; e.g. a Taiga cell with
                        // only a hill entry still gets HalfDepth.
                        borealTile.Depth = FloraFeatureTile.FeatureDepth.HalfDepth;
                    }
                    else
                    {
                        // No entry at this cell in any of the seven grids.
                        borealTile.Depth = FloraFeatureTile.FeatureDepth.FullDepth;
                    }
                    borealTile.Description = "Boreal Forest";
                    // Depth has to be set before this call, because SelectSprite matches classes
                    // on both Type and Depth.
                    borealTile.SpritePath = SelectSprite(borealTile);

                    if (borealTile.Depth == FloraFeatureTile.FeatureDepth.HalfDepth)
                    {
                        // A second, independent draw from the same HalfDepth class, so the back
                        // sprite can equal the front one, especially when the class lists few
                        // paths. FullDepth tiles leave BackSpritePath unset.
                        borealTile.BackSpritePath = SelectSprite(borealTile);
                    }

                    // Replaces any tile already at this cell.
                    vfController.BorealForestTiles[x, y] = borealTile;
                }
            }
        }
    }

    /// <summary>
    /// Same per-cell build as GenerateBoreal, but for SeasonalForest biome cells, written into
    /// SeasonalForestTiles.
    /// </summary>
    private void GenerateSeasonal()
    {
        for (int x = 0; x < world.Width; x++)
        {
            for (int y = 0; y < world.Height; y++)
            {
                if (world.WorldMap[x, y].BiomeClass == WorldTile.TileBiome.SeasonalForest)
                {
                    FloraFeatureTile seasonalTile = new FloraFeatureTile();
                    seasonalTile.Type = FloraFeatureTile.FloraFeatureType.SeasonalForest;
                    seasonalTile.CoordX = x;
                    seasonalTile.CoordY = y;
                    //If Is Geologically Significant Set To Half Depth
                    if (gfController.GeyserTiles[x, y] != null ||
                        gfController.HillTiles[x, y] != null ||
                        gfController.HotspringTiles[x, y] != null ||
                        gfController.MountainTiles[x, y] != null ||
                        gfController.PlateauTiles[x, y] != null ||
                        gfController.SinkholeTiles[x, y] != null ||
                        gfController.VolcanoTiles[x, y] != null)
                    {
                        // Same seven-grid test as the boreal pass: any single geologic entry at
                        // the cell makes the tile HalfDepth.
                        seasonalTile.Depth = FloraFeatureTile.FeatureDepth.HalfDepth;
                    }
                    else
                    {
                        seasonalTile.Depth = FloraFeatureTile.FeatureDepth.FullDepth;
                    }
                    seasonalTile.Description = "Seasonal Forest";
                    // Type and Depth are both set by now, which SelectSprite needs to find the
                    // matching class.
                    seasonalTile.SpritePath = SelectSprite(seasonalTile);

                    if(seasonalTile.Depth == FloraFeatureTile.FeatureDepth.HalfDepth)
                    {
                        // Only HalfDepth tiles get a back sprite, drawn separately from the front
                        // one.
                        seasonalTile.BackSpritePath = SelectSprite(seasonalTile);
                    }

                    // Only seasonal-biome cells are written; other cells of this grid are left
                    // untouched.
                    vfController.SeasonalForestTiles[x, y] = seasonalTile;
                }
            }
        }
    }

    /// <summary>
    /// Same per-cell build again, for TemperateRainforest biome cells, written into
    /// TemperateRainforestTiles.
    /// </summary>
    private void GenerateTemperate()
    {
        for (int x = 0; x < world.Width; x++)
        {
            for (int y = 0; y < world.Height; y++)
            {
                if (world.WorldMap[x, y].BiomeClass == WorldTile.TileBiome.TemperateRainforest)
                {
                    FloraFeatureTile temperateTile = new FloraFeatureTile();
                    temperateTile.Type = FloraFeatureTile.FloraFeatureType.TemperateRainforest;
                    temperateTile.CoordX = x;
                    temperateTile.CoordY = y;
                    //If Is Geologically Significant Set To Half Depth
                    if (gfController.GeyserTiles[x, y] != null ||
                        gfController.HillTiles[x, y] != null ||
                        gfController.HotspringTiles[x, y] != null ||
                        gfController.MountainTiles[x, y] != null ||
                        gfController.PlateauTiles[x, y] != null ||
                        gfController.SinkholeTiles[x, y] != null ||
                        gfController.VolcanoTiles[x, y] != null)
                    {
                        // Any one geologic grid holding an entry at this cell gives half depth, as
                        // in the other biome passes.
                        temperateTile.Depth = FloraFeatureTile.FeatureDepth.HalfDepth;
                    }
                    else
                    {
                        temperateTile.Depth = FloraFeatureTile.FeatureDepth.FullDepth;
                    }
                    
                    temperateTile.Description = "Temperate Rainforest";
                    // Each call consumes one RNG draw, so a HalfDepth tile uses two draws and a
                    // FullDepth tile one.
                    temperateTile.SpritePath = SelectSprite(temperateTile);

                    if (temperateTile.Depth == FloraFeatureTile.FeatureDepth.HalfDepth)
                    {
                        temperateTile.BackSpritePath = SelectSprite(temperateTile);
                    }

                    // Only temperate-biome cells are written here.
                    vfController.TemperateRainforestTiles[x, y] = temperateTile;
                }
            }
        }
    }

    /// <summary>
    /// Last of the four per-cell builds, for TropicalRainforest biome cells, written into
    /// TropicalRainforestTiles.
    /// </summary>
    private void GenerateTropical()
    {
        for (int x = 0; x < world.Width; x++)
        {
            for (int y = 0; y < world.Height; y++)
            {
                if (world.WorldMap[x, y].BiomeClass == WorldTile.TileBiome.TropicalRainforest)
                {
                    FloraFeatureTile tropicalTile = new FloraFeatureTile();
                    tropicalTile.Type = FloraFeatureTile.FloraFeatureType.TropicalRainforest;
                    tropicalTile.CoordX = x;
                    tropicalTile.CoordY = y;
                    //If Is Geologically Significant Set To Half Depth
                    if (gfController.GeyserTiles[x, y] != null ||
                        gfController.HillTiles[x, y] != null ||
                        gfController.HotspringTiles[x, y] != null ||
                        gfController.MountainTiles[x, y] != null ||
                        gfController.PlateauTiles[x, y] != null ||
                        gfController.SinkholeTiles[x, y] != null ||
                        gfController.VolcanoTiles[x, y] != null)
                    {
                        // A cell marked by any of the seven geologic grids gets the half-depth
                        // variant.
                        tropicalTile.Depth = FloraFeatureTile.FeatureDepth.HalfDepth;
                    }
                    else
                    {
                        tropicalTile.Depth = FloraFeatureTile.FeatureDepth.FullDepth;
                    }
                    tropicalTile.Description = "Tropical Rainforest";
                    // Returns null when no class matches, and that null is stored as the path.
                    tropicalTile.SpritePath = SelectSprite(tropicalTile);

                    if (tropicalTile.Depth == FloraFeatureTile.FeatureDepth.HalfDepth)
                    {
                        // Back sprite only for HalfDepth, chosen by a separate draw.
                        tropicalTile.BackSpritePath = SelectSprite(tropicalTile);
                    }

                    // Being the last pass, its draws are the last from the shared RNG before the
                    // formation stage, which draws none.
                    vfController.TropicalRainforestTiles[x, y] = tropicalTile;
                }
            }
        }
    }

    

    /// <summary>
    /// Returns a path from the first class in floraFeatureClasses whose Type and Depth both equal
    /// the tile's; later matching classes are never consulted. E.g. a TropicalRainforest HalfDepth
    /// tile passes over a TropicalRainforest FullDepth class and takes the next class where both
    /// values match. With no matching class the result is null, and the tile's coordinates are
    /// logged.
    /// </summary>
    private string SelectSprite(FloraFeatureTile tile)
    {
        // Remains null if the loop finds no matching class.
        string path = null;
        for (int i = 0; i < vfController.floraFeatureClasses.Length; i++)
        {
            if (tile.Type == vfController.floraFeatureClasses[i].Type &&
                tile.Depth == vfController.floraFeatureClasses[i].Depth)
            {
                // The chosen class's path list; its length bounds the random pick below.
                string[] paths = vfController.floraFeatureClasses[i].SpritePaths;
                int pathCount = paths.Length;
                // Next's upper bound is exclusive, so with paths of length 3 the choice is 0, 1 or
                // 2. An empty SpritePaths array leaves the path null, as when no class matches.
                int choice = vfController.RNG.Next(0, pathCount);
                // Guards the index for an empty list, where paths[choice] would be out of range.
                path = pathCount > 0 ? paths[choice] : null;
                // Stops at the first match even when its path list was empty, so no later class is
                // tried.
                break;
            }
        }
        // Also logged when the picked entry of SpritePaths is itself null.
        if (path == null)
        {
            Debug.Log("No Sprite Was Chosen For VegetationFeatureTile: " + tile.CoordX + ":" + tile.CoordY);
        }

        // Callers store this value directly into SpritePath or BackSpritePath, null included.
        return path;
    }

    

    /// <summary>
    /// Each Define method keeps its own UsedTiles list and formation counter, so a formation never
    /// mixes biomes and numbering starts at 0 for each kind. Only the tile grids are read, so this
    /// must follow the four Generate passes.
    /// </summary>
    private void DefineForestRegions()
    {
        DefineBorealForests();
        DefineSeasonalForests();
        DefineTemperateForests();
        DefineTropicalForests();
    }

    /// <summary>
    /// Groups BorealForestTiles into connected formations by a breadth-first flood fill over all
    /// eight neighbours, seeded from each tile not yet claimed, in column-major scan order. Each
    /// pass of the while loop claims every unclaimed tile in TileChecker and then queues their
    /// unclaimed same-type neighbours, so pass k claims tiles k-1 steps from the seed. A claimed
    /// tile gets BelongsTo set to the formation name and goes into UsedTiles, so no later seed or
    /// pass takes it again.
    /// </summary>
    private void DefineBorealForests()
    {
        // Shared by every seed of this method, so a tile ends up in at most one boreal formation.
        // Contains scans the whole list, so each lookup costs more as more tiles are claimed.
        List<FloraFeatureTile> UsedTiles = new List<FloraFeatureTile>();
        // Advanced only when a formation is added, giving names BorealForest 0, BorealForest 1 and
        // so on.
        int formationCount = 0;
        //Loop Through Tile Array
        for (int x = 0; x < world.Width; x++)
        {
            for (int y = 0; y < world.Height; y++)
            {
                //Check if Tile Is Candidate For Formation
                //If it Is
                if (vfController.BorealForestTiles[x, y] != null
                    && !UsedTiles.Contains(vfController.BorealForestTiles[x, y]))
                {
                    //Create a Formation
                    //Create List For Normal Tiles In Formation
                    List<FloraFeatureTile> tilesInFormation = new List<FloraFeatureTile>();
                    //Create a List For Adjacent Tiles
                    List<FloraFeatureTile> edgeTiles = new List<FloraFeatureTile>();
                    //Add Seed To formation
                    string formationName = "BorealForest " + formationCount;

                    //Create a Tile Checker

                    List<FloraFeatureTile> TileChecker = new List<FloraFeatureTile>();
                    // TileChecker is the queue of tiles to visit. It only grows, so later passes
                    // walk over tiles claimed earlier and skip them with the UsedTiles test.
                    TileChecker.Add(vfController.BorealForestTiles[x, y]);

                    // Set true whenever a pass finds a new neighbour, so the loop ends after the
                    // first pass that finds none, or at the pass cap below.
                    bool check = true;
                    int loopCount = 0;
                    while (check == true)
                    {
                        // Cleared at the start of each pass; only a newly found neighbour sets it
                        // again.
                        check = false;
                        // A List must not change while foreach enumerates it (it throws), which is
                        // why new neighbours go to edgeTiles and join TileChecker only after the
                        // pass.
                        foreach (FloraFeatureTile rt in TileChecker)
                        {
                            // A tile queued earlier may already have been claimed in an earlier
                            // pass; this skips it.
                            if (!UsedTiles.Contains(vfController.BorealForestTiles[rt.CoordX, rt.CoordY]))
                            {
                                // Looks the tile up by its own coordinates; for tiles built by
                                // GenerateBoreal this is rt itself, since CoordX and CoordY match
                                // the index.
                                vfController.BorealForestTiles[rt.CoordX, rt.CoordY].BelongsTo = formationName;
                                tilesInFormation.Add(vfController.BorealForestTiles[rt.CoordX, rt.CoordY]);
                                // Marked used before its neighbours are tested, so it cannot be
                                // queued as its own neighbour's neighbour.
                                UsedTiles.Add(vfController.BorealForestTiles[rt.CoordX, rt.CoordY]);

                                //Check Ajacent Tiles
                                //Continue Until No More Feature Tiles are found
                                if (rt.CoordX + 1 < world.Width
                                    && vfController.BorealForestTiles[rt.CoordX + 1, rt.CoordY] != null
                                    && vfController.BorealForestTiles[rt.CoordX + 1, rt.CoordY].Type == rt.Type
                                    && !UsedTiles.Contains(vfController.BorealForestTiles[rt.CoordX + 1, rt.CoordY]))
                                {
                                    // The bounds test comes first and && stops before the array
                                    // lookup, so the grid is never indexed outside 0..Width-1 or
                                    // 0..Height-1. Tiles from GenerateBoreal all carry
                                    // BorealForest, so the Type test holds for each of them.
                                    edgeTiles.Add(vfController.BorealForestTiles[rt.CoordX + 1, rt.CoordY]);
                                    check = true;
                                }
                                if (rt.CoordX - 1 >= 0
                                    && vfController.BorealForestTiles[rt.CoordX - 1, rt.CoordY] != null
                                    && vfController.BorealForestTiles[rt.CoordX - 1, rt.CoordY].Type == rt.Type
                                    && !UsedTiles.Contains(vfController.BorealForestTiles[rt.CoordX - 1, rt.CoordY]))
                                {
                                    // Left neighbour, bounded below by 0.
                                    edgeTiles.Add(vfController.BorealForestTiles[rt.CoordX - 1, rt.CoordY]);
                                    check = true;
                                }
                                if (rt.CoordY + 1 < world.Height
                                    && vfController.BorealForestTiles[rt.CoordX, rt.CoordY + 1] != null
                                    && vfController.BorealForestTiles[rt.CoordX, rt.CoordY + 1].Type == rt.Type
                                    && !UsedTiles.Contains(vfController.BorealForestTiles[rt.CoordX, rt.CoordY + 1]))
                                {
                                    // Neighbour at y+1, bounded by Height.
                                    edgeTiles.Add(vfController.BorealForestTiles[rt.CoordX, rt.CoordY + 1]);
                                    check = true;
                                }
                                if (rt.CoordY - 1 >= 0
                                    && vfController.BorealForestTiles[rt.CoordX, rt.CoordY - 1] != null
                                    && vfController.BorealForestTiles[rt.CoordX, rt.CoordY - 1].Type == rt.Type
                                    && !UsedTiles.Contains(vfController.BorealForestTiles[rt.CoordX, rt.CoordY - 1]))
                                {
                                    // Neighbour at y-1; after this the four diagonals follow.
                                    edgeTiles.Add(vfController.BorealForestTiles[rt.CoordX, rt.CoordY - 1]);
                                    check = true;
                                }
                                if (rt.CoordX + 1 < world.Width
                                    && rt.CoordY + 1 < world.Height
                                    && vfController.BorealForestTiles[rt.CoordX + 1, rt.CoordY + 1] != null
                                    && vfController.BorealForestTiles[rt.CoordX + 1, rt.CoordY + 1].Type == rt.Type
                                    && !UsedTiles.Contains(vfController.BorealForestTiles[rt.CoordX + 1, rt.CoordY + 1]))
                                {
                                    // Diagonals make adjacency eight-way: tiles touching only at a
                                    // corner, e.g. (3,3) and (4,4), join the same formation.
                                    edgeTiles.Add(vfController.BorealForestTiles[rt.CoordX + 1, rt.CoordY + 1]);
                                    check = true;
                                }
                                if (rt.CoordX - 1 >= 0
                                    && rt.CoordY - 1 >= 0
                                    && vfController.BorealForestTiles[rt.CoordX - 1, rt.CoordY - 1] != null
                                    && vfController.BorealForestTiles[rt.CoordX - 1, rt.CoordY - 1].Type == rt.Type
                                    && !UsedTiles.Contains(vfController.BorealForestTiles[rt.CoordX - 1, rt.CoordY - 1]))
                                {
                                    // Diagonal toward lower x and lower y, needing both
                                    // coordinates to be at least 1.
                                    edgeTiles.Add(vfController.BorealForestTiles[rt.CoordX - 1, rt.CoordY - 1]);
                                    check = true;
                                }
                                if (rt.CoordX + 1 < world.Width
                                    && rt.CoordY - 1 >= 0
                                    && vfController.BorealForestTiles[rt.CoordX + 1, rt.CoordY - 1] != null
                                    && vfController.BorealForestTiles[rt.CoordX + 1, rt.CoordY - 1].Type == rt.Type
                                    && !UsedTiles.Contains(vfController.BorealForestTiles[rt.CoordX + 1, rt.CoordY - 1]))
                                {
                                    // Diagonal with x+1 and y-1; each axis is checked against its
                                    // own bound.
                                    edgeTiles.Add(vfController.BorealForestTiles[rt.CoordX + 1, rt.CoordY - 1]);
                                    check = true;
                                }
                                if (rt.CoordX - 1 >= 0
                                    && rt.CoordY + 1 < world.Height
                                    && vfController.BorealForestTiles[rt.CoordX - 1, rt.CoordY + 1] != null
                                    && vfController.BorealForestTiles[rt.CoordX - 1, rt.CoordY + 1].Type == rt.Type
                                    && !UsedTiles.Contains(vfController.BorealForestTiles[rt.CoordX - 1, rt.CoordY + 1]))
                                {
                                    // Last diagonal, x-1 and y+1. A neighbour may be found by two
                                    // claimed tiles in the same pass and so appear twice in
                                    // edgeTiles.
                                    edgeTiles.Add(vfController.BorealForestTiles[rt.CoordX - 1, rt.CoordY + 1]);
                                    check = true;
                                }
                            }
                        }
                        // edgeTiles is never cleared, so it holds every neighbour found so far;
                        // the Contains test keeps each tile once in TileChecker, including repeats
                        // found in the same pass.
                        foreach (FloraFeatureTile rt in edgeTiles)
                        {
                            if (!TileChecker.Contains(rt))
                            {
                                TileChecker.Add(rt);
                            }
                        }
                        loopCount++;
                        // The cap ends the loop after the 26th pass, which claims tiles 25 steps
                        // from the seed and queues their neighbours without claiming them. Those
                        // stay out of UsedTiles, so the outer scan later seeds a new formation
                        // from them. E.g. a straight run of 60 boreal tiles along y = 0 from x = 0
                        // becomes BorealForest 0 for x 0..25, BorealForest 1 for x 26..51 and
                        // BorealForest 2 for x 52..59.
                        if (loopCount > 25)
                        {
                            check = false;
                            Debug.Log("Max Loops Hit While Defining " + formationName);
                        }

                    }

                    // The seed is unclaimed when picked, so the first pass claims it whenever its
                    // coordinates index itself, as for every tile built by GenerateBoreal.
                    if (tilesInFormation.Count > 0)
                    {
                        // The formation takes the list of claimed tiles; their BelongsTo already
                        // holds the same name.
                        BorealForest formation = new BorealForest(tilesInFormation, formationName);
                        // BorealForests is only appended to here, so each run of this method adds
                        // its formations to whatever the list already holds.
                        vfController.BorealForests.Add(formation);
                        Debug.Log("Boreal Forest Added To VFController: " + formationName);
                        // Only advanced on success, so a formation that gets no tiles does not use
                        // up a number.
                        formationCount++;
                    }
                    else
                    {
                        Debug.LogError("No feature tiles were actually added for " + formationName);
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// Same flood fill as DefineBorealForests, run over SeasonalForestTiles with its own UsedTiles
    /// and counter and naming formations SeasonalForest 0, 1 and so on. The 25-pass cap splits long
    /// seasonal formations in the same way.
    /// </summary>
    private void DefineSeasonalForests()
    {
        // Claimed seasonal tiles for every seed of this method; boreal claims are not visible
        // here.
        List<FloraFeatureTile> UsedTiles = new List<FloraFeatureTile>();
        int formationCount = 0;
        //Loop Through Tile Array
        for (int x = 0; x < world.Width; x++)
        {
            for (int y = 0; y < world.Height; y++)
            {
                //Check if Tile Is Candidate For Formation
                //If it Is
                if (vfController.SeasonalForestTiles[x, y] != null
                    && !UsedTiles.Contains(vfController.SeasonalForestTiles[x, y]))
                {
                    //Create a Formation
                    //Create List For Normal Tiles In Formation
                    List<FloraFeatureTile> tilesInFormation = new List<FloraFeatureTile>();
                    //Create a List For Adjacent Tiles
                    List<FloraFeatureTile> edgeTiles = new List<FloraFeatureTile>();
                    //Add Seed To formation
                    string formationName = "SeasonalForest " + formationCount;

                    //Create a Tile Checker

                    List<FloraFeatureTile> TileChecker = new List<FloraFeatureTile>();
                    // The seed starts the visit queue; the queue only grows and already claimed
                    // entries are skipped.
                    TileChecker.Add(vfController.SeasonalForestTiles[x, y]);

                    bool check = true;
                    int loopCount = 0;
                    // Ends on a pass that queues no new neighbour, or at the pass cap.
                    while (check == true)
                    {
                        check = false;
                        // New neighbours are collected in edgeTiles because TileChecker must not
                        // change during this foreach.
                        foreach (FloraFeatureTile rt in TileChecker)
                        {
                            if (!UsedTiles.Contains(vfController.SeasonalForestTiles[rt.CoordX, rt.CoordY]))
                            {
                                // Claiming a tile means naming its formation, listing it in the
                                // formation and recording it as used, all in this order before its
                                // neighbours are checked.
                                vfController.SeasonalForestTiles[rt.CoordX, rt.CoordY].BelongsTo = formationName;
                                tilesInFormation.Add(vfController.SeasonalForestTiles[rt.CoordX, rt.CoordY]);
                                UsedTiles.Add(vfController.SeasonalForestTiles[rt.CoordX, rt.CoordY]);

                                //Check Ajacent Tiles
                                //Continue Until No More Feature Tiles are found
                                if (rt.CoordX + 1 < world.Width
                                    && vfController.SeasonalForestTiles[rt.CoordX + 1, rt.CoordY] != null
                                    && vfController.SeasonalForestTiles[rt.CoordX + 1, rt.CoordY].Type == rt.Type
                                    && !UsedTiles.Contains(vfController.SeasonalForestTiles[rt.CoordX + 1, rt.CoordY]))
                                {
                                    // Bounds are tested before the lookup; tiles from
                                    // GenerateSeasonal all share the SeasonalForest type, so the
                                    // Type test holds for them.
                                    edgeTiles.Add(vfController.SeasonalForestTiles[rt.CoordX + 1, rt.CoordY]);
                                    check = true;
                                }
                                if (rt.CoordX - 1 >= 0
                                    && vfController.SeasonalForestTiles[rt.CoordX - 1, rt.CoordY] != null
                                    && vfController.SeasonalForestTiles[rt.CoordX - 1, rt.CoordY].Type == rt.Type
                                    && !UsedTiles.Contains(vfController.SeasonalForestTiles[rt.CoordX - 1, rt.CoordY]))
                                {
                                    edgeTiles.Add(vfController.SeasonalForestTiles[rt.CoordX - 1, rt.CoordY]);
                                    check = true;
                                }
                                if (rt.CoordY + 1 < world.Height
                                    && vfController.SeasonalForestTiles[rt.CoordX, rt.CoordY + 1] != null
                                    && vfController.SeasonalForestTiles[rt.CoordX, rt.CoordY + 1].Type == rt.Type
                                    && !UsedTiles.Contains(vfController.SeasonalForestTiles[rt.CoordX, rt.CoordY + 1]))
                                {
                                    edgeTiles.Add(vfController.SeasonalForestTiles[rt.CoordX, rt.CoordY + 1]);
                                    check = true;
                                }
                                if (rt.CoordY - 1 >= 0
                                    && vfController.SeasonalForestTiles[rt.CoordX, rt.CoordY - 1] != null
                                    && vfController.SeasonalForestTiles[rt.CoordX, rt.CoordY - 1].Type == rt.Type
                                    && !UsedTiles.Contains(vfController.SeasonalForestTiles[rt.CoordX, rt.CoordY - 1]))
                                {
                                    edgeTiles.Add(vfController.SeasonalForestTiles[rt.CoordX, rt.CoordY - 1]);
                                    check = true;
                                }
                                // From here on the diagonals, so corner contact is enough to join
                                // a formation.
                                if (rt.CoordX + 1 < world.Width
                                    && rt.CoordY + 1 < world.Height
                                    && vfController.SeasonalForestTiles[rt.CoordX + 1, rt.CoordY + 1] != null
                                    && vfController.SeasonalForestTiles[rt.CoordX + 1, rt.CoordY + 1].Type == rt.Type
                                    && !UsedTiles.Contains(vfController.SeasonalForestTiles[rt.CoordX + 1, rt.CoordY + 1]))
                                {
                                    edgeTiles.Add(vfController.SeasonalForestTiles[rt.CoordX + 1, rt.CoordY + 1]);
                                    check = true;
                                }
                                if (rt.CoordX - 1 >= 0
                                    && rt.CoordY - 1 >= 0
                                    && vfController.SeasonalForestTiles[rt.CoordX - 1, rt.CoordY - 1] != null
                                    && vfController.SeasonalForestTiles[rt.CoordX - 1, rt.CoordY - 1].Type == rt.Type
                                    && !UsedTiles.Contains(vfController.SeasonalForestTiles[rt.CoordX - 1, rt.CoordY - 1]))
                                {
                                    edgeTiles.Add(vfController.SeasonalForestTiles[rt.CoordX - 1, rt.CoordY - 1]);
                                    check = true;
                                }
                                if (rt.CoordX + 1 < world.Width
                                    && rt.CoordY - 1 >= 0
                                    && vfController.SeasonalForestTiles[rt.CoordX + 1, rt.CoordY - 1] != null
                                    && vfController.SeasonalForestTiles[rt.CoordX + 1, rt.CoordY - 1].Type == rt.Type
                                    && !UsedTiles.Contains(vfController.SeasonalForestTiles[rt.CoordX + 1, rt.CoordY - 1]))
                                {
                                    edgeTiles.Add(vfController.SeasonalForestTiles[rt.CoordX + 1, rt.CoordY - 1]);
                                    check = true;
                                }
                                if (rt.CoordX - 1 >= 0
                                    && rt.CoordY + 1 < world.Height
                                    && vfController.SeasonalForestTiles[rt.CoordX - 1, rt.CoordY + 1] != null
                                    && vfController.SeasonalForestTiles[rt.CoordX - 1, rt.CoordY + 1].Type == rt.Type
                                    && !UsedTiles.Contains(vfController.SeasonalForestTiles[rt.CoordX - 1, rt.CoordY + 1]))
                                {
                                    edgeTiles.Add(vfController.SeasonalForestTiles[rt.CoordX - 1, rt.CoordY + 1]);
                                    check = true;
                                }
                            }
                        }
                        // Merges this pass's finds into the queue without duplicates; they are
                        // visited on the next pass.
                        foreach (FloraFeatureTile rt in edgeTiles)
                        {
                            if (!TileChecker.Contains(rt))
                            {
                                TileChecker.Add(rt);
                            }
                        }
                        loopCount++;
                        // Stops after 26 passes: tiles more than 25 steps from the seed stay
                        // unclaimed and later seed a further seasonal formation.
                        if (loopCount > 25)
                        {
                            check = false;
                            Debug.Log("Max Loops Hit While Defining " + formationName);
                        }

                    }

                    if (tilesInFormation.Count > 0)
                    {
                        // Built from the claimed tiles, which already carry this name in
                        // BelongsTo.
                        SeasonalForest formation = new SeasonalForest(tilesInFormation, formationName);
                        // Appended to the seasonal list, which is never cleared here.
                        vfController.SeasonalForests.Add(formation);
                        Debug.Log("SeasonalForest Added To VFController: " + formationName);
                        formationCount++;
                    }
                    else
                    {
                        Debug.LogError("No feature tiles were actually added for " + formationName);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Third copy of the flood fill, over TemperateRainforestTiles, naming formations
    /// TemperateRainforest 0, 1 and so on. Eight-way adjacency and the 25-pass cap work as in
    /// DefineBorealForests.
    /// </summary>
    private void DefineTemperateForests()
    {
        // Separate claim list for temperate tiles only.
        List<FloraFeatureTile> UsedTiles = new List<FloraFeatureTile>();
        int formationCount = 0;
        //Loop Through Tile Array
        for (int x = 0; x < world.Width; x++)
        {
            for (int y = 0; y < world.Height; y++)
            {
                //Check if Tile Is Candidate For Formation
                //If it Is
                if (vfController.TemperateRainforestTiles[x, y] != null
                    && !UsedTiles.Contains(vfController.TemperateRainforestTiles[x, y]))
                {
                    //Create a Formation
                    //Create List For Normal Tiles In Formation
                    List<FloraFeatureTile> tilesInFormation = new List<FloraFeatureTile>();
                    //Create a List For Adjacent Tiles
                    List<FloraFeatureTile> edgeTiles = new List<FloraFeatureTile>();
                    //Add Seed To formation
                    string formationName = "TemperateRainforest " + formationCount;

                    //Create a Tile Checker

                    List<FloraFeatureTile> TileChecker = new List<FloraFeatureTile>();
                    // The unclaimed seed found by the column-major scan starts the queue.
                    TileChecker.Add(vfController.TemperateRainforestTiles[x, y]);

                    bool check = true;
                    int loopCount = 0;
                    while (check == true)
                    {
                        check = false;
                        // Walks every queued tile each pass; claimed ones fail the next test and
                        // are skipped.
                        foreach (FloraFeatureTile rt in TileChecker)
                        {
                            if (!UsedTiles.Contains(vfController.TemperateRainforestTiles[rt.CoordX, rt.CoordY]))
                            {
                                // The formation name is written onto the tile at the moment it is
                                // claimed.
                                vfController.TemperateRainforestTiles[rt.CoordX, rt.CoordY].BelongsTo = formationName;
                                tilesInFormation.Add(vfController.TemperateRainforestTiles[rt.CoordX, rt.CoordY]);
                                UsedTiles.Add(vfController.TemperateRainforestTiles[rt.CoordX, rt.CoordY]);

                                //Check Ajacent Tiles
                                //Continue Until No More Feature Tiles are found
                                if (rt.CoordX + 1 < world.Width
                                    && vfController.TemperateRainforestTiles[rt.CoordX + 1, rt.CoordY] != null
                                    && vfController.TemperateRainforestTiles[rt.CoordX + 1, rt.CoordY].Type == rt.Type
                                    && !UsedTiles.Contains(vfController.TemperateRainforestTiles[rt.CoordX + 1, rt.CoordY]))
                                {
                                    // Right neighbour; index bounds are tested before the lookup.
                                    edgeTiles.Add(vfController.TemperateRainforestTiles[rt.CoordX + 1, rt.CoordY]);
                                    check = true;
                                }
                                if (rt.CoordX - 1 >= 0
                                    && vfController.TemperateRainforestTiles[rt.CoordX - 1, rt.CoordY] != null
                                    && vfController.TemperateRainforestTiles[rt.CoordX - 1, rt.CoordY].Type == rt.Type
                                    && !UsedTiles.Contains(vfController.TemperateRainforestTiles[rt.CoordX - 1, rt.CoordY]))
                                {
                                    edgeTiles.Add(vfController.TemperateRainforestTiles[rt.CoordX - 1, rt.CoordY]);
                                    check = true;
                                }
                                if (rt.CoordY + 1 < world.Height
                                    && vfController.TemperateRainforestTiles[rt.CoordX, rt.CoordY + 1] != null
                                    && vfController.TemperateRainforestTiles[rt.CoordX, rt.CoordY + 1].Type == rt.Type
                                    && !UsedTiles.Contains(vfController.TemperateRainforestTiles[rt.CoordX, rt.CoordY + 1]))
                                {
                                    edgeTiles.Add(vfController.TemperateRainforestTiles[rt.CoordX, rt.CoordY + 1]);
                                    check = true;
                                }
                                if (rt.CoordY - 1 >= 0
                                    && vfController.TemperateRainforestTiles[rt.CoordX, rt.CoordY - 1] != null
                                    && vfController.TemperateRainforestTiles[rt.CoordX, rt.CoordY - 1].Type == rt.Type
                                    && !UsedTiles.Contains(vfController.TemperateRainforestTiles[rt.CoordX, rt.CoordY - 1]))
                                {
                                    edgeTiles.Add(vfController.TemperateRainforestTiles[rt.CoordX, rt.CoordY - 1]);
                                    check = true;
                                }
                                if (rt.CoordX + 1 < world.Width
                                    && rt.CoordY + 1 < world.Height
                                    && vfController.TemperateRainforestTiles[rt.CoordX + 1, rt.CoordY + 1] != null
                                    && vfController.TemperateRainforestTiles[rt.CoordX + 1, rt.CoordY + 1].Type == rt.Type
                                    && !UsedTiles.Contains(vfController.TemperateRainforestTiles[rt.CoordX + 1, rt.CoordY + 1]))
                                {
                                    // Diagonal neighbour; both axes are bounded.
                                    edgeTiles.Add(vfController.TemperateRainforestTiles[rt.CoordX + 1, rt.CoordY + 1]);
                                    check = true;
                                }
                                if (rt.CoordX - 1 >= 0
                                    && rt.CoordY - 1 >= 0
                                    && vfController.TemperateRainforestTiles[rt.CoordX - 1, rt.CoordY - 1] != null
                                    && vfController.TemperateRainforestTiles[rt.CoordX - 1, rt.CoordY - 1].Type == rt.Type
                                    && !UsedTiles.Contains(vfController.TemperateRainforestTiles[rt.CoordX - 1, rt.CoordY - 1]))
                                {
                                    edgeTiles.Add(vfController.TemperateRainforestTiles[rt.CoordX - 1, rt.CoordY - 1]);
                                    check = true;
                                }
                                if (rt.CoordX + 1 < world.Width
                                    && rt.CoordY - 1 >= 0
                                    && vfController.TemperateRainforestTiles[rt.CoordX + 1, rt.CoordY - 1] != null
                                    && vfController.TemperateRainforestTiles[rt.CoordX + 1, rt.CoordY - 1].Type == rt.Type
                                    && !UsedTiles.Contains(vfController.TemperateRainforestTiles[rt.CoordX + 1, rt.CoordY - 1]))
                                {
                                    edgeTiles.Add(vfController.TemperateRainforestTiles[rt.CoordX + 1, rt.CoordY - 1]);
                                    check = true;
                                }
                                if (rt.CoordX - 1 >= 0
                                    && rt.CoordY + 1 < world.Height
                                    && vfController.TemperateRainforestTiles[rt.CoordX - 1, rt.CoordY + 1] != null
                                    && vfController.TemperateRainforestTiles[rt.CoordX - 1, rt.CoordY + 1].Type == rt.Type
                                    && !UsedTiles.Contains(vfController.TemperateRainforestTiles[rt.CoordX - 1, rt.CoordY + 1]))
                                {
                                    edgeTiles.Add(vfController.TemperateRainforestTiles[rt.CoordX - 1, rt.CoordY + 1]);
                                    check = true;
                                }
                            }
                        }
                        // Each neighbour is queued once, however many claimed tiles found it.
                        foreach (FloraFeatureTile rt in edgeTiles)
                        {
                            if (!TileChecker.Contains(rt))
                            {
                                TileChecker.Add(rt);
                            }
                        }
                        loopCount++;
                        // The same 26-pass limit; tiles beyond it start their own temperate
                        // formation later in the scan.
                        if (loopCount > 25)
                        {
                            check = false;
                            Debug.Log("Max Loops Hit While Defining " + formationName);
                        }

                    }

                    if (tilesInFormation.Count > 0)
                    {
                        // Temperate formations are built from the tiles claimed in this fill.
                        TemperateRainforest formation = new TemperateRainforest(tilesInFormation, formationName);
                        vfController.TemperateRainforests.Add(formation);
                        Debug.Log("TemperateRainforest Added To VFController: " + formationName);
                        // Names advance only with added formations.
                        formationCount++;
                    }
                    else
                    {
                        Debug.LogError("No feature tiles were actually added for " + formationName);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Last copy of the flood fill, over TropicalRainforestTiles, naming formations
    /// TropicalRainforest 0, 1 and so on, with the same neighbour rules and pass cap as the other
    /// three.
    /// </summary>
    private void DefineTropicalForests()
    {
        // Claim list for tropical tiles, separate from the other biomes.
        List<FloraFeatureTile> UsedTiles = new List<FloraFeatureTile>();
        int formationCount = 0;
        //Loop Through Tile Array
        for (int x = 0; x < world.Width; x++)
        {
            for (int y = 0; y < world.Height; y++)
            {
                //Check if Tile Is Candidate For Formation
                //If it Is
                if (vfController.TropicalRainforestTiles[x, y] != null
                    && !UsedTiles.Contains(vfController.TropicalRainforestTiles[x, y]))
                {
                    //Create a Formation
                    //Create List For Normal Tiles In Formation
                    List<FloraFeatureTile> tilesInFormation = new List<FloraFeatureTile>();
                    //Create a List For Adjacent Tiles
                    List<FloraFeatureTile> edgeTiles = new List<FloraFeatureTile>();
                    //Add Seed To formation
                    string formationName = "TropicalRainforest " + formationCount;

                    //Create a Tile Checker

                    List<FloraFeatureTile> TileChecker = new List<FloraFeatureTile>();
                    // Seeds the queue with the first unclaimed tropical tile in scan order.
                    TileChecker.Add(vfController.TropicalRainforestTiles[x, y]);

                    bool check = true;
                    int loopCount = 0;
                    while (check == true)
                    {
                        check = false;
                        // Enumerates the queue, so new finds must wait in edgeTiles until the pass
                        // ends.
                        foreach (FloraFeatureTile rt in TileChecker)
                        {
                            if (!UsedTiles.Contains(vfController.TropicalRainforestTiles[rt.CoordX, rt.CoordY]))
                            {
                                // Claiming sets BelongsTo, adds the tile to the formation and
                                // marks it used before its neighbours are examined.
                                vfController.TropicalRainforestTiles[rt.CoordX, rt.CoordY].BelongsTo = formationName;
                                tilesInFormation.Add(vfController.TropicalRainforestTiles[rt.CoordX, rt.CoordY]);
                                UsedTiles.Add(vfController.TropicalRainforestTiles[rt.CoordX, rt.CoordY]);

                                //Check Ajacent Tiles
                                //Continue Until No More Feature Tiles are found
                                if (rt.CoordX + 1 < world.Width
                                    && vfController.TropicalRainforestTiles[rt.CoordX + 1, rt.CoordY] != null
                                    && vfController.TropicalRainforestTiles[rt.CoordX + 1, rt.CoordY].Type == rt.Type
                                    && !UsedTiles.Contains(vfController.TropicalRainforestTiles[rt.CoordX + 1, rt.CoordY]))
                                {
                                    // Bounds checked first; tiles from GenerateTropical all have
                                    // the TropicalRainforest type, so the Type test holds for
                                    // them.
                                    edgeTiles.Add(vfController.TropicalRainforestTiles[rt.CoordX + 1, rt.CoordY]);
                                    check = true;
                                }
                                if (rt.CoordX - 1 >= 0
                                    && vfController.TropicalRainforestTiles[rt.CoordX - 1, rt.CoordY] != null
                                    && vfController.TropicalRainforestTiles[rt.CoordX - 1, rt.CoordY].Type == rt.Type
                                    && !UsedTiles.Contains(vfController.TropicalRainforestTiles[rt.CoordX - 1, rt.CoordY]))
                                {
                                    edgeTiles.Add(vfController.TropicalRainforestTiles[rt.CoordX - 1, rt.CoordY]);
                                    check = true;
                                }
                                if (rt.CoordY + 1 < world.Height
                                    && vfController.TropicalRainforestTiles[rt.CoordX, rt.CoordY + 1] != null
                                    && vfController.TropicalRainforestTiles[rt.CoordX, rt.CoordY + 1].Type == rt.Type
                                    && !UsedTiles.Contains(vfController.TropicalRainforestTiles[rt.CoordX, rt.CoordY + 1]))
                                {
                                    edgeTiles.Add(vfController.TropicalRainforestTiles[rt.CoordX, rt.CoordY + 1]);
                                    check = true;
                                }
                                if (rt.CoordY - 1 >= 0
                                    && vfController.TropicalRainforestTiles[rt.CoordX, rt.CoordY - 1] != null
                                    && vfController.TropicalRainforestTiles[rt.CoordX, rt.CoordY - 1].Type == rt.Type
                                    && !UsedTiles.Contains(vfController.TropicalRainforestTiles[rt.CoordX, rt.CoordY - 1]))
                                {
                                    edgeTiles.Add(vfController.TropicalRainforestTiles[rt.CoordX, rt.CoordY - 1]);
                                    check = true;
                                }
                                if (rt.CoordX + 1 < world.Width
                                    && rt.CoordY + 1 < world.Height
                                    && vfController.TropicalRainforestTiles[rt.CoordX + 1, rt.CoordY + 1] != null
                                    && vfController.TropicalRainforestTiles[rt.CoordX + 1, rt.CoordY + 1].Type == rt.Type
                                    && !UsedTiles.Contains(vfController.TropicalRainforestTiles[rt.CoordX + 1, rt.CoordY + 1]))
                                {
                                    // Diagonals are included, so tiles touching only at a corner
                                    // are in the same formation.
                                    edgeTiles.Add(vfController.TropicalRainforestTiles[rt.CoordX + 1, rt.CoordY + 1]);
                                    check = true;
                                }
                                if (rt.CoordX - 1 >= 0
                                    && rt.CoordY - 1 >= 0
                                    && vfController.TropicalRainforestTiles[rt.CoordX - 1, rt.CoordY - 1] != null
                                    && vfController.TropicalRainforestTiles[rt.CoordX - 1, rt.CoordY - 1].Type == rt.Type
                                    && !UsedTiles.Contains(vfController.TropicalRainforestTiles[rt.CoordX - 1, rt.CoordY - 1]))
                                {
                                    edgeTiles.Add(vfController.TropicalRainforestTiles[rt.CoordX - 1, rt.CoordY - 1]);
                                    check = true;
                                }
                                if (rt.CoordX + 1 < world.Width
                                    && rt.CoordY - 1 >= 0
                                    && vfController.TropicalRainforestTiles[rt.CoordX + 1, rt.CoordY - 1] != null
                                    && vfController.TropicalRainforestTiles[rt.CoordX + 1, rt.CoordY - 1].Type == rt.Type
                                    && !UsedTiles.Contains(vfController.TropicalRainforestTiles[rt.CoordX + 1, rt.CoordY - 1]))
                                {
                                    edgeTiles.Add(vfController.TropicalRainforestTiles[rt.CoordX + 1, rt.CoordY - 1]);
                                    check = true;
                                }
                                if (rt.CoordX - 1 >= 0
                                    && rt.CoordY + 1 < world.Height
                                    && vfController.TropicalRainforestTiles[rt.CoordX - 1, rt.CoordY + 1] != null
                                    && vfController.TropicalRainforestTiles[rt.CoordX - 1, rt.CoordY + 1].Type == rt.Type
                                    && !UsedTiles.Contains(vfController.TropicalRainforestTiles[rt.CoordX - 1, rt.CoordY + 1]))
                                {
                                    edgeTiles.Add(vfController.TropicalRainforestTiles[rt.CoordX - 1, rt.CoordY + 1]);
                                    check = true;
                                }
                            }
                        }
                        // Queues this pass's new neighbours once each, for the next pass.
                        foreach (FloraFeatureTile rt in edgeTiles)
                        {
                            if (!TileChecker.Contains(rt))
                            {
                                TileChecker.Add(rt);
                            }
                        }
                        loopCount++;
                        // After 26 passes the fill stops; tiles farther than 25 steps from the
                        // seed are left for a later seed.
                        if (loopCount > 25)
                        {
                            check = false;
                            Debug.Log("Max Loops Hit While Defining " + formationName);
                        }

                    }

                    if (tilesInFormation.Count > 0)
                    {
                        // The tropical formation is created from the tiles claimed in this fill.
                        TropicalRainforest formation = new TropicalRainforest(tilesInFormation, formationName);
                        vfController.TropicalRainforests.Add(formation);
                        Debug.Log("TropicalRainforest Added To VFController: " + formationName);
                        // The counter moves only when a formation was actually added.
                        formationCount++;
                    }
                    else
                    {
                        Debug.LogError("No feature tiles were actually added for " + formationName);
                    }
                }
            }
        }
    }
}
