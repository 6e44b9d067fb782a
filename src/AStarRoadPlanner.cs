/*
 * Finds a least-cost road route across the world tile grid with an A* search. FindShortestRoad
 * seeds an open list with the start tile. It then repeatedly takes the head of that list, moves it
 * to the closed list and expands it through GetAdjacentTiles, which keeps the in-bounds, passable
 * tiles among the eight around it and prices each with CalculateMovementCost from biome, river,
 * geological feature and road data. InsertInOpenSteps keeps the open list sorted by FScore, so its
 * head is always the cheapest estimate. The open and closed lists are fields shared by these
 * methods and are recreated at the start of every call to FindShortestRoad.
 */
using System.Collections.Generic;
using UnityEngine;

public class AStarRoadPlanner : MonoBehaviour
{
    /// <summary>
    /// Supplies the map size for bounds checks and the WorldMap grid whose BiomeClass drives
    /// passability and cost; it must be assigned before any search runs.
    /// </summary>
    public WorldMapGenerator mapGen;
    /// <summary>
    /// Source of the river, geological feature and road data read by CalculateMovementCost; its
    /// grids are indexed with the same x, y as the world map.
    /// </summary>
    public WorldMapFeaturesController wmfController;

    /// <summary>
    /// Frontier of candidate steps, kept in ascending FScore order so that index 0 is expanded
    /// next.
    /// </summary>
    private List<ShortestPathStep> openSteps;
    /// <summary>
    /// Steps already expanded; a neighbour whose coordinates match any entry here is not
    /// reconsidered during the current search.
    /// </summary>
    private List<ShortestPathStep> closedSteps;

    /// <summary>
    /// Returns the route as steps running from the goal back to the start, so the start, which has
    /// no Parent, is last. Returns null when either endpoint is out of bounds or impassable, and an
    /// empty list when the open list runs dry without reaching the goal. Example: if the cheapest
    /// route from (0,0) to (2,0) runs straight along x, the result is [(2,0), (1,0), (0,0)].
    /// </summary>
    public List<ShortestPathStep> FindShortestRoad (int startX, int startY, int endX, int endY)
    {

        List<ShortestPathStep> Road = new List<ShortestPathStep>();

        bool pathSuccess = false;


        //make new open and closed lists
        openSteps = new List<ShortestPathStep>();
        closedSteps = new List<ShortestPathStep>();


        //create the starting step
        ShortestPathStep startStep = new ShortestPathStep(startX, startY);

          

        //check for valid spot
        if (!IsInBounds(startStep.X, startStep.Y))
        {
        Debug.Log("Starting Location Of Pathfinding OutOfBounds");
        return null;
        }

        // Bounds are checked first because IsPassable indexes WorldMap directly and would throw on
        // coordinates outside the grid.
        if (!IsPassable(startStep.X, startStep.Y))
        {
        Debug.Log("Starting Location Of Pathfinding Impassable");
        return null;
        }

        


        // The start has no travel cost, so its F equals H, the Manhattan distance to the goal: for
        // example, 7 from (0,0) to (3,4).
        startStep.GScore = 0;
        startStep.HScore = CalculateHScore(startX, startY, endX, endY);
        startStep.FScore = startStep.GScore + startStep.HScore;


         //create the ending step
         ShortestPathStep endStep = new ShortestPathStep(endX, endY);

       

        //check for valid spot
        if (!IsInBounds(endStep.X, endStep.Y))
        {
        Debug.Log("Ending Location Of Pathfinding OutOfBounds");
        return null;
        }

        if (!IsPassable(endStep.X, endStep.Y))
        {
        Debug.Log("Ending Location Of Pathfinding Impassable");
        return null;
        }

       
       // The open list holds only the start step at this point, so no sorted insert is needed.
       openSteps.Add(startStep);
       


        // Each pass expands the lowest-F step; the loop ends on reaching the goal or when no
        // candidates remain.
        do{




            // Index 0 holds the smallest FScore because every later insertion goes through
            // InsertInOpenSteps.
            ShortestPathStep currentStep = openSteps[0];
            closedSteps.Add(currentStep);

            //move currentStep from open to closed
            openSteps.Remove(currentStep);

            

            //check for reached the goal
            if (currentStep.X == endStep.X && currentStep.Y == endStep.Y){

                

             

                // Following Parent links from the goal collects the path in reverse; the loop
                // stops after adding the start step, whose Parent is never set.
                ShortestPathStep pathStep = currentStep;

                //loop through parent tiles
                do
                {

                Road.Add(pathStep);
               pathStep = pathStep.Parent;
                }
      
                while (pathStep != null);

                // Breaking out here skips the rest of the expansion, and the do-while condition is
                // not evaluated after a break.
                pathSuccess = true;
                openSteps.Clear();
                closedSteps.Clear();
                break;



            }

            //add all adjacent nodes to open steps
            foreach (ShortestPathStep step in GetAdjacentTiles(currentStep))
            {

                // Membership is decided by coordinates, not object identity, because
                // GetAdjacentTiles creates a fresh step object for every neighbour on each
                // expansion.
                bool foundInOpenList = false;
                bool foundInClosedList = false;

                ShortestPathStep queuedStep = null;



                //check if step is in closed list
                foreach (ShortestPathStep sStep in closedSteps)
                {
                    if (step.X == sStep.X && step.Y == sStep.Y)
                    {
                        foundInClosedList = true;
                        break;
                    }
                }

                //if it is in the closed list skip ahead
                if (foundInClosedList == false)
                {

                    //check if in open list yet
                    foreach (ShortestPathStep sStep in openSteps)
                {
                    if (step.X == sStep.X && step.Y == sStep.Y)
                    {
                        foundInOpenList = true;
                        queuedStep = sStep;
                        break;
                    }
                }

                    //calculate H,G,F Scores
                step.HScore = CalculateHScore(step.X, step.Y, endX, endY);
                // Parent is the step being expanded, set in GetAdjacentTiles, so G accumulates
                // entry costs along the chain. Example: from a start with G 0, an orthogonal move
                // onto plain Grasslands with no river, feature or road costs 1 + 1, giving G 2.
                step.GScore = step.MoveCost + step.Parent.GScore;
                step.FScore = step.GScore + step.HScore;



                // A coordinate not yet queued goes into the open list at its sorted position.
                if (foundInOpenList == false)
                {

                    InsertInOpenSteps(step, step.FScore);
                    
                }
                else if (foundInOpenList == true )
                {

                    // A queued step is replaced only when the new route reaches the same tile with
                    // a strictly lower G; on a tie or a higher G, the existing entry and its
                    // Parent are kept.
                    if (step.GScore < queuedStep.GScore)
                    {
                        
                        // Removing the old entry and reinserting the new one places it at the
                        // position its FScore requires and carries the new Parent.
                        openSteps.Remove(queuedStep);
                        InsertInOpenSteps(step, step.FScore);
                        
                    }

                    
                }


                    
                    
                }
        
            } 




        } while (openSteps.Count > 0);


        // This case is only logged; the caller receives the empty Road list, not null.
        if (!pathSuccess)
        {
            Debug.Log("No Path Found From " + startX + ":" + startY + " to " + endX + ":" + endY);
            
        }

        




        return Road;
    }





    


    /// <summary>
    /// Valid coordinates satisfy 0 &lt;= x &lt; mapWidth and 0 &lt;= y &lt; mapHeight.
    /// </summary>
    private bool IsInBounds (int x, int y)
    {

        bool inBounds = false;

        if (x < 0 || x >= mapGen.mapWidth || y < 0 || y >= mapGen.mapHeight)
        {

            inBounds = false;

        }
        else
        {

            inBounds = true;
        
        }

        

        return inBounds;



    }


    /// <summary>
    /// Six biome classes block travel: OpenOcean, ShallowSea, Lake, IceSheet, Glacier and None;
    /// every other biome is passable. Callers must check bounds first, because WorldMap is indexed
    /// without a range check.
    /// </summary>
    private bool IsPassable (int x, int y)
    {

        bool passable = true;

        if (mapGen.world.WorldMap[x, y].BiomeClass == WorldTile.TileBiome.OpenOcean || mapGen.world.WorldMap[x, y].BiomeClass == WorldTile.TileBiome.ShallowSea || mapGen.world.WorldMap[x, y].BiomeClass == WorldTile.TileBiome.Lake || mapGen.world.WorldMap[x, y].BiomeClass == WorldTile.TileBiome.IceSheet || mapGen.world.WorldMap[x, y].BiomeClass == WorldTile.TileBiome.None || mapGen.world.WorldMap[x, y].BiomeClass == WorldTile.TileBiome.Glacier)
        {

            passable = false;

        }





        return passable;
    }




    /// <summary>
    /// Manhattan distance to the goal: from (2,5) to (6,1) it is 4 + 4 = 8.
    /// </summary>
    private float CalculateHScore(int x, int y, int endX, int endY)
    {
        return Mathf.Abs(x - endX) + Mathf.Abs(y - endY);
    }



    /// <summary>
    /// Computes the cost of entering tile (x, y): a base of 1, or 1.41 for a diagonal, plus at most
    /// one addition each from the biome, river and geological feature chains. Each matching road
    /// then takes 20 off, with the total clamped at 0. Example: a diagonal move into Taiga with a
    /// River and a Hill costs 1.41 + 2 + 3 + 1 = 7.41, and the same tile with a road costs 0.
    /// </summary>
    private float CalculateMovementCost (int x, int y, bool isDiagonal)
    {
        float moveCost = 0;

        if (isDiagonal)
        {
            moveCost += 1.41f;
        }
        else
        {
            moveCost += 1;
        }

        //Adjust movement cost based on tile type
        if (mapGen.world.WorldMap[x, y].BiomeClass == WorldTile.TileBiome.Grasslands || mapGen.world.WorldMap[x, y].BiomeClass == WorldTile.TileBiome.Savannah || mapGen.world.WorldMap[x, y].BiomeClass == WorldTile.TileBiome.AridBadlands || mapGen.world.WorldMap[x, y].BiomeClass == WorldTile.TileBiome.Tundra ||  mapGen.world.WorldMap[x, y].BiomeClass == WorldTile.TileBiome.TropicalBeach || mapGen.world.WorldMap[x, y].BiomeClass == WorldTile.TileBiome.RockyShore)
        {
            moveCost += 1; //added to base cost

        }else if (mapGen.world.WorldMap[x, y].BiomeClass == WorldTile.TileBiome.Taiga || mapGen.world.WorldMap[x, y].BiomeClass == WorldTile.TileBiome.SeasonalForest || mapGen.world.WorldMap[x, y].BiomeClass == WorldTile.TileBiome.Desert)
        {

            moveCost += 2;

        }else if (mapGen.world.WorldMap[x, y].BiomeClass == WorldTile.TileBiome.TemperateRainforest || mapGen.world.WorldMap[x, y].BiomeClass == WorldTile.TileBiome.TropicalRainforest)
        {
            moveCost += 3;
        }else if (mapGen.world.WorldMap[x, y].BiomeClass == WorldTile.TileBiome.Bog || mapGen.world.WorldMap[x, y].BiomeClass == WorldTile.TileBiome.Marsh || mapGen.world.WorldMap[x, y].BiomeClass == WorldTile.TileBiome.Swamp)
        {
            moveCost += 4;

        }else if (mapGen.world.WorldMap[x, y].BiomeClass == WorldTile.TileBiome.IceSheet || mapGen.world.WorldMap[x, y].BiomeClass == WorldTile.TileBiome.OpenOcean || mapGen.world.WorldMap[x, y].BiomeClass == WorldTile.TileBiome.ShallowSea || mapGen.world.WorldMap[x, y].BiomeClass == WorldTile.TileBiome.Lake || mapGen.world.WorldMap[x, y].BiomeClass == WorldTile.TileBiome.Glacier || mapGen.world.WorldMap[x, y].BiomeClass == WorldTile.TileBiome.None) 
        {

            //impassable in these instances
            moveCost += 200;

        }

        //Adjust movement cost based on ariver or creek on tile
        if (wmfController.wfController.RiverTiles[x,y] != null && wmfController.wfController.RiverTiles[x,y].Size == WaterFeatureTile.RiverSize.Creek)
        {
            // The null check comes before reading Size, so a tile with no river entry adds nothing
            // here.
            moveCost += 1;

        }else if (wmfController.wfController.RiverTiles[x,y] != null && wmfController.wfController.RiverTiles[x,y].Size == WaterFeatureTile.RiverSize.River)
        {
            moveCost += 3;

        }else if (wmfController.wfController.RiverTiles[x,y] != null && wmfController.wfController.RiverTiles[x,y].Size == WaterFeatureTile.RiverSize.GrandRiver)
        {
            moveCost += 5;

        }

        //Adjust the movement cost based on geological features
        if (wmfController.gfController.DuneTiles[x,y] != null || wmfController.gfController.HillTiles[x,y] != null || wmfController.gfController.MesaTiles[x,y] != null || wmfController.gfController.PlateauTiles[x, y] != null || wmfController.gfController.ValeTiles[x, y] != null || wmfController.gfController.ValleyTiles[x, y] != null)
        {

            // Only the first matching feature group counts, because the groups form an else-if
            // chain; a tile with both a Hill and a Mountain adds 1, not 4.
            moveCost += 1;


        }else if (wmfController.gfController.EstuaryTiles[x,y] != null || wmfController.gfController.FaultTiles[x,y] != null || wmfController.gfController.RavineTiles[x,y] != null || wmfController.gfController.MountainTiles[x, y] != null)
        {
            moveCost += 3;
        }else if (wmfController.gfController.CanyonTiles[x, y] != null || wmfController.gfController.CliffTiles[x, y] != null || wmfController.gfController.FjordTiles[x, y] != null || wmfController.gfController.RavineTiles[x, y] != null || wmfController.gfController.SinkholeTiles[x, y] != null || wmfController.gfController.VolcanoTiles[x, y] != null)
        {
            moveCost += 5;

        }


        //adjust the movement cost based on preexisting roads
        foreach (ConstructionTile road in wmfController.mmController.Roads)
        {

            // The whole road list is scanned on every cost calculation. A match subtracts 20 and
            // the result is clamped at 0, so a road tile costs 0 unless its other costs exceed 20.
            if (x == road.CoordX && y == road.CoordY)
            {
                moveCost -= 20;

                if (moveCost < 0)
                {
                    moveCost = 0;
                }

            }

            



        }



        return moveCost;
    }



    /// <summary>
    /// Inserts before the first entry whose FScore is greater than or equal to fScore, which keeps
    /// the list ascending and puts a new step ahead of older ones with equal scores. Example: with
    /// scores [3, 5, 5, 8], a new 5 lands at index 1, and a 9 is appended at index 4.
    /// </summary>
    private void InsertInOpenSteps (ShortestPathStep step, float fScore)
    {

        int stepCount = openSteps.Count;
        int stepIndex = 0;

        for (int i = 0; i < stepCount; i++)
        {
            
            if (fScore <= openSteps[i].FScore)
            {

                break;

            }

                stepIndex++;
        }

        openSteps.Insert(stepIndex, step);
    }


    /// <summary>
    /// Builds up to eight neighbours in the order S, SW, W, NW, N, NE, E, SE, using +y for south,
    /// +x for west, -y for north and -x for east. Each one is a new step with its Parent set to the
    /// step passed in, its Direction set to the move taken and its MoveCost priced for that tile.
    /// Out-of-bounds and impassable tiles are left out.
    /// </summary>
    private List<ShortestPathStep> GetAdjacentTiles (ShortestPathStep step)
    {

        List<ShortestPathStep> AdjacentTiles = new List<ShortestPathStep>();
        int currentStepX = step.X;
        int currentStepY = step.Y;

   

        //south tile
        ShortestPathStep adjacentStep = new ShortestPathStep(currentStepX, currentStepY + 1);

        // The && short-circuits, so IsPassable and CalculateMovementCost only index the grids for
        // coordinates that passed the bounds check.
        if (IsInBounds(adjacentStep.X, adjacentStep.Y) && IsPassable(adjacentStep.X, adjacentStep.Y))
        {
            adjacentStep.IsDiagonal = false;
            adjacentStep.MoveCost = CalculateMovementCost(adjacentStep.X, adjacentStep.Y, adjacentStep.IsDiagonal);
            adjacentStep.Parent = step;
            adjacentStep.Direction = ConstructionTile.RoadDirection.South;

            AdjacentTiles.Add(adjacentStep);

        }

        //southwest tile
        adjacentStep = new ShortestPathStep(currentStepX + 1, currentStepY + 1);

        if (IsInBounds(adjacentStep.X, adjacentStep.Y) && IsPassable(adjacentStep.X, adjacentStep.Y))
        {
            adjacentStep.IsDiagonal = true;
            adjacentStep.MoveCost = CalculateMovementCost(adjacentStep.X, adjacentStep.Y, adjacentStep.IsDiagonal);
            adjacentStep.Parent = step;
           adjacentStep.Direction = ConstructionTile.RoadDirection.SouthWest;

            AdjacentTiles.Add(adjacentStep);

        }


        //west tile
        adjacentStep = new ShortestPathStep(currentStepX + 1, currentStepY);

        if (IsInBounds(adjacentStep.X, adjacentStep.Y) && IsPassable(adjacentStep.X, adjacentStep.Y))
        {
            adjacentStep.IsDiagonal = false;
            adjacentStep.MoveCost = CalculateMovementCost(adjacentStep.X, adjacentStep.Y, adjacentStep.IsDiagonal);
            adjacentStep.Parent = step;
           adjacentStep.Direction = ConstructionTile.RoadDirection.West;

            AdjacentTiles.Add(adjacentStep);

        }


        //northwest tile
        adjacentStep = new ShortestPathStep(currentStepX + 1, currentStepY - 1);

        if (IsInBounds(adjacentStep.X, adjacentStep.Y) && IsPassable(adjacentStep.X, adjacentStep.Y))
        {
            
            adjacentStep.IsDiagonal = true;
            adjacentStep.MoveCost = CalculateMovementCost(adjacentStep.X, adjacentStep.Y, adjacentStep.IsDiagonal);
            adjacentStep.Parent = step;
            adjacentStep.Direction = ConstructionTile.RoadDirection.NorthWest;

            AdjacentTiles.Add(adjacentStep);

        }

        //north tile
        adjacentStep = new ShortestPathStep(currentStepX, currentStepY -1);

        if (IsInBounds(adjacentStep.X, adjacentStep.Y) && IsPassable(adjacentStep.X, adjacentStep.Y))
        {
            
            adjacentStep.IsDiagonal = false;
            adjacentStep.MoveCost = CalculateMovementCost(adjacentStep.X, adjacentStep.Y, adjacentStep.IsDiagonal);
            adjacentStep.Parent = step;
            adjacentStep.Direction = ConstructionTile.RoadDirection.North;

            AdjacentTiles.Add(adjacentStep);

        }

        //northeast tile
        adjacentStep = new ShortestPathStep(currentStepX -1 , currentStepY -1);

        if (IsInBounds(adjacentStep.X, adjacentStep.Y) && IsPassable(adjacentStep.X, adjacentStep.Y))
        {
            
            adjacentStep.IsDiagonal = true;
            adjacentStep.MoveCost = CalculateMovementCost(adjacentStep.X, adjacentStep.Y, adjacentStep.IsDiagonal);
            adjacentStep.Parent = step;
            adjacentStep.Direction = ConstructionTile.RoadDirection.NorthEast;

            AdjacentTiles.Add(adjacentStep);

        }

        //east tile
        adjacentStep = new ShortestPathStep(currentStepX -1 , currentStepY);

        if (IsInBounds(adjacentStep.X, adjacentStep.Y) && IsPassable(adjacentStep.X, adjacentStep.Y))
        {
            
            adjacentStep.IsDiagonal = false;
            adjacentStep.MoveCost = CalculateMovementCost(adjacentStep.X, adjacentStep.Y, adjacentStep.IsDiagonal);
            adjacentStep.Parent = step;
            adjacentStep.Direction = ConstructionTile.RoadDirection.East;

            AdjacentTiles.Add(adjacentStep);

        }

        //southeast tile
        adjacentStep = new ShortestPathStep(currentStepX -1 , currentStepY +1);

        if (IsInBounds(adjacentStep.X, adjacentStep.Y) && IsPassable(adjacentStep.X, adjacentStep.Y))
        {
            
            adjacentStep.IsDiagonal = true;
            adjacentStep.MoveCost = CalculateMovementCost(adjacentStep.X, adjacentStep.Y, adjacentStep.IsDiagonal);
            adjacentStep.Parent = step;
            adjacentStep.Direction = ConstructionTile.RoadDirection.SouthEast;

            AdjacentTiles.Add(adjacentStep);

        }



        // The list can be empty when the step is hemmed in by the map edge and impassable tiles,
        // which leaves nothing to expand from it.
        return AdjacentTiles;


    }



}
