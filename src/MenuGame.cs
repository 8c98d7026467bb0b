/*
 * Runs the main menu scene of the game client. It fills the player's status bar and switches
 * between the game-mode menu, the four table cards, and the settings and tutorial panels. Other
 * features are reached by pushing screen ids onto NavgatorScreen and loading another scene through
 * AutoFade. Socket replies arrive through the listener methods, which only store data and raise
 * flags; Update reads those flags on a later frame and does the UI work. PoolAPI requests are
 * chained through their callbacks: mail count, then rewards, then the daily reward; and server
 * time, then deals, then missions. Chat, deals and daily-reward pop-ups share one queue, and only
 * its front entry is visible at a time.
 */
using UnityEngine;
using System.Collections;
using socketplugin;
using SimpleJSON;
using System.Collections.Generic;
using System;
using Facebook.Unity;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Linq;
using System.Text;

/// <summary>
/// Implements the socket listener interfaces so ShareNetWork can call back into this object. Start
/// registers it for money updates and invitations, and each outgoing request passes this as the
/// listener that receives the reply.
/// </summary>
public class MenuGame : MonoBehaviour, soluongonlineListener, logoutListener,  settingListener, inboxListener, langngheloimoiListener, xinchoiListener, phanhoiloimoiListener, updatemoneyslotmenuListener
{
    public Texture2D defaultAvata;
    public Camera camera2D;
    /// <summary>
    /// Number 1 to 4 of the table card last flipped or unflipped by MenuEffect. isButton1 to
    /// isButton4 record which cards are currently turned to their info side.
    /// </summary>
    private int currIndexMenu2 = 1;
    private bool isButton1 = false;
    private bool isButton2 = false;
    private bool isButton3 = false;
    private bool isButton4 = false;
    /// <summary>
    /// True while a modal panel such as logout, password, email or phone is open. Update ignores
    /// Escape while it is set.
    /// </summary>
    private bool isDialog = false;
    /// <summary>
    /// Screen id of the visible menu state: 1 Menu1, 2 Menu2, 3 Setting, 4 Tutorial, matching the
    /// cases in SwitchScreenById. It is pushed onto NavgatorScreen before leaving the scene.
    /// </summary>
    private int currScreen = 1;
    private bool isCloseMenu = true;
    /// <summary>
    /// Direction MenuEffect uses when the same card is tapped again. It alternates on repeated taps
    /// of one card and is set back to true whenever another card is chosen.
    /// </summary>
    private bool isForward = true;

    public GameObject menu1;
    public UILabel giaidau;
    public GameObject menu2;
    public GameObject[] listButtonMenu2;
    public GameObject panelSetting;
    public GameObject panelStatus;
    public GameObject panelResetPw;
    public GameObject panelChangeEmail;
    public GameObject panelChangePhone;
    public GameObject panelChat;
    public GameObject panelTutorial;
    public GameObject panelFacebook;
    public GameObject panelLogout;
    public Chat chat;
    public GameObject backButton;
    public GameObject logoutButton;
    public GameObject postionYWebView;
    public PanelLoading panelLoading;

    /// <summary>
    /// Count of unread mails plus claimable rewards, summed by OnDoneLoadDataNumMails and then
    /// OnDoneLoadDataReward. It drives the mailbox badge and drops by one each time a reward is
    /// claimed.
    /// </summary>
    private int newMail = 0;

    //daily item
    public GameObject dailyRewardBox;
    public GameObject[] ItemCard;
    public UISprite RewardButton;
    public UILabel Title;
    public UILabel Button;
    bool isDoneNhanthuong;
    bool isErrorNhanthuong;
    bool isFacebookShow = false;
    /// <summary>
    /// Static, so the tutorial prompt in Start is offered at most once per run of the app, even
    /// when this scene is loaded again.
    /// </summary>
    static bool isFirstConfirmTut = true;
    /// <summary>
    /// day and dateid are taken from the login-reward entry in OnDoneLoadDataReward and sent back
    /// by clickReward. day is also compared with each card id in OnDoneLoadDataDailyReward.
    /// </summary>
    string day = "";
    string dateid = "";
    /// <summary>
    /// Static, so fetched deals survive reloads of this scene. The front entry is the deal shown in
    /// the deals dialog, and it is removed when that dialog is answered or closed.
    /// </summary>
    static List<Deals> listDeals = new List<Deals>();
    string message = "";
    /// <summary>
    /// Set in Awake so the first Update also refreshes the gold and diamond labels.
    /// </summary>
    bool iAwakeMenue = false;
    /// <summary>
    /// Static flag read by reloadDialogDeals. It is false once the day's deals have been fetched
    /// and true again once every deal has been shown, so deals are not refetched on each visit.
    /// </summary>
    static bool checkDayShowDeals = true;
    /// <summary>
    /// Milliseconds since the daily reward was last checked for this user. It starts at TIME_DAY,
    /// and being static it keeps the last computed value across scene loads.
    /// </summary>
    static long deltaTime = TIME_DAY;
    public GameObject buttonFriendTop;
    public GameObject buttonMessageTop2;

    public GameObject buttonFriendBot;
    public GameObject buttonDoiQuaBot;
    public GameObject buttonFB;

    public UILabel[] labelOnline;
    public NotiMessage notiMessage;

    /// <summary>
    /// Registers this object with ShareNetWork for money updates and invitations before any request
    /// is sent. It then fills the status bar, starts the mail and server-time request chains,
    /// restores the menu state from the top of NavgatorScreen and asks for online counts. The
    /// tutorial prompt shows only when TutorialStatus is 0, which is also what PlayerPrefs.GetInt
    /// returns for a key that was never written.
    /// </summary>
    void Start()
    {
        ShareNetWork.session.itsMessenger.setUpdateMoneySlotMenu(this);
        ShareNetWork.centersenddata.calllangngheloimoi(this);
        InitButtonAccSetting();
        LoadingBasicUserInfo();
        loadNumMails();
        // The id on top of the navigation stack decides which menu state is restored. For example,
        // the 2 that ButtonMenu22 pushes from the table cards reopens Menu2.
        int curScreen = NavgatorScreen.PeekScreen();
        SwitchScreenById(curScreen);
        ShareNetWork.centersenddata.callsoluongonline(this);
        loadTimeSever();
        giaidau.text = DefineLanguage.MenuMenu23CommingSoon[GlobalVariable.Instance.indexLanguage];

        CheckDoiQuaAndConfig();
        LoadInfoMenu2();
        if (isFirstConfirmTut)
        {
            if (PlayerPrefs.GetInt("TutorialStatus") == 0)
            {
                dialogConfirmTutorial.SetActive(true);
                isFirstConfirmTut = false;
            }
        }
    }

    void Awake()
    {
        // Lets the next Update refresh the money labels from ShareNetWork.player.
        iAwakeMenue = true;
    }

    /// <summary>
    /// Switch screen.
    /// </summary>
    /// <param name="idScreen">Identifier screen.</param>
    private void SwitchScreenById(int idScreen)
    {
        // Ids outside NavgatorScreen.groupScreenMenu are not shown here. Known ids 1 to 4 select a
        // menu state, and other ids in the group change nothing. Both branches end with one
        // NavgatorScreen.BackScreen call after the id is handled.
        panelLoading.StopLoad();
        if (!NavgatorScreen.CheckContain(NavgatorScreen.groupScreenMenu, idScreen))
        {
            NavgatorScreen.BackScreen();
        }
        else
        {
            switch (idScreen)
            {
                case 1:
                    ChangeStateMenuGame(MenuState.Menu1);
                    break;
                case 2:
                    ChangeStateMenuGame(MenuState.Menu2);
                    break;
                case 3:
                    ChangeStateMenuGame(MenuState.Setting);
                    break;
                case 4:
                    ChangeStateMenuGame(MenuState.Tutorial);
                    break;
                default:
                    break;
            }
            NavgatorScreen.BackScreen();
        }

    }

    /// <summary>
    /// Network listeners only set flags and store values. Each block here applies one of those
    /// results and clears its flag, so a result is handled once. Escape is handled first: it is
    /// ignored while a modal is open, closes the Facebook panel if that is shown, and otherwise,
    /// once the tutorial is over, goes back one menu step.
    /// </summary>
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (isDialog)
            {
                return;
            }
            if (isFacebookShow)
            {
                isFacebookShow = false;
                BackToMenu();
                return;
            }

            // While TutorialStatus is 0 the tutorial is running, so Escape does not change screens
            // then. It still stops the loading panel.
            if (PlayerPrefs.GetInt("TutorialStatus") != 0)
            {
                int idScreen = NavgatorScreen.PeekScreen();
                // AcceptLogOut pushes 19 as the base entry before Login, and -1 is treated the
                // same way. For both ids, Escape only clears isCloseMenu and plays a click instead
                // of switching screens.
                if (idScreen == 19 || idScreen == -1)
                {
                    isCloseMenu = false;
                    SoundManager.instance.PlayEfxClicked();
                }
                else
                {
                    SoundManager.instance.PlayEfxChangeScene();
                    SwitchScreenById(idScreen);
                }
            }
            panelLoading.StopLoad();
        }

        if (iSlotMoney)
        {
            ChangeValueGoldAndDiamon(ShareNetWork.player.money, ShareNetWork.player.jewel);
            iSlotMoney = false;
        }

        if (iAwakeMenue)
        {
            ChangeValueGoldAndDiamon(ShareNetWork.player.money, ShareNetWork.player.jewel);
            iAwakeMenue = false;
        }
        // onlineBida must hold at least four counts, one per table label. The listener replaces
        // the whole array, and this block copies the first four values into the labels with the
        // localized prefix.
        if (isReceived)
        {
            isReceived = false;
            labelOnline[0].text = DefineLanguage.MenuOnline[GlobalVariable.Instance.indexLanguage] + ": " + onlineBida[0].ToString();
            labelOnline[1].text = DefineLanguage.MenuOnline[GlobalVariable.Instance.indexLanguage] + ": " + onlineBida[1].ToString();
            labelOnline[2].text = DefineLanguage.MenuOnline[GlobalVariable.Instance.indexLanguage] + ": " + onlineBida[2].ToString();
            labelOnline[3].text = DefineLanguage.MenuOnline[GlobalVariable.Instance.indexLanguage] + ": " + onlineBida[3].ToString();
        }
        // Reached after donexinchoi confirms an accepted invitation. The current screen is pushed
        // before Gameplay loads, so the navigation stack keeps the menu to come back to.
        if(isDoneAcceptInvite)
        {
            isDoneAcceptInvite = false;
            NavgatorScreen.AddScreen(currScreen);
            AutoFade.LoadLevel("Gameplay", 0.5f, 0.2f, Color.clear);
        }
        // Reached when the server confirms the logout sent by AcceptLogOut.
        if (doneLogout)
        {
            doneLogout = false;
            PlayerPrefs.SetString("LoginTypeAuto", string.Empty);
            AutoFade.LoadLevel("Login", 0.5f, 0.5f, Color.clear);
        }
        // This branch is shared by the password and email replies, so both dialogs are cleared and
        // closed. The player's email is taken from the input field only when the email dialog
        // was the one open.
        if (isServerSuccess) {
            if (panelChangeEmail.activeSelf) ShareNetWork.player.email = inputEmail.value;
            isServerSuccess = false;
            ClearChangePasswordDialog();
            ClearEmailDialog();
            panelResetPw.SetActive(false);
            panelChangeEmail.SetActive(false);
            notiMessage.ShowNotification(messageServer);
            isDialog = false;
        }
        // Shared by every exception callback: settings, accept-invite and invite reply. No dialog
        // is closed, so the player can correct the input and try again.
        if (isErrorServer) {
            isErrorServer = false;
            notiMessage.ShowNotification(messageServer);
        }
        // Applies a claimed daily reward. The money labels are refreshed from ShareNetWork.player,
        // one pending item is taken off the mail count, and the badge follows the new count by the
        // same rule as OnDoneLoadDataReward. The front queue entry is then removed so the next
        // queued pop-up appears.
        if (isDoneNhanthuong)
        {
            isDoneNhanthuong = false;
            ChangeValueGoldAndDiamon(ShareNetWork.player.money, ShareNetWork.player.jewel);
            notiMessage.ShowNotification(message);
            newMail--;
            if (newMail == 0)
            {
                mailBox.transform.GetChild(0).gameObject.SetActive(false);
                mailBox.spriteName = ("thongbao");
            }
            else
            {
                mailBox.spriteName = ("thongbaoco");
                mailBox.transform.GetChild(0).gameObject.SetActive(true);
            }
            RemoveDialogQueue();
            GetDialogQueue();
        }
        if (isErrorNhanthuong)
        {
            isErrorNhanthuong = false;
            notiMessage.ShowNotification(message);
        }
        // An invitation is shown only while invites are enabled in settings. On its first frame
        // DelayShowDialog starts, which slides the dialog in and out again after 10 seconds. This
        // timer separately clears the invite flags after 8 seconds so a later loimoi call can
        // start a new dialog. With invites off, isShowInvite stays true and the timer does not
        // run.
        if (isShowInvite && isShowDialogInvi)
        {
            if (!isStartShowInvite)
            {
                isStartShowInvite = true;
                StartCoroutine(DelayShowDialog());
            }
            timeLockShowInvite += Time.deltaTime;
            if (timeLockShowInvite >= 8f)
            {
                isShowInvite = false;
                isStartShowInvite = false;
                timeLockShowInvite = 0f;
            }
        }
    }

    /// <summary>
    /// From Menu1 this only clears isCloseMenu. From Menu2 it returns to Menu1, and other states
    /// are left as they are.
    /// </summary>
    private void BackMenu()
    {
        SoundManager.instance.PlayEfxClicked();
        switch (currMenu)
        {
            case MenuState.Menu1:
                isCloseMenu = false;
                break;
            case MenuState.Menu2:
                SwitchMenu1();
                break;
            default:
                break;
        }

    }

    /// <summary>
    /// Shows the invite dialog, then slides it back out 10 seconds later.
    /// </summary>
    private IEnumerator DelayShowDialog()
    {
        ShowDialogInvite();
        yield return new WaitForSeconds(10f);
        HideDialogInvite();
    }

    /// <summary>
    /// PlayForward slides the invitation panel in and PlayReverse slides it out.
    /// </summary>
    public TweenPosition dialogInvite;
    public UILabel messageInvite;
    public UILabel labelGold;
    public UILabel labelDiamond;
    public UI2DSprite imageAvata;
    public static Texture2D cacheAvata;
    public UILabel labelAccName;
    public UILabel labelLevel;
    public UISlider sliderExp;
    public GameObject vipImage;
    public UISprite spriteIcon;
    public GameObject itemChangePw;
    public GameObject itemChangeEmail;
    public GameObject buttonSound;
    public GameObject buttonAccFB;
    public GameObject buttonAccZalraVan;
    public GameObject buttonAccGuest;
    public GameObject checkedBoxShowInviDialog;
    public UILabel phoneNumber;

    public UIInput inputOldPw;
    public UIInput inputNewPw;
    public UIInput inputReNewPw;
    public UILabel currEmail;
    public UIInput inputEmail;
    public UIInput inputPasswordEmail;
    public UILabel currPhone;
    public UIInput inputPhone;
    public UISprite mailBox;
    public UILabel titleFacebookTutorial;

    public GameObject panelDealsInfo;
    public UILabel titleDeals;
    public UI2DSprite imgDeals;
    public GameObject dialogConfirmTutorial;

    private Deals tempDeals;
    private bool isShowDialogDeals = false;
    private bool isOnEvent = false;
    private bool isBtDataDeals = false;
    /// <summary>
    /// One day in milliseconds: 24 × 60 × 60 × 1000 = 86,400,000. Server times in
    /// OnDoneLoadDataTimeShow are compared in the same unit.
    /// </summary>
    private const long TIME_DAY = 86400000L;
    /// <summary>
    /// True when OnDoneLoadDataTime judges this the first login of the day. It makes
    /// reloadDialogDeals fetch deals and lets loadImage open the deals dialog.
    /// </summary>
    private bool isFirstLog = false;
    /// <summary>
    /// Pop-ups waiting for the screen. GetDialogQueue shows only the front entry, and each close
    /// handler dequeues first and then shows the next entry.
    /// </summary>
    private System.Collections.Generic.Queue<DialogType> queueDialog = new System.Collections.Generic.Queue<DialogType>();

    /// <summary>
    /// KM is the deals dialog and Reward the daily reward box. MXH makes GetDialogQueue hide all
    /// three pop-up panels.
    /// </summary>
    private enum DialogType
    {
        Chat = 0,
        KM,
        Reward,
        MXH
    }

    /// <summary>
    /// isShowInvite is raised by loimoi. isStartShowInvite keeps Update from starting a second show
    /// coroutine for the same invite.
    /// </summary>
    private bool isShowInvite, isStartShowInvite;
    /// <summary>
    /// Inviter's login type as sent by the server. The value 2 selects the Facebook avatar path in
    /// BindDataInvite.
    /// </summary>
    private int loginInvite;
    private string avatarIdInvite;
    private int userIdInvite;
    private string userNameInvite = string.Empty;
    private long muccuoclaInvite;
    private string userIdFB = string.Empty;
    private bool isDoneAcceptInvite;
    public GameObject avataInvite;
    /// <summary>
    /// Seconds since the current invite started showing. Update resets it at 8.
    /// </summary>
    float timeLockShowInvite = 0f;

    /// <summary>
    /// Starts the slide-in before the data is bound, so the text and avatar appear while the panel
    /// moves.
    /// </summary>
    public void ShowDialogInvite()
    {
        print("Show Dialog");
        dialogInvite.PlayForward();
        BindDataInvite();
    }

    /// <summary>
    /// Starts the avatar load for the inviter and fills the message at once; the avatar appears
    /// later, when its coroutine finishes. For loginInvite 2 the nick stored in userIdFB is passed
    /// as the name key, and otherwise the avatar id is used. The bet is written with
    /// CommonFunction.ToShortString.
    /// </summary>
    public void BindDataInvite()
    {
        if (loginInvite == 2)
        {
            StartCoroutine(LoadAvataFBInvite(userIdInvite, userIdFB));
        }
        else
        {
            StartCoroutine(LoadAvataGuestAndAccInvite(userIdInvite, avatarIdInvite));
        }
        
        messageInvite.text = string.Format(DefineLanguage.MenuMessageInvite[GlobalVariable.Instance.indexLanguage],
            userNameInvite, CommonFunction.ToShortString(muccuoclaInvite));
    }

    public void HideDialogInvite()
    {
        dialogInvite.PlayReverse();
    }

    // Button
    public void AcceptInvite()
    {
        // Sends the acceptance with this as both listeners. Success arrives at donexinchoi, which
        // makes Update load Gameplay. A refusal arrives at exceptionxinchoi or
        // exceptionphanhoiloimoi, which shows the server message.
        SoundManager.instance.PlayEfxChangeScene();
        ShareNetWork.centersenddata.callchapnhanloimoi(this, this);
    }

    /// <summary>
    /// Hides the dialog at once and tells the server the invite was declined.
    /// </summary>
    public void CancelInvite()
    {
        SoundManager.instance.PlayEfxClicked();
        HideDialogInvite();
        ShareNetWork.centersenddata.callhuyloimoi();
    }

    // Create template of menu
    private void LoadInfoMenu2()
    {
        string menu1 = string.Empty;
        string menu2 = string.Empty;
        string menu3 = string.Empty;
        string menu4 = string.Empty;

        // Reads the room settings cached under the PlayerPrefs key listInviteData, takes its first
        // element and expects four room entries in table-card order. Each text goes into the label
        // child of its card. That is child 3 for the first three cards and child 2 for the fourth,
        // the same children DelayForward shows when a card turns to its info side.
        string data = PlayerPrefs.GetString("listInviteData");
        JSONNode node = JSONNode.Parse(data)[0];

        menu1 = BindDataInfoMenu2(node[0]);
        menu2 = BindDataInfoMenu2(node[1]);
        menu3 = BindDataInfoMenu2(node[2]);
        menu4 = BindDataInfoMenu2(node[3]);

        this.menu2.transform.GetChild(0).GetChild(3).GetComponent<UILabel>().text = menu1;
        this.menu2.transform.GetChild(1).GetChild(3).GetComponent<UILabel>().text = menu2;
        this.menu2.transform.GetChild(2).GetChild(3).GetComponent<UILabel>().text = menu3;
        this.menu2.transform.GetChild(3).GetChild(2).GetComponent<UILabel>().text = menu4;
    }

    /// <summary>
    /// Builds seven lines of room info. Only the room name, card counts, bet levels and penalty
    /// counts come from the node; the other three lines are labels with no value. Every list is
    /// read from the first element of the setting array.
    /// </summary>
    private string BindDataInfoMenu2(JSONNode node)
    {
        string text = string.Empty;
        JSONNode setting = node;

        text += DefineLanguage.Menu2ContentRoom[GlobalVariable.Instance.indexLanguage] + setting["name"].Value + "\n";
        text += DefineLanguage.Menu2ContentSoLaBai[GlobalVariable.Instance.indexLanguage] + GetSoLaBaiOrSoSeo(setting["setting"][0]["card"]) + "\n";
        text += DefineLanguage.Menu2ContentSoNguoiChoi[GlobalVariable.Instance.indexLanguage] + "\n";
        text += DefineLanguage.Menu2ContentDuongDan[GlobalVariable.Instance.indexLanguage]+ "\n";
        text += DefineLanguage.Menu2ContentMucCuoc[GlobalVariable.Instance.indexLanguage] + GetMucCuoc(setting["setting"][0]["money"]) + "\n";
        text += DefineLanguage.Menu2ContentCuocLo10[GlobalVariable.Instance.indexLanguage] + "\n";
        text += DefineLanguage.Menu2ContentSoSeo[GlobalVariable.Instance.indexLanguage] + GetSoLaBaiOrSoSeo(setting["setting"][0]["penalty"]) + "\n";

        return text;
    }

    /// <summary>
    /// Joins the num field of each entry with ", " and then cuts the trailing separator. Example:
    /// entries 3, 5 and 7 give "3, 5, 7, " and then "3, 5, 7". The node needs at least one entry;
    /// with none, the text is empty and Substring with length -2 throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    private string GetSoLaBaiOrSoSeo(JSONNode node)
    {
        string text = string.Empty;

        for (int i = 0; i < node.Count; i++)
        {
            text += node[i]["num"].Value + ", ";
        }
        text = text.Substring(0, text.Length - 2);

        return text;
    }

    /// <summary>
    /// Joins entries the same way as GetSoLaBaiOrSoSeo, but each num is read as a double, cut to a
    /// long and shortened by CommonFunction.ToShortString, so a fractional part is dropped before
    /// formatting.
    /// </summary>
    private string GetMucCuoc(JSONNode node)
    {
        string text = string.Empty;

        for (int i = 0; i < node.Count; i++)
        {
            text += CommonFunction.ToShortString((long)node[i]["num"].AsDouble) + ", ";
        }
        text = text.Substring(0, text.Length - 2);

        return text;
    }

    /// <summary>
    /// Called from Update after money updates, on the first frame, after a reward claim, and from
    /// LoadingBasicUserInfo.
    /// </summary>
    public void ChangeValueGoldAndDiamon(long gold, long diamond)
    {
        labelGold.text = CommonFunction.FormatMoney(gold);
        labelDiamond.text = CommonFunction.FormatMoney(diamond);
    }

    /// <summary>
    /// Like the other scene changes here, it pushes the current menu screen first and a target id
    /// second before the scene loads. The target is 10 here, and GoShopDiamond uses 11.
    /// </summary>
    public void GoShopGold()
    {
        SoundManager.instance.PlayEfxChangeScene();
        
        NavgatorScreen.AddScreen(currScreen);
        NavgatorScreen.AddScreen(10);
        AutoFade.LoadLevel("Shop", 0.5f, 0.2f, Color.clear);
    }

    public void GoShopDiamond()
    {
        SoundManager.instance.PlayEfxChangeScene();
        
        NavgatorScreen.AddScreen(currScreen);
        NavgatorScreen.AddScreen(11);
        AutoFade.LoadLevel("Shop", 0.5f, 0.2f, Color.clear);
    }

    /// <summary>
    /// Shows the id returned by NavgatorScreen.BackScreen. SwitchScreenById then calls BackScreen
    /// once more.
    /// </summary>
    public void BackMenu1()
    {
        SoundManager.instance.PlayEfxClicked();
        int id = NavgatorScreen.BackScreen();
        SwitchScreenById(id);
    }

    /// <summary>
    /// The tween is reset before the object is activated, so the slide-in replays from its start
    /// each time. Menu1 shows the logout button instead of back.
    /// </summary>
    public void SwitchMenu1()
    {
        currScreen = 1;
        menu1.GetComponent<TweenPosition>().ResetToBeginning();
        menu1.SetActive(true);
        menu1.GetComponent<TweenPosition>().PlayForward();
        menu2.SetActive(false);
        backButton.SetActive(false);
        logoutButton.SetActive(true);
        currMenu = MenuState.Menu1;
    }

    /// <summary>
    /// Same steps as SwitchMenu1 for the table cards, which show back instead of logout.
    /// </summary>
    public void SwitchMenu2()
    {
        currScreen = 2;
        backButton.SetActive(true);
        logoutButton.SetActive(false);
        currMenu = MenuState.Menu2;
        menu1.SetActive(false);
        menu2.GetComponent<TweenPosition>().ResetToBeginning();
        menu2.SetActive(true);
        menu2.GetComponent<TweenPosition>().PlayForward();
    }

    /// <summary>
    /// Opens MailBox with 17 on top of the stack. callGetDeals sets PanelNoti_MailBox.idFromDeal
    /// before calling this for mail deals.
    /// </summary>
    public void ShowMessageBox()
    {
        SoundManager.instance.PlayEfxChangeScene();
        NavgatorScreen.AddScreen(currScreen);
        NavgatorScreen.AddScreen(17);
        AutoFade.LoadLevel("MailBox", 0.5f, 0.2f, Color.clear);
    }

    /// <summary>
    /// Opens the game's page in the external browser, with no sound and no navigation entry.
    /// </summary>
    public void FacebookButton()
    {

        Application.OpenURL("https://www.facebook.com/examplegamepage/");
    }

    public void Help()
    {
        SoundManager.instance.PlayEfxChangeScene();
        NavgatorScreen.AddScreen(currScreen);
        NavgatorScreen.AddScreen(31);
        AutoFade.LoadLevel("Help", 0.5f, 0.2f, Color.clear);
    }

    /// <summary>
    /// Stays in this scene: it pushes the current screen and then shows the tutorial panel on its
    /// rule page. ButtonTutorial does the same but opens the tutorial page.
    /// </summary>
    public void Tutorial()
    {
        SoundManager.instance.PlayEfxChangeScene();
        PanelTutorial.curState = PanelTutorial.TutState.Rule;
        NavgatorScreen.AddScreen(currScreen);
        currScreen = 4;
        currMenu = MenuState.Tutorial;
        ChangeStateMenuGame(MenuState.Tutorial);
    }

    public void FeedBack()
    {
        SoundManager.instance.PlayEfxChangeScene();
        NavgatorScreen.AddScreen(currScreen);
        NavgatorScreen.AddScreen(30);
        AutoFade.LoadLevel("Help", 0.5f, 0.2f, Color.clear);
    }

    /// <summary>
    /// Stays in this scene as well. The pushed screen lets Escape and BackToMenu return to the
    /// previous menu through PeekScreen and SwitchScreenById.
    /// </summary>
    public void Setting()
    {
        SoundManager.instance.PlayEfxChangeScene();
        NavgatorScreen.AddScreen(currScreen);
        currScreen = 3;
        currMenu = MenuState.Setting;
        ChangeStateMenuGame(MenuState.Setting);
        titleFacebookTutorial.text = DefineLanguage.SettingTutorial[GlobalVariable.Instance.indexLanguage];
    }

    /// <summary>
    /// Only prepares the logout. It remembers the current login type so CancelLogOut can restore
    /// it, sets UserAuth.loginType to the type the caller names, and opens the confirmation panel.
    /// For a value outside the three cases, the login type stays as it was. AcceptLogOut then acts
    /// on UserAuth.loginType.
    /// </summary>
    public void LogOut(UserAuth.LoginType loginType)
    {
        isDialog = true;
        lastLoginType = UserAuth.loginType;
        SoundManager.instance.PlayEfxChangeScene();
        switch (loginType)
        {
            case UserAuth.LoginType.Facebook:
                UserAuth.loginType = UserAuth.LoginType.Facebook;
                break;
            case UserAuth.LoginType.ZalraVan:
                UserAuth.loginType = UserAuth.LoginType.ZalraVan;
                break;
            case UserAuth.LoginType.Guest:
                UserAuth.loginType = UserAuth.LoginType.Guest;
                break;
            default:
                break;
        }
        panelLogout.SetActive(true);
    }

    /// <summary>
    /// Rebuilds the navigation stack for Login. For each of the three login types the stack is
    /// cleared and 19 pushed, with 22 on top for ZalraVan, and Facebook also signs out of the
    /// Facebook SDK. Any other type leaves the stack as it is. The logout request is sent with this
    /// as listener, and Login is loaded right away without waiting for donelogout.
    /// </summary>
    public void AcceptLogOut()
    {
        isDialog = false;
        switch (UserAuth.loginType)
        {
            case UserAuth.LoginType.Facebook:
                // Clear screen
                FB.LogOut();
                NavgatorScreen.ClearScreen();
                NavgatorScreen.AddScreen(19);
                break;
            case UserAuth.LoginType.ZalraVan:
                // Clear screen
                NavgatorScreen.ClearScreen();
                NavgatorScreen.AddScreen(19);
                NavgatorScreen.AddScreen(22);
                break;
            case UserAuth.LoginType.Guest:
                // Clear screen
                NavgatorScreen.ClearScreen();
                NavgatorScreen.AddScreen(19);
                break;
            default:
                break;
        }
        ShareNetWork.centersenddata.calllogout(this);
        AutoFade.LoadLevel("Login", 0.5f, 0.2f, Color.clear);
    }

    /// <summary>
    /// Login type in force before LogOut changed UserAuth.loginType. CancelLogOut restores it.
    /// </summary>
    UserAuth.LoginType lastLoginType;
    /// <summary>
    /// Also clears UserAuth.isRelogin, which the account buttons set when the player picks a
    /// different login type.
    /// </summary>
    public void CancelLogOut()
    {
        isDialog = false;
        UserAuth.loginType = lastLoginType;
        UserAuth.isRelogin = false;
        panelLogout.SetActive(false);
    }

    #region Xử lý sự kiện ấn vào chế độ chơi (Menu 1)

    /// <summary>
    /// Buttons the menu1 1.
    /// </summary>
    public void ButtonMenu11()
    {
        // Opens the table cards inside this scene instead of loading another scene. Screen 1 is
        // pushed as the way back, and online counts are requested again so the card labels are
        // fresh. During the tutorial, the tutorial first moves to step 12.
        SoundManager.instance.PlayEfxClicked();
        if (PlayerPrefs.GetInt("TutorialStatus") == 0)
        {
            FindObjectOfType<TutorialBida>().NextStepAndShow(12);
        }
        NavgatorScreen.AddScreen(1);
        SwitchMenu2();
        ShareNetWork.centersenddata.callsoluongonline(this);
    }

    /// <summary>
    /// Buttons the menu1 2.
    /// </summary>
    public void ButtonMenu12()
    {
        // The mode buttons push 1 directly because they sit on Menu1. During the tutorial this
        // button also moves the tutorial to step 9 before LuckyBox loads.
        SoundManager.instance.PlayEfxChangeScene();
        if (PlayerPrefs.GetInt("TutorialStatus") == 0)
        {
            FindObjectOfType<TutorialBida>().NextStep(9);
        }
        NavgatorScreen.AddScreen(1);
        AutoFade.LoadLevel("LuckyBox", 0.5f, 0.2f, Color.clear);
    }

    /// <summary>
    /// Buttons the menu1 3.
    /// </summary>
    public void ButtonMenu13()
    {
        // Pushes currScreen instead of 1, which is the same value while Menu1 is visible.
        SoundManager.instance.PlayEfxClicked();
        NavgatorScreen.AddScreen(currScreen);
        AutoFade.LoadLevel("NoHuThanTaiLarge", 0.5f, 0.2f, Color.clear);
    }

    /// <summary>
    /// Buttons the menu1 4.
    /// </summary>
    public void ButtonMenu14()
    {
        // Same pattern as the other mode buttons: push 1, then load the mode's scene.
        SoundManager.instance.PlayEfxChangeScene();
        NavgatorScreen.AddScreen(1);
        AutoFade.LoadLevel("MainThuyCung", 0.5f, 0.2f, Color.clear);
    }

    /// <summary>
    /// Buttons the menu1 5.
    /// </summary>
    public void ButtonMenu15()
    {
        SoundManager.instance.PlayEfxChangeScene();
        NavgatorScreen.AddScreen(1);
        AutoFade.LoadLevel("TaiXiuLarge", 0.5f, 0.2f, Color.clear);
    }

    /// <summary>
    /// Buttons the menu1 6.
    /// </summary>
    public void ButtonMenu16()
    {
        SoundManager.instance.PlayEfxChangeScene();
        NavgatorScreen.AddScreen(1);
        AutoFade.LoadLevel("TienLenMienNamLarge", 0.5f, 0.2f, Color.clear);
    }

    /// <summary>
    /// Buttons the menu1 7.
    /// </summary>
    public void ButtonMenu17()
    {
        SoundManager.instance.PlayEfxChangeScene();
        NavgatorScreen.AddScreen(1);
        AutoFade.LoadLevel("LiengLarge", 0.5f, 0.2f, Color.clear);
    }

    /// <summary>
    /// Buttons the menu1 8.
    /// </summary>
    public void ButtonMenu18()
    {
        // Shows a fixed notice and opens nothing.
        notiMessage.ShowNotification("Đang cập nhật");
    }
    #endregion

    #region Xử lý sự kiện click vào bàn bida (Menu 2)

    /// <summary>
    /// Handles a tap on the first table card. If that card is currently turned to its info side,
    /// the tap flips it back; otherwise it enters the room list with bigroomid 0. Unlike cards 2 to
    /// 4, no requirement check is made, and during the tutorial the tutorial first moves to step
    /// 13.
    /// </summary>
    public void ButtonMenu21()
    {
        SoundManager.instance.PlayEfxChangeScene();

        if (currIndexMenu2 == 1 && isButton1)
        {
            MenuEffect(1);
        }
        else
        {
            if (PlayerPrefs.GetInt("TutorialStatus") == 0)
            {
                FindObjectOfType<TutorialBida>().NextStep(13);
            }
            ShareNetWork.player.bigroomid = 0;
            NavgatorScreen.AddScreen(currScreen);
            AutoFade.LoadLevel("ChonPhong", 0.5f, 0.2f, Color.clear);
        }
    }

    /// <summary>
    /// Buttons the menu2 2.
    /// </summary>
    public void ButtonMenu22()
    {
        // Same as ButtonMenu21 for card 2, but entry must first pass CheckRequimentRoom(2), which
        // shows the reason when the player falls short. bigroomid is the card number minus one.
        SoundManager.instance.PlayEfxChangeScene();

        if (currIndexMenu2 == 2 && isButton2)
        {
            MenuEffect(2);
        }
        else
        {
            if (!CheckRequimentRoom(2))
            {
                return;
            }
            ShareNetWork.player.bigroomid = 1;
            NavgatorScreen.AddScreen(currScreen);
            AutoFade.LoadLevel("ChonPhong", 0.5f, 0.2f, Color.clear);
        }
    }

    /// <summary>
    /// Buttons the menu2 3.
    /// </summary>
    public void ButtonMenu23()
    {
        // Card 3, checked against the third cached room entry, with bigroomid 2.
        SoundManager.instance.PlayEfxChangeScene();

        if (currIndexMenu2 == 3 && isButton3)
        {
            MenuEffect(3);
        }
        else
        {
            if (!CheckRequimentRoom(3))
            {
                return;
            }
            ShareNetWork.player.bigroomid = 2;
            NavgatorScreen.AddScreen(currScreen);
            AutoFade.LoadLevel("ChonPhong", 0.5f, 0.2f, Color.clear);
        }
    }

    /// <summary>
    /// Buttons the menu2 4.
    /// </summary>
    public void ButtonMenu24()
    {
        // Card 4, checked against the fourth cached room entry and named VIP in its notices, with
        // bigroomid 3.
        SoundManager.instance.PlayEfxChangeScene();
        if (currIndexMenu2 == 4 && isButton4)
        {
            MenuEffect(4);
        }
        else
        {
            if (!CheckRequimentRoom(4))
            {
                return;
            }
            ShareNetWork.player.bigroomid = 3;
            NavgatorScreen.AddScreen(currScreen);
            AutoFade.LoadLevel("ChonPhong", 0.5f, 0.2f, Color.clear);
        }

    }

    /// <summary>
    /// The info buttons always flip their card through MenuEffect and never enter a room.
    /// </summary>
    public void ButtonInfo21()
    {
        SoundManager.instance.PlayEfxClicked();
        MenuEffect(1);
    }

    public void ButtonInfo22()
    {
        SoundManager.instance.PlayEfxClicked();
        MenuEffect(2);
    }

    public void ButtonInfo23()
    {
        SoundManager.instance.PlayEfxClicked();
        MenuEffect(3);
    }

    public void ButtonInfo24()
    {
        SoundManager.instance.PlayEfxClicked();
        MenuEffect(4);
    }



    /// <summary>
    /// Reads the same cached room list as LoadInfoMenu2, where entries 1 to 3 hold the requirements
    /// of cards 2 to 4. It returns false without a notice when nothing is cached. Room 1 and
    /// unknown numbers also reach the final return false.
    /// </summary>
    private bool CheckRequimentRoom(int room)
    {
        string data = PlayerPrefs.GetString("listInviteData");
        if (data != string.Empty)
        {
            JSONNode menu = (CommonFunction.ConvertStrJSONToArrayList(data))[0] as JSONNode;
            int language = GlobalVariable.Instance.indexLanguage;
            switch (room)
            {
                case 1:
                    break;
                case 2:
                    // Phòng tốc độ
                    JSONNode node2 = menu[1];
                    return RequimentCompareAndNoti(node2, CommonFunction.GetLevel(ShareNetWork.player.xp),
                        ShareNetWork.player.money, ShareNetWork.player.jewel, ShareNetWork.player.vip,
                        DefineLanguage.MenuMenu22[language]);

                case 3:
                    // Phòng cao cấp
                    JSONNode node3 = menu[2];
                    return RequimentCompareAndNoti(node3, CommonFunction.GetLevel(ShareNetWork.player.xp),
                        ShareNetWork.player.money, ShareNetWork.player.jewel, ShareNetWork.player.vip,
                        DefineLanguage.MenuMenu23[language]);
                case 4:
                    // Phòng VIP
                    JSONNode node4 = menu[3];
                    return RequimentCompareAndNoti(node4, CommonFunction.GetLevel(ShareNetWork.player.xp),
                        ShareNetWork.player.money, ShareNetWork.player.jewel, ShareNetWork.player.vip,
                        "VIP");
                default:
                    break;
            }
        }
        else
        {
            return false;
        }

        return false;
    }

    /// <summary>
    /// Checks level, gold, diamonds and VIP in that order and stops at the first one the player
    /// lacks, showing its message. Example: a room needing level 5 and 10,000 gold blocks a level-3
    /// player with 50,000 gold on level, and the gold check is never reached. Gold is compared as a
    /// double, while the diamond amount in its notice is read with AsInt.
    /// </summary>
    private bool RequimentCompareAndNoti(JSONNode node, int level, long money, long diamond, int vip, string roomName)
    {
        // Check requiment setting by server
        int index = GlobalVariable.Instance.indexLanguage;

        if (node["level"].AsInt > level)
        {
            notiMessage.ShowNotification(string.Format(DefineLanguage.TypeRoomRQLevel[index], node["level"].AsInt, roomName));
            return false;
        }
        if (node["money"].AsDouble > money)
        {
            notiMessage.ShowNotification(string.Format(DefineLanguage.TypeRoomRQGold[index], 
                CommonFunction.FormatMoney((long)node["money"].AsDouble), roomName));
            return false;
        }
        if (node["jewel"].AsDouble > diamond)
        {
            notiMessage.ShowNotification(string.Format(DefineLanguage.TypeRoomRQDiamond[index], CommonFunction.FormatMoney(node["jewel"].AsInt), roomName));
            return false;
        }
        if (node["vip"].AsInt > vip)
        {
            notiMessage.ShowNotification(DefineLanguage.TypeRoomRQVIP[index]);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Menuss the effect.
    /// </summary>
    /// <param name="indexMenu">Index menu.</param>
    private void MenuEffect(int indexMenu)
    {
        // Flips table cards so that only the card last chosen can be on its info side. Tapping the
        // card last used alternates it: with isForward true it flips back, and the next tap flips
        // it forward. Tapping another card flips that card forward and the previous one back.
        // Example: currIndexMenu2 is 1 and card 3 is tapped; card 3 goes forward, card 1 reverses,
        // and currIndexMenu2 becomes 3 with isForward true.
        if (indexMenu == currIndexMenu2)
        {
            if (isForward)
            {
                isForward = false;
                PlayReveseMenu2(indexMenu);
            }
            else
            {
                isForward = true;
                PlayForwardMenu2(indexMenu);
            }
        }
        else
        {
            isForward = true;
            PlayForwardMenu2(indexMenu);
            PlayReveseMenu2(currIndexMenu2);
        }
        currIndexMenu2 = indexMenu;
    }

    /// <summary>
    /// Marks the card as turned, starts its rotation tween, and after 0.4 s swaps which children
    /// are visible.
    /// </summary>
    private void PlayForwardMenu2(int indexMenu)
    {
        switch (indexMenu)
        {
            case 1:
                isButton1 = true;
                break;
            case 2:
                isButton2 = true;
                break;
            case 3:
                isButton3 = true;
                break;
            case 4:
                isButton4 = true;
                break;
            default:
                break;
        }
        listButtonMenu2[indexMenu - 1].GetComponent<TweenRotation>().PlayForward();
        StartCoroutine(DelayForward(indexMenu));
    }

    /// <summary>
    /// Card 4 has a different child layout, so its info label is child 2 instead of child 3. This
    /// matches where LoadInfoMenu2 writes the text.
    /// </summary>
    private IEnumerator DelayForward(int indexMenu)
    {
        yield return new WaitForSeconds(0.4f);

        if (indexMenu != 4)
        {
            listButtonMenu2[indexMenu - 1].transform.GetChild(0).gameObject.SetActive(false);
            listButtonMenu2[indexMenu - 1].transform.GetChild(1).gameObject.SetActive(false);
            listButtonMenu2[indexMenu - 1].transform.GetChild(2).gameObject.SetActive(false);
            listButtonMenu2[indexMenu - 1].transform.GetChild(3).gameObject.SetActive(true);
            listButtonMenu2[indexMenu - 1].transform.GetChild(4).gameObject.SetActive(false);
        }
        else
        {
            listButtonMenu2[indexMenu - 1].transform.GetChild(0).gameObject.SetActive(false);
            listButtonMenu2[indexMenu - 1].transform.GetChild(1).gameObject.SetActive(false);
            listButtonMenu2[indexMenu - 1].transform.GetChild(2).gameObject.SetActive(true);
            listButtonMenu2[indexMenu - 1].transform.GetChild(3).gameObject.SetActive(false);
            listButtonMenu2[indexMenu - 1].transform.GetChild(4).gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The index 0 guard skips the tween and the child reset, because listButtonMenu2 is indexed by
    /// card number minus one.
    /// </summary>
    private void PlayReveseMenu2(int indexMenu)
    {
        switch (indexMenu)
        {
            case 1:
                isButton1 = false;
                break;
            case 2:
                isButton2 = false;
                break;
            case 3:
                isButton3 = false;
                break;
            case 4:
                isButton4 = false;
                break;
            default:
                break;
        }
        if (indexMenu != 0)
        {
            listButtonMenu2[indexMenu - 1].GetComponent<TweenRotation>().PlayReverse();
            StartCoroutine(DelayRevese(indexMenu));
        }
    }

    /// <summary>
    /// Waits 0.5 s, a little longer than the forward delay, then restores the children hidden by
    /// DelayForward. Card 4 again uses child 2 for its info label.
    /// </summary>
    private IEnumerator DelayRevese(int indexMenu)
    {
        yield return new WaitForSeconds(0.5f);

        if (indexMenu != 4)
        {
            listButtonMenu2[indexMenu - 1].transform.GetChild(0).gameObject.SetActive(true);
            listButtonMenu2[indexMenu - 1].transform.GetChild(1).gameObject.SetActive(true);
            listButtonMenu2[indexMenu - 1].transform.GetChild(2).gameObject.SetActive(true);
            listButtonMenu2[indexMenu - 1].transform.GetChild(3).gameObject.SetActive(false);
            listButtonMenu2[indexMenu - 1].transform.GetChild(4).gameObject.SetActive(true);
        }
        else
        {
            listButtonMenu2[indexMenu - 1].transform.GetChild(0).gameObject.SetActive(true);
            listButtonMenu2[indexMenu - 1].transform.GetChild(1).gameObject.SetActive(true);
            listButtonMenu2[indexMenu - 1].transform.GetChild(2).gameObject.SetActive(false);
            listButtonMenu2[indexMenu - 1].transform.GetChild(3).gameObject.SetActive(true);
            listButtonMenu2[indexMenu - 1].transform.GetChild(4).gameObject.SetActive(true);
        }

    }
    #endregion

    /// <summary>
    /// During the tutorial this moves the tutorial to step 7. The stack then gets the current
    /// screen and 6 before InfoAcc loads.
    /// </summary>
    public void GoInfoUser()
    {
        SoundManager.instance.PlayEfxChangeScene();
        if (PlayerPrefs.GetInt("TutorialStatus") == 0)
        {
            FindObjectOfType<TutorialBida>().NextStep(7);
        }
        NavgatorScreen.AddScreen(currScreen);
        NavgatorScreen.AddScreen(6);
        AutoFade.LoadLevel("InfoAcc", 0.5f, 0.2f, Color.clear);
    }

    /// <summary>
    /// Waits for CacheAvataFriend.GetAvata through CoroutineWithData, then turns the texture into a
    /// full-size sprite with its pivot at the lower-left corner. The result must be a Texture2D,
    /// since its width and height are read directly.
    /// </summary>
    private IEnumerator LoadAvataFB()
    {
        CoroutineWithData cd = new CoroutineWithData(this, CacheAvataFriend.GetAvata(ShareNetWork.player.userid, ShareNetWork.player.nick, string.Empty));
        
        yield return cd.coroutine;
        
        Texture2D result = cd.result as Texture2D;

        imageAvata.sprite2D = Sprite.Create(result, new Rect(0, 0, result.width, result.height), Vector2.zero);
    }

    /// <summary>
    /// Same as LoadAvataFB but for the inviter. The second argument carries the inviter's nick, the
    /// value BindDataInvite passes as the Facebook key.
    /// </summary>
    private IEnumerator LoadAvataFBInvite(int userId, string nick)
    {
        CoroutineWithData cd = new CoroutineWithData(this, CacheAvataFriend.GetAvata(userId, nick, string.Empty));

        yield return cd.coroutine;

        Texture2D result = cd.result as Texture2D;

        avataInvite.GetComponent<UI2DSprite>().sprite2D = Sprite.Create(result, new Rect(0, 0, result.width, result.height), Vector2.zero);
    }

    /// <summary>
    /// Loads a guest or account inviter's avatar by avatar id, with the nick left empty.
    /// </summary>
    private IEnumerator LoadAvataGuestAndAccInvite(int userId, string avataId)
    {
        CoroutineWithData cd = new CoroutineWithData(this, CacheAvataFriend.GetAvata(userId, string.Empty, avataId));

        yield return cd.coroutine;

        Texture2D result = cd.result as Texture2D;

        avataInvite.GetComponent<UI2DSprite>().sprite2D = Sprite.Create(result, new Rect(0, 0, result.width, result.height), Vector2.zero);    
    }

    /// <summary>
    /// Same lookup as LoadAvataGuestAndAccInvite, for the player's own avatar id.
    /// </summary>
    private IEnumerator LoadAvataGuestAndAcc()
    {
        CoroutineWithData cd = new CoroutineWithData(this, CacheAvataFriend.GetAvata(ShareNetWork.player.userid, string.Empty, ShareNetWork.player.avatar));

        yield return cd.coroutine;

        Texture2D result = cd.result as Texture2D;

        imageAvata.sprite2D = Sprite.Create(result, new Rect(0, 0, result.width, result.height), Vector2.zero);
    }

    /// <summary>
    /// Fills the status bar from ShareNetWork.player. The avatar source depends on the login type,
    /// and an empty name is shown as Player followed by the user id. Level and experience fraction
    /// both come from CommonFunction applied to the xp value.
    /// </summary>
    private void LoadingBasicUserInfo()
    {
        // Avata
        switch (UserAuth.loginType)
        {
            case UserAuth.LoginType.Facebook:
                StartCoroutine(LoadAvataFB());
                break;
            case UserAuth.LoginType.ZalraVan:
                StartCoroutine(LoadAvataGuestAndAcc());
                break;
            case UserAuth.LoginType.Guest:
                StartCoroutine(LoadAvataGuestAndAcc());
                break;
            default:
                break;
        }
        // Name
        labelAccName.text = ShareNetWork.player.name == string.Empty ? "Player" + ShareNetWork.player.userid : ShareNetWork.player.name;
        // Slider level 
        sliderExp.value = CommonFunction.GetCurPerXP(ShareNetWork.player.xp);
        // Label Level
        labelLevel.text = CommonFunction.GetLevel(ShareNetWork.player.xp).ToString();
        // Label Gold and Diamond
        ChangeValueGoldAndDiamon(ShareNetWork.player.money, ShareNetWork.player.jewel);
        // Vip
        TimeSpan tmVip = new TimeSpan(ShareNetWork.player.timeremainingvip * 10000L);
        // A VIP level counts only while CommonFunction.CalculateTimeRemainingVip is positive, so
        // an expired VIP shows as level 0 and the badge is hidden. Levels 1 to 3 each pick a badge
        // sprite, and any higher level leaves the badge as it was.
        int vip = CommonFunction.CalculateTimeRemainingVip() > 0 ? ShareNetWork.player.vip : 0;
        switch (vip)
        {
            case 0:
                vipImage.SetActive(false);
                spriteIcon.gameObject.SetActive(false);
                break;
            case 1:
                vipImage.SetActive(true);
                spriteIcon.gameObject.SetActive(true);
                spriteIcon.spriteName = "VIP Green1";
                break;
            case 2:
                vipImage.SetActive(true);
                spriteIcon.gameObject.SetActive(true);
                spriteIcon.spriteName = "VIP Pink2";
                break;
            case 3:
                vipImage.SetActive(true);
                spriteIcon.gameObject.SetActive(true);
                spriteIcon.spriteName = "VIP Red 3";
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Pushes the current screen and then 7 before Friend loads.
    /// </summary>
    public void ButtonFriend()
    {
        SoundManager.instance.PlayEfxChangeScene();
        NavgatorScreen.AddScreen(currScreen);
        NavgatorScreen.AddScreen(7);
        AutoFade.LoadLevel("Friend", 0.5f, 0.2f, Color.clear);
    }

    /// <summary>
    /// Loads the same MailBox scene as ShowMessageBox, but with 29 instead of 17 on top.
    /// </summary>
    public void ButtonAchiment()
    {
        SoundManager.instance.PlayEfxChangeScene();
        NavgatorScreen.AddScreen(currScreen);
        NavgatorScreen.AddScreen(29);
        AutoFade.LoadLevel("MailBox", 0.5f, 0.2f, Color.clear);
    }

    /// <summary>
    /// Pushes the current screen and then 26 before Ranking loads. callGetDeals also calls this for
    /// rank deals.
    /// </summary>
    public void ButtonRank()
    {
        SoundManager.instance.PlayEfxChangeScene();

        NavgatorScreen.AddScreen(currScreen);
        NavgatorScreen.AddScreen(26);
        AutoFade.LoadLevel("Ranking", 0.5f, 0.2f, Color.clear);
    }

    /// <summary>
    /// During the tutorial this moves the tutorial to step 2. It pushes 9, while the gold and
    /// diamond shortcuts push 10 and 11.
    /// </summary>
    public void ButtonShop()
    {
        SoundManager.instance.PlayEfxChangeScene();
        if (PlayerPrefs.GetInt("TutorialStatus") == 0)
        {
            FindObjectOfType<TutorialBida>().NextStep(2);
        }
        NavgatorScreen.AddScreen(currScreen);
        NavgatorScreen.AddScreen(9);
        AutoFade.LoadLevel("Shop", 0.5f, 0.2f, Color.clear);
    }

    /// <summary>
    /// Adds the chat to the queue and shows the queue front. If another pop-up is already in front,
    /// GetDialogQueue hides the chat panel again and the chat waits until that pop-up is dequeued.
    /// Menu2 is hidden while chat is open on the table screen.
    /// </summary>
    public void ButtonChat()
    {
        SoundManager.instance.PlayEfxClicked();

        panelChat.SetActive(true);
        AddDialogQueue(DialogType.Chat);
        if (currScreen == 2)
        {
            menu2.SetActive(false);
        }

        GetDialogQueue();
    }

    /// <summary>
    /// Dequeues the front entry, whichever pop-up it is, restores Menu2 on the table screen, and
    /// shows the next queued pop-up.
    /// </summary>
    public void ButtonCloseChat()
    {
        SoundManager.instance.PlayEfxClicked();
        panelChat.SetActive(false);
        RemoveDialogQueue();
        if (currScreen == 2)
        {
            menu2.SetActive(true);
        }
        chat.HideChat();
        GetDialogQueue();
    }

    /// <summary>
    /// Pushes the current screen and then 32 before ChangeAwardP loads.
    /// </summary>
    public void ButtonDoiThuong()
    {
        SoundManager.instance.PlayEfxChangeScene();

        NavgatorScreen.AddScreen(currScreen);
        NavgatorScreen.AddScreen(32);
        AutoFade.LoadLevel("ChangeAwardP", 0.5f, 0.2f, Color.clear);
    }

    // Face Book
    public void ShareToFriendFB()
    {
        // Posts a fixed feed share through the Facebook SDK; the outcome arrives in HandleResult.
        SoundManager.instance.PlayEfxClicked();
        print("Share");
        FB.FeedShare(
            string.Empty,
            new Uri("http://facebook.com"),
            "Circle",
            "Touch to stop circle",
            "Funny and hardly to hight score, try play! Just for fun.",
            new Uri("https://images.example/share-image.jpg"),
            string.Empty,
            HandleResult);
    }

    /// <summary>
    /// Picks one notice. A null result or an error means failure, a cancel means cancelled, a
    /// non-empty raw result means success, and anything else counts as failure. The error check
    /// comes before the cancel check, so a result carrying both reports failure.
    /// </summary>
    void HandleResult(IResult result)
    {
        if (result == null)
        {
            notiMessage.ShowNotification(DefineLanguage.FBShareFail[GlobalVariable.Instance.indexLanguage]);
            return;
        }

        if (!string.IsNullOrEmpty(result.Error))
        {
            notiMessage.ShowNotification(DefineLanguage.FBShareFail[GlobalVariable.Instance.indexLanguage]);
        }
        else if (result.Cancelled)
        {
            notiMessage.ShowNotification(DefineLanguage.FBShareCancel[GlobalVariable.Instance.indexLanguage]);
        }
        else if (!string.IsNullOrEmpty(result.RawResult))
        {
            notiMessage.ShowNotification(DefineLanguage.FBShareSuccess[GlobalVariable.Instance.indexLanguage]);
        }
        else
        {
            notiMessage.ShowNotification(DefineLanguage.FBShareFail[GlobalVariable.Instance.indexLanguage]);
        }

    }

    /// <summary>
    /// The account buttons act both as logout and as account switch. For the login type already in
    /// use, LoginTypeAuto is emptied; for another type, UserAuth.isRelogin is set. Both paths then
    /// go through the LogOut confirmation with the chosen type.
    /// </summary>
    public void ButtonFBAcc()
    {
        SoundManager.instance.PlayEfxChangeScene();
        if (UserAuth.loginType == UserAuth.LoginType.Facebook)
        {
            PlayerPrefs.SetString("LoginTypeAuto", string.Empty);
        }
        else
        {
            UserAuth.isRelogin = true;
        }
        LogOut(UserAuth.LoginType.Facebook);
    }

    /// <summary>
    /// Same pattern as ButtonFBAcc for ZalraVan accounts.
    /// </summary>
    public void ButtonZalraVanAcc()
    {
        SoundManager.instance.PlayEfxChangeScene();
        if (UserAuth.loginType == UserAuth.LoginType.ZalraVan)
        {
            PlayerPrefs.SetString("LoginTypeAuto", string.Empty);
        }
        else
        {
            UserAuth.isRelogin = true;
        }
        LogOut(UserAuth.LoginType.ZalraVan);
    }

    /// <summary>
    /// Same pattern as ButtonFBAcc for guest accounts.
    /// </summary>
    public void ButtonGuest()
    {
        SoundManager.instance.PlayEfxChangeScene();
        if (UserAuth.loginType == UserAuth.LoginType.Guest)
        {
            PlayerPrefs.SetString("LoginTypeAuto", string.Empty);
        }
        else
        {
            UserAuth.isRelogin = true;
        }
        LogOut(UserAuth.LoginType.Guest);
    }

    /// <summary>
    /// Sets isDialog so Escape is ignored until the dialog is cancelled or the server confirms the
    /// change.
    /// </summary>
    public void ButtonPassword()
    {
        SoundManager.instance.PlayEfxClicked();
        panelResetPw.SetActive(true);
        isDialog = true;
    }

    /// <summary>
    /// Shows the stored email before the dialog opens, so the player sees what will be replaced.
    /// </summary>
    public void ButtonEmail()
    {
        SoundManager.instance.PlayEfxClicked();
        panelChangeEmail.SetActive(true);
        currEmail.text = ShareNetWork.player.email;
        isDialog = true;
    }

    /// <summary>
    /// The phone dialog closes in OnDoneChangePhone or in CancelChangePhone.
    /// </summary>
    public void ButtonChangePhone()
    {
        SoundManager.instance.PlayEfxClicked();
        panelChangePhone.SetActive(true);
        currPhone.text = ShareNetWork.player.sdt;
        isDialog = true;
    }

    /// <summary>
    /// Closes the phone dialog and lets Escape work again.
    /// </summary>
    public void CancelChangePhone()
    {
        SoundManager.instance.PlayEfxClicked();
        panelChangePhone.SetActive(false);
        notiMessage.countTimeDeActiveNoti = -1;
        isDialog = false;
    }

    /// <summary>
    /// Same steps as Tutorial, but opens the tutorial page instead of the rules.
    /// </summary>
    public void ButtonTutorial()
    {
        SoundManager.instance.PlayEfxChangeScene();
        PanelTutorial.curState = PanelTutorial.TutState.Tut;
        NavgatorScreen.AddScreen(currScreen);
        currScreen = 4;
        currMenu = MenuState.Tutorial;
        ChangeStateMenuGame(MenuState.Tutorial);
    }

    /// <summary>
    /// The value is passed straight to each child, so true shows every child of the settings panel
    /// and false hides them all.
    /// </summary>
    private void DisableOrEnableSetting(bool isDisable)
    {
        for (int i = 0; i < panelSetting.transform.childCount; i++)
        {
            panelSetting.transform.GetChild(i).gameObject.SetActive(isDisable);
        }
    }

    /// <summary>
    /// Both flags are loaded from PlayerPrefs in InitButtonAccSetting. isShowDialogInvi gates the
    /// invite pop-up in Update.
    /// </summary>
    bool isSoundOn = true, isShowDialogInvi = true;

    /// <summary>
    /// SoundGame stores 1 for muted and 0 for sound on. The click sound plays before muting, so it
    /// is still heard when sound is being turned off.
    /// </summary>
    public void ButtonSound()
    {
        SoundManager.instance.PlayEfxClicked();
        if (isSoundOn)
        {
            PlayerPrefs.SetInt("SoundGame", 1);
            isSoundOn = false;
            SoundManager.instance.Mute(true);
        }
        else
        {
            PlayerPrefs.SetInt("SoundGame", 0);
            isSoundOn = true;
            SoundManager.instance.Mute(false);
        }
        ChangeButtonSound();
    }

    /// <summary>
    /// Stores the toggle inverted: ShowInviteDialog is 0 when invites are shown and 1 when they are
    /// hidden. A missing key, read as 0, therefore means shown.
    /// </summary>
    public void CheckBoxShowInviDialog()
    {
        SoundManager.instance.PlayEfxClicked();
        bool isShow = checkedBoxShowInviDialog.GetComponent<UIToggle>().value;
        if (isShow)
        {
            isShowDialogInvi = true;
        }
        else
        {
            isShowDialogInvi = false;
        }

        PlayerPrefs.SetInt("ShowInviteDialog", isShowDialogInvi ? 0 : 1);
    }

    private void InitVariableSetting()
    {
        
    }

    /// <summary>
    /// Sets the three account buttons for the current login type. The button of the type in use
    /// gets the tat sprite and the logout label, and the others get the login label. The email and
    /// password items show only for ZalraVan accounts. Sound and invite settings are then restored;
    /// a missing key, read as 0, means sound on and invites shown.
    /// </summary>
    private void InitButtonAccSetting()
    {
        switch (UserAuth.loginType)
        {
            case UserAuth.LoginType.Guest:
                itemChangeEmail.SetActive(false);
                itemChangePw.SetActive(false);
                buttonAccFB.GetComponent<UISprite>().spriteName = "share - face";
                buttonAccZalraVan.GetComponent<UISprite>().spriteName = "ZALRAVAN";
                buttonAccGuest.GetComponent<UISprite>().spriteName = "tat";
                buttonAccFB.transform.GetChild(0).GetComponent<UILabel>().text = DefineLanguage.SettingLabelLogin[GlobalVariable.Instance.indexLanguage];
                buttonAccZalraVan.transform.GetChild(0).GetComponent<UILabel>().text = DefineLanguage.SettingLabelLogin[GlobalVariable.Instance.indexLanguage];
                buttonAccGuest.transform.GetChild(0).GetComponent<UILabel>().text = DefineLanguage.SettingLogOut[GlobalVariable.Instance.indexLanguage];
                break;
            case UserAuth.LoginType.ZalraVan:
                itemChangeEmail.SetActive(true);
                itemChangePw.SetActive(true);
                buttonAccFB.GetComponent<UISprite>().spriteName = "share - face";
                buttonAccZalraVan.GetComponent<UISprite>().spriteName = "tat";
                buttonAccGuest.GetComponent<UISprite>().spriteName = "Tai khoan";
                buttonAccFB.transform.GetChild(0).GetComponent<UILabel>().text = DefineLanguage.SettingLabelLogin[GlobalVariable.Instance.indexLanguage];
                buttonAccZalraVan.transform.GetChild(0).GetComponent<UILabel>().text = DefineLanguage.SettingLogOut[GlobalVariable.Instance.indexLanguage];
                buttonAccGuest.transform.GetChild(0).GetComponent<UILabel>().text = DefineLanguage.SettingLabelLogin[GlobalVariable.Instance.indexLanguage];
                break;
            case UserAuth.LoginType.Facebook:
                itemChangeEmail.SetActive(false);
                itemChangePw.SetActive(false);
                buttonAccFB.GetComponent<UISprite>().spriteName = "tat";
                buttonAccZalraVan.GetComponent<UISprite>().spriteName = "ZALRAVAN";
                buttonAccGuest.GetComponent<UISprite>().spriteName = "Tai khoan";
                buttonAccFB.transform.GetChild(0).GetComponent<UILabel>().text = DefineLanguage.SettingLogOut[GlobalVariable.Instance.indexLanguage];
                buttonAccZalraVan.transform.GetChild(0).GetComponent<UILabel>().text = DefineLanguage.SettingLabelLogin[GlobalVariable.Instance.indexLanguage];
                buttonAccGuest.transform.GetChild(0).GetComponent<UILabel>().text = DefineLanguage.SettingLabelLogin[GlobalVariable.Instance.indexLanguage];
                break;
            default:
                break;
        }
        itemChangeEmail.transform.parent.GetComponent<UIGrid>().enabled = true;
        // Sound
        int isSound = PlayerPrefs.GetInt("SoundGame");
        if (isSound == 0)
        {
            isSoundOn = true;
        }
        else
        {
            isSoundOn = false;
        }
        ChangeButtonSound();

        // Invite Dialog
        int avaiInvite = PlayerPrefs.GetInt("ShowInviteDialog");
        if (avaiInvite == 0)
        {
            isShowDialogInvi = true;
        }
        else
        {
            isShowDialogInvi = false;
        }
        checkedBoxShowInviDialog.GetComponent<UIToggle>().value = isShowDialogInvi;

    }

    /// <summary>
    /// The tat sprite marks sound on here, as it marks the active account in InitButtonAccSetting.
    /// Called after each toggle and once at setup.
    /// </summary>
    private void ChangeButtonSound()
    {
        buttonSound.GetComponent<UIButton>().normalSprite = isSoundOn ? "tat" : "share - face";
        buttonSound.transform.GetChild(0).GetComponent<UILabel>().text = isSoundOn ? DefineLanguage.SettingSoundOff[GlobalVariable.Instance.indexLanguage] : DefineLanguage.SettingSoundOn[GlobalVariable.Instance.indexLanguage];
    }

    /// <summary>
    /// Leaves the Facebook panel. It restores the state of the id on top of the stack and then
    /// forces Menu1, so Menu1 is shown whichever id was on top. The front pop-up is dequeued and
    /// the next one shown.
    /// </summary>
    public void BackToMenu()
    {
        SoundManager.instance.PlayEfxChangeScene();
        print("Back to menu");
        
        panelLoading.StopLoad();
        int id = NavgatorScreen.PeekScreen();
        SwitchScreenById(id);
        ChangeStateMenuGame(MenuState.Menu1);
        panelStatus.SetActive(true);
        panelFacebook.SetActive(false);
        RemoveDialogQueue();
        GetDialogQueue();
    }

    /// <summary>
    /// Sends the request only after ValidResetPasswordAccount passes. The reply arrives at
    /// donedoimatkhau or exceptionsetting and is handled in Update.
    /// </summary>
    public void ChangePassWord()
    {
        SoundManager.instance.PlayEfxClicked();
        if (ValidResetPasswordAccount())
        {
            ShareNetWork.centersenddata.calldoimatkhau(this, inputOldPw.value, inputNewPw.value);    
        }
    }

    /// <summary>
    /// Closes the dialog without clearing its fields, so the typed values remain when it is opened
    /// again.
    /// </summary>
    public void CancelChangePassWord()
    {
        SoundManager.instance.PlayEfxClicked();
        panelResetPw.SetActive(false);
        notiMessage.countTimeDeActiveNoti = -1;
        isDialog = false;
    }

    private void ClearChangePasswordDialog()
    {
        inputOldPw.value = string.Empty;
        inputNewPw.value = string.Empty;
        inputReNewPw.value = string.Empty;
    }

    /// <summary>
    /// Checks, in order, the old password format, the new password format, and then that both new
    /// fields match. The first failure shows its message. An empty result from
    /// ValidInput.ValidPassword counts as valid.
    /// </summary>
    private bool ValidResetPasswordAccount()
    {
        string invalidPassWord = ValidInput.ValidPassword(inputOldPw.value);
        if (invalidPassWord != string.Empty)
        {
            notiMessage.ShowNotification(invalidPassWord);
            return false;
        }
        string invalidNewPassWord = ValidInput.ValidPassword(inputNewPw.value);
        if (invalidNewPassWord != string.Empty)
        {
            notiMessage.ShowNotification(invalidNewPassWord);
            return false;
        }
        if (!inputNewPw.value.Equals(inputReNewPw.value))
        {
            notiMessage.ShowNotification(DefineLanguage.NotifyRePassWrong[GlobalVariable.Instance.indexLanguage]);
            return false;
        }
        return true;
    }

    /// <summary>
    /// The reply comes through donedoiemail, which Update handles in the shared success branch that
    /// also copies inputEmail into the player.
    /// </summary>
    public void ChangeEmail()
    {
        SoundManager.instance.PlayEfxClicked();
        if (ValidChangeEmail())
        {
            ShareNetWork.centersenddata.calldoiemail(this, inputPasswordEmail.value, inputEmail.value);         
        }
    }

    public void CancelChangeEmail()
    {
        SoundManager.instance.PlayEfxClicked();
        panelChangeEmail.SetActive(false);
        notiMessage.countTimeDeActiveNoti = -1;
        isDialog = false;
    }

    private void ClearEmailDialog()
    {
        inputEmail.value = string.Empty;
        inputPasswordEmail.value = string.Empty;
    }

    /// <summary>
    /// A blank or badly formed email is rejected before the password is checked, so each attempt
    /// shows at most one message. Trim is used only for the blank check.
    /// </summary>
    private bool ValidChangeEmail()
    {
        if (inputEmail.value.Trim().Length == 0)
        {
            notiMessage.ShowNotification(DefineLanguage.NotifyEmailBlank[GlobalVariable.Instance.indexLanguage]);
            return false;
        }
        else if (!ValidInput.ValidEmail(inputEmail.value))
        {
            notiMessage.ShowNotification(DefineLanguage.NotifyWrongEmail[GlobalVariable.Instance.indexLanguage]);
            return false;
        }

        string messageError = ValidInput.ValidPassword(inputPasswordEmail.value);
        if (messageError != string.Empty)
        {
            notiMessage.ShowNotification(messageError);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Goes through PoolAPI rather than the socket, and the loading panel stays up until
    /// OnDoneChangePhone runs.
    /// </summary>
    public void ChangePhone()
    {
        SoundManager.instance.PlayEfxClicked();
        if (ValidChangePhone())
        {
            panelLoading.StartLoading();
            PoolAPI poolAPI = FindObjectOfType<PoolAPI>();
            poolAPI.ExecutePhoneNumber(inputPhone.value, OnDoneChangePhone);
        }
    }

    /// <summary>
    /// Expects a result of the form key:number and keeps the part after the first colon. Example:
    /// "ok:12345" gives "12345". Text with more colons keeps only the part between the first and
    /// the second. A result without any colon throws IndexOutOfRangeException at the Split index.
    /// </summary>
    private void OnDoneChangePhone(string result)
    {
        isDialog = false;
        panelLoading.StopLoad();
        panelChangePhone.SetActive(false);
        currPhone.text = result.Split(':')[1];
        inputPhone.value = null;
        ShareNetWork.player.sdt = currPhone.text;
        phoneNumber.text = DefineLanguage.SettingLabelPhoneNumber[GlobalVariable.Instance.indexLanguage] + " : " + ShareNetWork.player.sdt;
    }

    /// <summary>
    /// The blank check trims spaces, but ValidInput.ValidPhone receives the untrimmed value.
    /// </summary>
    private bool ValidChangePhone()
    {
        if (inputPhone.value.Trim().Length == 0)
        {
            notiMessage.ShowNotification(DefineLanguage.NotifyPhoneBlank[GlobalVariable.Instance.indexLanguage]);
            return false;
        }
        else if (!ValidInput.ValidPhone(inputPhone.value))
        {
            notiMessage.ShowNotification(DefineLanguage.NotifyWrongPhone[GlobalVariable.Instance.indexLanguage]);
            return false;
        }
        return true;
    }

    /// <summary>
    /// Closes the Facebook panel. On Menu1 the status panel returns; otherwise every settings child
    /// is shown again.
    /// </summary>
    public void ButtonBackToSetting()
    {
        panelFacebook.SetActive(false);
        if (currMenu == MenuState.Menu1)
        {
            panelStatus.SetActive(true);
        }
        else
        {
            DisableOrEnableSetting(true);
        }
    }

    // State menu
    private enum MenuState
    {
        /// <summary>
        /// Kept in currMenu. Deals and the daily reward box pop up only while it is Menu1.
        /// </summary>
        Menu1, Menu2, Setting, Tutorial
    }

    private MenuState currMenu;
    /// <summary>
    /// Shows the panels of one state and hides the others. The parameter hides the field of the
    /// same name, and that field changes here only through SwitchMenu1 and SwitchMenu2; callers
    /// going to Setting or Tutorial set it themselves. Menu1 closes panelFacebook, while Menu2
    /// leaves it as it is.
    /// </summary>
    private void ChangeStateMenuGame(MenuState currMenu)
    {
        panelLoading.StopLoad();
        switch (currMenu)
        {
            case MenuState.Menu1:
                panelStatus.SetActive(true);
                SwitchMenu1();
                panelSetting.SetActive(false);
                panelTutorial.SetActive(false);
                panelFacebook.SetActive(false);
                isCloseMenu = true;
                break;
            case MenuState.Menu2:
                panelStatus.SetActive(true);
                SwitchMenu2();
                panelSetting.SetActive(false);
                panelTutorial.SetActive(false);
                isCloseMenu = true;
                break;
            case MenuState.Setting:
                panelSetting.SetActive(true);
                menu1.SetActive(false);
                menu2.SetActive(false);
                backButton.SetActive(false);
                logoutButton.SetActive(false);
                panelStatus.SetActive(false);
                // The phone label is rebuilt each time settings open, so it reflects
                // ShareNetWork.player.sdt after a change.
                phoneNumber.text = DefineLanguage.SettingLabelPhoneNumber[GlobalVariable.Instance.indexLanguage] + " : " + ShareNetWork.player.sdt;
                StartCoroutine(DelayResetSetting());
                break;
            case MenuState.Tutorial:
                panelTutorial.SetActive(true);
                menu1.SetActive(false);
                menu2.SetActive(false);
                backButton.SetActive(false);
                logoutButton.SetActive(false);
                panelStatus.SetActive(false);
                panelSetting.SetActive(false);
                break;
            default:
                break;
        }
    }

    private IEnumerator DelayResetSetting()
    {
        yield return new WaitForSeconds(0.3f);
    }

    #region network
    /// <summary>
    /// Static, so the last counts stay available when the scene is loaded again.
    /// </summary>
    static public int[] onlineBida;
    private bool isReceived = false;
    bool doneLogout = false;
    private bool isServerSuccess = false;
    private bool isErrorServer = false;

    /// <summary>
    /// Stores the counts and leaves the label update to Update.
    /// </summary>
    public void donesoluongonline(int[] soluong)
    {
        onlineBida = soluong;
        isReceived = true;
    }

    /// <summary>
    /// Only raises the flag; Update loads Login.
    /// </summary>
    public void donelogout()
    {
        doneLogout = true;
    }
    #endregion

    /// <summary>
    /// First link of the mail chain. The reward list is requested only after the mail list returns,
    /// so newMail sums both.
    /// </summary>
    private void loadNumMails()
    {
        PoolAPI poolAPI = FindObjectOfType<PoolAPI>();
        poolAPI.ExecuteMail(OnDoneLoadDataNumMails, ShareNetWork.player.userid);
    }
    /// <summary>
    /// A mail counts as new when CommonFunction.checkKey does not find its key, which is built from
    /// the creation time, the mail id and the current user id. Example: mail 7 created at 100 for
    /// user 42 gives the key 100/7/42.
    /// </summary>
    private void OnDoneLoadDataNumMails(ArrayList result)
    {
        for (int i = 0; i < result.Count; i++)
        {
            JSONNode nodeJson = result[i] as JSONNode;
            string createTime = nodeJson["createTime"].Value;
            int id = nodeJson["id"].AsInt;
            string tempKey = createTime + "/" + id + "/" + ShareNetWork.player.userid;
            if (!CommonFunction.checkKey(tempKey))
            {
                newMail++;
            }
        }
        loadRewardData();
    }

    private void OnErrorLoadDataNumMails()
    {

    }

    /// <summary>
    /// Its callback adds claimable rewards to newMail and then sets the mailbox badge.
    /// </summary>
    public void loadRewardData()
    {
        PoolAPI poolAPI = FindObjectOfType<PoolAPI>();
        poolAPI.ExecuteReward(OnDoneLoadDataReward);
    }

    /// <summary>
    /// An entry is claimable when trangthai is 0 and kl equals tong, and each claimable entry adds
    /// one to newMail. Example: kl 3, tong 3 and trangthai 0 counts; kl 2 with tong 3 does not. A
    /// claimable entry whose manv contains dn_thuongdangnhap is the login reward: its manv and
    /// dateid are kept for clickReward, and the daily check starts only when TutorialStatus is 1.
    /// </summary>
    private void OnDoneLoadDataReward(ArrayList result)
    {
        for (int i = 0; i < result.Count; i++)
        {
            JSONNode nodeJson = result[i] as JSONNode;
            if (nodeJson["trangthai"].AsInt == 0 && nodeJson["kl"].AsInt == nodeJson["tong"].AsInt)
            {
                newMail++;
            }
            if (nodeJson["manv"].Value.Contains("dn_thuongdangnhap"))
            {
                if (nodeJson["trangthai"].AsInt == 0 && nodeJson["kl"].AsInt == nodeJson["tong"].AsInt)
                {
                    setLang();
                    day = nodeJson["manv"].Value;
                    dateid = nodeJson["dateid"].Value;
                    if (PlayerPrefs.GetInt("TutorialStatus") == 1)
                        loadTimeReward();
                }
            }
        }
        // The badge child is on only while newMail is above zero, the same rule Update applies
        // after a claim.
        if (newMail == 0)
        {
            mailBox.transform.GetChild(0).gameObject.SetActive(false);
            mailBox.spriteName = ("thongbao");
        }
        else
        {
            mailBox.spriteName = ("thongbaoco");
            mailBox.transform.GetChild(0).gameObject.SetActive(true);
        }

    }

    private void OnErrorLoadDataReward()
    {

    }

    /// <summary>
    /// Sets isBtDataDeals so that loadImage opens the dialog even when it is neither the first
    /// login of the day nor an event.
    /// </summary>
    public void DataDealsButton()
    {
        isBtDataDeals = true;
        SoundManager.instance.PlayEfxClicked();
        panelLoading.StartLoading();
        InitDataDeals();
    }

    /// <summary>
    /// Pushes the current screen and then 37 before DatCuoc loads. GiaiDauButton does the same with
    /// 38.
    /// </summary>
    public void DatCuocButton()
    {
        SoundManager.instance.PlayEfxChangeScene();

        NavgatorScreen.AddScreen(currScreen);
        NavgatorScreen.AddScreen(37);
        AutoFade.LoadLevel("DatCuoc", 0.5f, 0.2f, Color.clear);
    }

    public void GiaiDauButton()
    {
        SoundManager.instance.PlayEfxChangeScene();

        NavgatorScreen.AddScreen(currScreen);
        NavgatorScreen.AddScreen(38);
        AutoFade.LoadLevel("GiaiDau", 0.5f, 0.2f, Color.clear);
    }

    /// <summary>
    /// Requests deals for the user and channel; the reply goes to OnDoneLoadDataDeals.
    /// </summary>
    public void InitDataDeals()
    {
        PoolAPI poolAPI = FindObjectOfType<PoolAPI>();
        poolAPI.ExecuteDeal(OnDoneLoadDataDeals, ShareNetWork.player.userid, ShareNetWork.channel);
    }


    /// <summary>
    /// Replaces listDeals with the reply. In event mode it keeps at most one deal, the first whose
    /// id equals the liquangcao entry at the same position, and then empties liquangcao. Otherwise
    /// every deal with active 1 is kept. An image load starts for each kept deal, and the dialog
    /// opens from loadImage.
    /// </summary>
    private void OnDoneLoadDataDeals(ArrayList result)
    {
        listDeals.Clear();
        if (isOnEvent)
        {
            for (int i = 0; i < result.Count && i < ShareNetWork.player.liquangcao.Count; i++)
            {
                JSONNode nodeJson = result[i] as JSONNode;

                Deals deal = new Deals(nodeJson["id"].Value, nodeJson["title"].Value, nodeJson["image"].Value,
                    nodeJson["url"].Value, nodeJson["link"].AsInt, nodeJson["money"].AsInt, nodeJson["jewel"].AsInt,
                    nodeJson["vip"].AsInt, nodeJson["cue"].AsInt, nodeJson["mail"].AsInt, nodeJson["rank"].AsInt, nodeJson["active"].AsInt);

                // Indexes liquangcao with the server list position, so event mode relies on both
                // lists being in the same order; results past the end of liquangcao are not scanned.
                if (ShareNetWork.player.liquangcao[i].idquangcao == nodeJson["id"].Value)
                {
                    listDeals.Add(deal);
                    break;
                }
            }
            ShareNetWork.player.liquangcao.Clear();
        }
        else
        {
            for (int i = 0; i < result.Count; i++)
            {
                JSONNode nodeJson = result[i] as JSONNode;

                Deals deal = new Deals(nodeJson["id"].Value, nodeJson["title"].Value, nodeJson["image"].Value,
                    nodeJson["url"].Value, nodeJson["link"].AsInt, nodeJson["money"].AsInt, nodeJson["jewel"].AsInt,
                    nodeJson["vip"].AsInt, nodeJson["cue"].AsInt, nodeJson["mail"].AsInt, nodeJson["rank"].AsInt, nodeJson["active"].AsInt);

                if (nodeJson["active"].AsInt == 1)
                {
                    listDeals.Add(deal);
                }
            }
        }

        if (listDeals.Count > 0)
        {
            foreach (Deals deals in listDeals)
            {
                StartCoroutine(loadImage(deals));
            }
        }
    }

    /// <summary>
    /// On the first login of the day, deals are fetched and the day marked as started. On later
    /// visits the same day, listDeals is fetched again when empty, or its images are reloaded so
    /// unanswered deals can still show. Once checkDayShowDeals is true again, nothing is loaded.
    /// </summary>
    void reloadDialogDeals()
    {

        if (isFirstLog)
        {
            InitDataDeals();
            checkDayShowDeals = false;
        }
        else if (!checkDayShowDeals)
        {
            if (listDeals.Count == 0)
            {
                InitDataDeals();
                return;
            }
            foreach (Deals deals in listDeals)
            {
                StartCoroutine(loadImage(deals));
            }
        }
    }

    /// <summary>
    /// Event deals apply only on a later visit of the same day, when the player carries liquangcao
    /// entries. isOnEvent is set right after the fetch starts and is read when the reply is
    /// handled.
    /// </summary>
    void CheckEvent()
    {
        if (!isFirstLog && ShareNetWork.player.liquangcao.Count > 0)
        {
            InitDataDeals();
            isOnEvent = true;
        }
    }

    /// <summary>
    /// Opens the deals dialog for the front deal only on Menu1, once its texture has loaded and
    /// while no deal dialog is open. isShowDialogDeals stops the several loadImage coroutines from
    /// opening it more than once. The deal is kept in tempDeals for callGetDeals.
    /// </summary>
    void displayDialogDeals()
    {

        if (listDeals.Count > 0 && currMenu == MenuState.Menu1 && listDeals[0].imageTexture && !isShowDialogDeals)
        {
            tempDeals = listDeals[0];

            titleDeals.text = listDeals[0].title;
            imgDeals.sprite2D = Sprite.Create(listDeals[0].imageTexture, new Rect(0, 0, listDeals[0].imageTexture.width, listDeals[0].imageTexture.height),
        new Vector2(0, 0), 100.0f);

            AddDialogQueue(DialogType.KM);
            GetDialogQueue();

            isShowDialogDeals = true;

            if (listDeals.Count == 0)
            {
                checkDayShowDeals = true;
                isOnEvent = false;
            }

            panelLoading.StopLoad();

        }
    }
    /// <summary>
    /// Deal images are cached under id=Deal=name, where name comes from the image URL. A cached
    /// file is used as it is. Otherwise the image is downloaded, and on success any older file
    /// recorded for the same deal id is deleted and replaced in the DealImg list before the new
    /// texture is saved. Example: deal 12 cached as 12=Deal=a.png that now points to b.png deletes
    /// a.png and records 12=Deal=b.png.
    /// </summary>
    private IEnumerator loadImage(Deals deals)
    {

        string fileName = deals.id + "=Deal=" + CommonFunction.GetTextureNameFromUrl(deals.image);

        Texture2D texture2D = CommonFunction.GetImageFromResouce(fileName);

        if (texture2D == null)
        {
            WWW image = new WWW(deals.image);
            yield return image;
            if (image != null)
            {
                deals.imageTexture = image.texture;
            }
            // Only an image that downloaded without an error is stored.
            if (string.IsNullOrEmpty(image.error))
            {
                string oldFileName = CheckImageDealChange(fileName);
                if (!string.IsNullOrEmpty(oldFileName))
                {
                    CommonFunction.DeleteFileFromResource(oldFileName);
                    DeleteFileNameDeal(oldFileName);
                    AddNewFileNameDeal(fileName);
                }
                else
                {
                    AddNewFileNameDeal(fileName);
                }
                CommonFunction.SaveImageToResource(image.texture, fileName);
            }
        }
        else
        {
            deals.imageTexture = texture2D;
            yield return null;
        }

        // The dialog opens only when deals were requested by button, on the first login of the
        // day, or during an event; otherwise the textures are only prepared.
        if (isBtDataDeals || isFirstLog || isOnEvent)
        {
            displayDialogDeals();
        }

    }

    /// <summary>
    /// Acts on the first flag set, in this order: link, gold, diamond, Shop with 27, Shop with 12,
    /// mail, rank. Example: a deal with both money and jewel set to 1 opens the gold shop only. A
    /// deal with none of these flags just closes the dialog.
    /// </summary>
    private void callGetDeals()
    {
        if (listDeals == null || listDeals.Count == 0)
        {
            return;
        }

        SoundManager.instance.PlayEfxChangeScene();

        if (tempDeals.link == 1)
        {
            Application.OpenURL(tempDeals.url);
        }
        else if (tempDeals.money == 1)
        {
            GoShopGold();
        }
        else if (tempDeals.jewel == 1)
        {
            GoShopDiamond();
        }
        else if (tempDeals.vip == 1)
        {
            NavgatorScreen.AddScreen(currScreen);
            NavgatorScreen.AddScreen(27);
            AutoFade.LoadLevel("Shop", 0.5f, 0.2f, Color.clear);
        }
        else if (tempDeals.cue == 1)
        {
            NavgatorScreen.AddScreen(currScreen);
            NavgatorScreen.AddScreen(12);
            AutoFade.LoadLevel("Shop", 0.5f, 0.2f, Color.clear);
        }
        else if (tempDeals.mail > 0)
        {
            PanelNoti_MailBox.idFromDeal = tempDeals.mail;
            ShowMessageBox();
        }
        else if (tempDeals.rank == 1)
        {
            ButtonRank();
        }
        panelDealsInfo.SetActive(false);
        // Removes the front item, which is assumed to be the deal stored in tempDeals when the
        // dialog opened, and moves the dialog queue on, as closeDeals does.
        listDeals.Remove(listDeals[0]);
        RemoveDialogQueue();
        GetDialogQueue();
        isShowDialogDeals = false;

        if (listDeals.Count == 0)
        {
            checkDayShowDeals = true;
            isOnEvent = false;
        }

    }

    /// <summary>
    /// Drops the front deal without acting on it, then tries to show the next one at once through
    /// displayDialogDeals, which succeeds only if that deal's image has loaded. At least one deal
    /// is needed, since listDeals[0] throws on an empty list.
    /// </summary>
    private void closeDeals()
    {
        SoundManager.instance.PlayEfxClicked();
        listDeals.Remove(listDeals[0]);

        if (listDeals.Count == 0)
        {
            checkDayShowDeals = true;
            isOnEvent = false;
        }

        RemoveDialogQueue();
        GetDialogQueue();
        isShowDialogDeals = false;
        displayDialogDeals();
    }


    /// <summary>
    /// Shared by every server reply that Update shows as a notice; the last reply to arrive sets
    /// it.
    /// </summary>
    string messageServer = string.Empty;
    /// <summary>
    /// Success for the password change; Update clears both dialogs and shows the message.
    /// </summary>
    public void donedoimatkhau(string message)
    {
        isServerSuccess = true;
        messageServer = message;
    }

    public void donedoiemail(string message)
    {
        isServerSuccess = true;
        messageServer = message;
    }

    /// <summary>
    /// Failure reply for the password and email changes, shown by Update's error branch.
    /// </summary>
    public void exceptionsetting(string message)
    {
        isErrorServer = true;
        messageServer = message;
    }

    /// <summary>
    /// DealImg holds file names, each followed by a colon. Prefixing a colon lets the first name
    /// match like the others. Example: "a:b:" becomes ":a:b:", replacing ":b:" with ":" gives
    /// ":a:", and dropping the first character leaves "a:".
    /// </summary>
    private void DeleteFileNameDeal(string fileName)
    {
        string ls = PlayerPrefs.GetString("DealImg");
        ls = (":" + ls).Replace(":" + fileName + ":", ":").Substring(1);
        PlayerPrefs.SetString("DealImg", ls);
    }

    /// <summary>
    /// Appends the name and its colon unless IndexOf already finds the name anywhere in the list,
    /// including inside a longer entry.
    /// </summary>
    private void AddNewFileNameDeal(string fileName)
    {
        string ls = PlayerPrefs.GetString("DealImg");
        print(ls);
        if (ls.IndexOf(fileName) == -1)
        {
            ls += fileName + ":";
            PlayerPrefs.SetString("DealImg", ls);
        }
    }

    /// <summary>
    /// Returns the recorded file for the same deal id when it differs from fileName, and an empty
    /// string otherwise. The id is the text before the first '='. Searching the colon-prefixed list
    /// matches only whole ids, and the match position there is where the entry starts in the plain
    /// list. Example: list "7=Deal=x.png:12=Deal=a.png:" and file 12=Deal=b.png give 13, from which
    /// 12=Deal=a.png is read up to the colon.
    /// </summary>
    private string CheckImageDealChange(string fileName)
    {
        string[] words = fileName.Split('=');
        string ls = PlayerPrefs.GetString("DealImg");

        if (ls != string.Empty)
        {
            // The entry is the one that starts with the deal id followed by '='.
            int index = (":" + ls).IndexOf(":" + words[0] + "=");
            if (index != -1)
            {
                string ret = string.Empty;
                for (int i = index; i < ls.Length; i++)
                {
                    if (ls[i] == ':')
                    {
                        break;
                    }
                    ret += ls[i];
                }
                if (!fileName.Equals(ret))
                {
                    return ret;
                }
                else
                {
                    return string.Empty;
                }
            }
        }
        return string.Empty;
    }

    /// <summary>
    /// Asks the server for the current time; the reply decides whether the daily reward box is due.
    /// </summary>
    public void loadTimeReward()
    {
        PoolAPI poolAPI = FindObjectOfType<PoolAPI>();
        poolAPI.ExecuteTimeNow(OnDoneLoadDataTimeShow);
    }

    /// <summary>
    /// The box loads when no time is stored for this user, or when at least a day has passed since
    /// the stored time. Example: stored 1,000 and server 86,401,000 give 86,400,000, equal to
    /// TIME_DAY, so the time is stored again and the cards are requested; a gap of 3,600,000 would
    /// not. An unparsable server time leaves t at 0.
    /// </summary>
    public void OnDoneLoadDataTimeShow(string time)
    {
        long t = 0;
        long.TryParse(time, out t);
        if (PlayerPrefs.GetString("TimeLoadReward" + ShareNetWork.player.userid) != string.Empty)
        {
            deltaTime = t - long.Parse(PlayerPrefs.GetString("TimeLoadReward" + ShareNetWork.player.userid));
        }
        //Type of date: is millisecond
        if (deltaTime >= TIME_DAY || PlayerPrefs.GetString("TimeLoadReward" + ShareNetWork.player.userid) == string.Empty)
        {
            PlayerPrefs.SetString("TimeLoadReward" + ShareNetWork.player.userid, t + "");
            loadDailyReward();
        }  
    }

    public void OnLoadFailDataTimeShow()
    { 

    }

    /// <summary>
    /// The daily cards arrive in OnDoneLoadDataDailyReward.
    /// </summary>
    public void loadDailyReward()
    {
        PoolAPI poolAPI = FindObjectOfType<PoolAPI>();
        poolAPI.ExecuteDailyReward(OnDoneLoadDataDailyReward, OnDoneLoadDataDailyReward);
    }

    /// <summary>
    /// Lays out one card per entry of the first result node, so ItemCard needs at least as many
    /// slots. Ids are compared with day as text by string.Compare. Earlier and equal ids are drawn
    /// in grey, the equal one is then redrawn in colour with the today label, and later ids get the
    /// locked sprite with the reward hidden. Example: ids d1, d2, d3 with day d2 give grey, today,
    /// locked. Gold shows when money is above zero, otherwise diamonds when jewel is. The box is
    /// queued only on Menu1.
    /// </summary>
    private void OnDoneLoadDataDailyReward(ArrayList result)
    {

        JSONNode cardsDaily = result[0] as JSONNode;

        for (int i = 0; i < cardsDaily.Count; i++)
        {
            JSONNode card = cardsDaily[i];
            string dayId = card["id"].Value;
            long money = (long)card["money"].AsDouble;
            long jewel = (long)card["jewel"].AsDouble;
            int result_ = string.Compare(dayId, day);
            //show card
            ItemCard[i].transform.GetChild(2).gameObject.SetActive(true);
            if (result_ <= 0)
            {
                ItemCard[i].transform.GetChild(0).gameObject.SetActive(true);
                ItemCard[i].GetComponent<UISprite>().spriteName = ("dailybonus1_xam");
                if (money > 0)
                {
                    ItemCard[i].transform.GetChild(0).transform.localPosition = new Vector3(24f, 43.5f, 0f);
                    ItemCard[i].transform.GetChild(0).GetComponent<UILabel>().text = CommonFunction.FormatMoney(money);
                    ItemCard[i].transform.GetChild(0).GetComponent<UILabel>().color = Color.gray;
                    ItemCard[i].transform.GetChild(0).transform.GetChild(0).GetComponent<UISprite>().spriteName= ("Gold (1)_2");
                    ItemCard[i].transform.GetChild(2).GetComponent<UISprite>().spriteName = ("gold_2_xam");
                }
                else if (jewel > 0)
                {
                    ItemCard[i].transform.GetChild(0).transform.localPosition = new Vector3(0f, 43.5f, 0f);
                    ItemCard[i].transform.GetChild(0).GetComponent<UILabel>().text = CommonFunction.FormatMoney(jewel);
                    ItemCard[i].transform.GetChild(0).GetComponent<UILabel>().color = Color.gray;
                    ItemCard[i].transform.GetChild(0).transform.GetChild(0).GetComponent<UISprite>().spriteName = ("DiamondSmall_xam");
                    ItemCard[i].transform.GetChild(2).GetComponent<UISprite>().spriteName = ("dia_1_xam");
                }
                ItemCard[i].transform.GetChild(1).GetComponent<UILabel>().text = card["name"].Value;
                //tao so le khac today
                if (result_ == 0)
                {

                    ItemCard[i].GetComponent<UISprite>().spriteName = "dailybonus1";
                    if (money > 0)
                    {
                        ItemCard[i].transform.GetChild(0).transform.localPosition = new Vector3(24f, 43.5f, 0f);
                        ItemCard[i].transform.GetChild(0).GetComponent<UILabel>().text = CommonFunction.FormatMoney(money);
                        ItemCard[i].transform.GetChild(0).GetComponent<UILabel>().color = Color.yellow;
                        ItemCard[i].transform.GetChild(0).transform.GetChild(0).GetComponent<UISprite>().spriteName = "Gold (1)";
                        ItemCard[i].transform.GetChild(2).GetComponent<UISprite>().spriteName = "gold_2";

                    }

                    else if (jewel > 0)
                    {
                        ItemCard[i].transform.GetChild(0).transform.localPosition = new Vector3(0f, 43.5f, 0f);
                        ItemCard[i].transform.GetChild(0).GetComponent<UILabel>().text = CommonFunction.FormatMoney(jewel);
                        ItemCard[i].transform.GetChild(0).GetComponent<UILabel>().color = Color.yellow;
                        ItemCard[i].transform.GetChild(0).transform.GetChild(0).GetComponent<UISprite>().spriteName = "DiamondSmall";
                        ItemCard[i].transform.GetChild(2).GetComponent<UISprite>().spriteName = "dia_1";
                    }
                    ItemCard[i].transform.GetChild(1).GetComponent<UILabel>().text = DefineLanguage.DailyLoginRewardToday[GlobalVariable.Instance.indexLanguage];
                }
                ItemCard[i].transform.GetChild(2).GetComponent<UISprite>().MakePixelPerfect();
            }
            else
            {
                ItemCard[i].GetComponent<UISprite>().spriteName = "dailybonus4";
                ItemCard[i].transform.GetChild(0).gameObject.SetActive(false);
                ItemCard[i].transform.GetChild(1).GetComponent<UILabel>().text = card["name"].Value;
                ItemCard[i].transform.GetChild(2).gameObject.SetActive(false);
            }
        }

        if (currMenu == MenuState.Menu1)
        {
            AddDialogQueue(DialogType.Reward);
            GetDialogQueue();
        }

    }

    private void OnErrorLoadDataDailyReward()
    {

    }

    /// <summary>
    /// Claims the login reward with the values kept by OnDoneLoadDataReward. The reply arrives at
    /// donenhanthuong or exceptionnhanthuong and is applied in Update.
    /// </summary>
    private void clickReward()
    {
        SoundManager.instance.PlayEfxClicked();
        ShareNetWork.centersenddata.callnhanthuong(this, day, dateid);
    }

    /// <summary>
    /// Keeps the server message for Update, which shows it and updates money and mail count.
    /// </summary>
    public void donenhanthuong(string message)
    {
        isDoneNhanthuong = true;
        this.message = message;
    }

    public void exceptionnhanthuong(string message)
    {
        isErrorNhanthuong = true;
        this.message = message;
    }

    /// <summary>
    /// Closes whichever pop-up is in front without acting on it and shows the next.
    /// </summary>
    private void closeDialog()
    {
        SoundManager.instance.PlayEfxClicked();
        RemoveDialogQueue();
        GetDialogQueue();
    }

    /// <summary>
    /// Fills the reward box title and button in the current language before the cards are shown.
    /// </summary>
    private void setLang()
    {
        Title.text = DefineLanguage.DailyLoginRewardTitle[GlobalVariable.Instance.indexLanguage];
        Button.text = DefineLanguage.DailyLoginRewardGetReward[GlobalVariable.Instance.indexLanguage];

    }

    /// <summary>
    /// Stores the invitation for Update; a later invite arriving before the dialog shows overwrites
    /// the earlier one. An empty name is shown as Player followed by the user id, and ilogin is
    /// widened from byte to int for BindDataInvite.
    /// </summary>
    public void loimoi(int userid, string nick, byte ilogin, string name, long muccuocla, string avatar)
    {
        isShowInvite = true;
        userIdInvite = userid;
        if (name == string.Empty)
        {
            userNameInvite = "Player" + userid;
        }
        else
        {
            userNameInvite = name;
        }
        muccuoclaInvite = muccuocla;
        userIdFB = nick;
        loginInvite = ilogin;
        avatarIdInvite = avatar;
    }

    /// <summary>
    /// Only raises the flag; Update pushes the screen and loads Gameplay.
    /// </summary>
    public void donexinchoi()
    {
        isDoneAcceptInvite = true;
    }
    public void exceptionxinchoi(string message)
    {
        isErrorServer = true;
        messageServer = message;
    }

    public void danhsachnguoichoi(int idtable, Player[] liplayer)
    {

    }

    public void exceptionphanhoiloimoi(string message)
    {
        isErrorServer = true;
        messageServer = message;
    }

    /// <summary>
    /// Shows the panel of the front entry and hides the other pop-ups, and an empty queue hides
    /// them all. It never dequeues, so callers remove the finished entry first with
    /// RemoveDialogQueue.
    /// </summary>
    private void GetDialogQueue()
    {
        if(queueDialog.Count > 0)
        {
            switch (queueDialog.Peek())
            {
                case DialogType.Chat:
                    panelDealsInfo.SetActive(false);
                    panelChat.SetActive(true);
                    dailyRewardBox.SetActive(false);
                    chat.ShowChat();
                    break;
                case DialogType.KM:
                    panelDealsInfo.SetActive(true);
                    panelChat.SetActive(false);
                    dailyRewardBox.SetActive(false);
                    chat.HideChat();
                    break;
                case DialogType.Reward:
                    panelDealsInfo.SetActive(false);
                    panelChat.SetActive(false);
                    dailyRewardBox.SetActive(true);
                    chat.HideChat();
                    break;

                case DialogType.MXH:
                    panelDealsInfo.SetActive(false);
                    panelChat.SetActive(false);
                    dailyRewardBox.SetActive(false);
                    chat.HideChat();
                    break;
                default:
                    break;
            }
        }
        else
        {
            chat.HideChat();
            panelDealsInfo.SetActive(false);
            panelChat.SetActive(false);
            dailyRewardBox.SetActive(false);
        }
    }

    private void AddDialogQueue(DialogType type)
    {
        queueDialog.Enqueue(type);
    }

    /// <summary>
    /// Does nothing on an empty queue, so a close handler may run after the queue has been emptied.
    /// </summary>
    private void RemoveDialogQueue()
    {
        if(queueDialog.Count > 0)
            queueDialog.Dequeue();
    }

    private void ClearQueue()
    {
        queueDialog.Clear();
    }

    /// <summary>
    /// Requests the reward list again, this time with OnDoneLoadDataMission as the callback.
    /// </summary>
    public void loadListMission()
    {
        PoolAPI poolAPI = FindObjectOfType<PoolAPI>();
        poolAPI.ExecuteReward(OnDoneLoadDataMission);
    }
    private void OnDoneLoadDataMission(ArrayList result)
    {
    }

    private void OnErrorLoadDataMission()
    {

    }

    /// <summary>
    /// Start of the second request chain: the server time decides whether this is the first login
    /// of the day, and deals and missions follow from OnDoneLoadDataTime.
    /// </summary>
    public void loadTimeSever()
    {
        PoolAPI poolAPI = FindObjectOfType<PoolAPI>();
        poolAPI.ExecuteTimeSever(OnDoneLoadDataTime);
    }
    /// <summary>
    /// Marks the first login of the day when no time is saved for this user, or when CheckOverDay
    /// finds a new day since the saved time. The time is saved again in that case. Event deals are
    /// then checked, deals reloaded and the mission list requested.
    /// </summary>
    public void OnDoneLoadDataTime(string time)
    {
        long t = 0;
        // An unparsable time leaves t at 0. The stored value is read with long.Parse, so it must
        // hold a number.
        long.TryParse(time, out t);

        if (PlayerPrefs.GetString("FirstLogin" + ShareNetWork.player.userid) == string.Empty || CommonFunction.CheckOverDay(long.Parse(PlayerPrefs.GetString("FirstLogin" + ShareNetWork.player.userid)), t))
        {
            isFirstLog = true;
            PlayerPrefs.SetString("FirstLogin" + ShareNetWork.player.userid, t + "");
        }
        else
        {
            isFirstLog = false;
        }
        CheckEvent();
        reloadDialogDeals();
        loadListMission();
    }

    /// <summary>
    /// CommonFunction.CheckConfigExChangeMailBoxAds(1) picks one of two button layouts. When it is
    /// true, the friend and message buttons sit on top and the exchange and Facebook buttons show;
    /// otherwise only the bottom friend button shows.
    /// </summary>
    private void CheckDoiQuaAndConfig()
    {
        if (CommonFunction.CheckConfigExChangeMailBoxAds(1))
        {
            buttonFriendTop.SetActive(true);
            buttonMessageTop2.SetActive(true);
            buttonFriendBot.SetActive(false);
            buttonDoiQuaBot.SetActive(true);
            buttonFB.SetActive(true);
        }
        else
        {
            buttonFriendTop.SetActive(false);
            buttonMessageTop2.SetActive(false);
            buttonFriendBot.SetActive(true);
            buttonDoiQuaBot.SetActive(false);
            buttonFB.SetActive(false);
        }
    }

    /// <summary>
    /// TutorialStatus 0 marks the tutorial as running. While it is 0, the menu buttons advance
    /// TutorialBida steps and Escape stops switching screens.
    /// </summary>
    public void AcceptViewTutorial()
    {
        dialogConfirmTutorial.SetActive(false);
        PlayerPrefs.SetInt("TutorialStatus", 0);
        TutorialBida.IsStartTut = true;
        FindObjectOfType<TutorialBida>().NextStepAndShow(1);
    }

    /// <summary>
    /// TutorialStatus 1 ends the tutorial state, which also lets OnDoneLoadDataReward start the
    /// daily reward check.
    /// </summary>
    public void CancelViewTutorial()
    {
        dialogConfirmTutorial.SetActive(false);
        PlayerPrefs.SetInt("TutorialStatus", 1);
    }
    /// <summary>
    /// Raised by updatemoney and cleared by Update after it refreshes the money labels from
    /// ShareNetWork.player.
    /// </summary>
    bool iSlotMoney = false;
    public void updatemoney()
    {
        iSlotMoney = true;
    }

}
