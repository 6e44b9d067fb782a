using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>Steps a person takes through the player, shared by the tests.</summary>
public static class PlayerSteps
{
    static WorldMapGenerator MapGen => SceneLoader.Find<WorldMapGenerator>();

    /// <summary>Starts the game on an empty data folder and returns the folder.</summary>
    public static string StartWithEmptyDataFolder()
    {
        string folder = Path.Combine(Path.GetTempPath(), "worldgen-tests-" + Guid.NewGuid());
        Directory.CreateDirectory(folder);
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", folder);
        Player.Start();
        return folder;
    }

    public static void Do(params string[] commands)
    {
        foreach (string command in commands)
        {
            string reply = Player.Run(command);
            Assert.False(reply.StartsWith("Exception") || reply.StartsWith("No single") || reply.Contains(" is not "), command + ": " + reply);
        }
    }

    /// <summary>
    /// A typed seed is the text's hash, which differs between runs of .NET: the tests give every
    /// stage the same fixed seed instead, as a seed text with that hash would.
    /// </summary>
    public static void PreviewSimpleWorld(string name, int seed = 42, int rivers = 20)
    {
        StartWithEmptyDataFolder();
        Do("click createNewWorld", "type worldNameField " + name, "click simpleWorldGenButton", "type worldSeedTextInput 42", "slide riverSourceCountSlider " + rivers);
        WorldMapGenerator m = MapGen;
        m.worldSeed = m.elevationSeed = m.volcanicSeed = m.tempSeed = m.precipSeed = m.magicSeed = seed;
        m.riverSeed = m.geologicSeed = m.floraSeed = m.factionSeed = m.constructionSeed = seed;
        Do("click previewSimpleWorldGen");
    }

    public static World GenerateSimpleWorld(string name, int seed = 42, int rivers = 20)
    {
        PreviewSimpleWorld(name, seed, rivers);
        Do("click generateSimpleWorldGen");
        return SceneLoader.Find<WorldController>().World;
    }
}
