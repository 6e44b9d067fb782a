/*
 * Rebuilds the scene objects for ruins and roads on the world map. GenerateConstructions runs a
 * fixed sequence. It destroys the objects spawned last time and gives each of the five tile lists
 * a new empty list. It then runs the construction and road generators, and turns every tile in the
 * Monoliths, Obelisks, Temples, Towers and Roads lists into a child GameObject with a
 * SpriteRenderer. Each spawned object is recorded in ConstructionObjects so the next run can
 * remove it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using static ConstructionTile;

public class ConstructionController : MonoBehaviour
{
    public WorldMapGenerator mapGen;
    public FactionController fController;
    public RoadGenerator rGen;
    public ConstructionGenerator cGen;
    public AStarRoadPlanner aStar;
    
    /// <summary>
    /// Seeded generator exposed through RNG. Nothing in this class draws from it, and it stays null
    /// until SeedConstructionController runs.
    /// </summary>
    private System.Random rng;

    public ConstructionClass[] classes;

    /// <summary>
    /// Tile lists read by the render methods. ClearOldData assigns a new empty list to each on
    /// every run instead of clearing the old one, so a reference taken before a run will not see
    /// the new tiles.
    /// </summary>
    private List<ConstructionTile> roads;
    private List<ConstructionTile> monoliths;
    private List<ConstructionTile> temples;
    private List<ConstructionTile> obelisks;
    private List<ConstructionTile> towers;
    /// <summary>
    /// Every GameObject spawned by RenderConstructions and RenderRoads, kept so the next run can
    /// destroy them.
    /// </summary>
    private List<GameObject> constructionObjects;

    public System.Random RNG
    {
        get { return rng; }
        set { rng = value; }
    }

    public List<ConstructionTile> Roads
    {
        get { return roads; }
        set { roads = value; }
    }

    public List<ConstructionTile> Monoliths
    {
        get { return monoliths; }
        set { monoliths = value; }
    }

    public List<ConstructionTile> Temples
    {
        get { return temples; }
        set { temples = value; }
    }

    public List<ConstructionTile> Obelisks
    {
        get { return obelisks; }
        set { obelisks = value; }
    }

    public List<ConstructionTile> Towers
    {
        get { return towers; }
        set { towers = value; }
    }

    public List<GameObject> ConstructionObjects
    {
        get { return constructionObjects; }
        set { constructionObjects = value; }
    }

    public void SeedConstructionController(int seed)
    {
        // Replaces any earlier generator, so the same seed restarts the same number sequence.
        RNG = new System.Random(seed);
    }

    //Primary function of the Construction Controller. Contains all construction and road generation
    public void GenerateConstructions() 
    {
        // Clearing comes first because both render steps walk the tile lists and append to
        // ConstructionObjects. Without it, old sprites would stay in the scene and old tiles would
        // be drawn again.
        ClearOldData();
        // The ruin count configured on the map generator is passed straight to the construction
        // generator.
        int rCount = mapGen.ruinCount;
        PlaceConstructions(rCount);
        // Uses whatever faction list the FactionController holds at this point, so its factions
        // need to be generated before this call.
        PlaceRoads(fController.Factions);
        RenderConstructions();
        RenderRoads();
    }
    private void ClearOldData()
    {
        // On the first run the list is still null and is only created. On later runs each tracked
        // object is destroyed at once rather than at the end of the frame, which also works in the
        // editor outside play mode, and then the list is emptied.
        if (ConstructionObjects != null)
        {
            foreach (GameObject g in ConstructionObjects)
            {
                DestroyImmediate(g);
            }
            ConstructionObjects.Clear();
        } else
        {
            ConstructionObjects = new List<GameObject>();
        }
        Roads = new List<ConstructionTile>();
        Monoliths = new List<ConstructionTile>();
        Temples = new List<ConstructionTile>();
        Obelisks = new List<ConstructionTile>();
        Towers = new List<ConstructionTile>();
    }
    private void PlaceConstructions(int rCount)
    {
        cGen.GenerateConstructions(rCount);
    }
    private void PlaceRoads(List<Faction> factions)
    {
        rGen.GenerateRoads(factions);
    }
    private void RenderConstructions()
    {
        // The four loops are identical apart from the list they read. Each tile becomes a child
        // object tagged Construction, named after its owner and coordinates; a tile at (12, 7)
        // gets a name ending in -12:7. It is drawn at order 0 on the TileFeatures layer, sorted by
        // its pivot.
        foreach(ConstructionTile tile in Monoliths)
        {
            GameObject o = new GameObject();
            o.name = tile.BelongsTo + "-" + tile.CoordX + ":" + tile.CoordY;
            o.tag = "Construction";
            // Construction sprites sit 0.05 units below the tile centre, whereas road sprites are
            // placed exactly on it.
            o.transform.position = new Vector3(tile.CoordX, tile.CoordY - 0.05f, 0);
            // Passing true keeps the world position just set instead of reinterpreting it relative
            // to this controller's transform.
            o.transform.SetParent(transform, true);
            SpriteRenderer sr = o.AddComponent<SpriteRenderer>();
            sr.sprite = Resources.Load<Sprite>(tile.SpritePath);
            sr.spriteSortPoint = SpriteSortPoint.Pivot;
            sr.sortingOrder = 0;
            sr.sortingLayerID = SortingLayer.NameToID("TileFeatures");
            ConstructionObjects.Add(o);
        }
        foreach (ConstructionTile tile in Obelisks)
        {
            GameObject o = new GameObject();
            o.name = tile.BelongsTo + "-" + tile.CoordX + ":" + tile.CoordY;
            o.tag = "Construction";
            o.transform.position = new Vector3(tile.CoordX, tile.CoordY - 0.05f, 0);
            o.transform.SetParent(transform, true);
            SpriteRenderer sr = o.AddComponent<SpriteRenderer>();
            sr.sprite = Resources.Load<Sprite>(tile.SpritePath);
            sr.spriteSortPoint = SpriteSortPoint.Pivot;
            sr.sortingOrder = 0;
            sr.sortingLayerID = SortingLayer.NameToID("TileFeatures");
            ConstructionObjects.Add(o);
        }
        foreach (ConstructionTile tile in Temples)
        {
            GameObject o = new GameObject();
            o.name = tile.BelongsTo + "-" + tile.CoordX + ":" + tile.CoordY;
            o.tag = "Construction";
            o.transform.position = new Vector3(tile.CoordX, tile.CoordY - 0.05f, 0);
            o.transform.SetParent(transform, true);
            SpriteRenderer sr = o.AddComponent<SpriteRenderer>();
            sr.sprite = Resources.Load<Sprite>(tile.SpritePath);
            sr.spriteSortPoint = SpriteSortPoint.Pivot;
            sr.sortingOrder = 0;
            sr.sortingLayerID = SortingLayer.NameToID("TileFeatures");
            ConstructionObjects.Add(o);
        }
        foreach (ConstructionTile tile in Towers)
        {
            GameObject o = new GameObject();
            o.name = tile.BelongsTo + "-" + tile.CoordX + ":" + tile.CoordY;
            o.tag = "Construction";
            o.transform.position = new Vector3(tile.CoordX, tile.CoordY - 0.05f, 0);
            o.transform.SetParent(transform, true);
            SpriteRenderer sr = o.AddComponent<SpriteRenderer>();
            sr.sprite = Resources.Load<Sprite>(tile.SpritePath);
            sr.spriteSortPoint = SpriteSortPoint.Pivot;
            sr.sortingOrder = 0;
            sr.sortingLayerID = SortingLayer.NameToID("TileFeatures");
            ConstructionObjects.Add(o);
        }
    }
    private void RenderRoads()
    {
        // Each road tile becomes a child object tagged Road on the Roads layer. It is placed
        // exactly at its tile coordinates and then turned to face its direction.
        foreach(ConstructionTile tile in Roads)
        {
            GameObject o = new GameObject();
            o.name = tile.BelongsTo + "-" + tile.CoordX + ":" + tile.CoordY;
            o.tag = "Road";
            o.transform.position = new Vector3(tile.CoordX, tile.CoordY, 0);
            o.transform.SetParent(transform, true);
            SpriteRenderer sr = o.AddComponent<SpriteRenderer>();
            sr.sprite = Resources.Load<Sprite>(tile.SpritePath);
            sr.spriteSortPoint = SpriteSortPoint.Pivot;
            // Stone roads get order 1 and dirt roads 0, so where the two overlap the stone sprite
            // is drawn on top; any other road type keeps the default order.
            if (tile.RType == RoadType.DirtRoad) { sr.sortingOrder = 0; }else if(tile.RType == RoadType.StoneRoad) { sr.sortingOrder = 1; }
            sr.sortingLayerID = SortingLayer.NameToID("Roads");

            // Each step clockwise from North adds -45 degrees about the z axis: East is two steps,
            // giving -90, and NorthWest is seven, giving -315. The pivot is the tile position,
            // which is the object's own position, so the sprite turns in place.
            switch (tile.RDirection)
            {
                   case RoadDirection.NorthEast:
                    o.transform.RotateAround(new Vector3(tile.CoordX, tile.CoordY, 0), new Vector3(0, 0, 1), -45);
                   break;
                   case RoadDirection.East:
                    o.transform.RotateAround(new Vector3(tile.CoordX, tile.CoordY, 0), new Vector3(0, 0, 1), -90);
                   break;
                   case RoadDirection.SouthEast:
                    o.transform.RotateAround(new Vector3(tile.CoordX, tile.CoordY, 0), new Vector3(0, 0, 1), -135);
                   break;
                case RoadDirection.South:
                    o.transform.RotateAround(new Vector3(tile.CoordX, tile.CoordY, 0), new Vector3(0, 0, 1), -180);
                    break;
                   case RoadDirection.SouthWest:
                    o.transform.RotateAround(new Vector3(tile.CoordX, tile.CoordY, 0), new Vector3(0, 0, 1), -225);
                   break;
                case RoadDirection.West:
                    o.transform.RotateAround(new Vector3(tile.CoordX, tile.CoordY, 0), new Vector3(0, 0, 1), -270);
                    break;
                   case RoadDirection.NorthWest:
                    o.transform.RotateAround(new Vector3(tile.CoordX, tile.CoordY, 0), new Vector3(0, 0, 1), -315);
                   break;
                   // North, and any direction not listed, keeps the sprite unrotated.
                   case RoadDirection.North:
                   break;
            }
            ConstructionObjects.Add(o);
        }
    }
}
