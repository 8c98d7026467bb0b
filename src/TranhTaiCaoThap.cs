/*
 * Runs the high/low billiard-ball round against a socket server. StartGame resets the screen and
 * asks the server for any run already in progress. SetHigh or SetLow sends a play and starts the
 * wheel spinning, and NhanThuong sends a collect. Server replies arrive through the listener
 * methods, which only store their arguments and raise flags. Update polls those flags each frame
 * and drives the spin in three phases before PlayStopBall judges the draw. ShowWin ends every run
 * and calls StartGame again three seconds later.
 */
using socketplugin;
using SimpleJSON;
using System.Collections;
using UnityEngine;

public class TranhTaiCaoThap : MonoBehaviour, slothilowbidaListener
{

    /// <summary>
    /// Rotated about its local z axis on every spinning frame by _velocity times the frame time.
    /// </summary>
    public Transform biQuay;
    /// <summary>
    /// Target spin speed in degrees per second; the negative sign makes the z angle decrease while
    /// spinning.
    /// </summary>
    private float _baseSpinVelocity = -400; //co ban la 400
    private float _velocity;

    private bool isSpinning = false;

    /// <summary>
    /// Number of the last ball shown, 1-based; 0 means no ball yet, which turns the next play into
    /// a first draw rather than a guess.
    /// </summary>
    private int previousBall = 0;

    public UISprite sprPrevBall;

    public GameObject QuayButton;

    public UISprite nenBall;

    private bool _isPlayerHigh;
    /// <summary>
    /// Streak count shown on the progress bar; while it is above 0 the stake level can't be
    /// changed.
    /// </summary>
    private int currentPlay = 0;
    private int winLevels = 0;
    /// <summary>
    /// Raised when a spin starts and by PlayStopBall, so the timeout countdown in Update runs during
    /// the spin until a result position is loaded.
    /// </summary>
    private bool _isWaitData = false;
    private bool _isPlaying = false;
    /// <summary>
    /// Set by DoneLoadData once the server's card is known; the spin can't leave its first phase
    /// until then.
    /// </summary>
    private bool _doneLoadViTri = false;
    /// <summary>
    /// Minimum seconds of spinning before a server result is used; it also holds back the pull flag
    /// in Update.
    /// </summary>
    private float _minTimeWait = 2;
    /// <summary>
    /// Seconds left before a spin with no result is stopped and a no-response notice is shown.
    /// </summary>
    private float _maxTimeWait = 15;

    /// <summary>
    /// Degrees of travel left in the final slowdown phase, starting at three full turns; the wheel
    /// stops once this is within 5 of zero.
    /// </summary>
    private float _nextGocQuay = 1080;
    /// <summary>
    /// Degrees counted down in the middle phase, derived from the result slot by DoneLoadData.
    /// </summary>
    private float _nextGocQuayToi; //gocquay cho dung ket qua
    private int _nextExpectedValue;

    private float multiply = 0; //Muc hien tai

    private bool isMoveToward = false;

    public UILabel muc1;
    public UILabel muc2;
    public UILabel muc3;

    public GameObject buttonNhanThuong;

    private Transform betGroup;

    private HelpMiniGame helpMiniGame;

    public GameObject panelGiai;
    public UILabel huJackpot;
    public UILabel thuongJackpot;
    public UISprite progColl;

    public UISprite spriteThap;
    public UISprite spriteCao;
    UISprite sprBall;

    private int[] muccuoc = new int[] { 100, 1000, 1000000 };
    /// <summary>
    /// Index of the selected stake level, 0 to 2; it is sent with every request and is also
    /// overwritten by the jackpot reply.
    /// </summary>
    private byte currentmuccuoc = 0;

    public MiniGameManager mManager;
    //For socket.io 
    private int step;
    private int card;
    private long rewardlow;
    private long rewardhi;
    private long resultmoney;
    private long moneyplayer;
    private long moneycuoc;
    private string strresult;
    private string strlastcards;
    private long jackpothilow;
    private string message;

    /// <summary>
    /// Treated as the wheel's current slot: DoneLoadData measures the travel to the result from it.
    /// </summary>
    public int CurrentSpinning
    {
        get; set;
    }

    private void Awake()
    {
        CurrentSpinning = 0;
        // The Side child holds the three stake-level sprites that ShowSelectBet recolours by
        // index.
        betGroup = transform.Find("Side");
        helpMiniGame = Object.FindObjectOfType<HelpMiniGame>();
    }

    private void OnEnable()
    {
        StartGame();
    }

    private void OnDisable()
    {
        CancelInvoke("CallJackpotHilow");
        CancelInvoke("StartGame");
    }

    //Hiển thị kết quả trên panelgiai 
    void ShowWin(long win, string str, bool isWin)
    {
        // Clearing both flags makes SetHigh and SetLow ignore input until StartGame runs again.
        _isPlaying = false;
        isSpinning = false;
        if (isWin)
        {
            //win giải
            panelGiai.transform.GetChild(0).GetChild(0).GetComponent<UILabel>().text = "+" + CommonFunction.ToShortString(win);
            panelGiai.transform.GetChild(0).GetChild(0).GetComponent<UILabel>().color = Color.yellow;
            // The second child of the panel is only visible on a win.
            panelGiai.transform.GetChild(0).GetChild(1).gameObject.SetActive(true);
            panelGiai.SetActive(true);
        }
        else
        {
            //thua giải
            panelGiai.transform.GetChild(0).GetChild(0).GetComponent<UILabel>().text = str;
            panelGiai.transform.GetChild(0).GetChild(0).GetComponent<UILabel>().color = Color.red;
            panelGiai.transform.GetChild(0).GetChild(1).gameObject.SetActive(false);
            panelGiai.SetActive(true);
        }
        thuongJackpot.text = string.Empty;
        // Every finished run, won or lost, resets the screen through StartGame after three
        // seconds.
        Invoke("StartGame", 3);
    }

    private void ShowCurrentPhase()
    {
        // Advances the streak by one and redraws the progress bar from it.
        currentPlay++;
        setProgColl(currentPlay);
    }

    void setProgColl(int c)
    {
        // A run is shown out of 12 steps; for example c = 6 gives a fill of 0.5, and c = 15 clamps
        // the fill to 1 while the label still reads 15/12.
        float pr = c / 12f;
        if (pr > 1f) pr = 1f;
        progColl.fillAmount = pr;
        progColl.transform.GetChild(0).GetComponent<UILabel>().text = c + "/12";
    }

    void setPrevBall(int ball)
    {
        previousBall = ball;
        string strName = string.Empty;
        // Ball 0 clears the sprite name so no previous ball is drawn.
        if (ball != 0)
        {
            strName = "ball" + ball + "a";
        }
        sprPrevBall.spriteName = strName;
    }

    private void Close()
    {
        gameObject.SetActive(false);
    }

    public void StartGame()
    {
        // Registers this screen again on each start so server replies reach the callbacks below.
        ShareNetWork.session.itsMessenger.setHilowBidaListener(this);
        panelGiai.SetActive(false);
        QuayButton.SetActive(true);
        nenBall.gameObject.SetActive(false);
        previousBall = 0;
        currentPlay = 0;
        setProgColl(0);
        huJackpot.text = "0";
        gameObject.SetActive(true);
        _isPlaying = true;
        SetHiLowState(false);
        QuayButton.GetComponent<UISprite>().spriteName = "2";  //Chổi màu xanh
        QuayButton.GetComponent<BoxCollider>().enabled = true; //Cho xet phép xoay
                                                               //getstart hi/low
        ShareNetWork.centersenddata.callgetstarthilowbida(currentmuccuoc);
        // Polls the jackpot for the current stake level after 1 second and then every 15 seconds.
        CancelInvoke("CallJackpotHilow");
        InvokeRepeating("CallJackpotHilow", 1f, 15f);
        PoolAPI poolApi = FindObjectOfType<PoolAPI>();
        // The same handler is given for both outcomes, so a reply of any kind goes through
        // OnDoneLoadCaoThapBida.
        poolApi.ExecuteSlotConfig(OnDoneLoadCaoThapBida, OnDoneLoadCaoThapBida);

        //Danh sach muc cuoc
        ShowSelectBet();

        //Tat quay nhan thuong
        buttonNhanThuong.GetComponent<UISprite>().spriteName = "9";
        buttonNhanThuong.GetComponent<BoxCollider>().enabled = false;

        setPrevBall(0);
    }

    private void OnDoneLoadCaoThapBida(ArrayList result)
    {
        // An empty result leaves the stake labels unchanged.
        if (result.Count > 0)
        {
            JSONNode data = JSONNode.Parse(result[0].ToString());
            JSONNode jsonItem = new JSONNode();
            for (int i = 0; i < data.Count; i++)
            {
                // Only the entry with id 6 is read, and the loop stops at the first match.
                if (data[i]["id"].AsInt == 6) // Cao Thấp Bida
                {
                    jsonItem = data[i]["setting"][0]["betGold"];
                    long[] datacuoc = new long[jsonItem.Count];
                    for (int j = 0; j < jsonItem.Count; j++)
                    {
                        // The values are read as int and widened to long. SetMucCuoc reads indexes
                        // 0 to 2, so the list needs at least three entries.
                        datacuoc[j] = jsonItem[j]["value"].AsInt;
                    }
                    SetMucCuoc(datacuoc);
                    break;
                }
            }
        }
    }

    private void PlayQuayBall()
    {
        // Presses during a spin are ignored so only one play request is ever in flight from here.
        if (isSpinning)
        {
            return;
        }

        isSpinning = true;

        buttonNhanThuong.GetComponent<UISprite>().spriteName = "9";
        buttonNhanThuong.GetComponent<BoxCollider>().enabled = false;


        // Resets all spin phases: Update starts again in phase one, accelerating from rest towards
        // _baseSpinVelocity.
        _velocity = 0;
        _minTimeWait = 2;
        _maxTimeWait = 15;
        _nextGocQuay = 1080;
        _doneLoadViTri = false;
        _isWaitData = true;

        isMoveToward = false;

        QuayButton.GetComponent<UISprite>().spriteName = "9"; //Doi Mau Cho quay
        QuayButton.GetComponent<BoxCollider>().enabled = false;  //Khoa nut neu dang quay

        SetHiLowState(false);
        //pull hi/low
        if (previousBall == 0)
        {
            // Step 0 opens a run with a first draw and step 1 guesses against previousBall;
            // NhanThuong uses step 2 to collect. The direction byte is 1 for high and 0 for low.
            ShareNetWork.centersenddata.callplayhilowbida(currentmuccuoc, 0, _isPlayerHigh ? (byte)1 : (byte)0);
        }
        else
        {
            ShareNetWork.centersenddata.callplayhilowbida(currentmuccuoc, 1, _isPlayerHigh ? (byte)1 : (byte)0);
        }
    }

    void DoneLoadData(int next)
    {
        //Chua co data van toi mutiple do lam sao?
        isMoveToward = true; //nen keu di chuyen vi tri hien co -> ket qua
        _doneLoadViTri = true;

        // The card is 0-based and the wheel has 15 slots of 24 degrees; for example, with
        // CurrentSpinning 0 and next 4 the travel is 5 × 24 = 120 degrees, while CurrentSpinning
        // 10 and next 2 wrap around to (15 − 10 + 3) × 24 = 192 degrees.
        int nextPosition = next + 1;
        if (nextPosition > CurrentSpinning)
        {
            //move el
            _nextGocQuayToi = Mathf.Abs((nextPosition - CurrentSpinning) * -24); //  360/15 = 24 do
        }
        else
        {
            //move up
            _nextGocQuayToi = Mathf.Abs((15 - CurrentSpinning + nextPosition) * -24); //  360/15 = 24 do
        }
    }

    private void PlayStopBall()
    {
        isSpinning = false;
        _isWaitData = true; //cho cho co data chu


        // Shows the amount reported by the last server reply, whatever the outcome.
        thuongJackpot.text = CommonFunction.ToShortString(resultmoney);
        // A first draw only sets the reference ball and unlocks the high and low buttons; nothing
        // is won or lost yet.
        if (previousBall == 0)
        {
            // The card is shifted by one so that card 0 doesn't read as no previous ball in
            // setPrevBall.
            setPrevBall(card + 1);
            SetHiLowState(true);
        }
        else
        {
            // The server's ball is judged, not the one the wheel stopped on. Equal values fail
            // both tests and count as a loss.
            if ((_isPlayerHigh && card + 1 > previousBall) || (!_isPlayerHigh && card + 1 < previousBall))
            {
                //Nhanthuong
                nenBall.spriteName = "6";
                // The badge background is moved to a different x offset for the win and loss
                // sprites.
                nenBall.transform.localPosition = new Vector3(1, nenBall.transform.localPosition.y, nenBall.transform.localPosition.z);
                setPrevBall(card + 1);
                ShowCurrentPhase();

                SetHiLowState(true);
                buttonNhanThuong.GetComponent<UISprite>().spriteName = "3";
                // After each correct guess the player may either collect or keep guessing.
                buttonNhanThuong.GetComponent<BoxCollider>().enabled = true;
            }
            else
            {
                //thua
                nenBall.spriteName = "5";
                nenBall.transform.localPosition = new Vector3(7.5f, nenBall.transform.localPosition.y, nenBall.transform.localPosition.z);
                // A loss ends the run with the server's result text in red.
                ShowWin(resultmoney, strresult, false);
            }
            nenBall.gameObject.SetActive(true);
        }
    }

    public void SetHigh()
    {
        // Both guards are needed: _isPlaying is false between ShowWin and the next StartGame, and
        // isSpinning blocks a second press mid-spin.
        if (!_isPlaying)
        {
            return;
        }

        if (isSpinning)
        {
            return;
        }

        _isPlayerHigh = true;

        PlayQuayBall();
    }

    public void SetLow()
    {
        if (!_isPlaying)
        {
            return;
        }

        if (isSpinning)
        {
            return;
        }

        _isPlayerHigh = false;

        PlayQuayBall();
    }

    private void NhanThuong()
    {
        // Shows the collected amount from the last reply immediately, without waiting for a reply
        // to this request.
        ShareNetWork.centersenddata.callplayhilowbida(currentmuccuoc, 2, _isPlayerHigh ? (byte)1 : (byte)0);
        ShowWin(resultmoney, strresult, true);
    }

    private void SetHiLowState(bool state)
    {
        spriteThap.GetComponent<UIButton>().isEnabled = state;
        spriteCao.GetComponent<UIButton>().isEnabled = state;
    }

    void ShowSelectBet()
    {
        Color newColor;
        newColor = new Color();
        // Greys all three levels first, then whitens only the selected one; an index outside 0 to
        // 2 leaves all three grey.
        ColorUtility.TryParseHtmlString("#707070FF", out newColor);
        betGroup.GetChild(0).GetComponent<UISprite>().color = newColor;
        betGroup.GetChild(1).GetComponent<UISprite>().color = newColor;
        betGroup.GetChild(2).GetComponent<UISprite>().color = newColor;

        switch (currentmuccuoc)
        {
            case 0:
                ColorUtility.TryParseHtmlString("#FFFFFFFF", out newColor);
                betGroup.GetChild(0).GetComponent<UISprite>().color = newColor;
                break;
            case 1:
                ColorUtility.TryParseHtmlString("#FFFFFFFF", out newColor);
                betGroup.GetChild(1).GetComponent<UISprite>().color = newColor;
                break;
            case 2:
                ColorUtility.TryParseHtmlString("#FFFFFFFF", out newColor);
                betGroup.GetChild(2).GetComponent<UISprite>().color = newColor;
                break;
        }
    }

    public void SelectMucCuoc0()
    {
        // Blocks stake changes once a run has a streak, with a localised notice.
        if (currentPlay > 0)
        {
            FindObjectOfType<NotiMessage>().ShowNotification(DefineLanguage.MiniGameCantChangeWhilePlay[GlobalVariable.Instance.indexLanguage]);
            return;
        }

        currentmuccuoc = 0;
        // Redraws the highlight and asks for this level's jackpot.
        CallJackpotHilow();
    }

    public void SelectMucCuoc1()
    {
        if (currentPlay > 0)
        {
            FindObjectOfType<NotiMessage>().ShowNotification(DefineLanguage.MiniGameCantChangeWhilePlay[GlobalVariable.Instance.indexLanguage]);
            return;
        }

        currentmuccuoc = 1;
        CallJackpotHilow();
    }

    public void SelectMucCuoc2()
    {
        if (currentPlay > 0)
        {
            FindObjectOfType<NotiMessage>().ShowNotification(DefineLanguage.MiniGameCantChangeWhilePlay[GlobalVariable.Instance.indexLanguage]);
            return;
        }

        currentmuccuoc = 2;
        CallJackpotHilow();
    }


    void SetMucCuoc(long[] muc)
    {
        // The three labels map to stake indexes 0, 1 and 2 in order.
        muc1.text = CommonFunction.ToShortString(muc[0]);
        muc2.text = CommonFunction.ToShortString(muc[1]);
        muc3.text = CommonFunction.ToShortString(muc[2]);
    }

    public void OpenXH()
    {
        PoolAPI poolApi = FindObjectOfType<PoolAPI>();
        // Game id 6 selects this game's leaderboard; both outcomes go to the same handler.
        poolApi.ExecuteSlotTop(OnDoneTopCaoThapBida, OnDoneTopCaoThapBida, 6);
    }

    private void OnDoneTopCaoThapBida(ArrayList lst)
    {
        Debug.Log("c:" + lst.Count);
        mManager.LeaderBoardLoadTopCaoThapBida(lst);
    }

    public void OpenLS()
    {
        PoolAPI poolApi = FindObjectOfType<PoolAPI>();
        // The same id 6 selects this game's play history.
        poolApi.ExecuteSlotLog(OnDoneLogCaoThapBida, OnDoneLogCaoThapBida, 6);
    }

    private void OnDoneLogCaoThapBida(ArrayList lst)
    {
        Debug.Log("c:" + lst.Count);
        mManager.LeaderBoardLoadLogCaoThapBida(lst);
    }

    public void OpenHC()
    {
        helpMiniGame.SwitchHelp(HelpMiniGame.HelpType.BidaCaoThap);
    }

    //For SocketIO
    bool IsDonePullHilow = false;
    /// <summary>
    /// Each callback only copies its arguments into fields and raises one of these flags; Update
    /// acts on the flag in the frame loop and clears it.
    /// </summary>
    bool IsDoneStartHilow = false;
    bool IsDoneGetJackpotHilow = false;
    bool IsExceptionHilow = false;

    /// <summary>
    /// Reply to a play request: card is the drawn ball, and the amounts are kept for PlayStopBall
    /// and NhanThuong.
    /// </summary>
    public void donepullhilow(int cmd, long idsession, int step, int card, long rewardlow, long rewardhi, long resultmoney, long moneyplayer, long moneycuoc, string strresult)
    {
        this.step = step;
        this.card = card;
        this.rewardlow = rewardlow;
        this.rewardhi = rewardhi;
        this.resultmoney = resultmoney;
        this.moneyplayer = moneyplayer;
        this.moneycuoc = moneycuoc;
        this.strresult = strresult;
        Debug.Log("Hi Low Bida pull:" + this.resultmoney);
        IsDonePullHilow = true;
    }

    /// <summary>
    /// Reply to the start request; strlastcards is a comma-separated list whose last entry is the
    /// latest ball of a run in progress.
    /// </summary>
    public void donestartlhilow(int cmd, long idsession, int step, int card, long rewardlow, long rewardhi, long resultmoney, long moneyplayer, long moneycuoc, string strresult, string strlastcards)
    {
        this.step = step;
        this.card = card;
        this.rewardlow = rewardlow;
        this.rewardhi = rewardhi;
        this.resultmoney = resultmoney;
        this.moneyplayer = moneyplayer;
        this.moneycuoc = moneycuoc;
        this.strresult = strresult;
        this.strlastcards = strlastcards;
        Debug.Log("Hi Low Bida start:" + this.resultmoney);
        IsDoneStartHilow = true;
    }

    public void donegetjackpothilow(long jackport, int muccuoc)
    {
        this.jackpothilow = jackport;
        // The server's stake level replaces the local selection.
        this.currentmuccuoc = (byte)muccuoc;
        IsDoneGetJackpotHilow = true;
    }

    public void exceptionpullhilow(string message)
    {
        //Loi roi
        this.message = message;
        IsExceptionHilow = true;
    }

    void Update()
    {
        if (isSpinning)
        {
            // Phase one: accelerate towards full speed until the minimum time has passed and the
            // result position is known.
            if (_minTimeWait > 0 || !_doneLoadViTri)
            {
                //Khi moi bat dau thi quay the nay
                _velocity = Mathf.Lerp(_velocity, _baseSpinVelocity, Time.deltaTime * 0.5f);
                _minTimeWait -= Time.deltaTime;
            }
            else if (isMoveToward)
            {
                //Cho gia toc giam
                _nextGocQuayToi -= Mathf.Abs(_velocity * Time.deltaTime);
                if (_nextGocQuayToi < 0)
                {
                    _nextGocQuayToi = 0;
                }

                if (Mathf.Abs(_nextGocQuayToi) < 5)
                {
                    isMoveToward = false;
                }
            }
            else
            {
                // Phase three: braking only starts in the last turn, so the wheel coasts for two
                // full turns first.
                if (_nextGocQuay < 360)
                {
                    _velocity = Mathf.Lerp(_velocity, 0, Time.deltaTime * 0.7f);
                    // Keeps the speed within what the remaining angle allows, so the wheel reaches
                    // the stop window slowly.
                    _velocity = Mathf.Max(_velocity, _baseSpinVelocity * _nextGocQuay / 360f);
                }

                //Khi da bit dau quay, phai quay tu tu cho quay 1 vong roi dung tai vi tri
                _nextGocQuay -= Mathf.Abs(_velocity * Time.deltaTime);
                // Stops only when the wheel is both slow and within 5 degrees; for example, at −15
                // degrees per second and 3 degrees left it stops.
                if (_velocity > -20 && Mathf.Abs(_nextGocQuay) < 5)
                {
                    isSpinning = false;
                    PlayStopBall();
                }
            }

            if (_isWaitData)
            {
                //Neu timeout ma khong co data, cho ket thuc
                _maxTimeWait -= Time.deltaTime;
                // Once a result position exists, the timeout is dropped.
                if (_doneLoadViTri == true)
                {
                    _isWaitData = false;
                }
                // After 15 seconds with no result, the spin is stopped anyway and judged with
                // whatever values the last reply left.
                if (_maxTimeWait < 0)
                {
                    _isWaitData = false;
                    isSpinning = false;
                    PlayStopBall();
                    FindObjectOfType<NotiMessage>().ShowNotification(DefineLanguage.MiniGameNotResponse[GlobalVariable.Instance.indexLanguage]);
                }
            }

            // Rotation is applied after the phase logic, so each frame turns by the velocity it
            // just computed.
            float amount = _velocity * Time.deltaTime;
            biQuay.transform.localEulerAngles += new Vector3(0f, 0f, amount);
        }

        // A play reply is held until the minimum spin time has passed, so even an instant reply
        // spins for at least two seconds.
        if (IsDonePullHilow && _minTimeWait <= 0)
        {
            IsDonePullHilow = false;
            Debug.Log("pull xong nay");
            DoneLoadData(card);
        }

        if (IsDoneStartHilow)
        {
            IsDoneStartHilow = false;
            currentPlay = step;
            // Step 0 means there is no run to resume. Returning here also leaves the jackpot and
            // error flags for the next frame.
            if (currentPlay == 0) return;
            // currentPlay is set to the server's step and then advanced by one; for example, step
            // 3 shows 4/12.
            ShowCurrentPhase();
            SetHiLowState(true);
            buttonNhanThuong.GetComponent<UISprite>().spriteName = "3";
            buttonNhanThuong.GetComponent<BoxCollider>().enabled = true;
            QuayButton.GetComponent<UISprite>().spriteName = "9";  //initialzie -> Chổi màu xanh => Xám
            QuayButton.GetComponent<BoxCollider>().enabled = false; //initialzie -> Cho xet phép xoay => khóa
            // Restores the previous ball from the last entry of the list; that entry must parse as
            // an integer.
            string[] cards = strlastcards.Split(',');
            int cardresult = int.Parse(cards[cards.Length - 1]);
            setPrevBall(cardresult + 1);
            thuongJackpot.text = CommonFunction.ToShortString(resultmoney);
        }

        if (IsDoneGetJackpotHilow)
        {
            IsDoneGetJackpotHilow = false;
            huJackpot.text = CommonFunction.ToShortString(jackpothilow);
        }
        if (IsExceptionHilow)
        {
            IsExceptionHilow = false;
            FindObjectOfType<NotiMessage>().ShowNotification(message);
            isSpinning = false;
            // Any server error abandons the spin and resets the whole screen.
            StartGame();
        }
    }

    void CallJackpotHilow()
    {
        ShowSelectBet();
        // Used both by the repeating poll and by stake selection, so the highlight is refreshed
        // each time.
        ShareNetWork.centersenddata.callgetjackpothilowbida(currentmuccuoc);
    }
}
