/*
 * Converts the world's elevation classes, biomes, volcanism, noise maps and river data into
 * per-cell geologic feature records, then groups touching records of each kind into named regions.
 * LoadData takes the noise maps, grid size and world from the map generator reached through
 * gfController. GenerateGeologicFeatures then runs a fixed series of grid passes, each writing
 * GeologicFeatureTile objects into per-kind two-dimensional arrays on gfController, and ends with
 * a flood-fill stage that sets each tile's BelongsTo and appends region objects to gfController's
 * lists. Later passes read arrays that earlier passes fill, so the pass order matters. Every cave
 * roll and sprite pick draws from the single generator gfController.RNG, so adding, removing or
 * reordering a draw changes every random outcome after it. The neighbour tests treat heights below
 * 0.4 as sea.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Unity component with no feature storage of its own. It reads river and lake data from
/// wfController and reads from and writes to the arrays and lists on gfController, so both
/// references must be assigned before LoadData or GenerateGeologicFeatures runs.
/// </summary>
public class GeologicFeatureGenerator : MonoBehaviour
{
    /// <summary>
    /// Supplies RiverTiles, LakeTiles and the Rivers list. This class only reads from it, and those
    /// collections must already be filled when generation starts.
    /// </summary>
    public WaterFeatureController wfController;
    /// <summary>
    /// Holds the map generator, the shared RNG, the sprite class table and every feature array and
    /// region list filled here. Cells are written directly by [x, y] index, so each feature array
    /// must already be allocated at width by height.
    /// </summary>
    public GeologicFeatureController gfController;
    /// <summary>
    /// Elevation per cell, indexed [x, y]. The tests below compare it with fixed levels (0.4, 0.45,
    /// 0.55 and 0.7) and compare neighbouring cells with margins of 0.05 and 0.15.
    /// </summary>
    private float[,] heightMap;
    /// <summary>
    /// Precipitation per cell. Only the grid-pass sinkhole test reads it, and that test needs a
    /// value of at least 0.9.
    /// </summary>
    private float[,] precipMap;
    private float[,] tempMap;
    private float[,] volcanicMap;
    /// <summary>
    /// Supplies each cell's HeightClass, BiomeClass and VolcanicClass, which decide which feature
    /// array a cell can enter.
    /// </summary>
    private World world;
    /// <summary>
    /// Grid size taken from the map generator. Every loop and bounds check uses width and height,
    /// so they must match the dimensions of heightMap, world.WorldMap and every feature array on
    /// both controllers.
    /// </summary>
    private int width;
    private int height;

    /// <summary>
    /// Reads the map generator's outputs into this object's fields. It must run after the map
    /// generator has produced its noise maps and world, and before GenerateGeologicFeatures. Until
    /// it runs, width and height are zero and every map field is null.
    /// </summary>
    internal void LoadData()
    {
        heightMap = gfController.mapGen.elevationNoiseMap;
        precipMap = gfController.mapGen.precipitationNoiseMap;
        tempMap = gfController.mapGen.temperatureNoiseMap;

        volcanicMap = gfController.mapGen.volcanicNoiseMap;
        width = gfController.mapGen.mapWidth;
        height = gfController.mapGen.mapHeight;

        // WorldMap is read with the same [x, y] indices as the noise maps, so both must describe
        // the same grid.
        world = gfController.mapGen.world;
    }

    /// <summary>
    /// Runs the passes in the order that their data dependencies require. The elevation pass fills
    /// ValleyTiles, and the water pass then reads it to keep ravines and flood plains out of
    /// valleys. The biome pass adds further valleys afterwards, so those valleys do not block
    /// ravines or flood plains, but they can still become vales. Grouping must come last because it
    /// reads every array the passes fill.
    /// </summary>
    internal void GenerateGeologicFeatures()
    {
        // Summit, alpine glacier and mountain cells are recorded first, and this method's sprite
        // picks and cave rolls are the first RNG draws made by this sequence.
        GenerateMountains();
        GenerateHills();
        GenerateVolcanicFeatures();
        // Must stay ahead of GenerateWaterBasedFeatures, which leaves out ravines and flood plains
        // on any cell already present in ValleyTiles.
        GenerateElevationBasedFeatures();
        GenerateWaterBasedFeatures();
        // Runs after the water pass, so the valleys it adds from large rivers have no effect on
        // ravine or flood plain placement.
        GenerateBiomeBasedFeatures();
        // Region grouping reads the per-cell arrays, so it runs only after every pass that writes
        // to them has finished.
        DefineGeologicalRegions();
    }

    /// <summary>
    /// Scans every cell and records a summit, alpine glacier or mountain tile for non-volcanic,
    /// non-lake cells according to HeightClass. HeightClass holds one value per cell, so at most
    /// one of the three branches runs for a given cell. Each recorded tile can also gain a cave
    /// entrance at the same coordinates in CaveEntranceTiles.
    /// </summary>
    private void GenerateMountains()
    {
        for (int x = 0; x < width; x++)
        {
            for (int y = 0; y < height; y++)
            {
                // Cells with any volcanism are left to GenerateVolcanicFeatures, and lake cells
                // get no relief feature from this pass.
                if (world.WorldMap[x, y].VolcanicClass == WorldTile.TileVolcanism.Normal && world.WorldMap[x, y].BiomeClass != WorldTile.TileBiome.Lake)
                {
                    // Summit cells go to SummitTiles. No Define method in this class groups that
                    // array, so summits stay as single cells.
                    if (world.WorldMap[x, y].HeightClass == WorldTile.TileElevation.Summit)
                    {
                        GeologicFeatureTile newTile = new GeologicFeatureTile();
                        newTile.Type = GeologicFeatureTile.GeoFeatureType.Summit;
                        newTile.CoordX = x;
                        newTile.CoordY = y;
                        newTile.Description = "Mountain Peak";
                        // SelectSprite draws from the shared RNG when it finds a matching class,
                        // so this pick happens before the cave roll below and shifts that roll's
                        // outcome.
                        newTile.SpritePath = SelectSprite(newTile);
                        // Stores the tile directly at [x, y] in the controller's array, replacing
                        // any tile already there.
                        gfController.SummitTiles[x, y] = newTile;

                        // The draw is the first operand, so one number is used for every summit,
                        // even when the height test then fails. Values below -8000 are the lowest
                        // 2000 of the 20000-wide range, about one chance in ten for an even draw.
                        // The cell must also be above 0.4.
                        if (gfController.RNG.Next(-10000, 10000) < -8000 && heightMap[x, y] > 0.4f)
                        {
                            // The cave entrance is a separate tile object in its own array, so the
                            // summit tile at the same cell stays in place and both exist together.
                            GeologicFeatureTile caveTile = new GeologicFeatureTile();
                            caveTile.Type = GeologicFeatureTile.GeoFeatureType.CaveEntrance;
                            caveTile.CoordX = x;
                            caveTile.CoordY = y;
                            caveTile.Description = "Cave Entrance";
                            caveTile.SpritePath = SelectSprite(caveTile);
                            gfController.CaveEntranceTiles[x, y] = caveTile;
                        }
                    }
                    // Alpine glacier cells get the same one-in-ten cave roll as summits.
                    // DefineAlpineGlaciers later groups them into Glacier regions.
                    if (world.WorldMap[x, y].HeightClass == WorldTile.TileElevation.AlpineGlacier)
                    {
                        GeologicFeatureTile newTile = new GeologicFeatureTile();
                        newTile.Type = GeologicFeatureTile.GeoFeatureType.AlpineGlacier;
                        newTile.CoordX = x;
                        newTile.CoordY = y;
                        newTile.Description = "AlpineGlacier";
                        newTile.SpritePath = SelectSprite(newTile);
                        gfController.AlpineGlacierTiles[x, y] = newTile;

                        // Same order as the summit branch: the draw is taken before the 0.4 height
                        // test, so the RNG advances for every glacier cell.
                        if (gfController.RNG.Next(-10000, 10000) < -8000 && heightMap[x, y] > 0.4f)
                        {
                            GeologicFeatureTile caveTile = new GeologicFeatureTile();
                            caveTile.Type = GeologicFeatureTile.GeoFeatureType.CaveEntrance;
                            caveTile.CoordX = x;
                            caveTile.CoordY = y;
                            caveTile.Description = "Cave Entrance";
                            caveTile.SpritePath = SelectSprite(caveTile);
                            gfController.CaveEntranceTiles[x, y] = caveTile;
                        }
                    }
                    // Mountain cells feed DefineMountainRanges. Summit and glacier cells are kept
                    // in other arrays and take no part in those ranges.
                    if (world.WorldMap[x, y].HeightClass == WorldTile.TileElevation.Mountains)
                    {
                        GeologicFeatureTile newTile = new GeologicFeatureTile();
                        newTile.Type = GeologicFeatureTile.GeoFeatureType.Mountain;
                        newTile.CoordX = x;
                        newTile.CoordY = y;
                        newTile.Description = "Mountain";                        
                        newTile.SpritePath = SelectSprite(newTile);
                        gfController.MountainTiles[x, y] = newTile;

                        // Same draw, threshold and height test as the summit and glacier branches,
                        // giving about a one-in-ten chance above 0.4.
                        if (gfController.RNG.Next(-10000, 10000) < -8000 && heightMap[x,y] > 0.4f)
                        {
                            GeologicFeatureTile caveTile = new GeologicFeatureTile();
                            caveTile.Type = GeologicFeatureTile.GeoFeatureType.CaveEntrance;
                            caveTile.CoordX = x;
                            caveTile.CoordY = y;
                            caveTile.Description = "Cave Entrance";
                            caveTile.SpritePath = SelectSprite(caveTile);
                            gfController.CaveEntranceTiles[x, y] = caveTile;
                        }
                    }
                    
                }
                

            }
        }

        Debug.Log("Mountains Generated");
    }
    /// <summary>
    /// Classifies non-volcanic, non-lake Hills and Plains cells by comparing each with its eight
    /// neighbours. A cell more than 0.15 above all eight becomes a mesa in arid badlands or a
    /// plateau elsewhere. Other Hills cells become ordinary hills, while other Plains cells get
    /// nothing from this pass. No RNG draws happen here apart from sprite picks.
    /// </summary>
    private void GenerateHills()
    {
        for (int x = 0; x < width; x++)
        {
            for (int y = 0; y < height; y++)
            {
                // Hills branch. Volcanic cells and lakes are excluded here in the same way as in
                // GenerateMountains.
                if (world.WorldMap[x, y].HeightClass == WorldTile.TileElevation.Hills && world.WorldMap[x, y].VolcanicClass == WorldTile.TileVolcanism.Normal && world.WorldMap[x, y].BiomeClass != WorldTile.TileBiome.Lake)
                {
                    // The eight-neighbour test needs a complete ring of cells. Cells on the map
                    // edge skip it and fall through to the else branch as ordinary hills.
                    if (x -1 >= 0 && x + 1 < width && y - 1 >= 0 && y + 1 < height)
                    {
                        // All eight neighbours must lie strictly below the centre height minus
                        // 0.15. Example: a centre of 0.62 needs all eight neighbours under 0.47,
                        // and one neighbour at 0.50 makes the cell an ordinary hill instead. A
                        // cell that passes also has its four cardinal neighbours that much lower,
                        // so CheckForCliff will flag it in the elevation pass unless its biome is
                        // excluded there.
                        if (heightMap[x, y + 1] < heightMap[x, y] - 0.15f &&
                            heightMap[x + 1, y + 1] < heightMap[x, y] - 0.15f &&
                            heightMap[x + 1, y] < heightMap[x, y] - 0.15f &&
                            heightMap[x + 1, y - 1] < heightMap[x, y] - 0.15f &&
                            heightMap[x, y - 1] < heightMap[x, y] - 0.15f &&
                            heightMap[x - 1, y - 1] < heightMap[x, y] - 0.15f &&
                            heightMap[x - 1, y] < heightMap[x, y] - 0.15f &&
                            heightMap[x - 1, y + 1] < heightMap[x, y] - 0.15f)
                        {
                            // Arid badlands turn a raised cell into a mesa. Every other biome
                            // gives a plateau.
                            if (world.WorldMap[x, y].BiomeClass == WorldTile.TileBiome.AridBadlands)
                            {
                                GeologicFeatureTile newTile = new GeologicFeatureTile();
                                newTile.Type = GeologicFeatureTile.GeoFeatureType.Mesa;
                                newTile.CoordX = x;
                                newTile.CoordY = y;
                                newTile.Description = "Mesa";
                                newTile.SpritePath = SelectSprite(newTile);
                                gfController.MesaTiles[x, y] = newTile;
                            }
                            else
                            {
                                GeologicFeatureTile newTile = new GeologicFeatureTile();
                                newTile.Type = GeologicFeatureTile.GeoFeatureType.Plateau;
                                newTile.CoordX = x;
                                newTile.CoordY = y;
                                newTile.Description = "Plateau";
                                newTile.SpritePath = SelectSprite(newTile);
                                gfController.PlateauTiles[x, y] = newTile;
                            }                            
                        }
                        else
                        {
                            // Interior hill cells that are not raised above their whole ring
                            // become ordinary hills, which DefineHills later groups.
                            GeologicFeatureTile newTile = new GeologicFeatureTile();
                            newTile.Type = GeologicFeatureTile.GeoFeatureType.Hill;
                            newTile.CoordX = x;
                            newTile.CoordY = y;
                            newTile.Description = "Hill";
                            newTile.SpritePath = SelectSprite(newTile);
                            gfController.HillTiles[x, y] = newTile;
                        }
                    }
                    else
                    {
                        // Edge hill cells cannot be tested against a full ring, so they are always
                        // recorded as ordinary hills.
                        GeologicFeatureTile newTile = new GeologicFeatureTile();
                        newTile.Type = GeologicFeatureTile.GeoFeatureType.Hill;
                        newTile.CoordX = x;
                        newTile.CoordY = y;
                        newTile.Description = "Hill";
                        newTile.SpritePath = SelectSprite(newTile);
                        gfController.HillTiles[x, y] = newTile;
                    }
                    
                }

                // This is a separate if rather than an else, but a cell can match only one
                // HeightClass, so the hills and plains branches never both run. Plains cells use
                // the same raised-cell test as hills.
                if (world.WorldMap[x, y].HeightClass == WorldTile.TileElevation.Plains && world.WorldMap[x, y].VolcanicClass == WorldTile.TileVolcanism.Normal && world.WorldMap[x, y].BiomeClass != WorldTile.TileBiome.Lake)
                {
                    // Plains cells on the map edge get nothing here. They can still become
                    // PlainTiles in GenerateElevationBasedFeatures.
                    if (x - 1 >= 0 && x + 1 < width && y - 1 >= 0 && y + 1 < height)
                    {
                        // Uses the same 0.15 margin as the hills test. A plains cell that fails it
                        // gets no tile in this pass and is handled later by the elevation pass.
                        if (heightMap[x, y + 1] < heightMap[x, y] - 0.15f &&
                                heightMap[x + 1, y + 1] < heightMap[x, y] - 0.15f &&
                                heightMap[x + 1, y] < heightMap[x, y] - 0.15f &&
                                heightMap[x + 1, y - 1] < heightMap[x, y] - 0.15f &&
                                heightMap[x, y - 1] < heightMap[x, y] - 0.15f &&
                                heightMap[x - 1, y - 1] < heightMap[x, y] - 0.15f &&
                                heightMap[x - 1, y] < heightMap[x, y] - 0.15f &&
                                heightMap[x - 1, y + 1] < heightMap[x, y] - 0.15f)
                        {
                            // Mesa or plateau is chosen by biome, exactly as for hills.
                            if (world.WorldMap[x, y].BiomeClass == WorldTile.TileBiome.AridBadlands)
                            {
                                GeologicFeatureTile newTile = new GeologicFeatureTile();
                                newTile.Type = GeologicFeatureTile.GeoFeatureType.Mesa;
                                newTile.CoordX = x;
                                newTile.CoordY = y;
                                newTile.Description = "Mesa";
                                newTile.SpritePath = SelectSprite(newTile);
                                gfController.MesaTiles[x, y] = newTile;
                            }
                            else
                            {
                                GeologicFeatureTile newTile = new GeologicFeatureTile();
                                newTile.Type = GeologicFeatureTile.GeoFeatureType.Plateau;
                                newTile.CoordX = x;
                                newTile.CoordY = y;
                                newTile.Description = "Plateau";
                                newTile.SpritePath = SelectSprite(newTile);
                                gfController.PlateauTiles[x, y] = newTile;
                            }                            
                        }
                    }                  

                }

            }
        }
        Debug.Log("Hills Generated");

    }
    /// <summary>
    /// Handles every cell whose VolcanicClass is not Normal, which are the cells the mountain and
    /// hill passes skipped. Fault lines are recorded on any biome. Geysers and hot springs need a
    /// height above 0.4 and a non-lake cell, and active volcanoes need only a non-lake cell. A
    /// volcanic cell that meets none of these conditions gets no tile.
    /// </summary>
    private void GenerateVolcanicFeatures()
    {
        for (int x = 0; x < width; x++)
        {
            for (int y = 0; y < height; y++)
            {
                if (world.WorldMap[x, y].VolcanicClass != WorldTile.TileVolcanism.Normal)
                {
                    // Fault tiles are recorded with no biome or height requirement and are later
                    // grouped into FaultLine regions by DefineFaultLines.
                    if (world.WorldMap[x, y].VolcanicClass == WorldTile.TileVolcanism.FaultLine)
                    {
                        GeologicFeatureTile newTile = new GeologicFeatureTile();
                        newTile.Type = GeologicFeatureTile.GeoFeatureType.Fault;
                        newTile.CoordX = x;
                        newTile.CoordY = y;
                        newTile.Description = "Fault";
                        newTile.SpritePath = SelectSprite(newTile);
                        gfController.FaultTiles[x, y] = newTile;

                        // The height tests come before the draw, so the RNG advances only for
                        // fault cells above 0.45. A draw above -5000 covers the upper 15000 of the
                        // 20000-wide range, about three chances in four.
                        if (heightMap[x,y] > 0.45f && heightMap[x, y] > 0.4f && gfController.RNG.Next(-10000,10000) > -5000)
                        {
                            GeologicFeatureTile caveTile = new GeologicFeatureTile();
                            caveTile.Type = GeologicFeatureTile.GeoFeatureType.CaveEntrance;
                            caveTile.CoordX = x;
                            caveTile.CoordY = y;
                            caveTile.Description = "Cave Entrance";
                            caveTile.SpritePath = SelectSprite(caveTile);
                            gfController.CaveEntranceTiles[x, y] = caveTile;
                        }
                    }
                    else if (world.WorldMap[x, y].VolcanicClass == WorldTile.TileVolcanism.Geyser && heightMap[x, y] > 0.4f && world.WorldMap[x,y].BiomeClass != WorldTile.TileBiome.Lake)
                    {
                        GeologicFeatureTile newTile = new GeologicFeatureTile();
                        newTile.Type = GeologicFeatureTile.GeoFeatureType.Geyser;
                        newTile.CoordX = x;
                        newTile.CoordY = y;
                        newTile.Description = "Geyser";
                        newTile.SpritePath = SelectSprite(newTile);
                        gfController.GeyserTiles[x, y] = newTile;
                    }
                    else if (world.WorldMap[x, y].VolcanicClass == WorldTile.TileVolcanism.HotSpring && heightMap[x, y] > 0.4f && world.WorldMap[x, y].BiomeClass != WorldTile.TileBiome.Lake)
                    {
                        GeologicFeatureTile newTile = new GeologicFeatureTile();
                        newTile.Type = GeologicFeatureTile.GeoFeatureType.Hotspring;
                        newTile.CoordX = x;
                        newTile.CoordY = y;
                        newTile.Description = "Hot Spring";
                        newTile.SpritePath = SelectSprite(newTile);
                        gfController.HotspringTiles[x, y] = newTile;
                    }
                    else if (world.WorldMap[x, y].VolcanicClass == WorldTile.TileVolcanism.ActiveVolcano && world.WorldMap[x, y].BiomeClass != WorldTile.TileBiome.Lake)
                    {
                        GeologicFeatureTile newTile = new GeologicFeatureTile();
                        newTile.Type = GeologicFeatureTile.GeoFeatureType.Volcano;
                        newTile.CoordX = x;
                        newTile.CoordY = y;
                        newTile.Description = "Active Volcano";
                        newTile.SpritePath = SelectSprite(newTile);
                        gfController.VolcanoTiles[x, y] = newTile;

                        // A draw above 0 is the upper half of the range, about one chance in two,
                        // and the cell must also be above 0.4. The draw is taken before the height
                        // test.
                        if (gfController.RNG.Next(-10000, 10000) > 0 && heightMap[x, y] > 0.4f)
                        {
                            GeologicFeatureTile caveTile = new GeologicFeatureTile();
                            caveTile.Type = GeologicFeatureTile.GeoFeatureType.CaveEntrance;
                            caveTile.CoordX = x;
                            caveTile.CoordY = y;
                            caveTile.Description = "Cave Entrance";
                            caveTile.SpritePath = SelectSprite(caveTile);
                            gfController.CaveEntranceTiles[x, y] = caveTile;
                        }
                    }
                    
                }
            }
        }
        Debug.Log("Volcanic Features Generated");

    }
    /// <summary>
    /// For land cells outside sea, ice sheet, shore, beach, wetland and lake biomes, assigns at
    /// most one of cliff, canyon, valley or plains, in that order of priority, using the neighbour
    /// helpers further down. Cliff, canyon and valley cells also get a one-in-twenty cave roll. The
    /// relief tiles created here get no SpritePath; only their cave entrances are given sprites.
    /// </summary>
    private void GenerateElevationBasedFeatures()
    {
        for (int x = 0; x < width; x++)
        {
            for (int y = 0; y < height; y++)
            {
                // Cells in any of these nine biomes get no cliff, canyon, valley or plains tile
                // from this pass.
                if (world.WorldMap[x,y].BiomeClass != WorldTile.TileBiome.ShallowSea && 
                    world.WorldMap[x, y].BiomeClass != WorldTile.TileBiome.OpenOcean &&
                    world.WorldMap[x, y].BiomeClass != WorldTile.TileBiome.IceSheet &&
                    world.WorldMap[x, y].BiomeClass != WorldTile.TileBiome.RockyShore &&
                    world.WorldMap[x, y].BiomeClass != WorldTile.TileBiome.TropicalBeach &&
                    world.WorldMap[x, y].BiomeClass != WorldTile.TileBiome.Swamp &&
                    world.WorldMap[x, y].BiomeClass != WorldTile.TileBiome.Marsh &&
                    world.WorldMap[x, y].BiomeClass != WorldTile.TileBiome.Bog &&
                    world.WorldMap[x, y].BiomeClass != WorldTile.TileBiome.Lake)
                {
                    // Cliff takes priority. A cell that drops more than 0.15 to any cardinal
                    // neighbour is a cliff, even if it also lies in a trough between higher cells.
                    if (CheckForCliff(x, y))
                    {
                        GeologicFeatureTile newTile = new GeologicFeatureTile();
                        newTile.Type = GeologicFeatureTile.GeoFeatureType.Cliff;
                        newTile.CoordX = x;
                        newTile.CoordY = y;
                        newTile.Description = "Cliffs";
                        gfController.CliffTiles[x, y] = newTile;

                        // Below -9000 is the lowest 1000 of the 20000-wide range, about one chance
                        // in twenty, and the cell must also be above 0.4. The draw happens before
                        // the height test.
                        if (gfController.RNG.Next(-10000, 10000) < -9000 && heightMap[x, y] > 0.4f)
                        {
                            GeologicFeatureTile caveTile = new GeologicFeatureTile();
                            caveTile.Type = GeologicFeatureTile.GeoFeatureType.CaveEntrance;
                            caveTile.CoordX = x;
                            caveTile.CoordY = y;
                            caveTile.Description = "Cave Entrance";
                            caveTile.SpritePath = SelectSprite(caveTile);
                            gfController.CaveEntranceTiles[x, y] = caveTile;
                        }
                    }
                    else if (CheckForCanyon(x,y))
                    {
                        GeologicFeatureTile newTile = new GeologicFeatureTile();
                        newTile.Type = GeologicFeatureTile.GeoFeatureType.Canyon;
                        newTile.CoordX = x;
                        newTile.CoordY = y;
                        newTile.Description = "Canyon";
                        gfController.CanyonTiles[x, y] = newTile;

                        // Same one-in-twenty roll as for cliffs.
                        if (gfController.RNG.Next(-10000, 10000) < -9000 && heightMap[x, y] > 0.4f)
                        {
                            GeologicFeatureTile caveTile = new GeologicFeatureTile();
                            caveTile.Type = GeologicFeatureTile.GeoFeatureType.CaveEntrance;
                            caveTile.CoordX = x;
                            caveTile.CoordY = y;
                            caveTile.Description = "Cave Entrance";
                            caveTile.SpritePath = SelectSprite(caveTile);
                            gfController.CaveEntranceTiles[x, y] = caveTile;
                        }
                    }
                    else if (CheckForValley(x,y))
                    {
                        GeologicFeatureTile newTile = new GeologicFeatureTile();
                        newTile.Type = GeologicFeatureTile.GeoFeatureType.Valley;
                        newTile.CoordX = x;
                        newTile.CoordY = y;
                        newTile.Description = "Valley";
                        gfController.ValleyTiles[x, y] = newTile;

                        // Same one-in-twenty roll as for cliffs and canyons.
                        if (gfController.RNG.Next(-10000, 10000) < -9000 && heightMap[x, y] > 0.4f)
                        {
                            GeologicFeatureTile caveTile = new GeologicFeatureTile();
                            caveTile.Type = GeologicFeatureTile.GeoFeatureType.CaveEntrance;
                            caveTile.CoordX = x;
                            caveTile.CoordY = y;
                            caveTile.Description = "Cave Entrance";
                            caveTile.SpritePath = SelectSprite(caveTile);
                            gfController.CaveEntranceTiles[x, y] = caveTile;
                        }
                    }
                    else if (world.WorldMap[x, y].HeightClass == WorldTile.TileElevation.Plains)
                    {
                        GeologicFeatureTile newTile = new GeologicFeatureTile();
                        newTile.Type = GeologicFeatureTile.GeoFeatureType.Plain;
                        newTile.CoordX = x;
                        newTile.CoordY = y;
                        newTile.Description = "Plains";
                        gfController.PlainTiles[x, y] = newTile;
                    }
                    
                }

            }
        }
        Debug.Log("Elevation Based Features Generated");
    }

    /// <summary>
    /// Works in two stages. A grid pass marks shallow-sea cells as bays or straights and land cells
    /// as capes. It turns river cells into estuaries, fjords, deltas, ravines or flood plains
    /// depending on whether they touch sea, and turns dry, very wet cells into sinkholes. A second
    /// stage looks one cell past each river's end and may place a sinkhole there. Sinkholes and
    /// some river features also get cave rolls.
    /// </summary>
    private void GenerateWaterBasedFeatures()
    {
        for (int x = 0; x < width; x++)
        {
            for (int y = 0; y < height; y++)
            {
                // Shallow sea: the bay test runs first, so a cell with three land neighbours is a
                // bay even when its west and east neighbours are both land.
                if (world.WorldMap[x,y].BiomeClass == WorldTile.TileBiome.ShallowSea)
                {
                    // Bay and straight tiles get no SpritePath and are not grouped by any Define
                    // method here.
                    if (CheckForBay(x,y))
                    {
                        GeologicFeatureTile newTile = new GeologicFeatureTile();
                        newTile.Type = GeologicFeatureTile.GeoFeatureType.Bay;
                        newTile.CoordX = x;
                        newTile.CoordY = y;
                        newTile.Description = "Bay";
                        gfController.BayTiles[x, y] = newTile;
                    }
                    else if (CheckForStraight(x,y))
                    {
                        GeologicFeatureTile newTile = new GeologicFeatureTile();
                        newTile.Type = GeologicFeatureTile.GeoFeatureType.Straight;
                        newTile.CoordX = x;
                        newTile.CoordY = y;
                        newTile.Description = "Straight";
                        gfController.StraightTiles[x, y] = newTile;
                    }
                }
                else if (world.WorldMap[x, y].BiomeClass != WorldTile.TileBiome.ShallowSea && world.WorldMap[x, y].BiomeClass != WorldTile.TileBiome.OpenOcean && world.WorldMap[x, y].BiomeClass != WorldTile.TileBiome.IceSheet)
                {
                    // The cape test is independent of the river tests below, so one cell can be
                    // both a cape and an estuary, fjord or delta.
                    if (CheckForCape(x, y))
                    {
                        GeologicFeatureTile newTile = new GeologicFeatureTile();
                        newTile.Type = GeologicFeatureTile.GeoFeatureType.Cape;
                        newTile.CoordX = x;
                        newTile.CoordY = y;
                        newTile.Description = "Cape";
                        gfController.CapeTiles[x, y] = newTile;
                    }

                    // A river cell with a cardinal neighbour below 0.4 is treated as a river
                    // mouth, and its HeightClass chooses the mouth feature.
                    if(wfController.RiverTiles[x,y] != null && CheckForNeighboringSea(x,y))
                    {
                        // Wetlands mouths become estuaries.
                        if (world.WorldMap[x, y].HeightClass == WorldTile.TileElevation.Wetlands)
                        {
                            GeologicFeatureTile newTile = new GeologicFeatureTile();
                            newTile.Type = GeologicFeatureTile.GeoFeatureType.Estuary;
                            newTile.CoordX = x;
                            newTile.CoordY = y;
                            newTile.Description = "Estuary";
                            gfController.EstuaryTiles[x, y] = newTile;
                        }
                        else if (world.WorldMap[x, y].HeightClass == WorldTile.TileElevation.Hills || world.WorldMap[x, y].HeightClass == WorldTile.TileElevation.Mountains)
                        {
                            GeologicFeatureTile newTile = new GeologicFeatureTile();
                            newTile.Type = GeologicFeatureTile.GeoFeatureType.Fjord;
                            newTile.CoordX = x;
                            newTile.CoordY = y;
                            newTile.Description = "Fjord";
                            gfController.FjordTiles[x, y] = newTile;

                            // Below -9500 is the lowest 500 of the range, about one chance in
                            // forty, and the cell must also be above 0.4.
                            if (gfController.RNG.Next(-10000, 10000) < -9500 && heightMap[x, y] > 0.4f)
                            {
                                GeologicFeatureTile caveTile = new GeologicFeatureTile();
                                caveTile.Type = GeologicFeatureTile.GeoFeatureType.CaveEntrance;
                                caveTile.CoordX = x;
                                caveTile.CoordY = y;
                                caveTile.Description = "Cave Entrance";
                                caveTile.SpritePath = SelectSprite(caveTile);
                                gfController.CaveEntranceTiles[x, y] = caveTile;
                            }
                        }
                        else if (world.WorldMap[x, y].HeightClass == WorldTile.TileElevation.Plains)
                        {
                            GeologicFeatureTile newTile = new GeologicFeatureTile();
                            newTile.Type = GeologicFeatureTile.GeoFeatureType.RiverDelta;
                            newTile.CoordX = x;
                            newTile.CoordY = y;
                            newTile.Description = "River Delta";
                            gfController.RiverDeltaTiles[x, y] = newTile;
                        }
                    }
                    else if (wfController.RiverTiles[x, y] != null && !CheckForNeighboringSea(x, y))
                    {
                        // Creek-sized tiles at 0.55 or higher that the elevation pass did not mark
                        // as valley become ravines.
                        if (wfController.RiverTiles[x, y].Size == WaterFeatureTile.RiverSize.Creek && heightMap[x, y] >= 0.55f && gfController.ValleyTiles[x, y] == null)
                        {
                            GeologicFeatureTile newTile = new GeologicFeatureTile();
                            newTile.Type = GeologicFeatureTile.GeoFeatureType.Ravine;
                            newTile.CoordX = x;
                            newTile.CoordY = y;
                            newTile.Description = "Ravine";
                            gfController.RavineTiles[x, y] = newTile;

                            // Below -7500 is the lowest 2500 of the range, about one chance in
                            // eight, and the cell must also be above 0.4.
                            if (gfController.RNG.Next(-10000, 10000) < -7500 && heightMap[x, y] > 0.4f)
                            {
                                GeologicFeatureTile caveTile = new GeologicFeatureTile();
                                caveTile.Type = GeologicFeatureTile.GeoFeatureType.CaveEntrance;
                                caveTile.CoordX = x;
                                caveTile.CoordY = y;
                                caveTile.Description = "Cave Entrance";
                                caveTile.SpritePath = SelectSprite(caveTile);
                                gfController.CaveEntranceTiles[x, y] = caveTile;
                            }
                        }

                        // This test reads the tile's Type rather than its Size, so any River-type
                        // tile at 0.55 or higher and outside a valley becomes a flood plain,
                        // whatever its size.
                        if (wfController.RiverTiles[x,y].Type == WaterFeatureTile.WaterFeatureType.River && heightMap[x, y] >= 0.55f && gfController.ValleyTiles[x, y] == null)
                        {
                            GeologicFeatureTile newTile = new GeologicFeatureTile();
                            newTile.Type = GeologicFeatureTile.GeoFeatureType.FloodPlain;
                            newTile.CoordX = x;
                            newTile.CoordY = y;
                            newTile.Description = "Flood Plain";
                            gfController.FloodPlainTiles[x, y] = newTile;
                        }
                    }
                    else if (wfController.RiverTiles[x,y] == null && !CheckForNeighboringSea(x,y) && precipMap[x,y] >= 0.9f && heightMap[x,y] < 0.7f && heightMap[x,y] >= 0.45f)
                    {
                        GeologicFeatureTile newTile = new GeologicFeatureTile();
                        newTile.Type = GeologicFeatureTile.GeoFeatureType.Sinkhole;
                        newTile.CoordX = x;
                        newTile.CoordY = y;
                        // A sinkhole gets its own name at once, built from its coordinates. None
                        // of the Define methods in this class groups sinkholes.
                        newTile.BelongsTo = "Sink Hole -" + x + ":" + y;
                        newTile.Description = "Sink Hole";
                        newTile.SpritePath = SelectSprite(newTile);
                        gfController.SinkholeTiles[x, y] = newTile;

                        // Below 0 is the lower half of the range, about one chance in two, and the
                        // cell must also be above 0.4.
                        if (gfController.RNG.Next(-10000, 10000) < 0 && heightMap[x, y] > 0.4f)
                        {
                            GeologicFeatureTile caveTile = new GeologicFeatureTile();
                            caveTile.Type = GeologicFeatureTile.GeoFeatureType.CaveEntrance;
                            caveTile.CoordX = x;
                            caveTile.CoordY = y;
                            caveTile.Description = "Cave Entrance";
                            caveTile.SpritePath = SelectSprite(caveTile);
                            gfController.CaveEntranceTiles[x, y] = caveTile;
                        }
                    }
                }

            }
        }

        // For each river whose end tile flows on to a neighbour (not to the sea or off the map),
        // looks one step past its end tile in the direction of flow. If that cell has no river or
        // lake and its elevation lies strictly between 0.45 and 0.7, a sinkhole is placed there.
        // North is +y and East is +x. NoFlow rivers are skipped.
        foreach (River river in wfController.Rivers)
        {
            // EndX and EndY must point to a cell that holds a river tile, because that tile's
            // Length and Flow are read below without a null check.
            int x = river.EndX;
            int y = river.EndY;
            // Only rivers whose end tile is marked ToNeighbor are followed. Other ends get no
            // sinkhole from this stage.
            if (wfController.RiverTiles[x,y].Length == WaterFeatureTile.WaterFeatureLength.ToNeighbor)
            {
                // These stay at zero for NoFlow and for any unlisted flow, where no target cell is
                // examined.
                int xx = 0;
                int yy = 0;
                // Each case steps once from the end cell, checks that the step stays on the map,
                // and places a sinkhole when the target has no river or lake tile and its height
                // lies strictly between 0.45 and 0.7.
                switch (wfController.RiverTiles[x,y].Flow)
                {
                    case WaterFeatureTile.WaterFlow.NoFlow:
                        break;
                    // North adds one to y. The step is skipped when the end cell is on the top
                    // row.
                    case WaterFeatureTile.WaterFlow.North:
                        if (y + 1 < height)
                        {
                            xx = x;
                            yy = y + 1;
                            // Unlike the grid-pass test, this one ignores precipitation, biome and
                            // nearby sea, and it excludes 0.45 itself.
                            if (wfController.RiverTiles[xx, yy] == null && wfController.LakeTiles[xx, yy] == null && heightMap[xx, yy] > 0.45f && heightMap[xx, yy] < 0.7f)
                            {
                                GeologicFeatureTile newTile = new GeologicFeatureTile();
                                newTile.Type = GeologicFeatureTile.GeoFeatureType.Sinkhole;
                                newTile.CoordX = xx;
                                newTile.CoordY = yy;
                                // Uses the same name format as grid-pass sinkholes. A sinkhole
                                // already at this cell from the grid pass is replaced by the new
                                // tile.
                                newTile.BelongsTo = "Sink Hole -" + xx + ":" + yy;
                                newTile.Description = "Sink Hole";
                                newTile.SpritePath = SelectSprite(newTile);
                                gfController.SinkholeTiles[xx, yy] = newTile;
                                // Below -5000 is the lowest quarter of the range, about one chance
                                // in four. No separate height test is made because the target is
                                // already above 0.45.
                                if (gfController.RNG.Next(-10000, 10000) < -5000)
                                {
                                    GeologicFeatureTile caveTile = new GeologicFeatureTile();
                                    caveTile.Type = GeologicFeatureTile.GeoFeatureType.CaveEntrance;
                                    caveTile.CoordX = xx;
                                    caveTile.CoordY = yy;
                                    caveTile.Description = "Cave Entrance";
                                    caveTile.SpritePath = SelectSprite(caveTile);
                                    gfController.CaveEntranceTiles[xx, yy] = caveTile;
                                }
                            }
                        }
                        break;
                    // North-east adds one to both x and y, so both upper bounds are checked.
                    case WaterFeatureTile.WaterFlow.NorthEast:
                        if (y + 1 < height && x + 1 < width)
                        {
                            xx = x + 1;
                            yy = y + 1;
                            if (wfController.RiverTiles[xx, yy] == null && wfController.LakeTiles[xx, yy] == null && heightMap[xx, yy] > 0.45f && heightMap[xx, yy] < 0.7f)
                            {
                                GeologicFeatureTile newTile = new GeologicFeatureTile();
                                newTile.Type = GeologicFeatureTile.GeoFeatureType.Sinkhole;
                                newTile.CoordX = xx;
                                newTile.CoordY = yy;
                                newTile.BelongsTo = "Sink Hole -" + xx + ":" + yy;
                                newTile.Description = "Sink Hole";
                                newTile.SpritePath = SelectSprite(newTile);
                                gfController.SinkholeTiles[xx, yy] = newTile;
                                // Same one-in-four cave roll as the north case.
                                if (gfController.RNG.Next(-10000, 10000) < -5000)
                                {
                                    GeologicFeatureTile caveTile = new GeologicFeatureTile();
                                    caveTile.Type = GeologicFeatureTile.GeoFeatureType.CaveEntrance;
                                    caveTile.CoordX = xx;
                                    caveTile.CoordY = yy;
                                    caveTile.Description = "Cave Entrance";
                                    caveTile.SpritePath = SelectSprite(caveTile);
                                    gfController.CaveEntranceTiles[xx, yy] = caveTile;
                                }
                            }
                        }
                        break;
                    // East adds one to x. The step is skipped on the last column.
                    case WaterFeatureTile.WaterFlow.East:
                        if (x + 1 < width)
                        {
                            xx = x + 1;
                            yy = y;
                            if (wfController.RiverTiles[xx, yy] == null && wfController.LakeTiles[xx, yy] == null && heightMap[xx, yy] > 0.45f && heightMap[xx, yy] < 0.7f)
                            {
                                GeologicFeatureTile newTile = new GeologicFeatureTile();
                                newTile.Type = GeologicFeatureTile.GeoFeatureType.Sinkhole;
                                newTile.CoordX = xx;
                                newTile.CoordY = yy;
                                newTile.BelongsTo = "Sink Hole -" + xx + ":" + yy;
                                newTile.Description = "Sink Hole";
                                newTile.SpritePath = SelectSprite(newTile);
                                gfController.SinkholeTiles[xx, yy] = newTile;
                                if (gfController.RNG.Next(-10000, 10000) < -5000)
                                {
                                    GeologicFeatureTile caveTile = new GeologicFeatureTile();
                                    caveTile.Type = GeologicFeatureTile.GeoFeatureType.CaveEntrance;
                                    caveTile.CoordX = xx;
                                    caveTile.CoordY = yy;
                                    caveTile.Description = "Cave Entrance";
                                    caveTile.SpritePath = SelectSprite(caveTile);
                                    gfController.CaveEntranceTiles[xx, yy] = caveTile;
                                }
                            }
                        }
                        break;
                    // South-east adds one to x and subtracts one from y, so the last column and
                    // the bottom row are both excluded.
                    case WaterFeatureTile.WaterFlow.SouthEast:
                        if (y - 1 >= 0 && x + 1 < width)
                        {
                            xx = x + 1;
                            yy = y - 1;
                            if (wfController.RiverTiles[xx, yy] == null && wfController.LakeTiles[xx, yy] == null && heightMap[xx, yy] > 0.45f && heightMap[xx, yy] < 0.7f)
                            {
                                GeologicFeatureTile newTile = new GeologicFeatureTile();
                                newTile.Type = GeologicFeatureTile.GeoFeatureType.Sinkhole;
                                newTile.CoordX = xx;
                                newTile.CoordY = yy;
                                newTile.BelongsTo = "Sink Hole -" + xx + ":" + yy;
                                newTile.Description = "Sink Hole";
                                newTile.SpritePath = SelectSprite(newTile);
                                gfController.SinkholeTiles[xx, yy] = newTile;
                                if (gfController.RNG.Next(-10000, 10000) < -5000)
                                {
                                    GeologicFeatureTile caveTile = new GeologicFeatureTile();
                                    caveTile.Type = GeologicFeatureTile.GeoFeatureType.CaveEntrance;
                                    caveTile.CoordX = xx;
                                    caveTile.CoordY = yy;
                                    caveTile.Description = "Cave Entrance";
                                    caveTile.SpritePath = SelectSprite(caveTile);
                                    gfController.CaveEntranceTiles[xx, yy] = caveTile;
                                }
                            }
                        }
                        break;
                    // South subtracts one from y. The step is skipped on row 0.
                    case WaterFeatureTile.WaterFlow.South:
                        if (y - 1 >= 0)
                        {
                            xx = x;
                            yy = y - 1;
                            if (wfController.RiverTiles[xx, yy] == null && wfController.LakeTiles[xx, yy] == null && heightMap[xx, yy] > 0.45f && heightMap[xx, yy] < 0.7f)
                            {
                                GeologicFeatureTile newTile = new GeologicFeatureTile();
                                newTile.Type = GeologicFeatureTile.GeoFeatureType.Sinkhole;
                                newTile.CoordX = xx;
                                newTile.CoordY = yy;
                                newTile.BelongsTo = "Sink Hole -" + xx + ":" + yy;
                                newTile.Description = "Sink Hole";
                                newTile.SpritePath = SelectSprite(newTile);
                                gfController.SinkholeTiles[xx, yy] = newTile;
                                if (gfController.RNG.Next(-10000, 10000) < -5000)
                                {
                                    GeologicFeatureTile caveTile = new GeologicFeatureTile();
                                    caveTile.Type = GeologicFeatureTile.GeoFeatureType.CaveEntrance;
                                    caveTile.CoordX = xx;
                                    caveTile.CoordY = yy;
                                    caveTile.Description = "Cave Entrance";
                                    caveTile.SpritePath = SelectSprite(caveTile);
                                    gfController.CaveEntranceTiles[xx, yy] = caveTile;
                                }
                            }
                        }
                        break;
                    // South-west subtracts one from both x and y, so column 0 and row 0 are
                    // excluded.
                    case WaterFeatureTile.WaterFlow.SouthWest:
                        if (y - 1 >= 0 && x - 1 >= 0)
                        {
                            xx = x - 1;
                            yy = y - 1;
                            if (wfController.RiverTiles[xx, yy] == null && wfController.LakeTiles[xx, yy] == null && heightMap[xx, yy] > 0.45f && heightMap[xx, yy] < 0.7f)
                            {
                                GeologicFeatureTile newTile = new GeologicFeatureTile();
                                newTile.Type = GeologicFeatureTile.GeoFeatureType.Sinkhole;
                                newTile.CoordX = xx;
                                newTile.CoordY = yy;
                                newTile.BelongsTo = "Sink Hole -" + xx + ":" + yy;
                                newTile.Description = "Sink Hole";
                                newTile.SpritePath = SelectSprite(newTile);
                                gfController.SinkholeTiles[xx, yy] = newTile;
                                if (gfController.RNG.Next(-10000, 10000) < -5000)
                                {
                                    GeologicFeatureTile caveTile = new GeologicFeatureTile();
                                    caveTile.Type = GeologicFeatureTile.GeoFeatureType.CaveEntrance;
                                    caveTile.CoordX = xx;
                                    caveTile.CoordY = yy;
                                    caveTile.Description = "Cave Entrance";
                                    caveTile.SpritePath = SelectSprite(caveTile);
                                    gfController.CaveEntranceTiles[xx, yy] = caveTile;
                                }
                            }
                        }
                        break;
                    // West subtracts one from x. The step is skipped on column 0.
                    case WaterFeatureTile.WaterFlow.West:
                        if (x - 1 >= 0)
                        {
                            xx = x - 1;
                            yy = y;
                            if (wfController.RiverTiles[xx, yy] == null && wfController.LakeTiles[xx, yy] == null && heightMap[xx, yy] > 0.45f && heightMap[xx, yy] < 0.7f)
                            {
                                GeologicFeatureTile newTile = new GeologicFeatureTile();
                                newTile.Type = GeologicFeatureTile.GeoFeatureType.Sinkhole;
                                newTile.CoordX = xx;
                                newTile.CoordY = yy;
                                newTile.BelongsTo = "Sink Hole -" + xx + ":" + yy;
                                newTile.Description = "Sink Hole";
                                newTile.SpritePath = SelectSprite(newTile);
                                gfController.SinkholeTiles[xx, yy] = newTile;
                                if (gfController.RNG.Next(-10000, 10000) < -5000)
                                {
                                    GeologicFeatureTile caveTile = new GeologicFeatureTile();
                                    caveTile.Type = GeologicFeatureTile.GeoFeatureType.CaveEntrance;
                                    caveTile.CoordX = xx;
                                    caveTile.CoordY = yy;
                                    caveTile.Description = "Cave Entrance";
                                    caveTile.SpritePath = SelectSprite(caveTile);
                                    gfController.CaveEntranceTiles[xx, yy] = caveTile;
                                }
                            }
                        }
                        break;
                    // North-west subtracts one from x and adds one to y, so column 0 and the top
                    // row are excluded.
                    case WaterFeatureTile.WaterFlow.NorthWest:
                        if (x - 1 >= 0 && y + 1 < height)
                        {
                            xx = x - 1;
                            yy = y + 1;
                            if (wfController.RiverTiles[xx, yy] == null && wfController.LakeTiles[xx, yy] == null && heightMap[xx, yy] > 0.45f && heightMap[xx, yy] < 0.7f)
                            {
                                GeologicFeatureTile newTile = new GeologicFeatureTile();
                                newTile.Type = GeologicFeatureTile.GeoFeatureType.Sinkhole;
                                newTile.CoordX = xx;
                                newTile.CoordY = yy;
                                newTile.BelongsTo = "Sink Hole -" + xx + ":" + yy;
                                newTile.Description = "Sink Hole";
                                newTile.SpritePath = SelectSprite(newTile);
                                gfController.SinkholeTiles[xx, yy] = newTile;
                                if (gfController.RNG.Next(-10000, 10000) < -5000)
                                {
                                    GeologicFeatureTile caveTile = new GeologicFeatureTile();
                                    caveTile.Type = GeologicFeatureTile.GeoFeatureType.CaveEntrance;
                                    caveTile.CoordX = xx;
                                    caveTile.CoordY = yy;
                                    caveTile.Description = "Cave Entrance";
                                    caveTile.SpritePath = SelectSprite(caveTile);
                                    gfController.CaveEntranceTiles[xx, yy] = caveTile;
                                }
                            }
                        }
                        break;
                    // Any other Flow value places nothing.
                    default:
                        break;
                }
            }
        }
        // Logged once, after both the grid pass and the river-end stage have finished.
        Debug.Log("Water Based Geologic Features Generated");

    }

    /// <summary>
    /// Adds features that depend on biome together with river data. Large rivers cut canyons in
    /// arid badlands and valleys on plains. River cells inside any valley become vales in forest
    /// and taiga biomes, and desert plains away from rivers become dunes. Writes to CanyonTiles and
    /// ValleyTiles replace any tile the elevation pass left at the same cell.
    /// </summary>
    private void GenerateBiomeBasedFeatures()
    {
        for (int x = 0; x < width; x++)
        {
            for (int y = 0; y < height; y++)
            {
                // Cells that hold a river tile never become dunes, because the dune test sits in
                // the else branch.
                if (wfController.RiverTiles[x,y] != null)
                {
                    // Only River-type tiles are considered here. Other water feature types on the
                    // river array get nothing from this block.
                    if (wfController.RiverTiles[x,y].Type == WaterFeatureTile.WaterFeatureType.River)
                    {
                        // Creeks, and any size other than River or GrandRiver, cut neither canyons
                        // nor valleys.
                        if (wfController.RiverTiles[x,y].Size == WaterFeatureTile.RiverSize.River || wfController.RiverTiles[x,y].Size == WaterFeatureTile.RiverSize.GrandRiver)
                        {
                            // Arid badlands along a large river become canyons, grouped later with
                            // the elevation-pass canyons by DefineCanyons.
                            if (world.WorldMap[x,y].BiomeClass == WorldTile.TileBiome.AridBadlands)
                            {
                                GeologicFeatureTile newTile = new GeologicFeatureTile();
                                newTile.Type = GeologicFeatureTile.GeoFeatureType.Canyon;
                                newTile.CoordX = x;
                                newTile.CoordY = y;
                                newTile.Description = "Canyon";
                                gfController.CanyonTiles[x, y] = newTile;

                                // Below 0 is the lower half of the range, about one chance in two.
                                // That is far higher than the one-in-twenty chance for canyons
                                // found from relief.
                                if (gfController.RNG.Next(-10000, 10000) < 0 && heightMap[x, y] > 0.4f)
                                {
                                    GeologicFeatureTile caveTile = new GeologicFeatureTile();
                                    caveTile.Type = GeologicFeatureTile.GeoFeatureType.CaveEntrance;
                                    caveTile.CoordX = x;
                                    caveTile.CoordY = y;
                                    caveTile.Description = "Cave Entrance";
                                    caveTile.SpritePath = SelectSprite(caveTile);
                                    gfController.CaveEntranceTiles[x, y] = caveTile;
                                }
                            }
                            else if(world.WorldMap[x,y].HeightClass == WorldTile.TileElevation.Plains)
                            {
                                GeologicFeatureTile newTile = new GeologicFeatureTile();
                                newTile.Type = GeologicFeatureTile.GeoFeatureType.Valley;
                                newTile.CoordX = x;
                                newTile.CoordY = y;
                                newTile.Description = "Valley";
                                gfController.ValleyTiles[x, y] = newTile;
                            }
                        }

                        // This check runs after the block above, so it sees valleys from the
                        // elevation pass as well as any valley just added for this cell.
                        if (gfController.ValleyTiles[x,y] != null)
                        {
                            // Only these four forest and taiga biomes turn a valley river cell
                            // into a vale. The valley tile is kept, and the vale is added in its
                            // own array.
                            if(world.WorldMap[x,y].BiomeClass == WorldTile.TileBiome.SeasonalForest ||
                                world.WorldMap[x,y].BiomeClass == WorldTile.TileBiome.TemperateRainforest ||
                                world.WorldMap[x,y].BiomeClass == WorldTile.TileBiome.TropicalRainforest ||
                                world.WorldMap[x,y].BiomeClass == WorldTile.TileBiome.Taiga)
                            {
                                GeologicFeatureTile newTile = new GeologicFeatureTile();
                                newTile.Type = GeologicFeatureTile.GeoFeatureType.Vale;
                                newTile.CoordX = x;
                                newTile.CoordY = y;
                                newTile.Description = "Vale";
                                gfController.ValeTiles[x, y] = newTile;
                            }
                        }
                    }
                }
                else if (world.WorldMap[x,y].BiomeClass == WorldTile.TileBiome.Desert && world.WorldMap[x,y].HeightClass == WorldTile.TileElevation.Plains)
                {
                    GeologicFeatureTile newTile = new GeologicFeatureTile();
                    newTile.Type = GeologicFeatureTile.GeoFeatureType.Dune;
                    newTile.CoordX = x;
                    newTile.CoordY = y;
                    newTile.Description = "Dune";
                    newTile.SpritePath = SelectSprite(newTile);
                    gfController.DuneTiles[x, y] = newTile;
                }

            }
        }
    }
    /// <summary>
    /// Returns a random sprite path for the tile's Type from gfController.geologicFeatureClasses,
    /// or null when no entry has that Type. The first matching entry is the one used. A call that
    /// finds a match takes one draw from the shared RNG, so every sprite pick shifts the cave rolls
    /// that follow it.
    /// </summary>
    private string SelectSprite(GeologicFeatureTile tile)
    {
        string path = null;
        for (int i = 0; i < gfController.geologicFeatureClasses.Length; i++)
        {
            if (tile.Type == gfController.geologicFeatureClasses[i].Type)
            {
                string[] spritePaths = gfController.geologicFeatureClasses[i].SpritePaths;
                // The array length is the upper bound of the draw. An entry with an empty
                // SpritePaths array cannot be indexed, so every entry a tile Type can match needs
                // at least one path.
                int max = spritePaths.Length;
                int choice = gfController.RNG.Next(0, max);
                path = spritePaths[choice];
                // Stops at the first match, so later entries with the same Type are never
                // consulted.
                break;
            }
        }
        // A null path is logged with the tile's coordinates and description and then returned.
        // Callers store it in SpritePath without checking it.
        if (path == null)
        {
            Debug.Log("No Sprite Was Chosen For GeologicFeatureTile: " + tile.CoordX + ":" + tile.CoordY + ":" + tile.Description);
        }
        return path;
    }

    /// <summary>
    /// True when at least one of the four cardinal neighbours is more than 0.15 below the cell.
    /// Neighbours off the map are skipped, so an edge cell is judged only on the neighbours it has.
    /// Example: a cell at 0.60 with its east neighbour at 0.40 is a cliff, and with that neighbour
    /// at 0.50 it is not.
    /// </summary>
    private bool CheckForCliff(int x, int y)
    {
        bool returnCliff = false;
        if (x-1 >= 0)
        {
            if (heightMap[x-1,y] < heightMap[x,y] - 0.15f)
            {
                returnCliff = true;
            }
        }
        if (y - 1 >= 0)
        {
            if (heightMap[x, y-1] < heightMap[x, y] - 0.15f)
            {
                returnCliff = true;
            }
        }
        if (x + 1 < width)
        {
            if (heightMap[x+1, y] < heightMap[x, y] - 0.15f)
            {
                returnCliff = true;
            }
        }
        if (y + 1 < height)
        {
            if (heightMap[x, y+1] < heightMap[x, y] - 0.15f)
            {
                returnCliff = true;
            }
        }
        // The flag is only ever set to true, so the result is the logical OR of the four
        // directional tests.
        return returnCliff;
    }

    /// <summary>
    /// True when the cell lies more than 0.15 below both cells of an opposite pair, either west and
    /// east or south and north. On the map edge the pair across that axis is incomplete, so the
    /// cell can qualify only through the other axis. Example: centre 0.40 with west 0.60 and east
    /// 0.58 qualifies, and with east at 0.52 it does not.
    /// </summary>
    private bool CheckForCanyon(int x, int y)
    {
        bool returnCanyon = false;
        // Short-circuit evaluation means the bounds test runs before the index is read, so x - 1
        // is never used when x is 0.
        if (x-1 >= 0 && heightMap[x-1, y] > heightMap[x, y] + 0.15f)
        {
            if (x+1 < width && heightMap[x+1,y] > heightMap[x,y] + 0.15f)
            {
                returnCanyon = true;
            }
        }
        // The north-south pair is tested independently, so a trough along either axis is enough.
        if (y - 1 >= 0 && heightMap[x, y-1] > heightMap[x, y] + 0.15f)
        {
            if (y + 1 < height && heightMap[x, y+1] > heightMap[x, y] + 0.15f)
            {
                returnCanyon = true;
            }
        }
        return returnCanyon;
    }

    /// <summary>
    /// Same shape as CheckForCanyon, but with a margin of 0.05. Example: centre 0.50 with west 0.60
    /// and east 0.58 is a valley but not a canyon, because a canyon would need both neighbours
    /// above 0.65.
    /// </summary>
    private bool CheckForValley(int x, int y)
    {
        bool returnValley = false;
        if (x - 1 >= 0 && heightMap[x - 1, y] > heightMap[x, y] + 0.05f)
        {
            if (x + 1 < width && heightMap[x + 1, y] > heightMap[x, y] + 0.05f)
            {
                returnValley = true;
            }
        }
        if (y - 1 >= 0 && heightMap[x, y - 1] > heightMap[x, y] + 0.05f)
        {
            if (y + 1 < height && heightMap[x, y + 1] > heightMap[x, y] + 0.05f)
            {
                returnValley = true;
            }
        }
        return returnValley;
    }

    /// <summary>
    /// Counts cardinal neighbours above 0.4 and returns true only when exactly three are. Off-map
    /// neighbours are not counted. An edge cell therefore needs all three of its in-map neighbours
    /// high, and a corner cell, with only two neighbours, can never be a bay.
    /// </summary>
    private bool CheckForBay(int x, int y)
    {
        bool returnBay = false;
        int match = 0;
        if (x-1 >= 0)
        {
            if (heightMap[x-1, y] > 0.4f)
            {
                match++;
            }
        }
        if (y - 1 >= 0)
        {
            if (heightMap[x, y - 1] > 0.4f)
            {
                match++;
            }
        }
        if (x + 1 < width)
        {
            if (heightMap[x + 1, y] > 0.4f)
            {
                match++;
            }
        }
        if (y + 1 < height)
        {
            if (heightMap[x, y + 1] > 0.4f)
            {
                match++;
            }
        }

        // Exactly three are required. A cell with land on all four sides fails this test and is
        // then tested as a straight by the caller.
        if (match == 3)
        {
            returnBay = true;
        }
        return returnBay;
    }

    /// <summary>
    /// True when the west and east neighbours are both above 0.4. The north-south pair is tested
    /// only in the else branch, which runs only when x is 0. For every other column the result
    /// depends on west and east alone, and the last column, which has no east neighbour, always
    /// gives false.
    /// </summary>
    private bool CheckForStraight(int x, int y)
    {
        bool returnStraight = false;
        if (x-1 >= 0)
        {
            if (heightMap[x-1,y] > 0.4f)
            {
                if (x+1 < width && heightMap[x+1,y] > 0.4f)
                {
                    returnStraight = true;
                }
            }
        }
        else
        {
            // Reached only for column 0, which has no west neighbour, so the north and south pair
            // is used there instead.
            if (y - 1 >= 0 && heightMap[x, y - 1] > 0.4f)
            {
                if (y + 1 < height && heightMap[x, y + 1] > 0.4f)
                {
                    returnStraight = true;
                }
            }
        }
        return returnStraight;
    }

    /// <summary>
    /// Mirror of CheckForBay: counts cardinal neighbours below 0.4 and returns true for exactly
    /// three. A neighbour at exactly 0.4 counts neither as sea here nor as land in CheckForBay.
    /// </summary>
    private bool CheckForCape(int x, int y)
    {
        bool returnCape = false;
        int match = 0;
        if (x - 1 >= 0)
        {
            if (heightMap[x - 1, y] < 0.4f)
            {
                match++;
            }
        }
        if (y - 1 >= 0)
        {
            if (heightMap[x, y - 1] < 0.4f)
            {
                match++;
            }
        }
        if (x + 1 < width)
        {
            if (heightMap[x + 1, y] < 0.4f)
            {
                match++;
            }
        }
        if (y + 1 < height)
        {
            if (heightMap[x, y + 1] < 0.4f)
            {
                match++;
            }
        }
        if (match == 3)
        {
            returnCape = true;
        }
        return returnCape;
    }

    /// <summary>
    /// True if any in-map cardinal neighbour is below 0.4. Diagonals are ignored, and off-map cells
    /// do not count as sea, so the map border alone never makes a river cell a mouth.
    /// </summary>
    private bool CheckForNeighboringSea(int x, int y)
    {
        bool returnSea = false;
        if (x - 1 >= 0)
        {
            if (heightMap[x - 1, y] < 0.4f)
            {
                returnSea = true;
            }
        }
        if (y - 1 >= 0)
        {
            if (heightMap[x, y - 1] < 0.4f)
            {
                returnSea = true;
            }
        }
        if (x + 1 < width)
        {
            if (heightMap[x + 1, y] < 0.4f)
            {
                returnSea = true;
            }
        }
        if (y + 1 < height)
        {
            if (heightMap[x, y + 1] < 0.4f)
            {
                returnSea = true;
            }
        }
        return returnSea;
    }

    /// <summary>
    /// Groups each per-cell feature array into named regions. Each call reads and labels only its
    /// own array and appends only to its own list, so reordering the calls changes only the order
    /// of log messages. Mesa, plateau, summit, bay, straight, cape, river-mouth, ravine, flood
    /// plain, geyser, hot spring, volcano and sinkhole arrays are not grouped here.
    /// </summary>
    private void DefineGeologicalRegions()
    {
        DefineAlpineGlaciers();
        DefineCanyons();
        DefineCaveSystems();
        DefineCliffs();
        DefineFaultLines();
        DefineHills();
        DefinePlains();
        DefineValleys();
        DefineVales();
        DefineMountainRanges();
        DefineDunes();
    }

    /// <summary>
    /// Flood-fills AlpineGlacierTiles into Glacier regions. The outer scan runs over x and then y,
    /// and each tile not yet labelled starts a region named 'Glacier ' plus a running count. The
    /// fill grows in passes: each pass labels every unlabelled tile in NeighborTiles and gathers
    /// its unlabelled eight-way neighbours, which join NeighborTiles for the next pass. At most 26
    /// passes run, so tiles more than 25 steps from the seed are left for later seeds and form
    /// separate glaciers.
    /// </summary>
    private void DefineAlpineGlaciers()
    {
        // Holds every tile this method has labelled, across all glaciers, so a tile can belong to
        // only one. Each Contains call scans the whole list, so the cost grows with the number of
        // labelled tiles.
        List<GeologicFeatureTile> FeaturesMapped = new List<GeologicFeatureTile>();
        // Increases only when a glacier is created, so the names run 0, 1, 2 and so on without
        // gaps.
        int AlpineGlacierCount = 0;
        for (int x = 0; x < width; x++)
        {
            for (int y = 0; y < height; y++)
            {
                // The seed is the first unlabelled tile of its connected group in scan order.
                // Tiles already labelled through an earlier seed are skipped.
                if (gfController.AlpineGlacierTiles[x,y] != null && FeaturesMapped.Contains(gfController.AlpineGlacierTiles[x,y]) == false)
                {
                    List<GeologicFeatureTile> featureTiles = new List<GeologicFeatureTile>();
                    // Accumulates across all passes and is never cleared. The merge below copies
                    // only the tiles not already in NeighborTiles.
                    List<GeologicFeatureTile> newNeighs = new List<GeologicFeatureTile>();
                    string glacierName = "Glacier " + AlpineGlacierCount;
                    // Every tile reached so far, labelled or not. It is appended to only between
                    // passes.
                    List<GeologicFeatureTile> NeighborTiles = new List<GeologicFeatureTile>();
                    NeighborTiles.Add(gfController.AlpineGlacierTiles[x,y]);
                    // Starts true so the first pass runs. Each pass resets it and sets it again
                    // only if a new neighbour was found, so the loop ends after a pass that finds
                    // none.
                    bool newNeighborTiles = true;
                    // Counts passes for the cap further down.
                    int runEscape = 0;
                    while (newNeighborTiles)
                    {
                        newNeighborTiles = false;
                        // Nothing is added to NeighborTiles inside this loop, and new finds go to
                        // newNeighs instead, because adding to a List during foreach throws
                        // InvalidOperationException.
                        foreach (GeologicFeatureTile neighborTile in NeighborTiles)
                        {
                            // Tiles labelled in an earlier pass are visited again on every pass
                            // but skipped here.
                            if (FeaturesMapped.Contains(gfController.AlpineGlacierTiles[neighborTile.CoordX,neighborTile.CoordY]) == false)
                            {
                                // BelongsTo is set on the tile object held in the controller's
                                // array, so the region name can be read back from
                                // AlpineGlacierTiles.
                                gfController.AlpineGlacierTiles[neighborTile.CoordX, neighborTile.CoordY].BelongsTo = glacierName;
                                featureTiles.Add(gfController.AlpineGlacierTiles[neighborTile.CoordX,neighborTile.CoordY]);
                                FeaturesMapped.Add(gfController.AlpineGlacierTiles[neighborTile.CoordX,neighborTile.CoordY]);

                                //  Cardinal Neightbors
                                if (neighborTile.CoordX + 1 < width)
                                {
                                    // A neighbour joins when it exists, has the same Type and is
                                    // not yet labelled. Every tile this class stores in
                                    // AlpineGlacierTiles has type AlpineGlacier, so for those
                                    // tiles the Type test always passes.
                                    if (gfController.AlpineGlacierTiles[neighborTile.CoordX+1, neighborTile.CoordY] != null && gfController.AlpineGlacierTiles[neighborTile.CoordX + 1, neighborTile.CoordY].Type == neighborTile.Type && FeaturesMapped.Contains(gfController.AlpineGlacierTiles[neighborTile.CoordX + 1, neighborTile.CoordY]) == false)
                                    {
                                        newNeighs.Add(gfController.AlpineGlacierTiles[neighborTile.CoordX + 1, neighborTile.CoordY]);
                                        newNeighborTiles = true;
                                    }
                                }
                                if (neighborTile.CoordX-1 >= 0)
                                {
                                    if (gfController.AlpineGlacierTiles[neighborTile.CoordX - 1, neighborTile.CoordY] != null && gfController.AlpineGlacierTiles[neighborTile.CoordX - 1, neighborTile.CoordY].Type == neighborTile.Type && FeaturesMapped.Contains(gfController.AlpineGlacierTiles[neighborTile.CoordX - 1, neighborTile.CoordY]) == false)
                                    {
                                        newNeighs.Add(gfController.AlpineGlacierTiles[neighborTile.CoordX - 1, neighborTile.CoordY]);
                                        newNeighborTiles = true;
                                    }
                                }                                
                                if (neighborTile.CoordY+1 < height)
                                {
                                    if (gfController.AlpineGlacierTiles[neighborTile.CoordX, neighborTile.CoordY + 1] != null && gfController.AlpineGlacierTiles[neighborTile.CoordX, neighborTile.CoordY + 1].Type == neighborTile.Type && FeaturesMapped.Contains(gfController.AlpineGlacierTiles[neighborTile.CoordX, neighborTile.CoordY + 1]) == false)
                                    {
                                        newNeighs.Add(gfController.AlpineGlacierTiles[neighborTile.CoordX, neighborTile.CoordY + 1]);
                                        newNeighborTiles = true;
                                    }
                                }                                
                                if (neighborTile.CoordY-1 >= 0)
                                {
                                    if (gfController.AlpineGlacierTiles[neighborTile.CoordX, neighborTile.CoordY - 1] != null && gfController.AlpineGlacierTiles[neighborTile.CoordX, neighborTile.CoordY - 1].Type == neighborTile.Type && FeaturesMapped.Contains(gfController.AlpineGlacierTiles[neighborTile.CoordX, neighborTile.CoordY - 1]) == false)
                                    {
                                        newNeighs.Add(gfController.AlpineGlacierTiles[neighborTile.CoordX, neighborTile.CoordY - 1]);
                                        newNeighborTiles = true;
                                    }
                                }
                                //  Diagonal Neighbors
                                if (neighborTile.CoordX+1 < width && neighborTile.CoordY+1 < height)
                                {
                                    // Corner-touching cells are also joined, so two glacier cells
                                    // that meet only diagonally belong to one glacier.
                                    if (gfController.AlpineGlacierTiles[neighborTile.CoordX + 1, neighborTile.CoordY + 1] != null && gfController.AlpineGlacierTiles[neighborTile.CoordX + 1, neighborTile.CoordY + 1].Type == neighborTile.Type && FeaturesMapped.Contains(gfController.AlpineGlacierTiles[neighborTile.CoordX + 1, neighborTile.CoordY + 1]) == false)
                                    {
                                        newNeighs.Add(gfController.AlpineGlacierTiles[neighborTile.CoordX + 1, neighborTile.CoordY + 1]);
                                        newNeighborTiles = true;
                                    }
                                }
                                if (neighborTile.CoordX-1 >= 0 && neighborTile.CoordY-1 >= 0)
                                {
                                    if (gfController.AlpineGlacierTiles[neighborTile.CoordX - 1, neighborTile.CoordY - 1] != null && gfController.AlpineGlacierTiles[neighborTile.CoordX - 1, neighborTile.CoordY - 1].Type == neighborTile.Type && FeaturesMapped.Contains(gfController.AlpineGlacierTiles[neighborTile.CoordX - 1, neighborTile.CoordY - 1]) == false)
                                    {
                                        newNeighs.Add(gfController.AlpineGlacierTiles[neighborTile.CoordX - 1, neighborTile.CoordY - 1]);
                                        newNeighborTiles = true;
                                    }
                                }                                
                                if (neighborTile.CoordX+1 < width && neighborTile.CoordY-1 >= 0)
                                {
                                    if (gfController.AlpineGlacierTiles[neighborTile.CoordX + 1, neighborTile.CoordY - 1] != null && gfController.AlpineGlacierTiles[neighborTile.CoordX + 1, neighborTile.CoordY - 1].Type == neighborTile.Type && FeaturesMapped.Contains(gfController.AlpineGlacierTiles[neighborTile.CoordX + 1, neighborTile.CoordY - 1]) == false)
                                    {
                                        newNeighs.Add(gfController.AlpineGlacierTiles[neighborTile.CoordX + 1, neighborTile.CoordY - 1]);
                                        newNeighborTiles = true;
                                    }
                                }                                
                                if (neighborTile.CoordX-1 >= 0 && neighborTile.CoordY+1 < height)
                                {
                                    if (gfController.AlpineGlacierTiles[neighborTile.CoordX - 1, neighborTile.CoordY + 1] != null && gfController.AlpineGlacierTiles[neighborTile.CoordX - 1, neighborTile.CoordY + 1].Type == neighborTile.Type && FeaturesMapped.Contains(gfController.AlpineGlacierTiles[neighborTile.CoordX - 1, neighborTile.CoordY + 1]) == false)
                                    {
                                        newNeighs.Add(gfController.AlpineGlacierTiles[neighborTile.CoordX - 1, neighborTile.CoordY + 1]);
                                        newNeighborTiles = true;
                                    }
                                }
                            }
                        }
                        // Adds this pass's finds to NeighborTiles, skipping duplicates, since one
                        // tile can be found from several neighbours in the same pass.
                        foreach (GeologicFeatureTile newNeigh in newNeighs)
                        {
                            if (NeighborTiles.Contains(newNeigh) == false)
                            {
                                NeighborTiles.Add(newNeigh);
                            }
                        }
                        // Counted after every pass, including the pass that labels the seed.
                        runEscape++;
                        // Example: a straight row of 30 glacier cells seeded at its west end.
                        // Passes 1 to 26 label cells 0 to 25 and the cap then stops the loop, so
                        // cells 26 to 29 later seed a second glacier.
                        if (runEscape > 25)
                        {
                            newNeighborTiles = false;
                            Debug.Log("Max Loops Hit While Defining " + glacierName);
                        }
                    }
                    // The seed is unlabelled when chosen, so the first pass always labels it, and
                    // each fill yields a region with at least that one tile.
                    if (featureTiles.Count > 0)
                    {
                        // Builds the region from the tiles labelled in this fill, under the same
                        // name written to their BelongsTo.
                        Glacier newGlacier = new Glacier(featureTiles, glacierName);
                        gfController.Glaciers.Add(newGlacier);
                        Debug.Log("Glacier Added To GFController: " + glacierName);
                        AlpineGlacierCount++;
                    }
                    else
                    {
                        Debug.LogError("No feature tiles were actually added for " + glacierName);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Groups CanyonTiles into Canyon regions by the same pass-based eight-way flood fill as
    /// DefineAlpineGlaciers. The array holds canyons found from relief in the elevation pass and
    /// canyons from large rivers in arid badlands from the biome pass, so both kinds merge when
    /// they touch. The cap here allows 51 passes, reaching 50 steps from the seed.
    /// </summary>
    private void DefineCanyons()
    {
        // Holds labelled tiles across all canyons, so each canyon tile ends up in exactly one
        // canyon region.
        List<GeologicFeatureTile> FeaturesMapped = new List<GeologicFeatureTile>();
        // Increases only when a canyon is created, giving the names 'Canyon 0', 'Canyon 1' and so
        // on.
        int CanyonCount = 0;
        for (int x = 0; x < width; x++)
        {
            for (int y = 0; y < height; y++)
            {
                // Each unlabelled canyon tile met in x-then-y order starts a new canyon. Every
                // other tile in its group lies later in that order.
                if (gfController.CanyonTiles[x, y] != null && FeaturesMapped.Contains(gfController.CanyonTiles[x, y]) == false)
                {
                    List<GeologicFeatureTile> featureTiles = new List<GeologicFeatureTile>();
                    List<GeologicFeatureTile> newNeighs = new List<GeologicFeatureTile>();
                    // The name is fixed before the fill starts and is written to every tile the
                    // fill reaches.
                    string canyonName = "Canyon " + CanyonCount;
                    List<GeologicFeatureTile> NeighborTiles = new List<GeologicFeatureTile>();
                    // The seed is the only entry in NeighborTiles at the start. Pass one labels it
                    // and gathers its neighbours.
                    NeighborTiles.Add(gfController.CanyonTiles[x, y]);
                    bool newNeighborTiles = true;
                    int runEscape = 0;
                    // Each pass pushes the labelled area one step outward in all eight directions.
                    while (newNeighborTiles)
                    {
                        newNeighborTiles = false;
                        // Iterates NeighborTiles without changing it, since new finds wait in
                        // newNeighs until the pass ends.
                        foreach (GeologicFeatureTile neighborTile in NeighborTiles)
                        {
                            // A tile reached twice, through different neighbours or in a later
                            // pass, is labelled only the first time.
                            if (FeaturesMapped.Contains(gfController.CanyonTiles[neighborTile.CoordX, neighborTile.CoordY]) == false)
                            {
                                // Labels the tile, records it for this canyon, and marks it as
                                // taken so no later seed or pass claims it again.
                                gfController.CanyonTiles[neighborTile.CoordX, neighborTile.CoordY].BelongsTo = canyonName;
                                featureTiles.Add(gfController.CanyonTiles[neighborTile.CoordX, neighborTile.CoordY]);
                                FeaturesMapped.Add(gfController.CanyonTiles[neighborTile.CoordX, neighborTile.CoordY]);

                                //  Cardinal Neightbors
                                if (neighborTile.CoordX + 1 < width)
                                {
                                    // The bounds test wraps this lookup, so a tile on the last
                                    // column never reads past the array. The Type test passes for
                                    // every Canyon-type tile this class writes into CanyonTiles.
                                    if (gfController.CanyonTiles[neighborTile.CoordX + 1, neighborTile.CoordY] != null && gfController.CanyonTiles[neighborTile.CoordX + 1, neighborTile.CoordY].Type == neighborTile.Type && FeaturesMapped.Contains(gfController.CanyonTiles[neighborTile.CoordX + 1, neighborTile.CoordY]) == false)
                                    {
                                        newNeighs.Add(gfController.CanyonTiles[neighborTile.CoordX + 1, neighborTile.CoordY]);
                                        newNeighborTiles = true;
                                    }
                                }
                                if (neighborTile.CoordX - 1 >= 0)
                                {
                                    if (gfController.CanyonTiles[neighborTile.CoordX - 1, neighborTile.CoordY] != null && gfController.CanyonTiles[neighborTile.CoordX - 1, neighborTile.CoordY].Type == neighborTile.Type && FeaturesMapped.Contains(gfController.CanyonTiles[neighborTile.CoordX - 1, neighborTile.CoordY]) == false)
                                    {
                                        newNeighs.Add(gfController.CanyonTiles[neighborTile.CoordX - 1, neighborTile.CoordY]);
                                        newNeighborTiles = true;
                                    }
                                }
                                if (neighborTile.CoordY + 1 < height)
                                {
                                    if (gfController.CanyonTiles[neighborTile.CoordX, neighborTile.CoordY + 1] != null && gfController.CanyonTiles[neighborTile.CoordX, neighborTile.CoordY + 1].Type == neighborTile.Type && FeaturesMapped.Contains(gfController.CanyonTiles[neighborTile.CoordX, neighborTile.CoordY + 1]) == false)
                                    {
                                        newNeighs.Add(gfController.CanyonTiles[neighborTile.CoordX, neighborTile.CoordY + 1]);
                                        newNeighborTiles = true;
                                    }
                                }
                                if (neighborTile.CoordY - 1 >= 0)
                                {
                                    if (gfController.CanyonTiles[neighborTile.CoordX, neighborTile.CoordY - 1] != null && gfController.CanyonTiles[neighborTile.CoordX, neighborTile.CoordY - 1].Type == neighborTile.Type && FeaturesMapped.Contains(gfController.CanyonTiles[neighborTile.CoordX, neighborTile.CoordY - 1]) == false)
                                    {
                                        newNeighs.Add(gfController.CanyonTiles[neighborTile.CoordX, neighborTile.CoordY - 1]);
                                        newNeighborTiles = true;
                                    }
                                }
                                //  Diagonal Neighbors
                                if (neighborTile.CoordX + 1 < width && neighborTile.CoordY + 1 < height)
                                {
                                    // Diagonal links are also followed, so a canyon running
                                    // diagonally across the grid stays in one region.
                                    if (gfController.CanyonTiles[neighborTile.CoordX + 1, neighborTile.CoordY + 1] != null && gfController.CanyonTiles[neighborTile.CoordX + 1, neighborTile.CoordY + 1].Type == neighborTile.Type && FeaturesMapped.Contains(gfController.CanyonTiles[neighborTile.CoordX + 1, neighborTile.CoordY + 1]) == false)
                                    {
                                        newNeighs.Add(gfController.CanyonTiles[neighborTile.CoordX + 1, neighborTile.CoordY + 1]);
                                        newNeighborTiles = true;
                                    }
                                }
                                if (neighborTile.CoordX - 1 >= 0 && neighborTile.CoordY - 1 >= 0)
                                {
                                    if (gfController.CanyonTiles[neighborTile.CoordX - 1, neighborTile.CoordY - 1] != null && gfController.CanyonTiles[neighborTile.CoordX - 1, neighborTile.CoordY - 1].Type == neighborTile.Type && FeaturesMapped.Contains(gfController.CanyonTiles[neighborTile.CoordX - 1, neighborTile.CoordY - 1]) == false)
                                    {
                                        newNeighs.Add(gfController.CanyonTiles[neighborTile.CoordX - 1, neighborTile.CoordY - 1]);
                                        newNeighborTiles = true;
                                    }
                                }
                                if (neighborTile.CoordX + 1 < width && neighborTile.CoordY - 1 >= 0)
                                {
                                    if (gfController.CanyonTiles[neighborTile.CoordX + 1, neighborTile.CoordY - 1] != null && gfController.CanyonTiles[neighborTile.CoordX + 1, neighborTile.CoordY - 1].Type == neighborTile.Type && FeaturesMapped.Contains(gfController.CanyonTiles[neighborTile.CoordX + 1, neighborTile.CoordY - 1]) == false)
                                    {
                                        newNeighs.Add(gfController.CanyonTiles[neighborTile.CoordX + 1, neighborTile.CoordY - 1]);
                                        newNeighborTiles = true;
                                    }
                                }
                                if (neighborTile.CoordX - 1 >= 0 && neighborTile.CoordY + 1 < height)
                                {
                                    if (gfController.CanyonTiles[neighborTile.CoordX - 1, neighborTile.CoordY + 1] != null && gfController.CanyonTiles[neighborTile.CoordX - 1, neighborTile.CoordY + 1].Type == neighborTile.Type && FeaturesMapped.Contains(gfController.CanyonTiles[neighborTile.CoordX - 1, neighborTile.CoordY + 1]) == false)
                                    {
                                        newNeighs.Add(gfController.CanyonTiles[neighborTile.CoordX - 1, neighborTile.CoordY + 1]);
                                        newNeighborTiles = true;
                                    }
                                }
                            }
                        }
                        // Merges the finds into NeighborTiles. The Contains check stops a tile
                        // found from two sides from being listed twice.
                        foreach (GeologicFeatureTile newNeigh in newNeighs)
                        {
                            if (NeighborTiles.Contains(newNeigh) == false)
                            {
                                NeighborTiles.Add(newNeigh);
                            }
                        }
                        // Counts the pass just finished.
                        runEscape++;
                        // Example: a straight row of 60 canyon cells seeded at its west end.
                        // Passes 1 to 51 label cells 0 to 50 and the cap then stops the loop, so
                        // cells 51 to 59 later start 'Canyon 1'.
                        if (runEscape > 50)
                        {
                            newNeighborTiles = false;
                            Debug.Log("Max Loops Hit While Defining " + canyonName);
                        }
                    }
                    // This always holds, because the seed is labelled on the first pass, so each
                    // fill creates one canyon.
                    if (featureTiles.Count > 0)
                    {
                        // Creates the region from this fill's tiles and name, and the next line
                        // appends it to the controller's Canyons list.
                        Canyon newCanyon = new Canyon(featureTiles, canyonName);
                        gfController.Canyons.Add(newCanyon);
                        Debug.Log("Canyon Added To GFController: " + canyonName);
                        CanyonCount++;
                    }
                    else
                    {
                        Debug.LogError("No feature tiles were actually added for " + canyonName);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Groups CaveEntranceTiles into CaveSystem regions with the same eight-way flood fill. Cave
    /// entrances come from mountains, volcanic cells, relief features, fjords, ravines, sinkholes
    /// and canyons, and touching entrances from different sources join one system. The cap allows
    /// 26 passes, reaching 25 steps from the seed.
    /// </summary>
    private void DefineCaveSystems()
    {
        // Holds labelled entrances across every cave system, so each entrance belongs to exactly
        // one system.
        List<GeologicFeatureTile> FeaturesMapped = new List<GeologicFeatureTile>();
        // Increases only when a system is created, giving 'Cave System 0', 'Cave System 1' and so
        // on.
        int CaveSystemCount = 0;
        for (int x = 0; x < width; x++)
        {
            for (int y = 0; y < height; y++)
            {
                // An unlabelled entrance in x-then-y order seeds a new system. A single isolated
                // entrance becomes a system of one tile.
                if (gfController.CaveEntranceTiles[x, y] != null && FeaturesMapped.Contains(gfController.CaveEntranceTiles[x, y]) == false)
                {
                    List<GeologicFeatureTile> featureTiles = new List<GeologicFeatureTile>();
                    List<GeologicFeatureTile> newNeighs = new List<GeologicFeatureTile>();
                    // Every entrance reached by this fill gets this name in BelongsTo.
                    string caveSystemName = "Cave System " + CaveSystemCount;
                    List<GeologicFeatureTile> NeighborTiles = new List<GeologicFeatureTile>();
                    // The fill starts from the seed alone and grows outward by one step per pass.
                    NeighborTiles.Add(gfController.CaveEntranceTiles[x, y]);
                    bool newNeighborTiles = true;
                    int runEscape = 0;
                    // Ends after a pass that finds no new neighbour, or when the cap below is hit.
                    while (newNeighborTiles)
                    {
                        newNeighborTiles = false;
                        // The list is only read here. Finds are held in newNeighs until the pass
                        // ends because a List cannot be added to during foreach.
                        foreach (GeologicFeatureTile neighborTile in NeighborTiles)
                        {
                            // Entrances labelled in earlier passes are skipped on later passes.
                            if (FeaturesMapped.Contains(gfController.CaveEntranceTiles[neighborTile.CoordX, neighborTile.CoordY]) == false)
                            {
                                // Labelling, recording and marking happen together, so a tile is
                                // never left recorded but unmarked.
                                gfController.CaveEntranceTiles[neighborTile.CoordX, neighborTile.CoordY].BelongsTo = caveSystemName;
                                featureTiles.Add(gfController.CaveEntranceTiles[neighborTile.CoordX, neighborTile.CoordY]);
                                FeaturesMapped.Add(gfController.CaveEntranceTiles[neighborTile.CoordX, neighborTile.CoordY]);

                                //  Cardinal Neightbors
                                if (neighborTile.CoordX + 1 < width)
                                {
                                    // Joins the east neighbour when it holds an unlabelled
                                    // entrance. The Type test passes for every entrance this class
                                    // creates, since they are all CaveEntrance.
                                    if (gfController.CaveEntranceTiles[neighborTile.CoordX + 1, neighborTile.CoordY] != null && gfController.CaveEntranceTiles[neighborTile.CoordX + 1, neighborTile.CoordY].Type == neighborTile.Type && FeaturesMapped.Contains(gfController.CaveEntranceTiles[neighborTile.CoordX + 1, neighborTile.CoordY]) == false)
                                    {
                                        newNeighs.Add(gfController.CaveEntranceTiles[neighborTile.CoordX + 1, neighborTile.CoordY]);
                                        newNeighborTiles = true;
                                    }
                                }
                                if (neighborTile.CoordX - 1 >= 0)
                                {
                                    if (gfController.CaveEntranceTiles[neighborTile.CoordX - 1, neighborTile.CoordY] != null && gfController.CaveEntranceTiles[neighborTile.CoordX - 1, neighborTile.CoordY].Type == neighborTile.Type && FeaturesMapped.Contains(gfController.CaveEntranceTiles[neighborTile.CoordX - 1, neighborTile.CoordY]) == false)
                                    {
                                        newNeighs.Add(gfController.CaveEntranceTiles[neighborTile.CoordX - 1, neighborTile.CoordY]);
                                        newNeighborTiles = true;
                                    }
                                }
                                if (neighborTile.CoordY + 1 < height)
                                {
                                    if (gfController.CaveEntranceTiles[neighborTile.CoordX, neighborTile.CoordY + 1] != null && gfController.CaveEntranceTiles[neighborTile.CoordX, neighborTile.CoordY + 1].Type == neighborTile.Type && FeaturesMapped.Contains(gfController.CaveEntranceTiles[neighborTile.CoordX, neighborTile.CoordY + 1]) == false)
                                    {
                                        newNeighs.Add(gfController.CaveEntranceTiles[neighborTile.CoordX, neighborTile.CoordY + 1]);
                                        newNeighborTiles = true;
                                    }
                                }
                                if (neighborTile.CoordY - 1 >= 0)
                                {
                                    if (gfController.CaveEntranceTiles[neighborTile.CoordX, neighborTile.CoordY - 1] != null && gfController.CaveEntranceTiles[neighborTile.CoordX, neighborTile.CoordY - 1].Type == neighborTile.Type && FeaturesMapped.Contains(gfController.CaveEntranceTiles[neighborTile.CoordX, neighborTile.CoordY - 1]) == false)
                                    {
                                        newNeighs.Add(gfController.CaveEntranceTiles[neighborTile.CoordX, neighborTile.CoordY - 1]);
                                        newNeighborTiles = true;
                                    }
                                }                                
                                if (neighborTile.CoordY - 1 >= 0)
                                {
                                    if (gfController.CaveEntranceTiles[neighborTile.CoordX, neighborTile.CoordY - 1] != null && gfController.CaveEntranceTiles[neighborTile.CoordX, neighborTile.CoordY - 1].Type == neighborTile.Type && FeaturesMapped.Contains(gfController.CaveEntranceTiles[neighborTile.CoordX, neighborTile.CoordY - 1]) == false)
                                    {
                                        newNeighs.Add(gfController.CaveEntranceTiles[neighborTile.CoordX, neighborTile.CoordY - 1]);
                                        newNeighborTiles = true;
                                    }
                                }
                                //  Diagonal Neighbors
                                if (neighborTile.CoordX + 1 < width && neighborTile.CoordY + 1 < height)
                                {
                                    // Diagonal links join entrances that touch only at a corner.
                                    if (gfController.CaveEntranceTiles[neighborTile.CoordX + 1, neighborTile.CoordY + 1] != null && gfController.CaveEntranceTiles[neighborTile.CoordX + 1, neighborTile.CoordY + 1].Type == neighborTile.Type && FeaturesMapped.Contains(gfController.CaveEntranceTiles[neighborTile.CoordX + 1, neighborTile.CoordY + 1]) == false)
                                    {
                                        newNeighs.Add(gfController.CaveEntranceTiles[neighborTile.CoordX + 1, neighborTile.CoordY + 1]);
                                        newNeighborTiles = true;
                                    }
                                }
                                if (neighborTile.CoordX - 1 >= 0 && neighborTile.CoordY - 1 >= 0)
                                {
                                    if (gfController.CaveEntranceTiles[neighborTile.CoordX - 1, neighborTile.CoordY - 1] != null && gfController.CaveEntranceTiles[neighborTile.CoordX - 1, neighborTile.CoordY - 1].Type == neighborTile.Type && FeaturesMapped.Contains(gfController.CaveEntranceTiles[neighborTile.CoordX - 1, neighborTile.CoordY - 1]) == false)
                                    {
                                        newNeighs.Add(gfController.CaveEntranceTiles[neighborTile.CoordX - 1, neighborTile.CoordY - 1]);
                                        newNeighborTiles = true;
                                    }
                                }
                                if (neighborTile.CoordX + 1 < width && neighborTile.CoordY - 1 >= 0)
                                {
                                    if (gfController.CaveEntranceTiles[neighborTile.CoordX + 1, neighborTile.CoordY - 1] != null && gfController.CaveEntranceTiles[neighborTile.CoordX + 1, neighborTile.CoordY - 1].Type == neighborTile.Type && FeaturesMapped.Contains(gfController.CaveEntranceTiles[neighborTile.CoordX + 1, neighborTile.CoordY - 1]) == false)
                                    {
                                        newNeighs.Add(gfController.CaveEntranceTiles[neighborTile.CoordX + 1, neighborTile.CoordY - 1]);
                                        newNeighborTiles = true;
                                    }
                                }
                                if (neighborTile.CoordX - 1 >= 0 && neighborTile.CoordY + 1 < height)
                                {
                                    if (gfController.CaveEntranceTiles[neighborTile.CoordX - 1, neighborTile.CoordY + 1] != null && gfController.CaveEntranceTiles[neighborTile.CoordX - 1, neighborTile.CoordY + 1].Type == neighborTile.Type && FeaturesMapped.Contains(gfController.CaveEntranceTiles[neighborTile.CoordX - 1, neighborTile.CoordY + 1]) == false)
                                    {
                                        newNeighs.Add(gfController.CaveEntranceTiles[neighborTile.CoordX - 1, neighborTile.CoordY + 1]);
                                        newNeighborTiles = true;
                                    }
                                }
                            }
                        }
                        // Adds only entrances not already in NeighborTiles, so repeated finds do
                        // not grow the list.
                        foreach (GeologicFeatureTile newNeigh in newNeighs)
                        {
                            if (NeighborTiles.Contains(newNeigh) == false)
                            {
                                NeighborTiles.Add(newNeigh);
                            }
                        }
                        // Counts completed passes.
                        runEscape++;
                        // With the cap at 25, entrances more than 25 steps from the seed are left
                        // unlabelled and start their own system when the outer scan reaches them.
                        if (runEscape > 25)
                        {
                            newNeighborTiles = false;
                            Debug.Log("Max Loops Hit While Defining " + caveSystemName);
                        }
                    }
                    // Always true, because the seed is labelled on the first pass.
                    if (featureTiles.Count > 0)
                    {
                        // Creates the system from the labelled entrances, and the next line
                        // appends it to CaveSystems.
                        CaveSystem newCaveSystem = new CaveSystem(featureTiles, caveSystemName);
                        gfController.CaveSystems.Add(newCaveSystem);
                        Debug.Log("Cave System Added To GFController: " + caveSystemName);
                        CaveSystemCount++;
                    }
                    else
                    {
                        Debug.LogError("No feature tiles were actually added for " + caveSystemName);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Groups CliffTiles, which come only from the elevation pass, into Cliff regions by eight-way
    /// flood fill. The cap allows 51 passes, reaching 50 steps from the seed. Cliffs are kept apart
    /// from canyons and valleys because each is stored in its own array.
    /// </summary>
    private void DefineCliffs()
    {
        // Holds labelled cliff tiles across every cliff region built by this method.
        List<GeologicFeatureTile> FeaturesMapped = new List<GeologicFeatureTile>();
        // Increases only when a region is created, giving 'Cliff 0', 'Cliff 1' and so on.
        int CliffCount = 0;
        for (int x = 0; x < width; x++)
        {
            for (int y = 0; y < height; y++)
            {
                // An unlabelled cliff tile in x-then-y order seeds a new cliff region.
                if (gfController.CliffTiles[x, y] != null && FeaturesMapped.Contains(gfController.CliffTiles[x, y]) == false)
                {
                    List<GeologicFeatureTile> featureTiles = new List<GeologicFeatureTile>();
                    List<GeologicFeatureTile> newNeighs = new List<GeologicFeatureTile>();
                    // Written into BelongsTo of each tile this fill reaches.
                    string cliffName = "Cliff " + CliffCount;
                    List<GeologicFeatureTile> NeighborTiles = new List<GeologicFeatureTile>();
                    // The fill starts from the seed and adds one ring of neighbours per pass.
                    NeighborTiles.Add(gfController.CliffTiles[x, y]);
                    bool newNeighborTiles = true;
                    int runEscape = 0;
                    // Stops when a pass finds nothing new or when the pass cap is exceeded.
                    while (newNeighborTiles)
                    {
                        newNeighborTiles = false;
                        // NeighborTiles stays unchanged during the loop. New tiles are queued in
                        // newNeighs.
                        foreach (GeologicFeatureTile neighborTile in NeighborTiles)
                        {
                            // Skips tiles that an earlier pass already labelled.
                            if (FeaturesMapped.Contains(gfController.CliffTiles[neighborTile.CoordX, neighborTile.CoordY]) == false)
                            {
                                // Labels and records the tile, then marks it so no other seed or
                                // pass can take it.
                                gfController.CliffTiles[neighborTile.CoordX, neighborTile.CoordY].BelongsTo = cliffName;
                                featureTiles.Add(gfController.CliffTiles[neighborTile.CoordX, neighborTile.CoordY]);
                                FeaturesMapped.Add(gfController.CliffTiles[neighborTile.CoordX, neighborTile.CoordY]);

                                //  Cardinal Neightbors
                                if (neighborTile.CoordX + 1 < width)
                                {
                                    // Joins the east neighbour if it is an unlabelled cliff. The
                                    // bounds test keeps the last column from reading past the
                                    // array.
                                    if (gfController.CliffTiles[neighborTile.CoordX + 1, neighborTile.CoordY] != null && gfController.CliffTiles[neighborTile.CoordX + 1, neighborTile.CoordY].Type == neighborTile.Type && FeaturesMapped.Contains(gfController.CliffTiles[neighborTile.CoordX + 1, neighborTile.CoordY]) == false)
                                    {
                                        newNeighs.Add(gfController.CliffTiles[neighborTile.CoordX + 1, neighborTile.CoordY]);
                                        newNeighborTiles = true;
                                    }
                                }
                                if (neighborTile.CoordX - 1 >= 0)
                                {
                                    if (gfController.CliffTiles[neighborTile.CoordX - 1, neighborTile.CoordY] != null && gfController.CliffTiles[neighborTile.CoordX - 1, neighborTile.CoordY].Type == neighborTile.Type && FeaturesMapped.Contains(gfController.CliffTiles[neighborTile.CoordX - 1, neighborTile.CoordY]) == false)
                                    {
                                        newNeighs.Add(gfController.CliffTiles[neighborTile.CoordX - 1, neighborTile.CoordY]);
                                        newNeighborTiles = true;
                                    }
                                }
                                if (neighborTile.CoordY + 1 < height)
                                {
                                    if (gfController.CliffTiles[neighborTile.CoordX, neighborTile.CoordY + 1] != null && gfController.CliffTiles[neighborTile.CoordX, neighborTile.CoordY + 1].Type == neighborTile.Type && FeaturesMapped.Contains(gfController.CliffTiles[neighborTile.CoordX, neighborTile.CoordY + 1]) == false)
                                    {
                                        newNeighs.Add(gfController.CliffTiles[neighborTile.CoordX, neighborTile.CoordY + 1]);
                                        newNeighborTiles = true;
                                    }
                                }
                                if (neighborTile.CoordY - 1 >= 0)
                                {
                                    if (gfController.CliffTiles[neighborTile.CoordX, neighborTile.CoordY - 1] != null && gfController.CliffTiles[neighborTile.CoordX, neighborTile.CoordY - 1].Type == neighborTile.Type && FeaturesMapped.Contains(gfController.CliffTiles[neighborTile.CoordX, neighborTile.CoordY - 1]) == false)
                                    {
                                        newNeighs.Add(gfController.CliffTiles[neighborTile.CoordX, neighborTile.CoordY - 1]);
                                        newNeighborTiles = true;
                                    }
                                }
                                //  Diagonal Neighbors
                                if (neighborTile.CoordX + 1 < width && neighborTile.CoordY + 1 < height)
                                {
                                    // Diagonal neighbours are joined as well, so a cliff edge
                                    // running at an angle stays in one region.
                                    if (gfController.CliffTiles[neighborTile.CoordX + 1, neighborTile.CoordY + 1] != null && gfController.CliffTiles[neighborTile.CoordX + 1, neighborTile.CoordY + 1].Type == neighborTile.Type && FeaturesMapped.Contains(gfController.CliffTiles[neighborTile.CoordX + 1, neighborTile.CoordY + 1]) == false)
                                    {
                                        newNeighs.Add(gfController.CliffTiles[neighborTile.CoordX + 1, neighborTile.CoordY + 1]);
                                        newNeighborTiles = true;
                                    }
                                }
                                if (neighborTile.CoordX - 1 >= 0 && neighborTile.CoordY - 1 >= 0)
                                {
                                    if (gfController.CliffTiles[neighborTile.CoordX - 1, neighborTile.CoordY - 1] != null && gfController.CliffTiles[neighborTile.CoordX - 1, neighborTile.CoordY - 1].Type == neighborTile.Type && FeaturesMapped.Contains(gfController.CliffTiles[neighborTile.CoordX - 1, neighborTile.CoordY - 1]) == false)
                                    {
                                        newNeighs.Add(gfController.CliffTiles[neighborTile.CoordX - 1, neighborTile.CoordY - 1]);
                                        newNeighborTiles = true;
                                    }
                                }
                                if (neighborTile.CoordX + 1 < width && neighborTile.CoordY - 1 >= 0)
                                {
                                    if (gfController.CliffTiles[neighborTile.CoordX + 1, neighborTile.CoordY - 1] != null && gfController.CliffTiles[neighborTile.CoordX + 1, neighborTile.CoordY - 1].Type == neighborTile.Type && FeaturesMapped.Contains(gfController.CliffTiles[neighborTile.CoordX + 1, neighborTile.CoordY - 1]) == false)
                                    {
                                        newNeighs.Add(gfController.CliffTiles[neighborTile.CoordX + 1, neighborTile.CoordY - 1]);
                                        newNeighborTiles = true;
                                    }
                                }
                                if (neighborTile.CoordX - 1 >= 0 && neighborTile.CoordY + 1 < height)
                                {
                                    if (gfController.CliffTiles[neighborTile.CoordX - 1, neighborTile.CoordY + 1] != null && gfController.CliffTiles[neighborTile.CoordX - 1, neighborTile.CoordY + 1].Type == neighborTile.Type && FeaturesMapped.Contains(gfController.CliffTiles[neighborTile.CoordX - 1, neighborTile.CoordY + 1]) == false)
                                    {
                                        newNeighs.Add(gfController.CliffTiles[neighborTile.CoordX - 1, neighborTile.CoordY + 1]);
                                        newNeighborTiles = true;
                                    }
                                }
                            }
                        }
                        // Moves this pass's finds into NeighborTiles without duplicates.
                        foreach (GeologicFeatureTile newNeigh in newNeighs)
                        {
                            if (NeighborTiles.Contains(newNeigh) == false)
                            {
                                NeighborTiles.Add(newNeigh);
                            }
                        }
                        // Counts completed passes.
                        runEscape++;
                        // Example: a row of 60 cliff cells seeded at its west end gives 'Cliff 0'
                        // with cells 0 to 50. Cells 51 to 59 then form the next cliff.
                        if (runEscape > 50)
                        {
                            newNeighborTiles = false;
                            Debug.Log("Max Loops Hit While Defining " + cliffName);
                        }
                    }
                    // Always true, since the seed is labelled on the first pass.
                    if (featureTiles.Count > 0)
                    {
                        // Creates the region from this fill's tiles and name, and the next line
                        // appends it to the controller's Cliffs list.
                        Cliff newCliff = new Cliff(featureTiles, cliffName);
                        gfController.Cliffs.Add(newCliff);
                        Debug.Log("Cliff Added To GFController: " + cliffName);
                        CliffCount++;
                    }
                    else
                    {
                        Debug.LogError("No feature tiles were actually added for " + cliffName);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Groups FaultTiles from the volcanic pass into FaultLine regions by eight-way flood fill.
    /// Fault tiles are placed on any biome or height, so a fault line can cross lakes and mountains
    /// alike. The cap allows 26 passes, reaching 25 steps from the seed.
    /// </summary>
    private void DefineFaultLines()
    {
        // Holds labelled fault tiles across every fault line built here.
        List<GeologicFeatureTile> FeaturesMapped = new List<GeologicFeatureTile>();
        int FaultCount = 0;
        for (int x = 0; x < width; x++)
        {
            for (int y = 0; y < height; y++)
            {
                // An unlabelled fault tile in x-then-y order seeds a new fault line.
                if (gfController.FaultTiles[x, y] != null && FeaturesMapped.Contains(gfController.FaultTiles[x, y]) == false)
                {
                    List<GeologicFeatureTile> featureTiles = new List<GeologicFeatureTile>();
                    List<GeologicFeatureTile> newNeighs = new List<GeologicFeatureTile>();
                    // Every tile this fill reaches gets this name in BelongsTo.
                    string faultName = "Fault Line " + FaultCount;
                    List<GeologicFeatureTile> NeighborTiles = new List<GeologicFeatureTile>();
                    // The fill begins with the seed alone.
                    NeighborTiles.Add(gfController.FaultTiles[x, y]);
                    bool newNeighborTiles = true;
                    int runEscape = 0;
                    // Each pass extends the labelled area by one step in every direction.
                    while (newNeighborTiles)
                    {
                        newNeighborTiles = false;
                        // Read-only iteration. New finds are held in newNeighs until the pass
                        // ends.
                        foreach (GeologicFeatureTile neighborTile in NeighborTiles)
                        {
                            // Tiles labelled in an earlier pass are skipped.
                            if (FeaturesMapped.Contains(gfController.FaultTiles[neighborTile.CoordX, neighborTile.CoordY]) == false)
                            {
                                // Labels, records and marks the tile as taken.
                                gfController.FaultTiles[neighborTile.CoordX, neighborTile.CoordY].BelongsTo = faultName;
                                featureTiles.Add(gfController.FaultTiles[neighborTile.CoordX, neighborTile.CoordY]);
                                FeaturesMapped.Add(gfController.FaultTiles[neighborTile.CoordX, neighborTile.CoordY]);

                                //  Cardinal Neightbors
                                if (neighborTile.CoordX + 1 < width)
                                {
                                    // Joins the east neighbour if it is an unlabelled fault tile.
                                    // Every fault tile here has type Fault, so the Type test
                                    // passes for all of them.
                                    if (gfController.FaultTiles[neighborTile.CoordX + 1, neighborTile.CoordY] != null && gfController.FaultTiles[neighborTile.CoordX + 1, neighborTile.CoordY].Type == neighborTile.Type && FeaturesMapped.Contains(gfController.FaultTiles[neighborTile.CoordX + 1, neighborTile.CoordY]) == false)
                                    {
                                        newNeighs.Add(gfController.FaultTiles[neighborTile.CoordX + 1, neighborTile.CoordY]);
                                        newNeighborTiles = true;
                                    }
                                }
                                if (neighborTile.CoordX - 1 >= 0)
                                {
                                    if (gfController.FaultTiles[neighborTile.CoordX - 1, neighborTile.CoordY] != null && gfController.FaultTiles[neighborTile.CoordX - 1, neighborTile.CoordY].Type == neighborTile.Type && FeaturesMapped.Contains(gfController.FaultTiles[neighborTile.CoordX - 1, neighborTile.CoordY]) == false)
                                    {
                                        newNeighs.Add(gfController.FaultTiles[neighborTile.CoordX - 1, neighborTile.CoordY]);
                                        newNeighborTiles = true;
                                    }
                                }
                                if (neighborTile.CoordY + 1 < height)
                                {
                                    if (gfController.FaultTiles[neighborTile.CoordX, neighborTile.CoordY + 1] != null && gfController.FaultTiles[neighborTile.CoordX, neighborTile.CoordY + 1].Type == neighborTile.Type && FeaturesMapped.Contains(gfController.FaultTiles[neighborTile.CoordX, neighborTile.CoordY + 1]) == false)
                                    {
                                        newNeighs.Add(gfController.FaultTiles[neighborTile.CoordX, neighborTile.CoordY + 1]);
                                        newNeighborTiles = true;
                                    }
                                }
                                if (neighborTile.CoordY - 1 >= 0)
                                {
                                    if (gfController.FaultTiles[neighborTile.CoordX, neighborTile.CoordY - 1] != null && gfController.FaultTiles[neighborTile.CoordX, neighborTile.CoordY - 1].Type == neighborTile.Type && FeaturesMapped.Contains(gfController.FaultTiles[neighborTile.CoordX, neighborTile.CoordY - 1]) == false)
                                    {
                                        newNeighs.Add(gfController.FaultTiles[neighborTile.CoordX, neighborTile.CoordY - 1]);
                                        newNeighborTiles = true;
                                    }
                                }
                                if (neighborTile.CoordY - 1 >= 0)
                                {
                                    if (gfController.FaultTiles[neighborTile.CoordX, neighborTile.CoordY - 1] != null && gfController.FaultTiles[neighborTile.CoordX, neighborTile.CoordY - 1].Type == neighborTile.Type && FeaturesMapped.Contains(gfController.FaultTiles[neighborTile.CoordX, neighborTile.CoordY - 1]) == false)
                                    {
                                        newNeighs.Add(gfController.FaultTiles[neighborTile.CoordX, neighborTile.CoordY - 1]);
                                        newNeighborTiles = true;
                                    }
                                }
                                //  Diagonal Neighbors
                                if (neighborTile.CoordX + 1 < width && neighborTile.CoordY + 1 < height)
                                {
                                    // Diagonal links keep a fault that runs at an angle in one
                                    // line.
                                    if (gfController.FaultTiles[neighborTile.CoordX + 1, neighborTile.CoordY + 1] != null && gfController.FaultTiles[neighborTile.CoordX + 1, neighborTile.CoordY + 1].Type == neighborTile.Type && FeaturesMapped.Contains(gfController.FaultTiles[neighborTile.CoordX + 1, neighborTile.CoordY + 1]) == false)
                                    {
                                        newNeighs.Add(gfController.FaultTiles[neighborTile.CoordX + 1, neighborTile.CoordY + 1]);
                                        newNeighborTiles = true;
                                    }
                                }
                                if (neighborTile.CoordX - 1 >= 0 && neighborTile.CoordY - 1 >= 0)
                                {
                                    if (gfController.FaultTiles[neighborTile.CoordX - 1, neighborTile.CoordY - 1] != null && gfController.FaultTiles[neighborTile.CoordX - 1, neighborTile.CoordY - 1].Type == neighborTile.Type && FeaturesMapped.Contains(gfController.FaultTiles[neighborTile.CoordX - 1, neighborTile.CoordY - 1]) == false)
                                    {
                                        newNeighs.Add(gfController.FaultTiles[neighborTile.CoordX - 1, neighborTile.CoordY - 1]);
                                        newNeighborTiles = true;
                                    }
                                }
                                if (neighborTile.CoordX + 1 < width && neighborTile.CoordY - 1 >= 0)
                                {
                                    if (gfController.FaultTiles[neighborTile.CoordX + 1, neighborTile.CoordY - 1] != null && gfController.FaultTiles[neighborTile.CoordX + 1, neighborTile.CoordY - 1].Type == neighborTile.Type && FeaturesMapped.Contains(gfController.FaultTiles[neighborTile.CoordX + 1, neighborTile.CoordY - 1]) == false)
                                    {
                                        newNeighs.Add(gfController.FaultTiles[neighborTile.CoordX + 1, neighborTile.CoordY - 1]);
                                        newNeighborTiles = true;
                                    }
                                }
                                if (neighborTile.CoordX - 1 >= 0 && neighborTile.CoordY + 1 < height)
                                {
                                    if (gfController.FaultTiles[neighborTile.CoordX - 1, neighborTile.CoordY + 1] != null && gfController.FaultTiles[neighborTile.CoordX - 1, neighborTile.CoordY + 1].Type == neighborTile.Type && FeaturesMapped.Contains(gfController.FaultTiles[neighborTile.CoordX - 1, neighborTile.CoordY + 1]) == false)
                                    {
                                        newNeighs.Add(gfController.FaultTiles[neighborTile.CoordX - 1, neighborTile.CoordY + 1]);
                                        newNeighborTiles = true;
                                    }
                                }
                            }
                        }
                        // Merges the finds without duplicates before the next pass.
                        foreach (GeologicFeatureTile newNeigh in newNeighs)
                        {
                            if (NeighborTiles.Contains(newNeigh) == false)
                            {
                                NeighborTiles.Add(newNeigh);
                            }
                        }
                        // Counts completed passes.
                        runEscape++;
                        // A fault longer than 25 steps from its seed is split: the unreached tiles
                        // later seed another fault line.
                        if (runEscape > 25)
                        {
                            newNeighborTiles = false;
                            Debug.Log("Max Loops Hit While Defining " + faultName);
                        }
                    }
                    // Always true, since the seed is labelled on the first pass.
                    if (featureTiles.Count > 0)
                    {
                        // Creates the region from this fill's tiles and name, and the next line
                        // appends it to FaultLines.
                        FaultLine newFaultLine = new FaultLine(featureTiles, faultName);
                        gfController.FaultLines.Add(newFaultLine);
                        Debug.Log("Fault Line Added To GFController: " + faultName);
                        FaultCount++;
                    }
                    else
                    {
                        Debug.LogError("No feature tiles were actually added for " + faultName);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Groups HillTiles into Hills regions by eight-way flood fill. HillTiles holds only ordinary
    /// hills, because mesas and plateaus are stored in their own arrays, so a plateau cell between
    /// hills separates them. The cap allows 51 passes, reaching 50 steps from the seed.
    /// </summary>
    private void DefineHills()
    {
        // Holds labelled hill tiles across every hill region built here.
        List<GeologicFeatureTile> FeaturesMapped = new List<GeologicFeatureTile>();
        // Increases only when a region is created, giving 'Hill 0', 'Hill 1' and so on.
        int HillCount = 0;
        for (int x = 0; x < width; x++)
        {
            for (int y = 0; y < height; y++)
            {
                // An unlabelled hill tile in x-then-y order seeds a new hill region.
                if (gfController.HillTiles[x, y] != null && FeaturesMapped.Contains(gfController.HillTiles[x, y]) == false)
                {
                    List<GeologicFeatureTile> featureTiles = new List<GeologicFeatureTile>();
                    List<GeologicFeatureTile> newNeighs = new List<GeologicFeatureTile>();
                    // Every tile this fill reaches gets this name in BelongsTo.
                    string HillName = "Hill " + HillCount;
                    List<GeologicFeatureTile> NeighborTiles = new List<GeologicFeatureTile>();
                    // The seed is the fill's starting point.
                    NeighborTiles.Add(gfController.HillTiles[x, y]);
                    bool newNeighborTiles = true;
                    int runEscape = 0;
                    // Repeats until a pass adds nothing or the cap is exceeded.
                    while (newNeighborTiles)
                    {
                        newNeighborTiles = false;
                        // Iterates without changing the list, since new finds go to newNeighs.
                        foreach (GeologicFeatureTile neighborTile in NeighborTiles)
                        {
                            // Skips tiles already labelled in an earlier pass.
                            if (FeaturesMapped.Contains(gfController.HillTiles[neighborTile.CoordX, neighborTile.CoordY]) == false)
                            {
                                // Labels, records and marks the tile so no later seed can claim
                                // it.
                                gfController.HillTiles[neighborTile.CoordX, neighborTile.CoordY].BelongsTo = HillName;
                                featureTiles.Add(gfController.HillTiles[neighborTile.CoordX, neighborTile.CoordY]);
                                FeaturesMapped.Add(gfController.HillTiles[neighborTile.CoordX, neighborTile.CoordY]);

                                //  Cardinal Neightbors
                                if (neighborTile.CoordX + 1 < width)
                                {
                                    // Joins the east neighbour if it is an unlabelled hill. Every
                                    // hill tile this class stores has type Hill.
                                    if (gfController.HillTiles[neighborTile.CoordX + 1, neighborTile.CoordY] != null && gfController.HillTiles[neighborTile.CoordX + 1, neighborTile.CoordY].Type == neighborTile.Type && FeaturesMapped.Contains(gfController.HillTiles[neighborTile.CoordX + 1, neighborTile.CoordY]) == false)
                                    {
                                        newNeighs.Add(gfController.HillTiles[neighborTile.CoordX + 1, neighborTile.CoordY]);
                                        newNeighborTiles = true;
                                    }
                                }
                                if (neighborTile.CoordX - 1 >= 0)
                                {
                                    if (gfController.HillTiles[neighborTile.CoordX - 1, neighborTile.CoordY] != null && gfController.HillTiles[neighborTile.CoordX - 1, neighborTile.CoordY].Type == neighborTile.Type && FeaturesMapped.Contains(gfController.HillTiles[neighborTile.CoordX - 1, neighborTile.CoordY]) == false)
                                    {
                                        newNeighs.Add(gfController.HillTiles[neighborTile.CoordX - 1, neighborTile.CoordY]);
                                        newNeighborTiles = true;
                                    }
                                }
                                if (neighborTile.CoordY + 1 < height)
                                {
                                    if (gfController.HillTiles[neighborTile.CoordX, neighborTile.CoordY + 1] != null && gfController.HillTiles[neighborTile.CoordX, neighborTile.CoordY + 1].Type == neighborTile.Type && FeaturesMapped.Contains(gfController.HillTiles[neighborTile.CoordX, neighborTile.CoordY + 1]) == false)
                                    {
                                        newNeighs.Add(gfController.HillTiles[neighborTile.CoordX, neighborTile.CoordY + 1]);
                                        newNeighborTiles = true;
                                    }
                                }
                                if (neighborTile.CoordY - 1 >= 0)
                                {
                                    if (gfController.HillTiles[neighborTile.CoordX, neighborTile.CoordY - 1] != null && gfController.HillTiles[neighborTile.CoordX, neighborTile.CoordY - 1].Type == neighborTile.Type && FeaturesMapped.Contains(gfController.HillTiles[neighborTile.CoordX, neighborTile.CoordY - 1]) == false)
                                    {
                                        newNeighs.Add(gfController.HillTiles[neighborTile.CoordX, neighborTile.CoordY - 1]);
                                        newNeighborTiles = true;
                                    }
                                }

                                //  Diagonal Neighbors
                                if (neighborTile.CoordX + 1 < width && neighborTile.CoordY + 1 < height)
                                {
                                    // Diagonal neighbours join too, so hills touching at a corner
                                    // form one region.
                                    if (gfController.HillTiles[neighborTile.CoordX + 1, neighborTile.CoordY + 1] != null && gfController.HillTiles[neighborTile.CoordX + 1, neighborTile.CoordY + 1].Type == neighborTile.Type && FeaturesMapped.Contains(gfController.HillTiles[neighborTile.CoordX + 1, neighborTile.CoordY + 1]) == false)
                                    {
                                        newNeighs.Add(gfController.HillTiles[neighborTile.CoordX + 1, neighborTile.CoordY + 1]);
                                        newNeighborTiles = true;
                                    }
                                }
                                if (neighborTile.CoordX - 1 >= 0 && neighborTile.CoordY - 1 >= 0)
                                {
                                    if (gfController.HillTiles[neighborTile.CoordX - 1, neighborTile.CoordY - 1] != null && gfController.HillTiles[neighborTile.CoordX - 1, neighborTile.CoordY - 1].Type == neighborTile.Type && FeaturesMapped.Contains(gfController.HillTiles[neighborTile.CoordX - 1, neighborTile.CoordY - 1]) == false)
                                    {
                                        newNeighs.Add(gfController.HillTiles[neighborTile.CoordX - 1, neighborTile.CoordY - 1]);
                                        newNeighborTiles = true;
                                    }
                                }
                                if (neighborTile.CoordX + 1 < width && neighborTile.CoordY - 1 >= 0)
                                {
                                    if (gfController.HillTiles[neighborTile.CoordX + 1, neighborTile.CoordY - 1] != null && gfController.HillTiles[neighborTile.CoordX + 1, neighborTile.CoordY - 1].Type == neighborTile.Type && FeaturesMapped.Contains(gfController.HillTiles[neighborTile.CoordX + 1, neighborTile.CoordY - 1]) == false)
                                    {
                                        newNeighs.Add(gfController.HillTiles[neighborTile.CoordX + 1, neighborTile.CoordY - 1]);
                                        newNeighborTiles = true;
                                    }
                                }
                                if (neighborTile.CoordX - 1 >= 0 && neighborTile.CoordY + 1 < height)
                                {
                                    if (gfController.HillTiles[neighborTile.CoordX - 1, neighborTile.CoordY + 1] != null && gfController.HillTiles[neighborTile.CoordX - 1, neighborTile.CoordY + 1].Type == neighborTile.Type && FeaturesMapped.Contains(gfController.HillTiles[neighborTile.CoordX - 1, neighborTile.CoordY + 1]) == false)
                                    {
                                        newNeighs.Add(gfController.HillTiles[neighborTile.CoordX - 1, neighborTile.CoordY + 1]);
                                        newNeighborTiles = true;
                                    }
                                }
                            }
                        }
                        // Merges the finds without duplicates.
                        foreach (GeologicFeatureTile newNeigh in newNeighs)
                        {
                            if (NeighborTiles.Contains(newNeigh) == false)
                            {
                                NeighborTiles.Add(newNeigh);
                            }
                        }
                        // Counts completed passes.
                        runEscape++;
                        // Example: a row of 60 hill cells seeded at its west end gives 'Hill 0'
                        // with cells 0 to 50, and cells 51 to 59 become 'Hill 1'.
                        if (runEscape > 50)
                        {
                            newNeighborTiles = false;
                            Debug.Log("Max Loops Hit While Defining " + HillName);
                        }
                    }
                    // Always true, since the seed is labelled on the first pass.
                    if (featureTiles.Count > 0)
                    {
                        // Creates the region from this fill's tiles and name, and the next line
                        // appends it to the controller's Hills list.
                        Hills newHill = new Hills(featureTiles, HillName);
                        gfController.Hills.Add(newHill);
                        Debug.Log("Hill Added To GFController: " + HillName);
                        HillCount++;
                    }
                    else
                    {
                        Debug.LogError("No feature tiles were actually added for " + HillName);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Groups PlainTiles from the elevation pass into Plains regions by eight-way flood fill.
    /// Plains cells are often the largest connected areas, so the 50-step reach of this cap (51
    /// passes) can split one open plain into several regions.
    /// </summary>
    private void DefinePlains()
    {
        // Holds labelled plain tiles across every plains region built here.
        List<GeologicFeatureTile> FeaturesMapped = new List<GeologicFeatureTile>();
        // Increases only when a region is created, giving 'Plains 0', 'Plains 1' and so on.
        int PlainCount = 0;
        for (int x = 0; x < width; x++)
        {
            for (int y = 0; y < height; y++)
            {
                // An unlabelled plain tile in x-then-y order seeds a new plains region.
                if (gfController.PlainTiles[x, y] != null && FeaturesMapped.Contains(gfController.PlainTiles[x, y]) == false)
                {
                    List<GeologicFeatureTile> featureTiles = new List<GeologicFeatureTile>();
                    List<GeologicFeatureTile> newNeighs = new List<GeologicFeatureTile>();
                    // Every tile this fill reaches gets this name in BelongsTo.
                    string PlainName = "Plains " + PlainCount;
                    List<GeologicFeatureTile> NeighborTiles = new List<GeologicFeatureTile>();
                    // The fill begins from the seed alone.
                    NeighborTiles.Add(gfController.PlainTiles[x, y]);
                    bool newNeighborTiles = true;
                    int runEscape = 0;
                    // Each pass reaches one step further from the seed.
                    while (newNeighborTiles)
                    {
                        newNeighborTiles = false;
                        // New finds are held in newNeighs, so this list is not modified while it
                        // is iterated.
                        foreach (GeologicFeatureTile neighborTile in NeighborTiles)
                        {
                            // Tiles labelled in an earlier pass are skipped.
                            if (FeaturesMapped.Contains(gfController.PlainTiles[neighborTile.CoordX, neighborTile.CoordY]) == false)
                            {
                                // Labels, records and marks the tile as taken.
                                gfController.PlainTiles[neighborTile.CoordX, neighborTile.CoordY].BelongsTo = PlainName;
                                featureTiles.Add(gfController.PlainTiles[neighborTile.CoordX, neighborTile.CoordY]);
                                FeaturesMapped.Add(gfController.PlainTiles[neighborTile.CoordX, neighborTile.CoordY]);

                                //  Cardinal Neightbors
                                if (neighborTile.CoordX + 1 < width)
                                {
                                    // Joins the east neighbour if it is an unlabelled plain. The
                                    // bounds test guards the last column.
                                    if (gfController.PlainTiles[neighborTile.CoordX + 1, neighborTile.CoordY] != null && gfController.PlainTiles[neighborTile.CoordX + 1, neighborTile.CoordY].Type == neighborTile.Type && FeaturesMapped.Contains(gfController.PlainTiles[neighborTile.CoordX + 1, neighborTile.CoordY]) == false)
                                    {
                                        newNeighs.Add(gfController.PlainTiles[neighborTile.CoordX + 1, neighborTile.CoordY]);
                                        newNeighborTiles = true;
                                    }
                                }
                                if (neighborTile.CoordX - 1 >= 0)
                                {
                                    if (gfController.PlainTiles[neighborTile.CoordX - 1, neighborTile.CoordY] != null && gfController.PlainTiles[neighborTile.CoordX - 1, neighborTile.CoordY].Type == neighborTile.Type && FeaturesMapped.Contains(gfController.PlainTiles[neighborTile.CoordX - 1, neighborTile.CoordY]) == false)
                                    {
                                        newNeighs.Add(gfController.PlainTiles[neighborTile.CoordX - 1, neighborTile.CoordY]);
                                        newNeighborTiles = true;
                                    }
                                }
                                if (neighborTile.CoordY + 1 < height)
                                {
                                    if (gfController.PlainTiles[neighborTile.CoordX, neighborTile.CoordY + 1] != null && gfController.PlainTiles[neighborTile.CoordX, neighborTile.CoordY + 1].Type == neighborTile.Type && FeaturesMapped.Contains(gfController.PlainTiles[neighborTile.CoordX, neighborTile.CoordY + 1]) == false)
                                    {
                                        newNeighs.Add(gfController.PlainTiles[neighborTile.CoordX, neighborTile.CoordY + 1]);
                                        newNeighborTiles = true;
                                    }
                                }
                                if (neighborTile.CoordY - 1 >= 0)
                                {
                                    if (gfController.PlainTiles[neighborTile.CoordX, neighborTile.CoordY - 1] != null && gfController.PlainTiles[neighborTile.CoordX, neighborTile.CoordY - 1].Type == neighborTile.Type && FeaturesMapped.Contains(gfController.PlainTiles[neighborTile.CoordX, neighborTile.CoordY - 1]) == false)
                                    {
                                        newNeighs.Add(gfController.PlainTiles[neighborTile.CoordX, neighborTile.CoordY - 1]);
                                        newNeighborTiles = true;
                                    }
                                }
                                //  Diagonal Neighbors
                                if (neighborTile.CoordX + 1 < width && neighborTile.CoordY + 1 < height)
                                {
                                    // Diagonal links are followed as well, so plains touching only
                                    // at a corner are joined.
                                    if (gfController.PlainTiles[neighborTile.CoordX + 1, neighborTile.CoordY + 1] != null && gfController.PlainTiles[neighborTile.CoordX + 1, neighborTile.CoordY + 1].Type == neighborTile.Type && FeaturesMapped.Contains(gfController.PlainTiles[neighborTile.CoordX + 1, neighborTile.CoordY + 1]) == false)
                                    {
                                        newNeighs.Add(gfController.PlainTiles[neighborTile.CoordX + 1, neighborTile.CoordY + 1]);
                                        newNeighborTiles = true;
                                    }
                                }
                                if (neighborTile.CoordX - 1 >= 0 && neighborTile.CoordY - 1 >= 0)
                                {
                                    if (gfController.PlainTiles[neighborTile.CoordX - 1, neighborTile.CoordY - 1] != null && gfController.PlainTiles[neighborTile.CoordX - 1, neighborTile.CoordY - 1].Type == neighborTile.Type && FeaturesMapped.Contains(gfController.PlainTiles[neighborTile.CoordX - 1, neighborTile.CoordY - 1]) == false)
                                    {
                                        newNeighs.Add(gfController.PlainTiles[neighborTile.CoordX - 1, neighborTile.CoordY - 1]);
                                        newNeighborTiles = true;
                                    }
                                }
                                if (neighborTile.CoordX + 1 < width && neighborTile.CoordY - 1 >= 0)
                                {
                                    if (gfController.PlainTiles[neighborTile.CoordX + 1, neighborTile.CoordY - 1] != null && gfController.PlainTiles[neighborTile.CoordX + 1, neighborTile.CoordY - 1].Type == neighborTile.Type && FeaturesMapped.Contains(gfController.PlainTiles[neighborTile.CoordX + 1, neighborTile.CoordY - 1]) == false)
                                    {
                                        newNeighs.Add(gfController.PlainTiles[neighborTile.CoordX + 1, neighborTile.CoordY - 1]);
                                        newNeighborTiles = true;
                                    }
                                }
                                if (neighborTile.CoordX - 1 >= 0 && neighborTile.CoordY + 1 < height)
                                {
                                    if (gfController.PlainTiles[neighborTile.CoordX - 1, neighborTile.CoordY + 1] != null && gfController.PlainTiles[neighborTile.CoordX - 1, neighborTile.CoordY + 1].Type == neighborTile.Type && FeaturesMapped.Contains(gfController.PlainTiles[neighborTile.CoordX - 1, neighborTile.CoordY + 1]) == false)
                                    {
                                        newNeighs.Add(gfController.PlainTiles[neighborTile.CoordX - 1, neighborTile.CoordY + 1]);
                                        newNeighborTiles = true;
                                    }
                                }
                            }
                        }
                        // Merges the finds without duplicates.
                        foreach (GeologicFeatureTile newNeigh in newNeighs)
                        {
                            if (NeighborTiles.Contains(newNeigh) == false)
                            {
                                NeighborTiles.Add(newNeigh);
                            }
                        }
                        // Counts completed passes.
                        runEscape++;
                        // A plain reaching more than 50 steps from its seed continues as a new
                        // region, seeded by the first unreached tile in scan order.
                        if (runEscape > 50)
                        {
                            newNeighborTiles = false;
                            Debug.Log("Max Loops Hit While Defining " + PlainName);
                        }
                    }
                    // Always true, since the seed is labelled on the first pass.
                    if (featureTiles.Count > 0)
                    {
                        // Creates the region from this fill's tiles and name, and the next line
                        // appends it to the controller's Plains list.
                        Plains newPlain = new Plains(featureTiles, PlainName);
                        gfController.Plains.Add(newPlain);
                        Debug.Log("Plains Added To GFController: " + PlainName);
                        PlainCount++;
                    }
                    else
                    {
                        Debug.LogError("No feature tiles were actually added for " + PlainName);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Groups ValleyTiles into Valley regions by eight-way flood fill. The array holds valleys
    /// found from relief in the elevation pass and valleys from large rivers on plains in the biome
    /// pass. The cap allows 26 passes, reaching 25 steps from the seed.
    /// </summary>
    private void DefineValleys()
    {
        // Holds labelled valley tiles across every valley built here.
        List<GeologicFeatureTile> FeaturesMapped = new List<GeologicFeatureTile>();
        // Increases only when a valley is created. The name has no space, giving 'Valley0',
        // 'Valley1' and so on.
        int ValleyCount = 0;
        for (int x = 0; x < width; x++)
        {
            for (int y = 0; y < height; y++)
            {
                // An unlabelled valley tile in x-then-y order seeds a new valley.
                if (gfController.ValleyTiles[x, y] != null && FeaturesMapped.Contains(gfController.ValleyTiles[x, y]) == false)
                {
                    List<GeologicFeatureTile> featureTiles = new List<GeologicFeatureTile>();
                    List<GeologicFeatureTile> newNeighs = new List<GeologicFeatureTile>();
                    // Every tile this fill reaches gets this name in BelongsTo.
                    string ValleyName = "Valley" + ValleyCount;
                    List<GeologicFeatureTile> NeighborTiles = new List<GeologicFeatureTile>();
                    // The seed is the only starting tile.
                    NeighborTiles.Add(gfController.ValleyTiles[x, y]);
                    bool newNeighborTiles = true;
                    int runEscape = 0;
                    // Stops when a pass finds nothing new or when the cap is exceeded.
                    while (newNeighborTiles)
                    {
                        newNeighborTiles = false;
                        // Read-only iteration, with new finds queued in newNeighs.
                        foreach (GeologicFeatureTile neighborTile in NeighborTiles)
                        {
                            // Skips tiles already labelled.
                            if (FeaturesMapped.Contains(gfController.ValleyTiles[neighborTile.CoordX, neighborTile.CoordY]) == false)
                            {
                                // Labels, records and marks the tile.
                                gfController.ValleyTiles[neighborTile.CoordX, neighborTile.CoordY].BelongsTo = ValleyName;
                                featureTiles.Add(gfController.ValleyTiles[neighborTile.CoordX, neighborTile.CoordY]);
                                FeaturesMapped.Add(gfController.ValleyTiles[neighborTile.CoordX, neighborTile.CoordY]);

                                //  Cardinal Neightbors
                                if (neighborTile.CoordX + 1 < width)
                                {
                                    // Joins the east neighbour if it is an unlabelled valley.
                                    // Tiles from both passes have type Valley, so they join each
                                    // other.
                                    if (gfController.ValleyTiles[neighborTile.CoordX + 1, neighborTile.CoordY] != null && gfController.ValleyTiles[neighborTile.CoordX + 1, neighborTile.CoordY].Type == neighborTile.Type && FeaturesMapped.Contains(gfController.ValleyTiles[neighborTile.CoordX + 1, neighborTile.CoordY]) == false)
                                    {
                                        newNeighs.Add(gfController.ValleyTiles[neighborTile.CoordX + 1, neighborTile.CoordY]);
                                        newNeighborTiles = true;
                                    }
                                }
                                if (neighborTile.CoordX - 1 >= 0)
                                {
                                    if (gfController.ValleyTiles[neighborTile.CoordX - 1, neighborTile.CoordY] != null && gfController.ValleyTiles[neighborTile.CoordX - 1, neighborTile.CoordY].Type == neighborTile.Type && FeaturesMapped.Contains(gfController.ValleyTiles[neighborTile.CoordX - 1, neighborTile.CoordY]) == false)
                                    {
                                        newNeighs.Add(gfController.ValleyTiles[neighborTile.CoordX - 1, neighborTile.CoordY]);
                                        newNeighborTiles = true;
                                    }
                                }
                                if (neighborTile.CoordY + 1 < height)
                                {
                                    if (gfController.ValleyTiles[neighborTile.CoordX, neighborTile.CoordY + 1] != null && gfController.ValleyTiles[neighborTile.CoordX, neighborTile.CoordY + 1].Type == neighborTile.Type && FeaturesMapped.Contains(gfController.ValleyTiles[neighborTile.CoordX, neighborTile.CoordY + 1]) == false)
                                    {
                                        newNeighs.Add(gfController.ValleyTiles[neighborTile.CoordX, neighborTile.CoordY + 1]);
                                        newNeighborTiles = true;
                                    }
                                }
                                if (neighborTile.CoordY - 1 >= 0)
                                {
                                    if (gfController.ValleyTiles[neighborTile.CoordX, neighborTile.CoordY - 1] != null && gfController.ValleyTiles[neighborTile.CoordX, neighborTile.CoordY - 1].Type == neighborTile.Type && FeaturesMapped.Contains(gfController.ValleyTiles[neighborTile.CoordX, neighborTile.CoordY - 1]) == false)
                                    {
                                        newNeighs.Add(gfController.ValleyTiles[neighborTile.CoordX, neighborTile.CoordY - 1]);
                                        newNeighborTiles = true;
                                    }
                                }
                                //  Diagonal Neighbors
                                if (neighborTile.CoordX + 1 < width && neighborTile.CoordY + 1 < height)
                                {
                                    // Diagonal links keep a valley that winds at an angle in one
                                    // region.
                                    if (gfController.ValleyTiles[neighborTile.CoordX + 1, neighborTile.CoordY + 1] != null && gfController.ValleyTiles[neighborTile.CoordX + 1, neighborTile.CoordY + 1].Type == neighborTile.Type && FeaturesMapped.Contains(gfController.ValleyTiles[neighborTile.CoordX + 1, neighborTile.CoordY + 1]) == false)
                                    {
                                        newNeighs.Add(gfController.ValleyTiles[neighborTile.CoordX + 1, neighborTile.CoordY + 1]);
                                        newNeighborTiles = true;
                                    }
                                }
                                if (neighborTile.CoordX - 1 >= 0 && neighborTile.CoordY - 1 >= 0)
                                {
                                    if (gfController.ValleyTiles[neighborTile.CoordX - 1, neighborTile.CoordY - 1] != null && gfController.ValleyTiles[neighborTile.CoordX - 1, neighborTile.CoordY - 1].Type == neighborTile.Type && FeaturesMapped.Contains(gfController.ValleyTiles[neighborTile.CoordX - 1, neighborTile.CoordY - 1]) == false)
                                    {
                                        newNeighs.Add(gfController.ValleyTiles[neighborTile.CoordX - 1, neighborTile.CoordY - 1]);
                                        newNeighborTiles = true;
                                    }
                                }
                                if (neighborTile.CoordX + 1 < width && neighborTile.CoordY - 1 >= 0)
                                {
                                    if (gfController.ValleyTiles[neighborTile.CoordX + 1, neighborTile.CoordY - 1] != null && gfController.ValleyTiles[neighborTile.CoordX + 1, neighborTile.CoordY - 1].Type == neighborTile.Type && FeaturesMapped.Contains(gfController.ValleyTiles[neighborTile.CoordX + 1, neighborTile.CoordY - 1]) == false)
                                    {
                                        newNeighs.Add(gfController.ValleyTiles[neighborTile.CoordX + 1, neighborTile.CoordY - 1]);
                                        newNeighborTiles = true;
                                    }
                                }
                                if (neighborTile.CoordX - 1 >= 0 && neighborTile.CoordY + 1 < height)
                                {
                                    if (gfController.ValleyTiles[neighborTile.CoordX - 1, neighborTile.CoordY + 1] != null && gfController.ValleyTiles[neighborTile.CoordX - 1, neighborTile.CoordY + 1].Type == neighborTile.Type && FeaturesMapped.Contains(gfController.ValleyTiles[neighborTile.CoordX - 1, neighborTile.CoordY + 1]) == false)
                                    {
                                        newNeighs.Add(gfController.ValleyTiles[neighborTile.CoordX - 1, neighborTile.CoordY + 1]);
                                        newNeighborTiles = true;
                                    }
                                }
                            }
                        }
                        // Merges the finds without duplicates.
                        foreach (GeologicFeatureTile newNeigh in newNeighs)
                        {
                            if (NeighborTiles.Contains(newNeigh) == false)
                            {
                                NeighborTiles.Add(newNeigh);
                            }
                        }
                        // Counts completed passes.
                        runEscape++;
                        // A river valley longer than 25 steps from its seed is split, and the
                        // unreached part later seeds another valley.
                        if (runEscape > 25)
                        {
                            newNeighborTiles = false;
                            Debug.Log("Max Loops Hit While Defining " + ValleyName);
                        }
                    }
                    // Always true, since the seed is labelled on the first pass.
                    if (featureTiles.Count > 0)
                    {
                        // Creates the region from this fill's tiles and name, and the next line
                        // appends it to Valleys.
                        Valley newValley = new Valley(featureTiles, ValleyName);
                        gfController.Valleys.Add(newValley);
                        Debug.Log("Valley Added To GFController: " + ValleyName);
                        ValleyCount++;
                    }
                    else
                    {
                        Debug.LogError("No feature tiles were actually added for " + ValleyName);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Groups ValeTiles into Vale regions by eight-way flood fill. Vale tiles are river cells
    /// inside a valley in forest or taiga biomes, so a vale is usually a thin strip along a river.
    /// The cap allows 26 passes, reaching 25 steps from the seed.
    /// </summary>
    private void DefineVales()
    {
        // Holds labelled vale tiles across every vale built here.
        List<GeologicFeatureTile> FeaturesMapped = new List<GeologicFeatureTile>();
        // Increases only when a vale is created, giving 'Vale0', 'Vale1' and so on.
        int ValeCount = 0;
        for (int x = 0; x < width; x++)
        {
            for (int y = 0; y < height; y++)
            {
                // An unlabelled vale tile in x-then-y order seeds a new vale.
                if (gfController.ValeTiles[x, y] != null && FeaturesMapped.Contains(gfController.ValeTiles[x, y]) == false)
                {
                    List<GeologicFeatureTile> featureTiles = new List<GeologicFeatureTile>();
                    List<GeologicFeatureTile> newNeighs = new List<GeologicFeatureTile>();
                    // Every tile this fill reaches gets this name in BelongsTo.
                    string ValeName = "Vale" + ValeCount;
                    List<GeologicFeatureTile> NeighborTiles = new List<GeologicFeatureTile>();
                    // The fill begins with the seed.
                    NeighborTiles.Add(gfController.ValeTiles[x, y]);
                    bool newNeighborTiles = true;
                    int runEscape = 0;
                    // Each pass reaches one step further along the strip.
                    while (newNeighborTiles)
                    {
                        newNeighborTiles = false;
                        // New finds are queued in newNeighs, so the list is unchanged during
                        // iteration.
                        foreach (GeologicFeatureTile neighborTile in NeighborTiles)
                        {
                            // Skips tiles already labelled.
                            if (FeaturesMapped.Contains(gfController.ValeTiles[neighborTile.CoordX, neighborTile.CoordY]) == false)
                            {
                                // Labels, records and marks the tile.
                                gfController.ValeTiles[neighborTile.CoordX, neighborTile.CoordY].BelongsTo = ValeName;
                                featureTiles.Add(gfController.ValeTiles[neighborTile.CoordX, neighborTile.CoordY]);
                                FeaturesMapped.Add(gfController.ValeTiles[neighborTile.CoordX, neighborTile.CoordY]);

                                //  Cardinal Neightbors
                                if (neighborTile.CoordX + 1 < width)
                                {
                                    // Joins the east neighbour if it is an unlabelled vale.
                                    if (gfController.ValeTiles[neighborTile.CoordX + 1, neighborTile.CoordY] != null && gfController.ValeTiles[neighborTile.CoordX + 1, neighborTile.CoordY].Type == neighborTile.Type && FeaturesMapped.Contains(gfController.ValeTiles[neighborTile.CoordX + 1, neighborTile.CoordY]) == false)
                                    {
                                        newNeighs.Add(gfController.ValeTiles[neighborTile.CoordX + 1, neighborTile.CoordY]);
                                        newNeighborTiles = true;
                                    }
                                }
                                if (neighborTile.CoordX - 1 >= 0)
                                {
                                    if (gfController.ValeTiles[neighborTile.CoordX - 1, neighborTile.CoordY] != null && gfController.ValeTiles[neighborTile.CoordX - 1, neighborTile.CoordY].Type == neighborTile.Type && FeaturesMapped.Contains(gfController.ValeTiles[neighborTile.CoordX - 1, neighborTile.CoordY]) == false)
                                    {
                                        newNeighs.Add(gfController.ValeTiles[neighborTile.CoordX - 1, neighborTile.CoordY]);
                                        newNeighborTiles = true;
                                    }
                                }
                                if (neighborTile.CoordY + 1 < height)
                                {
                                    if (gfController.ValeTiles[neighborTile.CoordX, neighborTile.CoordY + 1] != null && gfController.ValeTiles[neighborTile.CoordX, neighborTile.CoordY + 1].Type == neighborTile.Type && FeaturesMapped.Contains(gfController.ValeTiles[neighborTile.CoordX, neighborTile.CoordY + 1]) == false)
                                    {
                                        newNeighs.Add(gfController.ValeTiles[neighborTile.CoordX, neighborTile.CoordY + 1]);
                                        newNeighborTiles = true;
                                    }
                                }
                                if (neighborTile.CoordY - 1 >= 0)
                                {
                                    if (gfController.ValeTiles[neighborTile.CoordX, neighborTile.CoordY - 1] != null && gfController.ValeTiles[neighborTile.CoordX, neighborTile.CoordY - 1].Type == neighborTile.Type && FeaturesMapped.Contains(gfController.ValeTiles[neighborTile.CoordX, neighborTile.CoordY - 1]) == false)
                                    {
                                        newNeighs.Add(gfController.ValeTiles[neighborTile.CoordX, neighborTile.CoordY - 1]);
                                        newNeighborTiles = true;
                                    }
                                }
                                //  Diagonal Neighbors
                                if (neighborTile.CoordX + 1 < width && neighborTile.CoordY + 1 < height)
                                {
                                    // Diagonal links matter here because river cells often connect
                                    // only at corners.
                                    if (gfController.ValeTiles[neighborTile.CoordX + 1, neighborTile.CoordY + 1] != null && gfController.ValeTiles[neighborTile.CoordX + 1, neighborTile.CoordY + 1].Type == neighborTile.Type && FeaturesMapped.Contains(gfController.ValeTiles[neighborTile.CoordX + 1, neighborTile.CoordY + 1]) == false)
                                    {
                                        newNeighs.Add(gfController.ValeTiles[neighborTile.CoordX + 1, neighborTile.CoordY + 1]);
                                        newNeighborTiles = true;
                                    }
                                }
                                if (neighborTile.CoordX - 1 >= 0 && neighborTile.CoordY - 1 >= 0)
                                {
                                    if (gfController.ValeTiles[neighborTile.CoordX - 1, neighborTile.CoordY - 1] != null && gfController.ValeTiles[neighborTile.CoordX - 1, neighborTile.CoordY - 1].Type == neighborTile.Type && FeaturesMapped.Contains(gfController.ValeTiles[neighborTile.CoordX - 1, neighborTile.CoordY - 1]) == false)
                                    {
                                        newNeighs.Add(gfController.ValeTiles[neighborTile.CoordX - 1, neighborTile.CoordY - 1]);
                                        newNeighborTiles = true;
                                    }
                                }
                                if (neighborTile.CoordX + 1 < width && neighborTile.CoordY - 1 >= 0)
                                {
                                    if (gfController.ValeTiles[neighborTile.CoordX + 1, neighborTile.CoordY - 1] != null && gfController.ValeTiles[neighborTile.CoordX + 1, neighborTile.CoordY - 1].Type == neighborTile.Type && FeaturesMapped.Contains(gfController.ValeTiles[neighborTile.CoordX + 1, neighborTile.CoordY - 1]) == false)
                                    {
                                        newNeighs.Add(gfController.ValeTiles[neighborTile.CoordX + 1, neighborTile.CoordY - 1]);
                                        newNeighborTiles = true;
                                    }
                                }
                                if (neighborTile.CoordX - 1 >= 0 && neighborTile.CoordY + 1 < height)
                                {
                                    if (gfController.ValeTiles[neighborTile.CoordX - 1, neighborTile.CoordY + 1] != null && gfController.ValeTiles[neighborTile.CoordX - 1, neighborTile.CoordY + 1].Type == neighborTile.Type && FeaturesMapped.Contains(gfController.ValeTiles[neighborTile.CoordX - 1, neighborTile.CoordY + 1]) == false)
                                    {
                                        newNeighs.Add(gfController.ValeTiles[neighborTile.CoordX - 1, neighborTile.CoordY + 1]);
                                        newNeighborTiles = true;
                                    }
                                }
                            }
                        }
                        // Merges the finds without duplicates.
                        foreach (GeologicFeatureTile newNeigh in newNeighs)
                        {
                            if (NeighborTiles.Contains(newNeigh) == false)
                            {
                                NeighborTiles.Add(newNeigh);
                            }
                        }
                        // Counts completed passes.
                        runEscape++;
                        // A vale strip more than 25 steps long from its seed is split, and the
                        // rest is named by a later seed.
                        if (runEscape > 25)
                        {
                            newNeighborTiles = false;
                            Debug.Log("Max Loops Hit While Defining " + ValeName);
                        }
                    }
                    // Always true, since the seed is labelled on the first pass.
                    if (featureTiles.Count > 0)
                    {
                        // Creates the region from this fill's tiles and name, and the next line
                        // appends it to Vales.
                        Vale newVale = new Vale(featureTiles, ValeName);
                        gfController.Vales.Add(newVale);
                        Debug.Log("Vale Added To GFController: " + ValeName);
                        ValeCount++;
                    }
                    else
                    {
                        Debug.LogError("No feature tiles were actually added for " + ValeName);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Groups MountainTiles into MountainRange regions by eight-way flood fill. Only cells with the
    /// Mountains height class are read, so summit or glacier cells between mountain cells do not
    /// link them. The cap allows 51 passes, reaching 50 steps from the seed.
    /// </summary>
    private void DefineMountainRanges()
    {
        // Holds labelled mountain tiles across every range built here.
        List<GeologicFeatureTile> FeaturesMapped = new List<GeologicFeatureTile>();
        // Increases only when a range is created, giving 'MountainRange0', 'MountainRange1' and so
        // on.
        int MountainRangeCount = 0;
        for (int x = 0; x < width; x++)
        {
            for (int y = 0; y < height; y++)
            {
                // An unlabelled mountain tile in x-then-y order seeds a new range.
                if (gfController.MountainTiles[x, y] != null && FeaturesMapped.Contains(gfController.MountainTiles[x, y]) == false)
                {
                    List<GeologicFeatureTile> featureTiles = new List<GeologicFeatureTile>();
                    List<GeologicFeatureTile> newNeighs = new List<GeologicFeatureTile>();
                    // Every tile this fill reaches gets this name in BelongsTo.
                    string MountainRangeName = "MountainRange" + MountainRangeCount;
                    List<GeologicFeatureTile> NeighborTiles = new List<GeologicFeatureTile>();
                    // The fill starts with the seed alone.
                    NeighborTiles.Add(gfController.MountainTiles[x, y]);
                    bool newNeighborTiles = true;
                    int runEscape = 0;
                    // Stops when a pass finds nothing new or the cap is exceeded.
                    while (newNeighborTiles)
                    {
                        newNeighborTiles = false;
                        // Read-only iteration, with new finds held in newNeighs.
                        foreach (GeologicFeatureTile neighborTile in NeighborTiles)
                        {
                            // Skips tiles already labelled.
                            if (FeaturesMapped.Contains(gfController.MountainTiles[neighborTile.CoordX, neighborTile.CoordY]) == false)
                            {
                                // Labels, records and marks the tile.
                                gfController.MountainTiles[neighborTile.CoordX, neighborTile.CoordY].BelongsTo = MountainRangeName;
                                featureTiles.Add(gfController.MountainTiles[neighborTile.CoordX, neighborTile.CoordY]);
                                FeaturesMapped.Add(gfController.MountainTiles[neighborTile.CoordX, neighborTile.CoordY]);

                                //  Cardinal Neightbors
                                if (neighborTile.CoordX + 1 < width)
                                {
                                    // Joins the east neighbour if it is an unlabelled mountain
                                    // tile. Every tile this class stores here has type Mountain.
                                    if (gfController.MountainTiles[neighborTile.CoordX + 1, neighborTile.CoordY] != null && gfController.MountainTiles[neighborTile.CoordX + 1, neighborTile.CoordY].Type == neighborTile.Type && FeaturesMapped.Contains(gfController.MountainTiles[neighborTile.CoordX + 1, neighborTile.CoordY]) == false)
                                    {
                                        newNeighs.Add(gfController.MountainTiles[neighborTile.CoordX + 1, neighborTile.CoordY]);
                                        newNeighborTiles = true;
                                    }
                                }
                                if (neighborTile.CoordX - 1 >= 0)
                                {
                                    if (gfController.MountainTiles[neighborTile.CoordX - 1, neighborTile.CoordY] != null && gfController.MountainTiles[neighborTile.CoordX - 1, neighborTile.CoordY].Type == neighborTile.Type && FeaturesMapped.Contains(gfController.MountainTiles[neighborTile.CoordX - 1, neighborTile.CoordY]) == false)
                                    {
                                        newNeighs.Add(gfController.MountainTiles[neighborTile.CoordX - 1, neighborTile.CoordY]);
                                        newNeighborTiles = true;
                                    }
                                }
                                if (neighborTile.CoordY + 1 < height)
                                {
                                    if (gfController.MountainTiles[neighborTile.CoordX, neighborTile.CoordY + 1] != null && gfController.MountainTiles[neighborTile.CoordX, neighborTile.CoordY + 1].Type == neighborTile.Type && FeaturesMapped.Contains(gfController.MountainTiles[neighborTile.CoordX, neighborTile.CoordY + 1]) == false)
                                    {
                                        newNeighs.Add(gfController.MountainTiles[neighborTile.CoordX, neighborTile.CoordY + 1]);
                                        newNeighborTiles = true;
                                    }
                                }
                                if (neighborTile.CoordY - 1 >= 0)
                                {
                                    if (gfController.MountainTiles[neighborTile.CoordX, neighborTile.CoordY - 1] != null && gfController.MountainTiles[neighborTile.CoordX, neighborTile.CoordY - 1].Type == neighborTile.Type && FeaturesMapped.Contains(gfController.MountainTiles[neighborTile.CoordX, neighborTile.CoordY - 1]) == false)
                                    {
                                        newNeighs.Add(gfController.MountainTiles[neighborTile.CoordX, neighborTile.CoordY - 1]);
                                        newNeighborTiles = true;
                                    }
                                }
                                //  Diagonal Neighbors
                                if (neighborTile.CoordX + 1 < width && neighborTile.CoordY + 1 < height)
                                {
                                    // Diagonal links join mountain cells that touch only at a
                                    // corner.
                                    if (gfController.MountainTiles[neighborTile.CoordX + 1, neighborTile.CoordY + 1] != null && gfController.MountainTiles[neighborTile.CoordX + 1, neighborTile.CoordY + 1].Type == neighborTile.Type && FeaturesMapped.Contains(gfController.MountainTiles[neighborTile.CoordX + 1, neighborTile.CoordY + 1]) == false)
                                    {
                                        newNeighs.Add(gfController.MountainTiles[neighborTile.CoordX + 1, neighborTile.CoordY + 1]);
                                        newNeighborTiles = true;
                                    }
                                }
                                if (neighborTile.CoordX - 1 >= 0 && neighborTile.CoordY - 1 >= 0)
                                {
                                    if (gfController.MountainTiles[neighborTile.CoordX - 1, neighborTile.CoordY - 1] != null && gfController.MountainTiles[neighborTile.CoordX - 1, neighborTile.CoordY - 1].Type == neighborTile.Type && FeaturesMapped.Contains(gfController.MountainTiles[neighborTile.CoordX - 1, neighborTile.CoordY - 1]) == false)
                                    {
                                        newNeighs.Add(gfController.MountainTiles[neighborTile.CoordX - 1, neighborTile.CoordY - 1]);
                                        newNeighborTiles = true;
                                    }
                                }
                                if (neighborTile.CoordX + 1 < width && neighborTile.CoordY - 1 >= 0)
                                {
                                    if (gfController.MountainTiles[neighborTile.CoordX + 1, neighborTile.CoordY - 1] != null && gfController.MountainTiles[neighborTile.CoordX + 1, neighborTile.CoordY - 1].Type == neighborTile.Type && FeaturesMapped.Contains(gfController.MountainTiles[neighborTile.CoordX + 1, neighborTile.CoordY - 1]) == false)
                                    {
                                        newNeighs.Add(gfController.MountainTiles[neighborTile.CoordX + 1, neighborTile.CoordY - 1]);
                                        newNeighborTiles = true;
                                    }
                                }
                                if (neighborTile.CoordX - 1 >= 0 && neighborTile.CoordY + 1 < height)
                                {
                                    if (gfController.MountainTiles[neighborTile.CoordX - 1, neighborTile.CoordY + 1] != null && gfController.MountainTiles[neighborTile.CoordX - 1, neighborTile.CoordY + 1].Type == neighborTile.Type && FeaturesMapped.Contains(gfController.MountainTiles[neighborTile.CoordX - 1, neighborTile.CoordY + 1]) == false)
                                    {
                                        newNeighs.Add(gfController.MountainTiles[neighborTile.CoordX - 1, neighborTile.CoordY + 1]);
                                        newNeighborTiles = true;
                                    }
                                }
                            }
                        }
                        // Merges the finds without duplicates.
                        foreach (GeologicFeatureTile newNeigh in newNeighs)
                        {
                            if (NeighborTiles.Contains(newNeigh) == false)
                            {
                                NeighborTiles.Add(newNeigh);
                            }
                        }
                        // Counts completed passes.
                        runEscape++;
                        // Example: a ridge of 60 mountain cells in a row, seeded at its west end,
                        // gives 'MountainRange0' with cells 0 to 50 and 'MountainRange1' with
                        // cells 51 to 59.
                        if (runEscape > 50)
                        {
                            newNeighborTiles = false;
                            Debug.Log("Max Loops Hit While Defining " + MountainRangeName);
                        }
                    }
                    // Always true, since the seed is labelled on the first pass.
                    if (featureTiles.Count > 0)
                    {
                        // Creates the region from this fill's tiles and name, and the next line
                        // appends it to MountainRanges.
                        MountainRange newMountainRange = new MountainRange(featureTiles, MountainRangeName);
                        gfController.MountainRanges.Add(newMountainRange);
                        Debug.Log("MountainRange Added To GFController: " + MountainRangeName);
                        MountainRangeCount++;
                    }
                    else
                    {
                        Debug.LogError("No feature tiles were actually added for " + MountainRangeName);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Groups DuneTiles from the biome pass into Dunes regions by eight-way flood fill. Dune tiles
    /// are desert plains cells with no river tile, so a river through a desert separates dune
    /// fields unless they touch diagonally across it. The cap allows 26 passes, reaching 25 steps
    /// from the seed.
    /// </summary>
    private void DefineDunes()
    {
        // Holds labelled dune tiles across every dune field built here.
        List<GeologicFeatureTile> FeaturesMapped = new List<GeologicFeatureTile>();
        // Increases only when a field is created, giving 'Dunes0', 'Dunes1' and so on.
        int DunesCount = 0;
        for (int x = 0; x < width; x++)
        {
            for (int y = 0; y < height; y++)
            {
                // An unlabelled dune tile in x-then-y order seeds a new dune field.
                if (gfController.DuneTiles[x, y] != null && FeaturesMapped.Contains(gfController.DuneTiles[x, y]) == false)
                {
                    List<GeologicFeatureTile> featureTiles = new List<GeologicFeatureTile>();
                    List<GeologicFeatureTile> newNeighs = new List<GeologicFeatureTile>();
                    // Every tile this fill reaches gets this name in BelongsTo.
                    string DunesName = "Dunes" + DunesCount;
                    List<GeologicFeatureTile> NeighborTiles = new List<GeologicFeatureTile>();
                    // The fill begins from the seed.
                    NeighborTiles.Add(gfController.DuneTiles[x, y]);
                    bool newNeighborTiles = true;
                    int runEscape = 0;
                    // Each pass reaches one step further from the seed.
                    while (newNeighborTiles)
                    {
                        newNeighborTiles = false;
                        // New finds wait in newNeighs, so the list is not modified during
                        // iteration.
                        foreach (GeologicFeatureTile neighborTile in NeighborTiles)
                        {
                            // Skips tiles already labelled.
                            if (FeaturesMapped.Contains(gfController.DuneTiles[neighborTile.CoordX, neighborTile.CoordY]) == false)
                            {
                                // Labels, records and marks the tile.
                                gfController.DuneTiles[neighborTile.CoordX, neighborTile.CoordY].BelongsTo = DunesName;
                                featureTiles.Add(gfController.DuneTiles[neighborTile.CoordX, neighborTile.CoordY]);
                                FeaturesMapped.Add(gfController.DuneTiles[neighborTile.CoordX, neighborTile.CoordY]);

                                //  Cardinal Neightbors
                                if (neighborTile.CoordX + 1 < width)
                                {
                                    // Joins the east neighbour if it is an unlabelled dune. The
                                    // bounds test guards the last column.
                                    if (gfController.DuneTiles[neighborTile.CoordX + 1, neighborTile.CoordY] != null && gfController.DuneTiles[neighborTile.CoordX + 1, neighborTile.CoordY].Type == neighborTile.Type && FeaturesMapped.Contains(gfController.DuneTiles[neighborTile.CoordX + 1, neighborTile.CoordY]) == false)
                                    {
                                        newNeighs.Add(gfController.DuneTiles[neighborTile.CoordX + 1, neighborTile.CoordY]);
                                        newNeighborTiles = true;
                                    }
                                }
                                if (neighborTile.CoordX - 1 >= 0)
                                {
                                    if (gfController.DuneTiles[neighborTile.CoordX - 1, neighborTile.CoordY] != null && gfController.DuneTiles[neighborTile.CoordX - 1, neighborTile.CoordY].Type == neighborTile.Type && FeaturesMapped.Contains(gfController.DuneTiles[neighborTile.CoordX - 1, neighborTile.CoordY]) == false)
                                    {
                                        newNeighs.Add(gfController.DuneTiles[neighborTile.CoordX - 1, neighborTile.CoordY]);
                                        newNeighborTiles = true;
                                    }
                                }
                                if (neighborTile.CoordY + 1 < height)
                                {
                                    if (gfController.DuneTiles[neighborTile.CoordX, neighborTile.CoordY + 1] != null && gfController.DuneTiles[neighborTile.CoordX, neighborTile.CoordY + 1].Type == neighborTile.Type && FeaturesMapped.Contains(gfController.DuneTiles[neighborTile.CoordX, neighborTile.CoordY + 1]) == false)
                                    {
                                        newNeighs.Add(gfController.DuneTiles[neighborTile.CoordX, neighborTile.CoordY + 1]);
                                        newNeighborTiles = true;
                                    }
                                }
                                if (neighborTile.CoordY - 1 >= 0)
                                {
                                    if (gfController.DuneTiles[neighborTile.CoordX, neighborTile.CoordY - 1] != null && gfController.DuneTiles[neighborTile.CoordX, neighborTile.CoordY - 1].Type == neighborTile.Type && FeaturesMapped.Contains(gfController.DuneTiles[neighborTile.CoordX, neighborTile.CoordY - 1]) == false)
                                    {
                                        newNeighs.Add(gfController.DuneTiles[neighborTile.CoordX, neighborTile.CoordY - 1]);
                                        newNeighborTiles = true;
                                    }
                                }
                                //  Diagonal Neighbors
                                if (neighborTile.CoordX + 1 < width && neighborTile.CoordY + 1 < height)
                                {
                                    // Diagonal links also join, which lets dunes on either side of
                                    // a one-cell river meet where the river runs at an angle.
                                    if (gfController.DuneTiles[neighborTile.CoordX + 1, neighborTile.CoordY + 1] != null && gfController.DuneTiles[neighborTile.CoordX + 1, neighborTile.CoordY + 1].Type == neighborTile.Type && FeaturesMapped.Contains(gfController.DuneTiles[neighborTile.CoordX + 1, neighborTile.CoordY + 1]) == false)
                                    {
                                        newNeighs.Add(gfController.DuneTiles[neighborTile.CoordX + 1, neighborTile.CoordY + 1]);
                                        newNeighborTiles = true;
                                    }
                                }
                                if (neighborTile.CoordX - 1 >= 0 && neighborTile.CoordY - 1 >= 0)
                                {
                                    if (gfController.DuneTiles[neighborTile.CoordX - 1, neighborTile.CoordY - 1] != null && gfController.DuneTiles[neighborTile.CoordX - 1, neighborTile.CoordY - 1].Type == neighborTile.Type && FeaturesMapped.Contains(gfController.DuneTiles[neighborTile.CoordX - 1, neighborTile.CoordY - 1]) == false)
                                    {
                                        newNeighs.Add(gfController.DuneTiles[neighborTile.CoordX - 1, neighborTile.CoordY - 1]);
                                        newNeighborTiles = true;
                                    }
                                }
                                if (neighborTile.CoordX + 1 < width && neighborTile.CoordY - 1 >= 0)
                                {
                                    if (gfController.DuneTiles[neighborTile.CoordX + 1, neighborTile.CoordY - 1] != null && gfController.DuneTiles[neighborTile.CoordX + 1, neighborTile.CoordY - 1].Type == neighborTile.Type && FeaturesMapped.Contains(gfController.DuneTiles[neighborTile.CoordX + 1, neighborTile.CoordY - 1]) == false)
                                    {
                                        newNeighs.Add(gfController.DuneTiles[neighborTile.CoordX + 1, neighborTile.CoordY - 1]);
                                        newNeighborTiles = true;
                                    }
                                }
                                if (neighborTile.CoordX - 1 >= 0 && neighborTile.CoordY + 1 < height)
                                {
                                    if (gfController.DuneTiles[neighborTile.CoordX - 1, neighborTile.CoordY + 1] != null && gfController.DuneTiles[neighborTile.CoordX - 1, neighborTile.CoordY + 1].Type == neighborTile.Type && FeaturesMapped.Contains(gfController.DuneTiles[neighborTile.CoordX - 1, neighborTile.CoordY + 1]) == false)
                                    {
                                        newNeighs.Add(gfController.DuneTiles[neighborTile.CoordX - 1, neighborTile.CoordY + 1]);
                                        newNeighborTiles = true;
                                    }
                                }
                            }
                        }
                        // Merges the finds without duplicates.
                        foreach (GeologicFeatureTile newNeigh in newNeighs)
                        {
                            if (NeighborTiles.Contains(newNeigh) == false)
                            {
                                NeighborTiles.Add(newNeigh);
                            }
                        }
                        // Counts completed passes.
                        runEscape++;
                        // A large desert more than 25 steps across from its seed is split into
                        // several dune fields.
                        if (runEscape > 25)
                        {
                            newNeighborTiles = false;
                            Debug.Log("Max Loops Hit While Defining " + DunesName);
                        }
                    }
                    // Always true, since the seed is labelled on the first pass.
                    if (featureTiles.Count > 0)
                    {
                        // Creates the region from this fill's tiles and name, and the next line
                        // appends it to the controller's Dunes list.
                        Dunes newDunes = new Dunes(featureTiles, DunesName);
                        gfController.Dunes.Add(newDunes);
                        Debug.Log("Dunes Added To GFController: " + DunesName);
                        DunesCount++;
                    }
                    else
                    {
                        Debug.LogError("No feature tiles were actually added for " + DunesName);
                    }
                }
            }
        }
    }
}
