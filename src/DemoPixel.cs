/*
 * Every frame, logs where the target appears in screen pixels through the assigned camera.
 */
using UnityEngine;

public class DemoPixel : MonoBehaviour {

	public Camera cameras;
	public Transform target;
	void Update () {
		var p = cameras.WorldToScreenPoint(target.position);
		Debug.Log("target is "+p.x+" -- "+p.y);
	
	}
}
