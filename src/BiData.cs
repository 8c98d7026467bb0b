/*
 * Picks a room icon and background from ShareNetWork.player.bigroomid, and callOnline requests
 * per-room counts; the callback stores the entry for that room and raises a flag that Update
 * consumes once to write the label.
 */
using socketplugin;
using UnityEngine;

public class BiData : MonoBehaviour, soluongonlineListener {
	public UISprite icon;
	public UISprite bg;
	public UILabel nameText;
	private int online;
	private bool isGetSoLuong;	

	void Start () {
		nameText.text = string.Empty;
		// Ids other than 0 to 3 keep their current sprite names.
		switch(ShareNetWork.player.bigroomid) {
		case 0:
			{
				icon.spriteName = "11";
				bg.spriteName = "15";
					break;
			}
	        case 1:
			{
				icon.spriteName = "12";
				bg.spriteName = "17";
					break;
			}
	        case 2:
			{
				icon.spriteName = "13";
				bg.spriteName = "19";
					break;
			}
	        case 3:
			{
				icon.spriteName = "14";
				bg.spriteName = "21";
					break;
			}
		}
	}

	void Update () {
		if(isGetSoLuong) {
			isGetSoLuong = false;
			nameText.text = DefineLanguage.MenuOnline[GlobalVariable.Instance.indexLanguage] + ": " + online;
		}
	}

	public void callOnline() {
		ShareNetWork.centersenddata.callsoluongonline(this);
	}

	public void donesoluongonline(int[] soluong) {
		online = soluong[ShareNetWork.player.bigroomid];
		isGetSoLuong = true;
	}
}
