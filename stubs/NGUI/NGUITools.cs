// Stands in for NGUI's helpers: NGUITools.AddChild, NGUIDebug.Log, RealTime.deltaTime and the
// EventDelegate.Callback delegate type.
using UnityEngine;

public static class NGUITools
{
    // A copy of prefab (a new empty object when prefab is null) placed under parent with an
    // identity local transform.
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = prefab != null ? Object.Instantiate(prefab) : new GameObject();
        if (parent != null)
        {
            Transform t = go.transform;
            t.parent = parent.transform;
            t.localPosition = Vector3.zero;
            t.localRotation = Quaternion.identity;
            t.localScale = Vector3.one;
        }
        return go;
    }
}

public static class NGUIDebug
{
    // Written like Debug.Log: to standard output when the host asks for logs.
    public static void Log(params object[] objs)
    {
        Debug.Log(objs == null ? "null" : string.Join(", ", objs));
    }
}

public static class RealTime
{
    public static float deltaTime
    {
        get { return Time.deltaTime; }
    }
}

public class EventDelegate
{
    public delegate void Callback();
}
