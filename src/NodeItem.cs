/*
 * Shows a numbered line node: Start writes connectedID into the child label, and setNode picks one
 * of three sprites for states 0, 1 and 2, leaving the sprite unchanged for any other value.
 */
using UnityEngine;

public class NodeItem : MonoBehaviour {
	public int connectedID;
	// Use this for initialization
	void Start () {
		transform.GetChild(0).GetComponent<UILabel>().text = connectedID.ToString();
	}
	
	public void setNode (int state) {
		switch(state){
		case 0:
			GetComponent<UISprite>().spriteName = "14-777";
			GetComponent<UISprite>().MakePixelPerfect();
			break;
		case 1:
			GetComponent<UISprite>().spriteName = "o vuong xanh la";
			GetComponent<UISprite>().MakePixelPerfect();
			break;
		case 2:
			GetComponent<UISprite>().spriteName = "o vuong do";
			GetComponent<UISprite>().MakePixelPerfect();
			break;
		}
		
	}
}
