/*
 * When a ball enters its trigger, stores that ball's ballID in mainCaoThap and shows the ball's
 * sprite on its parent.
 */
using UnityEngine;

public class CaoThapArrow : MonoBehaviour {

	public TranhTaiCaoThap mainCaoThap;

	void OnTriggerEnter(Collider other)
	{
		if(other.GetComponent<CaoThapBall>())
		{
			mainCaoThap.CurrentSpinning = other.GetComponent<CaoThapBall>().ballID;
			this.transform.parent.GetComponent<UISprite>().spriteName = other.GetComponent<UISprite>().spriteName;
		}
			
	}
}
