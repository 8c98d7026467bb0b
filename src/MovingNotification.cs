using UnityEngine;
using System.Collections;
using SimpleJSON;

/// <summary>
/// Scrolling news ticker. It refetches every 30 seconds, rebuilds the row of items under child 0,
/// and tweens the row from right to left.
/// </summary>
public class MovingNotification : MonoBehaviour
{
	public enum NotiSlideType
	{
		Normal,
		MiniGame
	}

	public enum MiniGameType
	{
		TaiXiu,
		Pocker,
		Slot777
	}

	public NotiSlideType slideType = NotiSlideType.Normal;

	public MiniGameType miniGameType = MiniGameType.TaiXiu;

	public TweenPosition lbTween; // scroll tween 

	public GameObject slideItem;
	public PanelOpenInfo popupPanel;

	private float cellW;
	/// <summary>
	/// Static, so every ticker in the scene shares one length. Each reload resets it, and the last
	/// ticker to reload sets the tween distance for the others.
	/// </summary>
	private static float notiLength = 0; //do dai cua cac tianfw trong notification 

	// Use this for initialization
	void Start ()
	{
		notiLength = 0;
		// Child 0 must hold the UIGrid that the items are parented to.
		cellW = transform.GetChild (0).GetComponent<UIGrid> ().cellWidth;
		if (slideType == NotiSlideType.Normal)
		{
			// Method names are passed as strings, so renaming either loader breaks the repeat
			// without a compile error.
			InvokeRepeating ("loadChannelNoti", 0, 30);
		} 
		else
		{
			InvokeRepeating("LoadChannelNotiMiniGame", 0, 30);
		}	
	}
	/// <summary>
	/// Load noti theo channel
	/// </summary>
	public void loadChannelNoti(){
		PoolAPI poolAPI = (PoolAPI)FindObjectOfType (typeof(PoolAPI));
		poolAPI.ExecuteSlideHorizontal (OnDoneLoadDataChannelNoti);
	}

	/// <summary>
	/// Phiên bản cho Minigame
	/// </summary>
	public void LoadChannelNotiMiniGame()
	{
		PoolAPI poolAPI = (PoolAPI)FindObjectOfType (typeof(PoolAPI));
		poolAPI.ExecuteSlideHoriMiniGame (OnDoneLoadDataChannelNotiMiniGame);
	}	
	/// <summary>
	/// sự kiện sau khi load data xong: tạo các item và xếp theo thứ tự, play animation chuyển động từ phải qua trái
	/// </summary>
	/// <param name="result"></param>
	private void OnDoneLoadDataChannelNoti(ArrayList result){
		//delete cac item cu
		for (int i = 0; i < transform.GetChild(0).childCount; i++) {
			// Destroy runs at the end of the frame, so the loop count stays stable while old items
			// are queued for removal.
			Destroy(transform.GetChild(0).GetChild(i).gameObject);
		}
		transform.GetChild(0).GetComponent<UIGrid>().Reposition();
		notiLength = 0;
		cellW = transform.GetChild (0).GetComponent<UIGrid> ().cellWidth;
		for (int i = 0; i < result.Count; i++) {
			JSONNode obj = result[i] as JSONNode;

			GameObject temp = Instantiate(slideItem) as GameObject;
			temp.transform.parent = transform.GetChild(0);
			// Items are laid out by hand at multiples of the cell width. With cellW 200, the third
			// item sits at x = 400.
			temp.transform.localPosition = new Vector3(notiLength, 0 , 0);
			temp.transform.localScale = Vector3.one;
			temp.GetComponent<UILabel>().text = obj["title"].Value ;
			temp.GetComponent<UILabel>().color = Color.yellow;
			notiLength += cellW;
			temp.GetComponent<SlideItem>().title = obj["title"].Value;
			temp.GetComponent<SlideItem>().itemID = obj["id"].AsInt;
			temp.GetComponent<SlideItem>().content = obj["content"].Value;
			temp.GetComponent<SlideItem>().createTime = (long)obj["createTime"].AsDouble;
			// Tapping an item sends its message to this object, which ends up in openSlide.
			temp.GetComponent<UIButtonMessage>().target = gameObject;
		}	

		playTween ();

	}

	/// <summary>
	/// Phiên bản cho minigame
	/// </summary>
	/// <param name="result"></param>
	private void OnDoneLoadDataChannelNotiMiniGame(ArrayList result)
	{
		bool isHaveData = false;

		//delete cac item cu
		for (int i = 0; i < transform.GetChild(0).childCount; i++) 
		{
			Destroy(transform.GetChild(0).GetChild(i).gameObject);
		}

		transform.GetChild(0).GetComponent<UIGrid>().Reposition();
		notiLength = 0;
		cellW = transform.GetChild (0).GetComponent<UIGrid> ().cellWidth;

		for (int i = 0; i < result.Count; i++)
		{
			JSONNode obj = result[i] as JSONNode;

			// Items whose type does not match this mini game's channel are skipped. This leaves
			// gaps in the list, not in the layout, because notiLength only grows for items that
			// are kept.
			if(obj["type"].AsInt != GetTypeNoti())
			{
				continue;
			}
			isHaveData = true;

			// Child 1 is shown only when at least one item matches and is hidden otherwise.
			transform.GetChild(1).gameObject.SetActive(true);

			GameObject temp = Instantiate(slideItem) as GameObject;
			temp.transform.parent = transform.GetChild(0);
			temp.transform.localPosition = new Vector3(notiLength, 0 , 0);
			temp.transform.localScale = Vector3.one;
			temp.GetComponent<UILabel>().text = obj["title"].Value ;
			temp.GetComponent<UILabel>().color = Color.yellow;
			notiLength += cellW;
			temp.GetComponent<SlideItem>().title = obj["title"].Value;
			temp.GetComponent<SlideItem>().itemID = obj["id"].AsInt;
			temp.GetComponent<SlideItem>().content = obj["content"].Value;
			temp.GetComponent<SlideItem>().createTime = (long)obj["createTime"].AsDouble;
			temp.GetComponent<UIButtonMessage>().target = gameObject;
		}

		if(!isHaveData)
		{
			transform.GetChild(1).gameObject.SetActive(false);
		}

		playTween ();	
	}

	/// <summary>
	/// Lấy loại Notification của Minigame
	/// </summary>
	/// <returns></returns>
	private int GetTypeNoti()
	{
		// An unlisted game type gives 0, which only matches items whose type is 0 or missing.
		int channelID = 0;

		switch (miniGameType)
		{
			case MiniGameType.Pocker:
				channelID = 3;
				break;
			case MiniGameType.Slot777:
				channelID = 4;
				break;
			case MiniGameType.TaiXiu:
				channelID = 5;
				break;
			default:
				break;
		}

		return channelID;
	}

	//xếp lại danh sách item , từ index đến cuối list , từ 0 đến index
	private void sortItem(int index){
		Debug.Log (index);
		ArrayList arr = new ArrayList();

		// Rotates the children so the item at index comes first. With index 2 and 4 children, the
		// order becomes 2,3,0,1.
		for(int i = index; i < lbTween.transform.childCount; i++){
			arr.Add(lbTween.transform.GetChild(i).gameObject);
		}
		for(int i = 0; i < index ; i++){
			arr.Add(lbTween.transform.GetChild(i).gameObject);
		}

		for (int i = 0; i < arr.Count; i++) {
			GameObject child = arr[i] as GameObject;
			child.transform.localPosition = new Vector3(i*cellW , 0 ,0);
		}

	}
	/// <summary>
	///sau khi load data từ api xong sẽ chạy animation này của tween position 
	/// </summary>
	public void playTween(){
		// Starts 400 units to the right and ends after the whole row has scrolled off to the left.
		lbTween.from = new Vector3(400,2,0);
		lbTween.to = new Vector3(-notiLength , 2 ,0);
		// Speed is fixed at 15 cells per second of travel distance. For example, 10 items of width
		// 200 give 2000 / (200/15) = 150 seconds. With no items the duration is 0.
		lbTween.duration = notiLength / (cellW /15) ;
		// Restarts from the right edge on every reload, even if a scroll is still in progress.
		lbTween.ResetToBeginning ();
		lbTween.PlayForward ();
	}
	/// <summary>
	/// khi touch vao 1 item thì mở ra thông tin chi tiết của item đó 
	/// </summary>
	/// <param name="slideItem"></param>
	private void openSlide(GameObject slideItem){
		//truyền thông tin từ item qua
		popupPanel.createTime = slideItem.GetComponent<SlideItem>().createTime;
		popupPanel.content = slideItem.GetComponent<SlideItem>().content;
		popupPanel.title = slideItem.GetComponent<SlideItem>().title;
		popupPanel.setItem ();
	}
}
