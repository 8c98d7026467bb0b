using UnityEngine;
using System.Collections;
using SimpleJSON;
using socketplugin;

/// <summary>
/// Controller of the "Help" scene: the help panel (feedback, sent through the admin chat), the
/// intro panel and the hotline panel. The menu pushes 30 (feedback) or 31 (help) before loading
/// the scene; that id picks the first panel and is popped, so back returns to the menu screen
/// below it.
/// </summary>
public class HelpIntro : MonoBehaviour {
	public GameObject panelHelp;
	public GameObject panelIntro;
	public GameObject panelHotline;
	public Chat chat;

	public UILabel labelMobile;
	public UILabel labelEmail;
	public UILabel labelWebsite;

	private string mobile = "";
	private string email = "";
	private string website = "";

	void Start(){
		if (NavgatorScreen.PeekScreen () == 31) {
			SwitchPanel (panelIntro);
		} else {
			SwitchPanel (panelHelp);
		}
		NavgatorScreen.BackScreen ();
	}

	void Update ()
	{
		if (Input.GetKeyDown (KeyCode.Escape)) {
			ButtonBack ();
		}
	}

	void SwitchPanel(GameObject panel){
		panelHelp.SetActive (panel == panelHelp);
		panelIntro.SetActive (panel == panelIntro);
		panelHotline.SetActive (panel == panelHotline);
	}

	public void ButtonComment(){
		SoundManager.instance.PlayEfxClicked();
		SwitchPanel (panelHelp);
	}

	public void ButtonIntro(){
		SoundManager.instance.PlayEfxClicked();
		SwitchPanel (panelIntro);
	}

	/// <summary>
	/// The saved hotline is shown at once, then replaced by the fresh one.
	/// </summary>
	public void ButtonHotline(){
		SoundManager.instance.PlayEfxClicked();
		SwitchPanel (panelHotline);
		FindObjectOfType<PoolAPI> ().ExecuteHotLine (ShareNetWork.channel, OnDoneLoadHotLine, OnDoneLoadHotLine);
	}

	private void OnDoneLoadHotLine(ArrayList result){
		JSONNode node = result [0] as JSONNode;
		mobile = node ["mobile"].Value;
		email = node ["email"].Value;
		website = node ["website"].Value;
		labelMobile.text = mobile;
		labelEmail.text = email;
		labelWebsite.text = website;
	}

	public void CallMobile(){
		Application.OpenURL ("tel:" + mobile);
	}

	public void SendMail(){
		Application.OpenURL ("mailto:" + email);
	}

	public void OpenWebsite(){
		Application.OpenURL (website);
	}

	public void ButtonBack(){
		SoundManager.instance.PlayEfxChangeScene();
		AutoFade.LoadLevel ("MenuGame", 0.5f, 0.2f, Color.clear);
	}
}
