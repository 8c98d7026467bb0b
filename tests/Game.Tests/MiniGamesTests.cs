// The jobs, run as the player runs them: the mini games MiniGameManager opens on the menu,
// the scenes "NoHuThanTaiLarge" and "MainThuyCung", against the stand-in server's rounds.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using socketplugin;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Opens the mini games from the logged-in menu, through MiniGameManager or a menu button, and
/// plays rounds. The client's cards, labels and gold are checked against the rows the server
/// records per game slot: 0 for poker, 1 for 777, 4 for Thủy Cung, 5 for Nổ Hũ and 6 for Cao Thấp
/// Bida. Menu builds the Harness that the test's using block disposes, and LastRow and Money read
/// server state under h.Server.Gate. Several tests fix the next outcome by writing into the
/// server's per-account mini state under the same lock before pressing a button. Expected balances
/// start from 100000.
/// </summary>
public class MiniGamesTests
{
    /// <summary>
    /// Indexes a DefineLanguage text array by the current language, so expected strings follow
    /// GlobalVariable's setting.
    /// </summary>
    static string Lang(string[] texts) { return texts[GlobalVariable.Instance.indexLanguage]; }

    /// <summary>A guest on the menu, its MiniGameManager ready.</summary>
    static Harness Menu(out GameServer.Account a)
    {
        Harness h = new Harness();
        a = h.Server.CreateAccount("guest:" + h.DeviceId, 0);
        a.Nick = "Mini Tester";
        h.Do("call UserAuth.ButtonPlayNow");
        // The wait ends once a user id has been set. The extra half second lets the menu's
        // mini-game setup run before the test starts.
        Assert.True(h.RunUntil(() => h.Scene == "MenuGame" && ShareNetWork.player.userid != 0), h.Show());
        h.Run(0.5f);
        return h;
    }

    static JsonObject LastRow(Harness h, int slot)
    {
        // Returns the newest row recorded for the slot, or null when none exists yet, so tests can
        // poll until a spin reaches the server.
        lock (h.Server.Gate) return h.Server.SlotRows.ContainsKey(slot) ? h.Server.SlotRows[slot].LastOrDefault() : null;
    }

    /// <summary>
    /// Reads the balance under Gate because the server updates accounts while the client runs.
    /// </summary>
    static long Money(Harness h, GameServer.Account a) { lock (h.Server.Gate) return a.Money; }

    [Fact]
    public void OpenDragHelpClose()
    {
        GameServer.Account a;
        using (Harness h = Menu(out a))
        {
            MiniGameManager mg = h.Find<MiniGameManager>();
            h.Do("call MiniGameManager.ShowPocker");
            h.Do("call MiniGameManager.ShowSlot777");
            // Slot777, opened after Poker, has panel depth 1000.
            Assert.True(mg.pocker.gameObject.activeSelf && mg.slot777.gameObject.activeSelf);
            Assert.Equal(1000, mg.slot777.GetComponent<UIPanel>().depth);
            // Dragging Poker's handle must raise Poker to 1000 and drop 777 to 80, so the panel
            // last touched is drawn on top.
            mg.dragPocker.SendMessage("OnDrag", Vector2.zero);
            Assert.Equal(1000, mg.pocker.GetComponent<UIPanel>().depth);
            Assert.Equal(80, mg.slot777.GetComponent<UIPanel>().depth);
            h.Do("call PokerController.Question");
            Assert.True(mg.panelHelp.transform.Find("Pocker").gameObject.activeSelf);
            h.Do("call PokerController.CloseDialog");
            // CloseDialog must hide the poker panel.
            Assert.False(mg.pocker.gameObject.activeSelf);
        }
    }

    [Fact]
    public void Pocker_SpinShowsServerCardsAndPrize_NotEnoughMoney()
    {
        GameServer.Account a;
        using (Harness h = Menu(out a))
        {
            h.Do("call MiniGameManager.ShowPocker");
            PokerController poker = h.Find<PokerController>();
            // The first bet label reading "100" shows that the bet list has loaded.
            Assert.True(h.RunUntil(() => poker.slotPick3.transform.GetChild(0).GetComponent<UILabel>().text == "100"), h.Show("PokerController"));
            h.Do("call PokerController.StartSlotMachine");
            Assert.True(h.RunUntil(() => LastRow(h, 0) != null), h.Show("PokerController"));
            JsonObject row = LastRow(h, 0);
            // The slot-0 row's result holds five comma-separated indexes into
            // CommonFunction.ListPocker.
            int[] cards = ((string)row["result"]).Split(',').Select(int.Parse).ToArray();
            UISprite last = poker.transform.GetChild(4).GetChild(1).GetComponent<UISprite>();
            // The wait, up to 8, ends only when the fifth card's mask is hidden and its sprite
            // equals the server's fifth card, so the reels have stopped on the server's hand.
            Assert.True(h.RunUntil(() => !poker.mask.GetChild(4).gameObject.activeSelf && last.spriteName == CommonFunction.ListPocker[cards[4]], 8), last.spriteName);
            h.Run(0.2f);
            for (int i = 0; i < 5; i++)
                Assert.Equal(CommonFunction.ListPocker[cards[i]], poker.transform.GetChild(i).GetChild(1).GetComponent<UISprite>().spriteName);
            // Balance = 100000 − 100 bet + reward. For example, a reward of 0 leaves 99900.
            Assert.Equal(100000 - 100 + (long)row["reward"], Money(h, a));
            Assert.Equal(Money(h, a), ShareNetWork.player.money);
            if ((long)row["reward"] > 0) Assert.Equal(CommonFunction.FormatMoney((long)row["reward"]), poker.labelResult.text);
            // The result panel must close by itself, and labelResult must leave the dump with it.
            Assert.True(h.RunUntil(() => !poker.panelResult.activeSelf), h.Show("PokerController"));
            Assert.DoesNotContain("labelResult", h.Show("PokerController"));   // closes with its panel

            // Only the client's money is lowered; the server account is untouched, so the refusal
            // comes from the client's own check.
            ShareNetWork.player.money = 100;   // the bet must be below the balance
            h.Do("call PokerController.StartSlotMachine");
            Assert.Contains(Lang(DefineLanguage.MiniGameNotEnoughMoney1), h.Show());
        }
    }

    [Fact]
    public void Slot777_EvenLinesSpin_ServerReelsAndLines()
    {
        GameServer.Account a;
        using (Harness h = Menu(out a))
        {
            h.Do("call MiniGameManager.ShowSlot777");
            SlotController slot = h.Find<SlotController>();
            // The bet label reading "100" shows that the slot's bets have loaded.
            Assert.True(h.RunUntil(() => slot.confirm1K.transform.GetChild(0).GetComponent<UILabel>().text == "100"), h.Show("SlotController"));
            h.Do("call SlotController.ShowLineBet");
            h.Run(0.3f);
            h.Do("call PanelLineBet.Chan");
            h.Do("call PanelLineBet.Close");
            // After Chan the line count must read 10.
            Assert.Equal("10", slot.lbDong.text);
            h.Do("call SlotController.StartSlotMachine");
            Assert.True(h.RunUntil(() => LastRow(h, 1) != null), h.Show("SlotController"));
            Assert.True(h.RunUntil(() => slot.slotLineWin.LinesWin.Any(l => l.activeSelf), 8), h.Show("SlotController"));
            JsonObject row = LastRow(h, 1);
            Assert.Equal(10, (int)row["betLine"]);
            // Ten lines at 100 each cost 1000, so the balance is 100000 − 1000 + reward.
            Assert.Equal(100000 - 1000 + (long)row["reward"], Money(h, a));
            Assert.Equal(10, slot.slotLineWin.LinesWin.Count(l => l.activeSelf));
            Assert.All(Enumerable.Range(0, 20), i => Assert.Equal(i % 2 == 1, slot.slotLineWin.LinesWin[i].activeSelf));
        }
    }

    [Fact]
    public void NoHuThanTai_DealHoldDraw_RefusedDraw_LargeScene()
    {
        GameServer.Account a;
        using (Harness h = Menu(out a))
        {
            h.Do("call MiniGameManager.ShowNoHuThanTai");
            NoHuThanTaiController vp = h.Find<NoHuThanTaiController>();
            // The stake label starts at 1000.
            Assert.True(h.RunUntil(() => vp.labelSoCuoc.text == CommonFunction.FormatMoney(1000)), h.Show("NoHuThanTaiController"));
            long pot;
            // The pot is read from the server under Gate, and the client's pot label must show it
            // formatted.
            lock (h.Server.Gate) pot = h.Server.Jackpot(5, 0, 0);
            Assert.True(h.RunUntil(() => vp.labelSoQuy.text == CommonFunction.FormatMoney(pot)), vp.labelSoQuy.text);
            h.Do("call NoHuThanTaiController.Button10k");          // stake 1000 + 1000
            h.Do("call NoHuThanTaiController.ButtonLat");
            h.Run(0.5f);
            h.Do("call NoHuThanTaiController.ButtonClose");          // closed while the reels stop, then opened: the hand shows
            h.Do("call MiniGameManager.ShowNoHuThanTai");
            // Once back on screen the button must read MiniGameNHTTRut and all five masks must be
            // hidden, so the dealt hand is visible.
            Assert.True(h.RunUntil(() => vp.labelBtLat.text == Lang(DefineLanguage.MiniGameNHTTRut), 8), h.Show("NoHuThanTaiController"));
            Assert.All(Enumerable.Range(0, 5), i => Assert.False(vp.transform.Find("Game1/Mask").GetChild(i).gameObject.activeSelf));
            // The whole 2000 stake is taken at the deal.
            Assert.Equal(100000 - 2000, Money(h, a));
            h.Do("call NoHuThanTaiController.ButtonMax");            // in a hand: the stake stays
            h.Do("call NoHuThanTaiController.ButtonHold1");
            h.Do("call NoHuThanTaiController.ButtonLat");
            // The draw must write a slot-5 row, and the button must return to MiniGameNHTTLat.
            Assert.True(h.RunUntil(() => LastRow(h, 5) != null && vp.labelBtLat.text == Lang(DefineLanguage.MiniGameNHTTLat), 8), h.Show("NoHuThanTaiController"));
            JsonObject row = LastRow(h, 5);
            Assert.Equal(2000, (long)row["bet"]);
            // Balance = 100000 − 2000 + the row's reward, and the first result label shows the
            // row's note.
            Assert.Equal(100000 - 2000 + (long)row["reward"], Money(h, a));
            Assert.Equal((string)row["note"], vp.transform.Find("ShowResult").GetChild(0).GetComponent<UILabel>().text);

            // Waits out the result shown after the draw before dealing again.
            h.Run(2.5f);
            h.Do("call NoHuThanTaiController.ButtonLat");            // a royal flush: the jackpot (result 126)
            Assert.True(h.RunUntil(() => vp.labelBtLat.text == Lang(DefineLanguage.MiniGameNHTTRut), 8), h.Show("NoHuThanTaiController"));
            long jackpot;
            lock (h.Server.Gate)
            {
                GameServer.MiniState s = h.Server.MiniOf(a);
                s.VpDeck.AddRange(new[] { 0, 48, 44, 40, 36 });       // drawn from the end: 10, J, Q, K, A of one suit
                // The jackpot is read before the draw, so the expected amount is the pot that gets
                // paid out.
                jackpot = h.Server.Jackpot(5, 0, 0);
            }
            h.Do("call NoHuThanTaiController.ButtonLat");
            Assert.True(h.RunUntil(() => vp.transform.Find("ShowResult").GetChild(1).GetComponent<UILabel>().text == "+" + CommonFunction.FormatMoney(jackpot), 8), h.Show("NoHuThanTaiController"));
            Assert.All(Enumerable.Range(0, 5), i => Assert.False(vp.transform.Find("Game1/Mask").GetChild(i).gameObject.activeSelf));

            h.Run(2.5f);
            h.Do("call NoHuThanTaiController.ButtonLat");            // a winning hand, then double or nothing
            Assert.True(h.RunUntil(() => vp.labelBtLat.text == Lang(DefineLanguage.MiniGameNHTTRut), 8), h.Show("NoHuThanTaiController"));
            for (int i = 0; i < 5; i++)                              // nothing held
                if (vp.buttonHold[i].transform.GetChild(0).gameObject.activeSelf) h.Do("call NoHuThanTaiController.ButtonHold" + (i + 1));
            long before;
            lock (h.Server.Gate)
            {
                // drawn from the end: K, K, K, A, 3 (three of a kind, x3); then the double: the dealer's 5, the player's K, three more
                h.Server.MiniOf(a).VpDeck.AddRange(new[] { 28, 24, 20, 51, 16, 9, 2, 50, 49, 48 });
                before = a.Money;
            }
            h.Do("call NoHuThanTaiController.ButtonLat");
            Transform buttons = vp.transform.Find("ButtonGo");
            UILabel won = vp.transform.Find("ShowResult").GetChild(1).GetComponent<UILabel>();
            // The win shows as +6.000, which is the 2000 stake times 3.
            Assert.True(h.RunUntil(() => buttons.GetChild(1).gameObject.activeSelf && won.text == "+6.000", 8), h.Show("NoHuThanTaiController"));
            Assert.Equal(before, Money(h, a));                       // not paid while it is at stake
            h.Do("call NoHuThanTaiController.ButtonTheo");
            // ButtonTheo starts the double, and the first turned card must be ListPocker[16].
            Assert.True(h.RunUntil(() => vp.rotPocker[0].GetComponent<UISprite>().spriteName == CommonFunction.ListPocker[16], 5), h.Show("NoHuThanTaiController"));
            h.Do("call NoHuThanTaiController.ButtonHold3");          // the third card is turned: the player's king
            // Winning the double raises the stake label from 6000 to 12000.
            Assert.True(h.RunUntil(() => vp.labelSoCuoc.text == "12.000", 5), h.Show("NoHuThanTaiController"));
            Assert.Equal(CommonFunction.ListPocker[51], vp.rotPocker[2].GetComponent<UISprite>().spriteName);
            h.Do("call NoHuThanTaiController.ButtonHuy");            // collect
            Assert.True(h.RunUntil(() => won.text == "+12.000" && buttons.GetChild(0).gameObject.activeSelf, 5), h.Show("NoHuThanTaiController"));
            // Collecting pays the 12000 on the server, and the slot-5 row records it as the
            // reward.
            Assert.Equal(before + 12000, Money(h, a));
            Assert.Equal(12000, (long)LastRow(h, 5)["reward"]);

            lock (h.Server.Gate) a.Money = 0;                       // the server refuses the next deal
            h.Do("call NoHuThanTaiController.ButtonLat");
            // The server's refusal text must show in mesageLabel.
            Assert.True(h.RunUntil(() => vp.mesageLabel.text == "Bạn không đủ tiền để chơi."), h.Show("NoHuThanTaiController"));
            h.Run(0.2f);
            // After the refusal, the first card in Game1 must keep the sprite "QUAN BAI UP".
            Assert.Equal("QUAN BAI UP", vp.transform.Find("Game1").GetChild(0).GetChild(1).GetComponent<UISprite>().spriteName);

            // Loading NoHuThanTaiLarge directly gives a controller with isMiniGame false, which
            // must still fill its stake label.
            SceneManager.LoadScene("NoHuThanTaiLarge");
            h.Run(1f);
            NoHuThanTaiController large = h.Find<NoHuThanTaiController>();
            Assert.False(large.isMiniGame);
            Assert.True(h.RunUntil(() => large.labelSoCuoc.text != ""), h.Show());
        }
    }

    [Fact]
    public void ThuyCung_SpinBonusHistory()
    {
        GameServer.Account a;
        using (Harness h = Menu(out a))
        {
            // A slot-4 win recorded for this account before the scene opens feeds the side notice
            // checked below.
            lock (h.Server.Gate) h.Server.RecordSlot(4, a, new JsonObject { ["bet"] = 2000, ["reward"] = 7000 });
            h.Do("call MenuGame.ButtonMenu14");
            Assert.True(h.RunUntil(() => h.Scene == "MainThuyCung"), h.Show());
            ThuyCungMain main = h.Find<ThuyCungMain>();
            Assert.True(h.RunUntil(() => main.MucDat.text == "100"), h.Show());
            Assert.True(h.RunUntil(() => main.lbSide.text.Contains("Mini Tester thắng 7000 ở Thủy Cung")), main.lbSide.text);   // this game's notices
            h.Do("call ThuyCungMain.OpenSelectLine");
            h.Do("call ThuyCungPanelLines.Le");                     // the odd lines, 10 of 20
            h.Do("call ThuyCungMain.CloseSelectLine");
            Assert.Equal("10", main.numLines.text);
            h.Do("call ThuyCungMain.StartSpin");
            // The row recorded at setup has no sessionid, so polling for that key waits for the
            // spin's own row.
            Assert.True(h.RunUntil(() => LastRow(h, 4).ContainsKey("sessionid")), h.Show());
            JsonObject row = LastRow(h, 4);
            Assert.True(h.RunUntil(() => main.playerGold.text == CommonFunction.FormatMoney(Money(h, a)), 8), h.Show());
            // betLine is stored as the string "10". Ten lines at the 100 stake cost 1000.
            Assert.Equal("10", (string)row["betLine"]);
            Assert.Equal(100000 - 1000 + (long)row["reward"], Money(h, a));

            h.Do("call ThuyCungMain.SetAutoSpin");                  // auto on spins at once
            // IsInvoking("StartSpin") shows that the next auto spin is scheduled.
            Assert.True(h.RunUntil(() => main.IsInvoking("StartSpin"), 10), h.Show());
            JsonObject auto = LastRow(h, 4);
            long left = Money(h, a);
            h.Do("call ThuyCungMain.SetAutoSpin");                  // off before the next spin
            h.Run((long)auto["reward"] == 0 ? 4f : 8f);              // the next would go out after 2 s or 6 s and the reels' 1.25 s
            // Assert.Same shows that no row was added after auto was turned off, and the balance
            // must be unchanged too.
            Assert.Same(auto, LastRow(h, 4));
            Assert.Equal(left, Money(h, a));

            // One bonus turn is set on the server, so the panel must open with "Lượt mở: 1".
            lock (h.Server.Gate) h.Server.MiniOf(a).MinerTurns = 1;
            h.Do("call ThuyCungMain.OpenDaoVang");
            ThuyCungDaoVang bonus = main.PanelDaoVang;
            Assert.True(h.RunUntil(() => h.Show("ThuyCungDaoVang").Contains("Lượt mở: 1")), h.Show());
            long before = Money(h, a);
            // The prizes are copied before any card opens. The payout is the first prize only when
            // the first three prizes match, and otherwise 0.
            int[] prizes = bonus.listPrize.ToArray();
            foreach (ThuyCungItemDaoVang card in bonus.listItem) bonus.ProcOpenCard(card);
            Assert.True(h.RunUntil(() => bonus.turns == 0 && main.playerGold.text == CommonFunction.FormatMoney(Money(h, a))), h.Show());
            Assert.Equal(before + (prizes[0] == prizes[1] && prizes[1] == prizes[2] ? prizes[0] : 0), Money(h, a));

            h.Do("call ThuyCungMain.ShowLS");
            // The history panel must fill its first child with at least one entry.
            Assert.True(h.RunUntil(() => main.PanelLS.transform.GetChild(0).childCount > 0), h.Show());
        }
    }

    [Fact]
    public void TranhTai_PlayCollect_JackpotAtThreeAces()
    {
        GameServer.Account a;
        using (Harness h = Menu(out a))
        {
            h.Do("call MiniGameManager.ShowTranhTaiCaoThap");
            GameControlTranhTai game = h.Find<GameControlTranhTai>();
            UIControlTranhTai ui = h.Find<UIControlTranhTai>();
            // A notice starting with "Click" shows that the game is ready to play.
            Assert.True(h.RunUntil(() => ui.notice.text.StartsWith("Click")), h.Show("GameControlTranhTai"));
            h.Do("call GameControlTranhTai.Play");
            Assert.True(h.RunUntil(() => game.displayBai.activeSelf), h.Show("GameControlTranhTai"));
            // Play must take the 1000 stake.
            Assert.Equal(100000 - 1000, Money(h, a));
            h.Do("call GameControlTranhTai.ButtonNew");             // collect: the stake comes back as the win
            Assert.True(h.RunUntil(() => game.GetComponentsInChildren<UILabel>().Any(l => l.text == "+1.000")), h.Show("GameControlTranhTai"));
            Assert.Equal(100000, Money(h, a));
            GameControlTranhTai.data.ConvertToList("");             // a start reply with no cards yet
            // An empty start reply must leave history empty.
            Assert.Empty(GameControlTranhTai.data.history);

            h.Run(0.5f);
            h.Do("call GameControlTranhTai.Play");
            Assert.True(h.RunUntil(() => GameControlTranhTai.data.Play && game.displayBai.activeSelf), h.Show("GameControlTranhTai"));
            long jackpot;
            lock (h.Server.Gate)
            {
                // two aces already out: only aces are left in the deck
                GameServer.HiLoRun run = h.Server.MiniOf(a).HiLo[0];
                // Cards is replaced by the values 2 through 51 plus the run's current card, and
                // Aces is set to 2. numberA is set to 2 on the client to match.
                run.Cards = Enumerable.Range(2, 50).Union(new[] { run.Card }).ToList();
                run.Aces = 2;
                // The jackpot is read before the guess, so it is the pot that will be paid.
                jackpot = h.Server.Jackpot(3, 0, 0);
            }
            GameControlTranhTai.data.numberA = 2;
            h.Do("call GameControlTranhTai.ButtonLow");
            Assert.True(h.RunUntil(() => ui.notice.text == "Chúc mừng bạn đã nổ hũ"), h.Show("GameControlTranhTai"));
            // The check is a lower bound: the balance must hold at least the stake's deduction
            // plus that jackpot.
            Assert.True(Money(h, a) >= 100000 - 1000 + jackpot);
        }
    }

    [Fact]
    public void CaoThapBida_FirstBallGuessCollect()
    {
        GameServer.Account a;
        using (Harness h = Menu(out a))
        {
            h.Do("call MiniGameManager.ShowTranhTaiCaoThapBida");
            TranhTaiCaoThap bida = h.Find<TranhTaiCaoThap>();
            UILabel progress = bida.progColl.transform.GetChild(0).GetComponent<UILabel>();
            UILabel result = bida.panelGiai.transform.GetChild(0).GetChild(0).GetComponent<UILabel>();
            // This game uses HiLo[1] on the server and writes its rows to slot 6.
            GameServer.HiLoRun run = h.Server.MiniOf(a).HiLo[1];
            // a spin stops the wheel with the server's ball under the arrow, or drifts that many degrees
            // from its plan (the wheel then shows another ball); the client judges the server's ball
            System.Func<string, float, int> spin = (call, drift) =>
            {
                h.Do("call TranhTaiCaoThap." + call);
                if (drift != 0)
                {
                    h.Run(3f);                                              // the plan is made, the wheel slows
                    bida.biQuay.localEulerAngles += new Vector3(0, 0, drift);
                }
                Assert.True(h.RunUntil(() => bida.spriteCao.GetComponent<UIButton>().isEnabled || bida.panelGiai.activeSelf, 20), h.Show("TranhTaiCaoThap"));
                int ball;
                // While a run is open the ball is the run's current card plus one. Otherwise it is
                // the last value of the newest slot-6 result plus one, so ball numbers count from
                // 1.
                lock (h.Server.Gate) ball = (run.Open ? run.Card : int.Parse(LastRow(h, 6)["result"].ToString().Split(',').Last())) + 1;
                if (drift == 0) Assert.Equal(ball, bida.CurrentSpinning);
                else Assert.NotEqual(ball, bida.CurrentSpinning);
                // The drift is undone so that the next spin starts from the planned angle.
                bida.biQuay.localEulerAngles -= new Vector3(0, 0, drift);
                return ball;
            };
            Assert.True(h.RunUntil(() => bida.muc1.text == "100"), h.Show("TranhTaiCaoThap"));
            int first = spin("SetHigh", 0);
            // The first spin must show its ball as the previous-ball sprite and take the 100
            // stake.
            Assert.Equal("ball" + first + "a", bida.sprPrevBall.spriteName);
            Assert.Equal(100000 - 100, Money(h, a));
            Assert.True(spin("SetHigh", 48) > first && run.Open);          // seed 1: ball 6, then 8, a win; the wheel stops two balls short
            // One win so far shows the progress as "1/12".
            Assert.Equal("1/12", progress.text);
            Assert.True(bida.buttonNhanThuong.GetComponent<BoxCollider>().enabled);
            h.Do("call TranhTaiCaoThap.NhanThuong");
            Assert.StartsWith("+", result.text);
            Assert.True(h.RunUntil(() => LastRow(h, 6) != null), h.Show("TranhTaiCaoThap"));
            // Collecting must record the run's two cards, "5,7", as the row's result.
            Assert.Equal("5,7", LastRow(h, 6)["result"].ToString());
            lock (h.Server.Gate) { run.Cards = new List<int> { 5, 7, 14 }; run.Card = 14; run.Prize = 200; }   // a run left at ball 15
            // The client must pick up the edited run and show ball 15 as the previous ball.
            Assert.True(h.RunUntil(() => bida.sprPrevBall.spriteName == "ball15a", 10), h.Show("TranhTaiCaoThap"));
            Assert.True(spin("SetHigh", 0) < 15 && !run.Open);             // nothing is higher: a loss
            // The loss text must equal the newest row's note, and the progress must read "2/12".
            Assert.Equal(LastRow(h, 6)["note"].ToString(), result.text);
            Assert.Equal("2/12", progress.text);
        }
    }

    [Fact]
    public void JackpotListBoardsTickerGold()
    {
        GameServer.Account a;
        using (Harness h = Menu(out a))
        {
            lock (h.Server.Gate)
            {
                // Two recorded wins feed the leaderboards and the poker ticker checked below.
                h.Server.RecordSlot(0, a, new JsonObject { ["bet"] = 100, ["reward"] = 5000, ["note"] = "Tứ quý", ["type"] = 0 });
                h.Server.RecordSlot(1, a, new JsonObject { ["bet"] = 2000, ["reward"] = 9000, ["note"] = "Ba bảy", ["betLine"] = 20, ["rewardLine"] = 1 });
            }
            MiniGameManager mg = h.Find<MiniGameManager>();
            // The gold label must start at 100000.
            Assert.Equal(CommonFunction.FormatMoney(100000), h.Find<ValueInfo>().gold.text);
            h.Do("call MyButton.OnClick");                          // tier "100"
            h.Do("call MiniGameManager.ShowDialogPickJackpot");
            Assert.True(h.RunUntil(() => mg.panelJackpot.activeSelf), h.Show());
            Item[] rows = mg.scrollview.GetComponentsInChildren<Item>();
            // The jackpot list must hold these five games in this order.
            Assert.Equal(new[] { "Poker", "777", "Tranh Tài Cao Thấp", "Nổ Hũ Thần Tài", "Cao Thấp Bida" }, rows.Select(r => r.gamename.text));
            // Pressing the second row must open Slot777, close the list, and leave no Cao Thấp
            // Bida name in MiniGameManager's dump.
            rows[1].SendMessage("OnPress", true);
            Assert.True(mg.slot777.gameObject.activeSelf);
            Assert.False(mg.panelJackpot.activeSelf);
            Assert.DoesNotContain("Cao Thấp Bida", h.Show("MiniGameManager"));

            h.Do("call MiniGameManager.ShowPocker");
            // The poker panel must show the slot-0 win in its notices.
            Assert.True(h.RunUntil(() => h.Show("PokerController").Contains("Mini Tester thắng 5000 ở Poker")), h.Show("PokerController"));
            h.Do("call PokerController.Achiement");
            Assert.True(h.RunUntil(() => mg.leaderBoard.gameObject.activeSelf && h.Show("PanelLeaderBoardJackPot").Contains("Tứ quý")), h.Show());
            h.Do("call PanelLeaderBoardJackPot.Close");
            // board returns the dump only while the leaderboard is open, so a board that has
            // already closed cannot satisfy the next wait.
            System.Func<string> board = () => mg.leaderBoard.gameObject.activeSelf ? h.Show("PanelLeaderBoardJackPot") : "";
            h.Do("call SlotController.ShowLeaderBoard");            // a board after another board
            Assert.True(h.RunUntil(() => board().Contains("Ba bảy")), board());
            // The 777 board must not still hold the poker entry.
            Assert.DoesNotContain("Tứ quý", board());
            h.Do("call PokerController.Achiement");
            Assert.True(h.RunUntil(() => board().Contains("Tứ quý")), board());
        }
        using (Harness h = new Harness())                            // the list on Login asks to log in first
        {
            MiniGameManager mg = h.Find<MiniGameManager>();
            h.Do("call MyButton.OnClick");
            h.Do("call MiniGameManager.ShowDialogPickJackpot");
            Assert.True(h.RunUntil(() => mg.panelJackpot.activeSelf), h.Show());
            // Pressing the first row without a login must not open Poker. UserAuth's notice must
            // ask the player to log in.
            mg.scrollview.GetComponentsInChildren<Item>()[0].SendMessage("OnPress", true);
            Assert.False(mg.pocker.gameObject.activeSelf);
            Assert.Contains("đăng nhập", h.Find<UserAuth>().notiMessage.label.text);
        }
    }
}
