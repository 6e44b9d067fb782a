/*
 * Builds two-dimensional height fields from octave Perlin noise and rescales every result so its
 * lowest cell is 0 and its highest is 1. generateRandomNoiseMap makes the base field. Every other
 * public generator calls it with the same parameters, then blends each cell toward a mask value,
 * applies a power curve, tracks the new extremes and rescales again. The mask is a linear ramp
 * along one axis, a ramp that peaks at the centre, or a distance-from-centre measure.
 * ShapeAndRescale runs the same blend-and-rescale step for any shape function a caller supplies.
 * Arrays are indexed [x, y], with width as the first dimension.
 */
using UnityEngine;
using System;

public static class ElevationNoise
{
    /// <summary>
    /// Sums several octaves of Perlin noise for each cell. Each octave multiplies frequency by
    /// lacunarity and amplitude by persistance. With persistance 0.5 and lacunarity 2, three
    /// octaves weigh 1, 0.5 and 0.25 and sample at 1x, 2x and 4x the base rate.
    /// </summary>
    public static float[,] generateRandomNoiseMap(int mapWidth, int MapHeight, int seed, float scale, int octaves, float persistance, float lacunarity, Vector2 offset)
    {
        // The seeded generator only fixes the per-octave offsets, so the same seed and parameters
        // always give the same map.
        System.Random prng = new System.Random(seed);
        Vector2[] octaveOffset = new Vector2[octaves];

        for (int i = 0; i < octaves; i++)
        {
            // Each octave reads a different region of the Perlin plane: a random integer in
            // [-100000, 100000) plus the caller's offset, so the octave patterns do not line up.
            float offsetX = prng.Next(-100000, 100000) + offset.x;
            float offsetY = prng.Next(-100000, 100000) + offset.y;

            octaveOffset[i] = new Vector2(offsetX, offsetY);
        }
        float[,] noiseMap = new float[mapWidth, MapHeight];

        // A scale of zero would divide by zero in the sample step, and a negative one would mirror
        // the map, so both are clamped to a tiny positive value.
        if (scale <= 0)
        {
            scale = .0001f;
        }

        // The extremes start inverted so that the first cell sets both of them.
        float maxNoiseHeight = float.MinValue;
        float minNoiseHeight = float.MaxValue;

        // Sampling relative to the map centre makes a change of scale zoom about the middle of the
        // map rather than about cell (0, 0).
        float halfWidth = mapWidth / 2f;
        float halfHeight = MapHeight / 2f;

        for (int y = 0; y < MapHeight; y++)
        {
            for (int x = 0; x < mapWidth; x++)
            {
                float amplitude = 1;
                float frequency = 1;
                float noiseHeight = 0;

                for (int i = 0; i < octaves; i++)
                {
                    //Find x/y values for map that have been modified by scale and then modify them further by octaves
                    float sampleX = (x - halfWidth) / scale * frequency + octaveOffset[i].x;
                    float sampleY = (y - halfHeight) / scale * frequency + octaveOffset[i].y;

                    //set a float to the result of the perlin noise generation with x and y
                    float perlinValue = Mathf.PerlinNoise(sampleX, sampleY);
                    // Mathf.PerlinNoise gives roughly 0..1 per octave, so the weighted sum can
                    // exceed 1 when several octaves are used; the final rescale brings it back
                    // into range.
                    noiseHeight += perlinValue * amplitude;

                    amplitude *= persistance;
                    frequency *= lacunarity;
                }

                noiseMap[x, y] = Mathf.Pow(noiseHeight, 1f);

                // The extremes are taken from the raw sum, so the rescale below uses the true
                // spread of this map.
                if (noiseHeight > maxNoiseHeight)
                {
                    maxNoiseHeight = noiseHeight;
                }

                if (noiseHeight < minNoiseHeight)
                {
                    minNoiseHeight = noiseHeight;
                }
            }
        }

        // This needs the extremes of the whole map, so it cannot be folded into the first pass.
        // With min 0.2 and max 1.4, a cell of 0.8 becomes (0.8 - 0.2) / 1.2 = 0.5. A perfectly
        // flat map, where min equals max, gives 0 everywhere.
        for (int y2 = 0; y2 < MapHeight; y2++)
        {
            for (int x2 = 0; x2 < mapWidth; x2++)
            {
                noiseMap[x2, y2] = Mathf.InverseLerp(minNoiseHeight, maxNoiseHeight, noiseMap[x2, y2]);
            }
        }

        return noiseMap;
    }

    /// <summary>
    /// Blends the base noise toward a ramp that grows with y, so the lowest values gather near row
    /// 0. The blend is noise * 0.55 + ramp * 0.45, raised to the power 0.75. At row 0, noise 0.6
    /// gives 0.33 and then about 0.435.
    /// </summary>
    public static float[,] GenerateSouthOceanNoiseMap(int mapWidth, int mapHeight, int seed, float elevationNoiseScale, int elevationOctaves, float elevationPersistence, float elevationLacunarity, Vector2 elevationOffset)
    {
        float[,] noiseMap = generateRandomNoiseMap(mapWidth, mapHeight, seed, elevationNoiseScale, elevationOctaves, elevationPersistence, elevationLacunarity, elevationOffset);

        float[] mask = new float[mapHeight];

        //create local variables
        float maxNoiseHeight = float.MinValue;
        float minNoiseHeight = float.MaxValue;

        for (int i = 0; i < mapHeight; i++)
        {
            // The ramp stores the row index itself and is divided by mapHeight when it is read.
            // The last row reaches (h - 1) / h, not quite 1.
            mask[i] = i;
        }

        for (int y = 0; y < mapHeight; y++)
        {
            for (int x = 0; x < mapWidth; x++)
            {
                // mask is a float array, so this division is a float division. With h = 100, row
                // 50 gives 0.5.
                float waveValue = mask[y] / mapHeight;
                float noiseValue = Mathf.Lerp(noiseMap[x, y], waveValue, .45f);
                // A power below 1 lifts values between 0 and 1, which raises the middle of the
                // range more than either end.
                noiseValue = Mathf.Pow(noiseValue, 0.75f);

                if (noiseValue > maxNoiseHeight)
                {
                    maxNoiseHeight = noiseValue;
                }
                if (noiseValue < minNoiseHeight)
                {
                    minNoiseHeight = noiseValue;
                }

                noiseMap[x, y] = noiseValue;
            }
        }

        // The blend and the power curve shift the range, so it is rescaled to 0..1 again, as in
        // the base generator.
        for (int y2 = 0; y2 < mapHeight; y2++)
        {
            for (int x2 = 0; x2 < mapWidth; x2++)
            {
                noiseMap[x2, y2] = Mathf.InverseLerp(minNoiseHeight, maxNoiseHeight, noiseMap[x2, y2]);
            }
        }

        return noiseMap;
    }

    /// <summary>
    /// This is the same scheme as the row-based ramp, applied along x instead of y, so the lowest
    /// values gather near column 0.
    /// </summary>
    public static float[,] GenerateWestOceanNoiseMap(int mapWidth, int mapHeight, int seed, float elevationNoiseScale, int elevationOctaves, float elevationPersistence, float elevationLacunarity, Vector2 elevationOffset)
    {
        float[,] noiseMap = generateRandomNoiseMap(mapWidth, mapHeight, seed, elevationNoiseScale, elevationOctaves, elevationPersistence, elevationLacunarity, elevationOffset);

        float[] mask = new float[mapWidth];

        //create local variables
        float maxNoiseHeight = float.MinValue;
        float minNoiseHeight = float.MaxValue;

        for (int i = 0; i < mapWidth; i++)
        {
            mask[i] = i;
        }

        for (int y = 0; y < mapHeight; y++)
        {
            for (int x = 0; x < mapWidth; x++)
            {
                float waveValue = mask[x] / mapWidth;
                float noiseValue = Mathf.Lerp(noiseMap[x, y], waveValue, .45f);
                noiseValue = Mathf.Pow(noiseValue, 0.75f);

                if (noiseValue > maxNoiseHeight)
                {
                    maxNoiseHeight = noiseValue;
                }
                if (noiseValue < minNoiseHeight)
                {
                    minNoiseHeight = noiseValue;
                }

                noiseMap[x, y] = noiseValue;
            }
        }

        for (int y2 = 0; y2 < mapHeight; y2++)
        {
            for (int x2 = 0; x2 < mapWidth; x2++)
            {
                noiseMap[x2, y2] = Mathf.InverseLerp(minNoiseHeight, maxNoiseHeight, noiseMap[x2, y2]);
            }
        }

        return noiseMap;
    }

    /// <summary>
    /// Mirror of the row-0 variant: the ramp falls as y grows, so the lowest values gather at the
    /// largest y.
    /// </summary>
    public static float[,] GenerateNorthOceanNoiseMap(int mapWidth, int mapHeight, int seed, float elevationNoiseScale, int elevationOctaves, float elevationPersistence, float elevationLacunarity, Vector2 elevationOffset)
    {
        float[,] noiseMap = generateRandomNoiseMap(mapWidth, mapHeight, seed, elevationNoiseScale, elevationOctaves, elevationPersistence, elevationLacunarity, elevationOffset);

        float[] mask = new float[mapHeight];

        //create local variables
        float maxNoiseHeight = float.MinValue;
        float minNoiseHeight = float.MaxValue;

        for (int i = 0; i < mapHeight; i++)
        {
            // With h = 100, row 0 stores 100 and reads as 1.0, while row 99 stores 1 and reads as
            // 0.01. The last row never reaches 0.
            mask[i] = mapHeight - i;
        }

        for (int y = 0; y < mapHeight; y++)
        {
            for (int x = 0; x < mapWidth; x++)
            {
                float waveValue = mask[y] / mapHeight;
                float noiseValue = Mathf.Lerp(noiseMap[x, y], waveValue, .45f);
                noiseValue = Mathf.Pow(noiseValue, 0.75f);

                if (noiseValue > maxNoiseHeight)
                {
                    maxNoiseHeight = noiseValue;
                }
                if (noiseValue < minNoiseHeight)
                {
                    minNoiseHeight = noiseValue;
                }

                noiseMap[x, y] = noiseValue;
            }
        }

        for (int y2 = 0; y2 < mapHeight; y2++)
        {
            for (int x2 = 0; x2 < mapWidth; x2++)
            {
                noiseMap[x2, y2] = Mathf.InverseLerp(minNoiseHeight, maxNoiseHeight, noiseMap[x2, y2]);
            }
        }

        return noiseMap;
    }

    /// <summary>
    /// Mirror of the column-0 variant: the ramp falls as x grows, so the lowest values gather at
    /// the largest x.
    /// </summary>
    public static float[,] GenerateEastOceanNoiseMap(int mapWidth, int mapHeight, int seed, float elevationNoiseScale, int elevationOctaves, float elevationPersistence, float elevationLacunarity, Vector2 elevationOffset)
    {
        float[,] noiseMap = generateRandomNoiseMap(mapWidth, mapHeight, seed, elevationNoiseScale, elevationOctaves, elevationPersistence, elevationLacunarity, elevationOffset);

        float[] mask = new float[mapWidth];

        //create local variables
        float maxNoiseHeight = float.MinValue;
        float minNoiseHeight = float.MaxValue;


        for (int i = 0; i < mapWidth; i++)
        {
            mask[i] = mapWidth - i;
        }

        for (int y = 0; y < mapHeight; y++)
        {
            for (int x = 0; x < mapWidth; x++)
            {
                float waveValue = mask[x] / mapWidth;
                float noiseValue = Mathf.Lerp(noiseMap[x, y], waveValue, .45f);
                noiseValue = Mathf.Pow(noiseValue, 0.75f);

                if (noiseValue > maxNoiseHeight)
                {
                    maxNoiseHeight = noiseValue;
                }
                if (noiseValue < minNoiseHeight)
                {
                    minNoiseHeight = noiseValue;
                }

                noiseMap[x, y] = noiseValue;
            }
        }

        for (int y2 = 0; y2 < mapHeight; y2++)
        {
            for (int x2 = 0; x2 < mapWidth; x2++)
            {
                noiseMap[x2, y2] = Mathf.InverseLerp(minNoiseHeight, maxNoiseHeight, noiseMap[x2, y2]);
            }
        }

        return noiseMap;
    }

    //Center circle
    public static float[,] GenerateCentralOceanNoiseMap(int mapWidth, int mapHeight, int seed, float elevationNoiseScale, int elevationOctaves, float elevationPersistence, float elevationLacunarity, Vector2 elevationOffset)
    {
        // The mask is 0 at the centre and grows toward the corners. Each cell is blended halfway
        // toward it and raised to the power 0.65, so the lowest values sit in the middle of the
        // map.
        float[,] noiseMap = generateRandomNoiseMap(mapWidth, mapHeight, seed, elevationNoiseScale, elevationOctaves, elevationPersistence, elevationLacunarity, elevationOffset);

        float[,] mask = new float[mapWidth, mapHeight];

        //create local variables
        float maxNoiseHeight = float.MinValue;
        float minNoiseHeight = float.MaxValue;

        float xRange = mapWidth;
        float yRange = mapHeight;

        float halfHeight = mapHeight / 2f;
        float halfWidth = mapWidth / 2f;

        for (int y = 0; y < mapHeight; y++)
        {
            for (int x = 0; x < mapWidth; x++)
            {
                // Each axis distance is divided by the full side length, not by half of it. For
                // width 100, x = 10 gives |50 - 10| / 100 = 0.4. The summed mask reaches about 0.5
                // at edge midpoints and about 1 at the corners, and equal values form a diamond.
                float xDistanceFromCenter = Mathf.Abs(halfWidth - x) / xRange;
                float yDistanceFromCenter = Mathf.Abs(halfHeight - y) / yRange;
                mask[x, y] = Math.Abs(xDistanceFromCenter + yDistanceFromCenter); //Absolute value seems to get lower result than Math.Max.
            }
        }

        for (int y = 0; y < mapHeight; y++)
        {
            for (int x = 0; x < mapWidth; x++)
            {
                float waveValue = mask[x, y];
                // The cell becomes (noise + mask) / 2, then is raised to 0.65. At the centre,
                // noise 0.4 gives 0.2 and then about 0.351.
                float noiseValue = Mathf.Pow(Mathf.Lerp(noiseMap[x, y], waveValue, .5f), .65f);

                if (noiseValue > maxNoiseHeight)
                {
                    maxNoiseHeight = noiseValue;
                }
                if (noiseValue < minNoiseHeight)
                {
                    minNoiseHeight = noiseValue;
                }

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
    /// The mask is 0 at the corners, 1 at edge midpoints and 2 at the centre. After a half blend
    /// and a power of 1.8, the highest values gather in the middle of the map and the lowest at the
    /// rim.
    /// </summary>
    public static float[,] GenerateIslandNoiseMap(int mapWidth, int mapHeight, int seed, float elevationNoiseScale, int elevationOctaves, float elevationPersistence, float elevationLacunarity, Vector2 elevationOffset)
    {
        float[,] noiseMap = generateRandomNoiseMap(mapWidth, mapHeight, seed, elevationNoiseScale, elevationOctaves, elevationPersistence, elevationLacunarity, elevationOffset);

        float[,] mask = new float[mapWidth, mapHeight];

        //create local variables
        float maxNoiseHeight = float.MinValue;
        float minNoiseHeight = float.MaxValue;

        float halfMapY = mapHeight / 2f;
        float halfMapX = mapWidth / 2f;

        for (int y = 0; y < mapHeight; y++)
        {
            for (int x = 0; x < mapWidth; x++)
            {
                // This is the distance to the nearest vertical edge divided by half the width. For
                // width 100, x = 25 gives (50 - 25) / 50 = 0.5, and x = 50 gives 1.
                float xSpace = (halfMapX - Mathf.Abs(halfMapX - x)) / halfMapX;
                float ySpace = (halfMapY - Mathf.Abs(halfMapY - y)) / halfMapY;
                mask[x, y] = Math.Abs(xSpace + ySpace);
            }
        }

        for (int y = 0; y < mapHeight; y++)
        {
            for (int x = 0; x < mapWidth; x++)
            {
                float waveValue = mask[x, y];
                // The blend can exceed 1 near the centre, where the power 1.8 stretches it
                // further. Noise 0.5 with mask 2 gives 1.25 and then about 1.49. At a corner,
                // noise 0.5 with mask 0 gives 0.25 and then about 0.08.
                float noiseValue = Mathf.Pow(Mathf.Lerp(noiseMap[x, y], waveValue, .5f), 1.8f);

                if (noiseValue > maxNoiseHeight)
                {
                    maxNoiseHeight = noiseValue;
                }
                if (noiseValue < minNoiseHeight)
                {
                    minNoiseHeight = noiseValue;
                }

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
    /// Raises a band of columns through the middle of the map and lowers the left and right edges.
    /// The blend is 0.45 toward a ramp that peaks at the centre column, followed by a power of 1.2.
    /// </summary>
    public static float[,] GenerateEWOceanNoiseMap(int mapWidth, int mapHeight, int seed, float elevationNoiseScale, int elevationOctaves, float elevationPersistence, float elevationLacunarity, Vector2 elevationOffset)
    {
        float[,] noiseMap = generateRandomNoiseMap(mapWidth, mapHeight, seed, elevationNoiseScale, elevationOctaves, elevationPersistence, elevationLacunarity, elevationOffset);

        float[] mask = new float[mapWidth];

        //create local variables
        float maxNoiseHeight = float.MinValue;
        float minNoiseHeight = float.MaxValue;

        float halfX = mapWidth / 2f;

        for (int x = 0; x < mapWidth; x++)
        {
            // Distance to the nearer side edge. For width 100, x = 0 gives 0 and x = 50 gives 1
            // after the division below. x = 99 gives 0.02.
            float space = (halfX - Mathf.Abs(halfX - x));
            mask[x] = space / halfX;
        }

        for (int y = 0; y < mapHeight; y++)
        {
            for (int x = 0; x < mapWidth; x++)
            {
                float waveValue = mask[x];
                // A power above 1 pulls values below 1 further down, which deepens the low edges
                // relative to the middle.
                float noiseValue = Mathf.Pow(Mathf.Lerp(noiseMap[x, y], waveValue, .45f), 1.2f);

                if (noiseValue > maxNoiseHeight)
                {
                    maxNoiseHeight = noiseValue;
                }
                if (noiseValue < minNoiseHeight)
                {
                    minNoiseHeight = noiseValue;
                }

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
    /// The same band scheme applied to rows: high along the middle rows, low near the top and
    /// bottom rows.
    /// </summary>
    public static float[,] GenerateNSOceanNoiseMap(int mapWidth, int mapHeight, int seed, float elevationNoiseScale, int elevationOctaves, float elevationPersistence, float elevationLacunarity, Vector2 elevationOffset)
    {
        float[,] noiseMap = generateRandomNoiseMap(mapWidth, mapHeight, seed, elevationNoiseScale, elevationOctaves, elevationPersistence, elevationLacunarity, elevationOffset);

        float[] mask = new float[mapHeight];

        //create local variables
        float maxNoiseHeight = float.MinValue;
        float minNoiseHeight = float.MaxValue;

        float halfY = mapHeight / 2f;

        for (int y = 0; y < mapHeight; y++)
        {
            float space = (halfY - Mathf.Abs(halfY - y));
            // For height 100, y = 50 gives 1 and y = 0 gives 0.
            mask[y] = space / halfY;
        }

        for (int y = 0; y < mapHeight; y++)
        {
            for (int x = 0; x < mapWidth; x++)
            {
                float waveValue = mask[y];
                float noiseValue = Mathf.Pow(Mathf.Lerp(noiseMap[x, y], waveValue, .45f), 1.2f);

                if (noiseValue > maxNoiseHeight)
                {
                    maxNoiseHeight = noiseValue;
                }
                if (noiseValue < minNoiseHeight)
                {
                    minNoiseHeight = noiseValue;
                }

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
    /// Replaces each value with shape(x, y, value), then rescales so the lowest value becomes 0 and
    /// the highest 1. The temperature, rainfall and magic presets shape the octave noise with it.
    /// </summary>
    internal static float[,] ShapeAndRescale(float[,] noiseMap, Func<int, int, float, float> shape)
    {
        // The size is read from the array itself. The map is changed in place, and that same array
        // is returned.
        int mapWidth = noiseMap.GetLength(0);
        int mapHeight = noiseMap.GetLength(1);

        float maxNoiseHeight = float.MinValue;
        float minNoiseHeight = float.MaxValue;

        for (int y = 0; y < mapHeight; y++)
        {
            for (int x = 0; x < mapWidth; x++)
            {
                // shape receives the cell's coordinates and its current value. Whatever it
                // returns, even outside 0..1, is kept, because the next pass maps the extremes
                // back to 0 and 1.
                float noiseValue = shape(x, y, noiseMap[x, y]);

                maxNoiseHeight = Math.Max(maxNoiseHeight, noiseValue);
                minNoiseHeight = Math.Min(minNoiseHeight, noiseValue);

                noiseMap[x, y] = noiseValue;
            }
        }

        // Same rescale as the built-in presets; if the shape makes every cell equal, the whole map
        // becomes 0.
        for (int y = 0; y < mapHeight; y++)
        {
            for (int x = 0; x < mapWidth; x++)
            {
                noiseMap[x, y] = Mathf.InverseLerp(minNoiseHeight, maxNoiseHeight, noiseMap[x, y]);
            }
        }

        return noiseMap;
    }

}
