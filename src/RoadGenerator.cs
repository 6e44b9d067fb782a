/*
 * Lays roads from each faction's capital to its cities and villages along paths from the A*
 * planner, turning each path step into a ConstructionTile with a direction, a road type and a
 * sprite. Material depends on race and age: non-Orcish factions build stone to cities when Ancient
 * or Mature and to villages only when Ancient, and everything else is dirt. Each finished road
 * goes through AddNecessaryRoads, which merges it into the construction controller's shared road
 * list and lets stone upgrade dirt where the two overlap.
 */
using System.Collections.Generic;
using UnityEngine;

public class RoadGenerator : MonoBehaviour
{
    /// <summary>
    /// Supplies the step lists; a null result means no route, and that settlement gets no road.
    /// </summary>
    public AStarRoadPlanner aStar;
    /// <summary>
    /// Holds the road list that every road merges into, plus the sprite classes and the RNG used to
    /// pick sprites.
    /// </summary>
    public ConstructionController cController;
    /// <summary>
    /// Every road starts at the capital's coordinates, so the roads fan out from the capital
    /// instead of linking settlements to each other.
    /// </summary>
    public void GenerateRoads(List<Faction> factions)
    {
        foreach (Faction faction in factions)
        {
            int beginX = faction.FactionCapital.XCoord;
            int beginY = faction.FactionCapital.YCoord;
            foreach (Settlement city in faction.FactionCities)
            {
                List<ConstructionTile> road = new List<ConstructionTile>();
                List<ShortestPathStep> path = aStar.FindShortestRoad(beginX, beginY, city.XCoord, city.YCoord);
                if (path != null)
                {
                    foreach (ShortestPathStep step in path)
                    {
                        ConstructionTile ct = new ConstructionTile();
                        ct.CoordX = step.X;
                        ct.CoordY = step.Y;
                        ct.ConType = ConstructionTile.ConstructionType.Road;
                        ct.BelongsTo = faction.FactionName;
                        ct.RDirection = step.Direction;
                        // Stone needs both a non-Orcish race and an Ancient or Mature age; any
                        // other faction falls through to the dirt code below.
                        if (faction.Race != Faction.FactionRace.Orcish)
                        {
                            if (faction.Age == Faction.FactionAge.Ancient || faction.Age == Faction.FactionAge.Mature)
                            {
                                ct.RType = ConstructionTile.RoadType.StoneRoad;
                                ct.Description = ct.RType.ToString() + " from " + faction.FactionCapital.SettlementName + " to " + city.SettlementName;
                                // The first class with the same construction type, road type and
                                // direction supplies the sprite; with no match, SpritePath stays
                                // unset.
                                for (int j = 0; j < cController.classes.Length; j++)
                                {
                                    if (cController.classes[j].conType == ct.ConType && cController.classes[j].rType == ct.RType && cController.classes[j].rDirection == ct.RDirection)
                                    {
                                        // The upper bound here is the full length, so any
                                        // city-road sprite can be picked.
                                        int choice = cController.RNG.Next(0, cController.classes[j].SpritePaths.Length);
                                        ct.SpritePath = cController.classes[j].SpritePaths[choice];
                                        break;
                                    }
                                }
                                road.Add(ct);
                                // Skips the dirt assignment below, so the stone tile keeps its
                                // type, description and sprite.
                                continue;
                            }
                        }
                        ct.RType = ConstructionTile.RoadType.DirtRoad;
                        ct.Description = ct.RType.ToString() + " from " + faction.FactionCapital.SettlementName + " to " + city.SettlementName;
                        for (int j = 0; j < cController.classes.Length; j++)
                        {
                            if (cController.classes[j].conType == ct.ConType && cController.classes[j].rType == ct.RType && cController.classes[j].rDirection == ct.RDirection)
                            {
                                int choice = cController.RNG.Next(0, cController.classes[j].SpritePaths.Length);
                                ct.SpritePath = cController.classes[j].SpritePaths[choice];
                                break;
                            }
                        }
                        road.Add(ct);
                    }
                    AddNecessaryRoads(road);
                }
            }
            foreach (Settlement village in faction.FactionVillages)
            {
                List<ConstructionTile> road = new List<ConstructionTile>();
                List<ShortestPathStep> path = aStar.FindShortestRoad(beginX, beginY, village.XCoord, village.YCoord);
                if (path != null)
                {
                    foreach (ShortestPathStep step in path)
                    {
                        ConstructionTile ct = new ConstructionTile();
                        ct.CoordX = step.X;
                        ct.CoordY = step.Y;
                        ct.ConType = ConstructionTile.ConstructionType.Road;
                        ct.BelongsTo = faction.FactionName;
                        ct.RDirection = step.Direction;
                        // Villages get stone only from Ancient non-Orcish factions, a stricter
                        // rule than for cities, so a Mature faction links its villages with dirt.
                        if (faction.Race != Faction.FactionRace.Orcish && faction.Age == Faction.FactionAge.Ancient)
                        {
                            ct.RType = ConstructionTile.RoadType.StoneRoad;
                            ct.Description = ct.RType.ToString() + " from " + faction.FactionCapital.SettlementName + " to " + village.SettlementName;
                            for (int j = 0; j < cController.classes.Length; j++)
                            {
                                if (cController.classes[j].conType == ct.ConType && cController.classes[j].rType == ct.RType && cController.classes[j].rDirection == ct.RDirection)
                                {
                                    int choice = cController.RNG.Next(0, cController.classes[j].SpritePaths.Length);
                                    ct.SpritePath = cController.classes[j].SpritePaths[choice];
                                    break;
                                }
                            }
                        }
                        else
                        {
                            ct.RType = ConstructionTile.RoadType.DirtRoad;
                            ct.Description = ct.RType.ToString() + " from " + faction.FactionCapital.SettlementName + " to " + village.SettlementName;
                            for (int j = 0; j < cController.classes.Length; j++)
                            {
                                if (cController.classes[j].conType == ct.ConType && cController.classes[j].rType == ct.RType && cController.classes[j].rDirection == ct.RDirection)
                                {
                                    int choice = cController.RNG.Next(0, cController.classes[j].SpritePaths.Length);
                                    ct.SpritePath = cController.classes[j].SpritePaths[choice];
                                    break;
                                }
                            }
                        }
                        road.Add(ct);
                    }
                    AddNecessaryRoads(road);
                }
                else
                {
                    // Only the village loop logs a missing path; the city loops skip it silently.
                    Debug.Log("No path was returned while planning roads");
                }
            }
            // For Ancient or Mature non-Orcish factions the city routes are planned again and
            // offered as dirt. AddNecessaryRoads drops a tile whenever one is already listed at
            // the same cell and direction, so these dirt tiles are added only where no such tile
            // is listed.
            if (faction.Race != Faction.FactionRace.Orcish)
            {
                if (faction.Age == Faction.FactionAge.Ancient || faction.Age == Faction.FactionAge.Mature)
                {
                    foreach (Settlement cities in faction.FactionCities)
                    {
                        List<ConstructionTile> road = new List<ConstructionTile>();
                        List<ShortestPathStep> path = aStar.FindShortestRoad(beginX, beginY, cities.XCoord, cities.YCoord);
                        if (path != null)
                        {

                            foreach (ShortestPathStep step in path)
                            {
                                ConstructionTile ct = new ConstructionTile();
                                ct.CoordX = step.X;
                                ct.CoordY = step.Y;
                                ct.ConType = ConstructionTile.ConstructionType.Road;
                                ct.BelongsTo = faction.FactionName;
                                ct.RDirection = step.Direction;
                                ct.RType = ConstructionTile.RoadType.DirtRoad;
                                ct.Description = ct.RType.ToString() + " from " + faction.FactionCapital.SettlementName + " to " + cities.SettlementName;
                                for (int j = 0; j < cController.classes.Length; j++)
                                {
                                    if (cController.classes[j].conType == ct.ConType && cController.classes[j].rType == ct.RType && cController.classes[j].rDirection == ct.RDirection)
                                    {
                                        int choice = cController.RNG.Next(0, cController.classes[j].SpritePaths.Length);
                                        ct.SpritePath = cController.classes[j].SpritePaths[choice];
                                        break;
                                    }
                                }
                                road.Add(ct);
                            }
                            AddNecessaryRoads(road);
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Merges one road into cController.Roads tile by tile, and the first listed tile at the same
    /// cell and direction decides the outcome. A new stone tile over listed dirt replaces it: stone
    /// at (5, 7) heading the same way as dirt listed there removes the dirt and appends the stone.
    /// A dirt tile over any listed tile, or stone over stone, is dropped.
    /// </summary>
    public void AddNecessaryRoads(List<ConstructionTile> road)
    {
        foreach (ConstructionTile tile in road)
        {
            bool replacesDirtRoad = false;
            bool isListed = false;
            ConstructionTile dirtRoad = null;
            foreach (ConstructionTile t in cController.Roads)
            {
                if (tile.CoordX == t.CoordX)
                {
                    if (tile.CoordY == t.CoordY)
                    {
                        if (tile.RDirection == t.RDirection)
                        {
                            isListed = true;
                            // Whatever the types, the nested breaks end the search at this first
                            // match.
                            if (tile.RType == ConstructionTile.RoadType.StoneRoad)
                            {
                                if (t.RType == ConstructionTile.RoadType.DirtRoad)
                                {
                                    dirtRoad = t;
                                    replacesDirtRoad = true;
                                    break;
                                } break;
                            } break;
                        }
                    }
                }
            }
            // Unless a dirt tile is replaced, the tile is appended only when no tile is listed at
            // the same cell and direction, so no cell and direction is listed twice.
            if (!replacesDirtRoad)
            {
                if (!isListed)
                    cController.Roads.Add(tile);
                continue;
            }
            else
            {
                // The removal runs after the inner loop has finished, so the list is not changed
                // while it is being enumerated; the stone tile goes to the end of the list, not to
                // the dirt tile's old position.
                cController.Roads.Remove(dirtRoad);
                cController.Roads.Add(tile);
            }
        }
    }

}
