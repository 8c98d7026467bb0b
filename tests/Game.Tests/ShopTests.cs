// The jobs, run as the player runs them: a guest logs in, then the shop, the lucky wheel, the
// coin exchange, the tournaments and the in-game top-up, against the stand-in server.
using System;
using System.Linq;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using socketplugin;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class ShopTests
{
    /// <summary>
    /// Picks the text for the language the game is set to; each DefineLanguage entry is an array
    /// indexed by GlobalVariable.Instance.indexLanguage, so expected strings follow whatever
    /// language the test run uses.
    /// </summary>
    static string Lang(string[] texts) { return texts[GlobalVariable.Instance.indexLanguage]; }

    /// <summary>Logs in as the device's guest (tutorial declined), with the account set up by the test, and waits for the menu.</summary>
    static GameServer.Account Login(Harness h, Action<GameServer.Account> setup = null)
    {
        PlayerPrefs.SetInt("TutorialStatus", 1);
        // The account key is "guest:" plus the harness's device id, which is the account that
        // ButtonPlayNow is expected to sign into; the setup callback runs after this and before
        // the click, so its changes are visible from the first login.
        GameServer.Account a = h.Server.CreateAccount("guest:" + h.DeviceId, 0);
        a.Nick = "guest" + a.UserId;
        a.Name = "Shop Tester";
        if (setup != null) setup(a);
        h.Do("call UserAuth.ButtonPlayNow");
        // Waiting for the menu's name label to read the Name set above confirms that this account
        // was loaded, not just that the menu scene opened; h.Show() is only the failure message.
        Assert.True(h.RunUntil(() => h.Scene == "MenuGame" && h.Find<MenuGame>().labelAccName.text == "Shop Tester"), h.Show());
        return a;
    }

    static ShopGame OpenShop(Harness h, string menuButton)
    {
        h.Do("call MenuGame." + menuButton);
        Assert.True(h.RunUntil(() => h.Scene == "Shop"), h.Show());
        // Gives the newly loaded shop scene 0.1 of run time before its ShopGame is looked up.
        h.Run(0.1f);
        return h.Find<ShopGame>();
    }

    /// <summary>
    /// Returns "" while the notice label is hidden, so text left over from an earlier notice cannot
    /// satisfy an assertion.
    /// </summary>
    static string Notice(ShopGame shop) { return shop.notiMessage.label.gameObject.activeSelf ? shop.notiMessage.label.text : ""; }

    /// <summary>The buttons each cue row shows, row by row.</summary>
    static string CueButtons(ShopGame shop)
    {
        // Child 4 of each row holds that row's buttons: the names of the active ones are joined
        // with "+" and the rows are joined with spaces. For example, "ButtonReady-jewel-1
        // ButtonUsed-gold-2" means row one shows only a Ready button and row two shows only Used.
        return string.Join(" ", shop.scrollViewBuySpinny.GetComponent<InfiniteListPopulator>().table.transform.Cast<Transform>().Select(row =>
            string.Join("+", row.GetChild(4).Cast<Transform>().Where(b => b.gameObject.activeSelf).Select(b => b.name))));
    }

    [Fact]
    public void Shop_OpensTheTabOfTheScreenId_BackByTheStack()
    {
        using (Harness h = new Harness())
        {
            Login(h);
            ShopGame shop = OpenShop(h, "GoShopGold");
            // GoShopGold opens directly on the gold detail panel with nothing stacked under it, so
            // a single Back leaves the scene; from ButtonShop, VIP is pushed over panelShop, and
            // Back pops one level before a second Back leaves.
            Assert.True(shop.panelBuyGoldDetail.activeSelf && !shop.panelShop.activeSelf);
            h.Do("call ShopGame.BackButton");
            Assert.True(h.RunUntil(() => h.Scene == "MenuGame"), h.Show());

            shop = OpenShop(h, "ButtonShop");
            Assert.True(shop.panelShop.activeSelf);
            h.Do("call ShopGame.ButtonBuyVip");
            Assert.True(shop.panelBuyVip.activeSelf && !shop.panelShop.activeSelf);
            h.Do("call ShopGame.BackButton");
            Assert.True(shop.panelShop.activeSelf && !shop.panelBuyVip.activeSelf);
            h.Do("call ShopGame.BackButton");
            Assert.True(h.RunUntil(() => h.Scene == "MenuGame"), h.Show());
        }
    }

    [Fact]
    public void TopUp_PhoneCard_CreditsThePriceRow_BadInputIsChecked()
    {
        using (Harness h = new Harness())
        {
            GameServer.Account a = Login(h);
            ShopGame shop = OpenShop(h, "GoShopGold");
            // The 60.500 price row shows that the gold price list has arrived; until then
            // ReceiveMessageGold has no row to pick.
            Assert.True(h.RunUntil(() => h.Show("ShopGame").Contains("60.500")), h.Show("ShopGame"));
            h.Do("call ShopGame.ReceiveMessageGold ID-gvtt50");
            Assert.True(shop.panelDialogBuy.activeSelf);
            // "12-34" contains a non-digit, so SendCard stops at the input check. The expected
            // notice is NotifyDigitInputOnly filled with the card-number field name and
            // lowercased.
            h.Do("set ShopGame.inputCardNumber 12-34");
            h.Do("set ShopGame.inputSeriNumber 98765432101");
            h.Do("call ShopGame.SendCard");
            Assert.Equal(string.Format(Lang(DefineLanguage.NotifyDigitInputOnly), Lang(DefineLanguage.BuyGoldDiamondDialogNumberCard)).ToLower(), Notice(shop));

            h.Do("set ShopGame.inputCardNumber 12345678901");
            h.Do("call ShopGame.SendCard");
            // A valid card number credits the row's 60.500 on top of the 100.000 the guest starts
            // with, giving 160.500 on the label and 160500 on the server account.
            Assert.True(h.RunUntil(() => shop.labelsGold[0].text == "160.500"), h.Show("ShopGame"));
            Assert.Equal(160500, a.Money);
            Assert.Contains("60.500", Notice(shop));
            Assert.False(shop.panelDialogBuy.activeSelf);

            h.Do("call ShopGame.ButtonGoldSMS");
            h.Do("call ShopGame.ReceiveMessageGold ID-gsms10");
            // The SMS check reuses the card-number field name in its message, so "abc" yields
            // exactly the same lowercased notice as the bad card above.
            h.Do("set ShopGame.inputSMSNumber abc");
            h.Do("call ShopGame.SendSMS");
            Assert.Equal(string.Format(Lang(DefineLanguage.NotifyDigitInputOnly), Lang(DefineLanguage.BuyGoldDiamondDialogNumberCard)).ToLower(), Notice(shop));
        }
    }

    [Fact]
    public void TopUp_Store_UnpaidShowsPurchaseError_PaidIsCredited()
    {
        using (Harness h = new Harness())
        {
            GameServer.Account a = Login(h);
            ShopGame shop = OpenShop(h, "GoShopDiamond");
            Assert.True(h.RunUntil(() => h.Show("ShopGame").Contains("144")), h.Show("ShopGame"));
            h.Do("call ShopGame.ButtonGoldGoogleBilling");
            h.Do("call ShopGame.ReceiveMessageDiamond ID-dgpy50");
            // With AppStore.Answer left at its default, the purchase is unpaid: the notice is
            // PurchaseError and the 20 starting diamonds are unchanged.
            Assert.True(h.RunUntil(() => Notice(shop) == Lang(DefineLanguage.PurchaseError)), h.Show("ShopGame"));
            Assert.Equal(20, a.Jewel);

            // Answer is static, so it is put back to false in the finally block; otherwise the
            // paid answer would leak into every later test.
            AppStore.Answer = sku => true;
            try
            {
                h.Do("call ShopGame.ReceiveMessageDiamond ID-dgpy50");
                // The paid ID-dgpy50 purchase takes diamonds from 20 to 80.
                Assert.True(h.RunUntil(() => shop.labelsDiamond[0].text == "80"), h.Show("ShopGame"));
                Assert.Equal(80, a.Jewel);
            }
            finally
            {
                AppStore.Answer = sku => false;
            }
        }
    }

    [Fact]
    public void Cue_BuyWithGold_TimeLeftShows_Use_NotEnoughMoney()
    {
        using (Harness h = new Harness())
        {
            // The large Xp is set through the setup callback so that it is in place before login.
            GameServer.Account a = Login(h, x => x.Xp = 1000000);
            ShopGame shop = OpenShop(h, "ButtonShop");
            h.Do("call ShopGame.ButtonBuySkinny");
            Assert.True(h.RunUntil(() => h.Show("ShopGame").Contains("ButtonBuy-gold-6")), h.Show("ShopGame"));
            // Cue 6 costs more than the 100.000 starting gold. The shop shows NotifyNotEnoughGold
            // and switches to the gold top-up panel, and Back returns to the cue list rather than
            // to the menu.
            h.Do("call ShopGame.ReceiveMessageBuySpinny ButtonBuy-gold-6");
            Assert.Equal(Lang(DefineLanguage.NotifyNotEnoughGold), Notice(shop));
            Assert.True(shop.panelBuyGoldDetail.activeSelf);
            h.Do("call ShopGame.BackButton");
            Assert.True(shop.panelBuySkinny.activeSelf);

            h.Do("call ShopGame.ReceiveMessageBuySpinny ButtonBuy-gold-2");
            h.Do("call ShopGame.BuySkinny");
            // Buying cue 2 takes gold from 100.000 to 60.000. The bought cue becomes the one in
            // use (currSpinnyUsed 2) and its row changes from Buy to Used, while row 1 offers
            // Ready.
            Assert.True(h.RunUntil(() => shop.labelsGold[0].text == "60.000"), h.Show("ShopGame"));
            Assert.True(h.RunUntil(() => shop.GetComponentsInChildren<TimeSkinny>().Any(t => t.labelDay.text == "29")), h.Show("ShopGame"));
            Assert.Equal(2, shop.currSpinnyUsed);
            const string others = " ButtonBuy-gold-3 ButtonBuy-gold-6 ButtonBuy-gold-4 ButtonBuy-gold-5";
            Assert.True(h.RunUntil(() => CueButtons(shop) == "ButtonReady-jewel-1 ButtonUsed-gold-2" + others),
                CueButtons(shop));

            // Readying cue 1 swaps the two rows: cue 1 becomes Used and cue 2 Ready. The server's
            // Sticks string for the account then starts with "1&1".
            h.Do("call ShopGame.ReceiveMessageReadySpinny ButtonReady-jewel-1");
            Assert.True(h.RunUntil(() => shop.currSpinnyUsed == 1), h.Show("ShopGame"));
            Assert.StartsWith("1&1", a.Sticks);
            Assert.True(h.RunUntil(() => CueButtons(shop) == "ButtonUsed-jewel-1 ButtonReady-gold-2" + others),
                CueButtons(shop));
        }
    }

    [Fact]
    public void Spins_Buy_Vip_RefusedOffersTopUp_ThenBought()
    {
        using (Harness h = new Harness())
        {
            GameServer.Account a = Login(h);
            ShopGame shop = OpenShop(h, "ButtonShop");
            h.Do("call ShopGame.ButtonMiniGame");
            Assert.True(h.RunUntil(() => shop.labelGroup1.text == "5"), h.Show("ShopGame"));
            h.Do("call ShopGame.ButtonBuyMiniGame1");
            // Buying spin group 1 takes diamonds from 20 to 15, and the counter and the server
            // account both show 6 spins.
            Assert.True(h.RunUntil(() => shop.labelsDiamond[0].text == "15" && shop.totalTurn1.labelCounter1.text == "6"), h.Show("ShopGame"));
            Assert.Equal(6, a.NumSpin);

            h.Do("call ShopGame.ButtonBuyVip");
            Assert.True(h.RunUntil(() => h.Show("ShopGame").Contains("VIP 1")), h.Show("ShopGame"));
            h.Do("call ShopGame.callConfirm Child6");
            h.Do("call ShopGame.callBuyVIP");
            // With 15 diamonds the VIP purchase is refused: the shop leaves a notice and opens the
            // diamond top-up panel instead.
            Assert.True(h.RunUntil(() => shop.panelBuyDiamondDetail.activeSelf), h.Show("ShopGame"));
            Assert.NotEqual("", Notice(shop));

            // The server account is changed under h.Server.Gate while the game keeps running
            // against it. Back then returns to the VIP panel, where the purchase is retried.
            lock (h.Server.Gate) a.Jewel = 100;
            h.Do("call ShopGame.BackButton");
            Assert.True(shop.panelBuyVip.activeSelf);
            h.Do("call ShopGame.callConfirm Child6");
            // The confirm text names the VIP day type and a price of "50 " plus the diamond unit,
            // so buying takes diamonds from 100 to 50.
            Assert.Equal(string.Format(Lang(DefineLanguage.BuyVIPConfirm), Lang(DefineLanguage.TypeVIPDay), "50 " + Lang(DefineLanguage.DiamondUnit)),
                shop.LabelWarning.text);
            h.Do("call ShopGame.callBuyVIP");
            Assert.True(h.RunUntil(() => shop.labelsDiamond[0].text == "50"), h.Show("ShopGame"));
            Assert.Equal(1, ShareNetWork.player.vip);
            Assert.Contains("VIP 1", Notice(shop));
            Transform vipRows = shop.scrview.GetComponent<InfiniteListPopulator>().table.transform;   // buy button shown / bought shown
            // Child 6 of each VIP row is its buy button. After the purchase, row 1 hides its
            // button and shows buyDone, and rows 2 and 3 still offer a buy.
            Assert.True(h.RunUntil(() => string.Join(" ", vipRows.Cast<Transform>().Select(r => r.GetChild(6).gameObject.activeSelf + "/"
                + r.GetComponent<BuyVip_Item>().buyDone.activeSelf)) == "False/True True/False True/False"), h.Show("ShopGame"));
        }
    }

    [Fact]
    public void GiftCode_GoodCreditsAndShows_BadShowsTheServersMessage()
    {
        using (Harness h = new Harness())
        {
            Login(h);
            ShopGame shop = OpenShop(h, "ButtonShop");
            h.Do("call ShopGame.ButtonGiftCode");
            h.Do("set ShopGame.inputGiftCode chaomung2026");
            h.Do("call ShopGame.ButtonSentGiftCode");
            // The good code adds 50.000 to the starting 100.000, giving 150.000.
            Assert.True(h.RunUntil(() => shop.labelsGold[0].text == "150.000"), h.Show("ShopGame"));
            Assert.Contains("50.000", Notice(shop));

            h.Do("set ShopGame.inputGiftCode WRONG12345");
            h.Do("call ShopGame.ButtonSentGiftCode");
            // A bad code shows the server's own message text unchanged and leaves gold at 150.000.
            Assert.True(h.RunUntil(() => Notice(shop) == "Mã quà tặng không đúng."), h.Show("ShopGame"));
            Assert.Equal("150.000", shop.labelsGold[0].text);
        }
    }

    [Fact]
    public void LuckyWheel_SlotsCountdown_RefusedSpin_Spin_NoSpinsGoesToShop()
    {
        using (Harness h = new Harness())
        {
            GameServer.Account a = Login(h);
            h.Do("call MenuGame.ButtonMenu12");
            Assert.True(h.RunUntil(() => h.Scene == "LuckyBox"), h.Show());
            PanelPublic_LuckyBox box = h.Find<PanelPublic_LuckyBox>();
            // Slot data is read from the same server payload the wheel loads, so label 15 and,
            // later, the prize title are checked against what the server sent.
            JsonArray slots = JsonNode.Parse(h.Server.DataText("GetThongTinQuayThuong"))[0].AsArray();
            Assert.True(h.RunUntil(() => box.wheelLabel.transform.GetChild(15).GetComponent<UILabel>().text == (string)slots[15]["name"]
                && Regex.IsMatch(box.labelTimeLeft.text, @"^\d\d:\d\d:\d\d$")), h.Show());

            // With zero spins on the server, the spin is refused with the server's "no spins left"
            // message.
            lock (h.Server.Gate) a.NumSpin = 0;
            h.Do("call PanelPublic_LuckyBox.callStart Button");
            Assert.True(h.RunUntil(() => box.noti.label.text == "Bạn đã hết lượt quay." && box.noti.label.gameObject.activeSelf), h.Show());

            lock (h.Server.Gate) a.NumSpin = 1;
            // The blocker must clear before the next spin; the test also checks that the refused
            // spin left no reward panel.
            Assert.True(h.RunUntil(() => !box.blocker.activeSelf), h.Show());
            Assert.False(box.panelReward.activeSelf);                  // a refused spin wins nothing
            h.Do("call PanelPublic_LuckyBox.callStart Button");
            UILabel title = box.ketquathuong.GetComponent<UILabel>();
            // The spin animation is given up to 20 of run time, well beyond the default wait.
            Assert.True(h.RunUntil(() => !box.blocker.activeSelf, 20f), h.Show());
            JsonNode s = slots[box.vi_tri_item_nhan_duoc];
            // The title is chosen by the first non-zero field of the winning slot, in order:
            // money, jewel, cue number, VIP days, then wheel turns. For example, a slot with money
            // 0 and jewel 5 shows "5".
            string prize = (long)s["money"] > 0 ? CommonFunction.FormatMoney((long)s["money"])
                : (long)s["jewel"] > 0 ? CommonFunction.FormatMoney((long)s["jewel"])
                : (int)s["cue"] > 0 ? "Gậy " + (int)s["cue"]
                : (int)s["vip"] > 0 ? Lang(DefineLanguage.TypeVIPDay)
                : (int)s["wheel"] + " " + Lang(DefineLanguage.LuckyBoxTurn);
            Assert.Equal(prize, title.text);
            Assert.Equal(a.NumSpin + " " + Lang(DefineLanguage.LuckyBoxTurn), box.lbSpin.text);

            // Clearing the local spin count makes the next press fail on the client side with
            // LuckyBoxCantSpin. The wheel then sends the player to the shop's spin-buying panel.
            ShareNetWork.player.numspin = 0;   // whatever the prize was, no spins are left now
            h.Do("call PanelPublic_LuckyBox.callStart Button");
            Assert.Equal(Lang(DefineLanguage.LuckyBoxCantSpin), box.noti.label.text);
            Assert.True(h.RunUntil(() => h.Scene == "Shop"), h.Show());
            Assert.True(h.Find<ShopGame>().panelBuyMiniGame.activeSelf);
        }
    }

    [Fact]
    public void ChangeAward_Exchange_Cancel_DeliveredCardTopsUp_Back()
    {
        using (Harness h = new Harness())
        {
            GameServer.Account a = Login(h);
            h.Do("call MenuGame.ButtonDoiThuong");
            Assert.True(h.RunUntil(() => h.Scene == "ChangeAwardP"), h.Show());
            ChangeAwardP award = h.Find<ChangeAwardP>();
            // Four award rows mean the exchange list has loaded.
            Assert.True(h.RunUntil(() => award.tableAdward.transform.childCount == 4), h.Show());
            string total = Lang(DefineLanguage.TotalGoldChangeAdward) + ": ";

            h.Do("call ChangeAwardP.ReceiveMessageAdward 1");
            // Award 1 trades 50.000 gold for a 10.000 Viettel card, so accepting it drops the
            // total from 100.000 to 50.000.
            Assert.Equal(string.Format(Lang(DefineLanguage.AdwardDialogTitle), "50.000", "Thẻ Viettel 10.000"), award.labelConfirm.text);
            h.Do("call ChangeAwardP.ButtonAccept");
            Assert.True(h.RunUntil(() => award.labelTotalGold.text == total + "50.000"), h.Show());

            h.Do("call ChangeAwardP.ButtonHistory");
            Assert.True(h.RunUntil(() => h.Show("ChangeAwardP").Contains("Thẻ Viettel 10.000") && award.panelHistory.activeSelf), h.Show());
            // Cancelling exchange 1 from the history list refunds the 50.000, bringing the total
            // back to 100.000 and marking the entry as cancelled.
            h.Do("call ChangeAwardP.ReceiveMessageCancel 1");
            Assert.Equal(Lang(DefineLanguage.AdwardDialogTitleCancel), award.labelConfirm.text);
            h.Do("call ChangeAwardP.ButtonAccept");
            Assert.True(h.RunUntil(() => h.Show("ChangeAwardP").Contains(Lang(DefineLanguage.AdwardCancelLabel))
                && award.labelTotalGold.text == total + "100.000"), h.Show());

            // AwardDeliverSeconds 0 lets the server deliver the next exchange at once. That
            // exchange has Id 2, and it is waited for until its status is 1 and its serial shows
            // in the history.
            h.Server.AwardDeliverSeconds = 0;
            h.Do("call ChangeAwardP.ButtonAdward");
            Assert.True(h.RunUntil(() => award.panelAdward.activeSelf && award.tableAdward.transform.childCount == 4), h.Show());
            h.Do("call ChangeAwardP.ReceiveMessageAdward 1");
            h.Do("call ChangeAwardP.ButtonAccept");
            Assert.True(h.RunUntil(() => award.labelTotalGold.text == total + "50.000"), h.Show());
            h.Do("call ChangeAwardP.ButtonHistory");
            GameServer.Exchange e = null;
            Assert.True(h.RunUntil(() => (e = h.Server.Exchanges.FirstOrDefault(x => x.Id == 2 && x.Status == 1)) != null
                && h.Show("ChangeAwardP").Contains(e.Serial)), h.Show());
            // The delivered card's code and serial are fed back as a top-up of the 10.000 card, so
            // the total rises from 50.000 to 60.000 and the entry is marked inserted.
            h.Do("call ChangeAwardP.ReceiveMessageInsertCard gvtt10:" + e.Code + ":" + e.Serial + ":2");
            Assert.True(h.RunUntil(() => h.Show("ChangeAwardP").Contains(Lang(DefineLanguage.AdwardInsertedLabel))
                && award.labelTotalGold.text == total + "60.000"), h.Show());

            h.Do("call ChangeAwardP.BackButton");
            Assert.True(h.RunUntil(() => h.Scene == "MenuGame"), h.Show());
        }
    }

    [Fact]
    public void Tournament_ListRules_Register_Registrants_Back()
    {
        using (Harness h = new Harness())
        {
            GameServer.Account a = Login(h);
            h.Do("call MenuGame.GiaiDauButton");
            Assert.True(h.RunUntil(() => h.Scene == "GiaiDau" && h.Show("GiaiDau").Contains("Giải Bida Tuần")), h.Show());
            GiaiDau giai = h.Find<GiaiDau>();
            // Gives the tournament list 0.2 of run time before its buttons are used.
            h.Run(0.2f);
            h.Do("call GiaiDau.TheLeButton");
            Assert.Equal("Thể lệ giải đấu", giai.openInfo.lbTitle.text);

            // ItemGiaiDau#2 is the second tournament entry, with a 200.000 fee; the plain name
            // picks the entry with the 10.000 fee, which is the one registered.
            h.Do("call ItemGiaiDau#2.ButtonDK");
            Assert.Contains("200.000", giai.labelDangKy.text);
            h.Do("call ItemGiaiDau.ButtonDK");
            Assert.Contains("10.000", giai.labelDangKy.text);
            h.Do("call GiaiDau.DongYButton");
            // Registering takes gold from 100.000 to 90.000 and shows the success notice.
            Assert.True(h.RunUntil(() => giai.moneyLabel.text == "90.000" && h.Show("NotiMessage").Contains("Đăng ký Giải Bida Tuần thành công")), h.Show());
            Assert.Equal(90000, a.Money);

            h.Do("call ItemGiaiDau.ButtonDS");
            Assert.True(h.RunUntil(() => h.Show("GiaiDau").Contains("Shop Tester")), h.Show());
            // The first Back closes the registrants list and returns to the tournament panel; the
            // second leaves the scene.
            h.Do("call GiaiDau.BackButton");
            Assert.True(giai.panelGiaiDau.activeSelf);
            h.Do("call GiaiDau.BackButton");
            Assert.True(h.RunUntil(() => h.Scene == "MenuGame"), h.Show());
        }
    }

    [Fact]
    public void ShopGold_InGame_PhoneCard_MessageAndMoney()
    {
        using (Harness h = new Harness())
        {
            GameServer.Account a = Login(h);
            // Gameplay is loaded directly with the logged-in player, so the gold shop here is the
            // in-game ShopGold panel rather than the Shop scene.
            SceneManager.LoadScene("Gameplay");
            h.Run(0.2f);
            ActionGameplaycontrol actions = h.Find<ActionGameplaycontrol>();
            ShopGold gold = actions.pannelgold.GetComponent<ShopGold>();
            actions.callnapxu();
            Assert.True(h.RunUntil(() => h.Show("ShopGold").Contains("60.500")), h.Show("ShopGold"));
            h.Do("call ShopGold.ReceiveMessageGold ID-gvtt50");
            h.Do("set ShopGold.inputCardNumber 12345678901");
            h.Do("set ShopGold.inputSeriNumber 98765432101");
            h.Do("call ShopGold.SendCard");
            // The same 60.500 card credit is checked on the local player, the gameplay message
            // line and the server account, and the dialog must close.
            Assert.True(h.RunUntil(() => ShareNetWork.player.money == 160500 && !gold.panelDialogBuy.activeSelf), h.Show("ShopGold"));
            Assert.Contains("60.500", MessageGameplayControl.messagetext);
            Assert.Equal(160500, a.Money);
        }
    }
}
