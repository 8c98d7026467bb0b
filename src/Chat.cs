/*
 * Runs a chat panel in one of three modes: while enabled it polls a web API for new messages on a
 * timer, draws each one as a row under a UITable, and posts the player's own lines back through
 * the same API. Each request spawns a NetworkAPI prefab and gets JSON back through its callback.
 * LoadChat and OnDoneLoadMessage share lastIndexMessage as the id cursor for the next poll.
 * ResetTable checks, rate-limits and echoes a sent line locally through AddMessage, and
 * countClientChat counts how many such echoes the next poll result removes. Name colours live in
 * colorNick, and a name must have a key there before any row with it is drawn.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using SimpleJSON;

using UnityEngine;
using socketplugin;


public class Chat : MonoBehaviour
{

    /// <summary>
    /// Receives the newest message of each poll result as nick, local time text, message and nick
    /// colour; it is invoked only when a subscriber is set.
    /// </summary>
    public delegate void LastChat(string name, string time, string content, Color color);
    public LastChat lastChat;
    
    /// <summary>
    /// Picks endpoints and polling rate: GlobalChat uses LoadChat and SendChat every 2 seconds, and
    /// the other two values use LoadGopy and SendGopy every 30 seconds; Admin also skips loading
    /// suggestions in Start.
    /// </summary>
    public enum ChatType
    {
        GlobalChat = 0,
        Admin = 1,
        InGame = 2,
    }

    public ChatType chatType;

    /// <summary>
    /// Holds at most the one most recent accepted outgoing text, which CheckSameContent compares
    /// against to block an exact repeat.
    /// </summary>
    List<string> cacheCurrUserChat = new List<string>();
    /// <summary>
    /// Seconds left before another send is allowed; it is set to 3 after a send and counted down in
    /// FixedUpdate, so any value at or below zero means sending is open.
    /// </summary>
    private float timeNextChat = 0;
    public UIInput inputChatBox;
    public GameObject sortListChat;
    public GameObject scrollViewChat;
    public GameObject scrollViewSugget;
    public GameObject tempItem;
    public GameObject tempItemSugget;
    public NotiMessage notiMessage;
    /// <summary>
    /// Rows echoed locally by ResetTable since the last poll result; OnDoneLoadMessage destroys
    /// that many trailing rows before drawing the server's rows.
    /// </summary>
    private int countClientChat = 0;

    /// <summary>
    /// Drawn rows, oldest first, trimmed from the front so the list never holds more than 51
    /// entries.
    /// </summary>
    private List<GameObject> listMessageObj = new List<GameObject>();
    /// <summary>
    /// Maps a display key to a colour with red fixed at 1 and random green and blue, so a key keeps
    /// the same colour for this component's life.
    /// </summary>
    private Dictionary<string, Color> colorNick = new Dictionary<string, Color>();
    /// <summary>
    /// Id of the newest message drawn so far, sent as mesid on each poll; it starts at 0.
    /// </summary>
    private int lastIndexMessage = 0;

    // Use this for initialization
	void Start () {
        // Admin mode loads no suggestions and only registers the "Tôi" colour key that ResetTable
        // sends under in that mode.
        if (chatType != ChatType.Admin)
        {
            // Suggestion set 0 serves global chat and set 1 serves in-game chat.
            InitSuggetText(chatType == ChatType.GlobalChat ? 0 : 1);
            // Registers a colour for the exact nick ResetTable sends under in global mode: the
            // player's name, or "Player" plus the userid when the name is empty, so userid 42 with
            // no name gives "Player42".
            colorNick.Add(ShareNetWork.player.name == string.Empty ? ("Player" + ShareNetWork.player.userid) : ShareNetWork.player.name, new Color(1, UnityEngine.Random.Range(0f, 1f), UnityEngine.Random.Range(0f, 1f)));
            // In-game chat rows sent locally are labelled "Tôi", so that key needs a colour too.
            if (chatType == ChatType.InGame && !colorNick.ContainsKey("Tôi")) colorNick.Add("Tôi", new Color(1, UnityEngine.Random.Range(0f, 1f), UnityEngine.Random.Range(0f, 1f)));
        }
        else
        {
            colorNick.Add("Tôi", new Color(1, UnityEngine.Random.Range(0f, 1f), UnityEngine.Random.Range(0f, 1f)));
        }
	}

    /// <summary>
    /// Polling follows the component's enabled state, so the timer runs only while the panel is
    /// active.
    /// </summary>
    void OnEnable()
    {
        print("Start Chat");
        ShowChat();
    }

    void OnDisable()
    {
        print("Stop Chat");
        HideChat();
    }
    
    /// <summary>
    /// Requests the suggestion list with the parameter "id-&lt;type&gt;" and routes the JSON to
    /// OnDoneLoadSugget; every request in this class passes its parameters as "key-value" strings.
    /// </summary>
    private void InitSuggetText(int type)
    {
        NetworkAPI networkAPI = (Instantiate(Resources.Load("Prefabs/NetworkAPI", typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject).GetComponent<NetworkAPI>();
        networkAPI.StartInitAPI(GameConfig.pathAPI + "apibidabai/GetGoiYChat", new string[] {"id-" + type});
        networkAPI.onDoneLoadDataJSON += new NetworkAPI.OnDoneLoadDataJSON(OnDoneLoadSugget);
    }

    /// <summary>
    /// Expects result[0] to be a JSON array whose items carry "content". Each item becomes a button
    /// under the suggestion scroll view's first child, and its UIButtonMessage target is this
    /// object so clicks reach this component. Enabling the UIGrid afterwards lays the new items
    /// out.
    /// </summary>
    private void OnDoneLoadSugget(ArrayList result, System.Action<ArrayList> callBack = null)
    {
        JSONNode suggetList = result[0] as JSONNode;
        for (int i = 0; i < suggetList.Count; i++)
        {
            GameObject item = GameObject.Instantiate(tempItemSugget, Vector3.one, Quaternion.identity);
            item.transform.GetChild(0).GetComponent<UILabel>().text = suggetList[i]["content"].Value;
            item.GetComponent<UIButtonMessage>().target = gameObject;
            item.transform.parent = scrollViewSugget.transform.GetChild(0);
            item.transform.localScale = Vector3.one;
        }
        scrollViewSugget.transform.GetChild(0).GetComponent<UIGrid>().enabled = true;
    }

    /// <summary>
    /// Counts the send cooldown down in fixed steps and stops once it reaches zero or below; only
    /// ResetTable raises it again.
    /// </summary>
    private void FixedUpdate()
    {
        if (timeNextChat > 0)
        {
            timeNextChat -= Time.fixedDeltaTime;
        }
    }

    /// <summary>
    /// Appends the clicked suggestion's label text with a space on each side; each click appends
    /// again.
    /// </summary>
    public void SuggetText(GameObject obj)
    {
        inputChatBox.value += (" " + obj.transform.GetChild(0).GetComponent<UILabel>().text + " ");
    }

    /// <summary>
    /// Appends the clicked object's name as an emoticon token, with a space on each side.
    /// </summary>
    public void EmoIcon(GameObject obj)
    {
        inputChatBox.value += (" " + obj.name + " ");
    }

    /// <summary>
    /// Sends the current input. Input that is blank after trimming shows a notice and stops, an
    /// active cooldown shows the spam notice, and a text equal to the last accepted one shows the
    /// repeat notice.
    /// </summary>
    public void ResetTable()
    {
        SoundManager.instance.PlayEfxClicked();
        if(inputChatBox.value.Trim() == string.Empty)
        {
            notiMessage.ShowNotification(DefineLanguage.NotifyEmptyChat[GlobalVariable.Instance.indexLanguage]);
            return;
        }

        if (timeNextChat <= 0)
        {
            // When CheckSameContent returns false it has already stored this text as the last
            // accepted one.
            if (!CheckSameContent(inputChatBox.value))
            {
                // Global chat posts under the player's nick and userid; the other modes post as
                // "Tôi" with id "0", and AddMessage picks the endpoint from chatType.
                if (chatType == ChatType.GlobalChat) AddMessage(ShareNetWork.player.name == string.Empty ? ("Player" + ShareNetWork.player.userid) : ShareNetWork.player.name, System.DateTime.Now.ToString("d. M. yyyy hh:mm tt"), inputChatBox.value, ShareNetWork.player.userid.ToString());
                else AddMessage("Tôi", System.DateTime.Now.ToString("d. M. yyyy hh:mm tt"), inputChatBox.value, "0");
                // The input is cleared only after AddMessage returns, because in non-global modes
                // AddMessage reads inputChatBox.value directly.
                inputChatBox.value = string.Empty;
                // Reposition lays out the echoed row right away instead of waiting for the next
                // poll.
                sortListChat.GetComponent<UITable>().Reposition();
                // Starts a three-second cooldown and counts the echo so the next poll result
                // replaces it.
                timeNextChat = 3;
                countClientChat++;
            }
            else
            {
                notiMessage.ShowNotification(DefineLanguage.NotifySameContentChat[GlobalVariable.Instance.indexLanguage]);
            }
        }
        else
        {
            notiMessage.ShowNotification(DefineLanguage.NotifySpamChat[GlobalVariable.Instance.indexLanguage]);
        }
        
    }

    /// <summary>
    /// The IsInvoking check stops repeated enables from stacking a second repeating poll, and the
    /// first poll runs at once because the delay is 0.
    /// </summary>
    public void ShowChat()
    {
        if (chatType == ChatType.GlobalChat)
        {
            if (!IsInvoking("LoadChat")) InvokeRepeating("LoadChat", 0, 2);
        }
        else
        {
            if (!IsInvoking("LoadChat")) InvokeRepeating("LoadChat", 0, 30);
        }
    }

    public void HideChat()
    {
        CancelInvoke("LoadChat");
    }



    /// <summary>
    /// Draws one row and posts the message; text that trims to empty is dropped with nothing drawn
    /// or sent. The name must already be a key in colorNick, or the colour lookup throws.
    /// </summary>
    private void AddMessage(string name, string datetime, string message, string userId)
    {
        message = message.Trim();
        if (message.Length == 0)
        {
            return;
        }

        // Drops the oldest row once more than 50 are tracked: with 51 rows, one is destroyed
        // before the new one brings the count back to 51.
        if (listMessageObj.Count > 50)
        {
            Destroy(listMessageObj[0]);
            listMessageObj.RemoveAt(0);
        }

        // The row template's children are used in order: 0 for the nick, 1 for the time, 2 for the
        // message.
        GameObject obj = Instantiate(tempItem);
        obj.transform.parent = sortListChat.transform;
        obj.transform.localScale = Vector3.one;
        obj.transform.position = Vector3.zero;
        obj.transform.GetChild(0).GetComponent<UILabel>().text = name;
        obj.transform.GetChild(0).GetComponent<UILabel>().color = colorNick[name];
        obj.transform.GetChild(1).GetComponent<UILabel>().text = datetime;
        obj.transform.GetChild(2).GetComponent<UILabel>().text = message;
        listMessageObj.Add(obj);

        GameObject objAPI = Instantiate(Resources.Load("Prefabs/NetworkAPI", typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;
        NetworkAPI networkAPI = objAPI.GetComponent<NetworkAPI>();
        // Global chat sends the trimmed message with the nick; the other modes send the input box
        // value, the device id and a userid of 0 when no player is set.
        if(chatType == ChatType.GlobalChat) networkAPI.StartInitAPI(GameConfig.pathAPI + "apibidabai/SendChat", new string[] { "userid-" + userId, "nick-" + name, "message-" + message });
        else networkAPI.StartInitAPI(GameConfig.pathAPI + "apibidabai/SendGopy", new string[] { "userid-" + ((ShareNetWork.player != null) ? ShareNetWork.player.userid : 0), "deviceid-" + SystemInfo.deviceUniqueIdentifier, "message-" + inputChatBox.value});
    }

    /// <summary>
    /// Each poll spawns its own NetworkAPI and sends lastIndexMessage as mesid, and both the done
    /// and the error callbacks are attached to that instance.
    /// </summary>
    private void LoadChat()
    {
        GameObject obj = Instantiate(Resources.Load("Prefabs/NetworkAPI", typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;
        NetworkAPI networkAPI = obj.GetComponent<NetworkAPI>();
        
        if (chatType == ChatType.GlobalChat) networkAPI.StartInitAPI(GameConfig.pathAPI + "apibidabai/LoadChat", new string[] { "userid-" + ShareNetWork.player.userid, "mesid-" + lastIndexMessage.ToString() });
        else networkAPI.StartInitAPI(GameConfig.pathAPI + "apibidabai/LoadGopy", new string[] { "userid-" + ((ShareNetWork.player != null) ? ShareNetWork.player.userid : 0), "mesid-" + lastIndexMessage, "deviceid-" + SystemInfo.deviceUniqueIdentifier});
        networkAPI.onDoneLoadDataJSON += new NetworkAPI.OnDoneLoadDataJSON(OnDoneLoadMessage);
        networkAPI.onErrorLoadData += new NetworkAPI.OnErrorLoadData(OnErrorLoadMessage);
    }

    /// <summary>
    /// Removes the locally echoed rows, then draws entries from the result's last element to its
    /// first, so result[0] becomes the bottom row and supplies the next cursor.
    /// </summary>
    private void OnDoneLoadMessage(ArrayList result, System.Action<ArrayList> callBack = null)
    {
        // Walks children from the end and destroys one per counted echo; two local sends since the
        // last poll remove the last two children.
        for (int i = sortListChat.transform.childCount - 1; i >= 0; i--)
        {
            if (countClientChat > 0)
            {
                Destroy(sortListChat.transform.GetChild(i).gameObject);
                countClientChat--;
            }
        }
        // Reset here so rows drawn from this result are never counted as local echoes.
        countClientChat = 0;
        for (int i = result.Count - 1; i >= 0; i--)
        {
            JSONNode messageJSON = result[i] as JSONNode;

            if (listMessageObj.Count > 50)
            {
                Destroy(listMessageObj[0]);
                listMessageObj.RemoveAt(0);
            }
            
            // Global rows key their colour by nick; the other modes key it by the "type" value as
            // a string, not by the label shown.
            if (chatType == ChatType.GlobalChat)
            {
                if (!colorNick.ContainsKey(messageJSON["nick"].Value)) colorNick.Add(messageJSON["nick"].Value, new Color(1, UnityEngine.Random.Range(0f, 1f), UnityEngine.Random.Range(0f, 1f)));
            }
            else
            {
                if (!colorNick.ContainsKey(messageJSON["type"].Value)) colorNick.Add(messageJSON["type"].Value, new Color(1, UnityEngine.Random.Range(0f, 1f), UnityEngine.Random.Range(0f, 1f)));
            }


            GameObject obj = Instantiate(tempItem);
            obj.transform.parent = sortListChat.transform;
            obj.transform.localScale = Vector3.one;
            obj.transform.position = Vector3.zero;

            
            if (chatType == ChatType.GlobalChat)
            {
                obj.transform.GetChild(0).GetComponent<UILabel>().text = messageJSON["nick"].Value;
                obj.transform.GetChild(0).GetComponent<UILabel>().color = colorNick[messageJSON["nick"].Value];
                // timesend is read as a number, truncated to long, converted by
                // CommonFunction.ConvertTimeServer, and shown in local time as day. month. year
                // with a 12-hour clock.
                obj.transform.GetChild(1).GetComponent<UILabel>().text = CommonFunction.ConvertTimeServer((long)messageJSON["timesend"].AsDouble).ToLocalTime().ToString("d. M. yyyy hh:mm tt");
                obj.transform.GetChild(2).GetComponent<UILabel>().text = messageJSON["message"].Value;
            }
            else
            {
                // Type 1 is shown as "Admin" and any other type as "Tôi"; the text comes from
                // "comment" rather than "message".
                obj.transform.GetChild(0).GetComponent<UILabel>().text = messageJSON["type"].AsInt == 1 ? "Admin" : "Tôi";
                obj.transform.GetChild(0).GetComponent<UILabel>().color = colorNick[messageJSON["type"].Value];
                obj.transform.GetChild(1).GetComponent<UILabel>().text = CommonFunction.ConvertTimeServer((long)messageJSON["timesend"].AsDouble).ToLocalTime().ToString("d. M. yyyy hh:mm tt");
                obj.transform.GetChild(2).GetComponent<UILabel>().text = messageJSON["comment"].Value;
            }
            
            listMessageObj.Add(obj);

            // Only the element at index 0, which is drawn last, updates lastChat and the cursor.
            if (i == 0)
            {
                if(lastChat != null) lastChat(messageJSON["nick"].Value, CommonFunction.ConvertTimeServer((long)messageJSON["timesend"].AsDouble).ToLocalTime().ToString("d. M. yyyy hh:mm tt"), messageJSON["message"].Value , colorNick[messageJSON["nick"].Value]);
                
                // The id field depends on the mode: messageid for global, commentid otherwise, and
                // commentid is also saved to PlayerPrefs under "lastidmessageadmin".
                if (chatType == ChatType.GlobalChat) lastIndexMessage = messageJSON["messageid"].AsInt;
                else
                {
                    lastIndexMessage = messageJSON["commentid"].AsInt;
                    PlayerPrefs.SetInt("lastidmessageadmin", lastIndexMessage);
                }
            }

        }
        sortListChat.GetComponent<UITable>().Reposition();
    }

    /// <summary>
    /// Load errors change nothing, so lastIndexMessage keeps its value and the next scheduled poll
    /// asks again from the same id.
    /// </summary>
    private void OnErrorLoadMessage()
    {
    }



    /// <summary>
    /// Returns true when contentChat equals the cached text; otherwise it caches the text and trims
    /// back to one entry. Sending "hi" twice returns false, then true; "hi" then "yo" leaves only
    /// "yo". The check uses the untrimmed input, so a trailing space makes a different text.
    /// </summary>
    private bool CheckSameContent(string contentChat)
    {
        if (cacheCurrUserChat.Contains(contentChat))
        {
            return true;
        }

        cacheCurrUserChat.Add(contentChat);
        if (cacheCurrUserChat.Count > 1)
        {
            cacheCurrUserChat.RemoveAt(0);
        }

        return false;
    }

    private GameObject CreateObjMessage()
    {
        GameObject obj = new GameObject();
        
        return obj;
    }
}
