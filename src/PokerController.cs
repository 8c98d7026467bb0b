/*
 * Runs a five-reel poker slot mini game with three bet tiers and a gold or jewel currency, sending
 * spin and jackpot requests through socketplugin.ShareNetWork and animating five PokerSlot reels
 * with the results. Settings arrive from PokerNetwork as JSON into dataUI, which fills the tier
 * labels and drives CheckMoney. A spin sets isDoneTurn to false, starts the reels and a timeout,
 * and PokerNetwork's pull callback then stops the reels one by one. OnDoneSlotMachine reopens the
 * turn and, in auto mode, spins again. Jackpot replies are counted up or down on totalQuy one unit
 * at a time, and a 15 second repeat keeps requesting the jackpot while enabled.
 */
using UnityEngine;
using System.Collections;
using SimpleJSON;

public class PokerController : MonoBehaviour
{
    /// <summary>
    /// Bet tier; LoaiCuoc maps Slot1, Slot2 and Slot3 to 2, 1 and 0, which are also the indexes
    /// into the betGold and betJewel arrays.
    /// </summary>
    private enum SlotPick
    {
        Slot1,
        Slot2,
        Slot3
    }

    private enum TypeSpin
    {
        Gold,
        Diamond
    }

    private TypeSpin typeSpin;
    private PokerNetwork network;
    private bool isAuto;
    private JSONNode dataUI;

    public UISprite sprAutoSpin;
    public Transform mask;
    public UISprite sprTypeSpin;
    public UISprite sprIconTypeSpin;
    public UISprite slotPick1;
    public UISprite slotPick2;
    public UISprite slotPick3;
    public TweenPosition tweenPosJoyStick;
    public UILabel totalQuy;
    public UILabel idSpin;
    public GameObject panelResult;
    public UILabel labelQuy;
    public UILabel labelTuDongQuay;
    public UILabel labelTextResult;
    public UILabel labelResult;

    /// <summary>
    /// Gap between reels stopping in StopMachine; with 0.3 s the fifth reel stops 1.2 s after the
    /// first.
    /// </summary>
    private float timeStopNextSlot = 0.3f;
    /// <summary>
    /// Seconds StartMachine waits for a server result before TimeOutPocker stops the reels itself.
    /// </summary>
    private int timeOut = 45;
    private SlotPick currPick = SlotPick.Slot3;
    public float timeRandSprite = 0.5f;
    private PokerSlot[] slotMachines = new PokerSlot[5];
    /// <summary>
    /// False from the moment a spin is sent until StopMachine finishes; while false, spins, tier
    /// changes and currency changes are refused.
    /// </summary>
    private bool isDoneTurn = true;
    /// <summary>
    /// quy is the latest jackpot received; countCache is how many unit steps the displayed value
    /// must move to reach it.
    /// </summary>
    private long quy, countCache;
    private int countValue;
    private bool isCountUp;
    public MiniGameManager MManager;
    /// <summary>
    /// Set whenever tier or currency changes, so the next jackpot reply is shown at once instead of
    /// being counted from the old tier's value.
    /// </summary>
    private bool isSwitchBet = true;
    private HelpMiniGame helpMiniGame;
    /// <summary>
    /// Value currently shown on totalQuy while counting; StartCountQuy moves it one unit per tick
    /// toward quy.
    /// </summary>
    private long oldquy;

    /// <summary>
    /// Five rows of five card indexes into CommonFunction.ListPocker; a random row fills the reels
    /// on enable and on timeout.
    /// </summary>
    int[,] listUnlucky = {
    {1,25,28,11,38},
    {32,17,7,30,3},
    {22,49,32,39,11},
    {43,26,5,20,46},
    {31,11,33,44,26}};

    void Awake()
    {
        // The reels must be the first five children in order, because slotMachines[i] is paired
        // with mask child i and with result card i.
        slotMachines[0] = transform.GetChild(0).GetComponent<PokerSlot>();
        slotMachines[1] = transform.GetChild(1).GetComponent<PokerSlot>();
        slotMachines[2] = transform.GetChild(2).GetComponent<PokerSlot>();
        slotMachines[3] = transform.GetChild(3).GetComponent<PokerSlot>();
        slotMachines[4] = transform.GetChild(4).GetComponent<PokerSlot>();

        sprAutoSpin.spriteName = string.Empty;
        slotPick1.spriteName = string.Empty;
        slotPick2.spriteName = "6";
        slotPick3.spriteName = string.Empty;
        idSpin.text = string.Empty;

        labelQuy.text = DefineLanguage.PockerQuy[GlobalVariable.Instance.indexLanguage];
        labelTuDongQuay.text = DefineLanguage.PockerAuto[GlobalVariable.Instance.indexLanguage];

        MManager = FindObjectOfType(typeof(MiniGameManager)) as MiniGameManager;
        helpMiniGame = FindObjectOfType(typeof(HelpMiniGame)) as HelpMiniGame;
    }

    void OnEnable()
    {
        // Delegates are reassigned on every enable; plain assignment replaces any earlier handler
        // rather than adding to it.
        network = GetComponent<PokerNetwork>();
        network.onDoneReceiveDataListenner = OnDoneReceiveDataAPI;
        network.onJackPortReceiveDataListenner = OnDoneJackPortData;
        network.onPullPockerReceiveDataListenner = OnDonePullPockerData;
        network.onMessageErrorReceiveData = OnDoneMessageErrorData;

        isDoneTurn = true;
        // Resets the tier to Slot3 and sends the first jackpot request; isDoneTurn must be reset
        // just above, or Slot3 would return without doing anything.
        Slot3();

        // Polls the jackpot every 15 seconds after a 1 second delay; OnDisable cancels this
        // repeat.
        InvokeRepeating("RepeatQuy", 1, 15);

        // Random.Range with int bounds excludes the upper bound, so index is 0 to 4, picking one
        // row of listUnlucky.
        int index = UnityEngine.Random.Range(0, 5);
        slotMachines[0].InitPocker(listUnlucky[index, 0]);
        slotMachines[1].InitPocker(listUnlucky[index, 1]);
        slotMachines[2].InitPocker(listUnlucky[index, 2]);
        slotMachines[3].InitPocker(listUnlucky[index, 3]);
        slotMachines[4].InitPocker(listUnlucky[index, 4]);

        mask.GetChild(0).gameObject.SetActive(false);
        mask.GetChild(1).gameObject.SetActive(false);
        mask.GetChild(2).gameObject.SetActive(false);
        mask.GetChild(3).gameObject.SetActive(false);
        mask.GetChild(4).gameObject.SetActive(false);

        isAuto = false;
        sprAutoSpin.spriteName = string.Empty;
    }

    void OnDisable()
    {
        // Stops the jackpot count, the pending spin timeout and the jackpot polling, so none of
        // them fires while the game is hidden.
        CancelInvoke("StartCountQuy");
        CancelInvoke("TimeOutPocker");
        CancelInvoke("RepeatQuy");
    }

    /// <summary>
    /// Spin entry used by the button and by auto mode. Unlike StartSlotMachine, it is still allowed
    /// while isAuto is set, and it sends 1 rather than 0 as the second argument of callgiatslot.
    /// </summary>
    public void StartSlotMachineButton()
    {
        if (!isDoneTurn)
        {
            return;
        }
        // A failed balance check also switches auto mode off, which ends an auto-spin chain once
        // money runs short.
        if (!CheckMoney())
        {
            MManager.ShowMessage(DefineLanguage.MiniGameNotEnoughMoney1[GlobalVariable.Instance.indexLanguage]);
            isAuto = false;
            sprAutoSpin.spriteName = string.Empty;
            return;
        }
        // isDoneTurn is cleared before the request goes out, so a second press during the reel
        // animation is ignored.
        isDoneTurn = false;
        StartCoroutine(StartMachine());
        socketplugin.ShareNetWork.centersenddata.callgiatslot(LoaiCuoc(), 1, MoneyType());
    }

    /// <summary>
    /// Compares the current tier's bet from dataUI with the player's money for gold or jewel for
    /// diamond. The bet must be strictly below the balance, so a bet of 1000 against a balance of
    /// exactly 1000 fails. It reads dataUI, so the settings must already have arrived.
    /// </summary>
    private bool CheckMoney()
    {
        bool result = false;
        switch (typeSpin)
        {
            case TypeSpin.Gold:
                switch (currPick)
                {
                    case SlotPick.Slot1:
                        if (dataUI["setting"][0]["betGold"][2]["value"].AsInt < socketplugin.ShareNetWork.player.money)
                        {
                            result = true;
                        }
                        break;
                    case SlotPick.Slot2:
                        if (dataUI["setting"][0]["betGold"][1]["value"].AsInt < socketplugin.ShareNetWork.player.money)
                        {
                            result = true;
                        }
                        break;
                    case SlotPick.Slot3:
                        if (dataUI["setting"][0]["betGold"][0]["value"].AsInt < socketplugin.ShareNetWork.player.money)
                        {
                            result = true;
                        }
                        break;
                }
                break;
            case TypeSpin.Diamond:
                switch (currPick)
                {
                    case SlotPick.Slot1:
                        if (dataUI["setting"][0]["betJewel"][2]["value"].AsInt < socketplugin.ShareNetWork.player.jewel)
                        {
                            result = true;
                        }
                        break;
                    case SlotPick.Slot2:
                        if (dataUI["setting"][0]["betJewel"][1]["value"].AsInt < socketplugin.ShareNetWork.player.jewel)
                        {
                            result = true;
                        }
                        break;
                    case SlotPick.Slot3:
                        if (dataUI["setting"][0]["betJewel"][0]["value"].AsInt < socketplugin.ShareNetWork.player.jewel)
                        {
                            result = true;
                        }
                        break;
                }
                break;
        }
        return result;
    }

    /// <summary>
    /// Does nothing while auto mode is on; otherwise it runs the same checks as
    /// StartSlotMachineButton.
    /// </summary>
    public void StartSlotMachine()
    {
        if (!isDoneTurn || isAuto)
        {
            return;
        }
        if (!CheckMoney())
        {
            MManager.ShowMessage(DefineLanguage.MiniGameNotEnoughMoney1[GlobalVariable.Instance.indexLanguage]);
            isAuto = false;
            sprAutoSpin.spriteName = string.Empty;
            return;
        }
        isDoneTurn = false;
        StartCoroutine(StartMachine());
        socketplugin.ShareNetWork.centersenddata.callgiatslot(LoaiCuoc(), 0, MoneyType());
    }

    /// <summary>
    /// Changes the tier only between turns and highlights it. isSwitchBet is set before the tier's
    /// jackpot is requested, so the reply is displayed without counting.
    /// </summary>
    public void Slot1()
    {
        if (!isDoneTurn)
        {
            return;
        }
        currPick = SlotPick.Slot1;
        SwitchSlot(currPick);
        Debug.Log("Slot1");

        isSwitchBet = true;
        socketplugin.ShareNetWork.centersenddata.callgetjackpot(LoaiCuoc(), MoneyType());
    }

    public void Slot2()
    {
        if (!isDoneTurn)
        {
            return;
        }
        currPick = SlotPick.Slot2;
        SwitchSlot(currPick);
        Debug.Log("Slot2");

        isSwitchBet = true;
        socketplugin.ShareNetWork.centersenddata.callgetjackpot(LoaiCuoc(), MoneyType());
    }

    public void Slot3()
    {
        if (!isDoneTurn)
        {
            return;
        }
        currPick = SlotPick.Slot3;
        SwitchSlot(currPick);
        Debug.Log("Slot3");

        isSwitchBet = true;
        socketplugin.ShareNetWork.centersenddata.callgetjackpot(LoaiCuoc(), MoneyType());
    }

    /// <summary>
    /// Toggles gold and diamond between turns, relabels the three tiers from the matching bet array
    /// through UnitUI, and requests the new jackpot.
    /// </summary>
    public void SwitchType()
    {
        if (!isDoneTurn)
        {
            MManager.ShowMessage(DefineLanguage.MiniGameCanotChangeMType[GlobalVariable.Instance.indexLanguage]);
            return;
        }
        if (typeSpin == TypeSpin.Gold)
        {
            typeSpin = TypeSpin.Diamond;
            sprTypeSpin.spriteName = "5";
            sprIconTypeSpin.spriteName = "5";
            UnitUI();
        }
        else
        {
            typeSpin = TypeSpin.Gold;
            sprTypeSpin.spriteName = "4";
            sprIconTypeSpin.spriteName = "4";
            UnitUI();
        }

        isSwitchBet = true;
        socketplugin.ShareNetWork.centersenddata.callgetjackpot(LoaiCuoc(), MoneyType());
    }

    /// <summary>
    /// Turning auto on spins at once through StartSlotMachineButton. Turning it off only clears the
    /// flag, so a spin already running still finishes, but no further spin is chained.
    /// </summary>
    public void AutoSpin()
    {
        Debug.Log("AutoSpin");
        if (isAuto)
        {
            isAuto = false;
            sprAutoSpin.spriteName = string.Empty;
        }
        else
        {
            isAuto = true;
            sprAutoSpin.spriteName = "7";
            StartSlotMachineButton();
        }
    }

    /// <summary>
    /// Asks PoolAPI for the spin log; the cached and live callbacks both forward the list to the
    /// manager's poker log board.
    /// </summary>
    public void Info()
    {
        PoolAPI poolAPI = FindObjectOfType(typeof(PoolAPI)) as PoolAPI;
        poolAPI.ExecuteSlotLog(OnDoneCacheLoadSlotLog, OnDoneLoadSlotLog, 0);
    }

    public void OnDoneCacheLoadSlotLog(ArrayList list)
    {
        MManager.LeaderBoardLoadLogPoker(list);
    }

    public void OnDoneLoadSlotLog(ArrayList list)
    {
        MManager.LeaderBoardLoadLogPoker(list);
    }

    public void Achiement()
    {
        Debug.Log("Achiement");
        PoolAPI poolAPI = FindObjectOfType(typeof(PoolAPI)) as PoolAPI;
        poolAPI.ExecuteSlotTop(OnDoneCacheLoadSlotTop, OnDoneLoadSlotTop, 0);
    }

    public void OnDoneCacheLoadSlotTop(ArrayList list)
    {
        MManager.LeaderBoardLoadTopPoker(list);
    }

    public void OnDoneLoadSlotTop(ArrayList list)
    {
        MManager.LeaderBoardLoadTopPoker(list);
    }

    public void Question()
    {
        helpMiniGame.SwitchHelp(HelpMiniGame.HelpType.Pocker);
    }

    /// <summary>
    /// Hiding the parent deactivates this object too, which runs OnDisable and cancels the pending
    /// invokes.
    /// </summary>
    public void CloseDialog()
    {
        transform.parent.gameObject.SetActive(false);
    }

    /// <summary>
    /// Sprite "6" marks the chosen tier and the other two are cleared.
    /// </summary>
    private void SwitchSlot(SlotPick slot)
    {
        if (!isDoneTurn)
        {
            return;
        }
        switch (slot)
        {
            case SlotPick.Slot1:
                slotPick1.spriteName = "6";
                slotPick2.spriteName = string.Empty;
                slotPick3.spriteName = string.Empty;
                break;
            case SlotPick.Slot2:
                slotPick1.spriteName = string.Empty;
                slotPick2.spriteName = "6";
                slotPick3.spriteName = string.Empty;
                break;
            case SlotPick.Slot3:
                slotPick1.spriteName = string.Empty;
                slotPick2.spriteName = string.Empty;
                slotPick3.spriteName = "6";
                break;
        }
    }


    private void UnitUI()
    {
        JSONNode data;
        switch (typeSpin)
        {
            case TypeSpin.Gold:
                data = dataUI["setting"][0]["betGold"];
                BindDataUI(data);
                break;
            case TypeSpin.Diamond:
                data = dataUI["setting"][0]["betJewel"];
                BindDataUI(data);
                break;
        }
    }

    /// <summary>
    /// Labels run in reverse array order: slotPick1 shows entry 2 and slotPick3 shows entry 0,
    /// matching LoaiCuoc. Values are read as doubles and cast to long before shortening.
    /// </summary>
    private void BindDataUI(JSONNode data)
    {
        slotPick1.transform.GetChild(0).GetComponent<UILabel>().text = CommonFunction.ToShortString((long)data[2]["value"].AsDouble);
        slotPick2.transform.GetChild(0).GetComponent<UILabel>().text = CommonFunction.ToShortString((long)data[1]["value"].AsDouble);
        slotPick3.transform.GetChild(0).GetComponent<UILabel>().text = CommonFunction.ToShortString((long)data[0]["value"].AsDouble);
    }

    /// <summary>
    /// Settings arrive from PokerNetwork, and the tier labels are refreshed for the current
    /// currency.
    /// </summary>
    private void OnDoneReceiveDataAPI(JSONNode data)
    {
        dataUI = data;
        UnitUI();
    }

    /// <summary>
    /// Only the jackpot amount is used; the bet and currency sent with it are ignored.
    /// </summary>
    private void OnDoneJackPortData(long jackport, int betcoin, int cointype)
    {
        ReceiveQuy(jackport);
    }

    /// <summary>
    /// Only the cards, win amount, message and result code reach StopMachine; the session id,
    /// balance, bet and currency are ignored here.
    /// </summary>
    private void OnDonePullPockerData(long idsession, int[] listcards, long slotwin, long moneyplayer, int betcoin, int cointype, int coderesult, string strresult)
    {
        StartCoroutine(StopMachine(listcards, slotwin, strresult, coderesult));
    }

    private void OnDoneMessageErrorData(string message)
    {
        MManager.ShowMessage(message);
    }

    /// <summary>
    /// Hides the result panel one second after StopMachine shows it.
    /// </summary>
    IEnumerator DelayCloseResultPocker()
    {
        yield return new WaitForSeconds(1f);
        panelResult.SetActive(false);
    }

    /// <summary>
    /// Restarts the counting animation toward a new jackpot. After a tier or currency change,
    /// oldquy is zeroed, so it becomes quy and countCache is 0, and the label jumps straight to the
    /// value on the first tick. Otherwise counting starts from the previous quy: 1000 followed by
    /// 1005 gives countCache 5 and isCountUp true, and the ticks show 1001 up to 1005.
    /// </summary>
    private void ReceiveQuy(long quy)
    {
        if (IsInvoking("StartCountQuy"))
        {
            CancelInvoke("StartCountQuy");
        }

        if (isSwitchBet)
        {
            isSwitchBet = false;
            oldquy = 0;
            countCache = 0;
            countValue = 0;
        }
        // A zero oldquy means no value is shown yet, so counting starts at the new value itself.
        if (oldquy == 0)
        {
            oldquy = quy;
        }
        else
        {
            oldquy = this.quy;
        }

        this.quy = quy;
        // Direction is kept separately in isCountUp, so countCache holds only the distance.
        countCache = (long)Mathf.Abs(quy - oldquy);
        if (oldquy < quy)
        {
            isCountUp = true;
        }
        else
        {
            isCountUp = false;
        }

        countValue = 0;
        // Ticks every 0.01 s starting now; StartCountQuy cancels itself once countValue reaches
        // countCache.
        InvokeRepeating("StartCountQuy", 0, 0.01f);
    }
    /// <summary>
    /// Moves oldquy one unit per tick and redraws the label. The cancel comes before the step, so
    /// the tick that reaches countCache still applies its step. With countCache 0, the first tick
    /// cancels and only draws the value, because isCountUp is false and the decrement needs
    /// countCache above 0.
    /// </summary>
    private void StartCountQuy()
    {
        countValue++;
        if (countValue >= countCache)
        {
            CancelInvoke("StartCountQuy");
        }

        if (isCountUp)
        {
            oldquy++;
        }
        else if (countCache > 0)
        {
            oldquy--;
        }
        totalQuy.text = CommonFunction.FormatMoney(oldquy);
    }

    /// <summary>
    /// Starts all reels spinning, covers them with the masks, and plays the lever tween forward for
    /// 0.3 s and then back. The timeout is armed only after that delay, so it fires timeOut seconds
    /// after the lever returns.
    /// </summary>
    IEnumerator StartMachine()
    {
        slotMachines[0].StartMachine();
        slotMachines[1].StartMachine();
        slotMachines[2].StartMachine();
        slotMachines[3].StartMachine();
        slotMachines[4].StartMachine();

        mask.GetChild(0).gameObject.SetActive(true);
        mask.GetChild(1).gameObject.SetActive(true);
        mask.GetChild(2).gameObject.SetActive(true);
        mask.GetChild(3).gameObject.SetActive(true);
        mask.GetChild(4).gameObject.SetActive(true);

        tweenPosJoyStick.enabled = true;
        tweenPosJoyStick.PlayForward();
        yield return new WaitForSeconds(0.3f);
        tweenPosJoyStick.PlayReverse();
        Invoke("TimeOutPocker", timeOut);
    }

    /// <summary>
    /// When no result arrives in time, stops the reels on a random listUnlucky row with zero win
    /// and code 0. Code 0 falls inside 0 to 8, so the result panel still opens with a zero amount
    /// and an empty message.
    /// </summary>
    private void TimeOutPocker()
    {
        int index = Random.Range(0, 5);
        StartCoroutine(StopMachine(new int[] { listUnlucky[index, 0], listUnlucky[index, 1], listUnlucky[index, 2], listUnlucky[index, 3], listUnlucky[index, 4] }, 0, string.Empty, 0));
        MManager.ShowMessage(DefineLanguage.MiniGameNotResponse[GlobalVariable.Instance.indexLanguage]);
    }

    /// <summary>
    /// Waits 2 s, then uncovers and stops each reel in order, timeStopNextSlot apart, on
    /// resultSlot[0] to resultSlot[4]; resultSlot therefore needs at least five entries.
    /// </summary>
    IEnumerator StopMachine(int[] resultSlot, long slotwin, string strresult, int coderesult)
    {
        yield return new WaitForSeconds(2f);
        mask.GetChild(0).gameObject.SetActive(false);

        slotMachines[0].StopTween(resultSlot[0]);
        yield return new WaitForSeconds(timeStopNextSlot);
        mask.GetChild(1).gameObject.SetActive(false);

        slotMachines[1].StopTween(resultSlot[1]);
        yield return new WaitForSeconds(timeStopNextSlot);
        mask.GetChild(2).gameObject.SetActive(false);

        slotMachines[2].StopTween(resultSlot[2]);
        yield return new WaitForSeconds(timeStopNextSlot);
        mask.GetChild(3).gameObject.SetActive(false);

        slotMachines[3].StopTween(resultSlot[3]);
        yield return new WaitForSeconds(timeStopNextSlot);
        mask.GetChild(4).gameObject.SetActive(false);

        slotMachines[4].StopTween(resultSlot[4]);

        // Result codes 0 to 8 show the win panel; any other code stops the reels without it.
        if (coderesult >= 0 && coderesult <= 8)
        {
            labelResult.text = CommonFunction.FormatMoney(slotwin);
            labelTextResult.text = strresult;
            panelResult.SetActive(true);
            StartCoroutine(DelayCloseResultPocker());
        }

        // A paused session ends auto mode before the next spin can be chained.
        if (socketplugin.ShareNetWork.session.ispause)
        {
            isAuto = false;
        }

        // In auto mode the finished reels stay visible for 2 s before the next spin.
        if (isAuto)
        {
            yield return new WaitForSeconds(2);
        }
        // A chained auto spin arms its own timeout only after StartMachine's 0.3 s wait, so the
        // cancel below removes only the old timeout.
        OnDoneSlotMachine();
        if (IsInvoking("TimeOutPocker"))
        {
            CancelInvoke("TimeOutPocker");
        }
    }

    /// <summary>
    /// Reopens the turn and, in auto mode, chains the next spin, which may end auto mode if money
    /// is short.
    /// </summary>
    private void OnDoneSlotMachine()
    {
        isDoneTurn = true;
        if (isAuto)
        {
            StartSlotMachineButton();
        }
    }

    /// <summary>
    /// Called every 15 s by the InvokeRepeating in OnEnable, using the current tier and currency.
    /// </summary>
    private void RepeatQuy()
    {
        socketplugin.ShareNetWork.centersenddata.callgetjackpot(LoaiCuoc(), MoneyType());
    }

    /// <summary>
    /// Tier code sent to the server, which is also the index into the bet arrays.
    /// </summary>
    private byte LoaiCuoc()
    {
        byte result = 0;
        switch (currPick)
        {
            case SlotPick.Slot1:
                result = 2;
                break;
            case SlotPick.Slot2:
                result = 1;
                break;
            case SlotPick.Slot3:
                result = 0;
                break;
        }
        return result;
    }

    /// <summary>
    /// 0 for gold and 1 for diamond, sent with every spin and jackpot request.
    /// </summary>
    private byte MoneyType()
    {
        byte result = 0;//Gold
        if (typeSpin == TypeSpin.Gold)
        {
            result = 0;
        }
        else
        {
            result = 1;
        }
        return result;
    }
}
