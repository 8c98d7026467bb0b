using UnityEngine;
using System;
using System.Collections.Generic;
using socketplugin;
using SimpleJSON;
using Facebook.Unity;

/// <summary>
/// Runs the login scene: the start panel (play now as guest, own account, Facebook, register),
/// the account form, the register and password-reset forms and the quit dialog. Every request is
/// a command 1 send that only goes out once the UDP link is up, so the chosen send is repeated
/// from Update until the link reaches state 3. The server's replies arrive on the socket thread
/// through the listener methods, which only store the result and raise a flag; Update acts on it.
/// </summary>
public class UserAuth : MonoBehaviour, loginListener, updateversionListener
{
    public enum LoginType
    {
        Facebook,
        ZalraVan,
        Guest,
    }

    /// <summary>
    /// The account kind of the current login. MenuGame overwrites it with the kind picked in
    /// settings before coming back here.
    /// </summary>
    public static LoginType loginType = LoginType.Guest;
    /// <summary>
    /// Set by MenuGame when the player picked another account kind in settings: that kind's login
    /// starts at once instead of the saved auto-login.
    /// </summary>
    public static bool isRelogin = false;

    public GameObject panelStart;
    public GameObject panelLogin;
    public GameObject panelRegister;
    public GameObject panelReset;
    public GameObject dialogQuit;
    public GameObject panelUpdate;

    public UIInput inputLoginUserName;
    public UIInput inputLoginPassword;
    public UIToggle toggleRemember;
    public UIInput inputRegUserName;
    public UIInput inputRegPassword;
    public UIInput inputRegRepassword;
    public UIInput inputRegEmail;
    public UIInput inputResetUserName;
    public UIInput inputResetEmail;
    public UILabel labelUpdateLink;

    public NotiMessage notiMessage;
    public PanelLoading panelLoading;

    /// <summary>
    /// The send waiting for the link; null when nothing is waiting.
    /// </summary>
    private Action pendingSend;
    private LoginType requestType;
    private bool isRegister = false;
    private float timeRetry = 0f;
    private float timeRequest = 0f;
    private bool isWaitingReply = false;

    // Set on the socket thread, read in Update.
    private bool isDoneLogin = false;
    private string sceneAfterLogin = string.Empty;
    private bool isErrorLogin = false;
    private string messageLogin = string.Empty;
    private bool isUpdateVersion = false;
    private string linkUpdate = string.Empty;

    private string sceneToLoad = null;
    private bool isDoneLoadData = false;
    private float timeLeave = 0f;

    /// <summary>
    /// Warms the PlayerPrefs caches the menu reads, then picks what to show: the lock notice when
    /// the account was locked, a re-login of the kind chosen in settings, the saved auto-login, the
    /// account form when the way back says so (22), or the start panel.
    /// </summary>
    void Start()
    {
        FindObjectOfType<PoolAPI>().LoadDataToPrefs();
        inputLoginUserName.value = PlayerPrefs.GetString("UserName");
        inputLoginPassword.value = PlayerPrefs.GetString("Password");
        toggleRemember.value = PlayerPrefs.GetString("UserName") != string.Empty;
        ShowPanel(panelStart);
        if (ShareNetWork.islocktaikhoan)
        {
            notiMessage.ShowNotification(ShareNetWork.messlocktaikhoan);
        }
        else if (isRelogin)
        {
            isRelogin = false;
            switch (loginType)
            {
                case LoginType.Facebook:
                    ButtonLoginFB();
                    break;
                case LoginType.Guest:
                    ButtonPlayNow();
                    break;
                default:
                    ShowPanel(panelLogin);
                    break;
            }
        }
        else if (PlayerPrefs.GetString("LoginTypeAuto") == LoginType.Guest.ToString())
        {
            ButtonPlayNow();
        }
        else if (PlayerPrefs.GetString("LoginTypeAuto") == LoginType.Facebook.ToString())
        {
            ButtonLoginFB();
        }
        else if (PlayerPrefs.GetString("LoginTypeAuto") == LoginType.ZalraVan.ToString() && PlayerPrefs.GetString("Password") != string.Empty)
        {
            ButtonLogin();
        }
        else if (NavgatorScreen.PeekScreen() == 22)
        {
            ShowPanel(panelLogin);
        }
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (panelStart.activeSelf)
            {
                dialogQuit.SetActive(!dialogQuit.activeSelf);
            }
            else
            {
                ShowPanel(panelStart);
            }
        }
        // A login send goes out only in link state 3; before that the same call starts the
        // connection, so it is repeated until the link is up.
        if (pendingSend != null && Time.time >= timeRetry)
        {
            timeRetry = Time.time + 0.2f;
            bool isConnected = ShareNetWork.session.iconnectudp == 3;
            pendingSend();
            if (isConnected)
            {
                pendingSend = null;
            }
        }
        if (isWaitingReply && Time.time - timeRequest > 15f)
        {
            isWaitingReply = false;
            pendingSend = null;
            panelLoading.StopLoad();
            notiMessage.ShowNotification(DefineLanguage.LoginDisconnect[GlobalVariable.Instance.indexLanguage]);
        }
        if (isUpdateVersion)
        {
            isUpdateVersion = false;
            isWaitingReply = false;
            panelLoading.StopLoad();
            labelUpdateLink.text = linkUpdate;
            ShowPanel(null);
            panelUpdate.SetActive(true);
        }
        if (isErrorLogin)
        {
            isErrorLogin = false;
            isWaitingReply = false;
            panelLoading.StopLoad();
            notiMessage.ShowNotification(messageLogin);
        }
        if (isDoneLogin)
        {
            isDoneLogin = false;
            isWaitingReply = false;
            SaveLogin();
            if (isRegister)
            {
                notiMessage.ShowNotification(DefineLanguage.RegisterSuccess[GlobalVariable.Instance.indexLanguage]);
                timeLeave = Time.time + 3f;
            }
            sceneToLoad = sceneAfterLogin;
            FindObjectOfType<PoolAPI>().LoadDataToPrefsByUserId(OnDoneLoadDataByUserId);
        }
        // The menu parses the room list and the avatar list in its Start, so both must be cached.
        if (sceneToLoad != null && isDoneLoadData && Time.time >= timeLeave
            && PlayerPrefs.GetString("listInviteData") != string.Empty && PlayerPrefs.GetString("avataData") != string.Empty)
        {
            panelLoading.StopLoad();
            AutoFade.LoadLevel(sceneToLoad, 0.5f, 0.2f, Color.clear);
            sceneToLoad = null;
        }
    }

    private void OnDoneLoadDataByUserId(string result)
    {
        isDoneLoadData = true;
    }

    /// <summary>
    /// The kind that just logged in becomes the current one and the auto-login of the next start.
    /// An own account is auto-logged in only with a remembered password.
    /// </summary>
    private void SaveLogin()
    {
        loginType = requestType;
        PlayerPrefs.SetString("LoginTypeAuto", loginType.ToString());
        if (loginType == LoginType.ZalraVan)
        {
            if (toggleRemember.value)
            {
                PlayerPrefs.SetString("UserName", isRegister ? inputRegUserName.value : inputLoginUserName.value);
                PlayerPrefs.SetString("Password", isRegister ? inputRegPassword.value : inputLoginPassword.value);
            }
            else
            {
                PlayerPrefs.SetString("UserName", string.Empty);
                PlayerPrefs.SetString("Password", string.Empty);
                PlayerPrefs.SetString("LoginTypeAuto", string.Empty);
            }
        }
    }

    private void SendWhenConnected(LoginType type, bool register, Action send)
    {
        requestType = type;
        isRegister = register;
        pendingSend = send;
        timeRetry = 0f;
        timeRequest = Time.time;
        isWaitingReply = true;
        panelLoading.StartLoading();
    }

    private void ShowPanel(GameObject panel)
    {
        panelStart.SetActive(panel == panelStart);
        panelLogin.SetActive(panel == panelLogin);
        panelRegister.SetActive(panel == panelRegister);
        panelReset.SetActive(panel == panelReset);
        dialogQuit.SetActive(false);
        panelUpdate.SetActive(false);
    }

    #region START PANEL
    public void ButtonPlayNow()
    {
        SoundManager.instance.PlayEfxClicked();
        SendWhenConnected(LoginType.Guest, false, () =>
        {
            ShareNetWork.centersenddata.callsendloginguest(this, this, SystemInfo.deviceUniqueIdentifier);
        });
    }

    public void ButtonLoginNormal()
    {
        SoundManager.instance.PlayEfxClicked();
        ShowPanel(panelLogin);
    }

    public void ButtonRegister()
    {
        SoundManager.instance.PlayEfxClicked();
        ShowPanel(panelRegister);
    }

    /// <summary>
    /// Initialises the SDK once, then signs in with read permissions; only a signed-in user is
    /// asked the graph for /me, which gives the Facebook id (the server's nick, used for the avatar
    /// URL) and the name. A failed or cancelled sign-in shows the failure notice.
    /// </summary>
    public void ButtonLoginFB()
    {
        SoundManager.instance.PlayEfxClicked();
        if (FB.IsInitialized)
        {
            LogInFacebook();
        }
        else
        {
            FB.Init(LogInFacebook);
        }
    }

    private void LogInFacebook()
    {
        FB.LogInWithReadPermissions(new List<string> { "public_profile" }, OnFacebookLogin);
    }

    private void OnFacebookLogin(ILoginResult result)
    {
        if (result == null || result.Cancelled || !string.IsNullOrEmpty(result.Error))
        {
            notiMessage.ShowNotification(DefineLanguage.NotifyLoginFBFail[GlobalVariable.Instance.indexLanguage]);
            return;
        }
        FB.API("/me?fields=id,name", HttpMethod.GET, OnFacebookMe);
    }

    private void OnFacebookMe(IGraphResult result)
    {
        if (result == null || result.Cancelled || !string.IsNullOrEmpty(result.Error))
        {
            notiMessage.ShowNotification(DefineLanguage.NotifyLoginFBFail[GlobalVariable.Instance.indexLanguage]);
            return;
        }
        JSONNode me = JSONNode.Parse(result.RawResult);
        string nick = me["id"].Value;
        string name = me["name"].Value;
        SendWhenConnected(LoginType.Facebook, false, () =>
        {
            ShareNetWork.centersenddata.callsendloginfacebook(this, this, SystemInfo.deviceUniqueIdentifier, nick, name);
        });
    }

    public void ButtonBack()
    {
        SoundManager.instance.PlayEfxClicked();
        ShowPanel(panelStart);
    }
    #endregion

    #region FORMS
    public void ButtonLogin()
    {
        SoundManager.instance.PlayEfxClicked();
        string userName = inputLoginUserName.value;
        string password = inputLoginPassword.value;
        string message = ValidInput.ValidLengthUserName(userName);
        if (message == string.Empty)
        {
            message = ValidInput.ValidPassword(password);
        }
        if (message != string.Empty)
        {
            notiMessage.ShowNotification(message);
            return;
        }
        SendWhenConnected(LoginType.ZalraVan, false, () =>
        {
            ShareNetWork.centersenddata.callsendloginzalravan(this, this, SystemInfo.deviceUniqueIdentifier, userName, password);
        });
    }

    public void ButtonLostPassword()
    {
        SoundManager.instance.PlayEfxClicked();
        ShowPanel(panelReset);
    }

    public void ButtonSendRegister()
    {
        SoundManager.instance.PlayEfxClicked();
        string userName = inputRegUserName.value;
        string password = inputRegPassword.value;
        string email = inputRegEmail.value;
        string message = ValidInput.ValidLengthUserName(userName);
        if (message == string.Empty)
        {
            message = ValidInput.ValidPassword(password);
        }
        if (message == string.Empty && password != inputRegRepassword.value)
        {
            message = DefineLanguage.NotifyRePassWrong[GlobalVariable.Instance.indexLanguage];
        }
        if (message == string.Empty && !ValidInput.ValidEmail(email))
        {
            message = email == string.Empty ? DefineLanguage.NotifyEmailBlank[GlobalVariable.Instance.indexLanguage] : DefineLanguage.NotifyWrongEmail[GlobalVariable.Instance.indexLanguage];
        }
        if (message != string.Empty)
        {
            notiMessage.ShowNotification(message);
            return;
        }
        SendWhenConnected(LoginType.ZalraVan, true, () =>
        {
            ShareNetWork.centersenddata.callsendregisterzalravan(this, this, SystemInfo.deviceUniqueIdentifier, userName, password, email);
        });
    }

    public void ButtonSendReset()
    {
        SoundManager.instance.PlayEfxClicked();
        string userName = inputResetUserName.value;
        string email = inputResetEmail.value;
        string message = ValidInput.ValidLengthUserName(userName);
        if (message == string.Empty && !ValidInput.ValidEmail(email))
        {
            message = email == string.Empty ? DefineLanguage.NotifyEmailBlank[GlobalVariable.Instance.indexLanguage] : DefineLanguage.NotifyWrongEmail[GlobalVariable.Instance.indexLanguage];
        }
        if (message != string.Empty)
        {
            notiMessage.ShowNotification(message);
            return;
        }
        SendWhenConnected(LoginType.ZalraVan, false, () =>
        {
            ShareNetWork.centersenddata.callsendlaylaimatkhauzalravan(this, this, userName, email, SystemInfo.deviceModel);
        });
    }
    #endregion

    #region DIALOGS
    public void ButtonQuitGame()
    {
        Application.Quit();
    }

    public void ButtonCancelQuit()
    {
        SoundManager.instance.PlayEfxClicked();
        dialogQuit.SetActive(false);
    }

    public void ButtonUpdate()
    {
        Application.OpenURL(linkUpdate);
    }
    #endregion

    #region LISTENER (socket thread)
    public void doneloginvaomenu()
    {
        sceneAfterLogin = "MenuGame";
        isDoneLogin = true;
    }

    public void donelogindoivaoban()
    {
        sceneAfterLogin = "Gameplay";
        isDoneLogin = true;
    }

    /// <summary>
    /// gameid 0 is the Tien Len table, 1 the Lieng table.
    /// </summary>
    public void donelogindoivaobangamecard(int gameid)
    {
        sceneAfterLogin = gameid == 1 ? "LiengLarge" : "TienLenMienNamLarge";
        isDoneLogin = true;
    }

    public void exceptionlogin(String message)
    {
        messageLogin = message;
        isErrorLogin = true;
    }

    public void doneupdateversion(String linkupdate)
    {
        linkUpdate = linkupdate;
        isUpdateVersion = true;
    }
    #endregion
}
