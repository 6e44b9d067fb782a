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

        //create local variables
        float maxNoiseHeight = float.MinValue;
        float minNoiseHeight = float.MaxValue;

        for (int y = 0; y < mapHeight; y++)
        {
            for (int x = 0; x < mapWidth; x++)
            {
                float rainShadow = Math.Max(0f, shiftedElevationNoiseMap[x, y] - elevationNoiseMap[x, y]);
                float noiseValue = noiseMap[x, y] - rainShadow + temperatureNoiseMap[x, y] * 0.1f;

                maxNoiseHeight = Math.Max(maxNoiseHeight, noiseValue);
                minNoiseHeight = Math.Min(minNoiseHeight, noiseValue);

                noiseMap[x, y] = noiseValue;
            }
        }

        for (int y = 0; y < mapHeight; y++)
        {
            for (int x = 0; x < mapWidth; x++)
            {
                noiseMap[x, y] = Mathf.InverseLerp(minNoiseHeight, maxNoiseHeight, noiseMap[x, y]);
            }
        }

        return noiseMap;
    }

    /// <summary>
    /// The normal map raised to the power 1.6: 0 and 1 stay, everything between is drier, so 0.5
    /// becomes about 0.33.
    /// </summary>
    public static float[,] GenerateDryPrecipitationMap(int mapWidth, int mapHeight, int seed, float scale, int octaves, float persistance, float lacunarity, Vector2 offset, float[,] elevationNoiseMap, float[,] temperatureNoiseMap, float[,] shiftedElevationNoiseMap)
    {
        float[,] noiseMap = GenerateNormalPrecipitationMap(mapWidth, mapHeight, seed, scale, octaves, persistance, lacunarity, offset, elevationNoiseMap, temperatureNoiseMap, shiftedElevationNoiseMap);

        for (int y = 0; y < mapHeight; y++)
        {
            for (int x = 0; x < mapWidth; x++)
            {
                noiseMap[x, y] = Mathf.Pow(noiseMap[x, y], 1.6f);
            }
        }

        return noiseMap;
    }

    /// <summary>
    /// The normal map raised to the power 0.6: everything between 0 and 1 is wetter, so 0.5
    /// becomes about 0.66.
    /// </summary>
    public static float[,] GenerateWetPrecipitationMap(int mapWidth, int mapHeight, int seed, float scale, int octaves, float persistance, float lacunarity, Vector2 offset, float[,] elevationNoiseMap, float[,] temperatureNoiseMap, float[,] shiftedElevationNoiseMap)
    {
        float[,] noiseMap = GenerateNormalPrecipitationMap(mapWidth, mapHeight, seed, scale, octaves, persistance, lacunarity, offset, elevationNoiseMap, temperatureNoiseMap, shiftedElevationNoiseMap);

        for (int y = 0; y < mapHeight; y++)
        {
            for (int x = 0; x < mapWidth; x++)
            {
                noiseMap[x, y] = Mathf.Pow(noiseMap[x, y], 0.6f);
            }
        }

        return noiseMap;
    }
}
