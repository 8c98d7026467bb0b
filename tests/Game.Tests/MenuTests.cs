// The jobs, run as the player runs them: a guest (or own account) logs in, then MenuGame's
// buttons and the screens they open (InfoAcc, Friend, MailBox, Ranking, Help), against the stand-in server.
using System.Linq;
using System.Reflection;
using socketplugin;
using UnityEngine;
using Xunit;

/// <summary>
/// Drives the menu scenes end to end through a Harness. Each test logs in, then works the client
/// with h.Do commands ("call", "set", "key"). It waits on scene names and label texts with
/// h.RunUntil, passing h.Show() so the screen dump becomes the failure message. Server accounts are
/// created and edited directly on h.Server, and some server calls run under h.Server.Gate.
/// Assertions check both the client's labels and the server account, so a change has to reach both
/// sides. Login, Other and the tests share state through PlayerPrefs, ShareNetWork.player and
/// GlobalVariable, which the tests also set and read directly.
/// </summary>
public class MenuTests
{
    /// <summary>
    /// Picks the entry of a DefineLanguage text array at the current language index, so expected
    /// strings follow whichever language GlobalVariable holds.
    /// </summary>
    static string Lang(string[] texts) { return texts[GlobalVariable.Instance.indexLanguage]; }

    /// <summary>Logs in as the device's guest (tutorial already declined unless asked) and waits for the menu.</summary>
    static GameServer.Account Login(Harness h, bool tutorialDone = true)
    {
        // When tutorialDone is false the stored TutorialStatus is left as the caller arranged it,
        // so a test can bring up the tutorial prompt itself.
        if (tutorialDone) PlayerPrefs.SetInt("TutorialStatus", 1);
        // The account is keyed by "guest:" plus the harness's DeviceId, which is the account
        // ButtonPlayNow is expected to reach.
        GameServer.Account a = h.Server.CreateAccount("guest:" + h.DeviceId, 0);
        a.Nick = "guest" + a.UserId;
        a.Name = "Menu Tester";
        h.Do("call UserAuth.ButtonPlayNow");
        // The wait ends only when MenuGame shows this account's Name, so it proves the login
        // reached the account just created and not some earlier session.
        Assert.True(h.RunUntil(() => h.Scene == "MenuGame" && h.Find<MenuGame>().labelAccName.text == "Menu Tester"), h.Show());
        return a;
    }

    static GameServer.Account Other(Harness h, string name)
    {
        // The second account is keyed by "user:" plus the lowercased name, with nick and display
        // name both set to name, for tests that need an inviter, friend or rival.
        GameServer.Account o = h.Server.CreateAccount("user:" + name.ToLowerInvariant(), 1);
        o.Nick = o.Name = name;
        return o;
    }

    static bool Shows(Harness h, string text) { return h.Show().Contains(text); }

    [Fact]
    public void Menu_ProfileStrip_OnlineCounts_RoomChoice()
    {
        using (Harness h = new Harness())
        {
            GameServer.Account a = Login(h);
            MenuGame menu = h.Find<MenuGame>();
            // labelOnline is filled after login, so the test waits for its first label to start
            // with the localized online prefix. Gold is compared through
            // CommonFunction.FormatMoney so the expected text uses the client's own formatting.
            Assert.True(h.RunUntil(() => menu.labelOnline[0].text.StartsWith(Lang(DefineLanguage.MenuOnline))), h.Show());
            Assert.Equal(CommonFunction.FormatMoney(a.Money), menu.labelGold.text);

            // No wait follows these two calls, so the notice has to be shown by the calls
            // themselves, while the scene stays MenuGame.
            h.Do("call MenuGame.ButtonMenu11");
            h.Do("call MenuGame.ButtonMenu24");
            Assert.True(menu.notiMessage.label.gameObject.activeSelf && menu.notiMessage.label.text != "", h.Show());
            Assert.Equal("MenuGame", h.Scene);

            // ButtonMenu21 must lead to ChonPhong with the player's bigroomid at 0.
            h.Do("call MenuGame.ButtonMenu21");
            Assert.True(h.RunUntil(() => h.Scene == "ChonPhong"), h.Show());
            Assert.Equal(0, ShareNetWork.player.bigroomid);
        }
    }

    [Fact]
    public void Invite_ShowsInviter_AcceptLoadsGameplay()
    {
        using (Harness h = new Harness())
        {
            GameServer.Account me = Login(h);
            GameServer.Account from = Other(h, "Inviter");
            // Picks a table in big room 0 with Status 0 and more than one empty seat, leaving room
            // for two players. First throws if the server holds no such table.
            GameServer.BidaTable table = h.Server.BidaTables.First(t => t.BigRoom == 0 && t.Status == 0 && t.Seats.Count(s => s == null) > 1);
            // The invite is pushed from the test thread while holding the server's Gate lock, the
            // lock that guards the server's state.
            lock (h.Server.Gate) h.Server.AskToTable(from, me, table);
            Assert.True(h.RunUntil(() => h.Find<MenuGame>().messageInvite.text.Contains("Inviter")), h.Show());
            h.Do("call MenuGame.AcceptInvite");
            Assert.True(h.RunUntil(() => h.Scene == "Gameplay"), h.Show());
        }
    }

    [Fact]
    public void Invite_AcceptAfterItIsGone_ShowsNotice()
    {
        using (Harness h = new Harness())
        {
            Login(h);
            // AcceptInvite is pressed with no invite ever sent, which models an invite that is
            // gone. The client must show a notice and stay in MenuGame instead of loading a table.
            h.Do("call MenuGame.AcceptInvite");
            MenuGame menu = h.Find<MenuGame>();
            Assert.True(h.RunUntil(() => menu.notiMessage.label.gameObject.activeSelf && menu.notiMessage.label.text != ""), h.Show());
            Assert.Equal("MenuGame", h.Scene);
        }
    }

    [Fact]
    public void MailBadge_DailyRewardClaim_Deals_TutorialPrompt()
    {
        using (Harness h = new Harness())
        {
            // isFirstConfirmTut is a private static on MenuGame, so it is set by reflection. Being
            // static, a scene load does not reset it, so each block that depends on it sets it
            // again.
            typeof(MenuGame).GetField("isFirstConfirmTut", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, true);
            PlayerPrefs.SetInt("TutorialStatus", 1);
            GameServer.Account a = Login(h, false);
            MenuGame menu = h.Find<MenuGame>();
            // Both conditions are polled together: the mail icon must switch to the "thongbaoco"
            // sprite, and the daily reward box must be open before the claim.
            Assert.True(h.RunUntil(() => menu.mailBox.spriteName == "thongbaoco" && menu.dailyRewardBox.activeSelf), h.Show());
            long gold = a.Money;
            // clickReward is invoked with SendMessage rather than h.Do. The claim must raise both
            // the label and the server account by 5000 over the gold read before the click.
            menu.SendMessage("clickReward");
            Assert.True(h.RunUntil(() => menu.labelGold.text == CommonFunction.FormatMoney(gold + 5000)), h.Show());
            Assert.Equal(gold + 5000, a.Money);

            h.Do("call MenuGame.DataDealsButton");
            // The deals panel shows "Nạp lần đầu" first, and closing it brings up "Sự kiện tháng".
            // So closeDeals moves on to the next deal rather than only hiding the panel.
            Assert.True(h.RunUntil(() => menu.panelDealsInfo.activeSelf && menu.titleDeals.text == "Nạp lần đầu"), h.Show());
            h.Do("call MenuGame.closeDeals");
            Assert.True(h.RunUntil(() => menu.panelDealsInfo.activeSelf && menu.titleDeals.text == "Sự kiện tháng"), h.Show());
            h.Do("call MenuGame.callGetDeals");                  // a link: the player stays in the menu
            Assert.False(menu.panelDealsInfo.activeSelf);
            h.Do("call MenuGame.DataDealsButton");               // and the deals still open
            Assert.True(h.RunUntil(() => menu.panelDealsInfo.activeSelf && menu.titleDeals.text == "Nạp lần đầu"), h.Show());
            h.Do("call MenuGame.callGetDeals");
            // On the first deal, callGetDeals loads Shop. After a short run the shop's gold
            // purchase panel must be open.
            Assert.True(h.RunUntil(() => h.Scene == "Shop"), h.Show());
            h.Run(0.1f);
            Assert.True(h.Find<ShopGame>().panelBuyGoldDetail.activeSelf, h.Show());
        }
        using (Harness h = new Harness())
        {
            typeof(MenuGame).GetField("isFirstConfirmTut", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, true);
            Login(h, false);
            MenuGame menu = h.Find<MenuGame>();
            // With the flag set again, the tutorial confirmation dialog must be open as soon as
            // the menu shows. Cancelling it must close the dialog and store TutorialStatus 1.
            Assert.True(menu.dialogConfirmTutorial.activeSelf);
            h.Do("call MenuGame.CancelViewTutorial");
            Assert.False(menu.dialogConfirmTutorial.activeSelf);
            Assert.Equal(1, PlayerPrefs.GetInt("TutorialStatus"));

            // A stored ad waits on the day's first visit, which shows the day's deals; the next
            // visit shows the ad's deal, here none, as the server's list holds no "qcX".
            ShareNetWork.player.liquangcao.Add(new quangcao("qcX", 1));
            // The FirstLogin entry is keyed by user id. Writing an empty string to it resets the
            // day's first visit before the two passes below.
            PlayerPrefs.SetString("FirstLogin" + ShareNetWork.player.userid, string.Empty);
            // Each pass leaves MenuGame for Help and comes back. The menu is looked up again after
            // each return because the earlier object belonged to the scene that was left.
            for (int visit = 0; visit < 2; visit++)
            {
                h.Do("call MenuGame.FeedBack");
                Assert.True(h.RunUntil(() => h.Scene == "Help"), h.Show());
                h.Do("call HelpIntro.ButtonBack");
                Assert.True(h.RunUntil(() => h.Scene == "MenuGame"), h.Show());
                menu = h.Find<MenuGame>();
                Assert.True(h.RunUntil(() => visit == 0 ? menu.titleDeals.text == "Nạp lần đầu"    // queued behind the daily reward
                    : ShareNetWork.player.liquangcao.Count == 0), h.Show());
                // 1 - visit gives both expected counts: on pass 0 the ad is still queued (1), and
                // on pass 1 it has been taken (0).
                Assert.Equal(1 - visit, ShareNetWork.player.liquangcao.Count);
            }
        }
    }

    [Fact]
    public void GlobalChat_Suggestions_Send_Receive()
    {
        using (Harness h = new Harness())
        {
            Login(h);
            h.Do("call MenuGame.ButtonChat");
            // Before anything is sent, the chat must already show the suggestion "Xin chào mọi
            // người!".
            Assert.True(h.RunUntil(() => h.Show("Chat").Contains("Xin chào mọi người!")), h.Show("Chat"));
            h.Do("set Chat.inputChatBox hello table");
            // The typed text is expected to appear in the chat once ResetTable is called.
            h.Do("call Chat.ResetTable");
            // A message from another user is injected by calling the server's SendChat handler
            // directly with the form values userid, nick and message, under Gate.
            GameServer.HttpArgs other = new GameServer.HttpArgs();
            other.Values["userid"] = "77";
            other.Values["nick"] = "Someone";
            other.Values["message"] = "hi from someone";
            lock (h.Server.Gate) h.Server.Http["SendChat"](other);
            // Both the injected message and the player's own message must be in the chat dump.
            Assert.True(h.RunUntil(() => h.Show("Chat").Contains("hi from someone") && h.Show("Chat").Contains("hello table")), h.Show("Chat"));
        }
    }

    [Fact]
    public void Settings_Password_Email_Phone_Sound_LogOutCancel()
    {
        using (Harness h = new Harness())
        {
            // The account gets a password so the form login works and so the old password can be
            // entered when it is changed.
            GameServer.Account a = h.Server.CreateAccount("user:settingsuser", 1);
            a.Nick = a.Name = "settingsuser";
            a.Password = "pass1";
            a.Email = "old@example.com";
            PlayerPrefs.SetInt("TutorialStatus", 1);
            h.Do("call UserAuth.ButtonLoginNormal");
            h.Do("set UserAuth.inputLoginUserName settingsuser");
            h.Do("set UserAuth.inputLoginPassword pass1");
            h.Do("call UserAuth.ButtonLogin");
            Assert.True(h.RunUntil(() => h.Scene == "MenuGame" && h.Find<MenuGame>().labelAccName.text == "settingsuser"), h.Show());
            MenuGame menu = h.Find<MenuGame>();
            h.Do("call MenuGame.Setting");

            h.Do("call MenuGame.ButtonPassword");
            h.Do("set MenuGame.inputOldPw pass1");
            h.Do("set MenuGame.inputNewPw pass2");
            h.Do("set MenuGame.inputReNewPw other");
            h.Do("call MenuGame.ChangePassWord");
            // The mismatched repeat must be rejected at once with NotifyRePassWrong; there is no
            // wait before the check.
            Assert.Equal(Lang(DefineLanguage.NotifyRePassWrong), menu.notiMessage.label.text);
            h.Do("set MenuGame.inputReNewPw pass2");
            h.Do("call MenuGame.ChangePassWord");
            // After the matching retry, the server password must become pass2 and the reset panel
            // close. The email must still be the old one, so changing the password leaves it
            // alone.
            Assert.True(h.RunUntil(() => a.Password == "pass2" && !menu.panelResetPw.activeSelf), h.Show());
            Assert.Equal("old@example.com", ShareNetWork.player.email);

            h.Do("call MenuGame.ButtonEmail");
            h.Do("set MenuGame.inputEmail new@example.com");
            h.Do("set MenuGame.inputPasswordEmail pass2");
            // ChangeEmail is given pass2, so this step depends on the password change above. Both
            // the player's and the account's email must update.
            h.Do("call MenuGame.ChangeEmail");
            Assert.True(h.RunUntil(() => ShareNetWork.player.email == "new@example.com"), h.Show());
            Assert.Equal("new@example.com", a.Email);

            h.Do("set MenuGame.inputPhone 0912345678");
            h.Do("call MenuGame.ChangePhone");
            // The phone label must update and the server account must store the same number.
            Assert.True(h.RunUntil(() => menu.currPhone.text == "0912345678"), h.Show());
            Assert.Equal("0912345678", a.Phone);

            h.Do("call MenuGame.ButtonSound");
            // ButtonSound must store SoundGame as 1 in PlayerPrefs.
            Assert.Equal(1, PlayerPrefs.GetInt("SoundGame"));

            h.Do("call MenuGame.ButtonPassword");               // opened and cancelled, the back key still works
            h.Do("call MenuGame.CancelChangePassWord");
            h.Do("key Escape");
            Assert.True(h.RunUntil(() => !menu.panelSetting.activeSelf), h.Show());

            // The logout text must be absent before ButtonGuest and present after it, so the check
            // shows that ButtonGuest opened panelLogout.
            Assert.DoesNotContain(Lang(DefineLanguage.MenuDialogLogout), h.Show());
            h.Do("call MenuGame.ButtonGuest");
            Assert.True(menu.panelLogout.activeSelf);
            Assert.Contains(Lang(DefineLanguage.MenuDialogLogout), h.Show());
            h.Do("call MenuGame.CancelLogOut");
            // After a cancel, the login type must still be ZalraVan and isRelogin false, so a
            // cancel applies nothing of the logout.
            Assert.Equal(UserAuth.LoginType.ZalraVan, UserAuth.loginType);
            Assert.False(UserAuth.isRelogin);
            h.Do("call MenuGame.ButtonZalraVanAcc");
            h.Do("call MenuGame.AcceptLogOut");
            Assert.True(h.RunUntil(() => h.Scene == "Login"), h.Show());
            // Running two more seconds checks that the client stays on Login with panelLogin open
            // rather than logging back in.
            h.Run(2f);
            Assert.True(h.Scene == "Login" && h.Find<UserAuth>().panelLogin.activeSelf, h.Show());
        }
    }

    [Fact]
    public void GuidePages_FromServer()
    {
        using (Harness h = new Harness())
        {
            Login(h);
            h.Do("call MenuGame.ButtonTutorial");
            PanelTutorial guide = h.Find<PanelTutorial>();
            // tableTut gets children only after the server's pages arrive. The first page's
            // Tutorial component must have a sprite on imgTut.
            Assert.True(h.RunUntil(() => guide.tableTut.transform.childCount > 0), h.Show());
            Tutorial page = guide.tableTut.transform.GetChild(0).GetComponent<Tutorial>();
            Assert.True(page != null && page.imgTut.sprite2D != null, h.Show());
        }
    }

    [Fact]
    public void Profile_InfoHistoryAvatar_Back()
    {
        using (Harness h = new Harness())
        {
            GameServer.Account a = Login(h);
            // One match is recorded before the profile opens: one match, won, which should show as
            // a total of 1 and a win rate of 100%.
            h.Server.RecordMatch(a, new GameServer.MatchRecord { BigRoomId = 1, RoomId = 2, TableId = 3, CuocLa = 1000, Won = 4000, Note = "won", Time = GameServer.GameServer.Now });
            ShareNetWork.player.liststick = "2&1&1";               // the cue in use ran out since login
            h.Do("call MenuGame.GoInfoUser");
            // The wait also matches labelID to the account's UserId, so the checks below read the
            // loaded profile and not the scene's first labels.
            Assert.True(h.RunUntil(() => h.Scene == "InfoAcc" && h.Find<InfoAcc>().labelID.text == a.UserId.ToString()), h.Show());
            InfoAcc info = h.Find<InfoAcc>();
            Assert.Equal("Menu Tester", info.labelAccName.text);
            Assert.Equal("[CDFE02]1", info.valueTongSoTranDau.text);
            Assert.Equal("[CDFE02]100%", info.valueTiLeTranU.text);
            // After the liststick change, timeLeftSkinny must stay hidden.
            Assert.False(info.timeLeftSkinny.gameObject.activeSelf);

            h.Do("call InfoAcc.ButtonSchedule");
            // The history tab must list the recorded match, found by its note "won".
            Assert.True(h.RunUntil(() => h.Show("InfoAcc").Contains("won")), h.Show("InfoAcc"));

            h.Do("call InfoAcc.ShowDialogAvata");
            // The avatar list loads later, so the test waits for an item named "3" under the
            // scroll view's first child, then clicks it by its path.
            Assert.True(h.RunUntil(() => info.scrollViewAvata.transform.GetChild(0).Find("3") != null), h.Show());
            h.Do("call InfoAcc.ButtonMessageAvata InfoAcc/scrollViewAvata/Child0/3");
            h.Do("call InfoAcc.ButtonBack");
            // Back in MenuGame, the server account's Avatar must have become "3".
            Assert.True(h.RunUntil(() => h.Scene == "MenuGame" && a.Avatar == "3"), h.Show());
        }
    }

    [Fact]
    public void Friends_Find_Add_Detail_Remove_Invite()
    {
        using (Harness h = new Harness())
        {
            Login(h);
            GameServer.Account f = Other(h, "Buddy");
            f.Online = true;
            for (int visit = 0; visit < 2; visit++)     // the second visit of the day reads the cached, empty list
            {
                // On the second pass the Friend scene is left first, so both passes open Friend
                // from MenuGame.
                if (visit > 0) h.Do("call FriendGame.ButtonBack");
                Assert.True(h.RunUntil(() => h.Scene == "MenuGame"), h.Show());
                h.Do("call MenuGame.ButtonFriend");
                Assert.True(h.RunUntil(() => h.Scene == "Friend"), h.Show());
                h.Run(0.2f);
            }
            FriendGame friend = h.Find<FriendGame>();
            h.Do("call FriendGame.FindFriend");
            h.Do("set FriendGame.inputFindFriend Budd");
            // A partial name, "Budd", must find the other account in the search results.
            h.Do("call FriendGame.ButtonFindFriend");
            Assert.True(h.RunUntil(() => h.Show("FriendGame").Contains("Buddy")), h.Show());
            // The add button is reached by its path inside the result row, and the friend's id
            // must end up in the logged-in user's server friend list.
            h.Do("call FriendGame.MessageButtonAddFriend Friend/panelFindFriend/scrollViewFindFriend/table/itemPrefab(Clone)/Child5/Child2");
            Assert.True(h.RunUntil(() => friend.notiMessage.label.text.Contains("Buddy")), h.Show());
            Assert.Contains(f.UserId, h.Server.FindAccount(ShareNetWork.player.userid).Friends);

            h.Do("call FriendGame.ButtonBack");
            string row = "Friend/panelFriend/scrollViewListFriend/table/itemPrefab(Clone)";
            // The new friend must show in the list row's name label, matched by the path and text
            // that h.Show prints.
            Assert.True(h.RunUntil(() => h.Show("FriendGame").Contains(row + "/Child1/Child1: Buddy")), h.Show());
            h.Do("call FriendGame.MessageButtonViewDetail " + row);
            Assert.True(h.RunUntil(() => friend.panelFriendDetail.activeSelf && friend.infoAcc.labelAccName.text == "Buddy"), h.Show());
            h.Do("call FriendGame.ButtonCloseDetail");

            // f.Online was set earlier; inviting that friend from its row and sending the invite
            // must load Gameplay.
            h.Do("call FriendGame.MessageButtonInvite " + row + "/Child5/Child0");
            h.Do("call FriendGame.ButtonSendInviteFriend");
            Assert.True(h.RunUntil(() => h.Scene == "Gameplay"), h.Show());
        }
    }

    [Fact]
    public void Friends_Remove()
    {
        using (Harness h = new Harness())
        {
            GameServer.Account a = Login(h);
            GameServer.Account f = Other(h, "Buddy");
            // The friendship is written on both accounts before the Friend scene opens, so the
            // list comes from the server.
            a.Friends.Add(f.UserId);
            f.Friends.Add(a.UserId);
            h.Do("call MenuGame.ButtonFriend");
            string row = "Friend/panelFriend/scrollViewListFriend/table/itemPrefab(Clone)";
            Assert.True(h.RunUntil(() => h.Scene == "Friend" && h.Show("FriendGame").Contains("Buddy")), h.Show());
            h.Do("call FriendGame.ButtonRemoveFriend");
            h.Do("call FriendGame.MessageButtonRemove " + row + "/Child5/Child1");
            // The removal must drop the id from the server account and the row from the list, and
            // both are polled together.
            Assert.True(h.RunUntil(() => !a.Friends.Contains(f.UserId) && !h.Show("FriendGame").Contains(row + "/Child1/Child1: Buddy")), h.Show());
        }
    }

    [Fact]
    public void MailBox_Tabs_Read_Delete_ClaimMission()
    {
        using (Harness h = new Harness())
        {
            GameServer.Account a = Login(h);
            h.Do("call MenuGame.ButtonAchiment");
            // The wait needs both the MailBox scene and the claim label, so the mission list has
            // loaded before a claim is pressed.
            Assert.True(h.RunUntil(() => h.Scene == "MailBox" && h.Show().Contains(Lang(DefineLanguage.MailBoxClaimReward))), h.Show());
            PanelReward_MailBox reward = h.Find<PanelReward_MailBox>();
            long gold = a.Money;
            h.Do("call PanelReward_MailBox.claimReward MailBox/reward/scrview/table/itemPrefab(Clone)/Child3");
            Assert.True(h.RunUntil(() => h.Show().Contains(Lang(DefineLanguage.MailBoxRewarded))), h.Show());
            // The claim must pay 5000 on the server, and the client's player money must equal the
            // account once the rewarded text shows.
            Assert.Equal(gold + 5000, a.Money);
            Assert.Equal(a.Money, ShareNetWork.player.money);

            h.Do("call PanelPublic_MailBox.callNotiMail");
            string row = "MailBox/notiMail/scrview/table/itemPrefab(Clone)";
            Assert.True(h.RunUntil(() => h.Show().Contains(row + "/lbTB")), h.Show());
            // The read key joins the first mail's createTime, id and the user id with "/". It must
            // be unset before openContent and set after it.
            string key = a.Mails[0]["createTime"] + "/" + a.Mails[0]["id"] + "/" + a.UserId;
            Assert.False(CommonFunction.checkKey(key));
            h.Do("call PanelNoti_MailBox.openContent " + row + "/Child2");
            Assert.True(CommonFunction.checkKey(key));
            Assert.Contains("Chào mừng bạn", h.Show());

            h.Do("call PanelNoti_MailBox.deleteContent " + row + "/Child4");
            // Deleting must empty the server's mail list and remove the row from the screen.
            Assert.True(h.RunUntil(() => a.Mails.Count == 0 && !h.Show().Contains(row + "/lbTB")), h.Show());
        }
    }

    [Fact]
    public void Ranking_Boards_OwnStanding_Countdown_Detail()
    {
        using (Harness h = new Harness())
        {
            GameServer.Account a = Login(h);
            GameServer.Account rich = Other(h, "Richie");
            // The rival gets ten times this account's money, so the logged-in player's expected
            // rank is 2.
            rich.Money = a.Money * 10;
            h.Do("call MenuGame.ButtonRank");
            Ranking_PanelPublic rank = null;
            // rank is assigned inside the lambda, so it holds the panel found once the countdown
            // text appears.
            Assert.True(h.RunUntil(() => h.Scene == "Ranking" && (rank = h.Find<Ranking_PanelPublic>()).lbTime.text.Contains(Lang(DefineLanguage.RankingTimeLeft))), h.Show());
            Assert.Equal("2", rank.lbPlayerRank.text);
            Assert.Contains("Richie", h.Show());
            h.Do("call Ranking_PanelPublic.callCaoThu");
            // callCaoThu's title is checked at once, while callNhietTinh's is polled.
            Assert.Equal(Lang(DefineLanguage.RankingTitleMaster), rank.lbTitleScore.text);
            h.Do("call Ranking_PanelPublic.callNhietTinh");
            Assert.True(h.RunUntil(() => rank.lbTitleScore.text == Lang(DefineLanguage.RankingTitleOnlineTime)), h.Show());
            h.Do("call Ranking_PanelPublic.loadThisUserData");
            // loadThisUserData must open the detail panel with the logged-in player's name.
            Assert.True(h.RunUntil(() => rank.panelFriendDetail.activeSelf && rank.infoAcc.labelAccName.text == "Menu Tester"), h.Show());
            h.Do("call Ranking_PanelPublic.callBack");
            Assert.True(h.RunUntil(() => h.Scene == "MenuGame"), h.Show());
        }
    }

    [Fact]
    public void Help_FeedbackHotlineIntro_Back()
    {
        using (Harness h = new Harness())
        {
            Login(h);
            h.Do("call MenuGame.FeedBack");
            Assert.True(h.RunUntil(() => h.Scene == "Help"), h.Show());
            h.Run(0.2f);
            HelpIntro help = h.Find<HelpIntro>();
            // Help opened by FeedBack must start on the help panel, not the intro.
            Assert.True(help.panelHelp.activeSelf && !help.panelIntro.activeSelf);
            // The feedback is typed into Chat's input and sent with ResetTable, then given half a
            // second.
            h.Do("set Chat.inputChatBox the table is great");
            h.Do("call Chat.ResetTable");
            h.Run(0.5f);
            h.Do("call HelpIntro.ButtonHotline");
            // The hotline label must show the number the server returns.
            Assert.True(h.RunUntil(() => help.labelMobile.text == "0900000000"), h.Show());
            h.Do("call HelpIntro.ButtonComment");
            // The comments list must show both an "Admin" entry and the feedback just sent.
            Assert.True(h.RunUntil(() => h.Show("HelpIntro").Contains("Admin") && h.Show("HelpIntro").Contains("the table is great")), h.Show());
            h.Do("call HelpIntro.ButtonBack");
            Assert.True(h.RunUntil(() => h.Scene == "MenuGame"), h.Show());
            h.Do("call MenuGame.Help");
            // Entering through MenuGame.Help instead of FeedBack must open Help on the intro
            // panel, which shows IntroTitle.
            Assert.True(h.RunUntil(() => h.Scene == "Help" && h.Find<HelpIntro>().panelIntro.activeSelf), h.Show());
            Assert.Contains(Lang(DefineLanguage.IntroTitle), h.Show());
        }
    }

    [Fact]
    public void Ticker_ShowsServerNotices()
    {
        using (Harness h = new Harness())
        {
            Login(h);
            MovingNotification ticker = h.Find<MovingNotification>();
            // After login, the ticker's first child must get at least one SlideItem built from the
            // server's notices.
            Assert.True(h.RunUntil(() => ticker.transform.GetChild(0).GetComponentsInChildren<SlideItem>().Length > 0), h.Show());
        }
    }
}
