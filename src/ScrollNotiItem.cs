/*
 * Renders one notification row from its public fields. The date and time come from createTime, a
 * status badge is placed after the title, a stored key chooses the opened or unopened envelope
 * sprite, and the delete button is shown for type 1 only.
 */
using UnityEngine;

public class ScrollNotiItem : MonoBehaviour {

    public UILabel lbDay;
    public UILabel lbTB;
    public UISprite sHotNew;
    public UISprite sOpen;
	public UISprite sDelete;

    public string title;
    public string content;

	public int id;

	public int status;
	public int type;
    public int usrID;
	public long createTime;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void setItem(){
		lbDay.text = CommonFunction.ConvertTimeServer (createTime).ToString ("d/M/yyyy");
		lbTB.text = "[" + CommonFunction.ConvertTimeServer (createTime).ToString ("HH:mm:ss") + "] " + title;
		if (status == 1) {
			sHotNew.spriteName = "";
		} else if(status == 2) {
			sHotNew.spriteName = "Mail_Box (3)";
			sHotNew.MakePixelPerfect();
		} else{
			sHotNew.spriteName = "New";
			sHotNew.MakePixelPerfect();
		}
		// The badge sits 40 units right of the label's measured width, so it follows the title's
		// length.
		float CongX = lbTB.localSize.x;
		sHotNew.transform.localPosition = new Vector3 (CongX+40,0f, 0f);

		// The key is createTime/id/userid, e.g. 1000/7/55; checkKey decides whether this row shows
		// the opened sprite and its shifted position.
		string key = createTime + "/"+id+ "/"+ socketplugin.ShareNetWork.player.userid;

		bool ok = CommonFunction.checkKey (key);

		if (ok==true) {
            sOpen.spriteName = "nut-hom-thu";
            sOpen.transform.localPosition = new Vector3(375, 15, 0f);
        } else {
			sOpen.spriteName = "nut-hom-thu_trong";
		}

		if (type==1)
		{
			sDelete.gameObject.SetActive(true);
		}
		else
		{
			sDelete.gameObject.SetActive(false);
		}

		sOpen.MakePixelPerfect();
	}
}
