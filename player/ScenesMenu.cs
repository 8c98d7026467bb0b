// The scene table, the screens reached from the menu: profile, friends, mailbox, ranking, help.
using System.Collections.Generic;
using UnityEngine;

static partial class Scenes
{
    static void RegisterMenu()
    {
        EngineHost.RegisterScene("InfoAcc",
            new SceneRoot("InfoAcc", typeof(InfoAcc), typeof(LanguageInfoAcc)),
            new SceneRoot("TutorialBida", typeof(TutorialBida)));

        EngineHost.RegisterScene("Friend",
            new SceneRoot("Friend", typeof(FriendGame), typeof(LanguageFriend), typeof(FriendLayout)));

        EngineHost.RegisterScene("MailBox",
            new SceneRoot("MailBox", typeof(PanelPublic_MailBox), typeof(MailBox_Language), typeof(MailBoxLayout)));

        EngineHost.RegisterScene("Ranking",
            new SceneRoot("Ranking", typeof(Ranking_PanelPublic), typeof(PanelLanguage_Ranking), typeof(RankingLayout))
            {
                arrays = new Dictionary<string, int> { { "Ranking_PanelPublic.buttonTop", 3 } }
            });

        EngineHost.RegisterScene("Help",
            new SceneRoot("Help", typeof(HelpIntro), typeof(LanguageHelpIntro), typeof(HelpLayout)));
    }

    /// <summary>Puts the parts inside the panel they belong to, as the scene file places them.</summary>
    public static void PlaceInto(GameObject panel, params Component[] parts)
    {
        foreach (Component part in parts) part.transform.parent = panel.transform;
    }
}

/// <summary>Friend as its scene file would lay it out: the profile is the dialog kind, the detail panel and the invite and transfer dialogs (with their labels) hidden, each list in its panel with its kind set.</summary>
public class FriendLayout : MonoBehaviour
{
    void Awake()
    {
        FriendGame friend = GetComponent<FriendGame>();
        friend.infoAcc.infoType = InfoAcc.PanelInfoType.Dialog;
        friend.panelFriendDetail.SetActive(false);
        LanguageFriend lang = GetComponent<LanguageFriend>();
        Scenes.PlaceInto(friend.panelDialogInvite, lang.labelPhong, lang.labelCBDuongDan, lang.labelCBCuocLo10, lang.labelCuocLa, lang.labelCuocLo10,
            lang.labelSoLaBai, lang.labelSoSeo);
        friend.panelDialogInvite.SetActive(false);
        Scenes.PlaceInto(friend.panelTransferGold, lang.labelTransferGoldTitle, lang.labelTransferGold, lang.labelButtonTransferGold,
            lang.labelButtonCancelTransferGold);
        friend.panelTransferGold.SetActive(false);
        friend.scrollViewListFriend.GetComponent<InfiniteListPopulator>().scrollViewType = InfiniteListPopulator.ScrollViewType.Friend;
        friend.scrollViewFindFriend.GetComponent<InfiniteListPopulator>().scrollViewType = InfiniteListPopulator.ScrollViewType.FindFriend;
        Scenes.PlaceInto(friend.panelFriend, friend.scrollViewListFriend.transform);
        Scenes.PlaceInto(friend.panelFindFriend, friend.scrollViewFindFriend.transform, friend.inputFindFriend);
    }
}

/// <summary>
/// MailBox as its scene file would lay it out: each tab's list sits on its own hidden panel, the
/// second list shows notices, and each list's table is its scroll view's table.
/// </summary>
public class MailBoxLayout : MonoBehaviour
{
    void Awake()
    {
        PanelPublic_MailBox box = GetComponent<PanelPublic_MailBox>();
        box.noti.isMail = false;
        box.panelNotiMail = box.notiMail.gameObject;
        box.panelNoti = box.noti.gameObject;
        box.panelReward = box.reward.gameObject;
        box.notiMail.table = box.notiMail.scrview.GetComponent<InfiniteListPopulator>().table;
        box.noti.table = box.noti.scrview.GetComponent<InfiniteListPopulator>().table;
        box.panelNotiMail.SetActive(false);
        box.panelNoti.SetActive(false);
        box.panelReward.SetActive(false);
    }
}

/// <summary>Ranking as its scene file would lay it out: the profile is the dialog kind, the detail panel hidden.</summary>
public class RankingLayout : MonoBehaviour
{
    void Awake()
    {
        Ranking_PanelPublic rank = GetComponent<Ranking_PanelPublic>();
        rank.infoAcc.infoType = InfoAcc.PanelInfoType.Dialog;
        rank.panelFriendDetail.SetActive(false);
    }
}

/// <summary>
/// Help as its scene file would lay it out: the chat is the admin (feedback) chat inside the help
/// panel, and each panel holds its labels, so only the open panel shows.
/// </summary>
public class HelpLayout : MonoBehaviour
{
    void Awake()
    {
        HelpIntro help = GetComponent<HelpIntro>();
        LanguageHelpIntro lang = GetComponent<LanguageHelpIntro>();
        help.chat.chatType = Chat.ChatType.Admin;
        Scenes.PlaceInto(help.panelHelp, help.chat, lang.labelButtonComment, lang.labelButtonIntro, lang.labelButtonHotlineHelp,
            lang.labelTitleHelp, lang.labelButtonSend, lang.labelPHChat);
        Scenes.PlaceInto(help.panelIntro, lang.labelButtonCommentIntro, lang.labelButtonIntroIntro, lang.labelButtonHotlineIntro,
            lang.labelTitleIntro, lang.labelVersion, lang.labelDateUpdate, lang.labelCodeVersion, lang.labelFileSize,
            lang.labelLanguage, lang.labelDevBy, lang.labelCopyRight);
        Scenes.PlaceInto(help.panelHotline, lang.labelButtonCommentHotline, lang.labelButtonIntroHotline, lang.labelButtonHotline,
            lang.labelTitleHotline, lang.labelButtonCallMobile, lang.labelButtonCallViber, lang.labelButtonCallMail,
            lang.labelButtonCallWebsite, help.labelMobile, help.labelEmail, help.labelWebsite);
        help.panelIntro.SetActive(false);
        help.panelHotline.SetActive(false);
    }
}

/// <summary>
/// MenuGame as its scene file would lay it out: each menu, panel and dialog holds its own labels; the
/// global chat sits in its hidden chat panel, the second menu, the settings and their dialogs start
/// hidden, the guide pages (PanelTutorial) sit on the hidden guide panel, with their table as the
/// scroll view's first child.
/// </summary>
public class MenuLayout : MonoBehaviour
{
    void Awake()
    {
        MenuGame menu = FindObjectOfType<MenuGame>();
        LanguageMenu lang = menu.GetComponent<LanguageMenu>();
        Scenes.PlaceInto(menu.menu1, menu.giaidau, lang.labelMenu11, lang.labelMenu12, lang.labelMenu13, lang.labelMenu14, lang.labelMenu15,
            lang.labelMenu01, lang.labelMenu02);
        Scenes.PlaceInto(menu.menu2, lang.labelMenu21, lang.labelMenu22, lang.labelMenu23);
        Scenes.PlaceInto(menu.menu2, menu.labelOnline);
        Scenes.PlaceInto(menu.panelSetting, lang.labelSettingTitle, lang.labelGroup1Title, lang.labelGroup1Shared, lang.labelGroup1FB,
            lang.labelGroup1GStudio, lang.labelGroup1Guest, lang.labelGroup1Password, lang.labelGroup1Email, lang.labelGroup2Title,
            lang.labelGroup2Tutorial, lang.labelGroup2Sound, lang.labelGroup2MessageInvi, lang.labelButtonShare, lang.labelButtonPw,
            lang.labelButtonEmail, lang.labelButtonTutorial, lang.labelButtonPhone, menu.phoneNumber, menu.buttonSound.transform,
            menu.buttonAccFB.transform, menu.buttonAccZalraVan.transform, menu.buttonAccGuest.transform);
        Scenes.PlaceInto(menu.panelResetPw, lang.labelChangePwTitle, lang.labelChangePwOldPw, lang.labelChangePwNewPw, lang.labelChangePwReNewPw,
            lang.labelChangePwButtonChangePw, lang.labelChangePwButtonCancel, lang.labelChangePwPHOldPw, lang.labelChangePwPHNewPw,
            lang.labelChangePwPHReNewPw);
        Scenes.PlaceInto(menu.panelChangeEmail, lang.labelChangeEmailTitle, lang.labelChangeEmailCurrEmail, lang.labelChangeEmailEmail,
            lang.labelChangeEmailPHEmail, lang.labelChangeEmailPassword, lang.labelChangeEmailPHPassword, lang.labelChangeEmailButtonChange,
            lang.labelChangeEmailButtonCancel, menu.currEmail);
        Scenes.PlaceInto(menu.panelChangePhone, lang.labelChangePhoneTitle, lang.labelChangePhoneCurrPhone, lang.labelChangePhonePHPhone,
            lang.labelChangePhoneButtonChange, lang.labelChangePhoneButtonCancel, menu.currPhone);
        Scenes.PlaceInto(menu.panelChat, menu.chat, lang.labelButtonSend, lang.labelInputChat);
        Scenes.PlaceInto(menu.panelTutorial, lang.btnTut, lang.btnRule);
        Scenes.PlaceInto(menu.panelFacebook, menu.titleFacebookTutorial);
        Scenes.PlaceInto(menu.panelLogout, lang.labelWarningLogout, lang.labelButtonLogout, lang.labelButtonCancelLogout);
        Scenes.PlaceInto(menu.dialogConfirmTutorial, lang.LabelDialogTut, lang.LabelAcceptDialogTut, lang.LabelCancelDialogTut);
        Scenes.PlaceInto(menu.dialogInvite.gameObject, menu.messageInvite, lang.labelButtonAccept, lang.labelButtonCancel);
        Scenes.PlaceInto(menu.panelDealsInfo, menu.titleDeals, menu.imgDeals, lang.btnGetDeals);
        Scenes.PlaceInto(menu.dailyRewardBox, menu.Title, menu.Button, menu.RewardButton);
        menu.menu2.SetActive(false);
        menu.panelSetting.SetActive(false);
        menu.panelLogout.SetActive(false);
        menu.dialogConfirmTutorial.SetActive(false);
        menu.panelDealsInfo.SetActive(false);
        menu.dailyRewardBox.SetActive(false);
        menu.panelChat.SetActive(false);
        menu.panelFacebook.SetActive(false);
        menu.panelResetPw.SetActive(false);
        menu.panelChangeEmail.SetActive(false);
        menu.panelChangePhone.SetActive(false);
        PanelTutorial guide = Scenes.PlaceHidden<PanelTutorial>(menu.panelTutorial);
        guide.tableTut.transform.parent = guide.scrollViewTut.transform;
    }
}
