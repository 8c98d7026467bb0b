/*
 * Scene changes. The fade colour and times only shape the screen transition; the level is loaded
 * by name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class AutoFade : MonoBehaviour
{
	public static void LoadLevel(string aLevelName, float aFadeOutTime, float aFadeInTime, Color aColor)
	{
		SceneManager.LoadScene(aLevelName);
	}
}
