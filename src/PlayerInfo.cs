/*
 * Shows the logged-in player's card, with avatar, name, level, experience bar and VIP styling, all
 * read from ShareNetWork.player when displayInfo runs from Start. The avatar loads through a
 * coroutine picked by login type, so the labels are filled before the picture arrives. VIP styling
 * applies only while CalculateTimeRemainingVip reports time left; otherwise the card is drawn as
 * VIP 0.
 */
using System.Collections;
using System.Collections.Generic;
using socketplugin;
using UnityEngine;

public class PlayerInfo : MonoBehaviour {

    public UISprite sCard, sCrown, sIcon, sExpBar;
    public UILabel labelName, labelLevel;
    public UI2DSprite imageAvata;
    public Texture2D defaultAvata;

	// Use this for initialization
	void Start () {
        displayInfo();
	}

	// Update is called once per frame
	void Update () {
		
	}

	IEnumerator LoadAvataFB()
	{	
		// Facebook avatars are fetched by user id and nick with an empty avatar argument;
		// CoroutineWithData runs the fetch and holds its result once the coroutine ends.
		CoroutineWithData cd = new CoroutineWithData(this, CacheAvataFriend.GetAvata(ShareNetWork.player.userid, ShareNetWork.player.nick, string.Empty));

        yield return cd.coroutine;
         Texture2D result = cd.result as Texture2D ;
        
        // The sprite covers the whole texture, with its pivot at the bottom-left corner.
        imageAvata.sprite2D = Sprite.Create(result ,new Rect(0, 0, result.width, result.height), Vector2.zero);

	}
	IEnumerator LoadAvataGuestAndAcc()
	{	
		// Guest and ZalraVan logins pass the stored avatar instead of a nick.
		CoroutineWithData cd = new CoroutineWithData(this, CacheAvataFriend.GetAvata(ShareNetWork.player.userid, string.Empty, ShareNetWork.player.avatar));
        yield return cd.coroutine;
         Texture2D result = cd.result as Texture2D ;
        imageAvata.sprite2D =    Sprite.Create(result ,new Rect(0, 0, result.width, result.height), Vector2.zero);

	}

    public void displayInfo() 
    {
        // Any other login type starts no coroutine and keeps the current avatar sprite.
        switch (UserAuth.loginType)
        {
            case UserAuth.LoginType.Facebook :
               StartCoroutine(LoadAvataFB());
                break;
            case UserAuth.LoginType.ZalraVan :
                StartCoroutine(LoadAvataGuestAndAcc());
                break;
            case UserAuth.LoginType.Guest :
                StartCoroutine(LoadAvataGuestAndAcc());
                break;
        }
        // An empty name falls back to Player plus the user id, so user 1234 shows as Player1234.
        labelName.text = ShareNetWork.player.name == string.Empty ? "Player" + ShareNetWork.player.userid : ShareNetWork.player.name;
        Debug.Log(ShareNetWork.player.name);
        
        int level = CommonFunction.GetLevel(ShareNetWork.player.xp);
        labelLevel.text = "" + level;
        float curperXP = CommonFunction.GetCurPerXP(ShareNetWork.player.xp);
        // The bar fills by scaling x, so a GetCurPerXP result of 0.4 draws it at 40% of its full
        // width.
        sExpBar.transform.localScale = new Vector3(curperXP, 1f, 1f);        
        
        var vip = CommonFunction.CalculateTimeRemainingVip() > 0 ? ShareNetWork.player.vip : 0;
        // A vip value outside 0 to 3 matches no case and leaves the crown, icon and card as they
        // were.
        switch (vip)
        {
            case 0 :
                sCrown.gameObject.SetActive(false);
                sIcon.gameObject.SetActive(false);
                sCard.spriteName = "Background Avatar BT_0";
                break;
            case 1 :
                sCrown.gameObject.SetActive(true);
                sIcon.gameObject.SetActive(true);
                sIcon.spriteName = "VIP Green1";
                sCard.spriteName = "Background Avatar VIP_1";
                break;
            case 2 :
                sCrown.gameObject.SetActive(true);
                sIcon.gameObject.SetActive(true);
                sIcon.spriteName = "VIP Pink2";
                sCard.spriteName = "Background Avatar VIP_2";
                break;
            case 3 :
                sCrown.gameObject.SetActive(true);
                sIcon.gameObject.SetActive(true);
                sIcon.spriteName = "VIP Red 3";
                sCard.spriteName = "Background Avatar BT_3";
                break;
        }

    }
}
