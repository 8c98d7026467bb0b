using UnityEngine;

public class MoveCard : MonoBehaviour {	
	float speed = 5;
	Vector3 end = new Vector3();
	UIWidget currWidget;
	bool isMakePerfect = true;
	int moveType = 0;
	bool isMove = false;
	float step = 0;
	float stepScale = 0;
	float tempWidth = 0;
	float tempHeigh = 0;
	float tempForward = 40.0f;
	void OnEnable()
	{
		Init ();
	}
	/// <summary>
	/// Init resets the widget to 68x108 and re-arms isMakePerfect; it runs on every enable and
	/// again at the start of MoveForward.
	/// </summary>
	void Init () {
		step = 0f;
		currWidget = GetComponent<UIWidget>();
		tempWidth = 68f;
		tempHeigh =108f;
		currWidget.width = 68;
		currWidget.height = 108;
		isMakePerfect = true;
	}
	public void InitMove (Vector3 start,Vector3 end,int moveType,float speed) {
		this.moveType = moveType;
		this.transform.position = start;
		this.end = end; 

		float dis = Vector3.Distance(start,end);
		stepScale = 1f;
		// Speed is twice the distance, so the trip takes about half a second; a distance of 100
		// gives a speed of 200 units per second.
		this.speed = dis *2;

		isMove = true;
	}
	public void MoveForward () {
		Init();
		// The new target is the previous end raised by 40 units.
		end.y +=tempForward;
		float dis = Vector3.Distance(this.transform.position,end);
		stepScale = 1f;
		this.speed = dis *2;

		isMove = true;
	}
	
	void Update () {
		if(!isMove)
			return;
		// MoveTowards lands exactly on end once step covers the remaining distance, so this
		// equality check is reached.
		if (transform.position == end)					
		{				
			isMove = false;
			// On arrival, type 0 hides the card and type 1 restores the 68x108 size once.
			if(moveType == 0){
				gameObject.SetActive(false);
				Debug.Log("Day roi-->");
			}
			else if(moveType == 1){
				if(isMakePerfect){
					isMakePerfect = false;
					currWidget.width = (int)68;
					currWidget.height = (int)108;
				}	
			}
			else if(moveType == 2){
				
			}
		}
		step = speed * Time.deltaTime;					
		transform.position = Vector3.MoveTowards(transform.position, end, step);
	}
}
