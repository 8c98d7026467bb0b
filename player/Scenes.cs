// The scene table: what each scene's file would hold, for the engine stand-in to build. This part:
// the login scene and the menu; the other parts sit in Scenes*.cs beside it.
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
    public static void Register()
    {
        // SoundManager and PoolAPI sit in the first scene and keep themselves alive
        // (DontDestroyOnLoad in their own Awake/Start).
        EngineHost.RegisterScene("Login",
            new SceneRoot("UserAuth", typeof(UserAuth), typeof(Language), typeof(LoginLayout)),
            new SceneRoot("SoundManager", typeof(SoundManager)),
            new SceneRoot("PoolAPI", typeof(PoolAPI)),
            MiniGameRoot(true, typeof(DiceGamesLayout)));

        EngineHost.RegisterScene("MenuGame",
            new SceneRoot("MenuGame", typeof(MenuGame), typeof(LanguageMenu))
            {
                arrays = new Dictionary<string, int>
                {
                    { "MenuGame.labelOnline", 4 },
                    { "MenuGame.listButtonMenu2", 4 },
                    { "MenuGame.ItemCard", 7 },
                }
            },
            new SceneRoot("TutorialBida", typeof(TutorialBida)),
            new SceneRoot("PublicPortal", typeof(PublicPortal)),
            new SceneRoot("MenuGameLayout", typeof(MenuGameLayout), typeof(MenuLayout)),
            new SceneRoot("MovingNotification", typeof(MovingNotification)),
            MiniGameRoot(false, typeof(DiceGamesLayout)));

        RegisterMenu();
        RegisterBilliards();
        RegisterMini();
        RegisterShop();
        RegisterDice();
        RegisterCards();
    }
}

/// <summary>
/// The login scene's layout, as its scene file would place it: Language's labels and UserAuth's
/// inputs sit inside the panel they belong to, so hiding a panel hides them.
/// </summary>
public class LoginLayout : MonoBehaviour
{
    void Awake()
    {
        UserAuth auth = GetComponent<UserAuth>();
        Language lang = GetComponent<Language>();
        Scenes.PlaceInto(auth.panelStart, lang.startLoginButtonPlay, lang.startLoginButtonLoginNormal, lang.startLoginButtonLoginFB,
            lang.startLoginButtonRegister, lang.startLoginLabelHelp);
        Scenes.PlaceInto(auth.panelLogin, lang.labelLoginTitle, lang.labelLoginUserName, lang.labelLoginPassword, lang.labelLoginPHUserName,
            lang.labelLoginPHPassword, lang.labelLoginRememberPw, lang.labelLoginLosePw, lang.labelLoginBtLogin, lang.labelLoginBtRegister,
            auth.inputLoginUserName, auth.inputLoginPassword, auth.toggleRemember);
        Scenes.PlaceInto(auth.panelRegister, lang.labelRegRegisterTitle, lang.labelRegUserName, lang.labelRegPassword, lang.labelRegRepassword,
            lang.labelRegEmail, lang.labelPHRegUserName, lang.labelPHRegPassword, lang.labelPHRegRepassword, lang.labelPHRegEmail,
            lang.labelRegRegister, auth.inputRegUserName, auth.inputRegPassword, auth.inputRegRepassword, auth.inputRegEmail);
        Scenes.PlaceInto(auth.panelReset, lang.labelResetPwUserName, lang.labelResetPwEmail, lang.labelResetPwPHUserName, lang.labelResetPwPHEmail,
            lang.labelResetPwTitle, lang.labelResetPwReset, auth.inputResetUserName, auth.inputResetEmail);
        Scenes.PlaceInto(auth.dialogQuit, lang.labelDialogWarningQuitGame, lang.labelDialogButtonQuitGame, lang.labelDialogButtonCancel);
        Scenes.PlaceInto(auth.panelUpdate, auth.labelUpdateLink);
    }
}

/// <summary>MenuGame as its scene file would lay it out: the reconnect panel is PublicPortal's hidden panelconnect.</summary>
public class MenuGameLayout : MonoBehaviour
{
    void Awake()
    {
        PublicPortal portal = FindObjectOfType<PublicPortal>();
        Scenes.PlaceHidden<ReconnectPortal>(portal.panelconnect).panelconnect = portal.panelconnect;
    }
}
