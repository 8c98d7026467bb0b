/*
 * Watches shared network state each frame for a card-game scene. It registers itself to receive
 * account-lock notices and passes any pending system notice to the gameplay message box. When the
 * UDP status fields report a lost link, it resets the table for the current game and shows the
 * reconnect panel.
 */
using UnityEngine;
using gameplaysources;
using socketplugin;

public class GameCardNetworkControl : MonoBehaviour, khoataikhoanListener
{
    public int gameid;
    public GameObject reconnectscene;
    /// <summary>
    /// Called by the messenger after Start registers this object; it only stores the flag and
    /// message in shared static fields for other code to act on.
    /// </summary>
    public void donekhoataikhoan(string message)
    {
        ShareNetWork.islocktaikhoan = true;
        ShareNetWork.messlocktaikhoan = message;
    }
    // Use this for initialization

    void Start()
    {
        ShareNetWork.session.itsMessenger.setKhoataikhoanListener(this);
    }

    // Update is called once per frame
    void Update()
    {
        if (ShareNetWork.isshowthongbao)
        {
            ShareNetWork.isshowthongbao = false;
            MessageGameplayControl.messagetext = ShareNetWork.messagethongbaohethong;
            MessageGameplayControl.iscallopenmessage = true;
        }

        if (ShareNetWork.session != null)
        {
            // This runs every frame while any of these codes holds, so the table reset and panel
            // activation repeat until the status changes.
            if (ShareNetWork.session.iconnectudp == 0 || ShareNetWork.session.iconnectudp == 4 || ShareNetWork.session.ireceiveudp == 4)
            {
                // gameid picks which shared table object is reset: 0 for tablecard, 1 for
                // tablecardlieng.
                if (gameid == 0 && ShareNetWork.player.tablecard != null)
                {

                    ShareNetWork.player.tablecard.resettable();
                }
                if (gameid == 1 && ShareNetWork.player.tablecardlieng != null)
                {

                    ShareNetWork.player.tablecardlieng.resettable();
                }
                this.reconnectscene.SetActive(true);
            }
        }
    }
}
