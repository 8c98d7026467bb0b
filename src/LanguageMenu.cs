/*
 * Fills the menu's labels with text in the current language once, when the component starts. Start
 * reads GlobalVariable.Instance.indexLanguage a single time and passes it to each InitText method,
 * which copies entries from DefineLanguage's per-language arrays into the UILabel fields. A later
 * change of the language index shows only when Start runs on a new instance. Every field must be
 * assigned and every array used must have an entry at that index; otherwise the exception stops
 * Start and the later groups keep their prefab text.
 */
using UnityEngine;

public class LanguageMenu : MonoBehaviour {
    #region Inspector Variables
    public UILabel labelButtonAccept;
    public UILabel labelButtonCancel;
    public UILabel labelMenu11;
    public UILabel labelMenu12;
    public UILabel labelMenu13;
    public UILabel labelMenu14;
    public UILabel labelMenu15;
    public UILabel labelMenu01;
    public UILabel labelMenu02;
    public UILabel labelMenu21;
    public UILabel labelMenu22;
    public UILabel labelMenu23;
    public UILabel labelFriend;
    public UILabel labelDTBottom;
    public UILabel labelAchiment;
    public UILabel labelRank;
    public UILabel labelShop;
    public UILabel labelChat;
    public UILabel labelSettingTitle;
    public UILabel labelGroup1Shared;
    public UILabel labelGroup1FB;
    public UILabel labelGroup1GStudio;
    public UILabel labelGroup1Guest;
    public UILabel labelGroup1Password;
    public UILabel labelGroup1Email;
    public UILabel labelGroup2Tutorial;
    public UILabel labelGroup2Sound;
    public UILabel labelGroup2MessageInvi;
    public UILabel labelGroup1Title;
    public UILabel labelGroup2Title;
    public UILabel labelButtonShare;
    public UILabel labelButtonPw;
    public UILabel labelButtonEmail;
    public UILabel labelButtonTutorial;
    public UILabel labelButtonPhone;
    public UILabel labelChangePwTitle;
    public UILabel labelChangePwOldPw;
    public UILabel labelChangePwNewPw;
    public UILabel labelChangePwReNewPw;
    public UILabel labelChangePwButtonChangePw;
    public UILabel labelChangePwButtonCancel;
    public UILabel labelChangePwPHOldPw;
    public UILabel labelChangePwPHNewPw;
    public UILabel labelChangePwPHReNewPw;
    
    public UILabel labelChangeEmailTitle;
    public UILabel labelChangeEmailCurrEmail;
    public UILabel labelChangeEmailEmail;
    public UILabel labelChangeEmailPHEmail;
    public UILabel labelChangeEmailPassword;
    public UILabel labelChangeEmailPHPassword;
    public UILabel labelChangeEmailButtonChange;
    public UILabel labelChangeEmailButtonCancel;
    
    public UILabel labelChangePhoneTitle;
    public UILabel labelChangePhoneCurrPhone;
    public UILabel labelChangePhonePHPhone;
    public UILabel labelChangePhoneButtonChange;
    public UILabel labelChangePhoneButtonCancel;
    public UILabel labelButtonSend;
    public UILabel labelInputChat;

    public UILabel btnGetDeals;

    public UILabel btnTut;
    public UILabel btnRule;

    public UILabel labelWarningLogout;
    public UILabel labelButtonLogout;
    public UILabel labelButtonCancelLogout;

    public UILabel LabelDialogTut;
    public UILabel LabelAcceptDialogTut;
    public UILabel LabelCancelDialogTut;
    #endregion
    
    
    #region Method Unity

    // Use this for initialization
    void Start () {
        // All groups use this one index. Call order matters only because a call that throws
        // prevents every call after it.
        int tempIndexLanguage = GlobalVariable.Instance.indexLanguage;
        InitTextTopLabel(tempIndexLanguage);
        InitTextMenu1(tempIndexLanguage);
        InitTextMenu2(tempIndexLanguage);
        InitTextMenuBot(tempIndexLanguage);
        InitTextSetting(tempIndexLanguage);
        InitTextResetPassword(tempIndexLanguage);
        InitTextChangeEmail(tempIndexLanguage);
        InitTextChangePhoneNumber(tempIndexLanguage);
        InitTextChat(tempIndexLanguage);
        InitTextDeals(tempIndexLanguage);
        InitTextTutorial(tempIndexLanguage);
        InitTextLogOutLabel(tempIndexLanguage);
        InitTextDialogTut(tempIndexLanguage);
    }
    #endregion
    
    
    #region Method Custom
    /// <summary>
    /// Logout confirmation; its accept and cancel buttons use the shared captions MenuDialogAccept
    /// and MenuDialogCancel.
    /// </summary>
    void InitTextLogOutLabel(int indexLanguage)
    {
        labelWarningLogout.text = DefineLanguage.MenuDialogLogout[indexLanguage];
        labelButtonLogout.text = DefineLanguage.MenuDialogAccept[indexLanguage];
        labelButtonCancelLogout.text = DefineLanguage.MenuDialogCancel[indexLanguage];
    }
    
    /// <summary>
    /// Accept and cancel captions for the top dialog, the same strings the logout and tutorial
    /// dialogs use.
    /// </summary>
    void InitTextTopLabel(int indexLanguage)
    {
        labelButtonAccept.text = DefineLanguage.MenuDialogAccept[indexLanguage];
        labelButtonCancel.text = DefineLanguage.MenuDialogCancel[indexLanguage];
    }
    
    /// <summary>
    /// First menu group: five numbered items plus MenuMenu01 and MenuMenu02, each label taking the
    /// DefineLanguage array with the matching name.
    /// </summary>
    void InitTextMenu1(int indexLanguage)
    {
        labelMenu11.text = DefineLanguage.MenuMenu11[indexLanguage];
        labelMenu12.text = DefineLanguage.MenuMenu12[indexLanguage];
        labelMenu13.text = DefineLanguage.MenuMenu13[indexLanguage];
        labelMenu14.text = DefineLanguage.MenuMenu14[indexLanguage];
        labelMenu15.text = DefineLanguage.MenuMenu15[indexLanguage];
        labelMenu01.text = DefineLanguage.MenuMenu01[indexLanguage];
        labelMenu02.text = DefineLanguage.MenuMenu02[indexLanguage];
    }
    
    /// <summary>
    /// Second menu group, items 21 to 23.
    /// </summary>
    void InitTextMenu2(int indexLanguage)
    {
        labelMenu21.text = DefineLanguage.MenuMenu21[indexLanguage];
        labelMenu22.text = DefineLanguage.MenuMenu22[indexLanguage];
        labelMenu23.text = DefineLanguage.MenuMenu23[indexLanguage];
    }

    /// <summary>
    /// Bottom bar: friend, achievement, rank, shop, chat and DT labels, with the DT label set last.
    /// </summary>
    void InitTextMenuBot(int indexLanguage)
    {
        labelFriend.text = DefineLanguage.MenuFriend[indexLanguage];
        labelAchiment.text = DefineLanguage.MenuAchiment[indexLanguage];
        labelRank.text = DefineLanguage.MenuRank[indexLanguage];
        labelShop.text = DefineLanguage.MenuShop[indexLanguage];
        labelChat.text = DefineLanguage.MenuChat[indexLanguage];
        labelDTBottom.text = DefineLanguage.MenuDT[indexLanguage];
    }

    /// <summary>
    /// Settings panel. The password, email and phone action buttons all take SettingLabelEmail and
    /// the tutorial button takes SettingLabelWatch, so editing SettingLabelEmail changes three
    /// captions at once.
    /// </summary>
    void InitTextSetting(int indexLanguage)
    {
        labelSettingTitle.text = DefineLanguage.SettingTitle[indexLanguage];
        labelGroup1Shared.text = DefineLanguage.SettingShareFriend[indexLanguage];
        labelGroup1FB.text = DefineLanguage.SettingAccFB[indexLanguage];
        labelGroup1GStudio.text = DefineLanguage.SettingAccZalraVan[indexLanguage];
        labelGroup1Guest.text = DefineLanguage.SettingAccGuest[indexLanguage];
        labelGroup1Password.text = DefineLanguage.SettingPW[indexLanguage];
        labelGroup1Email.text = DefineLanguage.SettingEmail[indexLanguage];
        labelGroup2Tutorial.text = DefineLanguage.SettingTutorial[indexLanguage];
        labelGroup2Sound.text = DefineLanguage.SettingSound[indexLanguage];
        labelGroup2MessageInvi.text = DefineLanguage.SettingShowInviDialog[indexLanguage];
        labelGroup1Title.text = DefineLanguage.SettingTitleGroup1[indexLanguage];
        labelGroup2Title.text = DefineLanguage.SettingTitleGroup2[indexLanguage];
        labelButtonShare.text = DefineLanguage.SettingLabelShare[indexLanguage];
        labelButtonPw.text = DefineLanguage.SettingLabelEmail[indexLanguage];
        labelButtonEmail.text = DefineLanguage.SettingLabelEmail[indexLanguage];
        labelButtonTutorial.text = DefineLanguage.SettingLabelWatch[indexLanguage];
        labelButtonPhone.text = DefineLanguage.SettingLabelEmail[indexLanguage];
    }

    /// <summary>
    /// Change-password dialog. The new and repeated password labels take the same registration
    /// strings as their placeholders, and the confirm button uses the title string ChangePwTitle.
    /// </summary>
    void InitTextResetPassword(int indexLanguage)
    {
        labelChangePwTitle.text = DefineLanguage.ChangePwTitle[indexLanguage];
        labelChangePwOldPw.text = DefineLanguage.ChangePwOldPw[indexLanguage];
        labelChangePwNewPw.text = DefineLanguage.RegisterPHPassword[indexLanguage];
        labelChangePwReNewPw.text = DefineLanguage.RegisterPHRePassword[indexLanguage];
        labelChangePwButtonChangePw.text = DefineLanguage.ChangePwTitle[indexLanguage];
        labelChangePwButtonCancel.text = DefineLanguage.DialogButtonCancel[indexLanguage];
        labelChangePwPHOldPw.text = DefineLanguage.ChangePwPHOldPw[indexLanguage];
        labelChangePwPHNewPw.text = DefineLanguage.RegisterPHPassword[indexLanguage];
        labelChangePwPHReNewPw.text = DefineLanguage.RegisterPHRePassword[indexLanguage];
    }

    /// <summary>
    /// Change-email dialog; it mixes its own strings with RegisterEmail, RegisterPassword and
    /// RegisterPHPassword, and cancel uses DialogButtonCancel rather than MenuDialogCancel.
    /// </summary>
    void InitTextChangeEmail(int indexLanguage)
    {
        labelChangeEmailTitle.text = DefineLanguage.ChangeEmailTitle[indexLanguage];
        labelChangeEmailCurrEmail.text = DefineLanguage.ChangeEmailCurrEmail[indexLanguage];
        labelChangeEmailEmail.text = DefineLanguage.RegisterEmail[indexLanguage];
        labelChangeEmailPHEmail.text = DefineLanguage.ChangeEmailPH[indexLanguage];
        labelChangeEmailPassword.text = DefineLanguage.RegisterPassword[indexLanguage];
        labelChangeEmailPHPassword.text = DefineLanguage.RegisterPHPassword[indexLanguage];
        labelChangeEmailButtonChange.text = DefineLanguage.ChangeEmailButtonChange[indexLanguage];
        labelChangeEmailButtonCancel.text = DefineLanguage.DialogButtonCancel[indexLanguage];
    }

    /// <summary>
    /// Change-phone dialog; its cancel caption is the same DialogButtonCancel string the password
    /// and email dialogs use.
    /// </summary>
    void InitTextChangePhoneNumber(int indexLanguage)
    {
        labelChangePhoneTitle.text = DefineLanguage.ChangePhoneTitle[indexLanguage];
        labelChangePhoneCurrPhone.text = DefineLanguage.ChangePhoneCurr[indexLanguage];
        labelChangePhonePHPhone.text = DefineLanguage.ChangePhonePH[indexLanguage];
        labelChangePhoneButtonChange.text = DefineLanguage.ChangePhoneButtonChange[indexLanguage];
        labelChangePhoneButtonCancel.text = DefineLanguage.DialogButtonCancel[indexLanguage];
    }

    /// <summary>
    /// Chat panel: the send button shows FriendButtonTransfer, and labelInputChat gets the
    /// ChatInputChat text.
    /// </summary>
    void InitTextChat(int indexLanguage)
    {
        labelButtonSend.text = DefineLanguage.FriendButtonTransfer[indexLanguage];
        labelInputChat.text = DefineLanguage.ChatInputChat[indexLanguage];
    }

    /// <summary>
    /// Caption for the deals button.
    /// </summary>
    void InitTextDeals(int indexLanguage)
    {
        btnGetDeals.text = DefineLanguage.GetDeals[indexLanguage];
    }

    /// <summary>
    /// Captions for the tutorial and rule buttons.
    /// </summary>
    void InitTextTutorial(int indexLanguage)
    {
        btnTut.text = DefineLanguage.ButtonTut[indexLanguage];
        btnRule.text = DefineLanguage.ButtonRule[indexLanguage];
    }

    /// <summary>
    /// Tutorial prompt dialog, using the shared accept and cancel captions.
    /// </summary>
    void InitTextDialogTut(int indexLanguage)
    {
        LabelDialogTut.text = DefineLanguage.TitleDialogTutorial[indexLanguage];
        LabelAcceptDialogTut.text = DefineLanguage.MenuDialogAccept[indexLanguage];
        LabelCancelDialogTut.text = DefineLanguage.MenuDialogCancel[indexLanguage];
    }
    #endregion
}
