/*
 * The busy overlay shown while a screen waits for the server.
 */
using UnityEngine;

public class PanelLoading : MonoBehaviour
{
	public void StartLoading()
	{
		gameObject.SetActive(true);
	}

	public void StopLoad()
	{
		gameObject.SetActive(false);
	}
}
