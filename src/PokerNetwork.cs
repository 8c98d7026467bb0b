/*
 * Bridges the socket slot-poker listener and PokerController. On enable it registers itself with
 * the session messenger and asks PoolAPI for the slot configuration. The jackpot, spin-result and
 * error callbacks only copy their arguments into fields and raise a flag. LateUpdate then clears
 * each flag and invokes the matching delegate that PokerController assigns. If a callback fires
 * twice before a LateUpdate, only the latest values are delivered.
 */
using socketplugin;
using System.Collections;
using SimpleJSON;
using UnityEngine;

public class PokerNetwork : MonoBehaviour, slotpokerListener
{
    public delegate void OnDoneReceiveData(JSONNode data);
    public delegate void OnJackPortReceiveData(long jackport, int betcoin, int cointype);
    public delegate void OnPullPockerReceiveData(long idsession, int[] listcards, long slotwin, long moneyplayer, int betcoin, int cointype, int coderesult, string strresult);
    public delegate void OnMessageErrorReceiveData(string message);

    public OnDoneReceiveData onDoneReceiveDataListenner;
    public OnJackPortReceiveData onJackPortReceiveDataListenner;
    public OnPullPockerReceiveData onPullPockerReceiveDataListenner;
    public OnMessageErrorReceiveData onMessageErrorReceiveData;

    private JSONNode betGold, betJewel;
    /// <summary>
    /// Pending flags set by the listener callbacks and cleared in LateUpdate before the delegate
    /// runs.
    /// </summary>
    private bool isJackport, isPullPocker, isMessageServer;
    private long jackport, idsession, slotwin, moneyplayer;
    /// <summary>
    /// Jackpot and spin results keep bet and currency in separate fields, so both arriving in the
    /// same frame do not overwrite each other.
    /// </summary>
    private int betcoin, cointype, betcoinPull, cointypePull, coderesult;
    private int[] listcards;
    private string strresult, messageServer;

    void OnEnable()
    {
        ShareNetWork.session.itsMessenger.setSlotPokerListener(this);

        PoolAPI poolAPI = FindObjectOfType(typeof(PoolAPI)) as PoolAPI;
        poolAPI.ExecuteSlotConfig(OnDoneCacheLoadSlotConfig, OnDoneLoadSlotConfig);
    }

    void LateUpdate()
    {
        // The flag is cleared even when no listener is set, so an event that arrives with no
        // handler is dropped.
        if (isJackport)
        {
            isJackport = false;
            if (onJackPortReceiveDataListenner != null)
                onJackPortReceiveDataListenner(jackport, betcoin, cointype);
        }

        if (isPullPocker)
        {
            isPullPocker = false;
            if (onPullPockerReceiveDataListenner != null)
                onPullPockerReceiveDataListenner(idsession, listcards, slotwin, moneyplayer, betcoinPull, cointypePull, coderesult, strresult);
        }

        if (isMessageServer)
        {
            isMessageServer = false;
            if (onMessageErrorReceiveData != null)
                onMessageErrorReceiveData(messageServer);
        }
    }
    
    /// <summary>
    /// The first list item is parsed as JSON and its first element goes to the listener, which
    /// PokerController stores as dataUI; an empty list does nothing.
    /// </summary>
    public void OnDoneCacheLoadSlotConfig(ArrayList result)
    {
        if (result.Count > 0)
        {
            JSONNode receive = JSON.Parse(result[0].ToString());
            if (onDoneReceiveDataListenner != null)
                onDoneReceiveDataListenner(receive[0]);
        }
    }

    public void OnDoneLoadSlotConfig(ArrayList result)
    {
        if (result.Count > 0)
        {
            JSONNode receive = JSON.Parse(result[0].ToString());
            if (onDoneReceiveDataListenner != null)
                onDoneReceiveDataListenner(receive[0]);
        }
    }

    /// <summary>
    /// Runs on the socket listener; it only stores the result, and PokerController receives it
    /// through onPullPockerReceiveDataListenner in the next LateUpdate.
    /// </summary>
    public void donepullslotpoker(long idsession, int[] listcards, long slotwin, long moneyplayer, int betcoin, int cointype, int coderesult, string strresult)
    {
        this.idsession = idsession;
        this.listcards = listcards;
        this.slotwin = slotwin;
        this.moneyplayer = moneyplayer;
        this.betcoinPull = betcoin;
        this.cointypePull = cointype;
        this.coderesult = coderesult;
        this.strresult = strresult;
        isPullPocker = true;
    }

    /// <summary>
    /// Stores the jackpot values for delivery in the next LateUpdate.
    /// </summary>
    public void donegetjackpotslotpoker(long jackport, int betcoin, int cointype)
    {
        this.jackport = jackport;
        this.betcoin = betcoin;
        this.cointype = cointype;
        isJackport = true;
    }

    /// <summary>
    /// Error text is queued like the other events and reaches onMessageErrorReceiveData in the next
    /// LateUpdate.
    /// </summary>
    public void exceptionpullslotpoker(string message)
    {
        messageServer = message;
        isMessageServer = true;
    }
}
