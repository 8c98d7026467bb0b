// The jobs, run as the player runs them: UserAuth's buttons in scene "Login", MenuGame after it.
using socketplugin;
using UnityEngine;
using Xunit;

public class LoginTests
{
    /// <summary>
    /// Picks the current language's entry from a per-language text array, using
    /// GlobalVariable.Instance.indexLanguage as the index.
    /// </summary>
    static string Lang(string[] texts) { return texts[GlobalVariable.Instance.indexLanguage]; }

    /// <summary>
    /// Creates a server account under "user:" plus the name, with Nick and Name both set to that
    /// name, so the menu can be checked by it.
    /// </summary>
    static GameServer.Account Account(Harness h, string user, string password, string email)
    {
        GameServer.Account a = h.Server.CreateAccount("user:" + user, 1);
        a.Nick = a.Name = user;
        a.Password = password;
        a.Email = email;
        return a;
    }

    /// <summary>
    /// Waits until UserAuth's notice label holds exactly the text, then also requires it among the
    /// visible labels, so it is shown and not only set.
    /// </summary>
    static void Notice(Harness h, string text)
    {
        Assert.True(h.RunUntil(() => h.Find<UserAuth>().notiMessage.label.text == text), h.Show());
        Assert.Contains(text, h.Show());
    }

    [Fact]
    public void Start_ShowsStartPanel()
    {
        using (Harness h = new Harness())
        {
            UserAuth auth = h.Find<UserAuth>();
            Assert.Equal("Login", h.Scene);
            // At start only the start panel is open.
            Assert.True(auth.panelStart.activeInHierarchy);
            Assert.False(auth.panelLogin.activeInHierarchy || auth.panelRegister.activeInHierarchy || auth.panelReset.activeInHierarchy);
            Assert.Contains(Lang(DefineLanguage.BGLoginPlay), h.Show("UserAuth"));
        }
    }

    [Fact]
    public void PlayNowAsGuest_MenuShowsServerProfile()
    {
        using (Harness h = new Harness())
        {
            // The guest account is keyed to the harness's device id. The menu must then show its
            // level from 5 000 xp through GetLevel, and its gold and jewels through FormatMoney.
            GameServer.Account a = h.Server.CreateAccount("guest:" + h.DeviceId, 0);
            a.Name = "Guest Tester";
            a.Money = 1234567;
            a.Jewel = 89;
            a.Xp = 5000;
            h.Do("call UserAuth.ButtonPlayNow");
            Assert.True(h.RunUntil(() => h.Scene == "MenuGame" && h.Find<MenuGame>().labelAccName.text == "Guest Tester"), h.Show());
            MenuGame menu = h.Find<MenuGame>();
            Assert.Equal(CommonFunction.GetLevel(5000).ToString(), menu.labelLevel.text);
            Assert.Equal(CommonFunction.FormatMoney(1234567), menu.labelGold.text);
            Assert.Equal(CommonFunction.FormatMoney(89), menu.labelDiamond.text);
        }
    }

    [Fact]
    public void Register_LogOutFromSettings_LogInAgain()
    {
        using (Harness h = new Harness())
        {
            h.Do("call UserAuth.ButtonRegister");
            h.Do("set UserAuth.inputRegUserName tester1");
            h.Do("set UserAuth.inputRegPassword secret1");
            h.Do("set UserAuth.inputRegRepassword secret1");
            h.Do("set UserAuth.inputRegEmail tester1@example.com");
            h.Do("call UserAuth.ButtonSendRegister");
            // A successful registration shows its notice and then logs straight into the menu
            // under the new name.
            Notice(h, Lang(DefineLanguage.RegisterSuccess));
            Assert.True(h.RunUntil(() => h.Scene == "MenuGame" && h.Find<MenuGame>().labelAccName.text == "tester1"), h.Show());

            h.Do("call MenuGame.Setting");
            // Opens the logout panel, checked at once without running frames; AcceptLogOut then
            // returns to Login with the login panel open.
            h.Do("call MenuGame.ButtonZalraVanAcc");
            Assert.True(h.Find<MenuGame>().panelLogout.activeSelf);
            h.Do("call MenuGame.AcceptLogOut");
            Assert.True(h.RunUntil(() => h.Scene == "Login" && h.Find<UserAuth>().panelLogin.activeInHierarchy), h.Show());

            h.Do("set UserAuth.inputLoginUserName tester1");
            h.Do("set UserAuth.inputLoginPassword secret1");
            h.Do("call UserAuth.ButtonLogin");
            Assert.True(h.RunUntil(() => h.Scene == "MenuGame" && h.Find<MenuGame>().labelAccName.text == "tester1"), h.Show());
        }
    }

    [Fact]
    public void LogIn_WrongPasswordShowsServerMessage_EmptyNameShowsFormMessage()
    {
        using (Harness h = new Harness())
        {
            Account(h, "tester2", "secret2", "");
            h.Do("call UserAuth.ButtonLoginNormal");
            // "set" with no value empties the name, and the form's own length message for ""
            // appears.
            h.Do("set UserAuth.inputLoginUserName");
            h.Do("set UserAuth.inputLoginPassword secret2");
            h.Do("call UserAuth.ButtonLogin");
            Notice(h, ValidInput.ValidLengthUserName(""));

            h.Do("set UserAuth.inputLoginUserName tester2");
            // A wrong password shows the server's "WrongPassword" text in the client's language,
            // and the scene stays Login.
            h.Do("set UserAuth.inputLoginPassword wrong22");
            h.Do("call UserAuth.ButtonLogin");
            Notice(h, h.Server.Text(ShareNetWork.gamelanguage, "WrongPassword"));
            Assert.Equal("Login", h.Scene);
        }
    }

    [Fact]
    public void RecoverPassword_ShowsServerAnswer()
    {
        using (Harness h = new Harness())
        {
            Account(h, "tester3", "secret3", "tester3@example.com");
            h.Do("call UserAuth.ButtonLoginNormal");
            h.Do("call UserAuth.ButtonLostPassword");
            h.Do("set UserAuth.inputResetUserName tester3");
            h.Do("set UserAuth.inputResetEmail tester3@example.com");
            h.Do("call UserAuth.ButtonSendReset");
            // The reset answer is the server's "PasswordSent" text.
            Notice(h, h.Server.Text(ShareNetWork.gamelanguage, "PasswordSent"));
        }
    }

    [Fact]
    public void LogInWithFacebook_ShowsRefusal()
    {
        using (Harness h = new Harness())
        {
            h.Do("call UserAuth.ButtonLoginFB");
            // The Facebook SDK is initialised, yet the login ends in the refusal notice and stays
            // on Login.
            Assert.True(Facebook.Unity.FB.IsInitialized);
            Notice(h, Lang(DefineLanguage.NotifyLoginFBFail));
            Assert.Equal("Login", h.Scene);
        }
    }

    [Fact]
    public void StartAgainWithLoginTypeAutoSaved_LogsInWithoutTap()
    {
        using (Harness h = new Harness())
        {
            Account(h, "tester4", "secret4", "");
            // The saved login type, name and password must survive Restart, after which the
            // program logs in without a tap.
            PlayerPrefs.SetString("LoginTypeAuto", UserAuth.LoginType.ZalraVan.ToString());
            PlayerPrefs.SetString("UserName", "tester4");
            PlayerPrefs.SetString("Password", "secret4");
            h.Restart();
            Assert.True(h.RunUntil(() => h.Scene == "MenuGame" && h.Find<MenuGame>().labelAccName.text == "tester4"), h.Show());
        }
    }

    [Fact]
    public void OldVersion_ShowsUpdateNotice()
    {
        using (Harness h = new Harness())
        {
            h.Server.OldVersion = true;
            h.Do("call UserAuth.ButtonPlayNow");
            UserAuth auth = h.Find<UserAuth>();
            // The update panel is still closed right after the tap. It opens only once the
            // server's answer fills the download link, replacing the start panel.
            Assert.False(auth.panelUpdate.activeInHierarchy);
            Assert.True(h.RunUntil(() => auth.labelUpdateLink.text == h.Server.HttpRoot + "download/bida.apk"), h.Show());
            Assert.True(auth.panelUpdate.activeInHierarchy);
            Assert.False(auth.panelStart.activeInHierarchy);
            Assert.Equal("Login", h.Scene);
        }
    }
}
