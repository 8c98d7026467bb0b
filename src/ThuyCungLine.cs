using UnityEngine;

public class ThuyCungLine : MonoBehaviour {

	public UISprite[] objectsLine;
	public ThuyCungMain thuyCungMainFrame;
	private TweenPosition _tweener;
	//delay time to do random icon
	private float _randomDelay = 0.25f;
	
	
	void Awake()
	{
		_tweener = GetComponent<TweenPosition>();
	}
	
	public void StartSpin()
	{
		_tweener.enabled = true;
		// Keeps swapping in random icons every 0.25 s until CancelRandom is called; StopSpin alone
		// does not end it.
		InvokeRepeating("DoRandomIcons", 0, _randomDelay);
	}
	
	public void StopSpin()
	{
		_tweener.ResetToBeginning();
		_tweener.enabled = false;
	}

	//turn off random when finish current Tweener, and result icon will be shown
	public void CancelRandom()
	{
		CancelInvoke("DoRandomIcons");
	}
	
	//randomly changes icons
	void DoRandomIcons()
	{
		// Icons are read fresh on each tick, so AllIcons must be non-empty while a line spins.
		string[] icons = this.thuyCungMainFrame.AllIcons;
		for(int i = 0; i< objectsLine.Length; i++)
		{
			objectsLine[i].spriteName = icons[Random.Range(0, icons.Length)];
		}
	}
}
