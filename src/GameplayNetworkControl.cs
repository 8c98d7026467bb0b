/*
 * Watches the network session from the gameplay scene and switches to the reconnect screen when
 * the UDP link is lost. Start registers this object as the messenger's account-lock listener,
 * whose callback only records the flag and message in ShareNetWork. Each frame, Update forwards
 * any pending system notice to the message popup. While iconnectudp is 0 or 4, or ireceiveudp is
 * 4, it resets the table, disables the ball, gameplay and click objects, and enables the reconnect
 * scene.
 */
using QuabeRex;
using socketplugin;
using System;
using UnityEngine;

public class GameplayNetworkControl : MonoBehaviour, khoataikhoanListener
{
    public GameObject reconnectscene;
    public GameObject clientmoveballscript;
    public GameObject gameplayscript;
    public GameObject clickmanangerscript;
    
    public void donekhoataikhoan(String message)
    {
        ShareNetWork.islocktaikhoan = true;
        ShareNetWork.messlocktaikhoan = message;
    }

    void Start()
    {
        ShareNetWork.session.itsMessenger.setKhoataikhoanListener(this);
    }

    void Update()
    {
        
        if(ShareNetWork.isshowthongbao)
        {
            ShareNetWork.isshowthongbao = false;
            MessageGameplayControl.messagetext = ShareNetWork.messagethongbaohethong;
            MessageGameplayControl.iscallopenmessage = true;
        }
        if(ShareNetWork.session != null)
        {
            if(ShareNetWork.session.iconnectudp == 0
               || ShareNetWork.session.iconnectudp == 4
               || ShareNetWork.session.ireceiveudp == 4)
            {
                //reset table
                if(ShareNetWork.player.table != null)
                    ShareNetWork.player.table.resettable();
                clientmoveballscript.SetActive(false);
                gameplayscript.SetActive(false);
                clickmanangerscript.SetActive(false);
                reconnectscene.SetActive(true);
                Debug.Log("^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^");
            }
        }
    }
}
