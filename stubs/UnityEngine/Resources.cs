// Plain stand-in for Unity's engine (UnityEngine): Resources.Load from the Resources folder beside
// the program (.txt files as TextAsset, .wav files as AudioClip), and TextAsset.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        internal TextAsset(string name, string text)
        {
            this.name = name;
            this.text = text;
        }

        public string text { get; private set; }

        public override string ToString()
        {
            return text;
        }
    }

    public static class Resources
    {
        /// <summary>The folder Load reads from (host-settable).</summary>
        public static string root = Path.Combine(AppContext.BaseDirectory, "Resources");

        private static readonly Dictionary<string, Object> s_loaded = new Dictionary<string, Object>();

        /// <summary>
        /// Loads root/PATH.txt as a TextAsset or root/PATH.wav as an AudioClip; a missing file gives
        /// null. The same asset is returned again until it is unloaded.
        /// </summary>
        public static Object Load(string path)
        {
            string file = Find(path);
            if (file == null)
            {
                return null;
            }
            Object asset;
            if (s_loaded.TryGetValue(file, out asset) && asset != null)
            {
                return asset;
            }
            string name = Path.GetFileNameWithoutExtension(file);
            if (file.EndsWith(".wav"))
            {
                asset = AudioClip.FromWav(name, File.ReadAllBytes(file));
            }
            else
            {
                asset = new TextAsset(name, File.ReadAllText(file));
            }
            if (asset != null)
            {
                s_loaded[file] = asset;
            }
            return asset;
        }

        /// <summary>Forgets a loaded asset; the next Load reads the file again.</summary>
        public static void UnloadAsset(Object assetToUnload)
        {
            string key = null;
            foreach (KeyValuePair<string, Object> entry in s_loaded)
            {
                if (ReferenceEquals(entry.Value, assetToUnload))
                {
                    key = entry.Key;
                }
            }
            if (key != null)
            {
                s_loaded.Remove(key);
            }
        }

        private static string Find(string path)
        {
            foreach (string ext in new[] { ".txt", ".wav" })
            {
                string file = Path.Combine(root, path + ext);
                if (File.Exists(file))
                {
                    return file;
                }
            }
            return null;
        }
    }
}
