/*
 * Drives the main menu and simple world generation through the Player's text commands: clicking,
 * typing, toggling, sliding and moving the mouse. It then checks the generator's fields, the
 * widget states, scene names, drawn textures, the finished World and the save folder. PlayerSteps
 * does the setup, so each test starts on a fresh temporary data folder, and some tests also
 * preview or generate a world with every seed fixed. The assembly attribute runs the tests one at
 * a time, because they all share the static Player, the scene and the data-folder environment
 * variable.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static PlayerSteps;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The main menu and simple generation, driven through the player as a person would.</summary>
public class SimpleGenerationTests
{
    /// <summary>
    /// The generator is looked up again on every read, so it is always the one in whichever scene
    /// is loaded at that moment.
    /// </summary>
    static WorldMapGenerator MapGen => SceneLoader.Find<WorldMapGenerator>();

    [Fact]
    public void EnterWorldIsEnabledOnlyWhenASaveExists()
    {
        string folder = StartWithEmptyDataFolder();
        Assert.False(Player.Widget<Button>("enterWorld").interactable);

        // The save is an empty file, so the button depends only on a .save file existing. The menu
        // is started again so it looks at the folder afresh.
        File.WriteAllText(Path.Combine(folder, "Old.save"), "");
        Player.Start();
        Assert.True(Player.Widget<Button>("enterWorld").interactable);
    }

    [Fact]
    public void CreateNewWorldOpensWorldGenerationAndExitQuits()
    {
        StartWithEmptyDataFolder();
        Do("click createNewWorld");
        Assert.Equal("WorldGeneration", SceneLoader.SceneName);

        Player.Start();
        Do("click exitGame");
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void NameFieldSetsTheBannerAndAnEmptyNameBecomesTheNamelessLand()
    {
        StartWithEmptyDataFolder();
        Do("click createNewWorld", "type worldNameField Eldoria");
        Assert.Equal("Eldoria", Player.Widget<Text>("worldNameBanner").text);
        Assert.Equal("Eldoria", MapGen.worldName);

        // After the name is emptied and the simple generation button is pressed, both the
        // generator and the banner hold the fallback name. Show lists each widget as name: text.
        Do("type worldNameField", "click simpleWorldGenButton");
        Assert.Equal("The Nameless Land", MapGen.worldName);
        Assert.Equal("The Nameless Land", Player.Widget<Text>("worldNameBanner").text);
        Assert.Contains("worldNameBanner: The Nameless Land", Player.Show(""));
    }

    [Fact]
    public void SimpleSettingsReachTheGeneratorAndBackReturnsToTheMenu()
    {
        StartWithEmptyDataFolder();
        Do("click createNewWorld", "click simpleWorldGenButton", "type worldSeedTextInput abc",
           "toggle worldSizeMed on", "toggle rainfallDry on", "toggle polarNorth on", "slide riverSourceCountSlider 150", "slide factionCountSlider 9");

        // The seed text goes through string.GetHashCode. This hash is randomised per .NET process
        // but stable within one run, so comparing inside the same process holds.
        Assert.Equal("abc".GetHashCode(), MapGen.worldSeed);
        Assert.Equal("abc".GetHashCode(), MapGen.constructionSeed);
        // Choosing Medium sets the width to 128, and it also moves the magic noise scale to 24 and
        // the ruin count to 4.
        Assert.Equal(128, MapGen.mapWidth);
        Assert.Equal(24, MapGen.magicNoiseScale);
        Assert.Equal(4, MapGen.ruinCount);
        Assert.Equal(WorldMapGenerator.PrecipPreset.ExtraDry, MapGen.precipPreset);
        Assert.Equal(WorldMapGenerator.TempPreset.NorthPole, MapGen.tempPreset);
        Assert.Equal(150, MapGen.riverSourceCount);
        Assert.Equal("150", Player.Widget<Text>("riverCountDisplay").text);
        Assert.Equal(9, MapGen.factionCount);

        // The river maximum follows the size: back to Small clamps the slider to 64.
        Do("toggle worldSizeSmall off", "toggle worldSizeSmall on");
        Assert.Equal(64, MapGen.riverSourceCount);

        Do("click backOutOfSimpleWorldGen");
        Assert.Equal("MainMenu", SceneLoader.SceneName);
    }

    [Fact]
    public void PreviewWithAnEmptySeedChoosesOneAndDrawsTheBiomeMap()
    {
        StartWithEmptyDataFolder();
        Do("click createNewWorld", "click simpleWorldGenButton");
        Assert.False(Player.Widget<Button>("generateSimpleWorldGen").interactable);

        Do("click previewSimpleWorldGen");

        // With the seed field left empty, preview writes a chosen seed text back into the field,
        // and the elevation seed is the hash of that text.
        string seed = Player.Widget<InputField>("worldSeedTextInput").text;
        Assert.Equal(seed.GetHashCode(), MapGen.elevationSeed);
        Assert.Equal(64, MapGen.magicNoiseMap.GetLength(0));
        Texture2D shown = SceneLoader.Find<MapDisplay>().textureRenderer.sharedMaterial.mainTexture;
        Assert.Equal(64, shown.width);
        // Color32 becomes a Color with each channel divided by 255, so the search compares those
        // float values against the drawn texels.
        Color sea = new Color32(0, 31, 112, 255);
        Assert.Contains(sea, shown.GetPixels());
        Assert.True(Player.Widget<Button>("generateSimpleWorldGen").interactable);
    }

    [Fact]
    public void PreviewToolsSwitchTheMapShown()
    {
        PreviewSimpleWorld("Views");
        MapDisplay display = SceneLoader.Find<MapDisplay>();
        Color[] biomes = display.textureRenderer.sharedMaterial.mainTexture.GetPixels();

        Do("toggle tempViewToggle on");
        Assert.Equal(WorldMapGenerator.DrawMode.ClimateZones, MapGen.drawMode);
        Assert.NotEqual(biomes, display.textureRenderer.sharedMaterial.mainTexture.GetPixels());

        Do("toggle biomesViewToggle on");
        // Switching back gives the very same pixels, so redrawing a view from the stored maps is
        // deterministic.
        Assert.Equal(biomes, display.textureRenderer.sharedMaterial.mainTexture.GetPixels());
    }

    [Fact]
    public void GenerateBuildsTheTilesAndEveryFeatureIntoTheWorld()
    {
        World world = GenerateSimpleWorld("Features");

        // There is one child object per tile, so 64 by 64 at the default small size gives 4096.
        Assert.Equal(64 * 64, SceneLoader.Find<WorldController>().transform.childCount);
        Assert.Equal("Features", world.WorldName);
        Assert.NotEmpty(world.Rivers);
        Assert.Equal(4, world.Factions.Count);
        Assert.NotEmpty(world.Roads);
        // No two roads may share both a tile and a direction: the count of distinct (x, y,
        // direction) triples must equal the road count.
        Assert.Equal(world.Roads.Count, world.Roads.Select(r => (r.CoordX, r.CoordY, r.RDirection)).Distinct().Count());
        Assert.Contains(world.WorldMap.Cast<WorldTile>(), t => t.MagicFeatures != null && t.GeologicFeatures.Count > 0);
        Assert.Contains(world.WorldMap.Cast<WorldTile>(), t => t.Flora.Count > 0);
        Assert.Contains(world.WorldMap.Cast<WorldTile>(), t => t.Settlement != null);
        Assert.True(SceneLoader.Find<SimpleGenViewToolsUIController>().gameObject.activeSelf);
        Assert.False(SceneLoader.Find<SimplePreViewToolsUIController>().gameObject.activeSelf);
    }

    [Fact]
    public void FloraPicksAmongAllTheSpritesOfItsClass()
    {
        PreviewSimpleWorld("Forests");
        FloraFeatureClass[] classes = SceneLoader.Find<FloraFeatureController>().floraFeatureClasses;
        // Before generation reads them, class 0 is given no sprite paths and every other class is
        // given the pair "first" and "last".
        for (int i = 0; i < classes.Length; i++)
            classes[i].SpritePaths = i == 0 ? new string[0] : new[] { "first", "last" };

        Do("click generateSimpleWorldGen");

        FloraFeatureTile[] flora = SceneLoader.Find<WorldController>().World.WorldMap.Cast<WorldTile>().SelectMany(t => t.Flora).ToArray();
        // Both entries must appear, so the random pick reaches every index, the last one included.
        Assert.Contains(flora, f => f.SpritePath == "last");
        Assert.Contains(flora, f => f.SpritePath == "first");
        // A class with no paths still places flora, and that flora has a null sprite path.
        Assert.Contains(flora, f => f.Type == classes[0].Type && f.Depth == classes[0].Depth && f.SpritePath == null);
    }

    [Fact]
    public void GeneratedViewToolsHideAndShowTheLayers()
    {
        GenerateSimpleWorld("Layers");
        GameObject water = SceneLoader.Find<WaterFeatureController>().gameObject;

        Do("toggle waterFeaturesViewToggle off");
        Assert.False(water.activeSelf);
        Do("toggle waterFeaturesViewToggle on", "toggle factionViewToggle off");
        Assert.True(water.activeSelf);
        Assert.False(SceneLoader.Find<FactionController>().gameObject.activeSelf);
        Assert.False(SceneLoader.Find<ConstructionController>().gameObject.activeSelf);
    }

    [Fact]
    public void TooltipFollowsTheMousePinsAndTheCameraPansAndZooms()
    {
        World world = GenerateSimpleWorld("Tooltip");
        Settlement capital = world.Factions[0].FactionCapital;
        Text coords = Player.Widget<Text>("tileCoords");

        Do("mouse " + capital.XCoord + " " + capital.YCoord);
        Assert.Equal(capital.XCoord + " : " + capital.YCoord, coords.text);
        Assert.Equal(capital.SettlementName, Player.Widget<Text>("tileSettlement").text);
        Assert.Equal(world.WorldMap[capital.XCoord, capital.YCoord].Biome, Player.Widget<Text>("tileBiome").text);

        // A left click pins the tooltip at 3 : 4, so moving to (10, 10) leaves it there. A right
        // click releases it.
        Do("mouse 3 4 left", "mouse 10 10");
        Assert.Equal("3 : 4", coords.text);
        Do("mouse 10 10 right", "mouse 10 10");
        Assert.Equal("10 : 10", coords.text);

        // A point outside the 64 by 64 map shows the negative cursor and hides the tooltip.
        Do("mouse 500 500");
        Assert.True(SceneLoader.Find<MouseController>().squareCursorNegative.activeSelf);
        Assert.False(SceneLoader.Find<MouseController>().toolTipPanel.activeSelf);

        Camera camera = Camera.main;
        Vector3 before = camera.transform.position;
        // Dragging with the right button from (20, 20) to (15, 18) moves the camera by (+5, +2),
        // opposite to the drag, so the map follows the pointer.
        Do("mouse 20 20", "mouse 20 20 right", "mouse 15 18 right");
        Assert.Equal(before.x + 5f, camera.transform.position.x, 3);
        Assert.Equal(before.y + 2f, camera.transform.position.y, 3);
        Do("mouse 0 0 scroll -100");
        Assert.Equal(100f, camera.orthographicSize);
    }

    [Fact]
    public void FinalizeSavesTheWorldAndCancelDoesNot()
    {
        GenerateSimpleWorld("Saved Land");
        string folder = Application.persistentDataPath;

        Do("click finalizeButton");

        Assert.Equal("MainMenu", SceneLoader.SceneName);
        using (FileStream file = File.OpenRead(Path.Combine(folder, "Saved Land.save")))
        {
            Save save = (Save)new BinaryFormatter().Deserialize(file);
            Assert.Equal("Saved Land", save.world.WorldName);
            Assert.Equal(64, save.world.Width);
        }
        Assert.True(Player.Widget<Button>("enterWorld").interactable);

        // This second world starts on a new empty data folder, so the emptiness checked below is
        // of that folder, not the one holding Saved Land.
        GenerateSimpleWorld("Cancelled");
        Do("click cancelButton");
        Assert.Equal("MainMenu", SceneLoader.SceneName);
        Assert.Empty(Directory.GetFiles(Application.persistentDataPath));
    }

    [Fact]
    public void GenerateMapFillsTheMapsThePreviewAndTheFeatures()
    {
        StartWithEmptyDataFolder();
        Do("click createNewWorld");
        // Calls the generator directly in the World Generation scene, without using the simple
        // settings panel, with only the world seed set.
        MapGen.worldSeed = 5;

        MapGen.generateMap();

        Assert.Equal(64, MapGen.precipitationNoiseMap.GetLength(1));
        Assert.NotNull(SceneLoader.Find<MapDisplay>().textureRenderer.sharedMaterial.mainTexture);
        Assert.NotNull(SceneLoader.Find<MagicEnergyController>().EnergyArray[0, 0]);
        Assert.NotEmpty(SceneLoader.Find<FactionController>().Factions);
    }

    [Fact]
    public void DeleteWorldRemovesTheTilesAtTheEndOfTheFrame()
    {
        GenerateSimpleWorld("Deleted");
        WorldController worldController = SceneLoader.Find<WorldController>();

        worldController.DeleteWorld();
        // The tiles are still there right after DeleteWorld, because Unity destroys objects at the
        // end of a frame. Running one frame with all inputs false clears them.
        Assert.Equal(64 * 64, worldController.transform.childCount);
        Player.Frame(new bool[3], 0f);
        Assert.Equal(0, worldController.transform.childCount);
    }
}
