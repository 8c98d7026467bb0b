/*
 * The big dice table (scene "TaiXiuLarge", cmd 48): 31 bet lines, from the triples through the
 * totals, single faces, even/odd to Xỉu and Tài, in the order of XucXacHistoryXXL's list. Rounds run
 * on the server; the controller asks for the state on opening and when its local countdown reaches
 * zero, and pings for the totals every 2 seconds. Chips add to the pending stake of the chosen line;
 * ConfirmBet sends all pending stakes at once. The listener callbacks store values and raise flags,
 * and Update draws.
 */
using socketplugin;
using UnityEngine;

public class TaiXiuLargeController : MonoBehaviour, bigtaixiuListener
{
    public UILabel labelSession;
    public UILabel labelTime;
    public UILabel labelLine;
    public UILabel labelBets;
    public UILabel labelResult;
    public UILabel labelMoney;
    public UIInput inputMoney;
    public SessionHistoryXXL sessionHistory;
    public XucXacHistoryXXL xucXacHistory;
    public NotiMessage notiMessage;

    /// <summary>
    /// The chosen bet line, 0 to 30.
    /// </summary>
    public int betLine = 30;

    string[] DANHSACHDATCUA = new string[] { "Bão 1", "Bão 2", "Bão 3", "Bão", "Bão 4", "Bão 5", "Bão 6", "Tổng 4", "Tổng 5", "Tổng 6", "Tổng 7", "Tổng 8", "Tổng 9", "Tổng 10", "Tổng 11", "Tổng 12",
        "Tổng 13", "Tổng 14", "Tổng 15", "Tổng 16", "Tổng 17", "Chẵn", "Xúc sắc 1", "Xúc sắc 2", "Xúc sắc 3", "Xúc sắc 4", "Xúc sắc 5", "Xúc sắc 6", "Lẻ", "Xỉu", "Tài" };

    /// <summary>
    /// The dice table, as DataBauCua's: a history or result byte is a row, its columns the faces 1 to 6.
    /// </summary>
    private int[,] mangXucXac = new int[216, 3];
    private long[] pending = new long[31];

    // The round as the server last told it. status 0 is betting, 1 the result.
    private long session;
    private int status;
    private int time;
    private long[] totals = new long[31];
    private long[] myBets = new long[31];
    private byte[] history = new byte[20];
    private int result;
    private byte[] plate = new byte[31];
    private long moneyWin;
    private long money;

    private bool upState, upTotals, upResult;
    private string notice;

    private void Awake()
    {
        ShareNetWork.session.itsMessenger.setBigTaiXiuListener(this);
        for (int i = 0; i < 216; i++)
        {
            mangXucXac[i, 0] = i / 36 + 1;
            mangXucXac[i, 1] = i / 6 % 6 + 1;
            mangXucXac[i, 2] = i % 6 + 1;
        }
    }

    private void Start()
    {
        sessionHistory.gameObject.SetActive(false);
        xucXacHistory.gameObject.SetActive(false);
        money = ShareNetWork.player.money;
        labelMoney.text = CommonFunction.FormatMoney(money);
        SelectLine(betLine);
        ShareNetWork.centersenddata.callrequestbigtaixiu();
        InvokeRepeating("LoopingTime", 1, 1);
        InvokeRepeating("LoopingPing", 2, 2);
    }

    private void LoopingTime()
    {
        if (time > 0)
        {
            time--;
            if (time == 0)
            {
                ShareNetWork.centersenddata.callrequestbigtaixiu();
            }
        }
        labelTime.text = "00:" + time.ToString("00");
    }

    private void LoopingPing()
    {
        ShareNetWork.centersenddata.callpingbigtaixiu();
    }

    private void Update()
    {
        if (upState)
        {
            upState = false;
            labelSession.text = "#" + session;
            labelTime.text = "00:" + time.ToString("00");
            labelMoney.text = CommonFunction.FormatMoney(money);
            if (status == 0)
            {
                moneyWin = 0;
            }
            labelResult.text = status == 1 ? ResultText() : string.Empty;
            // In the result phase the newest roll of the history is this round's.
            sessionHistory.InitSessionHistory(mangXucXac, status == 1 ? session : session - 1, history);
            DrawBets();
        }

        if (upTotals)
        {
            upTotals = false;
            DrawBets();
        }

        if (upResult)
        {
            upResult = false;
            labelMoney.text = CommonFunction.FormatMoney(money);
            labelResult.text = ResultText();
        }

        if (notice != null)
        {
            notiMessage.ShowNotification(notice);
            notice = null;
        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Back();
        }
    }

    /// <summary>
    /// Faces, total and the winning lines of the last roll, and what it paid me.
    /// </summary>
    private string ResultText()
    {
        string text = mangXucXac[result, 0] + "-" + mangXucXac[result, 1] + "-" + mangXucXac[result, 2] + " = " + (mangXucXac[result, 0] + mangXucXac[result, 1] + mangXucXac[result, 2]) + ":";
        for (int i = 0; i < plate.Length; i++)
        {
            if (plate[i] == 1)
            {
                text += " " + DANHSACHDATCUA[i];
            }
        }
        return text + (moneyWin > 0 ? "  +" + CommonFunction.FormatMoney(moneyWin) : string.Empty);
    }

    /// <summary>
    /// The lines holding a stake: mine (pending in brackets) and the table's total.
    /// </summary>
    private void DrawBets()
    {
        string text = string.Empty;
        for (int i = 0; i < 31; i++)
        {
            if (myBets[i] > 0 || pending[i] > 0 || totals[i] > 0)
            {
                text += DANHSACHDATCUA[i] + ": " + CommonFunction.FormatMoney(myBets[i]) + (pending[i] > 0 ? " (+" + CommonFunction.FormatMoney(pending[i]) + ")" : string.Empty) + " / " + CommonFunction.FormatMoney(totals[i]) + "\n";
            }
        }
        labelBets.text = text;
    }

    public void SelectLine(int line)
    {
        betLine = line;
        labelLine.text = DANHSACHDATCUA[line];
    }

    /// <summary>
    /// Adds the typed amount to the chosen line's pending stake. An empty or non-numeric amount goes
    /// as a bet of none, as on the other dice screens, and the server refuses it.
    /// </summary>
    public void AddBet()
    {
        long value;
        if (!long.TryParse(inputMoney.value, out value) || value <= 0)
        {
            ShareNetWork.centersenddata.calldatbigtaixiu(new long[31]);
            return;
        }
        pending[betLine] += value;
        DrawBets();
    }

    public void ConfirmBet()
    {
        ShareNetWork.centersenddata.calldatbigtaixiu(pending);
        pending = new long[31];
    }

    /// <summary>
    /// Drops the pending stakes and asks the server to give back this round's placed ones.
    /// </summary>
    public void CancelBet()
    {
        pending = new long[31];
        ShareNetWork.centersenddata.callhuybigtaixiu();
    }

    public void ShowSessionHistory()
    {
        sessionHistory.gameObject.SetActive(true);
    }

    public void CloseSessionHistory()
    {
        sessionHistory.gameObject.SetActive(false);
    }

    public void ShowLog()
    {
        xucXacHistory.gameObject.SetActive(true);
    }

    public void CloseLog()
    {
        xucXacHistory.gameObject.SetActive(false);
    }

    public void Back()
    {
        NavgatorScreen.BackScreen();
        AutoFade.LoadLevel("MenuGame", 0.5f, 0.2f, Color.clear);
    }

    public void donepingrequest(long ping, byte result, int[] uUserBets, long[] lUserBets, int canbetred)
    {
        totals = lUserBets;
        upTotals = true;
    }

    /// <summary>
    /// Listener callback with no handling here: accepted bets come back as a full state.
    /// </summary>
    public void doneguilenserverrequest(byte nplacegame)
    {
    }

    public void doneketquabigtaixiu(long jackpotsum, byte typemoney, byte result, long usermonney, long bankmonney, byte[] Position1, byte[] plateresult)
    {
        session = jackpotsum;
        status = typemoney;
        this.result = result;
        moneyWin = usermonney;
        money = bankmonney;
        history = Position1;
        plate = plateresult;
        upResult = true;
    }

    public void donegettrangthaibigtaixiu(long jackpotsum, byte typemoney, int[] totalbet_eachbet, long[] bet_eachbet, byte nbet, byte[] uBetStatus, long[] lBetUser, byte[] Position1, byte result, long userMayMan, byte[] BigTaiXiuPlateResult)
    {
        session = jackpotsum;
        status = typemoney;
        totals = bet_eachbet;
        time = nbet;
        myBets = lBetUser;
        history = Position1;
        this.result = result;
        money = userMayMan;
        plate = BigTaiXiuPlateResult;
        upState = true;
    }

    public void exceptionrequestbigtaixiu(string message)
    {
        notice = message;
    }
}
