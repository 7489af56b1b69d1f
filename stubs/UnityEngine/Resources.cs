// Plain stand-in for Unity's engine (UnityEngine): Resources.Load from the Resources folder beside
// the program (text files as TextAsset, .wav files as AudioClip), and TextAsset.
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

        private static readonly string[] s_textExtensions = { ".txt", ".csv", ".json", ".xml" };
        private static readonly Dictionary<string, Object> s_loaded = new Dictionary<string, Object>();

        /// <summary>
        /// Loads root/PATH.ext (file name matched without regard to case): a text file gives a
        /// TextAsset, a .wav an AudioClip; a missing file gives null. The same asset is returned again
        /// until it is unloaded.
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
            if (Path.GetExtension(file).Equals(".wav", StringComparison.OrdinalIgnoreCase))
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
            if (string.IsNullOrEmpty(path))
            {
                return null;
            }
            string dir = Path.Combine(root, Path.GetDirectoryName(path) ?? "");
            string wanted = Path.GetFileName(path);
            if (!Directory.Exists(dir))
            {
                return null;
            }
            string found = null;
            string[] files = Directory.GetFiles(dir);
            Array.Sort(files, StringComparer.Ordinal);
            foreach (string file in files)
            {
                string ext = Path.GetExtension(file).ToLowerInvariant();
                bool known = ext == ".wav" || Array.IndexOf(s_textExtensions, ext) >= 0;
                string stem = Path.GetFileNameWithoutExtension(file);
                if (!known || !stem.Equals(wanted, StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }
                if (stem == wanted)
                {
                    return file;
                }
                found = found ?? file;
            }
            return found;
        }
    }
}
