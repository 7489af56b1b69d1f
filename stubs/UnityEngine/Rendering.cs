// Plain stand-in for Unity's engine (UnityEngine): rendering components and GPU state. Nothing is
// drawn; renderers, materials, particle systems, GL lines and GUI elements keep what the game sets on
// them and reads back (and the host dumps).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Shader : Object
    {
        private static readonly Dictionary<string, Shader> s_shaders = new Dictionary<string, Shader>();

        private Shader(string name)
        {
            this.name = name;
        }

        /// <summary>The shader of that name (the same object for the same name).</summary>
        public static Shader Find(string name)
        {
            Shader shader;
            if (!s_shaders.TryGetValue(name, out shader))
            {
                shader = new Shader(name);
                s_shaders[name] = shader;
            }
            return shader;
        }
    }

    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
    }

    /// <summary>Keeps its shader, colours, floats and texture offsets (not scales); _Color starts white, other unset colours read as clear, floats as 0.</summary>
    public class Material : Object
    {
        public Shader shader;

        private readonly Dictionary<string, Color> m_colors;
        private readonly Dictionary<string, float> m_floats;
        private readonly Dictionary<string, Vector2> m_offsets;

        /// <summary>The renderer that made this material as its own instance (Renderer.material).</summary>
        internal Renderer owner;

        public Material(Shader shader)
        {
            this.shader = shader;
            name = shader != null ? shader.name : "";
            m_colors = new Dictionary<string, Color>();
            m_colors["_Color"] = Color.white;
            m_floats = new Dictionary<string, float>();
            m_offsets = new Dictionary<string, Vector2>();
        }

        public Material(Material source)
        {
            shader = source.shader;
            name = source.name;
            m_colors = new Dictionary<string, Color>(source.m_colors);
            m_floats = new Dictionary<string, float>(source.m_floats);
            m_offsets = new Dictionary<string, Vector2>(source.m_offsets);
        }

        public void SetColor(string propertyName, Color color)
        {
            m_colors[propertyName] = color;
        }

        public Color GetColor(string propertyName)
        {
            Color color;
            return m_colors.TryGetValue(propertyName, out color) ? color : Color.clear;
        }

        /// <summary>Vectors and colours share their properties (x, y, z, w = r, g, b, a).</summary>
        public void SetVector(string propertyName, Vector4 vector)
        {
            m_colors[propertyName] = new Color(vector.x, vector.y, vector.z, vector.w);
        }

        public void SetFloat(string propertyName, float value)
        {
            m_floats[propertyName] = value;
        }

        public float GetFloat(string propertyName)
        {
            float value;
            return m_floats.TryGetValue(propertyName, out value) ? value : 0f;
        }

        public void SetTextureOffset(string propertyName, Vector2 offset)
        {
            m_offsets[propertyName] = offset;
        }

        public Vector2 GetTextureOffset(string propertyName)
        {
            Vector2 offset;
            return m_offsets.TryGetValue(propertyName, out offset) ? offset : Vector2.zero;
        }

        // Nothing is drawn and nothing reads the scale back.
        public void SetTextureScale(string propertyName, Vector2 scale)
        {
        }
    }

    /// <summary>
    /// Holds materials like Unity: sharedMaterial(s) are the assigned ones; material(s) first make
    /// this renderer its own copies. Starts with one "Diffuse" material. Bounds are those of a unit
    /// cube under the transform.
    /// </summary>
    public class Renderer : Component
    {
        public bool enabled = true;

        private Material[] m_materials = { new Material(Shader.Find("Diffuse")) };

        public Material sharedMaterial
        {
            get { return m_materials.Length > 0 ? m_materials[0] : null; }
            set { SetFirst(value); }
        }

        public Material material
        {
            get
            {
                Material own = Own(sharedMaterial);
                if (own != sharedMaterial)
                {
                    SetFirst(own);
                }
                return own;
            }
            set { SetFirst(value); }
        }

        public Material[] materials
        {
            get
            {
                for (int i = 0; i < m_materials.Length; i++)
                {
                    m_materials[i] = Own(m_materials[i]);
                }
                return (Material[])m_materials.Clone();
            }
        }

        // This renderer's own copy of the material (the material itself when it is already its own).
        private Material Own(Material m)
        {
            if (m == null || m.owner == this)
            {
                return m;
            }
            Material copy = new Material(m);
            copy.name = m.name + " (Instance)";
            copy.owner = this;
            return copy;
        }

        public Bounds bounds
        {
            get
            {
                Transform t = transform;
                Vector3 s = t.lossyScale;
                Quaternion r = t.rotation;
                Vector3 x = r * new Vector3(s.x, 0f, 0f), y = r * new Vector3(0f, s.y, 0f), z = r * new Vector3(0f, 0f, s.z);
                Vector3 size = new Vector3(
                    Math.Abs(x.x) + Math.Abs(y.x) + Math.Abs(z.x),
                    Math.Abs(x.y) + Math.Abs(y.y) + Math.Abs(z.y),
                    Math.Abs(x.z) + Math.Abs(y.z) + Math.Abs(z.z));
                return new Bounds(t.position, size);
            }
        }

        private void SetFirst(Material value)
        {
            Material[] list = m_materials.Length > 0 ? (Material[])m_materials.Clone() : new Material[1];
            list[0] = value;
            m_materials = list;
        }
    }

    // Nothing is drawn, so the line's points, widths and colours are not kept.
    public class LineRenderer : Renderer
    {
        public void SetVertexCount(int count)
        {
        }

        public void SetPosition(int index, Vector3 position)
        {
        }

        public void SetWidth(float start, float end)
        {
        }

        public void SetColors(Color start, Color end)
        {
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
    }

    /// <summary>Playing and emission state only; Play and Stop also act on the child systems, as in Unity.</summary>
    public class ParticleSystem : Component
    {
        public bool enableEmission = true;
        public Color startColor = Color.white;

        private bool m_playing;

        public bool isPlaying
        {
            get { return m_playing; }
        }

        public void Play()
        {
            foreach (ParticleSystem system in GetComponentsInChildren<ParticleSystem>(true))
            {
                system.m_playing = true;
            }
        }

        public void Stop()
        {
            foreach (ParticleSystem system in GetComponentsInChildren<ParticleSystem>(true))
            {
                system.m_playing = false;
            }
        }
    }

    /// <summary>Immediate-mode lines: what was drawn in the latest frame is kept in GL.lines.</summary>
    public static class GL
    {
        public const int LINES = 1;

        public struct Line
        {
            public Vector3 start;
            public Vector3 end;
            public Color color;
        }

        private static readonly List<Line> s_lines = new List<Line>();
        private static int s_frame = -1;
        private static int s_mode = -1;
        private static Color s_color = UnityEngine.Color.white;
        private static bool s_hasStart;
        private static Line s_current;

        /// <summary>The line segments drawn during the current frame (Time.frameCount).</summary>
        public static Line[] lines
        {
            get { return s_frame == Time.frameCount ? s_lines.ToArray() : new Line[0]; }
        }

        public static void Begin(int mode)
        {
            if (s_frame != Time.frameCount)
            {
                s_lines.Clear();
                s_frame = Time.frameCount;
            }
            s_mode = mode;
            s_hasStart = false;
        }

        public static void Color(Color c)
        {
            s_color = c;
        }

        public static void Vertex3(float x, float y, float z)
        {
            if (s_mode != LINES)
            {
                return;
            }
            Vector3 v = new Vector3(x, y, z);
            if (!s_hasStart)
            {
                s_current.start = v;
                s_current.color = s_color;
                s_hasStart = true;
            }
            else
            {
                s_current.end = v;
                s_lines.Add(s_current);
                s_hasStart = false;
            }
        }

        public static void End()
        {
            s_mode = -1;
            s_hasStart = false;
        }
    }

    public class GUITexture : Behaviour
    {
        public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
    }

    public class GUIText : Behaviour
    {
        public string text = "";
    }

    public class TextMesh : Component
    {
    }

    public class Projector : Behaviour
    {
        public float nearClipPlane = 0.1f;
    }

    /// <summary>A machine without compute shaders and with shader model 3.0.</summary>
    public static class SystemInfo
    {
        public static int graphicsShaderLevel
        {
            get { return 30; }
        }

        public static bool supportsComputeShaders
        {
            get { return false; }
        }
    }
}
