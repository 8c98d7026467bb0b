/*
 * Runs the table chat. It loads suggested phrases from a web API into buttons, sends typed
 * messages, and shows each message in a scrolling log and in a bubble over the sender's seat for
 * four seconds. Sending is allowed at most once every three seconds and rejects a repeat of the
 * last sent text. Incoming messages reach getmessagechat, which only queues them, and Update takes
 * one per frame to build their UI. Each nickname gets a random color that it keeps for the life of
 * the component.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Facebook.Unity;
using socketplugin;
using gameplaysources;

public class ChatGameplayControl : MonoBehaviour,chatListener {

	public GameObject stutorialhelpchat;
	public GameObject panelchat;

	public GameObject tempItemSugget;
	public GameObject scrollViewSugget;


	public GameObject[] sframeshowchatplayer;
	public UILabel[] lbmessagechatplayer;

	public UILabel labelButtonChat;
	public UILabel labelPHChat;
	public UIInput inputtextchat;

	public GameObject sortListChat;
	public GameObject tempItem;

	/// <summary>
	/// Time.time of the last successful send, or -1 before any send.
	/// </summary>
	private float timeNextChat;
	private int countClientChat;
	/// <summary>
	/// Holds only the last sent text, used to reject an exact repeat.
	/// </summary>
	private List<string> cacheCurrUserChat = new List<string>();
	/// <summary>
	/// Log rows in order, oldest first, trimmed by AddMessage.
	/// </summary>
	private List<GameObject> listMessageObj = new List<GameObject>();
	/// <summary>
	/// Color per nickname, with red fixed at 1 and random green and blue, assigned once on first
	/// use.
	/// </summary>
	private Dictionary<string, Color> colorNick = new Dictionary<string, Color>();

	/// <summary>
	/// Received messages waiting for Update, oldest first.
	/// </summary>
	private List<objectmessagechat> messchattoserver = new List<objectmessagechat>();

	// Use this for initialization
	void Start () {
       
        timeNextChat = -1;
		// Button and placeholder text come from DefineLanguage arrays indexed by the selected
		// language.
		labelButtonChat.text = DefineLanguage.FriendButtonTransfer[GlobalVariable.Instance.indexLanguage];
		labelPHChat.text = DefineLanguage.ChatInputChat[GlobalVariable.Instance.indexLanguage];

		InitSuggetText ();

		// A player with an empty name is shown as Player plus the user id, for example Player42;
		// callsend uses the same rule, so own messages get this color.
		string tmp = ShareNetWork.player.name == string.Empty ? "Player" + ShareNetWork.player.userid : ShareNetWork.player.name;

		if (!colorNick.ContainsKey (tmp)) {
			Color cl;
			colorNick.Add(tmp, cl = new Color(1, Random.Range(0.0f, 1.0f), Random.Range(0.0f, 1.0f)));
		}

		ShareNetWork.session.itsMessenger.setChatListener(this);

        tempItem.layer = 14;
	}
	private void InitSuggetText()
	{
		// A NetworkAPI instance created from the prefab fetches the suggestions, and
		// OnDoneLoadSugget receives the JSON.
		GameObject originAPI = Instantiate (Resources.Load ("Prefabs/NetworkAPI", typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;
		NetworkAPI api = originAPI.GetComponent<NetworkAPI> ();
		api.StartInitAPI (GameConfig.pathAPI + "apibidabai/GetGoiYChat", new string[] {
			"id-1"
		});
		api.onDoneLoadDataJSON += OnDoneLoadSugget;
	}
	private void OnDoneLoadSugget(System.Collections.ArrayList result, System.Action<System.Collections.ArrayList> callBack = null)
	{
		// The first result is a JSON array; each element's content becomes a button that sends its
		// message to this object.
		SimpleJSON.JSONNode lstSugget = result [0] as SimpleJSON.JSONNode;

		for (int i = 0; i < lstSugget.Count; i++) {
			GameObject tmpObj = Instantiate (tempItemSugget, Vector3.one, Quaternion.identity) as GameObject;
			tmpObj.transform.GetChild (0).GetComponent<UILabel> ().text = lstSugget [i] ["content"].Value;
			tmpObj.GetComponent<UIButtonMessage> ().target = gameObject;
			tmpObj.transform.parent = scrollViewSugget.transform.GetChild (0);
			tmpObj.transform.localScale = Vector3.one;
		}

		// Enabling the grid after the loop lays out the new buttons.
		scrollViewSugget.transform.GetChild (0).GetComponent<UIGrid> ().enabled = true;
	}
	public void SuggetText(GameObject obj)
	{
		// Pads the phrase with spaces so it does not run into text already typed.
		inputtextchat.value += " " + obj.transform.GetChild (0).GetComponent<UILabel> ().text + " ";
	}
	private bool CheckSameContent(string contentChat)
	{
		// Example: after sending hi the cache holds hi, and a second hi is rejected; sending yo
		// briefly makes the cache hold hi and yo, then hi is dropped. A rejected text is never
		// added.
		if (cacheCurrUserChat.Contains (contentChat)) {
			return true;
		}
		cacheCurrUserChat.Add (contentChat);
		if (cacheCurrUserChat.Count > 1)
			cacheCurrUserChat.RemoveAt (0);
		return false;
	}
	private void AddMessage(string name, string datetime, string message)
	{
        MainListAudio.numsound.Add(13);
        // When more than 50 rows exist the oldest is destroyed first, so the log holds at most 51
        // rows.
        if (listMessageObj.Count > 50)
		{
			Destroy(listMessageObj[0]);
			listMessageObj.RemoveAt(0);
		}

		if (!colorNick.ContainsKey (name)) {
			Color cl;
			colorNick.Add(name, cl = new Color(1, Random.Range(0.0f, 1.0f), Random.Range(0.0f, 1.0f)));
		}
		GameObject obj = Instantiate(tempItem) as GameObject;
		obj.transform.parent = sortListChat.transform;
		obj.transform.localScale = Vector3.one;
		obj.transform.position = Vector3.zero;
		// The row prefab's children are name, time and message, in that order.
		obj.transform.GetChild(0).GetComponent<UILabel>().text = name;
		obj.transform.GetChild(0).GetComponent<UILabel>().color = colorNick[name];
		obj.transform.GetChild(1).GetComponent<UILabel>().text = datetime;
		obj.transform.GetChild(2).GetComponent<UILabel>().text = message;
		listMessageObj.Add(obj);
		// Reposition restacks the table to include the new row.
		sortListChat.GetComponent<UITable>().Reposition();
	}
	public void callsend(){
		if (inputtextchat.value == string.Empty) {
			MessageGameplayControl.messagetext = DefineLanguage.NotifyEmptyChat [GlobalVariable.Instance.indexLanguage];
			MessageGameplayControl.iscallopenmessage = true;
			return;
		}
		// Example: after a send at 10.0, a send at 12.5 gets the spam notice and one at 13.1
		// passes; only successful sends move timeNextChat.
		if (timeNextChat == -1 || Time.time - timeNextChat > 3) {
			if (!CheckSameContent (inputtextchat.value)) {
				timeNextChat = Time.time;
				ShareNetWork.centersenddata.callsendchatgameplay (inputtextchat.value);
				// Shows a bubble over the seat holding the player's own user id without waiting
				// for the server.
				for (int i = 0; i < ShareNetWork.player.table.playerontable.Length; ++i) {
					if (ShareNetWork.player.table.playerontable [i].player.userid == ShareNetWork.player.userid) {
						sframeshowchatplayer [i].SetActive (true);
						lbmessagechatplayer [i].text = inputtextchat.value;
						StartCoroutine (callhidechatingame (sframeshowchatplayer [i]));
						break;
					}
				}
				AddMessage(ShareNetWork.player.name == string.Empty ? "Player" + ShareNetWork.player.userid : ShareNetWork.player.name,
					System.DateTime.Now.ToString ("d. M. yyyy hh:mm tt"),
					inputtextchat.value);
				inputtextchat.value = string.Empty;
				countClientChat ++;
			} else {
				MessageGameplayControl.messagetext = DefineLanguage.NotifySameContentChat [GlobalVariable.Instance.indexLanguage];
				MessageGameplayControl.iscallopenmessage = true;
			}
		} else {
			MessageGameplayControl.messagetext = DefineLanguage.NotifySpamChat [GlobalVariable.Instance.indexLanguage];
			MessageGameplayControl.iscallopenmessage = true;
		}
	}

	public void callclosedialogchat()
	{
		panelchat.gameObject.SetActive (false);
	}

	public void EmoIcon(GameObject obg)
	{
		inputtextchat.value += obg.name;
	}


	IEnumerator callhidechatingame(GameObject framechat)
	{
		// Each bubble gets its own four-second timer.
		yield return new WaitForSeconds(4f);

		framechat.SetActive (false);
	}

	IEnumerator callshowtutorial()
	{
		yield return new WaitForSeconds(4.5f);
		// The chat tutorial hint shows once ever, recorded under tutorialhelpchat, and never while
		// ShareNetWork.isshowtutorialhelp is set.
		if(PlayerPrefs.GetInt("tutorialhelpchat", 0) == 0 && !ShareNetWork.isshowtutorialhelp)
		{
			PlayerPrefs.SetInt("tutorialhelpchat", 1);
			stutorialhelpchat.SetActive(true);
		}
	}

	void Update () {
		// Handles one queued message per frame: it is logged with the local receive time and shown
		// over the sender's seat, and for other users it also schedules the tutorial hint.
		if (messchattoserver.Count > 0)
        {
			objectmessagechat msg = messchattoserver [0];
			AddMessage (msg.name,
				System.DateTime.Now.ToString ("d. M. yyyy hh:mm tt"),
				msg.message);
			for (int i = 0; i < ShareNetWork.player.table.playerontable.Length; ++i) {
				if (ShareNetWork.player.table.playerontable [i].player.userid == msg.userid) {
					if (msg.userid != ShareNetWork.player.userid) {
						StartCoroutine (callshowtutorial ());
					}
					sframeshowchatplayer [i].SetActive (true);
					lbmessagechatplayer [i].text = msg.message;
					StartCoroutine (callhidechatingame (sframeshowchatplayer [i]));
					break;
				}
			}
			messchattoserver.RemoveAt (0);
		}
	}

	#region chatListener implementation

	public void getmessagechat (int userid, string name, string messge)
	{
		// Only queues the message; Update builds its UI later.
		messchattoserver.Add (new objectmessagechat(userid, name, messge));
	}

	#endregion
}
