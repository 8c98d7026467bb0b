/*
 * Drives the reconnect screen. Enabling it opens a UDP connection, and Update sends the reconnect
 * request once the session reports ireceiveudp 3. The server callbacks only set istatusreconnect;
 * the next Update then loads MenuGame or Login from that value. When the table reports
 * icompleterecon 1, it hides the panel, restores the play objects and seat status, and sets the
 * value to 2 so this runs once. Each attempt gets 10 s, and after a second failed attempt a retry
 * dialog replaces the loading indicator.
 */
using QuabeRex;
using System;
using socketplugin;
using UnityEngine;

public class GameplayReconnect : MonoBehaviour, reconnectListener
{
	public GameObject Batdau;
	public GameObject Doinguoichoi;
	public GameObject Trangthaidoitrongban;

	/// <summary>
	/// Time.time when the current connection attempt began; Update compares it with a 10 s limit.
	/// </summary>
	private float timeactiveloading;
	/// <summary>
	/// Attempts made so far. It starts at 1, so one more attempt is allowed before the retry dialog
	/// appears.
	/// </summary>
	private int timeoutreconnect;

    public GameObject panelrecon;
    public GameObject clientmoveballscript;
    public GameObject dialogretryconnect;
    public GameObject loading;

    public GameObject obplaycontrolscript;
	
	/// <summary>
	/// True while the retry dialog is shown; Update stops sending and timing attempts until
	/// callretryconnect clears it.
	/// </summary>
	private bool isrunningretryconnect;
    /// <summary>
    /// Makes the reconnect request go out once per connection attempt.
    /// </summary>
    private bool iscallreconnect = false;

	//change scene
	private int istatusreconnect;

	void OnEnable()
	{
		//set time active loading
		timeactiveloading = Time.time;
		//set timeout
		timeoutreconnect = 0;

		istatusreconnect = 0;
        isrunningretryconnect = false;

        timeoutreconnect = 1;

        dialogretryconnect.SetActive(false);
        loading.SetActive(true);
        iscallreconnect = false;
        // Set to 0 so Update does not restore the play objects until a new reconnect reports
        // completion.
        ShareNetWork.player.table.icompleterecon = 0;
        ShareNetWork.session.ConnectUDP(true);
    }

    public void callhuyboretryconnect()
    {
        Application.Quit();
    }

    /// <summary>
    /// Starts a new round of two attempts from the retry dialog, with a fresh 10 s timer.
    /// </summary>
    public void callretryconnect()
    {
        timeactiveloading = Time.time;
        isrunningretryconnect = false;
        dialogretryconnect.SetActive(false);
        loading.SetActive(true);
        timeoutreconnect = 1;
        iscallreconnect = false;
        ShareNetWork.session.ConnectUDP(true);
    }

	void Update()
	{
        //check_is_change_scene
        if (istatusreconnect > 0)
        {
            // The scene load is started from Update, and the status goes back to 0 so it starts
            // only once.
            if (istatusreconnect == 1)
            {
                AutoFade.LoadLevel("MenuGame", 0.5f, 0.2f, Color.clear);
            }
            else if (istatusreconnect == 2)
            {
                AutoFade.LoadLevel("Login", 0.5f, 0.2f, Color.clear);
            }
            istatusreconnect = 0;
        }

        if (!isrunningretryconnect)
        {
            //receive 210
            if (ShareNetWork.session.ireceiveudp == 3 && !iscallreconnect)
            {
                iscallreconnect = true;
                String deviceUuid = SystemInfo.deviceUniqueIdentifier;
                ShareNetWork.centersenddata.callreconnect(deviceUuid);
                ShareNetWork.session.itsMessenger.setReconnectListener(this);
            }

            //check timeoutconnect
            if ((Time.time - timeactiveloading) > 10)
            {
                timeactiveloading = Time.time;

                //try 2time
                if (timeoutreconnect < 2)
                {
                    timeoutreconnect += 1;
                    iscallreconnect = false;
                    ShareNetWork.session.disconnectUDP();
                    ShareNetWork.session.ConnectUDP(true);
                }
                else
                {
                    isrunningretryconnect = true;
                    loading.SetActive(false);
                    dialogretryconnect.SetActive(true);
                }

            }
        }
        
		if (ShareNetWork.player.table != null)
		{
            if(ShareNetWork.player.table.icompleterecon == 1)
            {
                panelrecon.SetActive(false);
                obplaycontrolscript.GetComponent<playcontrol>().drawupdatetienthang();
                clientmoveballscript.SetActive(true);
                //truong hop ngoai tran
                if (ShareNetWork.player.table.tablestatus == Table.CLOSE_FINISH_GAME)
                {
                    Trangthaidoitrongban.SetActive(true);
                    Batdau.SetActive(false);
                    Doinguoichoi.SetActive(false);
                }
                else if (ShareNetWork.player.table.tablestatus == Table.OPEN_WAIT)
                {
                    Trangthaidoitrongban.SetActive(false);
                    Batdau.SetActive(false);
                    Doinguoichoi.SetActive(true);
                }
                else
                {
                    Trangthaidoitrongban.SetActive(false);
                }
                //set complete reconnect
                ShareNetWork.player.table.icompleterecon = 2;
            }
		}
    }

    /// <summary>
    /// Called through reconnectListener; the scene change itself is left to Update.
    /// </summary>
    public void donereconnect()
    {
        istatusreconnect = 1;
    }

    public void exceptionreconnnect()
    {
        istatusreconnect = 2;
    }
}
