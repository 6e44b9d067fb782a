/*
 * Checks that a generated world, built with seed 1 and 64 river sources, passes its rivers, lakes,
 * waterfalls and straits on to the World and its tiles. River and lake names are expected to begin
 * with the number of their water source, which SourceNumber reads back.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static PlayerSteps;

/// <summary>Rivers, lakes, waterfalls and straits handed on to the finalized World.</summary>
public class WaterFeatureTests
{
    /// <summary>
    /// Parses the leading digits, so a name starting with 12 gives 12. A name with no leading digit
    /// makes int.Parse throw on the empty string.
    /// </summary>
    static int SourceNumber(string name) => int.Parse(new string(name.TakeWhile(char.IsDigit).ToArray()));

    [Fact]
    public void EachRiverAndLakeKeepsItsOwnTilesNameAndSource()
    {
        World world = GenerateSimpleWorld("Waters", 1, 64);

        Assert.True(world.Rivers.Count > 1);
        // Distinct uses the collections' default equality, so no two rivers may return the same
        // tile collection.
        Assert.Equal(world.Rivers.Count, world.Rivers.Select(r => r.RiverTiles).Distinct().Count());
        foreach (River river in world.Rivers)
            Assert.All(river.RiverTiles, t => Assert.Equal(river.Name, t.BelongsTo));
        // At least one river must tag all of its tiles with the source number that begins its
        // name, and that number must be above zero.
        Assert.Contains(world.Rivers, r => r.RiverTiles.All(t => t.WaterSourceID == SourceNumber(r.Name)) && SourceNumber(r.Name) > 0);

        Assert.True(world.Lakes.Count > 1);
        Assert.Equal(world.Lakes.Count, world.Lakes.Select(l => l.LakeTiles).Distinct().Count());
        foreach (Lake lake in world.Lakes)
        {
            // A lake's outlet tile also starts the river out of it and takes that river's name.
            Assert.Contains(lake.LakeTiles, t => t.BelongsTo == lake.Name);
        }
        Assert.Contains(world.Lakes, l => SourceNumber(l.Name) > 0);

        // The lake tiles are drawn again as lakes.
        WaterFeatureTile lakeTile = world.Lakes[0].LakeTiles[0];
        Transform tiles = SceneLoader.Find<WorldController>().transform;
        // Single requires exactly one tile object named after the lake tile's coordinates.
        GameObject tileObject = Enumerable.Range(0, tiles.childCount).Select(i => tiles.GetChild(i).gameObject)
            .Single(o => o.name == "WorldTile_" + lakeTile.CoordX + "_" + lakeTile.CoordY);
        Assert.Equal("Water/Lake", tileObject.GetComponent<SpriteRenderer>().sprite.name);
    }

    [Fact]
    public void WaterfallsAndStraitsReachTheTiles()
    {
        World world = GenerateSimpleWorld("Falls", 1, 64);
        WaterFeatureTile[,] waterfalls = SceneLoader.Find<WaterFeatureController>().WaterfallTiles;

        // The waterfall grid holds null wherever there is no waterfall.
        WaterFeatureTile[] falls = waterfalls.Cast<WaterFeatureTile>().Where(t => t != null).ToArray();
        Assert.NotEmpty(falls);
        Assert.All(falls, f => Assert.Contains(world.WorldMap[f.CoordX, f.CoordY].WaterFeatures, w => w.Type == WaterFeatureTile.WaterFeatureType.Waterfall));
        Assert.Contains(world.WorldMap.Cast<WorldTile>(), t => t.GeologicFeatures.Any(g => g.Type == GeologicFeatureTile.GeoFeatureType.Straight));
    }
}
