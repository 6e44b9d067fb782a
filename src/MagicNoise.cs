using UnityEngine;
using System;

/// <summary>
/// Every generator returns a width-by-height map normalized to 0..1: at most 0.2 is Tainted and
/// above 0.8 Blessed. North is +y and east is +x. The same seed and settings always give the same
/// map.
/// </summary>
public static class MagicNoise
{
    public static float[,] GenerateRandomMagicMap(int mapWidth, int mapHeight, int seed, float scale, int octaves, float persistance, float lacunarity, Vector2 offset)
    {
        return ElevationNoise.generateRandomNoiseMap(mapWidth, mapHeight, seed, scale, octaves, persistance, lacunarity, offset);
    }

    /// <summary>
    /// Blessed in the north (high y), tainted in the south.
    /// </summary>
    public static float[,] GenerateNSGoodVEvilMagicMap(int mapWidth, int mapHeight, int seed, float scale, int octaves, float persistance, float lacunarity, Vector2 offset)
    {
        float[,] noiseMap = ElevationNoise.generateRandomNoiseMap(mapWidth, mapHeight, seed, scale, octaves, persistance, lacunarity, offset);

        return BlendTowardGradient(noiseMap, (x, y) => (float)y / mapHeight);
    }

    /// <summary>
    /// Blessed in the south (low y), tainted in the north.
    /// </summary>
    public static float[,] GenerateSNGoodVEvilMagicMap(int mapWidth, int mapHeight, int seed, float scale, int octaves, float persistance, float lacunarity, Vector2 offset)
    {
        float[,] noiseMap = ElevationNoise.generateRandomNoiseMap(mapWidth, mapHeight, seed, scale, octaves, persistance, lacunarity, offset);

        return BlendTowardGradient(noiseMap, (x, y) => (float)(mapHeight - y) / mapHeight);
    }

    /// <summary>
    /// Blessed in the east (high x), tainted in the west.
    /// </summary>
    public static float[,] GenerateEWGoodVEvilMagicMap(int mapWidth, int mapHeight, int seed, float scale, int octaves, float persistance, float lacunarity, Vector2 offset)
    {
        float[,] noiseMap = ElevationNoise.generateRandomNoiseMap(mapWidth, mapHeight, seed, scale, octaves, persistance, lacunarity, offset);

        return BlendTowardGradient(noiseMap, (x, y) => (float)x / mapWidth);
    }

    /// <summary>
    /// Blessed in the west (low x), tainted in the east.
    /// </summary>
    public static float[,] GenerateWEGoodVEvilMagicMap(int mapWidth, int mapHeight, int seed, float scale, int octaves, float persistance, float lacunarity, Vector2 offset)
    {
        float[,] noiseMap = ElevationNoise.generateRandomNoiseMap(mapWidth, mapHeight, seed, scale, octaves, persistance, lacunarity, offset);

        return BlendTowardGradient(noiseMap, (x, y) => (float)(mapWidth - x) / mapWidth);
    }

    /// <summary>
    /// The mask is 1 at the centre and 0 at the edges, as the island elevation's, so the middle is
    /// blessed and the edges tainted.
    /// </summary>
    public static float[,] GenerateSurroundedMagicMap(int mapWidth, int mapHeight, int seed, float scale, int octaves, float persistance, float lacunarity, Vector2 offset)
    {
        float[,] noiseMap = ElevationNoise.generateRandomNoiseMap(mapWidth, mapHeight, seed, scale, octaves, persistance, lacunarity, offset);

        return BlendTowardGradient(noiseMap, (x, y) => CentreMask(mapWidth, mapHeight, x, y));
    }

    /// <summary>
    /// The inverted centre mask: the middle is tainted and the edges blessed.
    /// </summary>
    public static float[,] GenerateHeartOfDarknessMagicMap(int mapWidth, int mapHeight, int seed, float scale, int octaves, float persistance, float lacunarity, Vector2 offset)
    {
        float[,] noiseMap = ElevationNoise.generateRandomNoiseMap(mapWidth, mapHeight, seed, scale, octaves, persistance, lacunarity, offset);

        return BlendTowardGradient(noiseMap, (x, y) => 1f - CentreMask(mapWidth, mapHeight, x, y));
    }

    private static float CentreMask(int mapWidth, int mapHeight, int x, int y)
    {
        float halfMapX = mapWidth / 2f;
        float halfMapY = mapHeight / 2f;
        float xSpace = (halfMapX - Mathf.Abs(halfMapX - x)) / halfMapX;
        float ySpace = (halfMapY - Mathf.Abs(halfMapY - y)) / halfMapY;
        return (xSpace + ySpace) / 2f;
    }

    /// <summary>
    /// Blends the noise halfway toward the gradient, then rescales to 0..1.
    /// </summary>
    private static float[,] BlendTowardGradient(float[,] noiseMap, Func<int, int, float> gradient)
    {
        return ElevationNoise.ShapeAndRescale(noiseMap, (x, y, noise) => Mathf.Lerp(noise, gradient(x, y), .5f));
    }
}
