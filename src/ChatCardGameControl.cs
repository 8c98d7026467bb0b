/*
 * Runs the in-game chat panel for two card games, chosen by gameid (0 or 1). It sends the local
 * player's text through ShareNetWork and receives other players' messages through the chatListener
 * callback. Both kinds are listed in a scrolling table, and a speech frame shows over the sender's
 * seat for four seconds. Incoming messages are queued by getmessagechat and drained one per frame
 * in Update, only while the player has a table for the current game. Notices about empty, repeated
 * or too-fast messages are stored with a flag and shown on the next Update.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using socketplugin;
using UnityEngine;

public class ChatCardGameControl : MonoBehaviour, chatListener
{
    public int gameid;
    public GameObject panelchat;
    public GameObject tempItemSugget;
    public GameObject scrollViewSugget;
    public NotiMessage noti;

	/// <summary>
	/// Indexed by seat position as returned by TableCard.convpos; callsend uses index 0 for the
	/// local player's own messages.
	/// </summary>
	public GameObject[] sframeshowchatplayer;
	public UILabel[] lbmessagechatplayer;

    public UILabel labelButtonChat;
    public UILabel labelPHChat;

    public UIInput inputtextchat;
	public GameObject sortListChat;
	public GameObject tempItem;

	/// <summary>
	/// Time.time of the last accepted message, or -1 before any message has been sent.
	/// </summary>
	private float timeNextChat;
    private int countClientChat;
    /// <summary>
    /// Holds at most one entry, the last text sent, and is read only by CheckSameContent.
    /// </summary>
    List<string> cacheCurrUserChat = new List<string>();
    List<GameObject> listMessageObj = new List<GameObject>();
	/// <summary>
	/// Maps each nickname to one color, so a name keeps its color for as long as this component
	/// lives.
	/// </summary>
	Dictionary<string, Color> colorNick = new Dictionary<string, Color>();
	/// <summary>
	/// Messages received from the server that are waiting for Update to display them.
	/// </summary>
	List<gameplaysources.objectmessagechat> messchattoserver = new List<gameplaysources.objectmessagechat>();

    string messagenoti = string.Empty;
    bool isNotiData = false;

    void Start()
    {
		timeNextChat = -1;
        labelButtonChat.text = DefineLanguage.FriendButtonTransfer[GlobalVariable.Instance.indexLanguage];
        labelPHChat.text = DefineLanguage.ChatInputChat[GlobalVariable.Instance.indexLanguage];

        InitSuggetText();
		// The nickname falls back to "Player" plus the user id when the name is empty, the same
		// name callsend passes to AddMessage, so the local player's rows get this color. Red stays
		// at 1 while green and blue are random.
		colorNick.Add(ShareNetWork.player.name == string.Empty ? "Player" + ShareNetWork.player.userid : ShareNetWork.player.name, new Color(1, UnityEngine.Random.Range(0f, 1f), UnityEngine.Random.Range(0f, 1f)));
		socketplugin.ShareNetWork.session.itsMessenger.setChatListener(this);
		// Set on the template so every clone made in AddMessage carries the same layer.
		tempItem.layer = 14;
    }
    private void OnEnable() {
        sortListChat.GetComponent<UITable>().Reposition();
    }
    void InitSuggetText()
    {
        var obj = Instantiate(Resources.Load("Prefabs/NetworkAPI", typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;
        var apiLoad = obj.GetComponent<NetworkAPI>();
        // The listener is attached right after the request starts; OnDoneLoadSugget receives the
        // JSON result.
        apiLoad.StartInitAPI(GameConfig.pathAPI + "apibidabai" + "/GetGoiYChat", new string[] { "id-1" });
        apiLoad.onDoneLoadDataJSON +=OnDoneLoadSugget;
    }

    private void OnDoneLoadSugget(ArrayList result,Action<ArrayList> callBack = null)
    {
        // Expects result[0] to be a JSON array whose items each carry a "content" string. Each
        // item becomes a button under the scroll view's first child, with its UIButtonMessage
        // aimed at this object.
        SimpleJSON.JSONNode nodes = result[0] as SimpleJSON.JSONNode;
        for (int i = 0; i < nodes.Count; i++)
        {
            var temp = Instantiate(tempItemSugget, Vector3.one, Quaternion.identity);
            temp.transform.GetChild(0).GetComponent<UILabel>().text = nodes[i]["content"].Value;
            temp.GetComponent<UIButtonMessage>().target = this.gameObject;
            temp.transform.parent = scrollViewSugget.transform.GetChild(0);
            temp.transform.localScale = Vector3.one;
        }
        // Enabling the UIGrid lets it lay out the buttons that were just added.
        scrollViewSugget.transform.GetChild(0).GetComponent<UIGrid>().enabled = true;
    }

    public void SuggetText(GameObject obj)
    {
        inputtextchat.value += " "  + obj.transform.GetChild(0).GetComponent<UILabel>().text + " ";
    }
    /// <summary>
    /// Returns true only when the text equals the previous accepted text. Example: sending "hi",
    /// then "ok", then "hi" is accepted all three times, because by the third call only "ok" is
    /// remembered.
    /// </summary>
    private bool CheckSameContent(string contentChat)
    {
        if (cacheCurrUserChat.Contains(contentChat))
        {
            return true;
        }
        else
        {
            cacheCurrUserChat.Add(contentChat);
            if (cacheCurrUserChat.Count > 1)
            {
                cacheCurrUserChat.RemoveAt(0);
            }
        }
        return false;
    }

    void AddMessage(string name, string datetime, string message)
    {
        // The sound is requested only when music is on and the main volume is above zero. It goes
        // through the controller of the game picked by gameid.
        if (ShareNetWork.isMusic && MainListAudio.volume > 0f)
        {
            if (gameid == 0)
            {
                TienLenMienNamController.instant.PlaySound(8);
            }
            else if (gameid == 1)
            {
                LiengController.instant.PlaySound(8);
            }
        }

		// The size check runs before the new row is added, so the list can reach 51 rows. The
		// oldest row's GameObject is destroyed together with its entry.
		if (listMessageObj.Count > 50)
		{
			Destroy(listMessageObj[0]);
			listMessageObj.RemoveAt(0);
		}
		if (!colorNick.ContainsKey(name))
		{
			colorNick.Add(name, new Color(1, UnityEngine.Random.Range(0f, 1f), UnityEngine.Random.Range(0f, 1f)));
		}
		GameObject temp = Instantiate(tempItem);
		temp.transform.parent = sortListChat.transform;
		temp.transform.localScale = Vector3.one;
		temp.transform.position = Vector3.zero;

		temp.transform.GetChild(0).GetComponent<UILabel>().text = name;
		temp.transform.GetChild(0).GetComponent<UILabel>().color = colorNick[name];
		temp.transform.GetChild(1).GetComponent<UILabel>().text = datetime;
		temp.transform.GetChild(2).GetComponent<UILabel>().text = message;

		listMessageObj.Add(temp);
		// Repositioning the table places the new row among the others.
		sortListChat.GetComponent<UITable>().Reposition();
    }

    public void callsend()
    {
        Debug.Log("Gui Chat");
        
        TableCard table = null;

        if(gameid == 0){
            table = ShareNetWork.player.tablecard;
        }else if(gameid == 1){
            table = ShareNetWork.player.tablecardlieng;
        }
        int numpos = 0;


        if (table != null)
        {
            if (inputtextchat.value == string.Empty)
            {
                messagenoti = DefineLanguage.NotifyEmptyChat[GlobalVariable.Instance.indexLanguage];
                isNotiData = true;
            }
            else
            {
				// A message is accepted when nothing has been sent yet or when more than three
				// seconds have passed since the last accepted one. Rejected attempts do not move
				// the timer.
				if (timeNextChat == -1 || Time.time - timeNextChat > 3)//Max 3s per action
				{
                    // Runs only after the rate check passes, so a rate-limited attempt does not
                    // replace the remembered text.
                    if (!CheckSameContent(inputtextchat.value))
                    {
                        timeNextChat = Time.time;
                        if(gameid == 0){
                            ShareNetWork.centersenddata.callchat(inputtextchat.value);
                        }else if(gameid == 1){
                            ShareNetWork.centersenddata.callchatlieng(inputtextchat.value);
                        }
                        // The local player's own frame is always slot 0, and it hides again after
                        // four seconds.
                        sframeshowchatplayer[numpos].SetActive(true);
                        lbmessagechatplayer[numpos].text = inputtextchat.value;
                        StartCoroutine(callhidechatingame(sframeshowchatplayer[numpos]));
                        // The message is added to the local list right away, stamped with the
                        // device clock.
                        AddMessage(ShareNetWork.player.name == string.Empty ? "Player" + ShareNetWork.player.userid : ShareNetWork.player.name, System.DateTime.Now.ToString("d. M. yyyy hh:mm tt"), inputtextchat.value);
						inputtextchat.value = string.Empty;
                        countClientChat++;
                    }
                    else
                    {
                        messagenoti = DefineLanguage.NotifySameContentChat[GlobalVariable.Instance.indexLanguage];
                        isNotiData = true;
                    }
				}
				else
				{
					messagenoti = DefineLanguage.NotifySpamChat[GlobalVariable.Instance.indexLanguage];
					isNotiData = true;
				}
            }
        }
    }
    public void callclosedialogchat()
    {
        panelchat.SetActive(false);
    }
    public void EmoIcon(GameObject obg)
    {
        inputtextchat.value += obg.name;
    }
    IEnumerator callhidechatingame(GameObject framechat)
    {
        yield return new WaitForSeconds(4);
        framechat.SetActive(false);
    }
    private void Update()
    {
		// One queued message is handled per frame. If the player has no table for this game, the
		// message stays queued until one exists.
		if (messchattoserver.Count > 0)
		{

			TableCard table = null;
			if (gameid == 0)
			{
				table = ShareNetWork.player.tablecard;
			}
			else if (gameid == 1)
			{
				table = ShareNetWork.player.tablecardlieng;
			}
			int realpos = -1;

			if (table != null)
			{
				gameplaysources.objectmessagechat tempchat = messchattoserver[0];
				AddMessage(tempchat.name, System.DateTime.Now.ToString("d. M. yyyy hh:mm tt"), tempchat.message);
				// Finds the sender's seat by user id, and convpos turns the table index into a
				// frame index. A negative result shows no frame, and the search moves on to later
				// seats.
				for (int i = 0; i < table.playerontable.Length; i++)
				{
					if (table.playerontable[i].player != null && table.playerontable[i].player.userid == tempchat.userid)
					{
						realpos = table.convpos(i);
						if (realpos >= 0)
						{
							sframeshowchatplayer[realpos].SetActive(true);
							lbmessagechatplayer[realpos].text = tempchat.message;
							StartCoroutine(callhidechatingame(sframeshowchatplayer[realpos]));
							break;
						}
					}
				}
				// The message is removed after display whether or not a seat frame was found.
				messchattoserver.RemoveAt(0);
			}
		}

		// Notices set in callsend are shown here, one per frame; a second notice set before this
		// runs replaces the first.
		if (isNotiData)
		{
			isNotiData = false;
			noti.ShowNotification(messagenoti);
		}
    }
	/// <summary>
	/// The chat listener callback only queues the message; showing it waits for Update.
	/// </summary>
	public void getmessagechat(int userid, string name, string messge)
	{
		messchattoserver.Add(new gameplaysources.objectmessagechat(userid, name, messge));
		Debug.Log("NHan duoc chat:");
	}
}
