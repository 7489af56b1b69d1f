// What the scenes share: making objects, printing values, and the orthographic main camera that the pieces,
// button, board and misc scenes look through.
using System.Globalization;
using HutongGames.PlayMaker;
using UnityEngine;

public static class Proto
{
    /// <summary>A new object under parent (if one is given) at local (x, y, z), unrotated, unscaled.</summary>
    public static GameObject Make(string name, Transform parent, float x, float y, float z = 0)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        go.transform.localPosition = new Vector3(x, y, z);
        go.transform.localRotation = Quaternion.identity;
        go.transform.localScale = Vector3.one;
        return go;
    }

    /// <summary>
    /// The main camera at (0, 0, -10) looking down +z, orthographic with half-height 5: on the
    /// 1280x720 screen a world point (x, y) is at pixel (640 + 72x, 360 + 72y).
    /// </summary>
    public static Camera MainCamera()
    {
        GameObject go = Make("Main Camera", null, 0, 0, -10);
        go.tag = "MainCamera";
        Camera camera = go.AddComponent<Camera>();
        camera.orthographic = true;
        camera.orthographicSize = 5;
        return camera;
    }

    /// <summary>A visible box: a renderer and a box collider of the object's scale.</summary>
    public static GameObject Box(string name, Vector3 position, Vector3 scale, int layer = 0)
    {
        GameObject go = Make(name, null, position.x, position.y, position.z);
        go.transform.localScale = scale;
        go.layer = layer;
        go.AddComponent<Renderer>();
        go.AddComponent<BoxCollider>();
        return go;
    }

    public static Material Material(string name)
    {
        Material m = new Material(Shader.Find("Diffuse"));
        m.name = name;
        return m;
    }

    public static FsmInt[] Layers(params int[] layers)
    {
        FsmInt[] result = new FsmInt[layers.Length];
        for (int i = 0; i < layers.Length; i++)
            result[i] = layers[i];
        return result;
    }

    public static string F(float v)
    {
        return v.ToString("0.00", CultureInfo.InvariantCulture);
    }

    public static string C(Color c)
    {
        return "(" + F(c.r) + ", " + F(c.g) + ", " + F(c.b) + ")";
    }

    public static string V(Vector3 v)
    {
        return "(" + F(v.x) + ", " + F(v.y) + ", " + F(v.z) + ")";
    }

    /// <summary>The screen pixel of a world point for Proto.MainCamera, as "(x,y)".</summary>
    public static string Pixel(Vector3 world)
    {
        return "(" + (int)System.Math.Round(640 + 72 * world.x) + "," + (int)System.Math.Round(360 + 72 * world.y) + ")";
    }

    public static string Name(Object o)
    {
        return o == null ? "none" : o.name;
    }
}
