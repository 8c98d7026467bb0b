// Stands in for the Unity engine: Debug, Application, PlayerPrefs, Screen, SystemInfo, Camera, Animator, AudioSource, colliders, Renderer, Handheld, AndroidJava*.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { if (EngineHost.Log) Console.WriteLine(message); }
    }

    public static class Application
    {
        public static string persistentDataPath { get { return EngineHost.PersistentDataPath; } }
        public static void OpenURL(string url) { if (EngineHost.Log) Console.WriteLine("OpenURL " + url); }
        public static void Quit() { EngineHost.QuitRequested = true; }
    }

    // Kept in <persistentDataPath>/PlayerPrefs.json, read on first use and written on every Set.
    public static class PlayerPrefs
    {
        sealed class Store
        {
            public Dictionary<string, string> Strings { get; set; } = new Dictionary<string, string>();
            public Dictionary<string, int> Ints { get; set; } = new Dictionary<string, int>();
        }

        static Store store;

        static string FilePath { get { return string.IsNullOrEmpty(EngineHost.PersistentDataPath) ? null : Path.Combine(EngineHost.PersistentDataPath, "PlayerPrefs.json"); } }

        static Store Data
        {
            get
            {
                if (store != null) return store;
                string file = FilePath;
                store = file != null && File.Exists(file) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(file)) : new Store();
                return store;
            }
        }

        static void Write()
        {
            string file = FilePath;
            if (file == null) return;
            Directory.CreateDirectory(EngineHost.PersistentDataPath);
            File.WriteAllText(file, JsonSerializer.Serialize(Data));
        }

        public static string GetString(string key) { string v; return Data.Strings.TryGetValue(key, out v) ? v : ""; }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { int v; return Data.Ints.TryGetValue(key, out v) ? v : defaultValue; }
        public static void SetString(string key, string value) { Data.Ints.Remove(key); Data.Strings[key] = value ?? ""; Write(); }
        public static void SetInt(string key, int value) { Data.Strings.Remove(key); Data.Ints[key] = value; Write(); }

        internal static void Clear() { store = null; }
    }

    public static class SleepTimeout { public const int NeverSleep = -1; }

    public static class Screen
    {
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
        public static int sleepTimeout { get; set; }
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier { get { return EngineHost.DeviceId; } }
        public static string deviceModel { get { return "Headless"; } }
    }

    public static class Handheld
    {
        public static void Vibrate() { }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 1f;

        // The first active camera tagged MainCamera; one is made on first use.
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Runtime.AllObjects(false))
                    if (go.tag == "MainCamera")
                        foreach (Component c in go.components) if (c is Camera cam && cam.enabledFlag) return cam;
                var made = new GameObject("Main Camera") { tag = "MainCamera" };
                return made.AddComponent<Camera>();
            }
        }

        // Fixed orthographic mapping: the 1280x720 screen is centred on the camera's position, and half the screen
        // height (360 px) spans orthographicSize world units; z passes through unchanged.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float k = orthographicSize / (Screen.height / 2f);
            Vector3 c = transform.position;
            return new Vector3(c.x + (position.x - Screen.width / 2f) * k, c.y + (position.y - Screen.height / 2f) * k, position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            float k = orthographicSize / (Screen.height / 2f);
            Vector3 c = transform.position;
            return new Vector3((position.x - c.x) / k + Screen.width / 2f, (position.y - c.y) / k + Screen.height / 2f, position.z);
        }
    }

    // Records the state it is asked for; nothing is animated.
    public class Animator : Behaviour
    {
        internal string state;
        internal readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void Play(string stateName) { state = stateName; }
        public void Rebind() { state = null; bools.Clear(); }
        public void SetBool(string name, bool value) { bools[name] = value; }
    }

    // Plays nothing.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public void Play() { }
        public void PlayOneShot(AudioClip clip) { }
        public void Stop() { }
    }

    public class Collider : Component { public bool enabled = true; }
    // A box (center and size in the object's own units, kept upright in the world) that meets others in OnTriggerEnter.
    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
    }

    // A circle (offset from the transform's position, radius) that meets others in OnTriggerEnter2D.
    public class Collider2D : Behaviour
    {
        public Vector2 offset;
        public float radius = 0.5f;
        public Collider2D() { Runtime.colliders2D++; }
    }

    public class Renderer : Component { public bool enabled = true; }

    // There is no Java side: calls do nothing and answer default (an object answer is an empty object).
    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args) { }
        public T Call<T>(string methodName, params object[] args) { return Answer<T>(); }
        public void Call(string methodName, params object[] args) { }
        public T GetStatic<T>(string fieldName) { return Answer<T>(); }
        public void Dispose() { }
        static T Answer<T>() { return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject("") : default(T); }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
