/*
 * Holds a generated world: a width by height grid of tiles built in the constructor from five
 * per-cell float maps, a set of integer seeds, and lists of named features and constructions. The
 * constructor fills every grid cell and hands each tile a reference back to this world; after that
 * the class only stores and returns data. GetTileAt is the bounds-checked way to read a cell,
 * returning null outside the grid. The seed values and all the lists start unset and are filled in
 * through their setters.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


[System.Serializable]
public class World
{

    /// <summary>
    /// Indexed [x, y], with x below width on the first dimension and y below height on the second.
    /// </summary>
    private WorldTile[,] worldMap;

    private string worldName;

    /// <summary>
    /// Width and height must match worldMap's dimensions, since GetTileAt checks against them
    /// rather than the array.
    /// </summary>
    private int width;

    private int height;

    /// <summary>
    /// All seeds default to 0; nothing in this class sets or reads them apart from their
    /// properties.
    /// </summary>
    private int worldSeed;

    private int elevationSeed;

    private int volcanicSeed;

    private int tempSeed;

    private int precipSeed;

    private int magicSeed;

    private int riverSeed;

    private int geologicSeed;

    private int floraSeed;

    private int factionSeed;

    private int constructionSeed;

    /// <summary>
    /// This list and every feature list below are null until a setter assigns them, so callers must
    /// check or assign before adding.
    /// </summary>
    private List<Faction> factions;

    private List<River> rivers;

    private List<Lake> lakes;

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

    private List<BorealForest> borealForests;

    private List<SeasonalForest> seasonalForests;

    private List<TemperateRainforest> temperateRainforests;

    private List<TropicalRainforest> tropicalRainforests;

    /// <summary>
    /// The five construction lists share one element type and differ only by which list holds a
    /// tile.
    /// </summary>
    private List<ConstructionTile> roads;

    private List<ConstructionTile> obelisks;

    private List<ConstructionTile> monoliths;

    private List<ConstructionTile> temples;

    private List<ConstructionTile> towers;

    /// <summary>
    /// Each of the five maps must be indexable at every [x, y] with x below width and y below
    /// height, or the loop throws IndexOutOfRangeException; larger maps are accepted and their
    /// extra cells ignored.
    /// </summary>
    public World(string worldName, int width, int height, float[,] elevationMap, float[,] volcanicMap, float[,] tempMap, float[,] precipMap, float[,] magicMap)
    {
        this.WorldName = worldName;
        this.Width = width;
        this.Height = height;

        // Allocated before the loop so each cell can be assigned; each tile receives only its own
        // cell's five values, not the whole maps.
        this.WorldMap = new WorldTile[width, height];
        // Rows run outer and columns inner; for a 3 by 2 world the tiles are built at (0,0),
        // (1,0), (2,0), (0,1), (1,1), (2,1).
        for (int y = 0; y < height; y++)
        {
            for (int x = 0; x < width; x++)
            {
                // Passing this gives each tile a reference to the world while the world is still
                // being constructed, before WorldMap is fully filled.
                this.WorldMap[x, y] = new WorldTile(this, x, y, elevationMap[x, y], volcanicMap[x, y], tempMap[x, y], precipMap[x, y], magicMap[x, y]);
            }
        }

        

        // Logs the size to the Unity console, for example World Created = [64,32].
        Debug.Log("World Created = [" + width + "," + height + "]");

    }

    public int Width
    {
        get
        {
            return width;
        }

        // Changing Width or Height does not resize WorldMap; set WorldMap to a matching array at
        // the same time.
        set
        {
            width = value;
        }
    }

    public int Height
    {
        get
        {
            return height;
        }

        set
        {
            height = value;
        }
    }

    public WorldTile[,] WorldMap
    {
        get
        {
            return worldMap;
        }

        // Replacing the grid does not update Width or Height.
        set
        {
            worldMap = value;
        }
    }

    public string WorldName
    {
        get
        {
            return worldName;
        }

        set
        {
            worldName = value;
        }
    }

    public List<Faction> Factions
    {
        get
        {
            return factions;
        }

        set
        {
            factions = value;
        }
    }

    /// <summary>
    /// Returns the stored list itself, so callers add or remove rivers on it directly.
    /// </summary>
    public List<River> Rivers
    {
        get
        {
            return rivers;
        }

        set
        {
            rivers = value;
        }
    }

    public List<Lake> Lakes
    {
        get
        {
            return lakes;
        }

        set
        {
            lakes = value;
        }
    }

    public List<Glacier> Glaciers
    {
        get
        {
            return glaciers;
        }

        set
        {
            glaciers = value;
        }
    }

    public List<Canyon> Canyons
    {
        get
        {
            return canyons;
        }

        set
        {
            canyons = value;
        }
    }

    public List<CaveSystem> CaveSystems
    {
        get
        {
            return caveSystems;
        }

        set
        {
            caveSystems = value;
        }
    }

    public List<Cliff> Cliffs
    {
        get
        {
            return cliffs;
        }

        set
        {
            cliffs = value;
        }
    }

    public List<FaultLine> FaultLines
    {
        get
        {
            return faultLines;
        }

        set
        {
            faultLines = value;
        }
    }

    public List<Hills> Hills
    {
        get
        {
            return hills;
        }

        set
        {
            hills = value;
        }
    }

    public List<MountainRange> MountainRanges
    {
        get
        {
            return mountainRanges;
        }

        set
        {
            mountainRanges = value;
        }
    }

    public List<Plains> Plains
    {
        get
        {
            return plains;
        }

        set
        {
            plains = value;
        }
    }

    public List<Vale> Vales
    {
        get
        {
            return vales;
        }

        set
        {
            vales = value;
        }
    }

    public List<Valley> Valleys
    {
        get
        {
            return valleys;
        }

        set
        {
            valleys = value;
        }
    }

    public List<Dunes> Dunes
    {
        get
        {
            return dunes;
        }

        set
        {
            dunes = value;
        }
    }

    public List<BorealForest> BorealForests
    {
        get
        {
            return borealForests;
        }

        set
        {
            borealForests = value;
        }
    }

    public List<SeasonalForest> SeasonalForests
    {
        get
        {
            return seasonalForests;
        }

        set
        {
            seasonalForests = value;
        }
    }

    public List<TemperateRainforest> TemperateRainforests
    {
        get
        {
            return temperateRainforests;
        }

        set
        {
            temperateRainforests = value;
        }
    }

    public List<TropicalRainforest> TropicalRainforests
    {
        get
        {
            return tropicalRainforests;
        }

        set
        {
            tropicalRainforests = value;
        }
    }

    public List<ConstructionTile> Roads
    {
        get
        {
            return roads;
        }

        set
        {
            roads = value;
        }
    }

    public List<ConstructionTile> Obelisks
    {
        get
        {
            return obelisks;
        }

        set
        {
            obelisks = value;
        }
    }

    public List<ConstructionTile> Monoliths
    {
        get
        {
            return monoliths;
        }

        set
        {
            monoliths = value;
        }
    }

    public List<ConstructionTile> Temples
    {
        get
        {
            return temples;
        }

        set
        {
            temples = value;
        }
    }

    public List<ConstructionTile> Towers
    {
        get
        {
            return towers;
        }

        set
        {
            towers = value;
        }
    }

    /// <summary>
    /// Each seed is a plain stored int; setting one does not regenerate anything.
    /// </summary>
    public int WorldSeed
    {
        get
        {
            return worldSeed;
        }

        set
        {
            worldSeed = value;
        }
    }

    public int ElevationSeed
    {
        get
        {
            return elevationSeed;
        }

        set
        {
            elevationSeed = value;
        }
    }

    public int VolcanicSeed
    {
        get
        {
            return volcanicSeed;
        }

        set
        {
            volcanicSeed = value;
        }
    }

    public int TempSeed
    {
        get
        {
            return tempSeed;
        }

        set
        {
            tempSeed = value;
        }
    }

    public int PrecipSeed
    {
        get
        {
            return precipSeed;
        }

        set
        {
            precipSeed = value;
        }
    }

    public int MagicSeed
    {
        get
        {
            return magicSeed;
        }

        set
        {
            magicSeed = value;
        }
    }

    public int RiverSeed
    {
        get
        {
            return riverSeed;
        }

        set
        {
            riverSeed = value;
        }
    }

    public int GeologicSeed
    {
        get
        {
            return geologicSeed;
        }

        set
        {
            geologicSeed = value;
        }
    }

    public int FloraSeed
    {
        get
        {
            return floraSeed;
        }

        set
        {
            floraSeed = value;
        }
    }

    public int FactionSeed
    {
        get
        {
            return factionSeed;
        }

        set
        {
            factionSeed = value;
        }
    }

    public int ConstructionSeed
    {
        get
        {
            return constructionSeed;
        }

        set
        {
            constructionSeed = value;
        }
    }

    /// <summary>
    /// Returns null and logs a message for any coordinate outside 0 to Width-1 or 0 to Height-1;
    /// for a 10 by 5 world, (10, 0) and (0, -1) give null while (9, 4) returns the corner tile.
    /// </summary>
    public WorldTile GetTileAt(int x, int y)
    {
        if (x >= Width || x < 0 || y >= Height || y < 0)
        {
            Debug.Log("WorldTile_" + x + "_" + y + ": Out of Range");
            return null;
        }
        // Valid only while WorldMap is at least Width by Height; otherwise this line can throw
        // despite the check.
        return WorldMap[x, y];
    }
}
