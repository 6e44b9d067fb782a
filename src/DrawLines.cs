/*
 * Fills a Unity LineRenderer with points for straight lines, closed polygons, sine waves and
 * Bezier curves. Each method overwrites the positionCount and positions of the renderer it is
 * given, so the last call decides the shape. The wave and curve methods always write 200 points.
 * The travelling wave reads Time.time, so it has to be called again each frame for the wave to
 * move.
 */
using UnityEngine;

public class DrawLines 
{
    public void DrawStraightLine(LineRenderer lineRenderer, Vector3[] vertexPositions)
    {
        lineRenderer.positionCount = 2;
        lineRenderer.SetPositions(vertexPositions);
    }

    public void DrawPolygonByVertices(LineRenderer lineRenderer, Vector3[] vertexPositions, float startWidth, float endWidth)
    {
        lineRenderer.startWidth = startWidth;
        lineRenderer.endWidth = endWidth;
        // loop joins the last vertex back to the first, so the array lists each corner once
        // without repeating the start.
        lineRenderer.loop = true;
        lineRenderer.positionCount = vertexPositions.Length;
        lineRenderer.SetPositions(vertexPositions);
    }

    public void DrawPolygonByCenterPoint(LineRenderer lineRenderer, int vertexNumber, float radius, Vector3 centerPos, float startWidth, float endWidth)
    {
        lineRenderer.startWidth = startWidth;
        lineRenderer.endWidth = endWidth;
        lineRenderer.loop = true;
        // Angle between neighbouring vertices in radians: with vertexNumber 6 it is 2π/6 ≈ 1.047.
        float deg = 2*Mathf.PI / vertexNumber;
        lineRenderer.positionCount = vertexNumber;
        for (int i = 0; i < vertexNumber; i++)
        {
            // Unity's Matrix4x4 constructor takes columns, so this rotates by deg*i
            // counterclockwise about the z axis.
            Matrix4x4 matrix = new Matrix4x4(new Vector4(Mathf.Cos(deg*i),Mathf.Sin(deg*i),0,0),
                                             new Vector4(-1.0f*Mathf.Sin(deg*i),Mathf.Cos(deg*i),0,0),
                                             new Vector4(0, 0, 1, 0),
                                             new Vector4(0, 0, 0, 1));
            Vector3 vertex = new Vector3(0, radius, 0);

            // Rotating (0, radius, 0) gives (-radius·sin, radius·cos, 0), so vertex 0 sits
            // straight above centerPos, and with 4 vertices vertex 1 is at centerPos + (-radius,
            // 0, 0).
            lineRenderer.SetPosition(i, centerPos + matrix.MultiplyPoint(vertex));
        }
    }

    public void DrawSineWave(LineRenderer lineRenderer, Vector3 startPoint, float amplitude, float wavelength)
    {
        float x = 0f, y = 0f;
        float offset = (2*Mathf.PI) / wavelength;
        lineRenderer.positionCount = 200;
        for (int i = 0; i < lineRenderer.positionCount; i++)
        {
            // x grows by i*0.001 at each step, so the spacing widens along the wave: after step i,
            // x = 0.0005·i·(i+1), which reaches 19.9 at the last point.
            x += i*0.001f;
            y = amplitude * Mathf.Sin(offset*x);
            lineRenderer.SetPosition(i, new Vector3(x, y, 0) + startPoint);
        }
    }

    public void DrawTravellingSineWave(LineRenderer lineRenderer, Vector3 startPoint, float amplitude, float wavelength, float waveSpeed)
    {
        float x = 0f, y = 0f;
        float offset = (2 * Mathf.PI) / wavelength;
        float travellingOffset = offset * waveSpeed;
        lineRenderer.positionCount = 200;
        for (int i = 0; i < lineRenderer.positionCount; i++)
        {
            x += i * 0.001f;
            // travellingOffset*Time.time shifts the phase as time passes, moving the wave toward
            // negative x at waveSpeed units per second.
            y = amplitude * Mathf.Sin(offset * x + travellingOffset * Time.time);
            lineRenderer.SetPosition(i, new Vector3(x, y, 0) + startPoint);
        }
    }

    public void DrawQuadraticBezierCurve(LineRenderer lineRenderer, Vector3 point0, Vector3 point1, Vector3 point2)
    {
        lineRenderer.positionCount = 200;
        float t = 0f;
        Vector3 B = new Vector3(0,0,0);
        for(int i = 0; i < lineRenderer.positionCount; i++)
        {
            B = (1 - t) * (1 - t) * point0 + 2 * (1 - t) * t * point1 + t * t * point2;
            lineRenderer.SetPosition(i, B);
            // t steps by 1/200, so the points run from t = 0 to t = 0.995, and the last one lies
            // just short of point2.
            t += (1 / (float)lineRenderer.positionCount);
        }
    }

    public void DrawCubicBezierCurve(LineRenderer lineRenderer, Vector3 point0, Vector3 point1, Vector3 point2, Vector3 point3)
    {
        lineRenderer.positionCount = 200;
        float t = 0f;
        Vector3 B = new Vector3(0, 0, 0);
        for (int i = 0; i < lineRenderer.positionCount; i++)
        {
            // At t = 0.5 the weights are 0.125, 0.375, 0.375 and 0.125, and they always sum to 1.
            B = (1 - t) * (1 - t) * (1 - t) * point0 + 3 * (1 - t) * (1 - t) * t * point1 + 3 * (1 - t) * t * t * point2 + t * t * t * point3;
            lineRenderer.SetPosition(i, B);
            t += (1 / (float)lineRenderer.positionCount);
        }
    }
}
