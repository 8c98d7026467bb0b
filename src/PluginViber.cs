/*
 * On Start, looks up the current Android activity through UnityPlayer's static currentActivity
 * field.
 */
using UnityEngine;

public class PluginViber : MonoBehaviour 
{
    void Start() 
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
    }
}
