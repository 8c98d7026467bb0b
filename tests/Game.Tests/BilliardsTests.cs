// Issue 6's jobs, run as the player runs them against the stand-in server: the table list of a big
// room (ChonPhong) and everything at a table (Gameplay). The physics keeps its rule tests (PhysicsTests).
using System;
using System.Linq;
using System.Reflection;
using socketplugin;
using UnityEngine;
using Xunit;

public class BilliardsTests
{
    /// <summary>A button's handler, public or not, as NGUI's UIButtonMessage calls it.</summary>
    static void Tap(object target, string method, params object[] args)
    {
        target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(target, args);
    }

    /// <summary>Logs in as the device's guest and opens the table list of big room 0.</summary>
    static GameServer.Account Lobby(Harness h)
    {
        PlayerPrefs.SetInt("TutorialStatus", 1);
        GameServer.Account a = h.Server.CreateAccount("guest:" + h.DeviceId, 0);
        a.Nick = "guest" + a.UserId;
        a.Name = "Bida Tester";
        h.Do("call UserAuth.ButtonPlayNow");
        Assert.True(h.RunUntil(() => h.Scene == "MenuGame"), h.Show());
        h.Do("call MenuGame.ButtonMenu21");
        Assert.True(h.RunUntil(() => h.Scene == "ChonPhong" && Rows(h).Length > 0), h.Show());
        return a;
    }

    static ScrollRoom[] Rows(Harness h)
    {
        return h.Find<PanelPublic>().scrview.GetComponent<InfiniteListPopulator>().table.GetComponentsInChildren<ScrollRoom>();
    }

    /// <summary>Creates a table with the dropdown's first settings (1 card, 1 penalty, bet 1000) and waits for Gameplay.</summary>
    static GameServer.BidaTable AtTable(Harness h)
    {
        PanelPublic lobby = h.Find<PanelPublic>();
        Tap(lobby, "callTaoBan");
        DropdownControl drop = lobby.createNewTable.GetComponent<DropdownControl>();
        Assert.True(h.RunUntil(() => drop.cuocla > 0), h.Show());
        h.Do("call PanelPublic.callCreateTable");
        Assert.True(h.RunUntil(() => h.Scene == "Gameplay"), h.Show());
        h.Run(0.5f);
        lock (h.Server.Gate) return h.Server.TableOf(ShareNetWork.player.userid, out _);
    }

    /// <summary>Starts the game with the master's button (a phantom sits down) and waits for the player's turn.</summary>
    static void MyTurn(Harness h)
    {
        h.Server.BidaPhantomTurn = 0.5;
        h.Do("call ActionGameplaycontrol.callbatdauvandau");
        Assert.True(h.RunUntil(() => EightBallClientGamePlay.isshootable && EightBallClientGamePlay.isnewshot && !Stick.isindown && EightBallTimeLine.initsafetime, 20), h.Show());
    }

    /// <summary>Aims at the screen point, then pulls the cue (from 900,360 by 100 pixels) and lets go.</summary>
    static void Shoot(Harness h, int x, int y)
    {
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
    public void TableList_ShowsTheRoomsTables()
    {
        using (Harness h = new Harness())
        {
            Lobby(h);
            Assert.Equal(h.Server.BidaTables.Where(t => t.BigRoom == 0 && t.Room == 0).Select(t => t.Id).OrderBy(i => i), Rows(h).Select(r => r.idphong).OrderBy(i => i));
            Assert.Contains("lbCuocLa: 500", h.Show("PanelPublic"));
        }
    }

    [Fact]
    public void RoomTab_ShowsThatRoomsTables()
    {
        using (Harness h = new Harness())
        {
            Lobby(h);
            h.Do("call PanelPublic.callRoom2");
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
            ScrollRoom row = Rows(h).First(r => r.songuoi == 0);
            Tap(h.Find<PanelPublic>(), "callOpenRoom", row.gameObject);
            Assert.True(h.RunUntil(() => h.Scene == "Gameplay"), h.Show());
            Assert.Equal(row.idphong, ShareNetWork.player.table.tableid);
        }
    }

    [Fact]
    public void CreateTable_UsesTheDropdownsSettings()
    {
        using (Harness h = new Harness())
        {
            Lobby(h);
            GameServer.BidaTable t = AtTable(h);
            Assert.Equal(1000, t.CuocLa);
            Assert.Equal(1, t.SoLa);
            Assert.Equal(1, t.SoSeo);
            Assert.True(h.RunUntil(() => h.Show("playcontrol").Contains("Lá: 1N")), h.Show());
        }
    }

    [Fact]
    public void Start_RacksTheBallsAndGivesTheTurn()
    {
        using (Harness h = new Harness())
        {
            Lobby(h);
            GameServer.BidaTable t = AtTable(h);
            MyTurn(h);
            Assert.Equal(1, t.Status);
            Assert.Equal(2, t.Seats.Count(s => s != null));
            Assert.True(EightBallClientGamePlay.isstartgameplay);
            Assert.True(ClientMoveBall.Ball[1].GetComponent<Renderer>().enabled);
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
            Shoot(h, 700, 500);
            Assert.Equal(Math.Atan2(-60 * 11 / 360f, (140 + 174.6) * 11 / 360f), ClientClickManager.alpha, 2);
            Assert.True(h.RunUntil(() => EightBallClientGamePlay.lawnum == 1 && EightBallClientGamePlay.isnewshot, 20), h.Show());
            Assert.Equal(1, t.HitNum);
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
            int me = ShareNetWork.player.table.posofcurplayer;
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
            h.Server.BidaNextGame = 1;
            lock (h.Server.Gate)
            {
                t.Seats.First(s => s.Phantom).Penalty = t.SoSeo;   // its next timeout is one too many
                t.Deadline = 0;                                      // the player's turn runs out
            }
            Assert.True(h.RunUntil(() => ShareNetWork.player.money > before && a.Money == ShareNetWork.player.money), h.Show());
            Assert.True(h.RunUntil(() => t.Status == 0 && h.Show("playcontrol").Contains("Ván đấu sẽ bắt đầu sau")), h.Show());
        }
    }

    [Fact]
    public void Leave_GoesBackToTheTableList()
    {
        using (Harness h = new Harness())
        {
            Lobby(h);
            AtTable(h);
            h.Do("call ActionGameplaycontrol.calldialogroiban");
            Assert.True(h.RunUntil(() => h.Scene == "ChonPhong"), h.Show());
            Assert.Null(h.Server.TableOf(ShareNetWork.player.userid, out _));
        }
    }

    [Fact]
    public void Invite_ListsPlayersOutsideAndSendsTheInvitation()
    {
        using (Harness h = new Harness())
        {
            Lobby(h);
            GameServer.Account other = h.Server.CreateAccount("user:friend", 1);
            other.Name = other.Nick = "Friend";
            other.Online = true;
            AtTable(h);
            h.Do("call ActionGameplaycontrol.callmoichoi");
            InvitePlay invite = h.Find<InvitePlay>();
            Assert.True(h.RunUntil(() => h.Show("InvitePlay").Contains("Friend")), h.Show());
            h.Do("set InvitePlay.checkBoxAll true");
            Tap(invite, "CheckAll");
            invite.SendInvite();
            Assert.False(invite.gameObject.activeSelf);
        }
    }

    [Fact]
    public void Chat_ShowsTheLineOverTheSeat()
    {
        using (Harness h = new Harness())
        {
            Lobby(h);
            AtTable(h);
            h.Do("call ActionGameplaycontrol.callchat");
            h.Do("set ChatGameplayControl.inputtextchat xin chào bàn");
            h.Do("call ChatGameplayControl.callsend");
            int me = Array.FindIndex(ShareNetWork.player.table.playerontable, p => p.player.userid == ShareNetWork.player.userid);
            Assert.Equal("xin chào bàn", h.Find<ChatGameplayControl>().lbmessagechatplayer[me].text);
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
            h.Do("call ActionGameplaycontrol.callstick");
            Assert.True(h.RunUntil(() => EngineHost.FindAll<Transform>().Any(x => x.name == "ButtonBuy-gold-2" && x.gameObject.activeInHierarchy)), h.Show());
            h.Do("call ShopSkinny.ReceiveMessageBuySpinny ButtonBuy-gold-2");
            Assert.True(h.RunUntil(() => ShareNetWork.player.liststick.Contains("2&1") && ShareNetWork.player.idstick == 2), h.Show());
            h.Do("call ShopSkinny.ReceiveMessageBuySpinny ButtonBuy-gold-2");
            Assert.True(h.RunUntil(() => Message(h) == "Bạn đã có gậy này."), h.Show());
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
            h.Do("call HitPoint.OnMouseDown");
            h.Run(0.2f);
            h.Do("mouse up 680 400");
            Assert.True(h.RunUntil(() => HitPoint.sethitpoint == 0), h.Show());
            Assert.True(HitPoint.hitpoint_x > 0 && HitPoint.hitpoint_y > 0);
        }
    }

    [Fact]
    public void Reconnect_AfterTheLinkDrops()
    {
        using (Harness h = new Harness())
        {
            Lobby(h);
            AtTable(h);
            ShareNetWork.session.disconnectUDP();
            Assert.True(h.RunUntil(() => h.Find<GameplayReconnect>().gameObject.activeSelf), h.Show());
            Assert.True(h.RunUntil(() => h.Scene == "MenuGame", 20), h.Show());
        }
    }

    [Fact]
    public void AccountLock_GoesBackToLogin()
    {
        using (Harness h = new Harness())
        {
            Lobby(h);
            string locked = h.Server.Text(ShareNetWork.gamelanguage, "Locked");
            h.Server.Command("lock Bida Tester");
            Assert.True(h.RunUntil(() => h.Scene == "Login" && h.Show("UserAuth").Contains(locked)), h.Show());
            h.Run(3.5f);
            h.Do("call UserAuth.ButtonPlayNow");
            Assert.True(h.RunUntil(() => h.Show("UserAuth").Contains(locked)), h.Show());
            h.Run(1f);
            Assert.Equal("Login", h.Scene);
        }
    }
}
