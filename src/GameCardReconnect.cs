/*
 * Drives the reconnect panel. Enabling it resets its state and opens a UDP connection. Update
 * waits for the link to report ready, then sends the reconnect command with the device identifier.
 * After one timed retry it gives up and shows a retry dialog. Reconnect callbacks only set an
 * integer status, which Update handles on the next frame: on failure it loads the Login scene, and
 * once shared player state reports the player is back in a game it hides the panel.
 */
using UnityEngine;
using socketplugin;

public class GameCardReconnect : MonoBehaviour, reconnectListener
{
    private float timeactiveloading;
    private int timeoutreconnect;
    public GameObject panelrecon;
    public GameObject dialogretryconnect;
    public GameObject loading;
    private bool isrunningretryconnect;
    private bool iscallreconnect;		//Xac nhan throng bao da duoc trien khai		
    private int istatusreconnect;	//Xac nhan thông bao


    private void OnEnable()
    {
        this.timeactiveloading = Time.time;
        this.timeoutreconnect = 0;
        this.istatusreconnect = 0;
        this.isrunningretryconnect = false;
        // Starting at 1 allows one extra attempt: at 10 s it becomes 2 and UDP is reopened, and at
        // 20 s the value 2 fails the < 2 check, so the retry dialog appears.
        this.timeoutreconnect = 1;
        this.dialogretryconnect.SetActive(false);
        this.loading.SetActive(true);
        this.iscallreconnect = false;
        ShareNetWork.player.ingamecardrecon = 0;//0
        ShareNetWork.player.startcardgamerecon = 0;//0

        //Connect UDP
        ShareNetWork.session.ConnectUDP(true);
    }


    public void callhuyboretryconnect()
    {
        Application.Quit();
    }

    /// <summary>
    /// Restarts the same timed sequence as OnEnable, giving another attempt plus one retry before
    /// the dialog returns.
    /// </summary>
    public void callretryconnect()
    {
        this.timeactiveloading = Time.time;
        this.isrunningretryconnect = false;
        this.dialogretryconnect.SetActive(false);
        this.loading.SetActive(true);
        this.timeoutreconnect = 1;
        this.iscallreconnect = false;

        //Connect UDP
        ShareNetWork.session.ConnectUDP(true);
    }

    private void Update()
    {
        #region CALLBACK NOTIFY

        // Callbacks only record a status here; it is acted on once and then cleared back to 0.
        if (this.istatusreconnect > 0)
        {

            if (this.istatusreconnect == 1)
            {
                //Luon luon cho den khi cuoc choi bat dau
            }
            else if (this.istatusreconnect == 2)
            {
                AutoFade.LoadLevel("Login", 0.5f, 0.2f, Color.clear);

            }
            istatusreconnect = 0;
        }

        #endregion

        if (!this.isrunningretryconnect)
        {
            // iscallreconnect limits the command to one send per connection attempt; it is cleared
            // whenever UDP is reopened, so each attempt can send again.
            if (ShareNetWork.session.ireceiveudp == 3 && !this.iscallreconnect)
            {
                this.iscallreconnect = true;
                string appid = SystemInfo.deviceUniqueIdentifier;

                //Thong bao command reconnect
                ShareNetWork.centersenddata.callreconnect(appid);
                ShareNetWork.session.itsMessenger.setReconnectListener(this);
            }

            // Loading started 10 s ago without the player being back; either reopen UDP or stop
            // and show the dialog.
            if ((Time.time - this.timeactiveloading) > 10.0f)
            {
                this.timeactiveloading = Time.time;
                if (this.timeoutreconnect < 2)
                {
                    this.timeoutreconnect += 1;
                    this.iscallreconnect = false;
                    ShareNetWork.session.disconnectUDP();
                    //Connect UDP
                    ShareNetWork.session.ConnectUDP(true);
                }
                else
                {
                    this.isrunningretryconnect = true;
                    this.loading.SetActive(false);
                    this.dialogretryconnect.SetActive(true);
                }
            }
        }

        ///Vao trong game
        ///Ket qua reconnnect
        if (ShareNetWork.player.ingamecardrecon == 1)
        {
            this.panelrecon.SetActive(false);
            ShareNetWork.player.ingamecardrecon = 3;
        }
        if (ShareNetWork.player.ingamecardrecon == 2)
        {
            this.panelrecon.SetActive(false);
            ShareNetWork.player.ingamecardrecon = 4; //Van dang choi
        }
    }

    /// <summary>
    /// Sets shared state to 2, which the check in Update turns into 4 while hiding the panel.
    /// </summary>
    public void donereconnect()
    {
        //Da xong reconnect
        ShareNetWork.player.ingamecardrecon = 2;
        this.istatusreconnect = 1;
    }

    /// <summary>
    /// A failed reconnect makes Update load the Login scene on the next frame.
    /// </summary>
    public void exceptionreconnnect()
    {
        this.istatusreconnect = 2;
    }

}
