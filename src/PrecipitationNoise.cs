using UnityEngine;
using System;

/// <summary>
/// Every generator returns a width-by-height map normalized to 0..1, where 0 is 0 cm and 1 is
/// 500 cm of rain a year. The same seed and settings always give the same map.
/// </summary>
public static class PrecipitationNoise
{
    /// <summary>
    /// Octave noise only; the other maps are not used.
    /// </summary>
    public static float[,] GenerateRandomPrecipitationMap(int mapWidth, int mapHeight, int seed, float scale, int octaves, float persistance, float lacunarity, Vector2 offset, float[,] elevationNoiseMap, float[,] temperatureNoiseMap, float[,] shiftedElevationNoiseMap)
    {
        return ElevationNoise.generateRandomNoiseMap(mapWidth, mapHeight, seed, scale, octaves, persistance, lacunarity, offset);
    }

    /// <summary>
    /// The shifted elevation is the ground upwind of each tile. Where it stands higher than the
    /// tile, the tile lies in its rain shadow and loses that difference, so 0.7 upwind of 0.5 takes
    /// 0.2 off. Warm air carries a little more rain than cold. The map is then rescaled to 0..1.
    /// </summary>
    public static float[,] GenerateNormalPrecipitationMap(int mapWidth, int mapHeight, int seed, float scale, int octaves, float persistance, float lacunarity, Vector2 offset, float[,] elevationNoiseMap, float[,] temperatureNoiseMap, float[,] shiftedElevationNoiseMap)
    {
        float[,] noiseMap = ElevationNoise.generateRandomNoiseMap(mapWidth, mapHeight, seed, scale, octaves, persistance, lacunarity, offset);

        return ElevationNoise.ShapeAndRescale(noiseMap, (x, y, noise) =>
            noise - Math.Max(0f, shiftedElevationNoiseMap[x, y] - elevationNoiseMap[x, y]) + temperatureNoiseMap[x, y] * 0.1f);
    }

    /// <summary>
    /// The normal map raised to the power 1.6: 0 and 1 stay, everything between is drier, so 0.5
    /// becomes about 0.33.
    /// </summary>
    public static float[,] GenerateDryPrecipitationMap(int mapWidth, int mapHeight, int seed, float scale, int octaves, float persistance, float lacunarity, Vector2 offset, float[,] elevationNoiseMap, float[,] temperatureNoiseMap, float[,] shiftedElevationNoiseMap)
    {
        float[,] noiseMap = GenerateNormalPrecipitationMap(mapWidth, mapHeight, seed, scale, octaves, persistance, lacunarity, offset, elevationNoiseMap, temperatureNoiseMap, shiftedElevationNoiseMap);

        return ElevationNoise.ShapeAndRescale(noiseMap, (x, y, rain) => Mathf.Pow(rain, 1.6f));
    }

    /// <summary>
    /// The normal map raised to the power 0.6: everything between 0 and 1 is wetter, so 0.5
    /// becomes about 0.66.
    /// </summary>
    public static float[,] GenerateWetPrecipitationMap(int mapWidth, int mapHeight, int seed, float scale, int octaves, float persistance, float lacunarity, Vector2 offset, float[,] elevationNoiseMap, float[,] temperatureNoiseMap, float[,] shiftedElevationNoiseMap)
    {
        float[,] noiseMap = GenerateNormalPrecipitationMap(mapWidth, mapHeight, seed, scale, octaves, persistance, lacunarity, offset, elevationNoiseMap, temperatureNoiseMap, shiftedElevationNoiseMap);

        return ElevationNoise.ShapeAndRescale(noiseMap, (x, y, rain) => Mathf.Pow(rain, 0.6f));
    }
}
