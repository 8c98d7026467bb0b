/*
 * Drives a popup of player slots: initKhung places and shows it, setKhung fills each non-null slot
 * with name, level and an avatar loaded by coroutine, and hideKhung resets four slots to the
 * default avatar and hides the popup. Each slot's children are used by index: 0 is the label, 1
 * the avatar sprite, 3 an object hidden while occupied.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using socketplugin;

public class KhungHienThi : MonoBehaviour {
	public GameObject khung;
	public GameObject scrView;
	
	public Texture2D defaultAva;

	void Start () {
	}

	void Update () {
	}

	/// <summary>
	/// pos is offset by the scroll view's y plus 30 and clamped below at -235; for example pos -300
	/// with scroll y 20 gives -250, so -235 is used.
	/// </summary>
	public void initKhung(float pos) {
		float x = scrView.transform.localPosition.y;
		if(pos + x + 30 < -235) {
			transform.localPosition = new Vector3(0, -235, 0);
		}
		else {
			transform.localPosition = new Vector3(0, pos + x + 30, 0);
		}
		khung.SetActive(true);
	}

	IEnumerator LoadAvataFB(GameObject child, Player player) {
		CoroutineWithData cd = new CoroutineWithData(this, CacheAvataFriend.GetAvata (player.userid, player.nick, string.Empty));
		yield return cd.coroutine;
		Texture2D tex = cd.result as Texture2D;
		child.transform.GetChild(1).GetComponent<UI2DSprite>().sprite2D = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), Vector2.zero);
	}

	IEnumerator LoadAvataGuestAndAcc(GameObject child, Player player) {
		CoroutineWithData cd = new CoroutineWithData(this, CacheAvataFriend.GetAvata (player.userid, string.Empty, player.avatar));
		yield return cd.coroutine;
		Texture2D tex = cd.result as Texture2D;
		child.transform.GetChild(1).GetComponent<UI2DSprite>().sprite2D = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), Vector2.zero);
	}

	public void setKhung(Player[] liplayer) {
		// Returns without filling when the first child is inactive; liplayer must not be longer
		// than the number of slots under khung.
		if(!transform.GetChild(0).gameObject.activeSelf) {
			return;
		}
		for(int i = 0; i < liplayer.Length; i ++) {
			GameObject child = khung.transform.GetChild(i).gameObject;
			if(liplayer[i] != null) {
				child.transform.GetChild(0).GetComponent<UILabel>().text = "" + liplayer[i].name + "\n\nLevel: " + CommonFunction.GetLevel(liplayer[i].xp);
				child.transform.GetChild(3).gameObject.SetActive(false);
				// Login types 0 and 1 load from player.avatar, and type 2 loads by userid and
				// nick; other values leave the avatar unchanged.
				switch(liplayer[i].ilogin) {
				case 0:
					StartCoroutine(LoadAvataGuestAndAcc(child, liplayer[i]));
					break;
				case 1:
					StartCoroutine(LoadAvataGuestAndAcc(child, liplayer[i]));
					break;
				case 2:
					StartCoroutine(LoadAvataFB(child, liplayer[i]));
					break;
				}
			}
		}
	}

	public void hideKhung() {
		SoundManager.instance.PlayEfxClicked ();
		for(int i = 0; i < 4; i ++) {
			GameObject child = khung.transform.GetChild(i).gameObject;
			child.transform.GetChild(0).GetComponent<UILabel>().text = string.Empty;
			child.transform.GetChild(3).gameObject.SetActive(true);
			child.transform.GetChild(1).GetComponent<UI2DSprite>().sprite2D = Sprite.Create(defaultAva, new Rect(0, 0, defaultAva.width, defaultAva.height), Vector2.zero);
		}
		khung.SetActive(false);
	}
}
