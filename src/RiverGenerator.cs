/*
 * Traces rivers downhill across the elevation grid one cell at a time, turning each visited cell
 * into a WaterFeatureTile whose strength is a running sum of rainfall minus half the temperature.
 * LoadData must run first. GenerateNewRiver and ContinueRiver each clear the shared tile list and
 * step through CheckNeighborsHeight until the river weakens, leaves the map, reaches low ground,
 * or meets water or itself. They then size the tiles and hand them to FinalizeRiver, which names
 * them, picks sprites, writes them into the controller's grids and registers a River. A river
 * ending in a basin hands that cell to GenerateLake, and one ending on another river strengthens
 * it downstream.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RiverGenerator : MonoBehaviour
{
    /// <summary>
    /// Supplies the map generator's grids and size, the shared lake, river and waterfall grids, the
    /// list of registered rivers, the sprite classes, the RNG and the object whose GenerateLake is
    /// called.
    /// </summary>
    public WaterFeatureController wfController;
    /// <summary>
    /// Tiles of the river being traced, in the order they are reached; both tracing methods clear
    /// it on entry, and CheckNeighborsHeight also appends waterfall tiles to it directly.
    /// </summary>
    private List<WaterFeatureTile> riverTiles;
    /// <summary>
    /// Grids indexed [x, y] and filled by LoadData; the height grid decides the flow direction
    /// while precipitation and temperature feed each tile's strength.
    /// </summary>
    private float[,] heightMap;
    private float[,] precipMap;
    private float[,] tempMap;
    /// <summary>
    /// Map size that CheckNeighborsHeight uses to catch edge cells before it reads any neighbour.
    /// </summary>
    private int width;
    private int height;

    public List<WaterFeatureTile> RiverTiles { get => riverTiles; set => riverTiles = value; }

    /// <summary>
    /// Copies references to the generator's grids and creates the tile list; call it after those
    /// grids exist and before tracing, since every other method reads these fields.
    /// </summary>
    public void LoadData()
    {
        heightMap = wfController.mapGen.elevationNoiseMap;
        precipMap = wfController.mapGen.precipitationNoiseMap;
        tempMap = wfController.mapGen.temperatureNoiseMap;
        width = wfController.mapGen.mapWidth;
        height = wfController.mapGen.mapHeight;
        RiverTiles = new List<WaterFeatureTile>();
    }
    /// <summary>
    /// Traces a river from (startX, startY) and tags each tile with wsNumber; the start must lie
    /// inside the map, because it indexes the climate grids directly.
    /// </summary>
    public void GenerateNewRiver(int startX, int startY, int wsNumber)
    {
        RiverTiles.Clear();
        int x = startX;
        int y = startY;
        // A total over the whole river, not a per-cell value, so dry hot cells drain what wetter
        // cells built up: rainfall 0.6 with temperature 0.4 adds 0.6 - 0.2 = 0.4, and two such
        // steps give 0.8.
        float strength = 0;
        // Kept apart from x and y so the move is applied only once the current tile is complete;
        // the switch below shifts them by one cell for each flow direction.
        int nextXCoord = x;
        int nextYCoord = y;
        WaterFeatureTile endTile = null;
        WaterFeatureTile lakeTile = null;
        bool isRiverFlowing = true;
        // Caps the walk at 100 steps; on the next pass the loop stops and the last listed tile
        // becomes the end tile.
        int breakCounter = 0;
        while (isRiverFlowing)
        {
            if (breakCounter>=100)
            {
                endTile = RiverTiles[RiverTiles.Count - 1];
                Debug.Log("Max River Length Reached!");
                Debug.Log("River Ended Unnaturally!");
                Debug.Log("Check River Tiles At:\n" + endTile.CoordX + ":"+endTile.CoordY);
                break;
            }
            breakCounter++;
            WaterFeatureTile wft = new WaterFeatureTile();
            //Values parse
            wft.Rainfall = precipMap[x, y];
            wft.Temp = tempMap[x, y];
            wft.CoordX = x;
            wft.CoordY = y;
            wft.WaterSourceID = wsNumber;

            //perceived strength calc
            strength += wft.Rainfall - (wft.Temp / 2);
            // When the total falls to zero or below, the current cell is dropped and the river
            // ends on the previous tile; with no previous tile endTile stays null.
            if (strength > 0)
            {
                wft.Strength = strength;
            }
            else
            {
                isRiverFlowing = false;
                if (RiverTiles.Count > 0)
                {
                    endTile = RiverTiles[RiverTiles.Count - 1];
                    break;
                }
                else
                {
                    break;
                }
                
            }
            //River Path Controller
            wft = CheckNeighborsHeight(wft);
            // CheckNeighborsHeight has just set Type, Flow and Length; an edge cell or a ToSea
            // cell ends the river once this step finishes.
            if (wft.Length == WaterFeatureTile.WaterFeatureLength.ToMapEdge)
            {
                isRiverFlowing = false;
            }
            else if (wft.Length == WaterFeatureTile.WaterFeatureLength.ToSea)
            {
                isRiverFlowing = false;
            }
            // North is y + 1 and East is x + 1. A Lake tile has NoFlow, which falls to default and
            // stops the river without moving, so a basin always ends the walk.
            switch (wft.Flow)
            {
                case WaterFeatureTile.WaterFlow.North:
                    nextYCoord++;
                    break;
                case WaterFeatureTile.WaterFlow.NorthEast:
                    nextXCoord++;
                    nextYCoord++;
                    break;
                case WaterFeatureTile.WaterFlow.East:
                    nextXCoord++;
                    break;
                case WaterFeatureTile.WaterFlow.SouthEast:
                    nextXCoord++;
                    nextYCoord--;
                    break;
                case WaterFeatureTile.WaterFlow.South:
                    nextYCoord--;
                    break;
                case WaterFeatureTile.WaterFlow.SouthWest:
                    nextXCoord--;
                    nextYCoord--;
                    break;
                case WaterFeatureTile.WaterFlow.West:
                    nextXCoord--;
                    break;
                case WaterFeatureTile.WaterFlow.NorthWest:
                    nextXCoord--;
                    nextYCoord++;
                    break;
                default:
                    isRiverFlowing = false;
                    break;
            }
            // Edge tiles skip these lookups because their flow points one cell outside the grid:
            // North from y = height - 1 gives y = height. This river's own tiles reach the
            // controller's river grid only later, in FinalizeRiver, so the loop over the current
            // list is what catches the river running into itself.
            if (wft.Length != WaterFeatureTile.WaterFeatureLength.ToMapEdge)
            {
                if(wfController.LakeTiles[nextXCoord, nextYCoord] != null)
                {
                    isRiverFlowing = false;
                }
                if (wfController.RiverTiles[nextXCoord, nextYCoord] != null)
                {
                    isRiverFlowing = false;
                }
                foreach(WaterFeatureTile tile in RiverTiles)
                {
                    if(tile.CoordX == nextXCoord && tile.CoordY == nextYCoord)
                    {
                        isRiverFlowing = false;
                        Debug.Log("Circular River Created");
                    }
                }
            }
            //Setting of end tile
            if (wft.Type == WaterFeatureTile.WaterFeatureType.Lake)
            {
                // A lake tile is held aside instead of listed, so it gets no size, name or sprite
                // and is passed to GenerateLake after finalization.
                lakeTile = wft;
            }
            else
            {
                RiverTiles.Add(wft);
            }
            // After the loop, x and y hold the last cell moved to, which the merge check below
            // reads.
            x = nextXCoord;
            y = nextYCoord;

            // Set on each stopping step, so endTile is the last listed tile whether the stop came
            // from the edge, sea, water or self-crossing checks.
            if (isRiverFlowing == false && RiverTiles.Count > 0)
            {
                endTile = RiverTiles[RiverTiles.Count - 1];
            }
        }
        //Set river sizes
        foreach (WaterFeatureTile tile in RiverTiles)
        {

            // Sizes follow the accumulated strength: above 2 is GrandRiver, above 1 up to 2 is
            // River, and 1 or less is Creek, so 2.0 is River and 1.0 is Creek. Only River and
            // Waterfall tiles are sized. This must run before FinalizeRiver because sprite
            // selection matches on Size.
            if (tile.Strength > 2)
            {
                if (tile.Type == WaterFeatureTile.WaterFeatureType.River || tile.Type == WaterFeatureTile.WaterFeatureType.Waterfall)
                {
                    tile.Size = WaterFeatureTile.RiverSize.GrandRiver;
                    continue;
                }
            }
            else if (tile.Strength > 1)
            {
                if (tile.Type == WaterFeatureTile.WaterFeatureType.River || tile.Type == WaterFeatureTile.WaterFeatureType.Waterfall)
                {
                    tile.Size = WaterFeatureTile.RiverSize.River;
                    continue;
                }
            }
            else
            {
                if (tile.Type == WaterFeatureTile.WaterFeatureType.River || tile.Type == WaterFeatureTile.WaterFeatureType.Waterfall)
                {
                    tile.Size = WaterFeatureTile.RiverSize.Creek;
                }
            }
        }
        // Null when no tile was listed, for example when the first cell had no positive strength
        // or was itself a basin; nothing is registered, and no lake is generated either.
        if (endTile == null) { return; }
        // Finalizing first gives the tiles their BelongsTo name and places them in the
        // controller's grid, which the merge test below relies on to tell this river's own tiles
        // from another river's tiles.
        FinalizeRiver(RiverTiles, endTile, wsNumber, startX, startY);
        // A river that ran off the map has no lake or junction to process.
        if (endTile.Length != WaterFeatureTile.WaterFeatureLength.ToMapEdge)
        {
            if (lakeTile != null)
            {
                // The lake tile carries the strength accumulated up to the basin, and that
                // strength is passed on to the lake.
                wfController.lGen.GenerateLake(lakeTile, lakeTile.CoordX, lakeTile.CoordY, lakeTile.WaterSourceID, lakeTile.Strength);
                lakeTile = null;
            }
            // If the next cell already holds another river, this river's end strength is added
            // downstream of the junction.
            if (wfController.RiverTiles[x, y] != null && wfController.RiverTiles[x, y].BelongsTo != endTile.BelongsTo)
            {
                AddStrengthToMergedRiver(endTile.Strength, x, y);
            }
        }

    }
    /// <summary>
    /// Resumes a river from an existing outlet tile with the same stepping rules as
    /// GenerateNewRiver, but the outlet is listed first and its strength is the starting total. The
    /// first pass rebuilds a tile at the outlet's own cell, so that cell's climate is added once
    /// more: outlet strength 2.0 with rainfall 0.3 and temperature 0.4 gives 2.0 + 0.3 - 0.2 = 2.1.
    /// </summary>
    internal void ContinueRiver(WaterFeatureTile outlet, int wsNumber, int nextXCoord, int nextYcoord)
    {

        RiverTiles.Clear();
        int x = outlet.CoordX;
        int y = outlet.CoordY;
        int currentX = x;
        int currentY = y;
        float strength = outlet.Strength;
        int nextX = currentX;
        int nextY = currentY;
        WaterFeatureTile endTile = null;
        WaterFeatureTile lakeTile = null;
        // Listing the outlet first makes it the river's first tile and keeps the list non-empty,
        // so every stop sets endTile and the self-crossing check also sees the outlet's cell.
        RiverTiles.Add(outlet);
        bool isRiverFlowing = true;
        int breakCounter = 0;
        while (isRiverFlowing)
        {
            if (breakCounter >= 100)
            {
                int indexEnd = RiverTiles.Count - 1;
                endTile = RiverTiles[indexEnd];
                Debug.Log("Max River Length Reached!");
                Debug.Log("River Ended Unnaturally!");
                Debug.Log("Check River Tiles At:\n" + endTile.CoordX + ":" + endTile.CoordY);
                break;
            }
            breakCounter++;
            WaterFeatureTile wft = new WaterFeatureTile();
            wft.Rainfall = precipMap[currentX, currentY];
            wft.Temp = tempMap[currentX, currentY];
            wft.CoordX = currentX;
            wft.CoordY = currentY;
            wft.WaterSourceID = wsNumber;

            //perceived strength calc
            strength += (wft.Rainfall - (wft.Temp / 2));
            if (strength > 0)
            {
                wft.Strength = strength;
            }
            else
            {
                isRiverFlowing = false;
                if (RiverTiles.Count > 0)
                {
                    endTile = RiverTiles[RiverTiles.Count - 1];
                    break;
                }
                else
                {
                    break;
                }

            }
            //River Path Controller
            wft = CheckNeighborsHeight(wft);
            if (wft.Length == WaterFeatureTile.WaterFeatureLength.ToMapEdge)
            {
                isRiverFlowing = false;
            }
            else if (wft.Length == WaterFeatureTile.WaterFeatureLength.ToSea)
            {
                isRiverFlowing = false;
            }
            switch (wft.Flow)
            {
                case WaterFeatureTile.WaterFlow.North:
                    nextY++;
                    break;
                case WaterFeatureTile.WaterFlow.NorthEast:
                    nextX++;
                    nextY++;
                    break;
                case WaterFeatureTile.WaterFlow.East:
                    nextX++;
                    break;
                case WaterFeatureTile.WaterFlow.SouthEast:
                    nextX++;
                    nextY--;
                    break;
                case WaterFeatureTile.WaterFlow.South:
                    nextY--;
                    break;
                case WaterFeatureTile.WaterFlow.SouthWest:
                    nextX--;
                    nextY--;
                    break;
                case WaterFeatureTile.WaterFlow.West:
                    nextX--;
                    break;
                case WaterFeatureTile.WaterFlow.NorthWest:
                    nextX--;
                    nextY++;
                    break;
                default:
                    isRiverFlowing = false;
                    break;
            }
            if (wft.Length != WaterFeatureTile.WaterFeatureLength.ToMapEdge)
            {
                if (wfController.LakeTiles[nextX, nextY] != null)
                {
                    isRiverFlowing = false;
                }
                if (wfController.RiverTiles[nextX, nextY] != null)
                {
                    isRiverFlowing = false;
                }
                // Because this list starts with the outlet, a path that loops back to the outlet's
                // cell also stops here.
                foreach (WaterFeatureTile tile in RiverTiles)
                {
                    if (tile.CoordX == nextX && tile.CoordY == nextY)
                    {
                        isRiverFlowing = false;
                        Debug.Log("Circular River Created - Switching to Lake Formation");

                    }
                }
            }
            if (wft.Type == WaterFeatureTile.WaterFeatureType.Lake)
            {
                lakeTile = wft;
            }
            else
            {
                RiverTiles.Add(wft);
            }
            currentX = nextX;
            currentY = nextY;

            if (isRiverFlowing == false && RiverTiles.Count > 0)
            {
                endTile = RiverTiles[RiverTiles.Count - 1];
            }

        }
        // Uses the same thresholds as GenerateNewRiver; the outlet tile is resized too when its
        // Type is River or Waterfall.
        foreach (WaterFeatureTile tile in RiverTiles)
        {
            if (tile.Strength > 2)
            {
                if (tile.Type == WaterFeatureTile.WaterFeatureType.River || tile.Type == WaterFeatureTile.WaterFeatureType.Waterfall)
                {
                    tile.Size = WaterFeatureTile.RiverSize.GrandRiver;
                    continue;
                }
            }
            else if (tile.Strength > 1)
            {
                if (tile.Type == WaterFeatureTile.WaterFeatureType.River || tile.Type == WaterFeatureTile.WaterFeatureType.Waterfall)
                {
                    tile.Size = WaterFeatureTile.RiverSize.River;
                    continue;
                }
            }
            else
            {
                if (tile.Type == WaterFeatureTile.WaterFeatureType.River || tile.Type == WaterFeatureTile.WaterFeatureType.Waterfall)
                {
                    tile.Size = WaterFeatureTile.RiverSize.Creek;
                }
            }
        }
        if (endTile == null) { return; }
        // The outlet's coordinates become the river's start, both in its name and in StartX and
        // StartY.
        FinalizeRiver(RiverTiles, endTile, wsNumber, outlet.CoordX, outlet.CoordY);
        if (endTile.Length != WaterFeatureTile.WaterFeatureLength.ToMapEdge)
        {
            if (lakeTile != null)
            {
                wfController.lGen.GenerateLake(lakeTile, lakeTile.CoordX, lakeTile.CoordY, lakeTile.WaterSourceID, lakeTile.Strength);
                lakeTile = null;
            }
            // currentX and currentY hold the last cell moved to, the same role x and y play in
            // GenerateNewRiver.
            if (wfController.RiverTiles[currentX, currentY] != null && wfController.RiverTiles[currentX, currentY].BelongsTo != endTile.BelongsTo)
            {
                AddStrengthToMergedRiver(endTile.Strength, currentX, currentY);
            }
        }
    }
    /// <summary>
    /// Finds the first registered river whose Name equals the BelongsTo of the tile at the junction
    /// and locates that cell in its tile list. It then adds strengthAdd to that tile and to every
    /// later one; lists are built in flow order, so these are the downstream tiles. For a junction
    /// at index 4 of 10 tiles and strengthAdd 1.2, tiles 4 to 9 each gain 1.2. With no matching
    /// river or cell, nothing changes.
    /// </summary>
    private void AddStrengthToMergedRiver(float strengthAdd, int currentX, int currentY)
    {
        string belongsTo = wfController.RiverTiles[currentX, currentY].BelongsTo;
        foreach (River river in wfController.Rivers)
        {
            if (river.Name == belongsTo)
            {
                foreach (WaterFeatureTile tile in river.RiverTiles)
                {
                    if (tile.CoordX == currentX && tile.CoordY == currentY)
                    {
                        // IndexOf finds this same tile object, so the loop starts exactly at the
                        // junction.
                        for (int i = river.RiverTiles.IndexOf(tile); i < river.RiverTiles.Count; i++)
                        {
                            river.RiverTiles[i].Strength += strengthAdd;
                            // Each updated tile is stored again in the controller's river grid at
                            // its own cell.
                            wfController.RiverTiles[river.RiverTiles[i].CoordX, river.RiverTiles[i].CoordY] = river.RiverTiles[i];
                        }
                        break;
                    }
                }
                break;
            }
        }
    }
    /// <summary>
    /// Stamps every listed tile with the river's name and a sprite and puts each one in the
    /// controller's waterfall or river grid. It then registers a River that starts at the given
    /// cell and ends at the final tile's cell.
    /// </summary>
    private void FinalizeRiver(List<WaterFeatureTile> riverTiles, WaterFeatureTile finalTile, int wsNumber, int startX, int startY)
    {
        // For wsNumber 3, a River end tile, start 10:20 and end 15:25, the name is "3River -
        // Start:10:20->End:15:25"; two rivers with the same source, end type and endpoints get the
        // same name.
        string riverName = wsNumber + finalTile.Type.ToString() + " - Start:" + startX + ":" + startY + "->End:" + finalTile.CoordX + ":" + finalTile.CoordY;
        // A waterfall shares its cell with a river tile, so it goes into the waterfall grid.
        foreach (WaterFeatureTile tile in riverTiles)
        {
            tile.BelongsTo = riverName;
            // SelectRiverSprite reads Size, Length and Flow, so the sizing loop must already have
            // run.
            tile.SpritePath = SelectRiverSprite(tile);
            if (tile.Type == WaterFeatureTile.WaterFeatureType.Waterfall)
                wfController.WaterfallTiles[tile.CoordX, tile.CoordY] = tile;
            else
                wfController.RiverTiles[tile.CoordX, tile.CoordY] = tile;
        }
        River river = new River(riverTiles, riverName);
        river.StartX = startX;
        river.StartY = startY;
        river.EndX = finalTile.CoordX;
        river.EndY = finalTile.CoordY;
        wfController.Rivers.Add(river);
    }
    /// <summary>
    /// Returns a sprite path from the first WaterFeatureClasses entry that fits the tile. A lake
    /// needs the same Type, a waterfall the same Type and Size, and any other tile the same Type,
    /// Size and Length, after which Flow narrows the pick to half the array. When nothing fits, it
    /// returns null and logs the cell.
    /// </summary>
    private string SelectRiverSprite(WaterFeatureTile wft)
    {
        string spriteAddress = null;
        for (int i = 0; i < wfController.WaterFeatureClasses.Length; i++)
        {
            if (wft.Type == wfController.WaterFeatureClasses[i].Type)
            {
                if (wft.Type == WaterFeatureTile.WaterFeatureType.Lake)
                {
                    string[] lakeSprite = wfController.WaterFeatureClasses[i].SpritePaths;
                    int arrayLength = lakeSprite.Length;
                    // Random.Next's upper bound is exclusive, so passing the length can pick every
                    // sprite; with one sprite the range is 0 to 1, which returns 0.
                    var choice = wfController.RNG.Next(0, arrayLength);
                    spriteAddress = lakeSprite[choice];
                    break;

                }
                else if (wft.Type == WaterFeatureTile.WaterFeatureType.Waterfall && wft.Size == wfController.WaterFeatureClasses[i].Size)
                {
                    string[] spriteArray = wfController.WaterFeatureClasses[i].SpritePaths;
                    int arrayLength = spriteArray.Length;
                    var choice = wfController.RNG.Next(0, arrayLength);
                    spriteAddress = spriteArray[choice];
                    break;
                }
                else
                {
                    if (wft.Size == wfController.WaterFeatureClasses[i].Size & wft.Length == wfController.WaterFeatureClasses[i].Length)
                    {
                        string[] spriteArray = wfController.WaterFeatureClasses[i].SpritePaths;
                        int arrayLength = spriteArray.Length;
                        int choice = 0;
                        // Straight flows draw from the first half of the sprite array and diagonal
                        // flows from the second half; for 8 sprites, straight picks 0..3 and
                        // diagonal 4..7.
                        switch (wft.Flow)
                        {
                            case WaterFeatureTile.WaterFlow.North:
                                choice = wfController.RNG.Next(0, (arrayLength / 2));
                                spriteAddress = spriteArray[choice];
                                break;
                            case WaterFeatureTile.WaterFlow.NorthEast:
                                // With an odd count such as 5, arrayLength / 2 is 2, so straight
                                // flows pick 0 or 1 and diagonal flows pick 2 to 4.
                                choice = wfController.RNG.Next((arrayLength / 2), (arrayLength));
                                spriteAddress = spriteArray[choice];
                                break;
                            case WaterFeatureTile.WaterFlow.East:
                                choice = wfController.RNG.Next(0, (arrayLength / 2));
                                spriteAddress = spriteArray[choice];
                                break;
                            case WaterFeatureTile.WaterFlow.SouthEast:
                                choice = wfController.RNG.Next((arrayLength / 2), (arrayLength));
                                spriteAddress = spriteArray[choice];
                                break;
                            case WaterFeatureTile.WaterFlow.South:
                                choice = wfController.RNG.Next(0, (arrayLength / 2));
                                spriteAddress = spriteArray[choice];
                                break;
                            case WaterFeatureTile.WaterFlow.SouthWest:
                                choice = wfController.RNG.Next((arrayLength / 2), (arrayLength));
                                spriteAddress = spriteArray[choice];
                                break;
                            case WaterFeatureTile.WaterFlow.West:
                                choice = wfController.RNG.Next(0, (arrayLength / 2));
                                spriteAddress = spriteArray[choice];
                                break;
                            case WaterFeatureTile.WaterFlow.NorthWest:
                                choice = wfController.RNG.Next((arrayLength / 2), (arrayLength));
                                spriteAddress = spriteArray[choice];
                                break;
                            default:
                                break;
                        }
                        break;
                    }
                }
            }
        }
        if (string.IsNullOrEmpty(spriteAddress))
        {
            Debug.Log("No Sprite Was Chosen For WaterFeatureTile: " + wft.CoordX + ":" + wft.CoordY);
        }
        return spriteAddress;
    }
    /// <summary>
    /// Decides where the water in a cell goes and returns the same tile object with Type, Flow and
    /// Length set. An edge cell flows straight off the map. Otherwise the direction of the lowest
    /// lower neighbour not holding a lake wins, and with no such neighbour the tile becomes a Lake.
    /// A lowest height under 0.4 marks the tile ToSea, and a drop of at least 0.15 adds a Waterfall
    /// tile for the same cell.
    /// </summary>
    public WaterFeatureTile CheckNeighborsHeight(WaterFeatureTile wfTile)
    {
        WaterFeatureTile wft = wfTile;
        int x = wfTile.CoordX;
        int y = wfTile.CoordY;
        float thisHeight = heightMap[x, y];
        float localLowestHeight = heightMap[x, y];
        // Edges are tested top, right, bottom, left in that order, so the corner (width - 1,
        // height - 1) flows North. Returning here keeps every neighbour read below inside the
        // grid.
        if (y >= height-1 )
        {
            wft.Type = WaterFeatureTile.WaterFeatureType.River;
            wft.Flow = WaterFeatureTile.WaterFlow.North;
            wft.Length = WaterFeatureTile.WaterFeatureLength.ToMapEdge;
            return wft;
        }else if(x >= width-1)
        {
            wft.Type = WaterFeatureTile.WaterFeatureType.River;
            wft.Flow = WaterFeatureTile.WaterFlow.East;
            wft.Length = WaterFeatureTile.WaterFeatureLength.ToMapEdge;
            return wft;
        }
        else if (y-1 < 0)
        {
            wft.Type = WaterFeatureTile.WaterFeatureType.River;
            wft.Flow = WaterFeatureTile.WaterFlow.South;
            wft.Length = WaterFeatureTile.WaterFeatureLength.ToMapEdge;
            return wft;
        }
        else if (x-1 < 0)
        {
            wft.Type = WaterFeatureTile.WaterFeatureType.River;
            wft.Flow = WaterFeatureTile.WaterFlow.West;
            wft.Length = WaterFeatureTile.WaterFeatureLength.ToMapEdge;
            return wft;
        }
        // Neighbours are scanned clockwise from North, and each must be strictly lower than the
        // best so far, so a tie keeps the earlier direction: with the cell at 0.6 and both North
        // and East at 0.5, North wins. A lower cell that holds a lake is passed over without
        // lowering the bar.
        if (heightMap[x, y+1] < localLowestHeight)
        {
            if (wfController.LakeTiles[x, y + 1] == null)
            {
                localLowestHeight = heightMap[x, y + 1];
                wft.Type = WaterFeatureTile.WaterFeatureType.River;
                wft.Flow = WaterFeatureTile.WaterFlow.North;
                wft.Length = WaterFeatureTile.WaterFeatureLength.ToNeighbor;
            }
        }if (heightMap[x+1, y + 1] < localLowestHeight)
        {
            if (wfController.LakeTiles[x + 1, y + 1] == null)
            {
                localLowestHeight = heightMap[x + 1, y + 1];
                wft.Type = WaterFeatureTile.WaterFeatureType.River;
                wft.Flow = WaterFeatureTile.WaterFlow.NorthEast;
                wft.Length = WaterFeatureTile.WaterFeatureLength.ToNeighbor;
            }
        }if (heightMap[x+1, y] < localLowestHeight)
        {
            if (wfController.LakeTiles[x + 1, y] == null)
            {
                localLowestHeight = heightMap[x + 1, y];
                wft.Type = WaterFeatureTile.WaterFeatureType.River;
                wft.Flow = WaterFeatureTile.WaterFlow.East;
                wft.Length = WaterFeatureTile.WaterFeatureLength.ToNeighbor;
            }
        }if (heightMap[x+1, y-1] < localLowestHeight)
        {
            if (wfController.LakeTiles[x + 1, y - 1] == null)
            {
                localLowestHeight = heightMap[x + 1, y - 1];
                wft.Type = WaterFeatureTile.WaterFeatureType.River;
                wft.Flow = WaterFeatureTile.WaterFlow.SouthEast;
                wft.Length = WaterFeatureTile.WaterFeatureLength.ToNeighbor;
            }
        }if (heightMap[x, y-1] < localLowestHeight)
        {
            if (wfController.LakeTiles[x, y - 1] == null)
            {
                localLowestHeight = heightMap[x, y - 1];
                wft.Type = WaterFeatureTile.WaterFeatureType.River;
                wft.Flow = WaterFeatureTile.WaterFlow.South;
                wft.Length = WaterFeatureTile.WaterFeatureLength.ToNeighbor;
            }
        }if (heightMap[x-1, y-1] < localLowestHeight)
        {
            if (wfController.LakeTiles[x - 1, y - 1] == null)
            {
                localLowestHeight = heightMap[x - 1, y - 1];
                wft.Type = WaterFeatureTile.WaterFeatureType.River;
                wft.Flow = WaterFeatureTile.WaterFlow.SouthWest;
                wft.Length = WaterFeatureTile.WaterFeatureLength.ToNeighbor;
            }
        }if (heightMap[x-1, y] < localLowestHeight)
        {
            if (wfController.LakeTiles[x - 1, y] == null)
            {
                localLowestHeight = heightMap[x - 1, y];
                wft.Type = WaterFeatureTile.WaterFeatureType.River;
                wft.Flow = WaterFeatureTile.WaterFlow.West;
                wft.Length = WaterFeatureTile.WaterFeatureLength.ToNeighbor;
            }
        }if (heightMap[x-1, y+1] < localLowestHeight)
        {
            if (wfController.LakeTiles[x - 1, y + 1] == null)
            {
                localLowestHeight = heightMap[x - 1, y + 1];
                wft.Type = WaterFeatureTile.WaterFeatureType.River;
                wft.Flow = WaterFeatureTile.WaterFlow.NorthWest;
                wft.Length = WaterFeatureTile.WaterFeatureLength.ToNeighbor;
            }
        }
        // Still equal to the cell's own height means no usable lower neighbour was found.
        if (localLowestHeight >= thisHeight)
        {
            wft.Type = WaterFeatureTile.WaterFeatureType.Lake;
            wft.Flow = WaterFeatureTile.WaterFlow.NoFlow;
        }
        // For a basin this compares the cell's own height, so a basin below 0.4 is marked ToSea as
        // well.
        if (localLowestHeight < .4f)
        {
            wft.Length = WaterFeatureTile.WaterFeatureLength.ToSea;
        }
        //This block is added for waterfall creation
        if (thisHeight - localLowestHeight >= .15f && wft.Type == WaterFeatureTile.WaterFeatureType.River)
        {
            // A cell at 0.7 draining to a neighbour at 0.5 drops 0.2 and gets a waterfall. The
            // copy takes the strength the caller has already set; its Size is filled in later by
            // the sizing loop, since it sits in the same list.
            WaterFeatureTile falls = new WaterFeatureTile();
            falls.Type = WaterFeatureTile.WaterFeatureType.Waterfall;
            falls.CoordX = wft.CoordX;
            falls.CoordY = wft.CoordY;
            falls.Rainfall = wft.Rainfall;
            falls.Size = wft.Size;
            falls.Strength = wft.Strength;
            falls.Temp = wft.Temp;
            falls.WaterSourceID = wft.WaterSourceID;
            // Appended before the caller adds the river tile, so in the list the waterfall comes
            // just before the river tile of its cell.
            riverTiles.Add(falls);
        }
        return wft;
    }
}
