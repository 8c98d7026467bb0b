/*
 * A short notice line over the screen. It shows the text for a few seconds and then hides; a
 * screen sets countTimeDeActiveNoti below 0 to take the notice down at once.
 */
using UnityEngine;

public class NotiMessage : MonoBehaviour
{
	public UILabel label;
	// Seconds the current notice stays up.
	public int countTimeDeActiveNoti = -1;
	public int timeShowNoti = 3;

	private float timeShown;

	public void ShowNotification(string message)
	{
		label.text = message;
		label.gameObject.SetActive(true);
		countTimeDeActiveNoti = timeShowNoti;
		timeShown = 0;
	}

	void Update()
	{
		if (label.gameObject.activeSelf)
		{
			timeShown += Time.deltaTime;
			if (timeShown > countTimeDeActiveNoti)
			{
				label.gameObject.SetActive(false);
			}
		}
	}
}
