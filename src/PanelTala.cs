using UnityEngine;

/// <summary>
/// Each handler here only logs its choice.
/// </summary>
public class PanelTala : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void callTapSu()
    {
        Debug.Log("Tap su");
    }

    void callCaoThu()
    {
        Debug.Log("Cao thu");
    }

    void callDaiGia()
    {
        Debug.Log("Dai gia");
    }

    void callVip()
    {
        Debug.Log("Vip");
    }
}
