/*
 * Cycles the sprite through the 52 names in CommonFunction.ListPocker at mFPS per second using
 * NGUI's RealTime, then wraps back to the first.
 */
using UnityEngine;

public class EffectBaiTranhTai : MonoBehaviour {

	// Animation speed in frames per second
	public float mFPS = 1f;	
	
	float mDelta = 0f;
	int i = 0;

	UISprite spite;

	void Start()
	{
		spite = GetComponent<UISprite>();
	}

	void Update ()
	{
		mDelta += Mathf.Min(1f, RealTime.deltaTime);
		float rate = 1f / mFPS;
		
		while (rate < mDelta)
		{
			mDelta = (rate > 0f) ? mDelta - rate : 0f;
			
			spite.spriteName = CommonFunction.ListPocker[i];

			i++;
			if (i == 52)
			{
				i = 0;
			}
		}
	}
	
}
