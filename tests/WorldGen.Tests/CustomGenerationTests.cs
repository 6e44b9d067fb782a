/*
 * Drives the custom world generation wizard through player commands, one step at a time, and
 * checks what each step leaves behind. OpenSizeStep starts through StartWithEmptyDataFolder and
 * clicks through the menus to the size step, and OpenMagicStep builds on it to reach the magic
 * step with a small seeded world. Commands are given as strings to Do. The tests then read the
 * generator's fields, widgets by name, whether a step's controller GameObject is active, and the
 * texture on the map display. Every lookup goes through SceneLoader when it is used, so it follows
 * whichever scene was loaded last.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static PlayerSteps;

/// <summary>The custom generation wizard, step by step, driven through the player.</summary>
public class CustomGenerationTests
{
    /// <summary>
    /// Looked up on every use, so it is the generator of the scene loaded last, not of an earlier
    /// one.
    /// </summary>
    static WorldMapGenerator MapGen => SceneLoader.Find<WorldMapGenerator>();
    static Texture2D Shown => SceneLoader.Find<MapDisplay>().textureRenderer.sharedMaterial.mainTexture;
    /// <summary>
    /// A step counts as open when its controller's own GameObject is active, and the state of its
    /// parents is not checked.
    /// </summary>
    static bool Open<T>() where T : Component => SceneLoader.Find<T>().gameObject.activeSelf;

    static void OpenSizeStep()
    {
        StartWithEmptyDataFolder();
        // Wizardia is the world name that the finalize test later expects as Wizardia.save.
        Do("click createNewWorld", "type worldNameField Wizardia", "click customWorldGenButton", "click beginCustomWorldGenButton");
    }

    static void OpenMagicStep()
    {
        OpenSizeStep();
        // Seed 777 and the mini preset, which the size test shows draws a 32-pixel-wide preview,
        // then every Next in wizard order up to the magic step.
        Do("type customWorldSeedTextInput 777", "toggle smallPreset off", "toggle miniPreset on", "click worldSizeNextButton",
           "click elevationNextButton", "click volcanicNextButton", "click tempNextButton", "click rainfallNextButton");
    }

    [Fact]
    public void InstructionsBeginOpensTheSizeStepAndCancelReturns()
    {
        OpenSizeStep();
        Assert.True(Open<CustomWorldGenSizeController>());
        Assert.False(Open<CustomWorldGenInstructionsController>());

        // A second fresh start leaves the name empty and cancels from the instructions, which must
        // load the MainMenu scene.
        StartWithEmptyDataFolder();
        Do("click createNewWorld", "click customWorldGenButton", "click cancelCustomWorldGenButton");
        Assert.Equal("MainMenu", SceneLoader.SceneName);
    }

    [Fact]
    public void SizeStepCopiesTheSeedSetsTheSizeAndOpensTheElevationPreview()
    {
        OpenSizeStep();
        Do("type customWorldSeedTextInput 777", "toggle smallPreset off", "toggle miniPreset on");
        // The full Owner.field names pick the seed fields of the magic and features controllers,
        // which are expected to copy the size step's seed.
        Assert.Equal("777", Player.Widget<InputField>("CustomWorldGenMagicController.magicSeedTextInput").text);
        Assert.Equal("777", Player.Widget<InputField>("CustomWorldGenFeaturesController.constructionsSeedTextInput").text);
        Assert.Equal("777".GetHashCode(), MapGen.floraSeed);
        Assert.Equal(2, MapGen.ruinCount);

        Do("click worldSizeNextButton");
        Assert.True(Open<CustomWorldGenElevationController>());
        Assert.Equal(32, Shown.width);
        Assert.True(Player.Widget<Toggle>("CustomPreViewToolsUIController.elevationViewToggle").isOn);

        Do("click elevationBack", "click worldSizeBack");
        Assert.True(Open<CustomWorldGenInstructionsController>());
    }

    [Fact]
    public void ElevationPresetsAndSlidersRedrawThePreview()
    {
        OpenSizeStep();
        Do("click worldSizeNextButton");
        // The preview as first drawn, kept to compare after the ocean preset changes.
        Color[] before = Shown.GetPixels();

        Do("toggle randomOceanPreset off", "toggle islandPreset on");
        Assert.Equal(WorldMapGenerator.OceanPreset.Island, MapGen.oceanPreset);
        Color[] island = Shown.GetPixels();
        Assert.NotEqual(before, island);

        Do("slide elevationOctaveSlider 2");
        Assert.Equal(2, MapGen.elevationOctaves);
        Assert.NotEqual(island, Shown.GetPixels());

        Do("click elevationNextButton");
        Assert.True(Open<CustomWorldGenVolcanicController>());
        Assert.Equal(WorldMapGenerator.DrawMode.VolcanicRegions, MapGen.drawMode);

        // Back on the elevation step, its own view is switched on again.
        Do("toggle CustomPreViewToolsUIController.elevationViewToggle off", "click volcanicBack");
        Assert.True(Player.Widget<Toggle>("CustomPreViewToolsUIController.elevationViewToggle").isOn);
        Assert.Equal(WorldMapGenerator.DrawMode.RegionMap, MapGen.drawMode);
    }

    [Fact]
    public void VolcanicTemperatureAndRainfallStepsSetTheirPresets()
    {
        OpenSizeStep();
        Do("click worldSizeNextButton", "click elevationNextButton", "toggle lowVolcanicPreset off", "toggle highVolcanicPreset on", "slide volcanicScaleSlider 30");
        Assert.Equal(WorldMapGenerator.VolcanicPreset.CommonVolcanicActivity, MapGen.volcanicPreset);
        Assert.Equal(30, MapGen.volcanicNoiseScale);
        // The common map keeps its gradient: only its lowest and highest cells reach 0 and 1.
        Assert.InRange(MapGen.volcanicNoiseMap.Cast<float>().Count(v => v == 0 || v == 1), 2, 4);
        // A tile beside a volcano rises by 0.15, capped at 1.
        MapGen.elevationNoiseMap[10, 10] = .9f;
        // The cell itself has volcanic value 0 and its neighbour [11,10] has 1, so the rise is
        // expected to come from the neighbour: 0.9 + 0.15 = 1.05, held at 1.
        MapGen.volcanicNoiseMap[10, 10] = 0;
        MapGen.volcanicNoiseMap[11, 10] = 1;
        MapGen.AdjustElevationMap();
        Assert.Equal(1f, MapGen.elevationNoiseMap[10, 10]);

        Do("click volcanicNextButton", "toggle bothPolesPreset off", "toggle southPolePreset on");
        Assert.Equal(WorldMapGenerator.TempPreset.SouthPole, MapGen.tempPreset);
        Assert.Equal(WorldMapGenerator.DrawMode.ClimateZones, MapGen.drawMode);

        Do("click tempNextButton", "toggle normalRainfallPreset off", "toggle extraWetPreset on", "slide windXShiftSlider 9");
        Assert.Equal(WorldMapGenerator.PrecipPreset.ExtraWet, MapGen.precipPreset);
        Assert.Equal(9, MapGen.rainShift.x);

        Do("click rainfallNextButton");
        Assert.True(Open<CustomWorldGenMagicController>());
    }

    [Fact]
    public void MagicNextBuildsTheWorldTilesAndTheMagicEnergy()
    {
        OpenMagicStep();
        Do("toggle randomMagicPreset off", "toggle heartOfDarknessPreset on");
        Assert.Equal(WorldMapGenerator.MagicPreset.HeartOfDarkness, MapGen.magicPreset);

        // Magic Next is expected to make one child tile per cell under the world controller: 32 by
        // 32 gives 1024 for the mini world.
        Do("click magicNextButton");
        Assert.Equal(32 * 32, SceneLoader.Find<WorldController>().transform.childCount);
        Assert.NotNull(SceneLoader.Find<MagicEnergyController>().EnergyArray[16, 16]);
        Assert.True(Open<CustomWorldGenFeaturesController>());
    }

    [Fact]
    public void EachFeatureStepUnlocksTheNextAndFinalizeOpensTheFinalizationPanel()
    {
        OpenMagicStep();
        Do("click magicNextButton");
        // Geologic generation starts locked, before any rivers are generated.
        Assert.False(Player.Widget<Button>("genGeologicButton").interactable);

        // The generation buttons are clicked in unlock order. Then "mouse 10 10" moves the pointer
        // to world position 10, 10 and runs a frame, after which the tooltip is expected to show
        // that tile.
        Do("click genRiversButton", "click genGeologicButton", "click genFloraButton", "slide factionCountSlider 5", "click genFactionsButton",
           "slide ruinCountSlider 5", "click genConstructionsButton", "click goToFinalizeButton", "mouse 10 10");

        Assert.Equal(5, SceneLoader.Find<FactionController>().Factions.Count);
        Assert.True(SceneLoader.Find<MouseController>().toolTipPanel.activeSelf);
        Assert.Equal("10 : 10", Player.Widget<Text>("tileCoords").text);
        Do("click finalizeButton");
        // The save file is expected to carry the world name typed in OpenSizeStep.
        Assert.True(System.IO.File.Exists(System.IO.Path.Combine(Application.persistentDataPath, "Wizardia.save")));
    }

    [Fact]
    public void RiverSeedSetsTheRiverMaximumUnderThatSeed()
    {
        OpenSizeStep();
        Do("click worldSizeNextButton", "click elevationNextButton", "click volcanicNextButton", "click tempNextButton", "click rainfallNextButton", "click magicNextButton");
        WaterFeatureController waterFeatures = SceneLoader.Find<WaterFeatureController>();

        foreach (string seed in new[] { "north", "south", "east", "west" })
        {
            Do("type riverSeedTextInput " + seed);
            // Reseeding by hand with the generator's river seed works out the expected maximum
            // under the seed just typed: for example, 13 water sources give 13 × 0.8 = 10.4,
            // rounded to 10.
            waterFeatures.SeedWaterFeatureController(MapGen.riverSeed);
            Assert.Equal(Mathf.RoundToInt(waterFeatures.ComputeWaterSourceCount() * 0.8f), Player.Widget<Slider>("riverCountSlider").maxValue);
        }
    }

    [Fact]
    public void RuinSliderSetsTheRuinCountAndNotTheFactionCount()
    {
        OpenMagicStep();
        Do("click magicNextButton", "click genRiversButton", "click genGeologicButton", "click genFloraButton", "click genFactionsButton");

        Do("slide ruinCountSlider 7");

        Assert.Equal(7, MapGen.ruinCount);
        // 4 is the faction count left by the earlier steps, and the ruin slider must not change
        // it.
        Assert.Equal(4, MapGen.factionCount);
    }

    [Fact]
    public void CustomSizeSwitchedOnAgainStartsAtSixteenAndTheSlidersSetTheSize()
    {
        OpenSizeStep();
        Do("toggle customSizePreset on", "toggle customSizePreset off", "toggle customSizePreset on");
        // Switching custom size back on must reset the width to 16.
        Assert.Equal(16, MapGen.mapWidth);

        Do("slide mapWidthSlider 2", "slide mapHeightSlider 3", "click worldSizeNextButton");
        // Slider values 2 and 3 are expected to give a 32 by 64 preview, which is 16 times each
        // value.
        Assert.Equal(32, Shown.width);
        Assert.Equal(64, Shown.height);
    }
}
