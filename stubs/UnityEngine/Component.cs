// Stands in for the Unity engine: Component, Behaviour, MonoBehaviour (messages, coroutines, invokes) and Transform.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go != null ? go.transform : null; } }
        public string tag { get { return go.tag; } set { go.tag = value; } }

        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return go.GetComponentsInChildren<T>(includeInactive); }
        public void SendMessage(string methodName) { go.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }
    }

    public class Behaviour : Component
    {
        internal bool enabledFlag = true;
        public bool enabled
        {
            get { return enabledFlag; }
            set { if (enabledFlag == value) return; enabledFlag = value; EnabledChanged(); }
        }
        internal virtual void EnabledChanged() { }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, live;

        internal override void EnabledChanged() { Runtime.UpdateState(this); }

        public static void print(object message) { Debug.Log(message); }

        public Coroutine StartCoroutine(IEnumerator routine) { return Runtime.StartCoroutine(this, routine); }
        public void StopCoroutine(IEnumerator routine) { Runtime.StopCoroutines(this, c => c.root == routine); }
        public void StopCoroutine(Coroutine routine) { Runtime.StopCoroutines(this, c => c == routine); }
        // Unity stops by name only the coroutines started by name; src starts none that way.
        public void StopCoroutine(string methodName) { Runtime.StopCoroutines(this, c => c.methodName == methodName); }
        public void StopAllCoroutines() { Runtime.StopCoroutines(this, c => true); }

        public void Invoke(string methodName, float time) { Runtime.AddInvoke(this, methodName, time, -1f); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { Runtime.AddInvoke(this, methodName, time, repeatRate); }
        public void CancelInvoke() { Runtime.CancelInvokes(this, null); }
        public void CancelInvoke(string methodName) { Runtime.CancelInvokes(this, methodName); }
        public bool IsInvoking(string methodName) { return Runtime.IsInvoking(this, methodName); }
    }

    public enum Space { World, Self }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 localPos, scale = Vector3.one;
        Quaternion localRot = Quaternion.identity;

        internal Transform() { }

        public Transform parent { get { return parentT; } set { SetParent(value, true); } }
        public Transform root { get { Transform t = this; while (t.parentT != null) t = t.parentT; return t; } }
        public int childCount { get { return children.Count; } }

        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == parentT) return;
            for (Transform t = p; t != null; t = t.parentT) if (t == this) return;
            bool before = go.activeInHierarchy;
            Vector3 world = position;
            if (parentT != null) parentT.children.Remove(this); else Runtime.roots.Remove(go);
            parentT = p;
            if (p != null) p.children.Add(this); else if (!go.isPrefab) Runtime.roots.Add(go);
            // Only the world position is kept here, and local rotation and scale stay as they
            // were; Unity with worldPositionStays also keeps the world rotation and scale.
            if (worldPositionStays) position = world;
            if (before != go.activeInHierarchy) Runtime.Propagate(go);
        }

        // A child index past the end makes the missing children (the scene would hold them).
        public Transform GetChild(int index)
        {
            // Only a negative index throws here, while Unity also throws for an index of
            // childCount or more.
            if (index < 0) throw new ArgumentOutOfRangeException(nameof(index));
            while (children.Count <= index) new GameObject("Child" + children.Count).transform.SetParent(this, false);
            return children[index];
        }

        // Path "a/b" below this transform, inactive children included; a missing part is made.
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                Transform next = null;
                foreach (Transform c in t.children) if (c.go.name == part && !c.destroyed) { next = c; break; }
                // Unity's Transform.Find returns null when a part is not found, instead of making
                // it.
                if (next == null) { next = new GameObject(part).transform; next.SetParent(t, false); }
                t = next;
            }
            return t;
        }

        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
        public void DetachChildren() { foreach (Transform c in children.ToArray()) c.SetParent(null); }
        /// <summary>
        /// A root object keeps its place here, while Unity also moves a root to the end of the
        /// scene's top-level objects.
        /// </summary>
        public void SetAsLastSibling() { if (parentT != null) { parentT.children.Remove(this); parentT.children.Add(this); } }

        // World = the parents' scale, rotation and position applied in turn to the local position.
        public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
        public Vector3 position
        {
            get { return parentT != null ? parentT.TransformPoint(localPos) : localPos; }
            set { localPos = parentT != null ? parentT.InverseTransformPoint(value) : value; }
        }
        internal Vector3 TransformPoint(Vector3 p)
        {
            Vector3 q = localPos + localRot * new Vector3(p.x * scale.x, p.y * scale.y, p.z * scale.z);
            return parentT != null ? parentT.TransformPoint(q) : q;
        }
        internal Vector3 InverseTransformPoint(Vector3 world)
        {
            Vector3 q = Quaternion.Inverse(localRot) * ((parentT != null ? parentT.InverseTransformPoint(world) : world) - localPos);
            return new Vector3(Divide(q.x, scale.x), Divide(q.y, scale.y), Divide(q.z, scale.z));
        }
        static float Divide(float a, float b) { return b == 0 ? 0 : a / b; }
        public Vector3 localScale { get { return scale; } set { scale = value; } }
        public Vector3 localEulerAngles { get { return localRot.eulerAngles; } set { localRot = Quaternion.Euler(value); } }
        public Quaternion localRotation { get { return localRot; } set { localRot = value; } }
        public Quaternion rotation
        {
            get { return parentT != null ? parentT.rotation * localRot : localRot; }
            set { localRot = parentT != null ? Quaternion.Inverse(parentT.rotation) * value : value; }
        }
        public void Rotate(float xAngle, float yAngle, float zAngle) { Rotate(xAngle, yAngle, zAngle, Space.Self); }
        public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo)
        {
            Quaternion turn = Quaternion.Euler(new Vector3(xAngle, yAngle, zAngle));
            if (relativeTo == Space.Self) localRot = localRot * turn;
            else rotation = turn * rotation;
        }

        internal void CopyFrom(Transform t) { localPos = t.localPos; localRot = t.localRot; scale = t.scale; }
    }
}
