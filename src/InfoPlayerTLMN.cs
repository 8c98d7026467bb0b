/*
 * Renders one player's seat at the card table: avatar, name, money, experience stars, card count,
 * turn timer, and timed overlays for skipped turns, results, penalties and money changes. Public
 * methods only store values and raise private flags. Update then applies each flagged change on
 * the next frame, so widgets are touched from Unity's frame loop. Child references are found by
 * name in Awake, with one set for the main player and another for other seats, so isMainPlayer
 * must be set before Awake. The timer runs through InvokeRepeating every 0.2 s. Overlays run as
 * coroutines that hide themselves after a delay.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using gameplaysources;

public class InfoPlayerTLMN : MonoBehaviour
{
    public int userid;//Userid
    public string username;//Username
    public string usernick;//Usernick
    public string useravatar;//Avata
    public int usertype;
    public long usermoney;//Money
    public long xpcard;
    public int countcard;
    public bool istimershow;
    public int winlose;
    public int arythoi;
    public bool isMainPlayer;

    /// <summary>
    /// Timer units: StartTimer multiplies the server value by 5 and decreasetimeline subtracts
    /// speed (1) every 0.2 s, so 5 units drain per second and the default 60 is a full bar.
    /// </summary>
    public float maxtime = 60.0f;
    /// <summary>
    /// curtime is the value drawn on the bar; curtimeupdate is the target from the server that
    /// decreasetimeline steers curtime toward.
    /// </summary>
    public float curtime = 60.0f;
    public float curtimeupdate = 60.0f;
    public float speed = 1.0f;
    /// <summary>
    /// Makes the low-time sound play only once per countdown; StopTimer and DisableTimer clear it.
    /// </summary>
    private bool isOnTimeEnd;
    public GameObject ocharacter;
    public GameObject othoievent;
    public GameObject ogridxp;

    private UI2DSprite avata;
    private UISprite timer;
    private UILabel lbUserName;
    private UILabel lbMoney;
    private UILabel lbTotalCard;
    private UISprite[] listCard;
    private GameObject thoieventgame;
    private GameObject skipturn;
    private GameObject result;
    private GameObject sortinfo;
    private GameObject pokers;
    private GameObject kickbtn;
    /// <summary>
    /// The sprite the avatar has in the scene at Awake, restored whenever the seat becomes empty.
    /// </summary>
    private Sprite inviteuseravatar;

    private bool isupdateinfo;//Hien thi visible
    private bool isupdatepoker;//Hien thi visible
    private bool isstarttimer;//Khi thời gian bắt đầu
    private bool isstoptimer;//Kết thúc thời gian
    private bool isdisabletimer;//Tắt thời gian
    private bool statustimerrun;//Trang thai timer
    private bool isshowboluot;
    private bool isshowwinlose;
    private int ActiveAvatar;
    private bool isActiveAvatar;

    void Awake()
    {

        // Assumes child 0 holds Avata, Timer and, for other seats, BtnKick, and child 1 holds the
        // UserName and Money labels.
        avata = this.transform.GetChild(0).Find("Avata").GetComponent<UI2DSprite>();
        inviteuseravatar = avata.sprite2D;

        timer = this.transform.GetChild(0).Find("Timer").GetComponent<UISprite>();
        lbUserName = this.transform.GetChild(1).Find("UserName").GetComponent<UILabel>();
        lbMoney = this.transform.GetChild(1).Find("Money").GetComponent<UILabel>();

        Transform opocker = this.transform.Find("Pocker");

        // Other seats get a TotalCard label and a kick button; the main player's Pocker children
        // are individual card sprites, all hidden at start. lbTotalCard and kickbtn stay null for
        // the main player, and listCard stays null for other seats.
        if (!isMainPlayer)
        {
            lbTotalCard = opocker.GetChild(0).Find("TotalCard").GetComponent<UILabel>();
            kickbtn = (this.transform.GetChild(0).Find("BtnKick")).gameObject;
        }
        else
        {
            listCard = new UISprite[opocker.childCount];
            for (int i = 0; i < opocker.childCount; i++)
            {
                listCard[i] = opocker.GetChild(i).GetComponent<UISprite>();
                opocker.GetChild(i).gameObject.SetActive(false);
            }
        }

        thoieventgame = this.transform.Find("eventgame/eventthoi").gameObject;
        skipturn = this.transform.Find("Boluot").gameObject;
        result = this.transform.Find("WinLose").gameObject;
        sortinfo = this.transform.Find("SortInfo").gameObject;
        pokers = this.transform.Find("Pocker").gameObject;
    }

    void Start()
    {

        // Start runs after Awake, so the references found there are ready; this blanks the seat
        // until ShowInfo arrives.
        timer.fillAmount = 0.0f;
        result.gameObject.SetActive(false);
        if (!isMainPlayer)
        {
            lbTotalCard.text = String.Empty;
        }
        lbUserName.text = String.Empty;
        lbMoney.text = String.Empty;
    }

    void Update()
    {
        // Each flag is cleared in the same frame its handler runs, so a request made several times
        // before the next frame is applied once, using the latest stored values.
        if (isupdateinfo)
        {
            isupdateinfo = false;
            UpdateInfo();
        }
        if (isupdatepoker)
        {
            isupdatepoker = false;
            UpdatePoker();
        }
        if (isstarttimer)
        {
            isstarttimer = false;
            runTimer();
        }
        if (isstoptimer)
        {
            isstoptimer = false;
            idleTimer();
        }
        if (isdisabletimer)
        {
            isdisabletimer = false;
            disableTimer();
        }
        if (isshowboluot)
        {
            updateBoluot();
            isshowboluot = false;
        }
        if(isshowwinlose)
        {
            updateWinLose();
            isshowwinlose = false;
        }
        if(isActiveAvatar){
            isActiveAvatar = false;
            UpdateActivePlayPos();
        }
    }

    private void updateBoluot()
    {
        // Shows the skip-turn overlay for 2 s.
        StartCoroutine(callboluot(2.0f));
    }

    private void updateWinLose()
    {
        // Both start together: the result overlay stays 5 s and the penalty overlay stays 2 s.
        StartCoroutine(callwinlose(5.0f, winlose));
        StartCoroutine(callhienthithoi(2.0f, arythoi));
    }

    private void runTimer()
    {
        // statustimerrun stops a second StartTimer from adding another repeating invoke, which
        // would double the drain rate.
        if (!statustimerrun)
        {
            statustimerrun = true;
            InvokeRepeating("decreasetimeline", 0.0f, 0.2f);
        }
    }

    private void idleTimer()
    {

    }

    private void disableTimer()
    {
        // Cancels the repeat only if one is running, then redraws the bar from curtime, which
        // DisableTimer has set to 0, so it shows empty.
        if (statustimerrun)
        {
            statustimerrun = false;
            CancelInvoke("decreasetimeline");
        }
        settimeline();
    }

    /// <summary>
    /// Steers curtime toward curtimeupdate minus speed. Example with speed 1: after StartTimer(12)
    /// both are 60. Since 60 &lt; 61, curtime drops 2 to 58 and the target drops 1 to 59. On the
    /// next tick 59 equals 58 + 1, so both drop 1 from then on. If UpdateTimer moves the target to
    /// 50 while curtime is 55, curtime drops 2 per tick against the target's 1 until the gap is
    /// back to speed. A target above curtime plus speed makes curtime drop only 0.5 per tick.
    /// </summary>
    private void decreasetimeline()
    {
        if (curtimeupdate > (curtime + speed))
        {
            curtime -= (speed / 2); curtimeupdate -= speed;
        }
        else if (curtimeupdate < (curtime + speed))
        {
            curtime -= (2 * speed); curtimeupdate -= speed;
        }
        else
        {
            curtime -= speed; curtimeupdate -= speed;
        }
        if (curtime <= 0)
        {
            StopTimer();
        }
        else
        {
            // At 15 units, about 3 s at the steady drain rate, only the main player hears sound 6,
            // and only once.
            if (curtime <= 15f)
            {
                if (isMainPlayer && !isOnTimeEnd)
                {
                    isOnTimeEnd = true;
                    TienLenMienNamController.instant.PlaySound(6);
                }
            }
            settimeline();
        }
    }

    private void settimeline()
    {
        // Fill ratio: curtime 30 with maxtime 60 fills half the sprite.
        timer.fillAmount = this.curtime / maxtime;
    }

    private void UpdatePoker()
    {
        // Only occupied seats other than the main player show a count; at 0 the card stack is
        // hidden, and otherwise it is shown again.
        if (userid > 0 && !isMainPlayer)
        {
            lbTotalCard.text = String.Empty + countcard;
            if (countcard == 0)
            {
                pokers.SetActive(false);
            }
            else
            {
                if (!pokers.activeInHierarchy)
                {
                    pokers.SetActive(true);
                }
            }

        }
    }

    private void UpdateInfo()
    {
        // A userid of 0 or less marks an empty seat.
        if (userid > 0)
        {
            // usertype 1 loads the avatar by usernick through LoadAvataFB; 0 and every other value
            // load it by the useravatar string.
            if (usertype == 0)
            {
                StartCoroutine(LoadAvataGuestAndAcc());
            }
            else if (usertype == 1)
            {
                StartCoroutine(LoadAvataFB());
            }
            else
            {
                StartCoroutine(LoadAvataGuestAndAcc());
            }
            this.lbUserName.text = this.username;
            // Money is formatted through CommonFunction, not printed raw.
            this.lbMoney.text = String.Empty + CommonFunction.FormatMoney(this.usermoney);
            SetXpCard();

            sortinfo.SetActive(true);
        }
        else
        {
            // Empty seat: restores the sprite captured in Awake and hides the info block.
            avata.sprite2D = inviteuseravatar;
            sortinfo.SetActive(false);
        }
    }

    private void SetXpCard()
    {
        int countxp = 0;
        Debug.Log("XPcard:" + xpcard);
        #region UPDATE XP CARD
        // Thresholds are inclusive upper bounds. xpcard 300 passes 250 and stops at 1000, giving
        // 3, so the first three of the five children show "27" and the last two show "27-disable";
        // above 5000 all five are lit.
        if (xpcard <= 5) countxp = 0;
        else if (xpcard <= 50) countxp = 1;
        else if (xpcard <= 250) countxp = 2;
        else if (xpcard <= 1000) countxp = 3;
        else if (xpcard <= 5000) countxp = 4;
        else countxp = 5;
        // ogridxp needs at least five children, each with a UISprite.
        for (int i = 0; i < 5; i++)
        {
            if (i < countxp)
            {
                ogridxp.transform.GetChild(i).GetComponent<UISprite>().spriteName = "27";
            }
            else
            {
                ogridxp.transform.GetChild(i).GetComponent<UISprite>().spriteName = "27-disable";
            }
        }
        #endregion
    }

    public void SetActiveAvatar(int iActivePlay)
    {
        this.ActiveAvatar = iActivePlay;
        this.isActiveAvatar = true;
    }

    private void UpdateActivePlayPos()
    {
        // Positive values tint the avatar white; zero or negative values tint it black, using
        // colours held by the controller.
        if(ActiveAvatar > 0){
            avata.color = TienLenMienNamController.myColorWhite;
        }else{
            avata.color = TienLenMienNamController.myColorBlack;
        }
    }

    /// <summary>
    /// Reuses the full info refresh, so a new experience value also reloads the avatar and rewrites
    /// name and money.
    /// </summary>
    public void UpdateXp(long xpcard)
    {
        this.xpcard = xpcard;
        this.isupdateinfo = true;
    }

    /// <summary>
    /// Only stores the values; the avatar load, labels and stars change when Update sees
    /// isupdateinfo.
    /// </summary>
    public void ShowInfo(int iuserid, string iusernick, string iusername, string iuseravatar, int iusertype, long money, long xpcard)
    {
        this.userid = iuserid;
        this.usernick = iusernick;
        this.username = iusername;
        this.useravatar = iuseravatar;
        this.usertype = iusertype;
        this.usermoney = money;
        this.xpcard = xpcard;
        Debug.Log("Thong tin user:" + this.userid + "|usertype:" + this.usertype);
        this.isupdateinfo = true;
    }

    public void ShowBoluot()
    {
        isshowboluot = true;

    }

    /// <summary>
    /// winlosetype is matched against the EventCardGame result codes; iarythoi is a bit mask
    /// decoded by getArrThoi.
    /// </summary>
    public void ShowWinLose(int winlosetype, int iarythoi)
    {
        winlose = winlosetype;
        arythoi = iarythoi;
        isshowwinlose = true;
    }

    public void ShowPoker(int countpoker)
    {
        this.countcard = countpoker;
        this.isupdatepoker = true;
    }

    public void HidePoker()
    {
        if (!isMainPlayer)
        {
            pokers.SetActive(false);
        }
    }

    /// <summary>
    /// timeline is multiplied by 5 to convert to timer units; for example, 12 gives 60, a full bar
    /// with the default maxtime.
    /// </summary>
    public void StartTimer(int timeline)
    {
        Debug.Log("Dong ho bat dau chay:" + timeline);
        this.curtime = timeline * 5f;
        this.curtimeupdate = timeline * 5f;
        this.isstarttimer = true;
    }

    /// <summary>
    /// Changes only the target; decreasetimeline then speeds up or slows curtime until it matches.
    /// </summary>
    public void UpdateTimer(int timelineupdate)
    {
        this.curtimeupdate = timelineupdate * 5f;
    }

    /// <summary>
    /// Re-arms the low-time sound for the next countdown and hands the stop to Update through
    /// isstoptimer.
    /// </summary>
    public void StopTimer()
    {
        isOnTimeEnd = false;
        this.isstoptimer = true;
    }

    /// <summary>
    /// Zeroes both values so the bar is drawn empty when Update runs disableTimer.
    /// </summary>
    public void DisableTimer()
    {
        this.curtime = 0;
        this.curtimeupdate = 0;
        isOnTimeEnd = false;
        this.isdisabletimer = true;
    }

    /// <summary>
    /// The money popup appears after waittime seconds and stays 5 s before the label shows
    /// totalmoney.
    /// </summary>
    public void CallChangeMoney(long moneychange, long totalmoney, float waittime)
    {
        StartCoroutine(callchangemoney(moneychange, totalmoney, waittime, 5.0f));
    }

    private IEnumerator LoadAvataFB()
    {
        // The cache lookup runs as a nested coroutine. Its result is cast to Texture2D and turned
        // into a sprite covering the whole texture, with the pivot at the bottom-left corner.
        CoroutineWithData cd = new CoroutineWithData(this, CacheAvataFriend.GetAvata(userid, usernick, string.Empty));
        yield return cd.coroutine;
        Texture2D result = cd.result as Texture2D;
        avata.sprite2D = Sprite.Create(result, new Rect(0, 0, result.width, result.height), Vector2.zero);
    }

    private IEnumerator LoadAvataGuestAndAcc()
    {
        // Same as LoadAvataFB, but looks up by the useravatar string with an empty nick.
        CoroutineWithData cd = new CoroutineWithData(this, CacheAvataFriend.GetAvata(userid, string.Empty, useravatar));
        yield return cd.coroutine;
        Texture2D result = cd.result as Texture2D;
        avata.sprite2D = Sprite.Create(result, new Rect(0, 0, result.width, result.height), Vector2.zero);
    }

    private IEnumerator callchangemoney(long moneychange, long totalmoney, float waittime, float showtime)
    {
        yield return new WaitForSeconds(waittime);

        TienLenMienNamController.instant.PlaySound(3);

        List<string> linumber = getnumbereatenmoney(moneychange);
        GameObject game = this.transform.Find("eventgame/moneyplayer").gameObject;
        game.SetActive(true);
        game.GetComponent<Animator>().Rebind();
        GameObject frame = game.transform.Find("grid").gameObject;

        // Digits left from an earlier popup are destroyed before new ones are added.
        foreach (Transform child in frame.transform)
        {
            GameObject.Destroy(child.gameObject);
        }

        // getnumbereatenmoney lists the lowest digit first. Walking backwards adds the sign first
        // and the lowest digit last, and the UIGrid re-lays out after each child.
        for (int i = linumber.Count - 1; i >= 0; i--)
        {
            GameObject o = UnityEngine.Object.Instantiate(ocharacter);
            if (frame != null)
            {
                o.transform.parent = frame.transform;
                o.transform.localScale = new Vector3(1f, 1f, 1f);
                o.transform.localPosition = new Vector3(0f, 0f, 0f);
                frame.GetComponent<UIGrid>().repositionNow = true;
                frame.GetComponent<UIGrid>().Reposition();
            }
            o.GetComponent<UISprite>().spriteName = linumber[i];
            linumber.RemoveAt(i);
        }

        // The total is written only after the popup hides, so the label keeps the old money during
        // the animation.
        yield return new WaitForSeconds(showtime);
        game.SetActive(false);
        lbMoney.text = String.Empty + CommonFunction.FormatMoney(totalmoney);
    }

    private IEnumerator callboluot(float time)
    {
        skipturn.SetActive(true);
        yield return new WaitForSeconds(time);
        skipturn.SetActive(false);
    }

    /// <summary>
    /// Only the five listed result types change the sprite; any other type keeps whatever sprite is
    /// already set. Win sprites are 211×220, and lose sprites are 72 high.
    /// </summary>
    private IEnumerator callwinlose(float time, int type)
    {
        //WIN
        if (type == gameplaysources.EventCardGame.WIN_TRANG)
        {
            result.GetComponent<UISprite>().spriteName = "antrang";
            result.GetComponent<UISprite>().SetDimensions(211, 220);
        }
        else if (type == gameplaysources.EventCardGame.WIN_DUTMU)
        {
            result.GetComponent<UISprite>().spriteName = "tlmn_dutmu";
            result.GetComponent<UISprite>().SetDimensions(211, 220);
        }
        else if (type == gameplaysources.EventCardGame.WIN_NORMAL)
        {
            result.GetComponent<UISprite>().spriteName = "thang_tienlen";
            result.GetComponent<UISprite>().SetDimensions(211, 220);
        }
        //LOSE
        else if (type == gameplaysources.EventCardGame.LOSE_CONG)
        {
            result.GetComponent<UISprite>().spriteName = "econg";
            result.GetComponent<UISprite>().SetDimensions(173, 72);
        }
        else if (type == gameplaysources.EventCardGame.LOSE_NORMAL)
        {
            result.GetComponent<UISprite>().spriteName = "thua_tienlen";
            result.GetComponent<UISprite>().SetDimensions(201, 72);
        }

        result.SetActive(true);
        yield return new WaitForSeconds(time);
        result.SetActive(false);
    }

    private IEnumerator callhienthithoi(float waittime, int lstthoi)
    {
        Debug.Log("HIEN THI THOI:" + lstthoi);
        // lstthoi is a bit mask; zero or a negative value shows nothing.
        if (lstthoi > 0)
        {
            string spritename = String.Empty;
            // Each set bit adds one sprite, with the bit index picking the image, in order from
            // bit 0 upward. For example, 5 sets bits 0 and 2, giving tlmn_thoidoi2 then
            // tlmn_thoi2den.
            byte[] lstThoiEvent = getArrThoi(lstthoi);
            thoieventgame.SetActive(true);
            GameObject frame = thoieventgame.transform.Find("grid").gameObject;

            foreach (Transform child in frame.transform)
            {
                GameObject.Destroy(child.gameObject);
            }

            for (int i = 0; i < lstThoiEvent.Length; i++)
            {
                if (lstThoiEvent[i] > 0)
                {
                    Debug.Log("-->" + i);
                    GameObject opthoi = UnityEngine.Object.Instantiate(othoievent);
                    if (frame != null)
                    {
                        opthoi.transform.parent = frame.transform;
                        opthoi.transform.localScale = new Vector3(1f, 1f, 1f);
                        opthoi.transform.localPosition = new Vector3(0f, 0f, 0f);
                    }
                    if (i == 0)
                    {
                        spritename = "tlmn_thoidoi2";
                        opthoi.GetComponent<UISprite>().SetDimensions(149, 72);
                    }
                    else if (i == 1)
                    {
                        spritename = "tlmn_thoi2do";
                        opthoi.GetComponent<UISprite>().SetDimensions(43, 72);
                    }
                    else if (i == 2)
                    {
                        spritename = "tlmn_thoi2den";
                        opthoi.GetComponent<UISprite>().SetDimensions(46, 72);
                    }
                    else if (i == 3)
                    {
                        spritename = "babich";
                        opthoi.GetComponent<UISprite>().SetDimensions(87, 72);
                    }
                    else if (i == 4)
                    {
                        spritename = "tlmn_thoi3doithong";
                        opthoi.GetComponent<UISprite>().SetDimensions(395, 72);
                    }
                    else if (i == 5)
                    {
                        spritename = "tlmn_tuquy";
                        opthoi.GetComponent<UISprite>().SetDimensions(227, 72);
                    }
                    else if (i == 6)
                    {
                        spritename = "tlmn_thoi4doithong";
                        opthoi.GetComponent<UISprite>().SetDimensions(395, 72);
                    }
                    opthoi.GetComponent<UISprite>().spriteName = spritename;
                }
            }

            // The grid is repositioned once, after all sprites are added; the overlay then hides
            // after waittime.
            frame.GetComponent<UIGrid>().repositionNow = true;
            frame.GetComponent<UIGrid>().Reposition();
            yield return new WaitForSeconds(waittime);
            thoieventgame.SetActive(false);
        }
    }

    /// <summary>
    /// Builds sprite names for a signed amount, lowest digit first, with a dot after every third
    /// digit and the sign last; negative amounts use the _grey set. Example for 1234: the loop adds
    /// 4, 3, 2, dot and stops at 1, which is added next, then cong. The result is 4,3,2,dot,1,cong,
    /// displayed reversed as cong 1 dot 2 3 4.
    /// </summary>
    private List<string> getnumbereatenmoney(long money)
    {
        List<string> lstnumber = new List<string>();
        long am = System.Math.Abs(money);
        int count = 0;

        // The loop stops at the leading digit, so a dot is always followed by another digit:
        // 123456 gives 6,5,4,dot,3,2 and then 1.
        for (; am >= 10; am /= 10)
        {
            if (money > 0)
            {
                lstnumber.Add((am % 10) + String.Empty);
            }
            else
            {
                lstnumber.Add((am % 10) + "_grey");
            }
            count++;
            if (count % 3 == 0)
            {
                if (money > 0)
                {
                    lstnumber.Add("dot");
                }
                else
                {
                    lstnumber.Add("dot_grey");
                }
            }
        }

        // Adds the leading digit left over after the loop.
        if (am > 0)
        {
            if (money > 0)
            {
                lstnumber.Add(am + String.Empty);
            }
            else
            {
                lstnumber.Add(am + "_grey");
            }
        }
        // Positive amounts end with cong; all others end with sub_grey.
        if (money > 0)
        {
            lstnumber.Add("cong");
        }
        else
        {
            lstnumber.Add("sub_grey");
        }
        return lstnumber;
    }

    /// <summary>
    /// Decodes total from bit 6 down to bit 0. For 5, the checks against 64, 32, 16 and 8 fail, 4
    /// is taken (bit 2) leaving 1, 2 fails, and 1 is taken (bit 0).
    /// </summary>
    private byte[] getArrThoi(int total)
    {
        //MAX 7
        int maxlength = 7;
        byte[] arythoi = new byte[maxlength];
        for (int i = (maxlength - 1); i >= 0; i--)
        {
            arythoi[i] = 0;
            if (total >= System.Math.Pow(2, i))
            {
                arythoi[i] = 1;
                total -= (int)System.Math.Pow(2, i);
            }
        }
        return arythoi;
    }

    /// <summary>
    /// Hides the money, result, penalty and skip-turn overlays, each only if currently visible.
    /// </summary>
    internal void HideEvent()
    {
        GameObject opevent = transform.Find("eventgame/moneyplayer").gameObject;
        if (opevent.activeInHierarchy)
        {
            opevent.SetActive(false);
        }
        if (result.activeInHierarchy)
        {
            result.SetActive(false);
        }
        if (thoieventgame.activeInHierarchy)
        {
            thoieventgame.SetActive(false);
        }
        if (skipturn.activeInHierarchy)
        {
            skipturn.SetActive(false);
        }
    }

    /// <summary>
    /// kickbtn is found only for seats other than the main player; Invoke hides it again by method
    /// name after 3 s.
    /// </summary>
    internal void ShowKickButton()
    {
        kickbtn.SetActive(true);
        Invoke("HideKickButton", 3f);
    }

    internal void HideKickButton()
    {
        kickbtn.SetActive(false);
    }
}
