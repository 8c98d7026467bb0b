// The jobs, run as the player runs them: the menu's card buttons, the table list, the table,
// against the stand-in server (a phantom player sits with a lone player; it passes or folds).
// Then TableCard's hint rules, directly (CardSet's own rules are in CardSetTests).
using System;
using System.Linq;
using System.Reflection;
using socketplugin;
using UnityEngine;
using Xunit;

public class CardsTests
{
    /// <summary>
    /// The lobby row text for the first table. Sit and several tests wait for it in Show() as the
    /// sign that the table list has arrived.
    /// </summary>
    const string Lobby = "Bàn: 1 Cược: 100";

    /// <summary>Guest login, the menu button, then the first table of the list.</summary>
    static void Sit(Harness h, string menuButton, string row, long money = 0)
    {
        // The steps must run in this order: the guest login has to reach MenuGame before a menu
        // button can be called, and the list has to show Lobby before a row can be picked.
        h.Do("call UserAuth.ButtonPlayNow");
        Assert.True(h.RunUntil(() => h.Scene == "MenuGame"), h.Show());
        // The server-side balance is changed after login and before the table list opens, so the
        // seat taken next uses it. A money of 0 skips this and keeps whatever the account already
        // had.
        if (money > 0) h.Server.FindAccount(ShareNetWork.player.userid).Money = money;
        h.Do("call MenuGame." + menuButton);
        Assert.True(h.RunUntil(() => h.Show().Contains(Lobby)), h.Show());
        h.Do("call " + row + ".Button1Pick");
        // The name "Bot" in the shown text is taken as the sign that the table is up with its
        // other seat filled.
        Assert.True(h.RunUntil(() => h.Show().Contains("Bot")), h.Show());
    }

    /// <summary>
    /// Counts only the active sprites in listCard. The count is 0 before a deal, 13 after one, and
    /// falls by one for each card played.
    /// </summary>
    static int Cards(TienLenMienNamController c) { return c.listCard.Count(s => s.gameObject.activeSelf); }

    /// <summary>
    /// Whose turn it is is read from the UI alone: the btnDanhBai button is visible only on this
    /// player's turn.
    /// </summary>
    static bool MyTurn(TienLenMienNamController c) { return c.btnDanhBai.activeSelf; }

    /// <summary>On my turn: raises the first card the hints leave playable and plays it, or passes when none is.</summary>
    static void PlayFirst(Harness h, TienLenMienNamController c)
    {
        Assert.True(h.RunUntil(() => MyTurn(c)), h.Show());
        // The card count and Turnnum are saved before acting, so the waits below can see a change
        // from them.
        int before = Cards(c), turn = ShareNetWork.player.tablecard.Turnnum;
        // A white card is one the hints leave selectable. Any other color marks a card ruled out.
        // The index found is the listCard slot that chonBai takes.
        int i = Array.FindIndex(c.listCard, s => s.gameObject.activeSelf && s.color == Color.white);
        // With no white card there is nothing to play, so boLuot is called. Because the hand does
        // not shrink, the wait is on Turnnum moving away from the saved value.
        if (i < 0)
        {
            h.Do("call TienLenMienNamController.boLuot");
            Assert.True(h.RunUntil(() => ShareNetWork.player.tablecard.Turnnum != turn), h.Show());
            return;
        }
        h.Do("call TienLenMienNamController.chonBai " + i);
        h.Do("call TienLenMienNamController.danhBai");
        // A play the server accepts shows as fewer active cards. A refused one would leave the
        // count unchanged and fail this wait.
        Assert.True(h.RunUntil(() => Cards(c) < before), h.Show());
    }

    /// <summary>Plays until my hand is empty (the phantom only leads when it is free to, so I win).</summary>
    static void PlayOut(Harness h, TienLenMienNamController c)
    {
        while (Cards(c) > 0)
        {
            // Waits for either the turn or an empty hand, because the last card played can end the
            // hand before another turn comes. The recheck below avoids calling PlayFirst after the
            // hand is over.
            Assert.True(h.RunUntil(() => MyTurn(c) || Cards(c) == 0), h.Show());
            if (Cards(c) > 0) PlayFirst(h, c);
        }
        // btnBatDau showing again marks the end of the hand. Seat 0 is this player, so its WinLose
        // sprite must be the win mark.
        Assert.True(h.RunUntil(() => c.btnBatDau.activeSelf), h.Show());
        Assert.Equal("thang_tienlen", c.players[0].transform.Find("WinLose").GetComponent<UISprite>().spriteName);
    }

    /// <summary>
    /// Reads the Money label under the seat's second child. The tests compare it with
    /// CommonFunction.FormatMoney of the server figure, so 250000 shows as "250.000".
    /// </summary>
    static string MoneyOf(Component seat) { return seat.transform.GetChild(1).Find("Money").GetComponent<UILabel>().text; }

    /// <summary>Another player, logged in on the server with a link of its own (its program is not run here).</summary>
    static GameServer.Client Other(Harness h, string name, long money)
    {
        // The login key is "user:" plus the lowercased name, so Other(h, "Friend", ...) creates
        // "user:friend".
        GameServer.Account a = h.Server.CreateAccount("user:" + name.ToLowerInvariant(), 1);
        a.Name = a.Nick = name;
        a.Money = money;
        GameServer.Client other = new GameServer.Client();
        // NewSecret is called under Server.Gate, the same lock Request holds when it hands the
        // message to the server.
        lock (h.Server.Gate) other.Secret = h.Server.NewSecret(a, other);
        return other;
    }

    /// <summary>The other player's card request as its program sends it: i32 userid, u8 sub, then i32s and strings.</summary>
    static void Request(Harness h, GameServer.Client other, byte cmd, int sub, params object[] args)
    {
        // Fields are written in the order the server handler reads them. Each arg is either a
        // string or an int: any other type fails the (int) unboxing with an InvalidCastException.
        Message m = new Message(cmd);
        myIO.writeInt(other.Account.UserId, m);
        myIO.writeByte(sub, m);
        foreach (object a in args)
        {
            if (a is string) myIO.writeString((string)a, m);
            else myIO.writeInt((int)a, m);
        }
        // Writing leaves the buffer position at the end, so it is reset to 0 before the handler
        // starts reading.
        m.getBuffer().setPosition(0);
        // The message goes straight to the server's handler for cmd, under the Gate lock, with no
        // socket involved.
        lock (h.Server.Gate) h.Server.Udp[cmd](other, m);
    }

    /// <summary>
    /// Counts shown lines that contain "History/" and end in "note: " plus the given note. This
    /// lets a test check that every hand appears once.
    /// </summary>
    static int HistoryRows(Harness h, string note) { return h.Show().Split('\n').Count(l => l.Contains("History/") && l.EndsWith("note: " + note)); }

    [Fact]
    public void Tlmn_LobbyListsTables_SitAndStartDealsThirteen()
    {
        using (Harness h = new Harness())
        {
            // ButtonMenu16 with ItemChonBan rows leads to the TienLenMienNamController table.
            Sit(h, "ButtonMenu16", "ItemChonBan");
            TienLenMienNamController c = h.Find<TienLenMienNamController>();
            Assert.True(c.panelBan.activeSelf && c.btnBatDau.activeSelf && c.lbCountDown.gameObject.activeSelf);
            h.Do("call TienLenMienNamController.batDau");
            // The hand counts as dealt only when both 13 active cards and the "TotalCard:" text
            // are shown.
            Assert.True(h.RunUntil(() => Cards(c) == 13 && h.Show().Contains("TotalCard:")), h.Show());
            Assert.False(c.btnBatDau.activeSelf);
            // Leaving the running hand for another table, where none runs: no seat shows the old hand.
            h.Do("call TienLenMienNamController.roiBan");
            Assert.True(h.RunUntil(() => c.panelChonBan.activeSelf && h.Show().Contains(Lobby)), h.Show());
            // Picks the second row, ItemChonBan#2, which is a different table from the one just
            // left.
            h.Do("call ItemChonBan#2.Button1Pick");
            Assert.True(h.RunUntil(() => c.panelBan.activeSelf && c.btnBatDau.activeSelf && h.Show().Contains("Bot")), h.Show());
            // Lets half a second more run, so any late update of the old hand would already be on
            // screen before the checks below.
            h.Run(0.5f);
            Assert.DoesNotContain("TotalCard:", h.Show());
            Assert.True(Cards(c) == 0 && c.listCardTable.All(s => !s.gameObject.activeSelf), h.Show());
        }
    }

    [Fact]
    public void Tlmn_PlayAndPass_HandEndsWithWinnerAndMoney_NewHand()
    {
        using (Harness h = new Harness())
        {
            Sit(h, "ButtonMenu16", "ItemChonBan");
            TienLenMienNamController c = h.Find<TienLenMienNamController>();
            bool passed = false;
            // Tries up to 8 hands until one starts with btnBoLuot visible on this player's first
            // turn. Every hand is still played out, so money is won each time.
            for (int hand = 0; hand < 8 && !passed; hand++)
            {
                h.Do("call TienLenMienNamController.batDau");
                Assert.True(h.RunUntil(() => Cards(c) == 13 && MyTurn(c)), h.Show());
                if (c.btnBoLuot.activeSelf)
                {
                    // The phantom led: pass, it leads again, the table shows my pass.
                    h.Do("call TienLenMienNamController.boLuot");
                    Assert.True(h.RunUntil(() => c.players[0].transform.Find("Boluot").gameObject.activeSelf), h.Show());
                    passed = true;
                }
                PlayOut(h, c);
            }
            Assert.True(passed);
            // Accounts[0] is this player's account, the same one whose UserId names the player in
            // the history test.
            long money = h.Server.Accounts[0].Money;
            Assert.True(money > 100000);
            // The seat label may update after the server balance, so it gets a longer wait than
            // the default.
            Assert.True(h.RunUntil(() => MoneyOf(c.players[0]) == CommonFunction.FormatMoney(money), 12f), h.Show());
            Assert.True(c.btnBatDau.activeSelf);
        }
    }

    [Fact]
    public void Tlmn_RefusedPlayShowsServerReason()
    {
        using (Harness h = new Harness())
        {
            Sit(h, "ButtonMenu16", "ItemChonBan");
            TienLenMienNamController c = h.Find<TienLenMienNamController>();
            h.Do("call TienLenMienNamController.batDau");
            Assert.True(h.RunUntil(() => Cards(c) == 13 && MyTurn(c)), h.Show());
            PlayFirst(h, c);
            // Waits for a turn with btnBoLuot hidden. The earlier single card must have been
            // answered or passed, so this player now leads.
            Assert.True(h.RunUntil(() => MyTurn(c) && !c.btnBoLuot.activeSelf), h.Show());
            // I lead freely: my lowest and my highest card, two ranks, are no set; the server refuses them.
            int cards = Cards(c);
            // Slots 0 and cards-1 are the two ends of the hand. Raising both makes two cards of
            // different ranks.
            h.Do("call TienLenMienNamController.chonBai 0");
            h.Do("call TienLenMienNamController.chonBai " + (cards - 1));
            h.Do("call TienLenMienNamController.danhBai");
            // The expected text is read from the server's data under "server/cards", so the test
            // follows its wording.
            Assert.True(h.RunUntil(() => h.Show().Contains(h.Server.Data("server/cards")["texts"]["Invalid"].ToString())), h.Show());
            // A refused play leaves both the turn and the card count as they were.
            Assert.True(MyTurn(c) && Cards(c) == cards);
        }
    }

    [Fact]
    public void Tlmn_ChatAndInvite()
    {
        using (Harness h = new Harness())
        {
            // The friend is logged in before Sit, so it is present when the invite list is filled.
            // The wait below expects exactly one row.
            GameServer.Client friend = Other(h, "Friend", 250000);
            Sit(h, "ButtonMenu16", "ItemChonBan");
            h.Do("set ChatCardGameControl.inputtextchat xin chao");
            h.Do("call ChatCardGameControl.callsend");
            Assert.Contains("xin chao", h.Show("ChatCardGameControl"));
            h.Do("call TienLenMienNamController.moiChoi");
            InvitePlayCard invite = h.Find<InvitePlayCard>();
            Assert.True(h.RunUntil(() => invite.scrollViewInVitePlay.GetComponent<InfiniteListPopulator>().listItemsScrollView.Count == 1), h.Show());
            h.Do("set InvitePlayCard.checkBoxAll true");
            h.Do("call InvitePlayCard.CheckAll");
            h.Do("call InvitePlayCard.SendInvite");
            // The server records the invite under the friend's user id, and the invite popup
            // closes.
            Assert.True(h.RunUntil(() => h.Server.CardInvites.ContainsKey(friend.Account.UserId)), h.Show());
            Assert.False(invite.gameObject.activeSelf);
            // The friend sits down and chats: its name, money and line show on this player's screen.
            Request(h, friend, 37, 1, 0, 0);
            Assert.True(h.RunUntil(() => h.Show("TienLenMienNamController").Contains("Friend") && h.Show("TienLenMienNamController").Contains("250.000")), h.Show());
            Request(h, friend, 37, 20, "chao ban");
            // Finds the friend's index in playerontable and converts it with convpos to the screen
            // seat that indexes the chat label and frame arrays.
            int seat = ShareNetWork.player.tablecard.convpos(Array.FindIndex(ShareNetWork.player.tablecard.playerontable, p => p.player != null && p.player.userid == friend.Account.UserId));
            ChatCardGameControl chat = h.Find<ChatCardGameControl>();
            Assert.True(h.RunUntil(() => chat.lbmessagechatplayer[seat].text == "chao ban" && chat.sframeshowchatplayer[seat].activeSelf), h.Show());
            // It leaves: its seat shows empty.
            Request(h, friend, 37, 10, 0, 0);
            Assert.True(h.RunUntil(() => !h.Show("TienLenMienNamController").Contains("Friend") && !h.Show("TienLenMienNamController").Contains("250.000")), h.Show());
        }
    }

    [Fact]
    public void Tlmn_LeaveToLobby_HistoryAndTop()
    {
        using (Harness h = new Harness())
        {
            Sit(h, "ButtonMenu16", "ItemChonBan");
            TienLenMienNamController c = h.Find<TienLenMienNamController>();
            h.Do("call TienLenMienNamController.batDau");
            Assert.True(h.RunUntil(() => Cards(c) == 13 && MyTurn(c)), h.Show());   // the hand's slots show before the deal
            PlayOut(h, c);
            h.Do("call TienLenMienNamController.roiBan");
            // Leaving after a finished hand shows the lobby together with both the "History/" and
            // the "Top/" entries.
            Assert.True(h.RunUntil(() => c.panelChonBan.activeSelf && h.Show().Contains("History/") && h.Show().Contains("Top/")), h.Show());
            string shown = h.Show();
            Assert.Contains("note: Thắng", shown);
            // The guest's user name is "PLAYER" followed by its server user id.
            Assert.Contains("userName: PLAYER" + h.Server.Accounts[0].UserId, shown);
            Assert.Contains(Lobby, shown);
            // Another hand, then the history again: the two hands, each once.
            h.Do("call ItemChonBan.Button1Pick");
            Assert.True(h.RunUntil(() => c.panelBan.activeSelf && c.btnBatDau.activeSelf), h.Show());
            h.Do("call TienLenMienNamController.batDau");
            Assert.True(h.RunUntil(() => Cards(c) == 13 && MyTurn(c)), h.Show());
            PlayOut(h, c);
            h.Do("call TienLenMienNamController.roiBan");
            // Waits for at least two rows, then asserts exactly two. A hand listed twice would
            // fail here.
            Assert.True(h.RunUntil(() => c.panelChonBan.activeSelf && HistoryRows(h, "Thắng") >= 2), h.Show());
            Assert.Equal(2, HistoryRows(h, "Thắng"));
        }
    }

    [Fact]
    public void Tlmn_NewStartWhileSeated_ReconnectToRunningHand()
    {
        using (Harness h = new Harness())
        {
            Sit(h, "ButtonMenu16", "ItemChonBan");
            // Restarts after sitting down. The wait expects the app to come back on its own into
            // the TienLenMienNamLarge scene at the same table.
            h.Restart();
            Assert.True(h.RunUntil(() => h.Scene == "TienLenMienNamLarge" && h.Find<TienLenMienNamController>().panelBan.activeSelf
                && h.Show().Contains("Bot")), h.Show());
            TienLenMienNamController c = h.Find<TienLenMienNamController>();
            h.Do("call TienLenMienNamController.batDau");
            Assert.True(h.RunUntil(() => Cards(c) == 13 && MyTurn(c)), h.Show());
            // Every card sprite is hidden, so 13 cards can show again only if the reconnect brings
            // the running hand back.
            foreach (UISprite s in c.listCard) s.gameObject.SetActive(false);
            ShareNetWork.session.disconnectUDP();
            Assert.True(h.RunUntil(() => h.Find<GameCardNetworkControl>().reconnectscene.activeSelf), h.Show());
            // Both the reconnect screen closing and the 13 cards coming back must happen, with a
            // longer limit than the default.
            Assert.True(h.RunUntil(() => !h.Find<GameCardNetworkControl>().reconnectscene.activeSelf && Cards(c) == 13, 20f), h.Show());
        }
    }

    [Fact]
    public void Lieng_SitStart_CallFoldAndRaise_LeaveToLobby()
    {
        using (Harness h = new Harness())
        {
            // ButtonMenu17 with ItemChonBanLieng rows leads to the LiengController table.
            Sit(h, "ButtonMenu17", "ItemChonBanLieng");
            LiengController c = h.Find<LiengController>();
            // Reads the Status label of a seat through its child path. "C", "B" and empty are the
            // values the steps below expect.
            Func<int, string> status = seat => c.players[seat].transform.GetChild(3).GetChild(0).Find("Status").GetComponent<UILabel>().text;
            // Call: the phantom checks, the hands are shown and compared.
            h.Do("call LiengController.batDau");
            Assert.True(h.RunUntil(() => c.panelAction.activeSelf && c.lbTienThang.text == "200"), h.Show());
            // Before theo, the other seat's first card shows the sprite "QUAN BAI UP". After the
            // hand it must show another sprite.
            Assert.Equal("QUAN BAI UP", c.players[1].transform.Find("Pocker").GetChild(0).GetComponent<UISprite>().spriteName);
            h.Do("call LiengController.theo");
            Assert.True(h.RunUntil(() => c.btnBatDau.activeSelf && status(0) == "C" && status(1) == "C"), h.Show());
            Assert.NotEqual("QUAN BAI UP", c.players[1].transform.Find("Pocker").GetChild(0).GetComponent<UISprite>().spriteName);
            // Raise: the phantom folds and I take the pot.
            h.Do("call LiengController.batDau");
            Assert.True(h.RunUntil(() => c.panelAction.activeSelf), h.Show());
            long before = h.Server.Accounts[0].Money;
            h.Do("call LiengController.to");
            Assert.True(h.RunUntil(() => c.btnBatDau.activeSelf && status(1) == "B" && c.lbTienThang.text == "300"), h.Show());
            // After "to" the server balance must rise by exactly 200 from the value read before
            // it.
            Assert.Equal(before + 200, h.Server.Accounts[0].Money);
            Assert.True(h.RunUntil(() => MoneyOf(c.players[0]) == CommonFunction.FormatMoney(before + 200), 5f), h.Show());
            // Fold: the phantom takes the pot.
            h.Do("call LiengController.batDau");
            Assert.True(h.RunUntil(() => c.panelAction.activeSelf), h.Show());
            h.Do("call LiengController.bo");
            Assert.True(h.RunUntil(() => c.btnBatDau.activeSelf && status(0) == "B"), h.Show());
            h.Do("call LiengController.roiBan");
            Assert.True(h.RunUntil(() => c.panelChonBan.activeSelf && h.Show().Contains("History/") && h.Show().Contains(Lobby)), h.Show());
            // A second table: its own player and nothing of the last table's hand (bets, statuses, results, pot).
            h.Do("call ItemChonBanLieng.Button2Pick");
            Assert.True(h.RunUntil(() => c.panelBan.activeSelf && ShareNetWork.player.tablecardid == 1), h.Show());
            // Takes the bot's name from the server's table with Cmd 36 and Id 1: it is the filled
            // seat with no Account.
            string bot = h.Server.CardTables.First(t => t.Cmd == 36 && t.Id == 1).Seats.First(s => s != null && s.Account == null).Name;
            Assert.True(h.RunUntil(() => h.Show("LiengController").Contains(bot)), h.Show());
            string shown = h.Show("LiengController");
            // The new table must show no BetMoney or Result text, empty statuses for seats 0 and
            // 1, and an empty pot label.
            Assert.DoesNotContain("BetMoney", shown);
            Assert.DoesNotContain("Result", shown);
            Assert.True(status(0) == string.Empty && status(1) == string.Empty && c.lbTienThang.text == string.Empty, shown);
            // Another player sits down, then leaves: its seat shows empty.
            GameServer.Client other = Other(h, "Other", 250000);
            // Command 36 with sub 1 and the ints 1, 1 seats the other player at this table. Sub 10
            // with the same ints removes it.
            Request(h, other, 36, 1, 1, 1);
            Assert.True(h.RunUntil(() => h.Show("LiengController").Contains("Other") && h.Show("LiengController").Contains("250.000")), h.Show());
            Request(h, other, 36, 10, 1, 1);
            Assert.True(h.RunUntil(() => !h.Show("LiengController").Contains("Other") && !h.Show("LiengController").Contains("250.000")), h.Show());
        }
    }

    [Fact]
    public void Lieng_RefusedRaiseShowsReason_NewHands_HistoryAndTop()
    {
        using (Harness h = new Harness())
        {
            // With 500 and a table stake of 100, five folded hands use up the whole balance.
            Sit(h, "ButtonMenu17", "ItemChonBanLieng", 500);   // just enough to sit at the 100 table
            LiengController c = h.Find<LiengController>();
            for (int hand = 0; hand < 5; hand++)
            {
                h.Do("call LiengController.batDau");
                Assert.True(h.RunUntil(() => c.panelAction.activeSelf), h.Show());
                // Only the fifth hand tries "to". The refusal text comes from the server data, and
                // the action panel stays open afterward.
                if (hand == 4)
                {
                    // The ante took the last 100: a raise is refused (only all-in is left), the turn stays mine.
                    h.Do("call LiengController.to");
                    Assert.True(h.RunUntil(() => h.Show().Contains(h.Server.Data("server/cards")["texts"]["RaiseNoMoney"].ToString())), h.Show());
                    Assert.True(c.panelAction.activeSelf);
                }
                h.Do("call LiengController.bo");
                Assert.True(h.RunUntil(() => c.btnBatDau.activeSelf && !c.panelAction.activeSelf), h.Show());
            }
            Func<int, string> winLose = seat => c.players[seat].transform.Find("WinLose").GetComponent<UISprite>().spriteName;
            Assert.True(h.RunUntil(() => winLose(0) == "thua_tienlen" && winLose(1) == "thang_tienlen"), h.Show());
            h.Do("call LiengController.roiBan");
            // Five folded hands at 100 each add up to the "score: -500" shown, and five "Thua"
            // history rows are expected.
            Assert.True(h.RunUntil(() => c.panelChonBan.activeSelf && h.Show().Contains("score: -500")), h.Show());
            Assert.Equal(5, HistoryRows(h, "Thua"));
        }
    }

    [Fact]
    public void Lieng_InvitationShownAndAccepted_ReconnectToRunningHand()
    {
        using (Harness h = new Harness())
        {
            h.Do("call UserAuth.ButtonPlayNow");
            Assert.True(h.RunUntil(() => h.Scene == "MenuGame"), h.Show());
            h.Do("call MenuGame.ButtonMenu17");
            Assert.True(h.RunUntil(() => h.Show().Contains(Lobby)), h.Show());
            // The friend account is never logged in here. CardInvite is called directly on the
            // server for the table with Cmd 36 and Id 1.
            GameServer.Account friend = h.Server.CreateAccount("user:friend", 1);
            friend.Name = "Friend";
            h.Server.CardInvite(friend, h.Server.CardTables.First(t => t.Cmd == 36 && t.Id == 1), h.Server.FindAccount(ShareNetWork.player.userid));
            // The invite text names the friend and the stake of table 1, 500.
            Assert.True(h.RunUntil(() => h.Show().Contains("Friend đang mời chơi mức cược 500")), h.Show());
            h.Do("call LiengController.chapNhanLoiMoi");
            LiengController c = h.Find<LiengController>();
            Assert.True(h.RunUntil(() => c.panelBan.activeSelf && h.Show().Contains("Bot") && ShareNetWork.player.tablecardid == 1), h.Show());
            h.Do("call LiengController.batDau");
            Assert.True(h.RunUntil(() => c.panelAction.activeSelf && c.lbTienThang.text == "1.000"), h.Show());
            // The pot label is cleared and the action panel hidden, so only state resent after the
            // reconnect can restore "1.000" and the panel.
            c.lbTienThang.text = string.Empty;
            c.panelAction.SetActive(false);
            ShareNetWork.session.disconnectUDP();
            Assert.True(h.RunUntil(() => h.Find<GameCardNetworkControl>().reconnectscene.activeSelf), h.Show());
            Assert.True(h.RunUntil(() => !h.Find<GameCardNetworkControl>().reconnectscene.activeSelf && c.panelAction.activeSelf && c.lbTienThang.text == "1.000", 20f), h.Show());
            h.Do("call LiengController.theo");
            Assert.True(h.RunUntil(() => c.btnBatDau.activeSelf && !c.panelAction.activeSelf), h.Show());
        }
    }

    // ---- TableCard's hint rules (cards.md §6; the mends of cards.md §3 slips 1-3) ----

    static TableCard Table(byte[] scards, byte[] owners, byte[] onTable)
    {
        // Builds a TableCard with the given deck cards (Scards) and their owners (Scardsposition),
        // 13 as Maxcardplayer and Turnnum 1. It then calls the private UpdateCardSet with the
        // cards on the table, which may be null.
        TableCard t = new TableCard(0, 0, 100, 5, 0, 2, 2, 0);
        t.Scards = scards;
        t.Scardsposition = owners;
        t.Maxcardplayer = 13;
        t.Turnnum = 1;
        Invoke(t, "UpdateCardSet", onTable);
        return t;
    }

    static object Invoke(TableCard t, string name, params object[] args)
    {
        // Reaches TableCard's non-public instance methods by name. A wrong name gives a null
        // MethodInfo and a NullReferenceException.
        return typeof(TableCard).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(t, args);
    }

    static int[] Available(TableCard t, params int[] hand)
    {
        // ShowAvailableCard changes the given array in place, setting every card it does not offer
        // to -1. The same array is returned so the test can compare it.
        Invoke(t, "ShowAvailableCard", hand);
        return hand;
    }

    [Fact]
    public void Hints_OverThreePairs_OfferFourOfAKind_NotTwoPairs()
    {
        TableCard t = Table(new byte[0], new byte[0], new byte[] { 8, 9, 12, 13, 16, 17 });   // 3-3, 4-4, 5-5
        // Over three consecutive pairs, neither the two pairs 9-9 and 10-10 nor the single K is
        // offered. All five become -1.
        Assert.Equal(new[] { -1, -1, -1, -1, -1 }, Available(t, 32, 33, 36, 37, 48));            // 9-9, 10-10, K
        Assert.Equal(new[] { 44, 45, 46, 47, -1 }, Available(t, 44, 45, 46, 47, 8));             // Q-Q-Q-Q, 3
        // Picking card 45 raises all four queens, indices 0 to 3. The 3 at index 4 is left down.
        int[] up = (int[])Invoke(t, "GetCardsUp", new[] { 44, 45, 46, 47, 8 }, 1, 45);
        Assert.Equal(new[] { 0, 1, 2, 3 }, up);
    }

    [Fact]
    public void Hints_AceOfValueZero_IsAPairPartner()
    {
        TableCard t = Table(new byte[0], new byte[0], new byte[] { 7 });                       // a black 2
        // Aces are cards 0 and 1 (rank 0), so the value 0 is a real card. A-A counts as a pair
        // alongside Q-Q and K-K, and all six indices are raised.
        int[] up = (int[])Invoke(t, "GetCardsUp", new[] { 45, 44, 49, 48, 1, 0 }, 0, 45);       // Q-Q, K-K, A-A
        Assert.Equal(new[] { 0, 1, 2, 3, 4, 5 }, up);
    }

    [Fact]
    public void PlayedCards_LeaveTheHandAtTheirDeckPosition()
    {
        TableCard t = Table(new byte[] { 2, 0, 1 }, new byte[] { 1, 2, 2 }, null);
        // The played card's value, 0, is used as the index into Scardsposition rather than its
        // place in Scards. Entry 0 changes from 1 to 11, while Scards[1], which holds the 0, keeps
        // owner 2.
        Invoke(t, "UpdateHaBai", new byte[] { 0 });
        Assert.Equal(new byte[] { 11, 2, 2 }, t.Scardsposition);
        // The counts match owner value 1 belonging to seat 0 and value 2 to seat 1. Seat 0 had the
        // single 1 and now has none; seat 1 keeps its two 2s.
        Assert.Equal(0, t.getcountcard(0));
        Assert.Equal(2, t.getcountcard(1));
    }
}
