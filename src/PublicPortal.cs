/*
 * Watches shared network state each frame and reacts on the main loop. A lock callback from the
 * messenger sends the player to the Login scene, as does a lock flag already set in ShareNetWork
 * when Start runs. A pending system notice is shown once. When either UDP status reaches 4 and no
 * reconnect is under way, it marks a reconnect as started and opens panelconnect. The
 * application's pause state is copied into the session.
 */
using UnityEngine;
using socketplugin;
using System;

public class PublicPortal : MonoBehaviour, khoataikhoanListener
{

    public GameObject panelconnect;


    /// <summary>
    /// Set by the lock callback or carried over in Start; Update consumes it once to load Login.
    /// </summary>
    private bool iscalllocktaikhoan;

    #region khoataikhoanListener implementation

    /// <summary>
    /// Only records the lock in shared and local flags, together with the message; the scene change
    /// itself happens in Update.
    /// </summary>
    public void donekhoataikhoan(string message)
    {
        ShareNetWork.islocktaikhoan = true;
        iscalllocktaikhoan = true;
        ShareNetWork.messlocktaikhoan = message;
    }

    #endregion

    void Start ()
    {

        // A lock recorded before this scene loaded still triggers the redirect on the first
        // Update.
        if (ShareNetWork.islocktaikhoan) {
			iscalllocktaikhoan = true;
		} else {
			iscalllocktaikhoan=false;
		}

        // Clearing this lets Update open panelconnect on the next lost connection.
        ShareNetWork.istryreconnect = false;


        // Requires ShareNetWork.session to be non-null when Start runs.
        ShareNetWork.session.itsMessenger.setKhoataikhoanListener(this);
    }

    void OnApplicationPause(Boolean pauseStatus)
    {
        if (pauseStatus)
        {
            if (ShareNetWork.session != null)
            {
                ShareNetWork.session.ispause = true;
            }
        }
        else
        {
            if (ShareNetWork.session != null)
            {
                ShareNetWork.session.ispause = false;
            }
        }
    }

    void Update () {

        if (ShareNetWork.isshowthongbao)
        {
            // The flag is cleared before showing, so each raised flag produces one notice.
            ShareNetWork.isshowthongbao = false;
            FindObjectOfType<NotiMessage>().ShowNotification(ShareNetWork.messagethongbaohethong);
        }

        if (iscalllocktaikhoan)
        {
            iscalllocktaikhoan = false;
            AutoFade.LoadLevel("Login", 0.5f, 0.2f, Color.clear);
        }

        if (ShareNetWork.istryreconnect == false)
        {
            if (ShareNetWork.session!=null)
            {
                // Either UDP status equal to 4 counts as a lost connection; istryreconnect then
                // blocks this branch until ReconnectPortal clears it.
                if (ShareNetWork.session.iconnectudp==4 || ShareNetWork.session.ireceiveudp == 4)
                {
                    Debug.Log("mat ket noi goi loading scene");
                    ShareNetWork.istryreconnect = true;
                    panelconnect.SetActive(true);
                }
            }
        }
	}
}
