// Stand-in for Vectrosity (line renderer): VectorLine keeps its points, builds Catmull-Rom splines and writes them to its object's mesh when drawn. Global namespace, as src/FishLineRender.cs names it without a using.
using UnityEngine;

public enum LineType
{
    Continuous,
    Discrete
}

public class VectorLine
{
    public static Camera camera3D;

    public string name;
    public Vector3[] points3;
    public Color color;
    public Material material;
    public float lineWidth;
    public LineType lineType;
    public GameObject vectorObject;

    public VectorLine(string lineName, Vector3[] linePoints, Color color, Material lineMaterial, float width, LineType lineType)
    {
        name = lineName;
        points3 = linePoints;
        this.color = color;
        material = lineMaterial;
        lineWidth = width;
        this.lineType = lineType;
        vectorObject = new GameObject(lineName);
    }

    public static void SetCamera3D(Camera camera)
    {
        camera3D = camera;
    }

    // Fills points3[0..segments] with a Catmull-Rom spline passing through every control point.
    public void MakeSpline(Vector3[] splinePoints, int segments)
    {
        int last = splinePoints.Length - 1;
        for (int i = 0; i <= segments && i < points3.Length; i++)
        {
            float pos = last * (float)i / segments;
            int index = Mathf.Min((int)pos, last - 1);
            float t = pos - index;
            Vector3 p0 = splinePoints[Mathf.Max(index - 1, 0)];
            Vector3 p1 = splinePoints[index];
            Vector3 p2 = splinePoints[index + 1];
            Vector3 p3 = splinePoints[Mathf.Min(index + 2, last)];
            float t2 = t * t;
            float t3 = t2 * t;
            points3[i] = 0.5f * ((2f * p1) + (p2 - p0) * t + (2f * p0 - 5f * p1 + 4f * p2 - p3) * t2 + (3f * p1 - p0 - 3f * p2 + p3) * t3);
        }
    }

    // Draws in world space: the line's points become the vertices of its object's mesh.
    public void Draw3D()
    {
        MeshFilter filter = vectorObject.GetComponent<MeshFilter>();
        if (filter == null)
        {
            filter = vectorObject.AddComponent<MeshFilter>();
        }
        filter.mesh.vertices = points3;
    }
}
