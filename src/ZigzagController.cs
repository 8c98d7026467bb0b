/*
 * The Zigzag mini game (cmd 49): one pull for the typed stake; the server draws the outcome and
 * answers with the prize, the new balance and its text. The listener callbacks store the reply and
 * raise a flag; Update shows it.
 */
using System.Collections;
using socketplugin;
using UnityEngine;

public class ZigzagController : MonoBehaviour, zigzagListener
{
    public UIInput inputMoney;
    public UILabel labelResult;
    public UILabel labelMoney;

    private MiniGameManager MManager;
    private long slotwin;
    private long moneyplayer;
    private string strresult;
    private bool isDone;
    private string messageServer;

    private void Awake()
    {
        ShareNetWork.session.itsMessenger.setZigZagListener(this);
        MManager = FindObjectOfType<MiniGameManager>();
    }

    private void OnEnable()
    {
        labelMoney.text = CommonFunction.FormatMoney(ShareNetWork.player.money);
    }

    private void Update()
    {
        if (isDone)
        {
            isDone = false;
            labelResult.text = strresult + (slotwin > 0 ? "  +" + CommonFunction.FormatMoney(slotwin) : string.Empty);
            labelMoney.text = CommonFunction.FormatMoney(moneyplayer);
        }

        if (messageServer != null)
        {
            MManager.ShowMessage(messageServer);
            messageServer = null;
        }
    }

    /// <summary>
    /// Sends the typed stake; an empty or non-numeric one goes as none, and the server refuses it.
    /// </summary>
    public void Pull()
    {
        long stake;
        long.TryParse(inputMoney.value, out stake);
        labelResult.text = string.Empty;
        ShareNetWork.centersenddata.callpullzigzag(stake);
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }

    public void Info()
    {
        PoolAPI pool = FindObjectOfType<PoolAPI>();
        pool.ExecuteSlotLog(OnDoneLoadSlotLog, OnDoneLoadSlotLog, 9);
    }

    public void OnDoneLoadSlotLog(ArrayList list)
    {
        MManager.LeaderBoardLoadLogZigzag(list);
    }

    public void Achiement()
    {
        PoolAPI pool = FindObjectOfType<PoolAPI>();
        pool.ExecuteSlotTop(OnDoneLoadSlotTop, OnDoneLoadSlotTop, 9);
    }

    public void OnDoneLoadSlotTop(ArrayList list)
    {
        MManager.LeaderBoardLoadTopZigzag(list);
    }

    public void donepullzigzag(long idsession, long slotwin, long moneyplayer, int coderesult, string strresult)
    {
        this.slotwin = slotwin;
        this.moneyplayer = moneyplayer;
        this.strresult = strresult;
        isDone = true;
    }

    public void exceptionpullzigzag(string message)
    {
        messageServer = message;
    }
}
