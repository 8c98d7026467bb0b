// Stands in for the Unity engine: the host side (player/ and tests) that runs frames, feeds input and holds the scene table.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace UnityEngine
{
    public class SceneRoot
    {
        public string name;
        public Type[] components;
        public Dictionary<string, int> arrays;   // "Component.field" -> length, optional
        public SceneRoot(string name, params Type[] components) { this.name = name; this.components = components; }
    }

    public static class EngineHost
    {
        public static string PersistentDataPath;
        public static string DeviceId;
        public static bool Log;
        public static bool QuitRequested;

        public static void RegisterScene(string name, params SceneRoot[] roots)
        {
            Runtime.scenes[name] = roots;
            foreach (SceneRoot r in roots)
                if (r.arrays != null)
                    foreach (var pair in r.arrays) Runtime.arrays[pair.Key] = pair.Value;
        }

        public static void Frame() { Runtime.Frame(); }

        public static void Run(float seconds)
        {
            float end = Runtime.Now + seconds;
            do Tick(); while (Runtime.Now < end);
        }

        public static bool RunUntil(Func<bool> condition, float timeoutSeconds)
        {
            float end = Runtime.Now + timeoutSeconds;
            while (!condition())
            {
                if (Runtime.Now >= end) return false;
                Tick();
            }
            return true;
        }

        // One frame, then sleep to keep about 60 frames a second.
        static void Tick()
        {
            float start = Runtime.Now;
            Runtime.Frame();
            int rest = (int)((1f / 60f - (Runtime.Now - start)) * 1000f);
            if (rest > 0) Thread.Sleep(rest);
        }

        public static void Reset() { Runtime.Reset(); QuitRequested = false; }

        public static IEnumerable<T> FindAll<T>() where T : class
        {
            return Runtime.AllObjects(true).SelectMany(go => go.components).Where(c => !c.destroyed).OfType<T>().ToList();
        }

        public static void Mouse(int button, bool down, Vector3 position)
        {
            Input.mouse = position;
            if (button < 0 || button >= Input.held.Length) return;
            Input.held[button] = down;
            (down ? Input.downNext : Input.upNext).Add(button);
        }

        public static void Move(Vector3 position) { Input.mouse = position; }

        public static void Key(KeyCode key) { Input.keysNext.Add(key); }
    }
}
