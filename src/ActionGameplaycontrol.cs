/*
 * Drives the in-game menu of a table scene. Its buttons open and close the slide-out menu, open
 * the chat, top-up, stick and invite panels, toggle the sound and tutorial settings, load player
 * profiles, and start or leave a game. Leave and start requests go out through
 * ShareNetWork.centersenddata. A wait flag blocks repeats until a reply reaches the listener
 * callbacks or, for leaving, one second passes. Those callbacks and the Messenger.lstroiban queue
 * only change table state and set isroiban or isback2mainmenu; Update then runs the seat handling,
 * sound and scene change.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Facebook.Unity;
using socketplugin;
using gameplaysources;

public class ActionGameplaycontrol : MonoBehaviour,xinroibanListener,startgamenowListener{

	public GameObject framemenu;
	public GameObject sboxclosemenu;
	public GameObject panelchat;
	public GameObject pannelgold;
	public GameObject panelstick;
	public GameObject framemoichoi;
	public GameObject framedialogroiban;
	public GameObject dialogthieutienchoi;
	public InfoAcc infoacc;

    public UILabel lbsetting;
    public UILabel lbhuongdan;

	/// <summary>
	/// True while the slide-out menu is open; callmenu flips it, callclosemenu clears it, and the
	/// sboxclosemenu collider is enabled exactly while it is true.
	/// </summary>
	private  bool isshowmenu;
	/// <summary>
	/// Set when a leave request is sent and blocks further requests until a reply handler clears it
	/// or Update sees more than one second since timeoutwaitroiban.
	/// </summary>
	public bool iswaitreplyroiban;
	/// <summary>
	/// Set when a start request is sent; only donestartgamenow clears it, and there is no timeout.
	/// </summary>
	public bool iswaitreplystartgamenow;
	/// <summary>
	/// Set by the leave callbacks so the next Update processes every seat flagged as leaving.
	/// </summary>
	public bool isroiban;
	/// <summary>
	/// Set once the local player has left; the next Update calls callback2mainmenu.
	/// </summary>
	public bool isback2mainmenu;
	/// <summary>
	/// Time.time at which the last leave request was sent.
	/// </summary>
	public float timeoutwaitroiban;




	// Use this for initialization
	void Start () 
	{
		// Resets all flags, then shows the label text that matches the current sound and tutorial
		// settings.
		isback2mainmenu=false;
		isshowmenu=false;
		iswaitreplyroiban=false;
		iswaitreplystartgamenow=false;
		isroiban=false;
		if(ShareNetWork.isMusic==true)
			lbsetting.text="Tắt âm thanh";
		else
			lbsetting.text="Bật âm thanh";

        if (ShareNetWork.isHuongdangameplay == true)
            lbhuongdan.text = "Tắt hướng dẫn";
        else
            lbhuongdan.text = "Bật hướng dẫn";

        ((BoxCollider)sboxclosemenu.GetComponent<BoxCollider>()).enabled = false;
        // Registers this object so that leave and start-game replies from the messenger reach the
        // done methods below.
        ShareNetWork.session.itsMessenger.setXinRoiBanListener(this);
		ShareNetWork.session.itsMessenger.setstartgamenowListener(this);

        // ScreenshotSaved shows the success message once ScreenshotManager reports that the file
        // is written.
        ScreenshotManager.ScreenshotFinishedSaving += ScreenshotSaved;
    }
    private void ScreenshotSaved()
    {
        Debug.Log("screenshot finished saving");
        MessageGameplayControl.messagetext = "Chụp màn hình thành công, ảnh đã được lưu !";
        MessageGameplayControl.iscallopenmessage = true;
    }
	public void calladdmoremoney()
	{
		MainListAudio.numsound.Add(10);
		dialogthieutienchoi.SetActive (false);
		pannelgold.SetActive (true);
	}

	public void callnomoremoney()
	{
		MainListAudio.numsound.Add(10);
		dialogthieutienchoi.SetActive (false);
	}

	public void callmenu()
	{
		MainListAudio.numsound.Add (10);
		// When open, plays the close animation and disables the backdrop collider; when closed,
		// hides the menu tutorial hint, enables the collider and plays the open animation.
		if (isshowmenu) {
			
			isshowmenu=false;
			((BoxCollider)sboxclosemenu.GetComponent<BoxCollider>()).enabled=false;
			((Animator)framemenu.transform.Find ("sframmenu").GetComponent<Animator>()).Play("aniclosemenu");
		} else {
			
			isshowmenu=true;
			((BoxCollider)sboxclosemenu.GetComponent<BoxCollider>()).enabled=true;
			FindObjectOfType<playcontrol>().stutorialhelpmenu.SetActive(false);
			((Animator)framemenu.transform.Find ("sframmenu").GetComponent<Animator>()).Play("aniopenmenu");
		}
	}

	public void callmoichoi()
	{
		MainListAudio.numsound.Add(10);
		// callclosemenu closes without checking state, so the menu ends up closed even if it
		// already was.
		callclosemenu ();
		framemoichoi.gameObject.SetActive (true);
	}

	public void callclosemenu()
	{
		MainListAudio.numsound.Add(10);
		isshowmenu=false;
		((BoxCollider)sboxclosemenu.GetComponent<BoxCollider>()).enabled=false;	
		((Animator)framemenu.transform.Find ("sframmenu").GetComponent<Animator>()).Play("aniclosemenu");
	}

	public void callchat()
	{
		MainListAudio.numsound.Add(10);
		// Closes the menu first only if it is open, because callmenu toggles.
		if (isshowmenu)
				callmenu ();
		FindObjectOfType<ChatGameplayControl>().stutorialhelpchat.SetActive(false);
		panelchat.gameObject.SetActive (true);
	}

    public void calltakescreenshoot()
    {
        MainListAudio.numsound.Add(10);
        StartCoroutine(ScreenshotManager.Save("MyScreenshot", "bida doi thuong",true));
    }


    protected void resultloginafftersharefacebook(IResult result)
    {
        // Only a non-null result with no error, not cancelled and with a non-empty RawResult
        // starts the capture; every other case shows the same failure message.
        if (result == null)
        {
            MessageGameplayControl.messagetext = "Login facebook failed !";
            MessageGameplayControl.iscallopenmessage = true;
            return;
        }

        if (!string.IsNullOrEmpty(result.Error))
        {
            MessageGameplayControl.messagetext = "Login facebook failed !";
            MessageGameplayControl.iscallopenmessage = true;
        }
        else if (result.Cancelled)
        {
            MessageGameplayControl.messagetext = "Login facebook failed !";
            MessageGameplayControl.iscallopenmessage = true;
        }
        else if (!string.IsNullOrEmpty(result.RawResult))
        {
            StartCoroutine(TakeScreenshot());
        }
        else
        {
            MessageGameplayControl.messagetext = "Login facebook failed !";
            MessageGameplayControl.iscallopenmessage = true;
        }
    }

    IEnumerator TakeScreenshot()
    {
        // Waiting for the end of the frame lets rendering finish, so ReadPixels copies the
        // complete screen.
        yield return new WaitForEndOfFrame();

        var width = Screen.width;
        var height = Screen.height;
        // Full-screen size in pixels, RGB24, with no mipmaps.
        var tex = new Texture2D(width, height, TextureFormat.RGB24, false);
        // Read screen contents into the texture
        tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
        tex.Apply();

        byte[] screenshot = tex.EncodeToPNG();

        Save(screenshot);
    }

    public void Save(byte[] bytes)
    {
        // The persistent-data path is only checked for an older file to move.
        var origin_path = Path.Combine(Application.persistentDataPath, "bidadoithuong-Screenshot.png");
        Debug.Log("Origin_Path save is " + origin_path);

        var path = "/mnt/sdcard/DCIM/Inde/bidadoithuong-Screenshot.png";
        Debug.Log("Path save is " + path);

        // A file already at the origin path is moved out first; the bytes are written either way.
        if (File.Exists(origin_path))
        {
            File.Move(origin_path, path);
            Debug.Log("Path_move save is " + path);
        }
        File.WriteAllBytes(path, bytes);
        MessageGameplayControl.messagetext = "Chụp màn hình thành công, ảnh đã được lưu !";
        MessageGameplayControl.iscallopenmessage = true;
    }
    

	protected void resultsharefacebook(IResult result)
	{
		// Null, an error or an empty RawResult gives the failure message, Cancelled gives the
		// cancel message, and a non-empty RawResult gives the success message.
		if (result == null)
		{
			Debug.Log("result = null");
			MessageGameplayControl.messagetext = "Share failed !";
			MessageGameplayControl.iscallopenmessage = true;
			return;
		}

		if (!string.IsNullOrEmpty (result.Error)) 
		{
			MessageGameplayControl.messagetext = "Share failed !";
			MessageGameplayControl.iscallopenmessage = true;
		}
		else if (result.Cancelled) 
		{
			MessageGameplayControl.messagetext = "Share cancelled !";
			MessageGameplayControl.iscallopenmessage = true;
		}
        else if (!string.IsNullOrEmpty (result.RawResult))
		{
			MessageGameplayControl.messagetext = "Sharing the success !";
			MessageGameplayControl.iscallopenmessage = true;
		}
		else 
		{
			MessageGameplayControl.messagetext = "Share failed !";
			MessageGameplayControl.iscallopenmessage = true;
		}
	}

	public void calldialogroiban()
	{
		// callmenu toggles, so this closes the menu when it is open.
		callmenu ();
		// The confirmation dialog appears only while a game is running and the local seat is
		// playing; otherwise the leave request is sent at once.
		if (ShareNetWork.player.table.tablestatus == Table.CLOSE_IN_GAME && ShareNetWork.player.table.playerontable [ShareNetWork.player.table.getindexplayerme ()].status == PosonTableInfo.HAS_USER_PLAYING) {
			framedialogroiban.SetActive (true);
		} else {
			callleave ();
		}
	}
	public void callleave()
	{
		MainListAudio.numsound.Add(10);
		// Ignored while an earlier request awaits a reply, so a double tap sends only one request.
		if (!iswaitreplyroiban) {
			framedialogroiban.SetActive (false);

			ShareNetWork.centersenddata.callxulyxinroiban ();

			iswaitreplyroiban = true;
			// Update clears the wait flag one second after this time, so a request that gets no
			// reply can be retried.
			timeoutwaitroiban = Time.time;
		}
	}

	public void callnoleave()
	{
		MainListAudio.numsound.Add(10);
		framedialogroiban.SetActive (false);

	}

	public void callstick()
	{
		callmenu ();
		panelstick.gameObject.SetActive (true);
	}

	public void callclosestick()
	{
		MainListAudio.numsound.Add(10);
		panelstick.gameObject.SetActive (false);
	}

	public void callsetting()
	{
		MainListAudio.numsound.Add(10);
		// Only the in-memory setting changes here; unlike callhuongdan, nothing is written to
		// PlayerPrefs.
		if (ShareNetWork.isMusic == true) {
			ShareNetWork.isMusic = false;
			lbsetting.text = "Bật âm thanh";
		} else {
			ShareNetWork.isMusic = true;
			lbsetting.text = "Tắt âm thanh";
		}
	}

    public void callhuongdan()
    {
        MainListAudio.numsound.Add(10);
        if (ShareNetWork.isHuongdangameplay == true)
        {
            ShareNetWork.isHuongdangameplay = false;
            // Stored as 0 or 1 so the choice survives a restart.
            PlayerPrefs.SetInt("huongdangameplay", 0);
            lbhuongdan.text = "Bật hướng dẫn";
        }
        else
        {
            ShareNetWork.isHuongdangameplay = true;
            PlayerPrefs.SetInt("huongdangameplay", 1);
            lbhuongdan.text = "Tắt hướng dẫn";
        }
    }

	public void callnapxu()
	{
		callmenu ();
		pannelgold.gameObject.SetActive (true);
	}

	public void callclosenapxu()
	{
		MainListAudio.numsound.Add(10);
		pannelgold.gameObject.SetActive (false);
	}
		
	public void callbatdauvandau()
	{
		MainListAudio.numsound.Add(10);
		// Repeats are blocked until donestartgamenow clears the flag.
		if (!iswaitreplystartgamenow) {
			
			ShareNetWork.centersenddata.callstartgamenow ();
			iswaitreplystartgamenow = true;
		}

	}

	public void callprofileplayer1()
	{
        MainListAudio.numsound.Add(10);
        // Profile data loads only for a seat whose user id is above zero.
        if (ShareNetWork.player.table.playerontable [0].player.userid>0)
        {
			infoacc.LoadingDataInfo(ShareNetWork.player.table.playerontable [0].player.userid);
			// Each seat hooks the loaded callback that opens the detail panel.
			infoacc.doneLoadData=DoneLoadDataInfo;
		}
	}

	private void DoneLoadDataInfo()
	{
		// Shown only after InfoAcc reports that loading has finished.
		infoacc.transform.Find ("PanelFriendDetail").gameObject.SetActive (true);
	}

	public void callcloseinfoacc()
	{
		infoacc.transform.Find ("PanelFriendDetail").gameObject.SetActive (false);
	}

	public void callprofileplayer2()
	{
        MainListAudio.numsound.Add(10);
        if (ShareNetWork.player.table.playerontable [1].player.userid>0)
        {
			infoacc.LoadingDataInfo(ShareNetWork.player.table.playerontable [1].player.userid);
			infoacc.doneLoadData=DoneLoadDataInfo;
		}
	}

	public void callprofileplayer3()
	{
        MainListAudio.numsound.Add(10);
        if (ShareNetWork.player.table.playerontable [2].player.userid>0)
        {
			infoacc.LoadingDataInfo(ShareNetWork.player.table.playerontable [2].player.userid);
			infoacc.doneLoadData=DoneLoadDataInfo;
		}
	}

	public void callprofileplayer4()
	{
        MainListAudio.numsound.Add(10);
        if (ShareNetWork.player.table.playerontable [3].player.userid>0)
        {
			infoacc.LoadingDataInfo(ShareNetWork.player.table.playerontable [3].player.userid);
			infoacc.doneLoadData=DoneLoadDataInfo;
		}
	}

	void Update () 
	{				
		
		if (iswaitreplyroiban) {
			// Example: a request sent at time 5.0 keeps blocking until the first frame after 6.0.
			if (Time.time - timeoutwaitroiban > 1.0f) {

				iswaitreplyroiban = false;
			}
		}

		if (isroiban) {
			isroiban = false;

			// For each of the four seats flagged as leaving, runs the GUI leave handling and sound
			// 21, then clears the flag so that seat is not handled twice.
			for (int i = 0; i < 4; i++) {
				if (ShareNetWork.player.table.isuserroiban [i]) {
					xulyroiban (i);
					MainListAudio.numsound.Add(21);
					ShareNetWork.player.table.SetXinRoiBan (i, false);
				}
			}
		}
		// Checked after the seat handling, so in a frame where both flags are set the seat is
		// processed before the scene change starts.
		if (isback2mainmenu) {
			isback2mainmenu = false;
			callback2mainmenu ();
		}

		// Takes at most one queued leave notice per frame, oldest first; null entries are dropped.
		if (Messenger.lstroiban.Count > 0) {
			Roiban objroiban = Messenger.lstroiban [0];
			Messenger.lstroiban.RemoveAt (0);
			if (objroiban!=null) {
				donexinroibannotify (objroiban.pos, objroiban.status, objroiban.uid);
			}
		}
	}

	private void xulyroiban(int upos)
	{
		ShareGamesources.callgui.callxulyroiban (upos);
	}


	public void donexinroibanME(int upos, int status, int uid)
	{
		// Handles the local player's own leave: updates the table, lets Update run the seat
		// handling, unblocks leave requests and queues the return to the menu scene.
		ShareNetWork.player.table.SetXinRoiBan(upos,true);	
		ShareNetWork.player.table.RemovePlayerOnTable(upos,status,uid);

		isroiban=true;
		iswaitreplyroiban=false;
		isback2mainmenu=true;

	}

	public void donexinroibannotify(int upos, int status, int uid)
	{
		ShareNetWork.player.table.SetXinRoiBan(upos,true);	
		ShareNetWork.player.table.RemovePlayerOnTable(upos,status,uid);

		// Also marks the seat for refresh, on top of the leave flag that Update acts on.
		ShareNetWork.player.table.isupdateveplayer[upos]=true;
		isroiban = true;   
	    
	}
	public void callback2mainmenu()
	{
		AutoFade.LoadLevel ("ChonPhong", .5f, .2f, Color.clear);
	}

	public void donexinroibanClose (int upos, int status, int uid)
	{
		iswaitreplyroiban = false;
		// When the closing user is the local player, the table is left unchanged and only the
		// return to the menu is queued; any other user is removed as in donexinroibannotify.
		if(ShareNetWork.player.userid==uid)
			isback2mainmenu=true;
		else
		{
			ShareNetWork.player.table.SetXinRoiBan(upos,true);	      
			ShareNetWork.player.table.RemovePlayerOnTable(upos,status,uid);

			ShareNetWork.player.table.isupdateveplayer[upos] = true; 
			isroiban = true;   
		}
	}

	public void donestartgamenow(bool statusstartgame)
	{
		// Clears the wait whatever statusstartgame is, so a refused start can be requested again.
		iswaitreplystartgamenow = false;
	}
}
