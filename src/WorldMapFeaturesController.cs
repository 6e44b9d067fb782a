/*
 * Runs the feature generators in a fixed order: magic energy first, unseeded here, then water,
 * geologic, flora, factions and constructions, each seeded from its own mapGen seed just before it
 * generates. WorldController.FinalizeWorld later reads every controller's results, so this must
 * run before it.
 */
using UnityEngine;

public class WorldMapFeaturesController : MonoBehaviour
{
    public MagicEnergyController meController;
    public WaterFeatureController wfController;
    public GeologicFeatureController gfController;
    public FloraFeatureController vfController;
    public FactionController fController;
    public ConstructionController mmController;
    public WorldMapGenerator mapGen;

    public void GenerateFeatures()
    {
        meController.GenerateMagicEnergy();

        wfController.SeedWaterFeatureController(mapGen.riverSeed);
        wfController.GenerateWaterFeatures();

        gfController.SeedGeologicFeatureController(mapGen.geologicSeed);
        gfController.GenerateGeologicFeatures();

        vfController.SeedFloraFeatureController(mapGen.floraSeed);
        vfController.GenerateFloraFeatures();

        fController.SeedFactionController(mapGen.factionSeed);
        fController.GenerateFactions();

        mmController.SeedConstructionController(mapGen.constructionSeed);
        mmController.GenerateConstructions();
    }
}
