using UnityEngine;
using System;

/// <summary>
/// Every generator returns a width-by-height map normalized to 0..1, where 0 is -20 °C and 1 is
/// 30 °C. North is +y. The same seed and settings always give the same map.
/// </summary>
public static class TemperatureNoise
{
    /// <summary>
    /// Octave noise, colder on high ground.
    /// </summary>
    public static float[,] GenerateRandomTemp(int mapWidth, int mapHeight, int seed, float scale, int octaves, float persistance, float lacunarity, Vector2 offset, float[,] elevationNoiseMap)
    {
        float[,] noiseMap = ElevationNoise.generateRandomNoiseMap(mapWidth, mapHeight, seed, scale, octaves, persistance, lacunarity, offset);

        return ShapeTemperature(noiseMap, elevationNoiseMap, (x, y) => 0f, 0f);
    }

    /// <summary>
    /// Blends the noise 60% toward the inverted elevation, so lowlands are warm and high ground
    /// cold.
    /// </summary>
    public static float[,] GenerateTempByElevation(int mapWidth, int mapHeight, int seed, float scale, int octaves, float persistance, float lacunarity, Vector2 offset, float[,] elevationNoiseMap)
    {
        float[,] noiseMap = ElevationNoise.generateRandomNoiseMap(mapWidth, mapHeight, seed, scale, octaves, persistance, lacunarity, offset);

        return ShapeTemperature(noiseMap, elevationNoiseMap, (x, y) => 1f - elevationNoiseMap[x, y], .6f);
    }

    /// <summary>
    /// The gradient falls from 1 at y = 0 to 1/height, so the cold pole lies on the high-y (north)
    /// edge.
    /// </summary>
    public static float[,] GenerateNorthPole(int mapWidth, int mapHeight, int seed, float scale, int octaves, float persistance, float lacunarity, Vector2 offset, float[,] elevationNoiseMap)
    {
        float[,] noiseMap = ElevationNoise.generateRandomNoiseMap(mapWidth, mapHeight, seed, scale, octaves, persistance, lacunarity, offset);

        return ShapeTemperature(noiseMap, elevationNoiseMap, (x, y) => (float)(mapHeight - y) / mapHeight, .6f);
    }

    /// <summary>
    /// The gradient rises from 0 at y = 0, so the cold pole lies on the low-y (south) edge.
    /// </summary>
    public static float[,] GenerateSouthPole(int mapWidth, int mapHeight, int seed, float scale, int octaves, float persistance, float lacunarity, Vector2 offset, float[,] elevationNoiseMap)
    {
        float[,] noiseMap = ElevationNoise.generateRandomNoiseMap(mapWidth, mapHeight, seed, scale, octaves, persistance, lacunarity, offset);

        return ShapeTemperature(noiseMap, elevationNoiseMap, (x, y) => (float)y / mapHeight, .6f);
    }

    /// <summary>
    /// The row mask is 1 at the middle row and 0 at the top and bottom edges, so both poles are
    /// cold and the equator warm.
    /// </summary>
    public static float[,] GenerateBothPoles(int mapWidth, int mapHeight, int seed, float scale, int octaves, float persistance, float lacunarity, Vector2 offset, float[,] elevationNoiseMap)
    {
        float[,] noiseMap = ElevationNoise.generateRandomNoiseMap(mapWidth, mapHeight, seed, scale, octaves, persistance, lacunarity, offset);

        float halfY = mapHeight / 2f;

        return ShapeTemperature(noiseMap, elevationNoiseMap, (x, y) => (halfY - Mathf.Abs(halfY - y)) / halfY, .6f);
    }

    /// <summary>
    /// Blends the noise toward the gradient by the given weight, cools ground above sea level (0.4)
    /// by half its height above it, then rescales to 0..1.
    /// </summary>
    private static float[,] ShapeTemperature(float[,] noiseMap, float[,] elevationNoiseMap, Func<int, int, float> gradient, float weight)
    {
        return ElevationNoise.ShapeAndRescale(noiseMap, (x, y, noise) =>
            Mathf.Lerp(noise, gradient(x, y), weight) - Math.Max(0f, elevationNoiseMap[x, y] - 0.4f) * 0.5f);
    }
}
