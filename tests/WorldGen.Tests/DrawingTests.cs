/*
 * Checks three drawing helpers against hand-worked coordinates: a regular polygon and two Bézier
 * curves written into a LineRenderer, and a grid of equal textures pasted into one world texture.
 * Each test builds its own inputs, so the cases share no state.
 */
using UnityEngine;
using Xunit;

public class DrawingTests
{
    [Fact]
    public void PolygonByCenterPointPutsTheVerticesAroundTheCentre()
    {
        LineRenderer line = new GameObject().AddComponent<LineRenderer>();

        new DrawLines().DrawPolygonByCenterPoint(line, 4, 1f, new Vector3(2, 3, 0), 0.1f, 0.1f);

        Assert.Equal(4, line.positionCount);
        // Four vertices on radius 1 around (2, 3) start straight above the centre and go
        // counter-clockwise: top, left, bottom, right.
        float[,] expected = { { 2, 4 }, { 1, 3 }, { 2, 2 }, { 3, 3 } };
        for (int i = 0; i < 4; i++)
        {
            Assert.Equal(expected[i, 0], line.GetPosition(i).x, 4);
            Assert.Equal(expected[i, 1], line.GetPosition(i).y, 4);
        }
    }

    [Fact]
    public void BezierCurvesStartAtTheFirstPointAndBendTowardTheOthers()
    {
        LineRenderer line = new GameObject().AddComponent<LineRenderer>();
        DrawLines lines = new DrawLines();

        lines.DrawQuadraticBezierCurve(line, new Vector3(0, 0, 0), new Vector3(1, 2, 0), new Vector3(2, 0, 0));
        Assert.Equal(200, line.positionCount);
        Assert.Equal(new Vector3(0, 0, 0), line.GetPosition(0));
        // At t = 0.5 the quadratic curve is a quarter, a half and a quarter of the three points.
        Assert.Equal(1f, line.GetPosition(100).y, 3);

        // The cubic redraws into the same renderer. At t = 0.5 its weights are 1/8, 3/8, 3/8 and
        // 1/8, so x is 0.625 + 1.875 + 2.25 + 0.75 = 5.5.
        lines.DrawCubicBezierCurve(line, new Vector3(5, 5, 0), new Vector3(5, 6, 0), new Vector3(6, 6, 0), new Vector3(6, 5, 0));
        Assert.Equal(new Vector3(5, 5, 0), line.GetPosition(0));
        Assert.Equal(5.5f, line.GetPosition(100).x, 3);
    }

    [Fact]
    public void BuildWorldMapPastesEachTextureAtItsPlace()
    {
        // The array is indexed [column, row], so the two parts on the first index give a 512 by
        // 256 map with the second part on the right.
        Texture2D[,] parts = { { new Texture2D(256, 256) }, { new Texture2D(256, 256) } };
        Color[] pixels = new Color[256 * 256];
        pixels[5 * 256 + 3] = Color.cyan;
        parts[1, 0].SetPixels(pixels);

        Texture2D map = TextureGenerator.BuildWorldMap(parts);

        Assert.Equal(512, map.width);
        Assert.Equal(256, map.height);
        // Texel (3, 5) of the right-hand part lands at row 5, column 256 + 3 of the map, which is
        // read row by row.
        Assert.Equal(Color.cyan, map.GetPixels()[5 * 512 + 256 + 3]);
        Assert.Equal(new Color(), map.GetPixels()[5 * 512 + 3]);
    }
}
