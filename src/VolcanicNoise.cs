/*
 * Builds volcanic-activity grids indexed [x, y] in three variants. The no-activity map is 0.25 in
 * every cell. The rare and common maps sum several Perlin octaves per cell, each octave with its
 * own seeded offset, then rescale so the lowest cell becomes 0 and the highest 1. They differ in
 * how the scale divides the sample positions, and the common map squares each sum before
 * rescaling. For positive sums this lowers mid-range values: a sum halfway between 0 and 2 ends at
 * 0.25 instead of 0.5.
 */
using System;
using UnityEngine;

public static class VolcanicNoise
{
    /// <summary>
    /// Returns a uniform 0.25 map for any seed.
    /// </summary>
    internal static float[,] GenerateNoVolcanicActivityMap(int mapWidth, int mapHeight,
                                      int seed, float volcanicNoiseScale, int volcanicOctaves, float volcanicPersistence,
                                      float volcanicLacunarity, Vector2 volcanicOffset)
    {
        float[,] volcanicMap = new float[mapWidth, mapHeight];

        for (int x = 0; x < mapWidth; x++)
        {
            for (int y = 0; y < mapHeight; y++)
            {
                volcanicMap[x, y] = 0.25f;
            }
        }
        return volcanicMap;
    }
    /// <summary>
    /// Samples noise around the map centre by dividing each cell's offset from the centre by
    /// volcanicNoiseScale, so a larger scale stretches features over more cells.
    /// </summary>
    internal static float[,] GenerateRareVolcanicActivityMap (int mapWidth, int mapHeight,
                                       int seed, float volcanicNoiseScale, int volcanicOctaves, float volcanicPersistence,
                                       float volcanicLacunarity, Vector2 volcanicOffset)
    {
        // The seed becomes seed * seed + seed, so 3 gives 12; in C#'s default unchecked arithmetic
        // a large seed wraps around instead of throwing. The common map uses the same formula, so
        // equal seeds and octave counts give both maps the same offsets.
        var prng = new System.Random(seed*seed+seed);
        Vector2[] volcanicNoiseOctavesOffsets = new Vector2[volcanicOctaves];

        for (int i = 0; i < volcanicOctaves; i++)
        {
            // Each octave reads its own region of the noise, shifted by a random whole number in
            // [-100000, 100000) plus the caller's offset.
            float volcanicOffsetX = prng.Next(-100000, 100000) + volcanicOffset.x;
            float volcanicOffsetY = prng.Next(-100000, 100000) + volcanicOffset.y;
            volcanicNoiseOctavesOffsets[i] = new Vector2(volcanicOffsetX, volcanicOffsetY);
        }
        float[,] volcanicMap = new float[mapWidth, mapHeight];
        // A zero scale would divide by zero and a negative one would mirror the sampling, so
        // either is replaced with 0.0001.
        if (volcanicNoiseScale <= 0)
        {
            volcanicNoiseScale = 0.0001f;
        }
        float maxLocalVolcanicActivity = float.MinValue;
        float minLocalVolcanicActivity = float.MaxValue;
        float halfWidth = mapWidth / 2f;
        float halfHeight = mapHeight / 2f;
        for (int y = 0; y < mapHeight; y++)
        {
            for (int x = 0; x < mapWidth; x++)
            {
                // Each octave multiplies amplitude by persistence and frequency by lacunarity;
                // with 0.5 and 2, three octaves are weighted 1, 0.5 and 0.25 at frequencies 1, 2
                // and 4.
                float amplitude = 1;
                float frequency = 1;
                float volcanicActivityHeight = 0;

                for (int i = 0; i < volcanicOctaves; i++)
                {
                    float sampleX = (x - halfWidth) / volcanicNoiseScale * frequency + volcanicNoiseOctavesOffsets[i].x;
                    float sampleY = ((y - halfHeight) / volcanicNoiseScale) * frequency + volcanicNoiseOctavesOffsets[i].y;

                    float perlinValue = Mathf.PerlinNoise(sampleX, sampleY);
                    volcanicActivityHeight += perlinValue * amplitude;

                    amplitude *= volcanicPersistence;
                    frequency *= volcanicLacunarity;
                }
                // Raising to the power 1 leaves the sum unchanged.
                volcanicMap[x, y] = Mathf.Pow(volcanicActivityHeight, 1);
                // Every cell is checked against both bounds, so the first cell seeds both.
                if (volcanicActivityHeight > maxLocalVolcanicActivity)
                {
                    maxLocalVolcanicActivity = volcanicActivityHeight;
                }
                if (volcanicActivityHeight < minLocalVolcanicActivity)
                {
                    minLocalVolcanicActivity = volcanicActivityHeight;
                }
            }
        }
        for (int y = 0; y < mapHeight; y++)
        {
            for (int x = 0; x < mapWidth; x++)
            {
                // InverseLerp maps the minimum to 0 and the maximum to 1; a cell at 1.2 with
                // bounds 0.8 and 1.6 becomes (1.2 - 0.8) / 0.8 = 0.5.
                volcanicMap[x, y] = Mathf.InverseLerp(minLocalVolcanicActivity, maxLocalVolcanicActivity, volcanicMap[x, y]);
            }
        }
        return volcanicMap;
    }
    internal static float[,] GenerateCommonVolcanicActivityMap(int mapWidth, int mapHeight,
                                      int seed, float volcanicNoiseScale, int volcanicOctaves, float volcanicPersistence,
                                      float volcanicLacunarity, Vector2 volcanicOffset)
    {
        var prng = new System.Random(seed * seed + seed);
        Vector2[] volcanicNoiseOctavesOffsets = new Vector2[volcanicOctaves];

        for (int i = 0; i < volcanicOctaves; i++)
        {
            float volcanicOffsetX = prng.Next(-100000, 100000) + volcanicOffset.x;
            float volcanicOffsetY = prng.Next(-100000, 100000) + volcanicOffset.y;
            volcanicNoiseOctavesOffsets[i] = new Vector2(volcanicOffsetX, volcanicOffsetY);
        }

        float[,] volcanicMap = new float[mapWidth, mapHeight];
        if (volcanicNoiseScale <= 0)
        {
            volcanicNoiseScale = 0.0001f;
        }
        // The scale becomes scale / (mapWidth / 2) + 1, so 50 on a 200-wide map gives 50 / 100 + 1
        // = 1.5. The added 1 keeps the divisor above 1 for any positive scale, and below 2 when
        // the scale is under half the width.
        volcanicNoiseScale = ((volcanicNoiseScale / (mapWidth / 2f))) + 1;
        float maxLocalVolcanicActivity = float.MinValue;
        float minLocalVolcanicActivity = float.MaxValue;
        float halfWidth = mapWidth / 2f;
        float halfHeight = mapHeight / 2f;
        for (int y = 0; y < mapHeight; y++)

        {
            for (int x = 0; x < mapWidth; x++)
            {
                float amplitude = 1;
                float frequency = 1;
                float volcanicActivityHeight = 0;

                for (int i = 0; i < volcanicOctaves; i++)
                {
                    float sampleX = (x - halfWidth) / volcanicNoiseScale * frequency + volcanicNoiseOctavesOffsets[i].x;
                    float sampleY = ((y - halfHeight) / volcanicNoiseScale) * frequency + volcanicNoiseOctavesOffsets[i].y;

                    float perlinValue = Mathf.PerlinNoise(sampleX, sampleY);
                    volcanicActivityHeight += perlinValue* amplitude;

                    amplitude *= volcanicPersistence;
                    frequency *= volcanicLacunarity;
                }
                // The stored value is squared, and the minimum and maximum below are tracked on
                // the squared value, so the later InverseLerp maps it against its own bounds.
                volcanicMap[x, y] = Mathf.Pow(volcanicActivityHeight,2);
                if (volcanicMap[x, y] > maxLocalVolcanicActivity)
                {
                    maxLocalVolcanicActivity = volcanicMap[x, y];
                }
                if (volcanicMap[x, y] < minLocalVolcanicActivity)
                {
                    minLocalVolcanicActivity = volcanicMap[x, y];
                }
            }
        }
        for (int y = 0; y < mapHeight; y++)
        {
            for (int x = 0; x < mapWidth; x++)
            {
                volcanicMap[x, y] = Mathf.InverseLerp(minLocalVolcanicActivity, maxLocalVolcanicActivity, volcanicMap[x, y]);
            }
        }
        return volcanicMap;
    }
}
