/*
 * Creates the factions for a world, gives each one a set of settlements, picks map tiles for them
 * and spawns a banner sprite for every settlement. GenerateFactions drives the sequence: it seeds
 * the faction generator from the world seed and destroys the previous banners. It then builds the
 * factions, fills each with a capital plus random numbers of cities, villages and outposts, places
 * them, and renders the banners. Placement and settlement counts draw from this class's own rng,
 * which SeedFactionController must set first. Capitals are sampled at random inside a margin from
 * the map edges. Other settlements take a random walk outward from their capital until the tile
 * passes the elevation, lake, race and duplicate checks, or a retry cap is reached.
 */
using System.Collections.Generic;
using UnityEngine;
using static Faction;
using static Settlement;

public class FactionController : MonoBehaviour
{
    /// <summary>
    /// Default only. GenerateFactions overwrites it with the map generator's faction count before
    /// use.
    /// </summary>
    private int factionCount = 4;
    public FactionGenerator factionGen;
    public WorldMapGenerator mapGen;
    public WaterFeatureController wfController;
    
    private List<Faction> factions;
    /// <summary>
    /// Banner objects from the last GenerateFactions call, destroyed at the start of the next one.
    /// </summary>
    private List<GameObject> settlementBanners;

    public SettlementGenerator settlementGen;

    /// <summary>
    /// Shared by settlement counts, settlement ages and every coordinate search, so the layout
    /// depends on the exact order of draws. Adding or moving a call to rng changes every placement
    /// after it.
    /// </summary>
    private System.Random rng;

    public List<Faction> Factions
    {
        get { return factions; }
        set { factions = value; }
    }

    public void SeedFactionController(int seed)
    {
        // The same seed gives the same settlement layout, whatever the faction count was before.
        rng = new System.Random(seed);
    }
    /// <summary>
    /// Must follow SeedFactionController, since GenerateSettlements and the placement searches draw
    /// from rng. The faction and settlement generators are reseeded from the world seed on every
    /// call, but rng is not. A second call without reseeding therefore continues rng's sequence and
    /// places settlements differently.
    /// </summary>
    public void GenerateFactions()
    {
        factionCount = mapGen.factionCount;
        if (factionGen == null)
        {
            Debug.LogError("FactionGenerator has disappeared!");
        }
        factionGen.SeedFactionGenerator(mapGen.worldSeed);
        // Null only before the first run. Old banners are destroyed immediately so they do not
        // linger beside the new ones.
        if (settlementBanners != null)
        {
            foreach(GameObject g in settlementBanners)
            {
                DestroyImmediate(g);
            }
        }
        Factions = factionGen.GenerateFactions(factionCount);
        GenerateSettlements();
        settlementBanners = new List<GameObject>();
        // Placement must come before RenderBanners, which reads each settlement's coordinates.
        PlaceSettlements();
        settlementBanners = RenderBanners();
    }
    /// <summary>
    /// Each faction gets one capital, then 0 or 1 city, 0 to 2 villages and 0 to 2 outposts,
    /// because Next excludes its upper bound. sIndex numbers a faction's settlements in creation
    /// order. With one city and two villages, the capital is 0, the city 1, the villages 2 and 3,
    /// and the first outpost 4.
    /// </summary>
    private void GenerateSettlements()
    {
        settlementGen.SeedSettlementGenerator(mapGen.worldSeed);
        foreach(Faction faction in Factions)
        {
            int sIndex = 0;
            int cCount = rng.Next(0,2);
            int vCount = rng.Next(0, 3);
            int oCount = rng.Next(0, 3);
            // Ages are drawn from 1 up to one less than the faction's age value and then cast to
            // SettlementAge; a faction age of 4 gives 1, 2 or 3.
            int cAge = rng.Next(1, (int)faction.Age);
            faction.FactionCapital = settlementGen.GenerateSettlement(faction, sIndex, SettlementType.Capital, (SettlementAge)cAge);
            sIndex++;

            for (int i = 0; i < cCount; i++)
            {
                int rAge = rng.Next(1, (int)faction.Age);
                Settlement cityToAdd = settlementGen.GenerateSettlement(faction, sIndex, SettlementType.City, (SettlementAge)rAge);
                faction.FactionCities.Add(cityToAdd);
                sIndex++;
            }

            for (int i = 0;i < vCount; i++)
            {
                int rAge = rng.Next(1, (int)faction.Age);
                Settlement villageToAdd = settlementGen.GenerateSettlement(faction, sIndex, SettlementType.Village, (SettlementAge)rAge);
                faction.FactionVillages.Add(villageToAdd);
                sIndex++;
            }

            for (int i = 0; i < oCount; i++)
            {
                int rAge = rng.Next(1, (int)faction.Age);
                Settlement outpostToAdd = settlementGen.GenerateSettlement(faction, sIndex, SettlementType.Outpost, (SettlementAge)rAge);
                faction.FactionOutposts.Add(outpostToAdd);
                sIndex++;
            }
        }
    }
    /// <summary>
    /// Factions are placed in list order. Within a faction the capital comes first, because its
    /// cities, villages and outposts search outward from the capital's coordinates. Later
    /// settlements are checked against the tiles already written for earlier ones.
    /// </summary>
    private void PlaceSettlements()
    {
        foreach (Faction faction in Factions)
        {
            int[] coords = FindValidCapitalCoordinates(faction);
            faction.FactionCapital.XCoord = coords[0];
            faction.FactionCapital.YCoord = coords[1];

            foreach (Settlement city in faction.FactionCities)
            {
                int[] cityCoords = FindValidCityCoordinates(faction, faction.FactionCapital.XCoord, faction.FactionCapital.YCoord);
                city.XCoord = cityCoords[0];
                city.YCoord = cityCoords[1];
            }
            foreach (Settlement village in faction.FactionVillages)
            {
                int[] villageCoords = FindValidVillageCoordinates(faction, faction.FactionCapital.XCoord, faction.FactionCapital.YCoord);
                village.XCoord = villageCoords[0];
                village.YCoord = villageCoords[1];
            }
            foreach (Settlement outpost in faction.FactionOutposts)
            {
                int[] outpostCoords = FindValidOutpostCoordinates(faction, faction.FactionCapital.XCoord, faction.FactionCapital.YCoord);
                outpost.XCoord = outpostCoords[0];
                outpost.YCoord = outpostCoords[1];
            }
        }
    }
    /// <summary>
    /// Samples random tiles until one passes every check. After a little over 1000 attempts it logs
    /// an error and returns the last sampled tile, even though that tile failed.
    /// </summary>
    private int[] FindValidCapitalCoordinates(Faction faction)
    {
        int[] finalCoords = new int[2];
        int x = -1;
        int y = -1;
        int loopCheck = 0;
        bool valid = false;
        while (!valid)
        {
            if (loopCheck > 1000)
            {
                Debug.LogError("Valid Settlement Coordinates Not Found!");
                break;
            }
            else
            {
                loopCheck++;
            }

            // Next excludes its upper bound, so with a map width of 100, x falls between 10 and
            // 88. That leaves 10 tiles to the left edge and 11 to the right.
            x = rng.Next(10, mapGen.mapWidth - 11);
            y = rng.Next(10, mapGen.mapHeight - 11);
            valid = true;
            // A tile with elevation at or below 0.4, or with a lake tile on it, is rejected for
            // every race.
            if (mapGen.elevationNoiseMap[x, y] <= 0.4f) { valid = false; }
            else
            {
                if(wfController.LakeTiles[x,y] != null) { valid = false; }
                else
                {
                    // Capital limits by race. Humans need elevation up to 0.9, temperature 0.4 to
                    // 0.8, and precipitation and magic of at least 0.4 and 0.3. Elves need
                    // elevation up to 0.9, temperature at least 0.4 and magic at least 0.3.
                    // Dwarves need elevation at least 0.7 and precipitation up to 0.8. Orcs need
                    // only magic of at least 0.3. A failed check leaves valid false, so another
                    // tile is sampled.
                    if (faction.Race == FactionRace.Human)
                    {
                        if(mapGen.elevationNoiseMap[x, y] > 0.9f || mapGen.temperatureNoiseMap[x, y] > 0.8f || mapGen.temperatureNoiseMap[x, y] < 0.4f || mapGen.precipitationNoiseMap[x,y] < 0.4f || mapGen.magicNoiseMap[x,y] < 0.3f) { valid = false; continue; }
                    }
                    if (faction.Race == FactionRace.Elven)
                    {
                        if (mapGen.elevationNoiseMap[x, y] > 0.9f || mapGen.temperatureNoiseMap[x, y] < 0.4f || mapGen.magicNoiseMap[x, y] < 0.3f) { valid = false; continue; }
                    }
                    if (faction.Race == FactionRace.Dwarven)
                    {
                        if (mapGen.elevationNoiseMap[x, y] < 0.7f || mapGen.precipitationNoiseMap[x, y] > 0.8f) { valid = false; continue; }
                    }
                    if (faction.Race == FactionRace.Orcish)
                    {
                        if(mapGen.magicNoiseMap[x,y] < 0.3f) { valid = false; }
                    }
                    // Rejects a tile already used by any faction's capital.
                    foreach (Faction f in Factions)
                    {
                        if(f.FactionCapital.XCoord == x &&  f.FactionCapital.YCoord == y) { valid = false; break; }
                    }
                }
            }
        }
        finalCoords[0] = x;
        finalCoords[1] = y;
        return finalCoords;
    }
    /// <summary>
    /// Unlike the capital search, each attempt moves on from the previous attempt's tile instead of
    /// restarting at the capital, so a run of rejections lets the search drift away. With the
    /// capital at (50, 50), draws of -3 and 7 give (47, 57); if that tile fails, the next step
    /// starts from (47, 57). After about 100 failed attempts it logs an error and returns the last
    /// tile.
    /// </summary>
    private int[] FindValidCityCoordinates(Faction faction, int capitalX, int capitalY)
    {
        int[] finalCoords = new int[2];
        int x = capitalX;
        int y = capitalY;
        int loopCheck = 0;
        bool valid = false;
        while (!valid)
        {
            if (loopCheck > 100)
            {
                Debug.LogError("Valid Settlement Coordinates Not Found!");
                break;
            }
            else
            {
                loopCheck++;
            }

            // Steps range from -10 to 9 on each axis, since Next excludes its upper bound.
            x += rng.Next(-10, 10);
            y += rng.Next(-10, 10);
            // Clamped to between 1 and the size minus 2, so a map width of 100 keeps x between 1
            // and 98.
            if (x < 1) { x = 1; }
            if(x > mapGen.mapWidth - 2) { x = mapGen.mapWidth - 2; }
            if (y < 1) { y = 1; }
            if (y > mapGen.mapHeight - 2) { y = mapGen.mapHeight - 2; }
            valid = true;
            if (mapGen.elevationNoiseMap[x, y] <= 0.4f) { valid = false; }
            else
            {
                if (wfController.LakeTiles[x,y] != null) { valid = false; }
                else
                {
                    // Same race limits as for capitals.
                    if (faction.Race == FactionRace.Human)
                    {
                        if (mapGen.elevationNoiseMap[x, y] > 0.9f || mapGen.temperatureNoiseMap[x, y] > 0.8f || mapGen.temperatureNoiseMap[x, y] < 0.4f || mapGen.precipitationNoiseMap[x, y] < 0.4f || mapGen.magicNoiseMap[x, y] < 0.3f) { valid = false; continue; }
                    }
                    if (faction.Race == FactionRace.Elven)
                    {
                        if (mapGen.elevationNoiseMap[x, y] > 0.9f || mapGen.temperatureNoiseMap[x, y] < 0.4f || mapGen.magicNoiseMap[x, y] < 0.3f) { valid = false; continue; }
                    }
                    if (faction.Race == FactionRace.Dwarven)
                    {
                        if (mapGen.elevationNoiseMap[x, y] < 0.7f || mapGen.precipitationNoiseMap[x, y] > 0.8f) { valid = false; continue; }
                    }
                    // An orc tile with too little magic is rejected without the duplicate check.
                    // Any other tile that gets this far is compared with every faction's capital
                    // and cities. A break only leaves the innermost loop, but valid stays false.
                    if (faction.Race == FactionRace.Orcish && mapGen.magicNoiseMap[x, y] < 0.3f)
                    {
                        valid = false;
                    }
                    else
                    {
                        foreach (Faction f in Factions)
                        {
                            if (f.FactionCapital.XCoord == x && f.FactionCapital.YCoord == y) { valid = false; break; }
                            foreach (Settlement s in f.FactionCities)
                            {
                                if(s.XCoord == x && s.YCoord == y) { valid = false; break; }
                            }
                        }
                    }
                }
            }
        }
        finalCoords[0] = x;
        finalCoords[1] = y;
        return finalCoords;
    }
    /// <summary>
    /// Same drifting walk as the city search, but with steps of -15 to 14, looser race limits, and
    /// villages added to the duplicate check.
    /// </summary>
    private int[] FindValidVillageCoordinates(Faction faction, int capitalX, int capitalY)
    {
        int[] finalCoords = new int[2];
        int x = capitalX;
        int y = capitalY;
        int loopCheck = 0;
        bool valid = false;
        while (!valid)
        {
            if (loopCheck > 100)
            {
                Debug.LogError("Valid Settlement Coordinates Not Found!");
                break;
            }
            else
            {
                loopCheck++;
            }

            x += rng.Next(-15, 15);
            y += rng.Next(-15, 15);
            if (x < 1) { x = 1; }
            if (x > mapGen.mapWidth - 2) { x = mapGen.mapWidth - 2; }
            if (y < 1) { y = 1; }
            if (y > mapGen.mapHeight - 2) { y = mapGen.mapHeight - 2; }
            valid = true;
            if (mapGen.elevationNoiseMap[x, y] <= 0.4f) { valid = false; }
            else
            {
                if (wfController.LakeTiles[x,y] != null) { valid = false; }
                else
                {
                    // Village limits by race. Humans need elevation up to 0.92, temperature 0.35
                    // to 0.85, and precipitation and magic of at least 0.25. Elves need elevation
                    // up to 0.92, temperature at least 0.35 and magic at least 0.3. Dwarves need
                    // elevation at least 0.55 and precipitation up to 0.9.
                    if (faction.Race == FactionRace.Human)
                    {
                        if (mapGen.elevationNoiseMap[x, y] > 0.92f || mapGen.temperatureNoiseMap[x, y] > 0.85f || mapGen.temperatureNoiseMap[x, y] < 0.35f || mapGen.precipitationNoiseMap[x, y] < 0.25f || mapGen.magicNoiseMap[x, y] < 0.25f) { valid = false; continue; }
                    }
                    if (faction.Race == FactionRace.Elven)
                    {
                        if (mapGen.elevationNoiseMap[x, y] > 0.92f || mapGen.temperatureNoiseMap[x, y] < 0.35f || mapGen.magicNoiseMap[x, y] < 0.3f) { valid = false; continue; }
                    }
                    if (faction.Race == FactionRace.Dwarven)
                    {
                        if (mapGen.elevationNoiseMap[x, y] < 0.55f || mapGen.precipitationNoiseMap[x, y] > 0.9f) { valid = false; continue; }
                    }
                    if (faction.Race == FactionRace.Orcish && mapGen.magicNoiseMap[x, y] < 0.3f)
                    {
                        valid = false;
                    }
                    else
                    {
                        foreach (Faction f in Factions)
                        {
                            if (f.FactionCapital.XCoord == x && f.FactionCapital.YCoord == y) { valid = false; break; }
                            foreach (Settlement s in f.FactionCities)
                            {
                                if (s.XCoord == x && s.YCoord == y) { valid = false; break; }
                            }
                            foreach (Settlement s in f.FactionVillages)
                            {
                                if (s.XCoord == x && s.YCoord == y) { valid = false; break; }
                            }
                        }
                    }
                }
            }
        }
        finalCoords[0] = x;
        finalCoords[1] = y;
        return finalCoords;
    }
    /// <summary>
    /// Steps of -20 to 19 give outposts the widest spread. Outposts skip every race check and need
    /// only elevation above 0.4, no lake, and a tile free of any capital, city, village or outpost.
    /// </summary>
    private int[] FindValidOutpostCoordinates(Faction faction, int capitalX, int capitalY)
    {
        int[] finalCoords = new int[2];
        int x = capitalX;
        int y = capitalY;
        int loopCheck = 0;
        bool valid = false;
        while (!valid)
        {
            if (loopCheck > 100)
            {
                Debug.LogError("Valid Settlement Coordinates Not Found!");
                break;
            }
            else
            {
                loopCheck++;
            }

            x += rng.Next(-20, 20);
            y += rng.Next(-20, 20);
            if (x < 1) { x = 1; }
            if (x > mapGen.mapWidth - 2) { x = mapGen.mapWidth - 2; }
            if (y < 1) { y = 1; }
            if (y > mapGen.mapHeight - 2) { y = mapGen.mapHeight - 2; }
            valid = true;
            if (mapGen.elevationNoiseMap[x, y] <= 0.4f) { valid = false; }
            else
            {
                if (wfController.LakeTiles[x,y] != null) { valid = false; }
                else
                {
                    foreach (Faction f in Factions)
                    {
                        if (f.FactionCapital.XCoord == x && f.FactionCapital.YCoord == y) { valid = false; break; }
                        foreach (Settlement s in f.FactionCities)
                        {
                            if (s.XCoord == x && s.YCoord == y) { valid = false; break; }
                        }
                        foreach (Settlement s in f.FactionVillages)
                        {
                            if (s.XCoord == x && s.YCoord == y) { valid = false; break; }
                        }
                        foreach (Settlement s in f.FactionOutposts)
                        {
                            if (s.XCoord == x && s.YCoord == y) { valid = false; break; }
                        }
                    }
                }
            }
        }
        finalCoords[0] = x;
        finalCoords[1] = y;
        return finalCoords;
    }
    /// <summary>
    /// Creates one banner per settlement, capital first, at the settlement's exact coordinates on
    /// the SettlementBanners layer. Each banner is named after its settlement and tagged
    /// SettlementBanner. The returned list becomes settlementBanners, so the next run can destroy
    /// these objects.
    /// </summary>
    private List<GameObject> RenderBanners()
    {
        List<GameObject> result = new List<GameObject>();
        foreach(Faction f in Factions)
        {
            GameObject o = new GameObject();
            o.name = f.FactionCapital.SettlementName;
            o.tag = "SettlementBanner";
            o.transform.position = new Vector3(f.FactionCapital.XCoord, f.FactionCapital.YCoord, 0);
            o.transform.SetParent(transform, true);
            SpriteRenderer sr = o.AddComponent<SpriteRenderer>();
            // Each settlement supplies its own banner sprite path, which is loaded from Resources.
            sr.sprite = Resources.Load<Sprite>(f.FactionCapital.BannerPath);
            sr.spriteSortPoint = SpriteSortPoint.Pivot;
            sr.sortingLayerID = SortingLayer.NameToID("SettlementBanners");
            result.Add(o);
            foreach(Settlement settlement in f.FactionCities)
            {
                GameObject so = new GameObject();
                so.name = settlement.SettlementName;
                so.tag = "SettlementBanner";
                so.transform.position = new Vector3(settlement.XCoord, settlement.YCoord, 0);
                so.transform.SetParent(transform, true);
                SpriteRenderer ssr = so.AddComponent<SpriteRenderer>();
                ssr.sprite = Resources.Load<Sprite>(settlement.BannerPath);
                ssr.spriteSortPoint = SpriteSortPoint.Pivot;
                ssr.sortingLayerID = SortingLayer.NameToID("SettlementBanners");
                result.Add(so);
            }
            foreach (Settlement settlement in f.FactionVillages)
            {
                GameObject so = new GameObject();
                so.name = settlement.SettlementName;
                so.tag = "SettlementBanner";
                so.transform.position = new Vector3(settlement.XCoord, settlement.YCoord, 0);
                so.transform.SetParent(transform, true);
                SpriteRenderer ssr = so.AddComponent<SpriteRenderer>();
                ssr.sprite = Resources.Load<Sprite>(settlement.BannerPath);
                ssr.spriteSortPoint = SpriteSortPoint.Pivot;
                ssr.sortingLayerID = SortingLayer.NameToID("SettlementBanners");
                result.Add(so);
            }
            foreach (Settlement settlement in f.FactionOutposts)
            {
                GameObject so = new GameObject();
                so.name = settlement.SettlementName;
                so.tag = "SettlementBanner";
                so.transform.position = new Vector3(settlement.XCoord, settlement.YCoord, 0);
                so.transform.SetParent(transform, true);
                SpriteRenderer ssr = so.AddComponent<SpriteRenderer>();
                ssr.sprite = Resources.Load<Sprite>(settlement.BannerPath);
                ssr.spriteSortPoint = SpriteSortPoint.Pivot;
                ssr.sortingLayerID = SortingLayer.NameToID("SettlementBanners");
                result.Add(so);
            }
        }
        return result;
    }
}
