/*
 * Counter-rotates each ball against its parent's z angle so it stays upright.
 */
using UnityEngine;

public class CaoThapBall : MonoBehaviour {

	public int ballID;

	void Update()
	{
		this.transform.localEulerAngles = new Vector3(0, 0, -this.transform.parent.localEulerAngles.z);
	}

}
