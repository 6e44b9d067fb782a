/*
 * Turns the magic noise map into a grid of MagicEnergyTile values and draws sprite objects for two
 * of the types. GenerateMagicEnergy destroys the previous call's objects, allocates a fresh grid
 * sized from mapGen, and builds a tile from each cell's noise value. Blessed and Tainted cells get
 * a randomly rotated sprite on the EnergyFeatures layer; all other cells are stored without an
 * object.
 */
using System.Collections.Generic;
using UnityEngine;

public class MagicEnergyController : MonoBehaviour
{
    public WorldMapGenerator mapGen;
    /// <summary>
    /// Resources paths for the two drawn types, loaded once per drawn cell.
    /// </summary>
    public string blessedPath;
    public string taintedPath;

    private MagicEnergyTile[,] energyArray;
    private List<GameObject> energyObjects;

    public MagicEnergyTile[,] EnergyArray { get => energyArray; set => energyArray = value; }
    public List<GameObject> EnergyObjects { get => energyObjects; set => energyObjects = value; }

    public void GenerateMagicEnergy()
    {
        // Seeded with the world seed on every call and drawn from only for Blessed and Tainted
        // cells, in x-then-y order, so the same seed and noise map reproduce the same rotations.
        System.Random rng = new System.Random(mapGen.worldSeed);
        if (EnergyObjects != null)
        {
            foreach (var go in EnergyObjects)
            {
                DestroyImmediate(go);
            }
            EnergyObjects.Clear();
        }
        else
        {
            EnergyObjects = new List<GameObject>();
        }

        // A fresh grid on each call; every cell gets a tile, whether drawn or not.
        EnergyArray = new MagicEnergyTile[mapGen.mapWidth, mapGen.mapHeight];

        for (int x = 0; x < mapGen.mapWidth; x++)
        {
            for(int y = 0; y < mapGen.mapHeight; y++)
            {
                // The tile derives its Type from the noise value; this method only branches on the
                // result.
                MagicEnergyTile newTile = new MagicEnergyTile(mapGen.magicNoiseMap[x, y]);
                switch (newTile.Type)
                {
                    case MagicEnergyTile.MagicEnergyType.Blessed:
                        newTile.SpritePath = blessedPath;
                        GameObject rendererGO = new GameObject();
                        rendererGO.name = newTile.Type.ToString() + "-" + x + ":" + y;
                        rendererGO.tag = "EnergyTile";
                        rendererGO.transform.position = new Vector3(x, y, 0);
                        rendererGO.transform.SetParent(this.transform, true);
                        SpriteRenderer tileRen = rendererGO.AddComponent<SpriteRenderer>();
                        tileRen.sprite = Resources.Load<Sprite>(newTile.SpritePath);
                        tileRen.spriteSortPoint = SpriteSortPoint.Pivot;
                        tileRen.sortingLayerID = SortingLayer.NameToID("EnergyFeatures");
                        // Next(-360, 360) excludes the upper bound, so the angle is an integer
                        // from -360 to 359, applied about the z axis.
                        rendererGO.transform.RotateAround(new Vector3(0, 0, 1), rng.Next(-360, 360));
                        EnergyArray[x, y] = newTile;
                        EnergyObjects.Add(rendererGO);
                        break;
                    case MagicEnergyTile.MagicEnergyType.Tainted:
                        newTile.SpritePath = taintedPath;
                        GameObject rendererGO2 = new GameObject();
                        rendererGO2.name = newTile.Type.ToString() + "-" + x + ":" + y;
                        rendererGO2.tag = "EnergyTile";
                        rendererGO2.transform.position = new Vector3(x, y, 0);
                        rendererGO2.transform.SetParent(this.transform, true);
                        SpriteRenderer tileRen2 = rendererGO2.AddComponent<SpriteRenderer>();
                        tileRen2.sprite = Resources.Load<Sprite>(newTile.SpritePath);
                        tileRen2.spriteSortPoint = SpriteSortPoint.Pivot;
                        tileRen2.sortingLayerID = SortingLayer.NameToID("EnergyFeatures");
                        rendererGO2.transform.RotateAround(new Vector3(0, 0, 1), rng.Next(-360, 360));
                        EnergyArray[x, y] = newTile;
                        EnergyObjects.Add(rendererGO2);
                        break;
                    // Other types are stored with no sprite path and no scene object.
                    default:
                        EnergyArray[x, y] = newTile;
                        break;
                }
            }
        }
    }
}
