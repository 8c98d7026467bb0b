/*
 * Runs a three-reel slot round against the socket server. A spin checks the player's money, starts
 * the reels one after another, sends the bet level mucdat and a 20-entry line mask, and arms a
 * timeout. The slot777Listener callbacks only store their arguments and raise flags; Update
 * consumes each flag once and starts StopMachine or the jackpot counter. isDoneTurn blocks new
 * spins and bet-level changes until OnDoneSlotMachine, which starts the next spin in auto mode.
 * Tongdat is the per-line bet read from the config's betGold entry for mucdat, multiplied by the
 * number of selected lines.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using socketplugin;

public class SlotController : MonoBehaviour, slot777Listener{

    /// <summary>
    /// Filled in Awake from the first three child transforms, in that order.
    /// </summary>
    private SlotMachine[] slotMachines = new SlotMachine[3];

    // Set up Flow
    private bool isDoneTurn = true;
    public Sprite[] slotIcons;
    private string messageServer = string.Empty;

    private SlotMachineNetwork network;

    /// <summary>
    /// Holds 1-based line IDs from 1 to 20; AddBetLine keeps duplicates out.
    /// </summary>
    public List<int> playerBetLines = new List<int>();
    /// <summary>
    /// SetNode searches the first 20 entries by connectedID.
    /// </summary>
    public NodeItem[] nodeArr;

    // Tong dat
    public PanelLineBet panelLineBet;
    public UILabel lbDong;
    public UILabel lbTongDat;
    public UISprite confirm1K;
    public UISprite confirm10K;
    public UISprite confirm100K;

    Color winColor = Color.yellow;
    Color looseColor = Color.magenta;

    // Quy
    public UILabel titleJackPot;

    public SlotLineWin slotLineWin;
    public MiniGameManager MManager;

    public GameObject resultWin;
    public UILabel labelWin;
    public UILabel labelStrWin;

	private int[] listcells;
	private int[] listlines;

    /// <summary>
    /// Set by exceptionpullslot777 and cleared by Update after one use, like isDoneSlot777 below.
    /// </summary>
    private bool isMessageServer;
	private bool isDoneSlot777;

    /// <summary>
    /// Bet level from 0 to 2. It indexes dataUI in UpdateTongDat and is sent to the server as a
    /// byte.
    /// </summary>
    private long mucdat;
    /// <summary>
    /// Set by each bet-level change so that the next ReceiveQuy restarts the jackpot count from the
    /// new value.
    /// </summary>
    private bool isSwitchBet = true;

    private long tongdat;
    public long Tongdat {
        get {
            return tongdat;
        }
        set {
            tongdat = value;
            // The setter also refreshes the total-bet label, so assign through Tongdat rather than
            // tongdat.
            lbTongDat.text = CommonFunction.FormatMoney(value);
        }
    }

    /// <summary>
    /// Stays null until the config arrives, and UpdateTongDat does nothing until then.
    /// </summary>
    private SimpleJSON.JSONNode dataUI;

    /// <summary>
    /// Seconds to wait for a spin result before TimeOutSlotMachine fires.
    /// </summary>
    private int timeOut = 45;
    private const float FAKE_WAIT_TIME = 5f;
    private float waitTime;

    public float timeRandSprite = 0.5f;

    public UISprite sprAutoSpin;
    bool isAuto = false;

    HelpMiniGame helpMiniGame;

	/// <summary>
	/// Holds the last result from donepullslot777 until StopMachine reads it.
	/// </summary>
	private long slotslotwin;
	private string slotstrresult;
	private int slotcoderesult;
	private long getJackport;
	private bool isGetJackport;

	void Awake() {
        socketplugin.ShareNetWork.session.itsMessenger.setSlot777Listener(this);

		network = GetComponent<SlotMachineNetwork>();
		network.onDoneReceiveDataListenner = OnDoneReceiveData;

		// The reels must be children 0, 1 and 2 of this object.
		slotMachines[0] = transform.GetChild(0).GetComponent<SlotMachine>();
		slotMachines[1] = transform.GetChild(1).GetComponent<SlotMachine>();
		slotMachines[2] = transform.GetChild(2).GetComponent<SlotMachine>();

        // At this point dataUI is still null, so only the selection sprites and the jackpot
        // request take effect.
        Bet1K();

        helpMiniGame = FindObjectOfType<HelpMiniGame>();
	}

	// Use this for initialization
	void Start () {
        playerBetLines.Clear();
        // Every game start selects all 20 lines.
        for (int i = 1; i <= 20; i++) {
            AddBetLine(i);
        }

        UpdateNumLines();
	}

    void OnEnable() {
        // Bet1K runs before isDoneTurn is set true, so the level is reset only if the previous
        // turn had finished.
        Bet1K();
		isDoneSlot777 = false;
        isDoneTurn = true;

        isAuto = false;
        sprAutoSpin.spriteName = "9-777";
        sprAutoSpin.GetComponent<UIButton>().normalSprite = "9-777";

        // Polls the jackpot every 15 s, starting 1 s after enable; OnDisable cancels this poll and
        // any pending timeout.
        InvokeRepeating("RepeatQuy", 1, 15f);
    }

    void OnDisable() {
        CancelInvoke("TimeOutSlotMachine");
        CancelInvoke("RepeatQuy");
    }

    void Update() {

		if (isDoneSlot777) {
			isDoneSlot777 = false;
			StartCoroutine(StopMachine(listcells, listlines, false, slotslotwin, slotstrresult));
		}

        if (isMessageServer) {
            isMessageServer = false;
            // A server error stops the reels through the timeout branch, with random symbols,
            // before the message is shown.
            StartCoroutine(StopMachine(null, null, true, 0L, string.Empty));
            MManager.ShowMessage(messageServer);
        }

		if(isGetJackport) {
			isGetJackport = false;
			ReceiveQuy(getJackport);
		}

		if(socketplugin.ShareNetWork.session.ispause) {
			isAuto = false;
		}
    }

    public void ActiveSlot777() {
        socketplugin.ShareNetWork.session.itsMessenger.setSlot777Listener(this);
    }

    /// <summary>
    /// Unlike StartSlotMachine this ignores isAuto, so the auto loop can call it back from
    /// OnDoneSlotMachine.
    /// </summary>
    public void StartSlotMachineButton() {

		if (!isDoneTurn)
			return;

        // Running out of money also ends auto mode.
        if (!CheckMoney()) {
            MManager.ShowMessage(DefineLanguage.MiniGameNotEnoughMoney1[GlobalVariable.Instance.indexLanguage]);
            isAuto = false;
            sprAutoSpin.spriteName = "9-777";
            return;
        }

        // Cleared before the coroutine starts, so a second press during the spin returns early.
        isDoneTurn = false;

        StartCoroutine(StartMachine());
    }

	public void StartSlotMachine () {

		if (!isDoneTurn || isAuto)
			return;

		if (!CheckMoney()) {
            MManager.ShowMessage(DefineLanguage.MiniGameNotEnoughMoney1[GlobalVariable.Instance.indexLanguage]);
            isAuto = false;
            sprAutoSpin.spriteName = "9-777";
            return;
        }

        isDoneTurn = false;

		StartCoroutine(StartMachine());
	}

    bool CheckMoney() {
        // A total equal to the balance is allowed.
        if (Tongdat > socketplugin.ShareNetWork.player.money) {
            return false;
        }

        return true;
    }

    public void AutoSpin() {
        Debug.Log("AutoSpin");

        if (isAuto) {
            isAuto = false;
            sprAutoSpin.spriteName = "9-777";
            sprAutoSpin.GetComponent<UIButton>().normalSprite = "9-777";
        } else {
            isAuto = true;
            sprAutoSpin.spriteName = "19-777";
            sprAutoSpin.GetComponent<UIButton>().normalSprite = "19-777";
            // Auto mode starts a spin right away; StartMachine waits 2 s first because isAuto is
            // already true.
            StartSlotMachineButton();
        }
    }

    void Close() {
		transform.parent.gameObject.SetActive(false);
	}

	public void ShowInfomation() {
		PoolAPI api = FindObjectOfType<PoolAPI>();
		// The cached and the fresh log results are both rendered by the same handler.
		api.ExecuteSlotLog(OnDoneCacheLoadSevenLog, OnDoneLoadSevenLog, 1);
	}

    public void Help() {
        helpMiniGame.SwitchHelp(HelpMiniGame.HelpType.Slot777);
    }

	public void OnDoneCacheLoadSevenLog(System.Collections.ArrayList list) {
		MManager.LeaderBoardLoadLogSeven(list);
	}

	public void OnDoneLoadSevenLog(System.Collections.ArrayList list) {
		MManager.LeaderBoardLoadLogSeven(list);
	}

	void ShowLeaderBoard () {
        Debug.Log("Show leaderboard");

		PoolAPI api = FindObjectOfType<PoolAPI>();
		api.ExecuteSlotTop(OnDoneCacheLoadSevenTop, OnDoneLoadSevenTop, 1);
	}

	public void OnDoneCacheLoadSevenTop(System.Collections.ArrayList list) {
		MManager.LeaderBoardLoadTopSeven(list);
	}

	public void OnDoneLoadSevenTop(System.Collections.ArrayList list) {
		MManager.LeaderBoardLoadTopSeven(list);
	}

    void ShowHelp () {
        Debug.Log("Show help");
    }

    void ShowLineBet() {
        panelLineBet.gameObject.SetActive(true);
    }

    void ShowBetAmount () {
        Debug.Log("Show bet amount");
    }

    public int getBetLines () {
        return playerBetLines.Count;
    }

    public void ResetBetLine() {
        playerBetLines.Clear();
        AddBetLine(1);

        UpdateNumLines();
    }

    public void AddBetLine(int value) {
        // A duplicate is ignored and its node is not touched, but the count and total are still
        // refreshed.
        if(!playerBetLines.Contains(value)) {
            playerBetLines.Add(value);
            SetNode(value, 1);
        }

        UpdateNumLines();
    }

    public void RemoveBetLine(int value) {
        playerBetLines.Remove(value);

        UpdateNumLines();
    }

    void UpdateNumLines() {
        UpdateTongDat();
        lbDong.text = playerBetLines.Count + string.Empty;
    }

    void Bet1K() {
        if (!isDoneTurn)
            return;

        confirm1K.spriteName = "6";
        confirm10K.spriteName = string.Empty;
        confirm100K.spriteName = string.Empty;

        // Level 0 selects dataUI[0]. The jackpot for the new level is requested at once, and the
        // reply arrives through donegetjackpotslot777.
        mucdat = 0;
        UpdateTongDat();
        isSwitchBet = true;

        ShareNetWork.centersenddata.callgetjackpot777((byte)mucdat, 0);
    }

	void Bet10K() {
        if (!isDoneTurn)
            return;

        confirm1K.spriteName = string.Empty;
        confirm10K.spriteName = "6";
        confirm100K.spriteName = string.Empty;

        mucdat = 1;
        UpdateTongDat();
        isSwitchBet = true;

        ShareNetWork.centersenddata.callgetjackpot777((byte)mucdat, 0);
    }

	void Bet100K() {
        if (!isDoneTurn)
            return;

        confirm1K.spriteName = string.Empty;
        confirm10K.spriteName = string.Empty;
        confirm100K.spriteName = "6";

        mucdat = 2;
        UpdateTongDat();
        isSwitchBet = true;

        ShareNetWork.centersenddata.callgetjackpot777((byte)mucdat, 0);
    }

    /// <summary>
    /// The bet value is truncated to long before it is multiplied: a value of 1000.7 at level 1
    /// with 5 lines gives Tongdat = 5000.
    /// </summary>
    void UpdateTongDat() {
        if (dataUI == null) {
            return;
        }

        switch (mucdat) {
            case 0:
                Tongdat = (long)(dataUI[0]["value"].AsDouble) * playerBetLines.Count;
                break;
            case 1:
                Tongdat = (long)(dataUI[1]["value"].AsDouble) * playerBetLines.Count;
                break;
            case 2:
                Tongdat = (long)(dataUI[2]["value"].AsDouble) * playerBetLines.Count;
                break;
            default:
                break;
        }
    }

    void OnDoneReceiveData(SimpleJSON.JSONNode data) {
        // Expects at least three betGold entries, one for each bet level.
        dataUI = data["setting"][0]["betGold"];

        BindDataUI(dataUI);
        AddBetLine(1);
    }

    void BindDataUI(SimpleJSON.JSONNode data) {
        confirm1K.transform.GetChild(0).GetComponent<UILabel>().text = CommonFunction.ToShortString((long)data[0]["value"].AsDouble);
        confirm10K.transform.GetChild(0).GetComponent<UILabel>().text = CommonFunction.ToShortString((long)data[1]["value"].AsDouble);
        confirm100K.transform.GetChild(0).GetComponent<UILabel>().text = CommonFunction.ToShortString((long)data[2]["value"].AsDouble);
    }

    IEnumerator StartMachine () {

        if (isAuto)
            yield return new WaitForSeconds(2f);

        HideLines();
        waitTime = FAKE_WAIT_TIME;

		slotMachines[0].StartMachine();
		// Reels start timeStopNextSlot / 2 = 0.15 s apart.
		yield return new WaitForSeconds(timeStopNextSlot / 2);

		slotMachines[1].StartMachine();
		yield return new WaitForSeconds(timeStopNextSlot / 2);

		slotMachines[2].StartMachine();

        bool haveLine = false;

        // Byte i is 1 when line i + 1 is selected: the lines {1, 3} give 1,0,1,0 followed by
        // sixteen zeros.
        byte[] linesSend = new byte[20];
        for (int i = 0; i < 20; i++) { 
           if(playerBetLines.Contains(i + 1)) {
                linesSend[i] = (byte)1;
                haveLine = true;
            } else {
                linesSend[i] = (byte)0;
            }
       }

        if (!haveLine) {
            linesSend[0] = (byte)1;
        }

        string upString = string.Empty;
        for (int i = 0; i < 20; i++) {
            upString += string.Empty + linesSend[i];
        }

		byte auto = isAuto ? (byte)1 : (byte)0;
        ShareNetWork.centersenddata.callgiatslot777((byte)mucdat, auto, 0, linesSend);

        yield return 0;
		// Armed after one frame; StopMachine cancels it when it finishes.
		Invoke("TimeOutSlotMachine", timeOut);
    }

    void TimeOutSlotMachine() {
        StartCoroutine(StopMachine(new int[] { }, new int[] { }, true, 0L, string.Empty));
        MManager.ShowMessage(DefineLanguage.MiniGameNotResponse[GlobalVariable.Instance.indexLanguage]);
    }

    /// <summary>
    /// listCells is a row-major 3×3 grid: reel c receives cells c, c+3 and c+6, so reel 1 shows
    /// cells 1, 4 and 7.
    /// </summary>
    IEnumerator StopMachine (int[] listCells, int[] listLines, bool isTimeOut, long slotwin, string strresult) {

        if (!isTimeOut) {

			// Reels stop timeStopNextSlot (0.3 s) apart after a 2 s hold.
			yield return new WaitForSeconds(2f);

			slotMachines[0].StopTween(new int[] { listCells[0], listCells[3], listCells[6] });
			yield return new WaitForSeconds(timeStopNextSlot);

			slotMachines[1].StopTween(new int[] { listCells[1], listCells[4], listCells[7] });
			yield return new WaitForSeconds(timeStopNextSlot);

			slotMachines[2].StopTween(new int[] { listCells[2], listCells[5], listCells[8] });

			// The index i is used as the 0-based line overlay. Entries equal to 127 are not drawn,
			// values up to 9 are drawn in looseColor, and higher values are drawn in winColor at a
			// raised depth.
			for (int i = 0; i < listLines.Length; i ++) {
				if (listLines[i] != 127) {

					if (listLines[i] <= 9) {
						slotLineWin.ShowSingleLine(i, looseColor, false);
					} else {
						slotLineWin.ShowSingleLine(i, winColor, true);
					}
				}
			}

			if (slotwin != 0) {
				labelWin.text = "+" + CommonFunction.FormatMoney(slotslotwin);
                resultWin.SetActive(true);

                // Depth 38/39 puts the win panel above the winning lines, which SlotLineWin raises
                // to 37.
                resultWin.GetComponent<UI2DSprite>().depth = 38;
                resultWin.transform.GetChild(0).GetComponent<UILabel>().depth = 39;
                resultWin.transform.GetChild(1).GetComponent<UILabel>().depth = 39;

                Invoke("HideResult", 2f);

				// The result text is shown only when the server's result code is non-zero.
				if (slotcoderesult != 0) {
					labelStrWin.text = slotstrresult;

				} else {
					labelStrWin.text = string.Empty;
				}
			} else {
				labelWin.text = string.Empty;
			}
        } else {
            // Random.Range with int bounds excludes 6, so indices 0 to 5 match the six reel sprite
            // names.
            slotMachines[0].StopTween(new int[] { Random.Range(0, 6), Random.Range(0, 6), Random.Range(0, 6) });
            yield return new WaitForSeconds(timeStopNextSlot);
            slotMachines[1].StopTween(new int[] { Random.Range(0, 6), Random.Range(0, 6), Random.Range(0, 6) });
            yield return new WaitForSeconds(timeStopNextSlot);
            slotMachines[2].StopTween(new int[] { Random.Range(0, 6), Random.Range(0, 6), Random.Range(0, 6) });
        }

        // Re-enables spins, and in auto mode the next spin starts; the pending timeout is
        // cancelled after that.
        OnDoneSlotMachine();

		if (IsInvoking("TimeOutSlotMachine")) {
			CancelInvoke("TimeOutSlotMachine");
		}
    }

    void HideResult() {
        resultWin.SetActive(false);
    
        if(IsInvoking("HideResult")) {
            CancelInvoke("HideResult");
        }
    }

    void HideLines () {
        HideResult();

        // An empty list makes ShowLinesWin simply hide every line.
        List<int> winLines = new List<int>();
        slotLineWin.ShowLinesWin(winLines);
    }

    void OnDoneSlotMachine () {
        isDoneTurn = true;
        if(isAuto) {
            StartSlotMachineButton();
        }
    }
    void TimeOutMachine () {

    }

    public void SetNode(int id, int state) {
        // The first node whose connectedID matches is updated; an ID with no match is ignored.
        for (int i = 0; i < 20; i++) {
            if (nodeArr[i].connectedID == id) {
                nodeArr[i].setNode(state);
                return;
            }
        }
    }

    /// Data

	public void donepullslot777(long idsession, int[] listlines, int[] listcells, long slotwin, long moneyplayer, int betcointype, int cointype, int coderesult, string strresult) {
		// The remaining arguments are not used; Update picks up the flag on a later frame.
		this.listcells = listcells;
		this.listlines = listlines;
		slotslotwin = slotwin;
		slotstrresult = strresult;
		slotcoderesult = coderesult;
		isDoneSlot777 = true;
	}

	public void donegetjackpotslot777(long jackport, int betcointype, int cointype) {
		getJackport = jackport;
		isGetJackport = true;
	}

	public void exceptionpullslot777(string message) {
		messageServer = message;
        isMessageServer = true;
	}

    public Sprite[] ItemSlot {
        get {
            return slotIcons;
        }
    }

    /// <summary>
    /// quy is the last jackpot received; oldquy is the value currently displayed while the count
    /// runs.
    /// </summary>
    long quy;
    long oldquy;

    /// <summary>
    /// Example: the display shows 1000 and 1050 arrives. oldquy becomes the previous quy (1000),
    /// countCache becomes 50, and StartCountQuy adds 1 every 0.01 s until 1050 is shown, about 0.5
    /// s later.
    /// </summary>
    void ReceiveQuy(long quy) {
        if (IsInvoking("StartCountQuy")) {
            CancelInvoke("StartCountQuy");
        }

		if (isSwitchBet) {
			isSwitchBet = false;
			// Zeroing oldquy makes the first value after a level change display directly, without
			// counting.
			oldquy = 0;
			countCache = 0;
			countValue = 0;
		}

		if (oldquy == 0) {
			oldquy = quy;
		} else {
			oldquy = this.quy;
		}

		this.quy = quy;
		countCache = (long)Mathf.Abs(quy - oldquy);

		if (oldquy < quy) {
			isCountUp = true;
		} else {
			isCountUp = false;
		}

		countValue = 0;
		InvokeRepeating("StartCountQuy", 0, 0.01f);
    }

    long countCache = 0;
    bool isCountUp = false;
    int countValue = 0;
    /// <summary>
    /// Delay between reel stops; starts use half of it.
    /// </summary>
    private float timeStopNextSlot = 0.3f;

    void StartCountQuy() {
        countValue ++;

        // The tick that reaches countCache still moves oldquy, so exactly countCache steps are
        // applied.
        if(countValue >= countCache) {
            CancelInvoke("StartCountQuy");
        }

		if (isCountUp) {
			oldquy ++;
		}
		else if (countCache > 0) {
			oldquy --;
		}

        titleJackPot.text = "Hũ: " + CommonFunction.FormatMoney(oldquy);
    }

    void RepeatQuy() {
        ShareNetWork.centersenddata.callgetjackpot777((byte)mucdat, 0);
    }
}
