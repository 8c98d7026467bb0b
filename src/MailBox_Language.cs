/*
 * Fills the mailbox tab buttons and column headers with text for one language, taking each string
 * from its DefineLanguage array at the given index; it runs once, in Start.
 */
using UnityEngine;

public class MailBox_Language : MonoBehaviour {

	public UILabel ButtonNotiMail;
	public UILabel ButtonNoti;
	public UILabel ButtonReward;
	public UILabel TitleCreateTime;
	public UILabel TitleContent;
	public UILabel TitleOpen;
	public UILabel TitleDelete;
	public UILabel TitleContentReward;
	public UILabel TitleClaimReward;
	public UILabel TitleStatus;

	void Start(){
		InitTextPanelMailbox(Language.indexLanguage);
	}

	/// <summary>
	/// index must be valid for every DefineLanguage array read here; an out-of-range index throws
	/// before the later labels are set.
	/// </summary>
	void InitTextPanelMailbox(int index){
		ButtonNotiMail.text = DefineLanguage.MailBoxMailNotification [index];
		ButtonNoti.text = DefineLanguage.MailBoxNotification [index];
		ButtonReward.text = DefineLanguage.MailBoxMission [index];
		TitleCreateTime.text = DefineLanguage.MailBoxCreateTime [index];
		TitleContent.text = DefineLanguage.MailBoxContent[index];
		TitleContentReward.text = DefineLanguage.MailBoxContentReward [index];
		TitleClaimReward.text = DefineLanguage.MailBoxReward [index];
		TitleStatus.text = DefineLanguage.MailBoxStatus[index];
	}
}
