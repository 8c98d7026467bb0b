/*
 * Animates a loading label by adding zero to three dots after message, one step every half second.
 */
using UnityEngine;

public class TextLoading : MonoBehaviour {
	public UILabel lbtext;
	public string message;
	public bool active;

	private float timeloading;
	private int countnum = 0;

	void Start () {
		active = true;
		timeloading = Time.time;
		lbtext.text = message;
		countnum = 0;
	}
	
	void Update () {
		if(active && Time.time - timeloading > 0.5f){
			timeloading = Time.time;
			
			if(countnum == 0){
				lbtext.text = message;
			}else if(countnum == 1){
				lbtext.text = message + ".";
			}else if(countnum == 2){
				lbtext.text = message + "..";
			}else{
				lbtext.text = message + "...";
			}
			// countnum runs 0, 1, 2, 3 and back to 0, so a full cycle takes two seconds.
			if(countnum < 3){
				countnum++;
			}else{
				countnum = 0;
			}
		}
	}
}
