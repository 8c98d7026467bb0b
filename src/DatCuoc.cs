/*
 * The match betting scene ("DatCuoc"): billiards (Bida) and football (BongDa) panels, one shown at
 * a time, each with the tabs of PanelType. The rows send their bets (cmd 39) themselves; this
 * controller receives the answers, shows the server's text or refusal and the new balance.
 */
using socketplugin;
using UnityEngine;

public class DatCuoc : MonoBehaviour, lotteryListener
{
    /// <summary>
    /// The tabs of each panel: match list (the first), results, own bets, leaderboard.
    /// </summary>
    public enum PanelType
    {
        ChonSo,
        KetQua,
        LichSu,
        BXH,
    }

    public Bida bida;
    public BongDa bongDa;
    public UILabel labelMoney;
    public NotiMessage notiMessage;

    private long moneyplayer;
    private string strresult;
    private bool isDone;

    private void Awake()
    {
        ShareNetWork.session.itsMessenger.setLotteryListener(this);
    }

    private void Start()
    {
        labelMoney.text = CommonFunction.FormatMoney(ShareNetWork.player.money);
        BidaButton();
    }

    private void Update()
    {
        if (isDone)
        {
            isDone = false;
            labelMoney.text = CommonFunction.FormatMoney(moneyplayer);
            notiMessage.ShowNotification(strresult);
        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Back();
        }
    }

    public void BidaButton()
    {
        bongDa.gameObject.SetActive(false);
        bida.gameObject.SetActive(true);
    }

    public void BongDaButton()
    {
        bida.gameObject.SetActive(false);
        bongDa.gameObject.SetActive(true);
    }

    public void Back()
    {
        NavgatorScreen.BackScreen();
        AutoFade.LoadLevel("MenuGame", 0.5f, 0.2f, Color.clear);
    }

    public void donelotterybet(int betid, long moneyplayer, int coderesult, string strresult)
    {
        Done(moneyplayer, strresult);
    }

    public void donelotterysoccer(int betid, long moneyplayer, int coderesult, string strresult)
    {
        Done(moneyplayer, strresult);
    }

    public void donelotterybida(int betid, long moneyplayer, int coderesult, string strresult)
    {
        Done(moneyplayer, strresult);
    }

    private void Done(long moneyplayer, string strresult)
    {
        this.moneyplayer = moneyplayer;
        this.strresult = strresult;
        isDone = true;
    }

    /// <summary>
    /// A refused bet: the balance is unchanged.
    /// </summary>
    public void exceptionlotterybet(string message)
    {
        Done(ShareNetWork.player.money, message);
    }
}
