/*
 * Menu panel whose callTala swaps the visible panel to talaPanel; the other handlers only write a
 * log line.
 */
using UnityEngine;

public class PanelMenu : MonoBehaviour {

    public GameObject talaPanel;

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void callTala()
    {
        Debug.Log("Ta la panel");
        // The target panel is shown before this one is hidden, and the method still finishes after
        // its own object is deactivated.
        talaPanel.SetActive(true);
        gameObject.SetActive(false);
    }
    void callMinigame()
    {
        Debug.Log("Minigame");
    }

    void callMXH()
    {
        Debug.Log("Mang xa hoi");
    }
    void callGiaiDau()
    {
        Debug.Log("Giai dau");
    }
}
