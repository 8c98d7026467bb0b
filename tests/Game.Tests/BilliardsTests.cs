// The jobs, run as the player runs them against the stand-in server: the table list of a big
// room (ChonPhong) and everything at a table (Gameplay). The physics keeps its rule tests (PhysicsTests).
// A second player, where a job needs one, is the player program in its own process (Peer).
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using socketplugin;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test builds its own Harness, and Peer where a second player is needed, inside using blocks,
/// so the player program and any peer process are shut down even when an assertion throws. Most
/// waits go through RunUntil, which advances frames until a condition holds or times out. Its
/// result is asserted with h.Show() or the peer's output as the failure message. Reads of server
/// state such as TableOf, Accounts and table fields are taken under h.Server.Gate.
/// </summary>
public class BilliardsTests
{
    /// <summary>Another player on the same server: the player program in its own process, fed commands; what its "show" prints is kept.</summary>
    sealed class Peer : IDisposable
    {
        readonly Process process;
        readonly StringBuilder output = new StringBuilder();
        /// <summary>
        /// A fresh folder per peer under the temp path, so peers never share saved data. Its name
        /// also makes the device id "peer-&lt;folder&gt;", which later gives the peer's guest
        /// account the key prefix that LoggedIn searches for.
        /// </summary>
        readonly string data = Path.Combine(Path.GetTempPath(), "game-peer-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Starts at -1 so the first check in Sees sends "show" at once: Time.time minus -1 is
        /// above 0.5 from time 0 on.
        /// </summary>
        float shown = -1f;

        public Peer(Harness h)
        {
            ProcessStartInfo start = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true, UseShellExecute = false };
            foreach (string a in new[] { Path.Combine(AppContext.BaseDirectory, "Player.dll"), "--server", "127.0.0.1:" + h.Server.UdpPort,
                "--api", h.Server.HttpRoot + "WSMobile/webresources/", "--data", data, "--device", "peer-" + Path.GetFileName(data) })
                start.ArgumentList.Add(a);
            process = Process.Start(start);
            // OutputDataReceived fires on a thread-pool thread while Sees and ToString read on the
            // test thread, so every access to output takes the same lock.
            process.OutputDataReceived += (o, e) => { lock (output) output.AppendLine(e.Data); };
            process.BeginOutputReadLine();
        }

        public void Do(string command)
        {
            process.StandardInput.WriteLine(command);
        }

        /// <summary>Runs the harness's frames until the peer's screen (its "show", asked twice a second) holds the text.</summary>
        public bool Sees(Harness h, string text, float timeoutSeconds = 20f)
        {
            int from;
            // Only text printed after this point counts, so an earlier "show" that already held
            // the text can't satisfy a later wait.
            lock (output) from = output.Length;
            return h.RunUntil(() =>
            {
                // Asks for a fresh screen dump at most every half second of the harness's game
                // time, which advances only as RunUntil runs frames.
                if (Time.time - shown > 0.5f)
                {
                    shown = Time.time;
                    Do("show");
                }
                lock (output) return output.ToString(from, output.Length - from).Contains(text);
            }, timeoutSeconds);
        }

        /// <summary>The end of what the peer printed, for a failed test's message.</summary>
        public override string ToString()
        {
            // Keeps the last 3000 characters at most; with 1200 characters printed the start is
            // Max(0, -1800) = 0 and the count Min(3000, 1200) = 1200.
            lock (output) return output.ToString(Math.Max(0, output.Length - 3000), Math.Min(3000, output.Length));
        }

        public void Dispose()
        {
            // Asks the peer to quit, gives it ten seconds, then kills it. The folder is removed
            // afterwards, and an IOException from files still in use is ignored.
            Do("quit");
            if (!process.WaitForExit(10000)) process.Kill();
            try { Directory.Delete(data, true); } catch (IOException) { }
        }
    }

    /// <summary>A button's handler, public or not, as NGUI's UIButtonMessage calls it.</summary>
    static void Tap(object target, string method, params object[] args)
    {
        // Looks the method up by name alone, including private ones, because handlers such as
        // callTaoBan are invoked directly rather than through a button. args are passed straight
        // through, e.g. the row's GameObject for callOpenRoom.
        target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(target, args);
    }

    /// <summary>Logs in as the device's guest and opens the table list of big room 0.</summary>
    static GameServer.Account Lobby(Harness h)
    {
        // Set before logging in. The peer, with its own data folder, gets no such setting and has
        // to call MenuGame.CancelViewTutorial before its menu button.
        PlayerPrefs.SetInt("TutorialStatus", 1);
        // The account is made before "play now", keyed on this device's id, so the guest login
        // lands on it. Nick and Name are set so other tests can look for "Bida Tester" on the
        // peer's screen or lock it by that name.
        GameServer.Account a = h.Server.CreateAccount("guest:" + h.DeviceId, 0);
        a.Nick = "guest" + a.UserId;
        a.Name = "Bida Tester";
        h.Do("call UserAuth.ButtonPlayNow");
        Assert.True(h.RunUntil(() => h.Scene == "MenuGame"), h.Show());
        h.Do("call MenuGame.ButtonMenu21");
        // Waits for at least one row as well as the scene, so callers of Rows never read a list
        // that is still empty.
        Assert.True(h.RunUntil(() => h.Scene == "ChonPhong" && Rows(h).Length > 0), h.Show());
        return a;
    }

    static ScrollRoom[] Rows(Harness h)
    {
        // Collects the ScrollRoom components under the list's table, i.e. the rows the list
        // currently shows.
        return h.Find<PanelPublic>().scrview.GetComponent<InfiniteListPopulator>().table.GetComponentsInChildren<ScrollRoom>();
    }

    /// <summary>Creates a table with the dropdown's first settings (1 card, 1 penalty, bet 1000) and waits for Gameplay.</summary>
    static GameServer.BidaTable AtTable(Harness h)
    {
        PanelPublic lobby = h.Find<PanelPublic>();
        Tap(lobby, "callTaoBan");
        DropdownControl drop = lobby.createNewTable.GetComponent<DropdownControl>();
        // cuocla above zero means the dropdown has received its values; creating earlier would not
        // use the first settings.
        Assert.True(h.RunUntil(() => drop.cuocla > 0), h.Show());
        h.Do("call PanelPublic.callCreateTable");
        Assert.True(h.RunUntil(() => h.Scene == "Gameplay"), h.Show());
        // Half a second of frames lets the seating settle before the server's table for this user
        // is looked up.
        h.Run(0.5f);
        lock (h.Server.Gate) return h.Server.TableOf(ShareNetWork.player.userid, out _);
    }

    /// <summary>Starts the game with the master's button (a phantom sits down) and waits for the player's turn.</summary>
    static void MyTurn(Harness h)
    {
        h.Server.BidaPhantomTurn = 0.5;
        h.Do("call ActionGameplaycontrol.callbatdauvandau");
        WaitMyTurn(h);
    }

    static void WaitMyTurn(Harness h)
    {
        // All four flags must hold together, and this wait allows 20 seconds instead of the
        // default.
        Assert.True(h.RunUntil(() => EightBallClientGamePlay.isshootable && EightBallClientGamePlay.isnewshot && !Stick.isindown && EightBallTimeLine.initsafetime, 20), h.Show());
    }

    /// <summary>A shot of the player's, simulated, reported and ruled on (the rule's hit number).</summary>
    static void ShotRuled(Harness h, int hitnum)
    {
        Shoot(h, 700, 500);
        // Waits for the ruling to carry this shot's hit number and for isnewshot to be set again,
        // so the next shot or assertion sees a settled table. Callers pass 1 for the first shot of
        // a game and 2 for the next.
        Assert.True(h.RunUntil(() => EightBallClientGamePlay.lawnum == hitnum && EightBallClientGamePlay.isnewshot, 20), h.Show());
    }

    /// <summary>The other player's account, once its program has logged in as a guest and shows the menu.</summary>
    static GameServer.Account LoggedIn(Harness h, Peer other)
    {
        other.Do("call UserAuth.ButtonPlayNow");
        Assert.True(other.Sees(h, "scene MenuGame"), other.ToString());
        // Finds the peer's account by the "guest:peer-" key prefix, which comes from the --device
        // argument built in Peer's constructor.
        lock (h.Server.Gate) return h.Server.Accounts.First(a => a.Key.StartsWith("guest:peer-"));
    }

    /// <summary>Aims at the screen point, then pulls the cue (from 900,360 by 100 pixels) and lets go.</summary>
    static void Shoot(Harness h, int x, int y)
    {
        // A click first sets the aim point. The cue is then pressed at 900,360 and dragged 100
        // pixels right to 1000,360, and half a second of frames lets the pull register before
        // release. The mouse events and the Stick calls are both sent because the press and
        // release act through those handlers.
        h.Do("mouse down " + x + " " + y);
        h.Run(0.1f);
        h.Do("mouse up " + x + " " + y);
        h.Run(0.1f);
        h.Do("mouse down 900 360");
        h.Do("call Stick.callpressstick");
        h.Do("mouse move 1000 360");
        h.Run(0.5f);
        h.Do("mouse up 1000 360");
        h.Do("call Stick.callreleasestick");
    }

    static string Message(Harness h)
    {
        return h.Find<MessageGameplayControl>().lbmessage.text;
    }

    [Fact]
    public void TableList_ShowsTheRoomsTables_AndATableThatStartsPlaying()
    {
        using (Harness h = new Harness())
        using (Peer other = new Peer(h))
        {
            Lobby(h);
            // Both sides are sorted, so the list must hold exactly the server's tables of big room
            // 0, room 0, in any order.
            Assert.Equal(h.Server.BidaTables.Where(t => t.BigRoom == 0 && t.Room == 0).Select(t => t.Id).OrderBy(i => i), Rows(h).Select(r => r.idphong).OrderBy(i => i));
            Assert.Contains("lbCuocLa: 500", h.Show("PanelPublic"));
            // The other player creates a table, which the list shows once refreshed, and starts it (a
            // phantom sits down): the row turns to "playing".
            GameServer.Account friend = LoggedIn(h, other);
            other.Do("call MenuGame.CancelViewTutorial");
            other.Do("call MenuGame.ButtonMenu21");
            Assert.True(other.Sees(h, "scene ChonPhong"), other.ToString());
            other.Do("call PanelPublic.callTaoBan");
            // Waiting for the dropdown's value on the peer's screen plays the part that cuocla > 0
            // plays in AtTable.
            Assert.True(other.Sees(h, "dropdowns2/Child2: 1.000"), other.ToString());
            other.Do("call PanelPublic.callCreateTable");
            Assert.True(other.Sees(h, "scene Gameplay"), other.ToString());
            int id;
            lock (h.Server.Gate) id = h.Server.TableOf(friend.UserId, out _).Id;
            // Switching to the first room tab makes the list load again, so the peer's new table
            // can appear.
            h.Do("call PanelPublic.callRoom1");
            ScrollRoom row = null;
            // The matching row is captured inside the condition, and this same object is then
            // polled for its status sprite after the peer starts.
            Assert.True(h.RunUntil(() => (row = Rows(h).FirstOrDefault(r => r.idphong == id)) != null), h.Show());
            Assert.Equal("cho", row.sTrangThai.spriteName);
            other.Do("call ActionGameplaycontrol.callbatdauvandau");
            Assert.True(h.RunUntil(() => row.sTrangThai.spriteName == "dang choi"), h.Show());
        }
    }

    [Fact]
    public void RoomTab_ShowsThatRoomsTables()
    {
        using (Harness h = new Harness())
        {
            Lobby(h);
            h.Do("call PanelPublic.callRoom2");
            // The second tab sets roomid to 1, and every row shown must then carry a bet of 2000.
            Assert.True(h.RunUntil(() => ShareNetWork.player.roomid == 1 && Rows(h).All(r => r.cuocla == 2000)), h.Show());
            Assert.Equal("Bang_Cuoc (23)", h.Find<PanelPublic>().room[1].spriteName);
        }
    }

    [Fact]
    public void TableInfo_ShowsWhoSits()
    {
        using (Harness h = new Harness())
        {
            Lobby(h);
            // Picks a table with one player seated. The handler is given the row's lbCuocLo object
            // rather than the row itself.
            ScrollRoom row = Rows(h).First(r => r.songuoi == 1);
            Tap(h.Find<PanelPublic>(), "callInfoTable", row.lbCuocLo.gameObject);
            Assert.True(h.RunUntil(() => h.Show("KhungHienThi").Contains("Tèo")), h.Show());
        }
    }

    [Fact]
    public void QuickPlay_SitsAtATableAndLoadsGameplay()
    {
        using (Harness h = new Harness())
        {
            Lobby(h);
            h.Do("call PanelPublic.callPlay");
            Assert.True(h.RunUntil(() => h.Scene == "Gameplay"), h.Show());
            Assert.True(h.RunUntil(() => h.Show("playcontrol").Contains("Tèo") && h.Show("playcontrol").Contains("Lá: 500")), h.Show());
        }
    }

    [Fact]
    public void OpenTable_SitsAtThatTable()
    {
        using (Harness h = new Harness())
        {
            Lobby(h);
            // An empty table (songuoi 0) is opened, so the check after it can compare the seated
            // table's id with the row's id.
            ScrollRoom row = Rows(h).First(r => r.songuoi == 0);
            Tap(h.Find<PanelPublic>(), "callOpenRoom", row.gameObject);
            Assert.True(h.RunUntil(() => h.Scene == "Gameplay"), h.Show());
            Assert.Equal(row.idphong, ShareNetWork.player.table.tableid);
        }
    }

    /// <summary>Opens the dropdown's list and picks its row of that index; the list closes.</summary>
    static void Pick(Harness h, DropdownControl drop, string button, int list, int row)
    {
        h.Do("call DropdownControl." + button);
        // Waits until the list holds more than row items. The tapped item is then found by its id,
        // not by its position among the children.
        Assert.True(h.RunUntil(() => drop.scrView[list].GetComponentsInChildren<ItemListControl>().Length > row), h.Show());
        Tap(drop, "MessageButtonItem", drop.scrView[list].GetComponentsInChildren<ItemListControl>().First(i => i.id == row).gameObject);
        // "itemPrefab" gone from the dropdown's dump is how the closed list is recognized.
        Assert.DoesNotContain("itemPrefab", h.Show("DropdownControl"));
    }

    [Fact]
    public void CreateTable_UsesTheChosenSettings()
    {
        using (Harness h = new Harness())
        {
            Lobby(h);
            PanelPublic lobby = h.Find<PanelPublic>();
            Tap(lobby, "callTaoBan");
            DropdownControl drop = lobby.createNewTable.GetComponent<DropdownControl>();
            Assert.True(h.RunUntil(() => drop.cuocla > 0), h.Show());
            Pick(h, drop, "ButtonSoLaBai", 0, 2);     // 3 cards
            Pick(h, drop, "ButtonSoSeo", 1, 1);       // 2 penalties
            Pick(h, drop, "ButtonCuocLa", 2, 1);      // 2 000 a card
            // The checkbox is set and its handler called before list 3 is picked; the 10-pocket
            // choice is made only after that.
            h.Do("set DropdownControl.cuoclo10 true");
            h.Do("call DropdownControl.CheckboxLo10");
            Pick(h, drop, "ButtonCuocLo10", 3, 1);    // 10 x on the 10 pocket
            h.Do("call PanelPublic.callCreateTable");
            Assert.True(h.RunUntil(() => h.Scene == "Gameplay"), h.Show());
            GameServer.BidaTable t;
            lock (h.Server.Gate) t = h.Server.TableOf(ShareNetWork.player.userid, out _);
            Assert.Equal(new long[] { 3, 2, 2000, 10 }, new long[] { t.SoLa, t.SoSeo, t.CuocLa, t.CuocLo });
            // The card bet of 2000 shows as 2N, and the pocket label 20N is ten times it.
            Assert.True(h.RunUntil(() => h.Show("playcontrol").Contains("Lá: 2N") && h.Show("playcontrol").Contains("Lỗ: 20N")), h.Show());
        }
    }

    [Fact]
    public void Start_RacksTheBallsAndGivesTheTurn()
    {
        using (Harness h = new Harness())
        {
            Lobby(h);
            GameServer.BidaTable t = AtTable(h);
            // The countdown text shows after sitting down and before the master starts the game;
            // its absence afterwards is checked at the end.
            Assert.True(h.RunUntil(() => h.Show("playcontrol").Contains("Ván đấu sẽ bắt đầu sau")), h.Show());
            MyTurn(h);
            Assert.Equal(1, t.Status);
            // Two occupied seats: the player and the phantom that sits down when the game starts.
            Assert.Equal(2, t.Seats.Count(s => s != null));
            Assert.True(EightBallClientGamePlay.isstartgameplay);
            Assert.True(ClientMoveBall.Ball[1].GetComponent<Renderer>().enabled);
            Assert.DoesNotContain("Ván đấu sẽ bắt đầu sau", h.Show("playcontrol"));
        }
    }

    [Fact]
    public void Shot_AimedAndPulledWithThePointer_IsSimulatedReportedAndRuled()
    {
        using (Harness h = new Harness())
        {
            Lobby(h);
            GameServer.BidaTable t = AtTable(h);
            MyTurn(h);
            ShotRuled(h, 1);
            // The expression evaluates to about -0.19 radians and is checked to two decimals.
            Assert.Equal(Math.Atan2(-60 * 11 / 360f, (140 + 174.6) * 11 / 360f), ClientClickManager.alpha, 2);
            // 100 is the pull from Shoot (mouse 900 to 1000): 100*11/360 ≈ 3.056, minus 0.7 ≈
            // 2.356, over 5.3 ≈ 0.444, times 0.8 ≈ 0.356.
            Assert.Equal((100 * 11 / 360f - 0.7f) / 5.3f * 0.8f, Stick.power, 3);   // the pull's share of cue 1's power (sucmanh 0)
            Assert.Equal(1, t.HitNum);
            // Turn number and current turn must match between client and server after the ruling.
            Assert.Equal(t.TurnNum, EightBallClientGamePlay.turnnum);
            Assert.Equal(t.CurTurn, ShareNetWork.player.table.curturn);
        }
    }

    [Fact]
    public void TurnTimeout_GivesAPenalty()
    {
        using (Harness h = new Harness())
        {
            Lobby(h);
            GameServer.BidaTable t = AtTable(h);
            MyTurn(h);
            // The player's seat index is read before the timeout, because the turn moves on
            // afterwards.
            int me = ShareNetWork.player.table.posofcurplayer;
            // A deadline of 0, set under the gate, makes the server time out the running turn at
            // once.
            lock (h.Server.Gate) t.Deadline = 0;
            Assert.True(h.RunUntil(() => ShareNetWork.player.table.listPenalty[me] == 1), h.Show());
            Assert.True(h.RunUntil(() => Message(h).Contains("Hết thời gian")), h.Show());
        }
    }

    [Fact]
    public void GameEnd_PaysTheWinner_ThenTheNextGameCountsDown()
    {
        using (Harness h = new Harness())
        {
            GameServer.Account a = Lobby(h);
            GameServer.BidaTable t = AtTable(h);
            MyTurn(h);
            long before = a.Money;
            h.Server.BidaNextGame = 4;     // the winnings panel opens (1 s) before the next game clears it
            lock (h.Server.Gate)
            {
                t.Seats.First(s => s.Phantom).Penalty = t.SoSeo;   // its next timeout is one too many
                t.Deadline = 0;                                      // the player's turn runs out
            }
            // Waits until the client's money has risen and the server account equals it, so the
            // difference used below is final.
            Assert.True(h.RunUntil(() => ShareNetWork.player.money > before && a.Money == ShareNetWork.player.money), h.Show());
            // The expected label is built with the same formatter on the server-side gain, so the
            // check doesn't depend on how the amount is written.
            string won = "Tiền thắng: " + gameplaysources.Provider.toShortString(a.Money - before);
            Assert.True(h.RunUntil(() => h.Find<playcontrol>().lbtienthang.text == won), h.Show());
            // Status 0 and iscountdown mean the table is back to waiting, with the countdown for
            // the next game on screen.
            Assert.True(h.RunUntil(() => t.Status == 0 && ShareNetWork.player.table.iscountdown && h.Show("playcontrol").Contains("Ván đấu sẽ bắt đầu sau")), h.Show());
            // The match is in the player's profile: its statistics and its history.
            h.Do("call ActionGameplaycontrol.callprofileplayer1");
            InfoAcc info = h.Find<ActionGameplaycontrol>().infoacc;
            // The bracketed prefix is an NGUI color tag; the count after it must be 1.
            Assert.True(h.RunUntil(() => info.valueTongSoTranDau.text == "[CDFE02]1"), h.Show());
            Tap(info, "ButtonSchedule");
            // The history names the table by its id plus one.
            Assert.True(h.RunUntil(() => h.Show("InfoAcc").Contains("Bàn " + (t.Id + 1)) && h.Show("InfoAcc").Contains("Thắng")), h.Show("InfoAcc"));
        }
    }

    [Fact]
    public void Leave_MidGame_GoesBackToTheTableList_WithWhatItCost()
    {
        using (Harness h = new Harness())
        {
            GameServer.Account a = Lobby(h);
            long before = a.Money;
            AtTable(h);
            MyTurn(h);
            h.Do("call ActionGameplaycontrol.calldialogroiban");
            // The confirmation dialog is opened before leave is called, as the button sequence
            // does.
            h.Do("call ActionGameplaycontrol.callleave");
            Assert.True(h.RunUntil(() => h.Scene == "ChonPhong"), h.Show());
            Assert.Null(h.Server.TableOf(ShareNetWork.player.userid, out _));
            // Leaving a running game costs money, so the account ends below its balance from
            // before sitting down.
            Assert.True(a.Money < before);
            // The lobby's gold label must show the server's new balance in
            // CommonFunction.FormatMoney's form.
            Assert.True(h.RunUntil(() => h.Find<PanelPublic>().labelGold.text == CommonFunction.FormatMoney(a.Money)), h.Show("PanelPublic"));
        }
    }

    [Fact]
    public void Invite_ListsPlayersOutside_TheInvitedPlayerGetsIt()
    {
        using (Harness h = new Harness())
        using (Peer other = new Peer(h))
        {
            Lobby(h);
            GameServer.Account friend = LoggedIn(h, other);
            AtTable(h);
            h.Do("call ActionGameplaycontrol.callmoichoi");
            InvitePlay invite = h.Find<InvitePlay>();
            Assert.True(h.RunUntil(() => h.Show("InvitePlay").Contains(friend.Name)), h.Show());
            // The checkbox is set and CheckAll is called, so the friend is selected before
            // SendInvite.
            h.Do("set InvitePlay.checkBoxAll true");
            Tap(invite, "CheckAll");
            invite.SendInvite();
            // SendInvite hides the panel right away, checked without waiting for frames.
            Assert.False(invite.gameObject.activeSelf);
            Assert.True(other.Sees(h, "Bida Tester"), other.ToString());
        }
    }

    [Fact]
    public void Chat_ShowsTheLineOverTheSeat_AlsoToTheOtherPlayer_WhoseSeatOpensTheirProfile()
    {
        using (Harness h = new Harness())
        using (Peer other = new Peer(h))
        {
            GameServer.Account a = Lobby(h);
            GameServer.Account friend = LoggedIn(h, other);
            GameServer.BidaTable t = AtTable(h);
            // The invite is made directly on the server under the gate, with no invite panel on
            // the player's side.
            lock (h.Server.Gate) h.Server.AskToTable(a, friend, t);
            Assert.True(other.Sees(h, "Bida Tester"), other.ToString());
            other.Do("call MenuGame.AcceptInvite");
            Assert.True(other.Sees(h, "scene Gameplay"), other.ToString());
            // Chat is sent only once the friend shows in the table's seats, so the line reaches
            // them.
            Assert.True(h.RunUntil(() => ShareNetWork.player.table.playerontable.Any(p => p.player.userid == friend.UserId)), h.Show());
            h.Do("call ActionGameplaycontrol.callchat");
            h.Do("set ChatGameplayControl.inputtextchat xin chào bàn");
            h.Do("call ChatGameplayControl.callsend");
            // The player's own seat index picks the label above their seat.
            int me = Array.FindIndex(ShareNetWork.player.table.playerontable, p => p.player.userid == ShareNetWork.player.userid);
            Assert.Equal("xin chào bàn", h.Find<ChatGameplayControl>().lbmessagechatplayer[me].text);
            // The peer is expected to show the line under the same seat index as the player's
            // client.
            Assert.True(other.Sees(h, "lbmessagechatplayer" + me + ": xin chào bàn"), other.ToString());
            int seat = Array.FindIndex(ShareNetWork.player.table.playerontable, p => p.player.userid == friend.UserId);
            GameObject detail = h.Find<ActionGameplaycontrol>().infoacc.transform.Find("PanelFriendDetail").gameObject;
            // The profile handlers are numbered from 1, so seat index 0 maps to
            // callprofileplayer1.
            h.Do("call ActionGameplaycontrol.callprofileplayer" + (seat + 1));
            Assert.True(h.RunUntil(() => detail.activeSelf && h.Show("InfoAcc").Contains("labelID: " + friend.UserId)), h.Show("InfoAcc"));
        }
    }

    [Fact]
    public void Cue_BoughtAtTheTable_AndAnErrorIsShown()
    {
        using (Harness h = new Harness())
        {
            GameServer.Account a = Lobby(h);
            a.Xp = 100000000;
            AtTable(h);
            // Each row of the table's cue panel shows the one button its state picks.
            Func<string> buttons = () => string.Join(" ", h.Show("ShopSkinny").Split('\n').Where(l => l.Contains("/Child4/")).Select(l => l.Substring(l.IndexOf("/Child4/") + 8).Split('/')[0]));
            h.Do("call ActionGameplaycontrol.callstick");
            Assert.True(h.RunUntil(() => buttons() == "ButtonUsed-jewel-1 ButtonBuy-gold-3 ButtonBuy-gold-2"), h.Show());
            // A double tap: the second buy is refused.
            h.Do("call ShopSkinny.ReceiveMessageBuySpinny ButtonBuy-gold-2");
            h.Do("call ShopSkinny.ReceiveMessageBuySpinny ButtonBuy-gold-2");
            // The cue must be owned ("2&1" in liststick) and in use, even though it was bought
            // twice.
            Assert.True(h.RunUntil(() => ShareNetWork.player.liststick.Contains("2&1") && ShareNetWork.player.idstick == 2), h.Show());
            Assert.True(h.RunUntil(() => Message(h) == "Bạn đã có gậy này."), h.Show());
            // After the purchase the bought cue shows as used, and the cue used before becomes
            // ready.
            Assert.True(h.RunUntil(() => buttons() == "ButtonReady-jewel-1 ButtonUsed-gold-2 ButtonBuy-gold-3"), h.Show());
            PlayerPrefs.SetInt("TutorialStatus", 0);                // in the tutorial one cue heads the list
            // Money is added both on the server account, under the gate, and on the client, so the
            // two agree when the third cue is bought.
            lock (h.Server.Gate) a.Money += 10000;
            ShareNetWork.player.money += 10000;
            h.Do("call ShopSkinny.ReceiveMessageBuySpinny ButtonBuy-gold-3");
            // On failure the message is the button list itself, not the whole screen.
            Assert.True(h.RunUntil(() => buttons() == "ButtonReady-gold-2 ButtonReady-jewel-1 ButtonUsed-gold-3"), buttons());
        }
    }

    [Fact]
    public void SpinPoint_PickedWithThePointer()
    {
        using (Harness h = new Harness())
        {
            Lobby(h);
            AtTable(h);
            MyTurn(h);
            h.Do("call HitPoint.CallHitPoint");
            h.Do("mouse down 680 400");
            // The press is sent both as a mouse event and through the handler; release comes after
            // 0.2 seconds of frames.
            h.Do("call HitPoint.OnMouseDown");
            h.Run(0.2f);
            h.Do("mouse up 680 400");
            // sethitpoint back to 0 marks the picking as finished, and both coordinates must then
            // be positive for a press at 680,400.
            Assert.True(h.RunUntil(() => HitPoint.sethitpoint == 0), h.Show());
            Assert.True(HitPoint.hitpoint_x > 0 && HitPoint.hitpoint_y > 0);
        }
    }

    [Fact]
    public void Reconnect_AfterTheLinkDrops_TheGameGoesOn()
    {
        using (Harness h = new Harness())
        {
            Lobby(h);
            GameServer.BidaTable t = AtTable(h);
            lock (h.Server.Gate) t.SoSeo = 3;     // the phantom's timeouts leave the game running
            MyTurn(h);
            ShotRuled(h, 1);
            // Ball positions are saved before the link drops so they can be compared after
            // reconnecting, within 1e-3.
            Vector3[] balls = ClientMoveBall.Ball.Select(b => b.transform.position).ToArray();
            GameObject panel = h.Find<GameplayNetworkControl>().reconnectscene;
            // Only the UDP link is cut; the reconnect panel must appear and then go away with the
            // game running again.
            ShareNetWork.session.disconnectUDP();
            Assert.True(h.RunUntil(() => panel.activeSelf), h.Show());
            Assert.True(h.RunUntil(() => !panel.activeSelf && EightBallClientGamePlay.isstartgameplay, 20), h.Show());
            Assert.Equal("Gameplay", h.Scene);
            for (int i = 0; i < balls.Length; i++) Assert.True(Vector3.Distance(balls[i], ClientMoveBall.Ball[i].transform.position) < 1e-3, "ball " + i);
            WaitMyTurn(h);
            // The next shot carries hit number 2, showing that the server's count carried on
            // across the reconnect.
            ShotRuled(h, 2);
            Assert.Equal(2, t.HitNum);
        }
    }

    [Fact]
    public void NewStart_WhileSeated_BackAtTheRunningGame()
    {
        using (Harness h = new Harness())
        {
            Lobby(h);
            GameServer.BidaTable t = AtTable(h);
            lock (h.Server.Gate) t.SoSeo = 3;
            MyTurn(h);
            // Restarts the player program with the same server. It must come back to the same
            // table and its running game, with the phantom's name in the seat labels.
            h.Restart();
            Assert.True(h.RunUntil(() => h.Scene == "Gameplay" && EightBallClientGamePlay.isstartgameplay, 20), h.Show());
            Assert.Equal(t.Id, ShareNetWork.player.table.tableid);
            Assert.True(h.RunUntil(() => h.Show("playcontrol").Contains(t.Seats.First(s => s != null && s.Phantom).Name)), h.Show());
            WaitMyTurn(h);
            ShotRuled(h, 1);
        }
    }

    [Fact]
    public void AccountLock_GoesBackToLogin()
    {
        using (Harness h = new Harness())
        {
            Lobby(h);
            // The locked message is fetched from the server in the game's language before the
            // lock, so the check doesn't hardcode its text.
            string locked = h.Server.Text(ShareNetWork.gamelanguage, "Locked");
            h.Server.Command("lock Bida Tester");
            Assert.True(h.RunUntil(() => h.Scene == "Login" && h.Show("UserAuth").Contains(locked)), h.Show());
            // After 3.5 seconds a new "play now" must be refused with the same message, and one
            // second later the scene is still Login.
            h.Run(3.5f);
            h.Do("call UserAuth.ButtonPlayNow");
            Assert.True(h.RunUntil(() => h.Show("UserAuth").Contains(locked)), h.Show());
            h.Run(1f);
            Assert.Equal("Login", h.Scene);
        }
    }

    // The table's money labels: thousands, millions and billions with two decimals cut after a comma.
    [Fact]
    public void Money_labels_keep_two_cut_decimals()
    {
        Assert.Equal("1,05N", gameplaysources.Provider.toShortString(1050));
        Assert.Equal("1,05T", gameplaysources.Provider.toShortString(1050000));
        Assert.Equal("1,05Tỉ", gameplaysources.Provider.toShortString(1050000000));
        Assert.Equal("2,50T", gameplaysources.Provider.toShortString(2509999));     // cut, not rounded
    }
}
