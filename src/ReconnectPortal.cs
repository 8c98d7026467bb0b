/*
 * Runs a reconnect attempt whenever its object is enabled: it restarts the UDP connection, waits
 * for the receive status to reach 3, then sends a reconnect request and listens for the result.
 * The listener callbacks only set istatusreconnect. Update acts on that value, reloading ChonPhong
 * on success if it is the active scene, or going to Login on failure. Without progress, one retry
 * follows after 10 seconds and a disconnect dialog after another 10.
 */
using UnityEngine;
using socketplugin;
using UnityEngine.SceneManagement;

public class ReconnectPortal : MonoBehaviour, reconnectListener
{


    public GameObject panelconnect;
    public GameObject loadingconnect;
    public GameObject dialogdisconnect;


    /// <summary>
    /// Starts at 1, and only a value below 2 retries, so one retry is allowed.
    /// </summary>
    private int timeoutreconnect;
    private int istatusreconnect;
    private float timeactiveloading;
    private bool isshowdisconnect;
    /// <summary>
    /// Keeps the reconnect request to one send per UDP attempt.
    /// </summary>
    private bool iscallreconnect;

    void OnEnable()
    {
        resetavarible();
    }

    private void resetavarible()
    {
        isshowdisconnect = false;
        timeoutreconnect = 1;
        timeactiveloading = Time.time;
        loadingconnect.SetActive(true);
        dialogdisconnect.SetActive(false);
        iscallreconnect = false;
        istatusreconnect = 0;
        ShareNetWork.session.ConnectUDP(true);
    }

    public void callyesreconnect()
    {
        resetavarible();
    }

    public void callnoreconnect()
    {
        Application.Quit();
    }

    void Update()
    {
        if (istatusreconnect > 0)
        {
            // Success hides panelconnect and reloads ChonPhong only when that is the active scene.
            if (istatusreconnect == 1)
            {
                panelconnect.SetActive(false);
                if (SceneManager.GetActiveScene().name.Equals("ChonPhong"))
                {
                    AutoFade.LoadLevel("ChonPhong", 0.5f, 0.2f, Color.clear);
                }
            }
            else if (istatusreconnect == 2)
            {
                AutoFade.LoadLevel("Login", 0.5f, 0.2f, Color.clear);
            }
            // Clearing this lets PublicPortal detect the next lost connection.
            ShareNetWork.istryreconnect = false;
            istatusreconnect = 0;
        }

        if (ShareNetWork.session.ireceiveudp == 3 && !iscallreconnect)
        {
            Debug.Log("reconnect thanh cong");
            ShareNetWork.istryreconnect = false;
            iscallreconnect = true;
            string udid = SystemInfo.deviceUniqueIdentifier;
            ShareNetWork.centersenddata.callreconnect(udid);
            ShareNetWork.session.itsMessenger.setReconnectListener(this);
        }

        if (Time.time - timeactiveloading > 10 && !isshowdisconnect)
        {
            // The first timeout, at 10 seconds, retries and restarts the clock; the second, at 20,
            // shows the dialog.
            if (timeoutreconnect < 2)
            {
                Debug.Log("timeoutreconnect<2:" + istatusreconnect);
                timeoutreconnect++;
                iscallreconnect = false;
                timeactiveloading = Time.time;
                ShareNetWork.session.ConnectUDP(true);
            }
            else
            {
                Debug.Log("Hien thi dialog ket noi:" + istatusreconnect);
                isshowdisconnect = true;
                loadingconnect.SetActive(false);
                dialogdisconnect.SetActive(true);
            }
        }
    }

    #region reconnectListener implementation
    public void donereconnect()
    {
        istatusreconnect = 1;
    }

    public void exceptionreconnnect()
    {
        istatusreconnect = 2;
    }

    #endregion
}
