// Stands in for the Unity engine: GameObject (components, activation, Find, SendMessage).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool dontDestroy, isPrefab;
        readonly Transform ownTransform;
        bool selfActive = true;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            ownTransform = new Transform();
            ownTransform.go = this;
            components.Add(ownTransform);
            Runtime.roots.Add(this);
        }

        public Transform transform { get { return ownTransform; } }
        public GameObject gameObject { get { return this; } }
        /// <summary>
        /// Any string can be set here, while Unity throws for a tag that is not defined in the
        /// project.
        /// </summary>
        public string tag = "Untagged";
        public int layer;
        public bool activeSelf { get { return selfActive; } }
        public bool activeInHierarchy
        {
            get
            {
                if (!selfActive || destroyed) return false;
                Transform p = ownTransform.parentT;
                return p != null ? p.go.activeInHierarchy : !isPrefab;
            }
        }

        public void SetActive(bool value)
        {
            if (selfActive == value) return;
            bool before = activeInHierarchy;
            selfActive = value;
            if (before != activeInHierarchy) Runtime.Propagate(this);
        }

        public T GetComponent<T>() { return (T)(object)Runtime.GetOrAdd(this, typeof(T)); }
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type) { return Runtime.AddComponent(this, type, 0, null); }
        public T GetComponentInChildren<T>() { return (T)(object)Runtime.InChildren(this, typeof(T)); }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var list = new List<T>();
            Runtime.CollectInChildren(this, typeof(T), includeInactive, list);
            return list.ToArray();
        }

        public void SendMessage(string methodName) { Runtime.SendMessage(this, methodName, null, false); }
        public void SendMessage(string methodName, object value) { Runtime.SendMessage(this, methodName, value, true); }

        // Active objects by name, or by path ("a/b", "/root/child"); a missing path is made (the scene would hold it).
        public static GameObject Find(string name)
        {
            string path = name.StartsWith("/") ? name.Substring(1) : name;
            string[] parts = path.Split('/');
            if (parts.Length == 1)
            {
                foreach (GameObject go in Runtime.AllObjects(false))
                    if (go.name == path) return go;
                // Unity returns null here instead of making a new object.
                return new GameObject(path);
            }
            GameObject root = null;
            foreach (GameObject go in Runtime.roots.ToArray())
                if (go.name == parts[0] && go.activeInHierarchy) { root = go; break; }
            if (root == null) root = new GameObject(parts[0]);
            // The result may be inactive, because Transform.Find here also takes inactive
            // children, while Unity's GameObject.Find returns only active objects.
            return root.transform.Find(path.Substring(parts[0].Length + 1)).gameObject;
        }
    }
}
