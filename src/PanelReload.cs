using UnityEngine;

public class PanelReload : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Hides this panel rather than destroying it, so it can be shown again later.
	/// </summary>
	void callReload()
	{	
        this.gameObject.SetActive(false);
	}
}
