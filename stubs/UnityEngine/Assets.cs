// Stands in for the Unity engine: art assets as blank placeholders that keep their size and bytes (Texture, Texture2D, Sprite, AudioClip), ScriptableObject and Resources.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TextureFormat { RGB24 = 3 }

    public class Texture : Object
    {
        internal int w, h;
        public int width { get { return w; } }
        public int height { get { return h; } }
    }

    public class Texture2D : Texture
    {
        internal byte[] bytes;

        public Texture2D(int width, int height) { w = width; h = height; }
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { }

        // Keeps the bytes; a PNG's size is read from its header.
        public bool LoadImage(byte[] data)
        {
            bytes = data;
            if (data != null && data.Length >= 24 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
            {
                w = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
                h = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
            }
            // Any non-empty data counts as loaded, but Unity returns false for bytes that are not
            // a valid image.
            return data != null && data.Length > 0;
        }
        /// <summary>
        /// Returns the loaded bytes unchanged, or an empty array if none were loaded, while Unity
        /// encodes the texture's pixels.
        /// </summary>
        public byte[] EncodeToPNG() { return bytes ?? new byte[0]; }
        /// <summary>
        /// Reads no pixels, where Unity copies them from the screen into the texture.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY) { }
        public void Apply() { }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture, rect = rect, name = texture != null ? texture.name : "" }; }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) { return Create(texture, rect, pivot); }
    }

    public class AudioClip : Object { }

    public class ScriptableObject : Object { }

    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        // A GameObject path gives a blank prefab (a template outside the scene); art types give blank placeholders.
        public static Object Load(string path, Type systemTypeInstance)
        {
            Object o;
            string key = systemTypeInstance.Name + ":" + path;
            if (loaded.TryGetValue(key, out o) && o) return o;
            string name = path.Substring(path.LastIndexOf('/') + 1);
            if (systemTypeInstance == typeof(GameObject))
            {
                var go = new GameObject(name) { isPrefab = true };
                Runtime.roots.Remove(go);
                o = go;
            }
            else if (systemTypeInstance == typeof(Sprite)) o = new Sprite { name = name };
            else if (systemTypeInstance == typeof(Texture2D) || systemTypeInstance == typeof(Texture)) o = new Texture2D(2, 2) { name = name };
            else if (systemTypeInstance == typeof(AudioClip)) o = new AudioClip { name = name };
            else return null;
            loaded[key] = o;
            return o;
        }

        internal static void Clear() { loaded.Clear(); }
    }
}
