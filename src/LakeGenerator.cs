/*
 * Traces a lake as a chain of water-feature tiles over the elevation, precipitation and
 * temperature maps taken from the controller's map generator. LoadData must run first: it copies
 * the map references and sizes and creates the tile list. GenerateLake walks from a start cell.
 * Each step makes a Lake tile whose strength gains rainfall and loses half the temperature, asks
 * FindLowestNeighborsHeight for the lowest unclaimed neighbour, and moves there. The walk stops on
 * spent strength, a map edge, a neighbour below 0.4, cold, a claimed cell, a drop in height or 50
 * steps. Tiles go into the controller's LakeTiles grid as they are made. FinalizeLake then names
 * the tiles, picks sprites and records a Lake, and on a final drop the river generator's
 * ContinueRiver takes over.
 */
using System.Collections.Generic;
using UnityEngine;

public class LakeGenerator : MonoBehaviour
{
    /// <summary>
    /// Holds all shared state this class reads or writes: the map generator, the LakeTiles grid,
    /// the Lakes list, the sprite classes, the RNG and the river generator.
    /// </summary>
    public WaterFeatureController wfController;
    /// <summary>
    /// Tiles of the lake being traced now. The list is cleared at the start of every GenerateLake
    /// and handed to the Lake built in FinalizeLake.
    /// </summary>
    List<WaterFeatureTile> lakeTiles;
    public List<WaterFeatureTile> LakeTiles { get => lakeTiles; set => lakeTiles = value; }

    /// <summary>
    /// These hold references to the generator's arrays as they were when LoadData ran; if the
    /// generator later assigns new arrays, LoadData has to run again.
    /// </summary>
    float[,] heightMap;
    float[,] precipMap;
    float[,] tempMap;
    int width;
    int height;

    /// <summary>
    /// Must run before GenerateLake or FindLowestNeighborsHeight, because both read these maps and
    /// sizes and GenerateLake clears the tile list.
    /// </summary>
    public void LoadData()
    {
        heightMap = wfController.mapGen.elevationNoiseMap;
        precipMap = wfController.mapGen.precipitationNoiseMap;
        tempMap = wfController.mapGen.temperatureNoiseMap;
        width = wfController.mapGen.mapWidth;
        height = wfController.mapGen.mapHeight;

        LakeTiles = new List<WaterFeatureTile>();
    }

    /// <summary>
    /// wsNumber is used only to build the lake's name, and strength is the starting budget that
    /// rainfall refills and temperature drains on each step.
    /// </summary>
    internal void GenerateLake(WaterFeatureTile firstLakeTile, int startX, int startY, int wsNumber, float strength)
    {
        LakeTiles.Clear();

        //Define first lake tile
        int currX = startX;
        int currY = startY;
        // Example: starting strength 0.2, rainfall 0.3 and temperature 0.6 give 0.2 + 0.3 - 0.3 =
        // 0.2, so the walk goes on. With rainfall 0.1 and temperature 0.9, strength drops to -0.15
        // and the lake ends.
        float currWFStrength = strength;

        //define next tile
        int nextX = currX;
        // A flow changes only the axes it moves along. The other axis keeps its value, which is
        // correct because next is copied into current at the end of every step.
        int nextY = currY;

        //define "final tile"
        WaterFeatureTile finalTile = null;

        //define wf endpoint conditions
        bool endpointNotFound = true;

        // Set only when the walk stops on a step that goes down in height; otherwise it stays
        // null.
        WaterFeatureTile riverConnectTileLake = null;

        //Create counter check to prevent looping
        int count = 0;

        while (endpointNotFound)
        {
            //prevent looping with failsafe
            if(count >= 50)
            {
                //break loop out with these values
                int lastWF = LakeTiles.Count - 1;
                // Reaching 50 means 50 full steps have each added a tile, so the list is never
                // empty here.
                finalTile = LakeTiles[lastWF];
                //log these breaks
                Debug.Log("Max Lake Reached!");
                Debug.Log("Lake Ended Unnaturally!");
                Debug.Log("Check Lake Tiles At:\n" + finalTile.CoordX + ":" + finalTile.CoordY);
                break;
            }
            count++;

            //Define next Lake Tile
            WaterFeatureTile nextWFTile = new WaterFeatureTile();

            nextWFTile.Type = WaterFeatureTile.WaterFeatureType.Lake;

            // Climate is read at the current cell, before any move, so each tile carries the
            // climate of its own position.
            nextWFTile.Rainfall = precipMap[currX, currY];
            nextWFTile.Temp = tempMap[currX, currY];
            nextWFTile.CoordX = currX;
            nextWFTile.CoordY = currY;
            currWFStrength += nextWFTile.Rainfall - (nextWFTile.Temp / 2);

            //Check relationship between strength and temp
            //if strength if comparatively less than temp, temp overcomes and lake ends
            if (currWFStrength > 0)
            {
                nextWFTile.Strength = currWFStrength;
            }
            else
            {
                // The tile with no strength left is discarded, not added, and the previous tile
                // becomes the final one. On the very first step there is no previous tile, so
                // finalTile stays null and no lake is recorded.
                endpointNotFound = false;
                if (LakeTiles.Count > 0)
                {
                    //get last lake tile in lake tiles
                    finalTile = LakeTiles[LakeTiles.Count - 1];
                }

                break;
            }

            // The same object comes back with Flow and Length set. Its Type may also have changed
            // to River if a neighbour lies below the current cell.
            nextWFTile = FindLowestNeighborsHeight(nextWFTile);


            //Check relational states for height and length

            switch (nextWFTile.Length)
            {
                // A border tile, or one whose lowest neighbour is below 0.4, is the last tile.
                // Either way, it is still added below.
                case WaterFeatureTile.WaterFeatureLength.ToMapEdge:
                    endpointNotFound = false;
                    break;
                case WaterFeatureTile.WaterFeatureLength.ToSea:
                    endpointNotFound = false;
                    break;
                default:
                    break;
            }

            // Steps one cell in the flow direction, where North is +y and East is +x. Any other
            // Flow value ends the walk without moving.
            switch (nextWFTile.Flow)
            {
                case WaterFeatureTile.WaterFlow.North:
                    nextY = currY + 1;
                    break;
                case WaterFeatureTile.WaterFlow.NorthEast:
                    nextX = currX + 1;
                    nextY = currY + 1;
                    break;
                case WaterFeatureTile.WaterFlow.East:
                    nextX = currX + 1;
                    break;
                case WaterFeatureTile.WaterFlow.SouthEast:
                    nextX = currX + 1;
                    nextY = currY - 1;
                    break;
                case WaterFeatureTile.WaterFlow.South:
                    nextY = currY - 1;
                    break;
                case WaterFeatureTile.WaterFlow.SouthWest:
                    nextX = currX - 1;
                    nextY = currY - 1;
                    break;
                case WaterFeatureTile.WaterFlow.West:
                    nextX = currX - 1;
                    break;
                case WaterFeatureTile.WaterFlow.NorthWest:
                    nextX = currX - 1;
                    nextY = currY + 1;
                    break;
                default:
                    endpointNotFound = false;
                    break;
            }

            // A tile colder than 0.25 ends the lake after it has been added.
            if (nextWFTile.Temp < .25)
            {
                endpointNotFound = false;
            }

            // At the map edge the flow points off the map, so nextX or nextY may be outside the
            // arrays; these lookups are skipped there.
            if (nextWFTile.Length != WaterFeatureTile.WaterFeatureLength.ToMapEdge)
            {
                // The walk ends rather than stepping onto a cell the controller already holds,
                // which keeps lakes from running into one another.
                if (wfController.LakeTiles[nextX, nextY] != null)
                {
                    endpointNotFound = false;
                }
                // A drop from this cell to the next ends the lake here. The tile is kept as the
                // point where a river can resume.
                if (heightMap[currX, currY] > heightMap[nextX, nextY])
                {
                    endpointNotFound = false;
                    nextWFTile.Type = WaterFeatureTile.WaterFeatureType.Lake;

                    //sets riverConnectTile so that river can append here upon return to RiverGenerator
                    riverConnectTileLake = nextWFTile;
                }
            }

            LakeTiles.Add(nextWFTile);
            // Registering the tile in the shared grid straight away lets FindLowestNeighborsHeight
            // skip it on the next step, so the walk cannot double back onto itself.
            wfController.LakeTiles[nextWFTile.CoordX, nextWFTile.CoordY] = nextWFTile;

            currX = nextX;
            currY = nextY;

            if (!endpointNotFound)
            {
                // Whenever a stop condition fired on this step, the tile just added becomes the
                // final one.
                finalTile = nextWFTile;
            }
        }

        // finalTile is null only when strength ran out on the very first step.
        if (finalTile != null)
        {
            FinalizeLake(LakeTiles, finalTile, wsNumber, startX, startY);

            //if what was the final tile is not the map edge AND height of that tile is less than the next tile (height of what turned out to be riverConnect), 
            //get lake variables and send to river update
            if (finalTile.Length != WaterFeatureTile.WaterFeatureLength.ToMapEdge &&
                heightMap[currX, currY] < heightMap[finalTile.CoordX, finalTile.CoordY])
            {
                // currX and currY now hold the cell the last flow pointed at. The test holds
                // exactly when the final step went down in height, which is also the only case
                // that sets riverConnectTileLake.
                wfController.rGen.ContinueRiver(riverConnectTileLake, wsNumber, currX, currY);
            }
        }
    }

    /// <summary>
    /// Stamps every tile with the lake's name and a sprite, writes each one back into the shared
    /// grid, and adds a Lake with start and end coordinates to the controller's list.
    /// </summary>
    private void FinalizeLake(List<WaterFeatureTile> lakeTiles, WaterFeatureTile finalTile, int wsNumber, int startX, int startY)
    {
        //set this lakes number as the concat of the previous waters number with a suffix of type
        string lakeName = wsNumber + finalTile.Type.ToString() + " - Start:" + startX + ":" + startY + "->End:" + finalTile.CoordX + ":" + finalTile.CoordY;

        //for each tile in Lake Tiles
        foreach (WaterFeatureTile wft in lakeTiles)
        {
            //set the number for this lake equal to "belongsTo"
            wft.BelongsTo = lakeName;
            // Sprite choice draws from the controller's shared RNG, so it moves that random
            // sequence forward for every later user.
            wft.SpritePath = SelectLakeSprite(wft);
            //write over this position in the 2d array to include any changes (such as lake sprite)
            wfController.LakeTiles[wft.CoordX, wft.CoordY] = wft;
        }

        //create a new lake with the following values
        Lake newLake = new Lake(lakeTiles, lakeName);
        newLake.StartX = startX;
        newLake.StartY = startY;
        newLake.EndX = finalTile.CoordX;
        newLake.EndY = finalTile.CoordY;

        //add this lake to lake list
        wfController.Lakes.Add(newLake);
    }
    /// <summary>
    /// Scans the controller's feature classes in order and takes the first one that matches. Lake
    /// tiles match on type alone, waterfalls on type and size, and other tiles on size and length.
    /// When nothing matches, it logs and returns null.
    /// </summary>
    private string SelectLakeSprite(WaterFeatureTile wft)
    {
        string path = null;
        //Check the flow
        for (int i = 0; i < wfController.WaterFeatureClasses.Length; i++)
        {
            if (wft.Type == wfController.WaterFeatureClasses[i].Type)
            {
                if (wft.Type == WaterFeatureTile.WaterFeatureType.Lake)
                {
                    var paths = wfController.WaterFeatureClasses[i].SpritePaths;
                    int listLength = paths.Length;
                    // Next excludes its upper bound, so every index from 0 to listLength - 1 can
                    // be chosen.
                    int selector = wfController.RNG.Next(0, listLength);

                    path = paths[selector];
                    break;
                }
                if (wft.Type == WaterFeatureTile.WaterFeatureType.Waterfall && wft.Size == wfController.WaterFeatureClasses[i].Size)
                {
                    var paths = wfController.WaterFeatureClasses[i].SpritePaths;
                    int listLength = paths.Length;
                    int selector = wfController.RNG.Next(0, listLength);

                    path = paths[selector];
                    break;
                }
                if (wft.Size == wfController.WaterFeatureClasses[i].Size & wft.Length == wfController.WaterFeatureClasses[i].Length)
                {
                    var paths = wfController.WaterFeatureClasses[i].SpritePaths;
                    int listLength = paths.Length;
                    // Cardinal flows draw from the first half of the path list and diagonal flows
                    // from the second half. With 8 paths that is Next(0, 4) versus Next(4, 8).
                    int selector = 0; //set this so it has a path

                    // With an odd count such as 7, listLength / 2 is 3, so cardinal flows pick
                    // from indexes 0..2 and diagonal flows from 3..6.
                    switch (wft.Flow)
                    {
                        case WaterFeatureTile.WaterFlow.North:
                            selector = wfController.RNG.Next(0, (listLength / 2));
                            path = paths[selector];
                            break;
                        case WaterFeatureTile.WaterFlow.NorthEast:
                            selector = wfController.RNG.Next((listLength / 2), listLength);
                            path = paths[selector];
                            break;
                        case WaterFeatureTile.WaterFlow.East:
                            selector = wfController.RNG.Next(0, (listLength / 2));
                            path = paths[selector];
                            break;
                        case WaterFeatureTile.WaterFlow.SouthEast:
                            selector = wfController.RNG.Next((listLength / 2), listLength);
                            path = paths[selector];
                            break;
                        case WaterFeatureTile.WaterFlow.South:
                            selector = wfController.RNG.Next(0, (listLength / 2));
                            path = paths[selector];
                            break;
                        case WaterFeatureTile.WaterFlow.SouthWest:
                            selector = wfController.RNG.Next((listLength / 2), listLength);
                            path = paths[selector];
                            break;
                        case WaterFeatureTile.WaterFlow.West:
                            selector = wfController.RNG.Next(0, (listLength / 2));
                            path = paths[selector];
                            break;
                        case WaterFeatureTile.WaterFlow.NorthWest:
                            selector = wfController.RNG.Next((listLength / 2), listLength);
                            path = paths[selector];
                            break;
                        // An unlisted flow leaves path null, which is logged below.
                        default:
                            break;
                    }
                    break;
                }
            }
        }

        if (string.IsNullOrEmpty(path))
        {
            Debug.Log("No Sprite Was Chosen For WaterFeatureTile: " + wft.CoordX + ":" + wft.CoordY);
        }

        return path;
    }

    //Basic lake generation based on rivers
    public WaterFeatureTile FindLowestNeighborsHeight(WaterFeatureTile wfTile)
    {
        // The tile passed in is changed and returned, not copied, so the caller's object carries
        // the new Flow, Length and Type.
        WaterFeatureTile returnTile = wfTile;

        int currx, curry;
        float currHeight, lowestHeight;

        returnTile.Type = WaterFeatureTile.WaterFeatureType.Lake; //set this for all results in case the start of the lake is not a lake

        currx = wfTile.CoordX;
        curry = wfTile.CoordY;
        currHeight = heightMap[currx, curry];
        // Starting at 1 means only a neighbour lower than 1 can ever be chosen.
        lowestHeight = 1;

        //check map edges:
        if (curry + 1 >= height)
        {
            // Border cells are checked north, east, south, west in that order, and the first match
            // returns at once with Flow pointing off the map. So corner (0, 0) reports South, and
            // corner (width-1, 0) reports East.
            returnTile.Type = WaterFeatureTile.WaterFeatureType.Lake;
            returnTile.Flow = WaterFeatureTile.WaterFlow.North;
            returnTile.Length = WaterFeatureTile.WaterFeatureLength.ToMapEdge;
            return returnTile;
        }

        if (currx + 1 >= width)
        {
            returnTile.Type = WaterFeatureTile.WaterFeatureType.Lake;
            returnTile.Flow = WaterFeatureTile.WaterFlow.East;
            returnTile.Length = WaterFeatureTile.WaterFeatureLength.ToMapEdge;
            return returnTile;
        }

        if (curry - 1 < 0)
        {
            returnTile.Type = WaterFeatureTile.WaterFeatureType.Lake;
            returnTile.Flow = WaterFeatureTile.WaterFlow.South;
            returnTile.Length = WaterFeatureTile.WaterFeatureLength.ToMapEdge;
            return returnTile;
        }

        if (currx - 1 < 0)
        {
            returnTile.Type = WaterFeatureTile.WaterFeatureType.Lake;
            returnTile.Flow = WaterFeatureTile.WaterFlow.West;
            returnTile.Length = WaterFeatureTile.WaterFeatureLength.ToMapEdge;
            return returnTile;
        }

        //check tiles for lower region - clockwise
        if (heightMap[currx, curry + 1] < lowestHeight && wfController.LakeTiles[currx, curry + 1] == null)
        {
            // Neighbours are checked clockwise from north with a strict less-than, so on a tie the
            // earlier direction wins. Cells already in the shared lake grid are never chosen.
            lowestHeight = heightMap[currx, curry + 1];
            returnTile.Flow = WaterFeatureTile.WaterFlow.North;
            returnTile.Length = WaterFeatureTile.WaterFeatureLength.ToNeighbor;
        }

        if (heightMap[currx + 1, curry + 1] < lowestHeight && wfController.LakeTiles[currx + 1, curry + 1] == null)
        {
            lowestHeight = heightMap[currx + 1, curry + 1];
            returnTile.Flow = WaterFeatureTile.WaterFlow.NorthEast;
            returnTile.Length = WaterFeatureTile.WaterFeatureLength.ToNeighbor;
        }

        if (heightMap[currx + 1, curry] < lowestHeight && wfController.LakeTiles[currx + 1, curry] == null)
        {
            lowestHeight = heightMap[currx + 1, curry];
            returnTile.Flow = WaterFeatureTile.WaterFlow.East;
            returnTile.Length = WaterFeatureTile.WaterFeatureLength.ToNeighbor;
        }

        if (heightMap[currx + 1, curry - 1] < lowestHeight && wfController.LakeTiles[currx + 1, curry - 1] == null)
        {
            lowestHeight = heightMap[currx + 1, curry - 1];
            returnTile.Flow = WaterFeatureTile.WaterFlow.SouthEast;
            returnTile.Length = WaterFeatureTile.WaterFeatureLength.ToNeighbor;
        }

        if (heightMap[currx, curry - 1] < lowestHeight && wfController.LakeTiles[currx, curry - 1] == null)
        {
            lowestHeight = heightMap[currx, curry - 1];
            returnTile.Flow = WaterFeatureTile.WaterFlow.South;
            returnTile.Length = WaterFeatureTile.WaterFeatureLength.ToNeighbor;
        }

        if (heightMap[currx - 1, curry - 1] < lowestHeight && wfController.LakeTiles[currx - 1, curry - 1] == null)
        {
            lowestHeight = heightMap[currx - 1, curry - 1];
            returnTile.Flow = WaterFeatureTile.WaterFlow.SouthWest;
            returnTile.Length = WaterFeatureTile.WaterFeatureLength.ToNeighbor;
        }

        if (heightMap[currx - 1, curry] < lowestHeight && wfController.LakeTiles[currx - 1, curry] == null)
        {
            lowestHeight = heightMap[currx - 1, curry];
            returnTile.Flow = WaterFeatureTile.WaterFlow.West;
            returnTile.Length = WaterFeatureTile.WaterFeatureLength.ToNeighbor;
        }

        if (heightMap[currx - 1, curry + 1] < lowestHeight && wfController.LakeTiles[currx - 1, curry + 1] == null)
        {
            lowestHeight = heightMap[currx - 1, curry + 1];
            returnTile.Flow = WaterFeatureTile.WaterFlow.NorthWest;
            returnTile.Length = WaterFeatureTile.WaterFeatureLength.ToNeighbor;
        }

        //check for downhill relationship: currHeight should be higher than lowestHeight
        //should be inverse of FlowDirectory Length == ToMapEdge or <.4f lowestHeight
        if (lowestHeight < currHeight)
        {
            // A lower neighbour turns the tile into River, overriding the Lake type set above.
            // GenerateLake compares the heights itself to decide where to stop.
            returnTile.Type = WaterFeatureTile.WaterFeatureType.River;
        }

        //Check lowestHeight: if below certain threshhold
        if (lowestHeight < .4f)
        {
            // A lowest neighbour below 0.4 counts as sea, which ends the lake in GenerateLake.
            returnTile.Length = WaterFeatureTile.WaterFeatureLength.ToSea;
        }

        return returnTile;
    }
}
