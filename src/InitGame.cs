using UnityEngine;

public class InitGame : MonoBehaviour {

	// Use this for initialization
	void Start () {

        // Marks the player as outside a match.
        PlayerPrefs.SetInt("InGame", 0);
    }
}
