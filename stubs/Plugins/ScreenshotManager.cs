// Stands in for the ScreenshotManager plug-in (saves a screenshot to the device's photo album).
// There is no screen or album here: Save waits a frame and, when asked for a callback, raises
// ScreenshotFinishedSaving.
using System;
using System.Collections;
using UnityEngine;

public class ScreenshotManager : MonoBehaviour
{
    public static event Action ScreenshotFinishedSaving;

    public static IEnumerator Save(string fileName, string albumName = "MyScreenshots", bool callback = false)
    {
        yield return null;
        if (callback && ScreenshotFinishedSaving != null)
        {
            ScreenshotFinishedSaving();
        }
    }
}
