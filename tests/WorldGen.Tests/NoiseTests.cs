/*
 * Checks the noise maps a world is built from: elevation, the temperature presets, the rainfall
 * presets and the magic presets, each on a 64 by 64 grid at zero offset. Each generator is first
 * checked for values between 0 and 1 and for returning the same map when called again. Each preset
 * is then checked by comparing mean values over bands of the grid, using margins of 0.05 or 0.2.
 */
using System;
using UnityEngine;
using Xunit;

public class NoiseTests
{
    const int Size = 64;
    static readonly Vector2 Offset = new Vector2(0, 0);

    static float[,] Elevation() => ElevationNoise.generateRandomNoiseMap(Size, Size, 7, 12, 4, .5f, 2, Offset);

    /// <summary>
    /// Averages the cells the predicate accepts, with x as the first index. If no cell matches, 0f
    /// / 0 gives NaN, and every comparison with NaN is false, so any assertion built on it fails.
    /// </summary>
    static float Mean(float[,] map, Func<int, int, bool> where)
    {
        float sum = 0;
        int count = 0;
        for (int x = 0; x < map.GetLength(0); x++)
            for (int y = 0; y < map.GetLength(1); y++)
                if (where(x, y))
                {
                    sum += map[x, y];
                    count++;
                }
        return sum / count;
    }

    /// <summary>
    /// With Size 64 each band is 16 cells deep. South is rows 0 to 15 and North is rows 48 to 63,
    /// and West and East take the same ranges of columns.
    /// </summary>
    static float South(float[,] map) => Mean(map, (x, y) => y < Size / 4);
    static float North(float[,] map) => Mean(map, (x, y) => y >= Size * 3 / 4);
    static float West(float[,] map) => Mean(map, (x, y) => x < Size / 4);
    static float East(float[,] map) => Mean(map, (x, y) => x >= Size * 3 / 4);
    /// <summary>
    /// A distance under 8 from 32 keeps columns and rows 25 to 39, which is a 15 by 15 square of
    /// 225 cells.
    /// </summary>
    static float Middle(float[,] map) => Mean(map, (x, y) => Math.Abs(x - Size / 2) < Size / 8 && Math.Abs(y - Size / 2) < Size / 8);

    static void AssertInRangeAndRepeatable(float[,] map, Func<float[,]> again)
    {
        foreach (float value in map)
            Assert.InRange(value, 0f, 1f);
        // A second call must give an equal map item by item, so a generator cannot carry random
        // state from one call to the next.
        Assert.Equal(map, again());
    }

    [Fact]
    public void TemperatureFollowsThePolesAndIsColderOnHighGround()
    {
        float[,] elevation = Elevation();
        Func<float[,]> north = () => TemperatureNoise.GenerateNorthPole(Size, Size, 3, 12, 4, .5f, 2, Offset, elevation);
        float[,] northPole = north();
        AssertInRangeAndRepeatable(northPole, north);
        Assert.True(North(northPole) < South(northPole) - .2f);

        float[,] southPole = TemperatureNoise.GenerateSouthPole(Size, Size, 3, 12, 4, .5f, 2, Offset, elevation);
        Assert.True(South(southPole) < North(southPole) - .2f);

        float[,] bothPoles = TemperatureNoise.GenerateBothPoles(Size, Size, 3, 12, 4, .5f, 2, Offset, elevation);
        float equator = Mean(bothPoles, (x, y) => Math.Abs(y - Size / 2) < Size / 8);
        Assert.True(North(bothPoles) < equator - .2f && South(bothPoles) < equator - .2f);

        foreach (float[,] map in new[] { TemperatureNoise.GenerateTempByElevation(Size, Size, 3, 12, 4, .5f, 2, Offset, elevation),
                                        TemperatureNoise.GenerateRandomTemp(Size, Size, 3, 12, 4, .5f, 2, Offset, elevation) })
        {
            // Cells above 0.7 elevation must be colder on average than cells below 0.4. This must
            // hold for both the elevation-driven preset and the random preset.
            Assert.True(Mean(map, (x, y) => elevation[x, y] > .7f) < Mean(map, (x, y) => elevation[x, y] < .4f));
        }
    }

    [Fact]
    public void RainfallHasARainShadowAndDryAndWetPresets()
    {
        float[,] elevation = Elevation();
        float[,] temperature = TemperatureNoise.GenerateRandomTemp(Size, Size, 3, 12, 4, .5f, 2, Offset, elevation);
        // The same elevation noise is sampled at offset (3, 0) along x and passed as the last map
        // to every precipitation preset.
        float[,] shifted = ElevationNoise.generateRandomNoiseMap(Size, Size, 7, 12, 4, .5f, 2, new Vector2(3, 0));
        Func<float[,]> normal = () => PrecipitationNoise.GenerateNormalPrecipitationMap(Size, Size, 5, 12, 4, .5f, 2, Offset, elevation, temperature, shifted);
        float[,] normalMap = normal();
        AssertInRangeAndRepeatable(normalMap, normal);

        // Cells where the shifted map stands more than 0.1 above the local ground must average
        // over 0.05 less rain than cells where it is no higher.
        float shadowed = Mean(normalMap, (x, y) => shifted[x, y] - elevation[x, y] > .1f);
        float open = Mean(normalMap, (x, y) => shifted[x, y] <= elevation[x, y]);
        Assert.True(shadowed < open - .05f);

        float[,] dry = PrecipitationNoise.GenerateDryPrecipitationMap(Size, Size, 5, 12, 4, .5f, 2, Offset, elevation, temperature, shifted);
        float[,] wet = PrecipitationNoise.GenerateWetPrecipitationMap(Size, Size, 5, 12, 4, .5f, 2, Offset, elevation, temperature, shifted);
        Func<int, int, bool> all = (x, y) => true;
        Assert.True(Mean(dry, all) < Mean(normalMap, all) - .05f);
        Assert.True(Mean(wet, all) > Mean(normalMap, all) + .05f);
    }

    [Fact]
    public void MagicIsBlessedAndTaintedWhereThePresetsSay()
    {
        Func<float[,]> ns = () => MagicNoise.GenerateNSGoodVEvilMagicMap(Size, Size, 9, 12, 4, .5f, 2, Offset);
        float[,] nsMap = ns();
        AssertInRangeAndRepeatable(nsMap, ns);
        Assert.True(North(nsMap) > South(nsMap) + .2f);

        float[,] sn = MagicNoise.GenerateSNGoodVEvilMagicMap(Size, Size, 9, 12, 4, .5f, 2, Offset);
        Assert.True(South(sn) > North(sn) + .2f);
        float[,] ew = MagicNoise.GenerateEWGoodVEvilMagicMap(Size, Size, 9, 12, 4, .5f, 2, Offset);
        Assert.True(East(ew) > West(ew) + .2f);
        float[,] we = MagicNoise.GenerateWEGoodVEvilMagicMap(Size, Size, 9, 12, 4, .5f, 2, Offset);
        Assert.True(West(we) > East(we) + .2f);

        float[,] surrounded = MagicNoise.GenerateSurroundedMagicMap(Size, Size, 9, 12, 4, .5f, 2, Offset);
        // The edge set is only column 0 and row 0, which is 127 cells, and it is compared against
        // the central square.
        Assert.True(Middle(surrounded) > Mean(surrounded, (x, y) => x == 0 || y == 0) + .2f);
        float[,] heart = MagicNoise.GenerateHeartOfDarknessMagicMap(Size, Size, 9, 12, 4, .5f, 2, Offset);
        Assert.True(Middle(heart) < Mean(heart, (x, y) => x == 0 || y == 0) - .2f);
    }
}
