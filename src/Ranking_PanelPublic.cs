/*
 * Drives the ranking screen: it picks a sort type, asks PoolAPI for ranked data, shows the current
 * player's own entry and reward block, and hands the remaining rows to an InfiniteListPopulator on
 * the scroll view. A load runs callReloadList, then loadNewList, then OnDoneLoadDataRank. When the
 * list finishes populating, DoneLoadDataRank stops the loading indicator and fetches server time,
 * which setTimeRemaining advances once per second to count down to the reward cutoff. Clicking a
 * row, or the player's own entry, loads account details through infoAcc and opens the detail
 * panel.
 */
using UnityEngine;
using System.Collections;
using System;

public class Ranking_PanelPublic : MonoBehaviour {

	public Texture2D defaultAvata;
	public UI2DSprite avataPlayer;

    //Panel Player Info
    public GameObject panelFriendDetail;
    public GameObject panelInfo;
    public UIScrollView scrview;
    public PanelLoading loadList;

    //Panel Hang Ranking
    public UISprite sHang;
    public UISprite sHangO;

    public SkinnyCache SkinnyCache;
    public InfoAcc infoAcc;

    public UILabel lbTitleRank;
    public UILabel lbTitleScore;

    /// <summary>
    /// 0 is the rich list, 1 the master list and 3 the online-time list; the value goes straight to
    /// ExecuteRank.
    /// </summary>
    private int sortType;
    /// <summary>
    /// Three tab sprites, indexed 0 to 2; sort type 3 maps onto index 2.
    /// </summary>
    public UISprite[] buttonTop;

    //Panel player info
    public UILabel lbPlayerRank;
    public UILabel lbPlayerName;
    public UILabel lbPlayerLevel;
    public UILabel lbPlayerAchievemnt;
    public UILabel lbPlayerMoney;

    private string playerName;
    private int playerRank;
    private int PlayerLevel;
    private int PlayerID;
    private double PlayerAchievement;
    private long PlayerMoney;

    public UILabel lbBonus;
    public UILabel lbTime;
    public UILabel lbTitle;
    public UISprite iconBonus;

    /// <summary>
    /// Reward cutoff: 17:00 on the day before the date in the server's ranktime field.
    /// </summary>
    DateTime timeStamp;
    /// <summary>
    /// Server time in milliseconds from the last time request; 0 keeps the countdown from updating.
    /// </summary>
    long timeAtLoad;
    /// <summary>
    /// Seconds counted by setTimeRemaining since timeAtLoad was received.
    /// </summary>
    float runTime;
    /// <summary>
    /// True until the first list load, so that load plays no change-scene sound; callBack sets it
    /// again.
    /// </summary>
    private bool isStartScene = true;

    // Use this for initialization
    void Start () {

        // Removes the top NavgatorScreen entry on entry; callBack later peeks what remains to pick
        // the return scene.
        NavgatorScreen.BackScreen();
      
        callReloadList();
     
    }

    // Update is called once per frame
    void Update () {
        if (UnityEngine.Input.GetKeyDown(KeyCode.Escape))
        {
            callBack();
        }

    }

    void checkButton(int sortType)
    {
        // Highlights only the tab matching sortType and resets the other two, so buttonTop needs
        // at least three entries.
        for (int i = 0; i < 3; i++)
        {
            if (i == sortType)
            {
                buttonTop[i].spriteName = "DANGNHAP_0005_Rounded-Rectangle-1-copy-4";
            }
            else
            {
                buttonTop[i].spriteName = "DANGNHAP_0004_Rounded-Rectangle-1-copy-10";
            }
        }
    }

    void loadNewList()
    {
        // Hides the reward block and cancels any running countdown before the new data arrives.
        setShowReward(false);

        if (sortType == 0)
        {
            lbTitleRank.text = DefineLanguage.RankingRich[GlobalVariable.Instance.indexLanguage];
            lbTitleScore.text = DefineLanguage.RankingTitleRich[GlobalVariable.Instance.indexLanguage];
        } else if (sortType == 1) {
            lbTitleRank.text = DefineLanguage.RankingMaster[GlobalVariable.Instance.indexLanguage];
            lbTitleScore.text = DefineLanguage.RankingTitleMaster[GlobalVariable.Instance.indexLanguage];
        } else {
            // Any sort type other than 0 or 1, in practice 3, uses the online-time titles.
            lbTitleRank.text = DefineLanguage.RankingOnlineTime[GlobalVariable.Instance.indexLanguage];
            lbTitleScore.text = DefineLanguage.RankingTitleOnlineTime[GlobalVariable.Instance.indexLanguage];

        }
        // Sort type 3 lights tab 2; types 0 and 1 map to their own index.
        checkButton(sortType == 3 ? 2 : sortType);
		PoolAPI poolApi = FindObjectOfType<PoolAPI>();
		// ExecuteRank passes the result list to OnDoneLoadDataRank when the data is ready.
		poolApi.ExecuteRank(sortType, OnDoneLoadDataRank);
    }
        
	/// <summary>
	/// Expects result[0] to hold the player's own entry, result[1] the reward info and the rest the
	/// ranked rows.
	/// </summary>
	void OnDoneLoadDataRank(System.Collections.ArrayList result)
	{
        //player Info
        SimpleJSON.JSONNode jsonInfo = result[0] as SimpleJSON.JSONNode;

        playerName = jsonInfo["name"].Value;
        playerRank = jsonInfo["pos"].AsInt;
        PlayerAchievement = jsonInfo["achievement"].AsDouble;
        PlayerMoney = (long)jsonInfo["score"].AsDouble;
        PlayerID = jsonInfo["userId"].AsInt;

        // The level is derived from experience through CommonFunction.GetLevel, not read from the
        // data.
        long Xp = (long)jsonInfo["xp"].AsDouble;
        PlayerLevel = CommonFunction.GetLevel(Xp);
        callUserRankInfo();

        jsonInfo = result[1] as SimpleJSON.JSONNode;
        string bonus = jsonInfo["bonus"].Value;
        string rankTime = jsonInfo["ranktime"].Value;
        lbBonus.text = "";

        int d;
        int.TryParse(bonus.Split(':')[0], out d);

        int rank1, rank2, rank3;

        // Parts 1 to 3 of the colon-separated bonus are reward amounts; a part that fails to parse
        // becomes 0.
        int.TryParse(bonus.Split(':')[3], out rank3);
        int.TryParse(bonus.Split(':')[2], out rank2);
        int.TryParse(bonus.Split(':')[1], out rank1);

        // Any zero amount hides the reward block. Otherwise part 3 is listed first and part 1
        // third, e.g. "0:100:200:500" lists 500, 200, 100.
        if (rank1 == 0 || rank2 == 0 || rank3 == 0)
        {
            setShowReward(false);
        }
        else
        {
            setShowReward(true);
            lbBonus.text = "1. " + CommonFunction.ToShortString(rank3) + "\n2. " + CommonFunction.ToShortString(rank2) + "\n3. " + CommonFunction.ToShortString(rank1);
            // Starts a repeating tick every second, beginning now; it does nothing until
            // requestTimeNow has filled timeAtLoad.
            InvokeRepeating("setTimeRemaining", 0, 1);
        }

        int day, month, year;
        // ranktime is day:month:year; a part that fails to parse becomes 0.
        int.TryParse(rankTime.Split(':')[0], out day);
        int.TryParse(rankTime.Split(':')[1], out month);
        int.TryParse(rankTime.Split(':')[2], out year);

        
        // The cutoff is 17:00 on the day before the given date, e.g. day 10 gives 17:00 on day 9.
        timeStamp = new DateTime(year, month, day, 17, 0, 0, 0).AddDays(-1);

        // Drops the player and reward entries so only ranked rows reach the list.
        result.RemoveAt(0);
        result.RemoveAt(0);
        InfiniteListPopulator infilist = scrview.GetComponent<InfiniteListPopulator>();
		infilist.listItemsScrollView = result;
		infilist.shopObj = gameObject;
		infilist.scrollViewType = InfiniteListPopulator.ScrollViewType.Rank;
		// Runs when the populator finishes; it resets scrolling, stops the loader and requests
		// server time.
		infilist.onDoneLoadData = DoneLoadDataRank;
		infilist.StartDemo();
	}

	void OnErrorLoadDataRank()
	{
		
	}

	void DoneLoadDataRank()
	{
		scrview.ResetPosition();
        loadList.StopLoad();
        // Server time is requested only after the list is shown, so the first countdown ticks may
        // return early.
        requestTimeNow();
	}

    void setShowReward(bool state)
    {
        // The bonus, time, icon and title are toggled together; hiding also stops the countdown
        // tick.
        lbBonus.gameObject.SetActive(state);
        lbTime.gameObject.SetActive(state);
        iconBonus.gameObject.SetActive(state);
        lbTitle.gameObject.SetActive(state);

        if (!state)
        {
            CancelInvoke("setTimeRemaining");
        }
    }

    public void requestTimeNow()
    {
        PoolAPI api = new PoolAPI();
        api.ExecuteTimeNow(OnDoneRequestNow);
    }

    void OnDoneRequestNow(string result)
    {
        // TryParse leaves timeAtLoad at 0 on bad input, which keeps setTimeRemaining idle.
        long.TryParse(result, out timeAtLoad);
        // Restarts the local seconds count from this new server time.
        runTime = 0;
    }

    void OnErrorRequestNow()
    {
        
    }

    void setTimeRemaining()
    {
        
        if (timeAtLoad == 0)
        {
            return;
        }
        // Estimates current server time as the fetched time plus one second per tick, e.g.
        // timeAtLoad 1000000 after 5 ticks gives 1005000.
        runTime++;
        long nowMili = timeAtLoad + (long)(runTime * 1000);
        TimeSpan range = timeStamp - CommonFunction.ConvertTimeServer(nowMili);

		// Past the cutoff, or once the bonus label has been hidden elsewhere, the reward block is
		// hidden and the tick cancelled.
		if (range.TotalSeconds <= 0 || !lbBonus.gameObject.activeSelf)
		{
			setShowReward (false);

		} else {
          
            setShowReward(true);

            string d = "";
            string m = "";
            string n = "";
            string s = "";

            // Each part below 10 is padded to two digits, e.g. 3 days 7 hours 5 minutes 42 seconds
            // shows 03d 07h 05m 42s.
            if (range.Days < 10)
            {
                d = "0" + range.Days;
            }
            else
            {
                d = "" + range.Days;
            }

            if (range.Hours < 10)
            {
                m = "0" + range.Hours;
            }
            else
            {
                m = "" + range.Hours;
            }

            if (range.Minutes < 10)
            {
                n = "0" + range.Minutes;
            }
            else
            {
                n = "" + range.Minutes;
            }

            if (range.Seconds < 10)
            {
                s = "0" + range.Seconds;
            }
            else
            {
                s = "" + range.Seconds;
            }

            lbTime.text = DefineLanguage.RankingTimeLeft[GlobalVariable.Instance.indexLanguage] +  d + "d " + m + "h " + n+ "m " + s + "s";
        }
    }

    void callUserRankInfo()
    {
        // Rank 1 shows the extra overlay sprite and raises the rank label. Any other rank below 4
        // shows the medal sprite. Higher ranks show the plain badge with the label centred.
        sHangO.spriteName = "";
        if (playerRank == 1)
        {
            sHangO.spriteName = "Rank (8)";
            sHang.spriteName = "Rank (7)";
            sHang.MakePixelPerfect();
            lbPlayerRank.transform.localPosition = new Vector3(-1.1f, 6.3f, 0f);
            
        }
        else if (playerRank < 4)
        {
            sHang.spriteName = "Rank (2)";
            sHang.MakePixelPerfect();
            lbPlayerRank.transform.localPosition = new Vector3(-1.1f, 6.3f, 0f);
        }
        else
        {
            sHang.spriteName = "WON-copy-2";
            sHang.MakePixelPerfect();
            lbPlayerRank.transform.localPosition = new Vector3(-1.1f, 0f, 0f);
        }



        if (playerRank >1)
        {
            sHangO.spriteName = "";
        }
        lbPlayerRank.text = "" + playerRank;

        // An empty name falls back to Player plus the ID, e.g. ID 42 gives Player42.
        if (playerName.Equals(""))
        {
            playerName = "Player" + PlayerID;
        }
        lbPlayerName.text = "" + playerName;
        lbPlayerLevel.text = "" + PlayerLevel;
        lbPlayerAchievemnt.text = CommonFunction.GetAchievement(PlayerAchievement, GlobalVariable.Instance.indexLanguage);
        lbPlayerMoney.text = "" + CommonFunction.FormatMoney(PlayerMoney);
        // Facebook logins load the avatar by nick. Other logins build a cache name from the avatar
        // id, the =AvataAcc= marker and the texture name taken from the URL, and also pass
        // defaultAvata.
        if (UserAuth.loginType == UserAuth.LoginType.Facebook)
        {
            StartCoroutine(CommonFunction.LoadAvatar(socketplugin.ShareNetWork.player.nick, avataPlayer.gameObject));

        }
        else
        {
            string imgavataurl = CommonFunction.GetUrlAvataById(socketplugin.ShareNetWork.player.avatar);
            string imgnameavataorigin = socketplugin.ShareNetWork.player.avatar + "=AvataAcc=" + CommonFunction.GetTextureNameFromUrl(imgavataurl);
            StartCoroutine(CommonFunction.LoadImageAvata(imgnameavataorigin, avataPlayer, defaultAvata, imgavataurl));

        }

    }

    public void loadUserData(GameObject item)
    {
        SoundManager.instance.PlayEfxClicked();
        // Reads the ID from the clicked row's ScrollRankItem; DoneLoadDataAccDetail opens the
        // detail panel once infoAcc finishes.
        int usrID = item.GetComponent<ScrollRankItem>().usrID;
        Debug.Log(usrID);
        infoAcc.LoadingDataInfo(usrID);
        infoAcc.doneLoadData = DoneLoadDataAccDetail;
    }

    void DoneLoadDataAccDetail()
    {
        panelFriendDetail.SetActive(true);
    }

    void loadThisUserData()
    {
        SoundManager.instance.PlayEfxClicked();
        // Same flow for the player's own entry, using the ID from the latest rank data.
        infoAcc.LoadingDataInfo(PlayerID);
        infoAcc.doneLoadData = DoneLoadDataAccDetail;
    }

    void callDaiGia()
    {
        sortType = 0;
		callReloadList ();
    }

    void callCaoThu()
    {
        sortType = 1;
		callReloadList ();
    }

    void callNhietTinh()
    {
        // Sort type 3, not 2, is sent for the online-time list; checkButton maps it to tab 2.
        sortType = 3;
		callReloadList ();
    }

	/// <summary>
	/// Plays the change-scene sound on every reload except the first one after entering the screen
	/// or after callBack.
	/// </summary>
	void callReloadList(){
        
        if (isStartScene)
        {
            isStartScene = false;
        }
        else
        {
            SoundManager.instance.PlayEfxChangeScene();
        }
		loadList.StartLoading();
		loadNewList ();
	}

    void callClose()
    {
          SoundManager.instance.PlayEfxClicked();
        // Hides the second child of panelInfo, so that child order in the hierarchy must stay
        // fixed.
        panelInfo.transform.GetChild(1).gameObject.SetActive(false);
    }

    void callBack()
    {
		SoundManager.instance.PlayEfxChangeScene();
        // Resets the flag so the next visit's first load is silent.
        isStartScene = true;
        int idScreen = NavgatorScreen.PeekScreen();
        // Only the SelectRoom case pops the navigation stack again; other cases leave it, and
        // unmatched IDs load nothing.
        switch (NavgatorScreen.CheckIdAndSwitchScene(idScreen))
        {
            case NavgatorScreen.Scence.SelectRoom:
                AutoFade.LoadLevel("ChonPhong",0.5f,0.2f, Color.clear);
                NavgatorScreen.BackScreen();
                break;
            case NavgatorScreen.Scence.Menu:
                AutoFade.LoadLevel("MenuGame",0.5f,0.2f, Color.clear);
                break;
            case NavgatorScreen.Scence.Shop:
                AutoFade.LoadLevel("Shop",0.5f,0.2f, Color.clear);
                break;

        }
    }

}
