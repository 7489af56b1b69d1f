// What the prototype scenes (runner, pieces, button, board, hatguy, debuglog, misc; one file each)
// share: making objects, the orthographic main camera they look through, and printing values.
using System.Globalization;
using HutongGames.PlayMaker;
using UnityEngine;

public static class Proto
{
    /// <summary>An object at a world position, under a parent if one is given.</summary>
    public static GameObject Obj(string name, Vector3 position, Transform parent = null)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
            go.transform.parent = parent;
        go.transform.position = position;
        return go;
    }

    /// <summary>
    /// The main camera at (0, 0, -10) looking down +z, orthographic with half-height 5: on the
    /// 1280x720 screen a world point (x, y) is at pixel (640 + 72x, 360 + 72y).
    /// </summary>
    public static Camera MainCamera()
    {
        GameObject go = Obj("Main Camera", new Vector3(0, 0, -10));
        go.tag = "MainCamera";
        Camera camera = go.AddComponent<Camera>();
        camera.orthographic = true;
        camera.orthographicSize = 5;
        return camera;
    }

    /// <summary>A visible box: a renderer and a box collider of the object's scale.</summary>
    public static GameObject Box(string name, Vector3 position, Vector3 scale, int layer = 0)
    {
        GameObject go = Obj(name, position);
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
