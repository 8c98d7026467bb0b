// The jobs, run as the player runs them: Bầu Cua, Tài Xỉu and Zigzag on MiniGameManager, the
// scenes "TaiXiuLarge" and "DatCuoc", against the stand-in server's rounds (phases shortened here).
using System.Linq;
using System.Text.Json.Nodes;
using socketplugin;
using Xunit;

/// <summary>
/// Each test logs in as a guest and drives one betting game with player commands. It then checks
/// the result three ways: the server-side account, the client's labels, and the row or board the
/// server recorded for that game.
/// </summary>
public class DiceGamesTests
{
    /// <summary>
    /// This is the notice every test waits for after a bet larger than the account's balance on the
    /// server.
    /// </summary>
    const string NotEnough = "Bạn không đủ tiền để đặt cược";

    /// <summary>
    /// Creates the guest account keyed to the harness's device id, taps Play Now, then waits for
    /// MenuGame and a non-zero user id, so each test starts logged in. The caller owns the returned
    /// harness and disposes it. The later balances (95 000 after a 5 000 bet, 100000 - 1000 in
    /// Zigzag) show the account starts at 100 000.
    /// </summary>
    static Harness Menu(out GameServer.Account a)
    {
        Harness h = new Harness();
        a = h.Server.CreateAccount("guest:" + h.DeviceId, 0);
        h.Do("call UserAuth.ButtonPlayNow");
        Assert.True(h.RunUntil(() => h.Scene == "MenuGame" && ShareNetWork.player.userid != 0), h.Show());
        // Runs half a second more of frames after the menu condition holds, before any game is
        // opened.
        h.Run(0.5f);
        return h;
    }

    /// <summary>Starts a fresh betting phase of the round now, with these phase lengths.</summary>
    static void Restart(Harness h, GameServer.DiceRound r, int[] phases, int[] seconds)
    {
        // Server state is guarded by Gate, so the phase lengths, the phase number and the deadline
        // change together under it.
        lock (h.Server.Gate)
        {
            // Writes into the server's own array, only as far as seconds reaches. With { 8, 10, 3
            // }, phases[0..2] become 8, 10 and 3, and any later entries keep their values. seconds
            // must not be longer than phases.
            for (int i = 0; i < seconds.Length; i++) phases[i] = seconds[i];
            r.Phase = 0;
            // Ends is in milliseconds: for Bầu Cua's 8 s, Ends = Now + 8 000.
            r.Ends = GameServer.GameServer.Now + seconds[0] * 1000L;
        }
    }

    static JsonObject LastRow(Harness h, int slot)
    {
        // Returns the newest row logged for the slot, or null until one exists, so tests can poll
        // it. These tests use slot 7 for Bầu Cua, 2 for Tài Xỉu and 9 for Zigzag.
        lock (h.Server.Gate) return h.Server.SlotRows.ContainsKey(slot) ? h.Server.SlotRows[slot].LastOrDefault() : null;
    }

    /// <summary>
    /// Read under the gate because the server changes the balance while frames run.
    /// </summary>
    static long Money(Harness h, GameServer.Account a) { lock (h.Server.Gate) return a.Money; }

    /// <summary>The board's visible labels, once it has opened.</summary>
    static string Board(Harness h)
    {
        // Stays empty until the leaderboard object is active, so a Contains poll keeps waiting
        // instead of matching old text.
        return h.Find<MiniGameManager>().leaderBoard.gameObject.activeInHierarchy ? h.Show("PanelLeaderBoardJackPot") : "";
    }

    [Fact]
    public void BauCua_BetResultWinnings_RefusedBet_Boards()
    {
        GameServer.Account a;
        using (Harness h = Menu(out a))
        {
            GameServer.DiceRound round = h.Server.BauCua[0];
            // Shortened phases make the round settle within the waits below.
            Restart(h, round, h.Server.BauCuaSeconds, new[] { 8, 10, 3 });
            h.Do("call MiniGameManager.ShowBauCua");
            // The tiers' stakes come from the config: the second chip of tier 1 is 5 x 1000. Bets
            // count once the round's state (its id, the player's gold) has come.
            Assert.True(h.RunUntil(() => h.Show("UIControlBauCua").Contains("checkS2/Label: 5") && h.Show("UIControlBauCua").Contains("LabelID: #") && !h.Show("UIControlBauCua").Contains("LabelID: #0\n")), h.Show("UIControlBauCua"));
            // Picks the second chip (5 on its label), places it on Bau and confirms. The field's
            // bottom label then reads 5, and the server balance drops from 100 000 to 95 000.
            h.Do("call GameControlBauCua.ClickS2");
            h.Do("call GameControlBauCua.Put_Bau");
            h.Do("call GameControlBauCua.XacNhan");
            Assert.True(h.RunUntil(() => h.Show("UIControlBauCua").Contains("button_Bau/LabelBottom: 5")), h.Show());
            Assert.True(h.RunUntil(() => Money(h, a) == 95000), Money(h, a).ToString());

            // The server balance drops to 1 000 while the client still shows 95 000. The next 5
            // 000 bet therefore gets past the client and is refused by the server, which is what
            // the notice proves.
            lock (h.Server.Gate) a.Money = 1000;   // spent elsewhere: the client still counts 95 000
            h.Do("call GameControlBauCua.Put_Cua");
            h.Do("call GameControlBauCua.XacNhan");
            Assert.True(h.RunUntil(() => h.Show("NotiMessage").Contains(NotEnough)), h.Show());

            // Waits up to 15 s for the settled round's row in slot 7. Its reward is the amount
            // paid back.
            Assert.True(h.RunUntil(() => LastRow(h, 7) != null, 15), h.Show());
            long reward = (long)LastRow(h, 7)["reward"];
            // The reward lands on the 1 000 left, so the refused bet must have taken nothing.
            Assert.True(h.RunUntil(() => Money(h, a) == 1000 + reward), Money(h, a) + " for a reward of " + reward);
            int row;
            lock (h.Server.Gate) row = round.Result;
            // DiceRound.Face is one-based while GameControlBauCua.dice holds zero-based indexes,
            // hence the -1 on each of the three dice.
            int[] faces = { GameServer.DiceRound.Face(row, 0) - 1, GameServer.DiceRound.Face(row, 1) - 1, GameServer.DiceRound.Face(row, 2) - 1 };
            Assert.True(h.RunUntil(() => GameControlBauCua.dice.SequenceEqual(faces), 12));
            // The "0,0" format under el-GR uses dots for thousands, e.g. 10000 becomes "10.000".
            // This check only runs when the reward is positive.
            if (reward > 0) Assert.True(h.RunUntil(() => h.Show("UIControlBauCua").Contains("MoneyWin(Clone): +" + reward.ToString("0,0", System.Globalization.CultureInfo.CreateSpecificCulture("el-GR"))), 15), h.Show());
            // In the end the client's own balance must equal the server's.
            Assert.True(h.RunUntil(() => ShareNetWork.player.money == 1000 + reward, 15));

            h.Do("call GameControlBauCua.Info");
            Assert.True(h.RunUntil(() => Board(h).Contains(":bau:")), h.Show("PanelLeaderBoardJackPot"));
        }
    }

    [Fact]
    public void TaiXiu_BetResultWinnings_RefusedBet_Boards()
    {
        GameServer.Account a;
        using (Harness h = Menu(out a))
        {
            // Tài Xỉu has one shared round, given two phases of 6 and 5 s.
            Restart(h, h.Server.TaiXiu, h.Server.TaiXiuSeconds, new[] { 6, 5 });
            h.Do("call MiniGameManager.ShowTaiXiu");
            PanelTaiXiu panel = h.Find<PanelTaiXiu>();
            // Betting waits for the session label, the sign that the round's state has reached the
            // panel.
            Assert.True(h.RunUntil(() => panel.labelSession.text != ""), h.Show("PanelTaiXiu"));
            h.Do("call PanelTaiXiu.SelectTai");
            h.Do("call BetGroup.PlaceBet Chip0");   // 1 000, the config's first chip
            h.Do("call BetGroup.Accept");
            // The 1 000 bet shows up as "1.000" in the Tài group's fourth child.
            Assert.True(h.RunUntil(() => h.Show("PanelTaiXiu").Contains("groupTai/Child3: 1.000")), h.Show("PanelTaiXiu"));

            // 500 on the server is below the 1 000 chip, so the repeated bet is refused
            // server-side.
            lock (h.Server.Gate) a.Money = 500;
            h.Do("call PanelTaiXiu.SelectTai");
            h.Do("call BetGroup.PlaceBet Chip0");
            h.Do("call BetGroup.Accept");
            Assert.True(h.RunUntil(() => h.Show("NotiMessage").Contains(NotEnough)), h.Show());

            Assert.True(h.RunUntil(() => LastRow(h, 2) != null, 10));
            long reward = (long)LastRow(h, 2)["reward"];
            // This is compared without waiting: once the row is logged, the balance must already
            // be 500 + reward.
            Assert.Equal(500 + reward, Money(h, a));
            string faces = ((string)LastRow(h, 2)["result"]);
            // The result label starts with the row's "result" text and, on a win, ends with "+"
            // and the formatted reward.
            Assert.True(h.RunUntil(() => panel.labelResult.text.StartsWith(faces) && (reward == 0 || panel.labelResult.text.EndsWith("+" + CommonFunction.FormatMoney(reward))), 5), panel.labelResult.text);

            h.Do("call PanelTaiXiu.Info");
            Assert.True(h.RunUntil(() => Board(h).Contains("cuadat: Tài")), h.Show("PanelLeaderBoardJackPot"));
        }
    }

    [Fact]
    public void BigTaiXiu_BetLinesResult_RefusedBet_History()
    {
        GameServer.Account a;
        using (Harness h = Menu(out a))
        {
            Restart(h, h.Server.BigTaiXiu, h.Server.BigTaiXiuSeconds, new[] { 6, 5 });
            // This menu button leads to the separate TaiXiuLarge scene.
            h.Do("call MenuGame.ButtonMenu15");
            Assert.True(h.RunUntil(() => h.Scene == "TaiXiuLarge"));
            TaiXiuLargeController table = h.Find<TaiXiuLargeController>();
            Assert.True(h.RunUntil(() => table.labelSession.text != ""), h.Show());
            // Adds two lines, 30 and 25, each staking the same 2 000 from inputMoney, and sends
            // both with one confirm.
            h.Do("call TaiXiuLargeController.SelectLine 30");
            h.Do("set TaiXiuLargeController.inputMoney 2000");
            h.Do("call TaiXiuLargeController.AddBet");
            h.Do("call TaiXiuLargeController.SelectLine 25");
            h.Do("call TaiXiuLargeController.AddBet");
            h.Do("call TaiXiuLargeController.ConfirmBet");
            // Two bets of 2 000 take the balance from 100 000 to 96 000.
            Assert.True(h.RunUntil(() => table.labelMoney.text == "96.000"), h.Show());
            Assert.Contains("Xúc sắc 4: 2.000", table.labelBets.text);

            // Dotted input such as "2.000" is refused by AddBet with the notice checked below,
            // although labels show dots.
            h.Do("set TaiXiuLargeController.inputMoney 2.000");
            h.Do("call TaiXiuLargeController.AddBet");
            Assert.True(h.RunUntil(() => h.Show("NotiMessage").Contains("Mức cược không hợp lệ")), h.Show());

            // 500 000 is more than the 96 000 left, so the server refuses it.
            h.Do("set TaiXiuLargeController.inputMoney 500000");
            h.Do("call TaiXiuLargeController.AddBet");
            h.Do("call TaiXiuLargeController.ConfirmBet");
            Assert.True(h.RunUntil(() => h.Show("NotiMessage").Contains(NotEnough)), h.Show());

            Assert.True(h.RunUntil(() => table.labelResult.text != "", 10), h.Show());
            // Runs half a second more after the result label fills, before the labels are compared
            // with the server.
            h.Run(0.5f);
            int row;
            lock (h.Server.Gate) row = h.Server.BigTaiXiu.Result;
            // The label begins with the server's result as faces, " = ", then the total.
            Assert.StartsWith(GameServer.DiceRound.Faces(row) + " = " + GameServer.DiceRound.Total(row), table.labelResult.text);
            // The money label must match the server balance after settlement, formatted.
            Assert.Equal(CommonFunction.FormatMoney(Money(h, a)), table.labelMoney.text);

            h.Do("call TaiXiuLargeController.ShowSessionHistory");
            h.Run(0.2f);
            // The current session is listed as "#" plus its number on a line of its own.
            Assert.Contains("#" + h.Server.BigTaiXiu.Session + "\n", h.Show("SessionHistoryXXL"));
            h.Do("call TaiXiuLargeController.CloseSessionHistory");   // reopened, the rounds keep their numbers
            h.Do("call TaiXiuLargeController.ShowSessionHistory");
            h.Run(0.2f);
            Assert.Contains("#" + h.Server.BigTaiXiu.Session + "\n", h.Show("SessionHistoryXXL"));
            h.Do("call TaiXiuLargeController.ShowLog");
            // The bet log names the line the player bet on.
            Assert.True(h.RunUntil(() => h.Show("XucXacHistoryXXL").Contains("cuadat: Xúc sắc 4")), h.Show("XucXacHistoryXXL"));
        }
    }

    [Fact]
    public void Zigzag_PullPrizeBalance_RefusedBet_Boards()
    {
        GameServer.Account a;
        using (Harness h = Menu(out a))
        {
            // No Restart is needed: each Pull settles on its own, and the result label fills once
            // that pull is answered.
            h.Do("call MiniGameManager.ShowZigzag");
            ZigzagController zigzag = h.Find<ZigzagController>();
            h.Do("set ZigzagController.inputMoney 1000");
            h.Do("call ZigzagController.Pull");
            Assert.True(h.RunUntil(() => zigzag.labelResult.text != ""), h.Show());
            JsonObject row = LastRow(h, 9);
            // The server balance is the starting 100 000, minus the 1 000 stake, plus the logged
            // reward.
            Assert.Equal(100000 - 1000 + (long)row["reward"], Money(h, a));
            // The label begins with the row's note.
            Assert.StartsWith((string)row["note"], zigzag.labelResult.text);
            Assert.Equal(CommonFunction.FormatMoney(Money(h, a)), zigzag.labelMoney.text);

            // 100 000 000 is far above the balance, so the server refuses it.
            h.Do("set ZigzagController.inputMoney 100000000");
            h.Do("call ZigzagController.Pull");
            Assert.True(h.RunUntil(() => h.Show("NotiMessage").Contains(NotEnough)), h.Show());

            h.Do("call ZigzagController.Info");
            // The board lists the 1 000 stake formatted as "1.000".
            Assert.True(h.RunUntil(() => Board(h).Contains("tiencuoc: 1.000")), h.Show("PanelLeaderBoardJackPot"));
        }
    }

    [Fact]
    public void DatCuoc_BidaAndFootballBets_Result_Boards()
    {
        GameServer.Account a;
        using (Harness h = Menu(out a))
        {
            h.Do("call MenuGame.DatCuocButton");
            // The DatCuoc scene opens on its billiards list, whose first match is "Long - Hải".
            Assert.True(h.RunUntil(() => h.Scene == "DatCuoc" && h.Show().Contains("VS: Long - Hải")), h.Show());
            h.Do("set UIInput.mValue 2000");   // the first row's stake on player 1
            h.Do("call ItemBida.DatButton");
            // The 2 000 stake takes the balance from 100 000 to 98 000, and the notice names the
            // pick and the amount.
            Assert.True(h.RunUntil(() => h.Show("DatCuoc").Contains("labelMoney: 98.000")), h.Show());
            Assert.Contains("Long thắng 2000", h.Show("NotiMessage"));

            // Switches to the football list. There a 1 000 000 stake exceeds the balance and is
            // refused.
            h.Do("call DatCuoc.BongDaButton");
            Assert.True(h.RunUntil(() => h.Show().Contains("VS: Hà Nội - Sài Gòn")), h.Show());
            h.Do("set UIInput.mValue 1000000");
            h.Do("call ItemBongDa.DatButton");
            Assert.True(h.RunUntil(() => h.Show("NotiMessage").Contains(NotEnough)), h.Show());

            // Setting the match's start to now lets the server settle it straight away.
            lock (h.Server.Gate) h.Server.MatchStarts[1] = GameServer.GameServer.Now;   // the match is played: Long wins
            // The 2 000 stake pays back 3 600, i.e. 1.8 times, on top of the 98 000.
            Assert.True(h.RunUntil(() => Money(h, a) == 98000 + 3600), h.Show());
            h.Do("call DatCuoc.BidaButton");
            h.Do("call Bida.KetQuaButton");
            // The result panel shows the match score.
            Assert.True(h.RunUntil(() => h.Show("Bida").Contains("Child3: 9 - 7")), h.Show("Bida"));
            h.Do("call Bida.LichSuButton");
            // The history lists the 3 600 payout as "3.600".
            Assert.True(h.RunUntil(() => h.Show("Bida").Contains("3.600")), h.Show("Bida"));
        }
    }
}
