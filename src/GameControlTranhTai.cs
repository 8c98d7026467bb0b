/*
 * Runs a high-low card mini-game screen. Buttons send start, play, higher, lower and new-round
 * requests for the current bet level, and the server's replies arrive through the
 * slothilowListener callbacks. Those callbacks only copy values into the static DataTranhTai
 * object and raise flags; Update acts on the flags on the next frame, and RandomBai, DisplayBai
 * and DelayReset chain through timed Invoke calls. Cards are indices 0–51 with rank i/4+1 and suit
 * i%4, so 0–3 are aces, counted in data.numberA. A two-minute countdown restarts with each shown
 * card, and when it runs out while a round is active, Next sends a move by itself.
 */
using socketplugin;
using UnityEngine;
using System.Globalization;
using Observer;

public class GameControlTranhTai : MonoBehaviour, slothilowListener
{

    public GameObject effectBai;
    public GameObject displayBai;
    public GameObject itemBai;
    public GameObject GridBai;
    public UILabel time;
    public Transform moneyWinParent;
    public GameObject moneyWin;
    /// <summary>
    /// Local position for the next history card in GridBai; posX holds its x, which AddBai advances
    /// by 45 per card.
    /// </summary>
    private Vector2 posBai;
    private int posX;
    private static string NoticeStart="Click Bất đầu để bắt đầu chơi!";
    private static string NoticeEndGame="Bạn đã thua, chúc bạn may mắn lần sau!";
    private static string NoHu="Chúc mừng bạn đã nổ hũ";
    private MiniGameManager MManager;
    private HelpMiniGame helpMiniGame;

    /// <summary>
    /// Bet level index, expected in 0..4, sent with every request; response callbacks overwrite it
    /// with the server's moneycuoc value. Being static, it keeps its value across enable and
    /// disable.
    /// </summary>
    public static long moneyCuoc = 0;
    /// <summary>
    /// Countdown seconds; 120 matches the "2:00" text written on every reset.
    /// </summary>
    private float timeLeft = 120;
    bool timeStart;
    /// <summary>
    /// Flags raised by the network callbacks and cleared by Update once it has done the matching UI
    /// work; reset marks a round that ends after the next card is shown.
    /// </summary>
    bool UpUI, displayResult,reset,RestartUI,notice,win;
    /// <summary>
    /// Greek culture, used for the thousands grouping on the floating win label.
    /// </summary>
    CultureInfo elGR = CultureInfo.CreateSpecificCulture("el-GR");
    /// <summary>
    /// Handles both the cached and the fresh slot-config reply. It finds the first entry whose id
    /// is 3 and reads the value of each element of its first setting's betGold array as bet labels.
    /// On an empty result or no matching id, the labels stay unchanged.
    /// </summary>
    void OnDoneLoadTranhTaiCaoThap(System.Collections.ArrayList result)
    {
        if (result.Count > 0)
        {

            SimpleJSON.JSONNode jsondata = SimpleJSON.JSONNode.Parse(result[0].ToString());
            // This local data hides the static DataTranhTai field for the rest of the method, and
            // its initial node is replaced before use.
            SimpleJSON.JSONNode data = new SimpleJSON.JSONNode();
            for (int i = 0; i < jsondata.Count; i++)
            {
                if (jsondata[i]["id"].AsInt == 3)
                {
                    data = jsondata[i]["setting"][0]["betGold"];
                        
                        
                    long[] l = new long[data.Count];
                    for(int j=0;j<data.Count;j++)
                    {
                        // Read as int and widened to long, so larger values do not survive the
                        // read.
                        l[j]=data[j]["value"].AsInt;
                    }
                    SetMucCuoc(l);
                    return;
                }
            }
        }
    }
    /// <summary>
    /// Copies exactly the first five values, so l must hold at least five, and data.modeLabel must
    /// also hold five slots.
    /// </summary>
    void SetMucCuoc(long[]l){
        for(int i=0;i<5;i++){
        data.modeLabel[i]=l[i];
        }
        this.PostEvent(EventID.TranhTai_OnUpdateUI);
    }

    /// <summary>
    /// Shared round state. OnDisable and RestartPLay reset only some of its fields, so values such
    /// as Fund, result and his_int persist across disable and enable.
    /// </summary>
    public static DataTranhTai data = new DataTranhTai();

    void Awake()
    {
        // Registers this object to receive the hilow replies handled below.
        ShareNetWork.session.itsMessenger.setHilowListener(this);

        MManager = FindObjectOfType<MiniGameManager>();
        helpMiniGame = FindObjectOfType<HelpMiniGame>();
    }

    void OnEnable()
    {
        // Asks the server for the state at the current bet level; the reply, donestartlhilow,
        // decides whether an unfinished round is restored.
        ShareNetWork.centersenddata.callgetstarthilow((byte)moneyCuoc);
        // Polls the jackpot now and every 15 seconds while the screen is enabled; OnDisable
        // cancels this.
        InvokeRepeating("LoopGetJackpot", 0f, 15);

    }

    void OnDisable()
    {
        data.numberPlay = 0;
        posX = 0;
        posBai = Vector2.zero;
        CancelInvoke("LoopGetJackpot");
    }

    void LoopGetJackpot()
    {
        GetFund();
    }

    // Use this for initialization
    void Start()
    {
        // Clears round state before requesting the bet configuration; the config reply then fills
        // the level labels.
        RestartPLay();
        PoolAPI poolApi = FindObjectOfType<PoolAPI>();
        poolApi.ExecuteSlotConfig(OnDoneLoadTranhTaiCaoThap, OnDoneLoadTranhTaiCaoThap);
    }

    /// <summary>
    /// Returns the screen to the idle, not-playing state and hides both card displays. It does not
    /// clear the history row or his_int, so callers that end a round remove those separately.
    /// </summary>
    void RestartPLay()
    {
        posX = 0;
        posBai = Vector2.zero;
        data.Play = false;
        data.ID = 0;
        data.numberPlay = 0;
        data.numberA = 0;
        data.MoneyHight = data.MoneyLow = 0;
        effectBai.SetActive(false);
        displayBai.SetActive(false);
        timeStart = false;
    }

    /// <summary>
    /// ClickC1 to ClickC5 change the bet level only while no round is active and only when the
    /// level differs. Each one requests the start state for the new level and then refreshes its
    /// jackpot.
    /// </summary>
    public void ClickC1()
    {
        if(!data.Play)
        if (moneyCuoc != 0)
        {
            ShareNetWork.centersenddata.callgetstarthilow((int)0);
            moneyCuoc = (int)0;
            GetFund();
        }
    }

    public void ClickC2()
    {
        if(!data.Play)
        if (moneyCuoc != 1)
        {
            ShareNetWork.centersenddata.callgetstarthilow((int)1);
            moneyCuoc = (int)1;
            GetFund();
        }
    }

    public void ClickC3()
    {
        if(!data.Play)
        if (moneyCuoc != 2)
        {
            ShareNetWork.centersenddata.callgetstarthilow((int)2);
            moneyCuoc = (int)2;
            GetFund();
        }
    }

    public void ClickC4()
    {
        if(!data.Play)
        if (moneyCuoc != 3)
        {
            ShareNetWork.centersenddata.callgetstarthilow((int)3);
            moneyCuoc = (int)3;
            GetFund();
        }
    }

    public void ClickC5()
    {
        if(!data.Play)
        if (moneyCuoc != 4)
        {
            ShareNetWork.centersenddata.callgetstarthilow((int)4);
            moneyCuoc = (int)4;
            GetFund();
        }
    }

    /// <summary>
    /// Requests the jackpot for the current level; levels outside 0..4 send nothing. Each case
    /// passes the same number as moneyCuoc, so a new level needs both a case here and in the play
    /// methods.
    /// </summary>
    private void GetFund()
    {
        if (moneyCuoc >= 0 && moneyCuoc <= 4)
        {
            switch (moneyCuoc)
            {
                case 0:
                    ShareNetWork.centersenddata.callgetjackpothilow((int)0);
                    break;
                case 1:
                    ShareNetWork.centersenddata.callgetjackpothilow((int)1);
                    break;
                case 2:
                    ShareNetWork.centersenddata.callgetjackpothilow((int)2);
                    break;
                case 3:
                    ShareNetWork.centersenddata.callgetjackpothilow((int)3);
                    break;
                case 4:
                    ShareNetWork.centersenddata.callgetjackpothilow((int)4);
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Sends step 0, which starts a round, only when none is active; the reply comes to
    /// donepullhilow.
    /// </summary>
    public void Play()
    {
        if (!data.Play)
        {
            ShareNetWork.centersenddata.callplayhilow((byte)moneyCuoc, 0, 0);
        }
    }

    /// <summary>
    /// Second argument 1 is a guess during a round; third argument 1 here and 0 in ButtonLow tell
    /// the two guesses apart. Next sends the same pair when the timer runs out.
    /// </summary>
    public void ButtonHight()
    {
        if (moneyCuoc >= 0 && moneyCuoc <= 4)
        {
            switch (moneyCuoc)
            {
                case 0:
                    ShareNetWork.centersenddata.callplayhilow((byte)0, 1, 1);
                    break;
                case 1:
                    ShareNetWork.centersenddata.callplayhilow((byte)1, 1, 1);
                    break;
                case 2:
                    ShareNetWork.centersenddata.callplayhilow((byte)2, 1, 1);
                    break;
                case 3:
                    ShareNetWork.centersenddata.callplayhilow((byte)3, 1, 1);
                    break;
                case 4:
                    ShareNetWork.centersenddata.callplayhilow((byte)4, 1, 1);
                    break;
                default:
                    break;
            }
        }

    }

    public void ButtonLow()
    {
        if (moneyCuoc >= 0 && moneyCuoc <= 4)
        {
            switch (moneyCuoc)
            {
                case 0:
                    ShareNetWork.centersenddata.callplayhilow((byte)0, 1, 0);
                    break;
                case 1:
                    ShareNetWork.centersenddata.callplayhilow((byte)1, 1, 0);
                    break;
                case 2:
                    ShareNetWork.centersenddata.callplayhilow((byte)2, 1, 0);
                    break;
                case 3:
                    ShareNetWork.centersenddata.callplayhilow((byte)3, 1, 0);
                    break;
                case 4:
                    ShareNetWork.centersenddata.callplayhilow((byte)4, 1, 0);
                    break;
                default:
                    break;
            }
        }
    }

    public void ButtonClose()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Sends second argument 2 at the current level; Next also calls this when the timer runs out
    /// and data.numberPlay is 1 or less.
    /// </summary>
    public void ButtonNew()
    {
        if (moneyCuoc >= 0 && moneyCuoc <= 4)
        {
            switch (moneyCuoc)
            {
                case 0:
                    ShareNetWork.centersenddata.callplayhilow((byte)0, 2, 0);
                    break;
                case 1:
                    ShareNetWork.centersenddata.callplayhilow((byte)1, 2, 0);
                    break;
                case 2:
                    ShareNetWork.centersenddata.callplayhilow((byte)2, 2, 0);
                    break;
                case 3:
                    ShareNetWork.centersenddata.callplayhilow((byte)3, 2, 0);
                    break;
                case 4:
                    ShareNetWork.centersenddata.callplayhilow((byte)4, 2, 0);
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Called from Update when a result arrives. A card in 0..51 shows the shuffle effect and
    /// displays the card one second later. Any other value, such as the 52 that donepullhilow
    /// substitutes for step 2, takes the else branch: it raises win, resets the round and clears
    /// the history.
    /// </summary>
    private void RandomBai()
    {
        if (data.result >= 0 && data.result < 52)
        {
            this.PostEvent(EventID.TranhTai_OnStartRandom);
			displayBai.SetActive(false);
            effectBai.SetActive(true);
            Invoke("DisplayBai", 1);
        }
        else
        {
            // Makes the next Update spawn the floating "+moneyWin" label.
            win=true;
            timeStart = false;
            time.text = "2:00";
            timeLeft = 120;
            RestartPLay();
            DestroyListBai();
            data.his_int.Clear();
            this.PostEvent(EventID.TranhTai_OnPostNotice, NoticeStart);
            this.PostEvent(EventID.TranhTai_OnUpdateUI);

            reset = false;
        }
    }

    /// <summary>
    /// Ends the one-second shuffle effect. When reset is set, the round is over: the row is cleared
    /// and one of two end notices is posted depending on the ace count, then DelayReset runs after
    /// 1.5 s. Otherwise the newest card is appended to the row, and a third ace also ends the
    /// round.
    /// </summary>
    private void DisplayBai()
    {
        if (data.result >= 0 && data.result < 52 )
        {
		
            effectBai.SetActive(false);
            displayBai.SetActive(true);
            displayBai.GetComponent<UISprite>().spriteName = DecodeResult(data.result);
            // Each shown card restarts the full two-minute countdown.
            timeLeft = 120;
            timeStart = true;

            if (reset)
            {
                DestroyListBai();
                data.his_int.Clear();

                if (data.numberA < 3)
                {
                    this.PostEvent(EventID.TranhTai_OnPostNotice, NoticeEndGame);
                }
                else
                {
                    this.PostEvent(EventID.TranhTai_OnPostNotice, NoHu);
                }
                Invoke("DelayReset", 1.5f);
            }
            else
            {
                this.PostEvent(EventID.TranhTai_OnUpdateUI);
                this.PostEvent(EventID.TranhTai_OnEndRandom);
                // The reply handlers add the card to his_int before raising displayResult, so the
                // last index is the card just drawn.
                AddBai(data.his_int.Count - 1);
                if (data.numberA >= 3)
                {
                    this.PostEvent(EventID.TranhTai_OnPostNotice, NoHu);
                    DestroyListBai();
                    data.his_int.Clear();
                    Invoke("DelayReset", 1.5f);
                }
            }
        }
        else
        {
            timeStart = false;
            time.text = "2:00";
            timeLeft = 120;
            RestartPLay();
            DestroyListBai();
            this.PostEvent(EventID.TranhTai_OnPostNotice, NoticeStart);
            this.PostEvent(EventID.TranhTai_OnUpdateUI);
            reset = false;

        }
    }

    /// <summary>
    /// Runs 1.5 s after a round ends, so the final card and notice stay visible before the screen
    /// returns to idle.
    /// </summary>
    void DelayReset()
    {
        timeStart = false;
        time.text = "2:00";
        timeLeft = 120;
        RestartPLay();
        this.PostEvent(EventID.TranhTai_OnEndRandom);
        this.PostEvent(EventID.TranhTai_OnPostNotice, NoticeStart);
        this.PostEvent(EventID.TranhTai_OnUpdateUI);
        reset = false;
    }

    /// <summary>
    /// Appends card his_int[i] to the history row at posBai and moves the next slot 45 units right,
    /// so with posX starting at 0 the third card sits at x=90. The label shows the rank, and the
    /// sprite name uses the suit code; card 45 gives "Q" and "card_suit_2".
    /// </summary>
    private void AddBai(int i)
    {
        GameObject item = (GameObject)Instantiate(itemBai, GridBai.transform);
        item.transform.parent = GridBai.transform;
        item.transform.localPosition = posBai;
        item.transform.localScale = Vector3.one;
        posX += 45;
        posBai.x = posX;
        item.transform.Find("Label").gameObject.GetComponent<UILabel>().text = DecodeResultChat(data.his_int[i]);
        item.transform.Find("Sprite").gameObject.GetComponent<UISprite>().spriteName = "card_suit_" + SubDecode(data.his_int[i] % 4);
    }

    private void DestroyListBai()
    {
        // Walks the children from the last index down to 0 and destroys each one.
        for (int i = GridBai.transform.childCount; i > 0; --i)
        {
            Destroy(GridBai.transform.GetChild(i - 1).gameObject);
        }

    }

    /// <summary>
    /// Consumes the flags raised by the callbacks, one block per flag, then ticks the countdown.
    /// Several flags can be handled in the same frame, in the order written.
    /// </summary>
    void Update()
    {
        if (win)
        {
            string moniePlay = data.Fund.ToString("0,0", elGR);
            GameObject moneyFloatWin = (GameObject)Instantiate(moneyWin, transform);
            moneyFloatWin.transform.localPosition = new Vector3(-72,  -63, 0);
            moneyFloatWin.transform.localScale = Vector3.one;
            // "0,0" keeps at least two digits and groups thousands with the culture's separator,
            // so 1234567 shows as "+1.234.567" and 5 as "+05". The label is removed after 3 s.
            moneyFloatWin.GetComponent<UILabel>().text = "+" + data.moneyWin.ToString("0,0", elGR);
            Destroy(moneyFloatWin, 3);
            win = false;
        }
        if (notice)
        {
            this.PostEvent(EventID.TranhTai_OnPostNotice, data.notice);
            notice=false;
        }
        if (UpUI)
        {   
            if (data.Play)
            {
                // A null notice is posted while a round is active, and the start prompt otherwise.
                this.PostEvent(EventID.TranhTai_OnPostNotice, (string)null);
            }
            else
            {   
                this.PostEvent(EventID.TranhTai_OnPostNotice, NoticeStart);
            }
            this.PostEvent(EventID.TranhTai_OnUpdateUI);

            UpUI = false;
        }
        if (displayResult)
        {
            // Clears any notice before the card animation starts.
            this.PostEvent(EventID.TranhTai_OnPostNotice, string.Empty);
            RandomBai();
            displayResult = false;
        }

        // Set by donestartlhilow when the server reports a round still in progress. Rebuilds
        // his_int, the card row and the ace count from data.history, then shows the current card.
        // numberPlay is incremented per history card but is not zeroed here.
        if (RestartUI)
        {
            data.numberA = 0;

            timeStart = false;
            time.text = "2:00";
            timeLeft = 120;

            DestroyListBai();
            data.his_int.Clear();
            for (int i = 0; i < data.history.Length; i++)
            {
                data.his_int.Add(System.Convert.ToInt32(data.history[i]));
                data.numberPlay++;
                AddBai(i);
                // History values 0 to 3 are the four aces.
                if (System.Convert.ToInt32(data.history[i]) == 0 || System.Convert.ToInt32(data.history[i]) == 1 || System.Convert.ToInt32(data.history[i]) == 2 || System.Convert.ToInt32(data.history[i]) == 3)
                {
                    data.numberA++;
                }
            }
            displayBai.SetActive(true);
            displayBai.GetComponent<UISprite>().spriteName = DecodeResult(data.result);
            if (data.history.Length <= 0)
            {
                this.PostEvent(EventID.TranhTai_OnPostNotice, NoticeStart);
            }
            else
            {
                this.PostEvent(EventID.TranhTai_OnPostNotice, string.Empty);
            }
            this.PostEvent(EventID.TranhTai_OnUpdateUI);
            RestartUI = false;
        }

        // Text examples: 95.3 s gives "01:35", 65.2 gives "01:05", 42.7 gives "00:42" and 7.9
        // gives "00:07". Below zero, Next runs once and the countdown stops.
        if (timeStart)
        {
            timeLeft -= Time.deltaTime;
            if (timeLeft >= 70)
            {
                time.text = "01:" + (int)timeLeft % 60;
            }
            else if (timeLeft >= 60)
            {
                time.text = "01:0" + (int)timeLeft % 60;
            }
            else if (timeLeft >= 10)
            {
                time.text = "00:" + (int)timeLeft;
            }
            else if (timeLeft >= 0)
            {
                time.text = "00:0" + (int)timeLeft;
            }
            else
            {
                Next();
                timeStart = false;
            }
        }

    }

    /// <summary>
    /// Acts only during a round. After more than one play, current cards 0–3 or 24–51 send the
    /// ButtonLow arguments, and 4–23 send the ButtonHight arguments. With one play or fewer it
    /// calls ButtonNew.
    /// </summary>
    private void Next()
    {
        if (data.Play)
        {
            if (data.numberPlay > 1)
            {
                if (data.result <= 3 || data.result > 23)
                {
                    if (moneyCuoc >= 0 && moneyCuoc <= 4)
                    {
                        switch (moneyCuoc)
                        {
                            case 0:
                                ShareNetWork.centersenddata.callplayhilow((byte)0, 1, 0);
                                break;
                            case 1:
                                ShareNetWork.centersenddata.callplayhilow((byte)1, 1, 0);
                                break;
                            case 2:
                                ShareNetWork.centersenddata.callplayhilow((byte)2, 1, 0);
                                break;
                            case 3:
                                ShareNetWork.centersenddata.callplayhilow((byte)3, 1, 0);
                                break;
                            case 4:
                                ShareNetWork.centersenddata.callplayhilow((byte)4, 1, 0);
                                break;
                            default:
                                break;
                        }
                    }
                }
                else
                {
                    if (moneyCuoc >= 0 && moneyCuoc <= 4)
                    {
                        switch (moneyCuoc)
                        {
                            case 0:
                                ShareNetWork.centersenddata.callplayhilow((byte)0, 1, 1);
                                break;
                            case 1:
                                ShareNetWork.centersenddata.callplayhilow((byte)1, 1, 1);
                                break;
                            case 2:
                                ShareNetWork.centersenddata.callplayhilow((byte)2, 1, 1);
                                break;
                            case 3:
                                ShareNetWork.centersenddata.callplayhilow((byte)3, 1, 1);
                                break;
                            case 4:
                                ShareNetWork.centersenddata.callplayhilow((byte)4, 1, 1);
                                break;
                            default:
                                break;
                        }
                    }
                }
            }
            else
            {
                ButtonNew();
            }
        }
    }

    /// <summary>
    /// Builds the display sprite name from rank and suit code, for example 45 gives "BO Q (2)" and
    /// 2 gives "BO A (4)". Indices 52 and above return null.
    /// </summary>
    private string DecodeResult(int i)
    {
        if (i < 52)
        {
            int num = (i / 4) + 1;
            int sub = i % 4;

            if (num == 1)
            {
                return "BO A (" + SubDecode(sub) + ")";
            }
            else if (num > 1 && num <= 10)
            {
                return "BO " + num + " (" + SubDecode(sub) + ")";
            }
            else
            {
                switch (num)
                {
                    case 11:
                        return "Bo J (" + SubDecode(sub) + ")";
                    case 12:
                        return "BO Q (" + SubDecode(sub) + ")";
                    case 13:
                        return "BO K (" + SubDecode(sub) + ")";
                    default:
                        break;
                }
            }
        }

        return null;
    }
    /// <summary>
    /// Rank text only, with no range check, so 52 gives rank 14 and returns null.
    /// </summary>
    private string DecodeResultChat(int i)
    {
        int num = (i / 4) + 1;
        if (num == 1)
        {
            return "A";
        }
        else if (num > 1 && num <= 10)
        {
            return "" + num;
        }
        else
        {
            switch (num)
            {
                case 11:
                    return "J";
                case 12:
                    return "Q";
                case 13:
                    return "K";
                default:
                    break;
            }
        }

        return null;
    }

    /// <summary>
    /// Maps suit remainder to the number used in names: 0 to 3, 1 to 2, 2 to 4, and anything else
    /// to 1.
    /// </summary>
    private int SubDecode(int i)
    {
        if (i == 0)
        {
            return 3;
        }
        else if (i == 1)
        {
            return 2;
        }
        else if (i == 2)
        {
            return 4;
        }

        return 1;
    }

    /// <summary>
    /// Both the cached and the fresh log reply go to the same leaderboard method; the 3 matches the
    /// config entry id read at load.
    /// </summary>
    public void Info()
    {
        PoolAPI poolApi = FindObjectOfType<PoolAPI>();
        poolApi.ExecuteSlotLog(OnDoneCacheLoadSlotLog, OnDoneLoadSlotLog, 3);
    }

    public void OnDoneCacheLoadSlotLog(System.Collections.ArrayList list)
    {
        MManager.LeaderBoardLoadLogTranhTaiCaoThap(list);
    }

    public void OnDoneLoadSlotLog(System.Collections.ArrayList list)
    {
        MManager.LeaderBoardLoadLogTranhTaiCaoThap(list);
    }

    /// <summary>
    /// Same pattern as Info, for the top-player list.
    /// </summary>
    public void Achiement()
    {
        PoolAPI poolApi = FindObjectOfType<PoolAPI>();
        poolApi.ExecuteSlotTop(OnDoneCacheLoadSlotTop, OnDoneLoadSlotTop, 3);
    }

    public void OnDoneCacheLoadSlotTop(System.Collections.ArrayList list)
    {
        MManager.LeaderBoardLoadTopTranhTaiCaoThap(list);
    }

    public void OnDoneLoadSlotTop(System.Collections.ArrayList list)
    {
        MManager.LeaderBoardLoadTopTranhTaiCaoThap(list);
    }

    public void Question()
    {
        helpMiniGame.SwitchHelp(HelpMiniGame.HelpType.TranhTaiCaoThap);
    }
    /// <summary>
    /// Server reply to a play request. It only stores values and raises flags for Update. The step
    /// 0 branch starts a round, step 2 or a zero resultmoney ends it, and step 1 continues it.
    /// Every ace reply bumps numberA first, whichever branch follows.
    /// </summary>
    public void donepullhilow(int cmd, long idsession, int step, int card, long rewardlow, long rewardhi, long resultmoney, long moneyplayer, long moneycuoc, string strresult)
    {
        if (card >= 0 && card < 4)
        {
            data.numberA++;

        }

        // Accepted only while no round is active, so a step 0 reply during play falls through to
        // the later branches.
        if (!data.Play && step == (int)0)
        {
            data.ID = idsession;
            data.result = card;
            data.MoneyLow = rewardlow;
            data.MoneyHight = rewardhi;
            data.MoneyCenter = resultmoney;
            moneyCuoc = moneycuoc;
            data.moneyPlayer = moneyplayer;
            data.strresult = strresult;
            data.his_int.Add(card);
            data.Play = true;
            data.numberPlay++;
            displayResult = true;
        }
        else if (step == 2 || resultmoney == 0)
        {
            // The pending MoneyCenter becomes the win shown by Update, and card 52 pushes
            // RandomBai into its win-and-reset branch.
            if (step == 2)
            {
                data.moneyWin = data.MoneyCenter;
                card = 52;
            }
            data.ID = idsession;
            data.result = card;
            data.MoneyLow = rewardlow;
            data.MoneyHight = rewardhi;
            data.MoneyCenter = resultmoney;
            moneyCuoc = moneycuoc;
            data.moneyPlayer = moneyplayer;
            data.strresult = strresult;
            data.his_int.Clear();
            displayResult = true;
            // Tells DisplayBai to finish the round after showing this card.
            reset = true;

        }
        else if (step == 1)
        {
            data.ID = idsession;
            data.result = card;
            data.MoneyLow = rewardlow;
            data.MoneyHight = rewardhi;
            data.MoneyCenter = resultmoney;
            moneyCuoc = moneycuoc;
            data.moneyPlayer = moneyplayer;
            data.strresult = strresult;
            data.his_int.Add(card);
            data.numberPlay++;
            displayResult = true;
            // Stops the countdown until DisplayBai shows the new card and restarts it.
            timeStart = false;
        }
    }
    /// <summary>
    /// Reply to the start request sent on enable or on a level change. A card in 0..51 means a
    /// round is in progress and is restored through RestartUI; otherwise the screen stays idle with
    /// numberA cleared.
    /// </summary>
    public void donestartlhilow(int cmd, long idsession, int step, int card, long rewardlow, long rewardhi, long resultmoney, long moneyplayer, long moneycuoc, string strresult, string strlastcards)
    {
        data.ConvertToList(strlastcards);
        if (card >= 0 && card < 52)
        {
            data.ID = idsession;
            data.result = card;
            data.MoneyLow = rewardlow;
            data.MoneyHight = rewardhi;
            data.MoneyCenter = resultmoney;
            moneyCuoc = moneycuoc;
            data.moneyPlayer = moneyplayer;
            data.strresult = strresult;
            data.Play = true;
            RestartUI = true;
        }
        else
        {
            data.ID = idsession;
            data.result = card;
            data.MoneyLow = rewardlow;
            data.MoneyHight = rewardhi;
            data.MoneyCenter = resultmoney;
            moneyCuoc = moneycuoc;
            data.moneyPlayer = moneyplayer;
            data.strresult = strresult;
            data.Play = false;
            UpUI = true;
            data.numberA = 0;
        }
    }
    /// <summary>
    /// Stores the jackpot only when muccuoc equals the current level, so a reply for a level the
    /// player has already left is ignored. The UI refresh is requested in every case.
    /// </summary>
    public void donegetjackpothilow(long jackport,int muccuoc)
    {
        switch (muccuoc)
        {
            case 0:
                if (moneyCuoc == 0)
                {
                    data.Fund = jackport;
                }
                break;
            case 1:
                if (moneyCuoc == 1)
                {
                    data.Fund = jackport;
                }
                break;
            case 2:
                if (moneyCuoc == 2)
                {
                    data.Fund = jackport;
                }
                break;
            case 3:
                if (moneyCuoc == 3)
                {
                    data.Fund = jackport;
                }
                break;
            case 4:
                if (moneyCuoc == 4)
                {
                    data.Fund = jackport;
                }
                break;
            default:
                break;
        }

        UpUI = true;
    }
    /// <summary>
    /// Stores the server message for Update to post as a notice on the next frame.
    /// </summary>
    public void exceptionpullhilow(string message)
    {
        data.notice = message;
        notice = true;
    }
}
