/*
 * The small over/under (Tài Xỉu) panel. Rounds run on the server (cmd 42): the panel asks for the
 * round's state when shown, counts the time down locally, asks again when it reaches zero and pings
 * for the totals every 2 seconds. The listener callbacks only store values and raise flags; Update
 * redraws. Sides are counted as BetGroup counts them, 0 Tài and 1 Xỉu; the server numbers them the
 * other way round (0 Xỉu, 1 Tài), as its logs do.
 */
using System.Collections;
using SimpleJSON;
using socketplugin;
using UnityEngine;

public class PanelTaiXiu : MonoBehaviour, taixiuListener
{
    public TaiXiuGroup groupTai;
    public TaiXiuGroup groupXiu;
    public BetGroup betGroup;
    /// <summary>
    /// One marker per round of the history, lit for Tài.
    /// </summary>
    public GroupResult groupResult;
    public HistoryXucXac historyXucXac;
    public EffectXucXac effectXucXac;
    public UILabel labelTime;
    public UILabel labelSession;
    public UILabel labelResult;

    /// <summary>
    /// The side being bet on: 0 Tài, 1 Xỉu.
    /// </summary>
    public int ActiveGroup;

    /// <summary>
    /// The dice table, as DataBauCua's: a history or result byte is a row, its columns the faces 1 to 6.
    /// </summary>
    private int[,] mangXucSac = new int[216, 3];
    private MiniGameManager MManager;
    private string customBet = "";

    // The round as the server last told it. status 0 is betting, 1 the result.
    private long session;
    private int status;
    private int time;
    private int onlineXiu, onlineTai;
    private long totalXiu, totalTai;
    private int chosen;
    private long myBet;
    private byte[] history = new byte[20];
    private int result;
    private long moneyWin;

    private bool upState, upTotals, upResult;
    private string notice;

    private void Awake()
    {
        ShareNetWork.session.itsMessenger.setTaiXiuListener(this);
        for (int i = 0; i < 216; i++)
        {
            mangXucSac[i, 0] = i / 36 + 1;
            mangXucSac[i, 1] = i / 6 % 6 + 1;
            mangXucSac[i, 2] = i % 6 + 1;
        }
    }

    /// <summary>
    /// The chips come from the config entry with id 2, like the other games' stakes.
    /// </summary>
    private void Start()
    {
        MManager = FindObjectOfType<MiniGameManager>();
        PoolAPI pool = FindObjectOfType<PoolAPI>();
        pool.ExecuteSlotConfig(OnDoneLoadTaiXiu, OnDoneLoadTaiXiu);
    }

    private void OnDoneLoadTaiXiu(ArrayList result)
    {
        if (result.Count > 0)
        {
            JSONNode data = JSONNode.Parse(result[0].ToString());
            for (int i = 0; i < data.Count; i++)
            {
                if (data[i]["id"].AsInt == 2)
                {
                    betGroup.InitBetUI(data[i]["setting"][0]["betGold"]);
                    return;
                }
            }
        }
    }

    private void OnEnable()
    {
        InvokeRepeating("LoopingTime", 1, 1);
        InvokeRepeating("LoopingPing", 2, 2);
        Invoke("DelayEnable", 0.2f);
    }

    private void OnDisable()
    {
        CancelInvoke("LoopingTime");
        CancelInvoke("LoopingPing");
    }

    private void DelayEnable()
    {
        ShareNetWork.centersenddata.callrequesttaixiu(0);
    }

    /// <summary>
    /// The local countdown; reaching 0 asks for the next phase.
    /// </summary>
    private void LoopingTime()
    {
        if (time > 0)
        {
            time--;
            if (time == 0)
            {
                ShareNetWork.centersenddata.callrequesttaixiu(0);
            }
        }
        labelTime.text = "00:" + time.ToString("00");
    }

    private void LoopingPing()
    {
        ShareNetWork.centersenddata.callpingtaixiu(0);
    }

    private void Update()
    {
        if (upState)
        {
            upState = false;
            labelSession.text = "#" + session;
            labelTime.text = "00:" + time.ToString("00");
            DrawGroups();
            byte[] marks = new byte[history.Length];
            for (int i = 0; i < history.Length; i++)
            {
                marks[i] = (byte)(Total(history[i]) >= 11 ? 1 : 0);
            }
            groupResult.ShowAllNode(marks);
            if (status == 0)
            {
                moneyWin = 0;
            }
            labelResult.text = status == 1 ? ResultText(result) : string.Empty;
        }

        if (upTotals)
        {
            upTotals = false;
            DrawGroups();
        }

        if (upResult)
        {
            upResult = false;
            effectXucXac.StartAnimXucXac();
            StartCoroutine(ShowResult());
        }

        if (notice != null)
        {
            MManager.ShowMessage(notice);
            notice = null;
            CancelBet();
        }
    }

    private void DrawGroups()
    {
        groupTai.setTaiXiu(onlineTai, totalTai, chosen == 1 ? myBet : 0);
        groupXiu.setTaiXiu(onlineXiu, totalXiu, chosen == 0 ? myBet : 0);
    }

    /// <summary>
    /// The dice roll for 2 seconds, then the faces, the side and what was won.
    /// </summary>
    IEnumerator ShowResult()
    {
        yield return new WaitForSeconds(2f);
        effectXucXac.StopAnimXucXac();
        effectXucXac.PlayReverseAnim();
        labelResult.text = ResultText(result);
    }

    private int Total(int row)
    {
        return mangXucSac[row, 0] + mangXucSac[row, 1] + mangXucSac[row, 2];
    }

    /// <summary>
    /// Faces, total and side of a roll, and what the last result paid me.
    /// </summary>
    private string ResultText(int row)
    {
        return mangXucSac[row, 0] + "-" + mangXucSac[row, 1] + "-" + mangXucSac[row, 2] + " = " + Total(row) + (Total(row) >= 11 ? " TÀI" : " XỈU")
            + (moneyWin > 0 ? "  +" + CommonFunction.FormatMoney(moneyWin) : string.Empty);
    }

    public void SelectTai()
    {
        SelectGroup(0);
    }

    public void SelectXiu()
    {
        SelectGroup(1);
    }

    /// <summary>
    /// Choosing a side starts its bet afresh and opens the chips.
    /// </summary>
    private void SelectGroup(int group)
    {
        CancelBet();
        betGroup.tempBetTai = 0;
        betGroup.tempBetXiu = 0;
        ActiveGroup = group;
        betGroup.activeGroup = group;
        betGroup.SetFastBet();
    }

    /// <summary>
    /// BetGroup passes the side's running total.
    /// </summary>
    public void PlaceBet(long money)
    {
        if (ActiveGroup == 0)
        {
            groupTai.setBet(money);
        }
        else
        {
            groupXiu.setBet(money);
        }
    }

    public void ConfirmBet(int group, long money)
    {
        customBet = "";
        if (money <= 0)
        {
            return;
        }
        ShareNetWork.centersenddata.callchontaixiu(0, (byte)(group == 0 ? 1 : 0), money);
    }

    public void CancelBet()
    {
        customBet = "";
        groupTai.DeActiveGroup();
        groupXiu.DeActiveGroup();
    }

    /// <summary>
    /// A key of the custom amount pad: a digit string is appended, a negative key deletes the last
    /// digit. The amount becomes the side's running total in BetGroup, so Accept sends it.
    /// </summary>
    public void AddCustomBet(string value)
    {
        if (int.Parse(value) < 0)
        {
            if (customBet.Length > 0)
            {
                customBet = customBet.Substring(0, customBet.Length - 1);
            }
        }
        else
        {
            customBet += value;
        }
        long money = customBet == string.Empty ? 0 : long.Parse(customBet);
        if (ActiveGroup == 0)
        {
            betGroup.tempBetTai = money;
        }
        else
        {
            betGroup.tempBetXiu = money;
        }
        PlaceBet(money);
    }

    public void ShowHistory()
    {
        historyXucXac.Close();
        historyXucXac.DrawHistory(mangXucSac, history);
    }

    public void CloseHistory()
    {
        historyXucXac.Close();
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }

    public void Info()
    {
        PoolAPI pool = FindObjectOfType<PoolAPI>();
        pool.ExecuteSlotLog(OnDoneLoadSlotLog, OnDoneLoadSlotLog, 2);
    }

    public void OnDoneLoadSlotLog(ArrayList list)
    {
        MManager.LeaderBoardLoadLogTaiXiu(list);
    }

    public void Achiement()
    {
        PoolAPI pool = FindObjectOfType<PoolAPI>();
        pool.ExecuteSlotTop(OnDoneLoadSlotTop, OnDoneLoadSlotTop, 2);
    }

    public void OnDoneLoadSlotTop(ArrayList list)
    {
        MManager.LeaderBoardLoadTopTaiXiu(list);
    }

    public void donepingrequest(long osesionid, int ostatus, int otypecoin, int ouseronlinexiu, int ouseronlinetai, long ototalmoneyxiu, long ototalmoneytai)
    {
        onlineXiu = ouseronlinexiu;
        onlineTai = ouseronlinetai;
        totalXiu = ototalmoneyxiu;
        totalTai = ototalmoneytai;
        upTotals = true;
    }

    /// <summary>
    /// Listener callback with no handling here: an accepted bet comes back as a full state.
    /// </summary>
    public void doneguilenserverrequest(int ostatus)
    {
    }

    public void doneketquataixiu(long osesionid, int ostatus, int resultofsession, long omoneywin, long omoneyplayer, byte[] ohistory, byte otypecoin)
    {
        session = osesionid;
        status = ostatus;
        result = resultofsession;
        moneyWin = omoneywin;
        history = ohistory;
        upResult = true;
    }

    public void donegettrangthaitaixiu(long osesionid, int ostatus, int otypecoin, int ouseronlinexiu, int ouseronlinetai, long ototalmoneyxiu, long ototalmoneytai, int otimeremain, int ochoncua, long odadattien, byte[] ohistory, int resultofsession)
    {
        session = osesionid;
        status = ostatus;
        onlineXiu = ouseronlinexiu;
        onlineTai = ouseronlinetai;
        totalXiu = ototalmoneyxiu;
        totalTai = ototalmoneytai;
        time = otimeremain;
        chosen = ochoncua;
        myBet = odadattien;
        history = ohistory;
        result = resultofsession;
        upState = true;
    }

    public void exceptionrequesttaixiu(string message)
    {
        notice = message;
    }
}
