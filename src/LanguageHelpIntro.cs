/*
 * Fills the help, intro and hotline screens' labels with text in the current language, once, when
 * the component starts. Start reads the language index from GlobalVariable and passes it to three
 * init methods. Each method uses that index to look up entries in the DefineLanguage string
 * arrays. The index must be valid for every array used, or the lookup throws.
 */
using UnityEngine;

public class LanguageHelpIntro : MonoBehaviour
{
	//Help
	public UILabel labelButtonComment;
	public UILabel labelButtonIntro;
	public UILabel labelButtonHotlineHelp;
	public UILabel labelTitleHelp;

	//Intro
	public UILabel labelButtonCommentIntro;
	public UILabel labelButtonIntroIntro;
	public UILabel labelButtonHotlineIntro;
	public UILabel labelTitleIntro;

	//Hotline
	public UILabel labelButtonCommentHotline;
	public UILabel labelButtonIntroHotline;
	public UILabel labelButtonHotline;
	public UILabel labelTitleHotline;
	public UILabel labelVersion; //phien ban:
	public UILabel labelDateUpdate; //Ngay Cap Nhat:
	public UILabel labelCodeVersion; //Ma Phien Ban:
	public UILabel labelFileSize; //Kich Thuoc:
	public UILabel labelLanguage;//Ngon Ngu:
	public UILabel labelDevBy; //Phat Trien Boi:
	public UILabel labelCopyRight; //Ban Quyen:

	public UILabel labelButtonSend;//Chuyển
	public UILabel labelPHChat;
	public UILabel labelButtonCallMobile;
	public UILabel labelButtonCallViber;
	public UILabel labelButtonCallMail;
	public UILabel labelButtonCallWebsite;

	// Use this for initialization
	void Start ()
	{
		// The three groups run in sequence, so an exception here (bad index or an unassigned label
		// reference) stops the intro and hotline labels from being set at all.
		InitLabelHelp(GlobalVariable.Instance.indexLanguage);
		InitLabelIntro(GlobalVariable.Instance.indexLanguage);
		InitLabelHotline(GlobalVariable.Instance.indexLanguage);
	}

	/// <summary>
	/// Khởi tạo tiêu đề cho Hotline
	/// </summary>
	/// <param name="indexLanguage"></param>
	private void InitLabelHotline(int indexLanguage)
	{
		// The comment, intro and hotline tab buttons read the same three entries in every group,
		// so the tab captions match on all three screens.
		labelButtonCommentHotline.text = DefineLanguage.HelpButtonComment[indexLanguage];
		labelButtonIntroHotline.text = DefineLanguage.HelpButtonIntro[indexLanguage];
		labelButtonHotline.text = DefineLanguage.HelpButtonHotline[indexLanguage];
		labelTitleHotline.text = DefineLanguage.HelpTitleHotline[indexLanguage];
		labelButtonCallMobile.text = DefineLanguage.HelpTitleCallMobile[indexLanguage];
		labelButtonCallViber.text = DefineLanguage.HelpTitleCallMobile[indexLanguage];
		labelButtonCallMail.text = DefineLanguage.HelpTitleSendMail[indexLanguage];
		labelButtonCallWebsite.text = DefineLanguage.HelpTitleOpenWeb[indexLanguage];
	}

	/// <summary>
	/// Khởi tạo tiêu đề cho help
	/// </summary>
	/// <param name="indexLanguage"></param>
	private void InitLabelHelp(int indexLanguage)
	{
		labelButtonComment.text = DefineLanguage.HelpButtonComment[indexLanguage];
		labelButtonIntro.text = DefineLanguage.HelpButtonIntro[indexLanguage];
		labelButtonHotlineHelp.text = DefineLanguage.HelpButtonHotline[indexLanguage];
		labelTitleHelp.text = DefineLanguage.HelpTitle[indexLanguage];


		// The send button and chat placeholder are not help-screen captions, but they are set here
		// from the friend and chat tables. They use the same language index.
		labelButtonSend.text = DefineLanguage.FriendButtonTransfer[indexLanguage];
		labelPHChat.text = DefineLanguage.ChatInputChat[indexLanguage];
	}

	/// <summary>
	/// Khởi tạo tiêu đề cho intro
	/// </summary>
	/// <param name="indexLanguage"></param>
	private void InitLabelIntro(int indexLanguage)
	{
		labelButtonCommentIntro.text = DefineLanguage.HelpButtonComment[indexLanguage];
		labelButtonIntroIntro.text = DefineLanguage.HelpButtonIntro[indexLanguage];
		labelButtonHotlineIntro.text = DefineLanguage.HelpButtonHotline[indexLanguage];
		labelTitleIntro.text = DefineLanguage.IntroTitle[indexLanguage];
		labelVersion.text = DefineLanguage.IntroVersion[indexLanguage];
		labelDateUpdate.text = DefineLanguage.IntroDateUpdate[indexLanguage];
		labelCodeVersion.text = DefineLanguage.IntroCodeVersion[indexLanguage];
		labelFileSize.text = DefineLanguage.IntroFileSize[indexLanguage];
		labelLanguage.text = DefineLanguage.IntroLanguage[indexLanguage];
		labelDevBy.text = DefineLanguage.IntroDevBy[indexLanguage];
		labelCopyRight.text = DefineLanguage.IntroCopyRight[indexLanguage];
	}

}
