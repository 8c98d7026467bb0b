/*
 * Displays one leaderboard row and loads its avatar. setItem fills the labels from the public
 * fields and picks badge sprites by the 0-based position id. Avatars come from CacheAvataFriend
 * through CoroutineWithData, looked up by uid when loginType is 2 and by avatar otherwise. They
 * load in Start and again in each setItem.
 */
using UnityEngine;
using System.Collections;

public class ScrollRankItem : MonoBehaviour {

    public UILabel lbHang;
    public UILabel lbTen;
    public UILabel lbCapdo;
    public UILabel lbTrinhDo;
    public UILabel lbTien;

    public UISprite sHang;
    public UISprite sHangO;

    /// <summary>
    /// Read by Ranking_PanelPublic.loadUserData when this row is clicked; also used for the avatar
    /// lookup and the fallback name.
    /// </summary>
    public int usrID;

    /// <summary>
    /// 0-based position; the label shows id + 1.
    /// </summary>
    public int id;
    public string nameRank;
    public string uid;
    public string avatar;
    public double achievementRank;
    public int level;
    public long money;
    public bool isOpen;

    public byte loginType;

    public Texture2D defaultAvata;
    public UI2DSprite avataPlayer;

	// Use this for initialization
	void Start () {

        if (this.loginType == 2)
        {
            StartCoroutine(this.LoadAvataFB());
        }
        else
        {
            StartCoroutine(this.LoadAvataGuestAndAcc());
        }
	}

    IEnumerator LoadAvataFB()
    {
        CoroutineWithData cd = new CoroutineWithData(this, CacheAvataFriend.GetAvata(this.usrID, this.uid, string.Empty));
        // Waits for the cached lookup, then wraps the whole texture in a sprite with a bottom-left
        // pivot.
        yield return cd.coroutine;
        Texture2D texture = cd.result as Texture2D;
        avataPlayer.GetComponent<UI2DSprite>().sprite2D = Sprite.Create(texture, new Rect(0f, 0f, texture.width, texture.height), new Vector2(0f, 0f));
    }

    IEnumerator LoadAvataGuestAndAcc()
    {
        CoroutineWithData cd = new CoroutineWithData(this, CacheAvataFriend.GetAvata(usrID, string.Empty, this.avatar));

        yield return cd.coroutine;
        Texture2D result = cd.result as Texture2D;
        avataPlayer.GetComponent<UI2DSprite>().sprite2D = Sprite.Create(result, new Rect(0f, 0f, result.width, result.height), new Vector2(0f, 0f));
    }

    // Update is called once per frame
    void Update () {
	
	}

    public void setItem(){
		lbHang.text = "" + (id + 1);
		// Position 0 gets the crown and positions 1 and 2 the medal, both with the label raised;
		// the rest get the plain badge.
		if (id < 3) {
			if (id == 0) {
				sHang.spriteName = "Rank (7)";
			} else {
				sHang.spriteName = "Rank (2)";
			}
			sHang.MakePixelPerfect ();
			lbHang.transform.localPosition = new Vector3 (-1.1f, 6.3f, 0f);
		} else {
			sHang.spriteName = "WON-copy-2";
			sHang.MakePixelPerfect();
			lbHang.transform.localPosition = new Vector3 (-1.1f, 0, 0f);
		}

        // Positions 0 and 1 both get the overlay sprite, whereas the player panel shows it for
        // rank 1 only.
        if (id > 1)
        {
            sHangO.spriteName = "";
        }
        else
        {
            sHangO.spriteName = "Rank (8)";
        }

        // An empty name falls back to Player plus usrID.
        if (nameRank.Equals(""))
        {
            nameRank = "Player" + usrID;
        }
        lbTen.text = this.nameRank;
        lbCapdo.text = ""+ this.level;
        lbTrinhDo.text = CommonFunction.GetAchievement(achievementRank, GlobalVariable.Instance.indexLanguage);
        lbTien.text = CommonFunction.FormatMoney(this.money);

        // Activates the row if it is not active in the hierarchy, since Unity starts coroutines
        // only on active objects.
        if (!gameObject.activeInHierarchy)
        {
            gameObject.SetActive(true);
        }

        if (this.loginType == 2)
        {
            StartCoroutine(this.LoadAvataFB());
        }
        else
        {
            StartCoroutine(this.LoadAvataGuestAndAcc());
        }

    }
}
