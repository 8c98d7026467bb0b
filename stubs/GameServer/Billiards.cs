// Stand-in game server, billiards area: the lobby's table lists (cmd 50, 51, 52, 53, 54, 59), a match
// at a table (start 12 -> 5 and 11/3, shots 7 with acks 21/22, one rule 8 per shot, timeouts 9, the
// next game 11/4, each seat's match recorded), leaving (29), chat (13), the spin point (23),
// invitations (18, 120 -> 88), back at the table after a reconnect or a new login (55 and 5 with
// recon 1) and the account lock notice (93). The shop area's cue handler (91) tells the table through
// TableOf/ToSeats.
// Rules, rooms and phantom players come from data/server/billiards.json.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using System.Threading;
using socketplugin;

namespace GameServer
{
    /// <summary>A seat at a table: a logged-in account, or a phantom player (Account null).</summary>
    public class BidaSeat
    {
        public Account Account;
        public int UserId, Stick = 1, Vip, Login;
        public string Name = "", Nick = "", Avatar = "1";
        public long Money, Xp;
        public int Status = 1;          // 1 playing, 127 lost
        public int Penalty;
        public bool Phantom { get { return Account == null; } }
    }

    /// <summary>A billiards table and, while a game runs, its deck, turns and counters.</summary>
    public class BidaTable
    {
        public int Id, BigRoom, Room, SoSeo, SoLa, CuocLo, Master, Games;
        public long CuocLa, TienThang;
        public bool DuongDan, Seeded;
        public BidaSeat[] Seats = new BidaSeat[4];
        public int Status;              // 0 waiting, 1 in game, 2 finished
        public long CountdownEnd;       // server ms the countdown ends at, 0 when none runs
        public long Deadline;           // server ms the current turn (or the pause before the next game) ends at
        public long RackAt;             // server ms the balls are racked at (11/3), 0 once done
        public int TurnNum, HitNum, CurTurn, PreTurn;
        public bool ShotOut;            // a shot was relayed and the shooter's report is awaited
        public byte[] Cards = new byte[52], CardPos = new byte[52];
        public List<int> Pocketed = new List<int>();
        public int[] BallPos;           // the balls after the last shot: 16 x, then 16 y (x 1e7); null before the first
        public bool[] InGame;
    }

    public partial class GameServer
    {
        public readonly List<BidaTable> BidaTables = new List<BidaTable>();
        readonly Dictionary<int, int[]> bidaLobby = new Dictionary<int, int[]>();      // uid -> {bigroom, room}
        readonly Dictionary<int, BidaTable> bidaInvites = new Dictionary<int, BidaTable>();
        int nextTableId;
        Timer bidaTimer;

        /// <summary>Seconds: the countdown before a game, a turn, a phantom's turn, the wait for a shot's report, the pause before the next game (from data, may be set).</summary>
        public double BidaCountdown, BidaTurnTimeout, BidaPhantomTurn, BidaShotTimeout, BidaNextGame;

        void RegisterBilliards()
        {
            Udp[50] = OnOnlineCounts;
            Udp[51] = OnTableList;
            Udp[52] = OnRoomTab;
            Udp[53] = OnTableRequest;
            Udp[54] = (c, m) => bidaLobby.Remove(c.LoggedIn.UserId);
            Udp[59] = OnTableData;
            Udp[12] = OnStartNow;
            Udp[15] = (c, m) => { };            // the client got a shot (7)
            Udp[7] = OnShot;
            Udp[8] = OnShotReport;
            Udp[13] = OnTableChat;
            Udp[23] = OnHitPoint;
            Udp[29] = OnLeaveTable;
            Udp[18] = OnInvite;
            Udp[120] = OnInviteAnswer;
            Http["GetListUserOnline"] = OnlineUserRows;
            JsonNode d = Data("server/billiards");
            BidaCountdown = (double)d["countdown"];
            BidaTurnTimeout = (double)d["turnTimeout"];
            BidaPhantomTurn = (double)d["phantomTurn"];
            BidaShotTimeout = (double)d["shotTimeout"];
            BidaNextGame = (double)d["nextGame"];
            foreach (JsonNode s in d["tables"].AsArray())
            {
                BidaTable t = NewTable((int)s["bigroom"], (int)s["room"], (long)s["cuocla"], (int)s["cuoclo"], (bool)s["duongdan"], (int)s["soseo"], (int)s["sola"]);
                t.Seeded = true;
                if ((int)s["phantom"] >= 0) t.Seats[0] = PhantomSeat((int)s["phantom"]);
            }
            bidaTimer = new Timer(_ => BidaTick(), null, 250, 250);
        }

        JsonNode BidaData { get { return Data("server/billiards"); } }

        static long Ms(double seconds)
        {
            return (long)(seconds * 1000);
        }

        string BidaText(string key)
        {
            return (string)BidaData["texts"][key];
        }

        BidaTable NewTable(int bigroom, int room, long cuocla, int cuoclo, bool duongdan, int soseo, int sola)
        {
            BidaTable t = new BidaTable { Id = nextTableId++, BigRoom = bigroom, Room = room, CuocLa = cuocla, CuocLo = cuoclo, DuongDan = duongdan, SoSeo = soseo, SoLa = sola };
            BidaTables.Add(t);
            return t;
        }

        BidaSeat PhantomSeat(int index)
        {
            JsonNode p = BidaData["phantoms"][index];
            return new BidaSeat { UserId = 901 + index, Name = (string)p["name"], Nick = (string)p["nick"], Money = (long)p["money"], Xp = (long)p["xp"], Avatar = (string)p["avatar"], Stick = (int)p["stick"] };
        }

        BidaSeat AccountSeat(Account a)
        {
            return new BidaSeat { Account = a, UserId = a.UserId, Name = a.Name, Nick = a.Nick, Money = a.Money, Xp = a.Xp, Avatar = a.Avatar, Vip = a.Vip, Login = a.Kind, Stick = UsedStick(a) };
        }

        static int UsedStick(Account a)
        {
            foreach (string s in a.Sticks.Split(':'))
            {
                string[] p = s.Split('&');
                if (p.Length > 1 && p[1] == "1") return int.Parse(p[0]);
            }
            return 1;
        }

        public BidaTable TableOf(int userid, out int seat)
        {
            foreach (BidaTable t in BidaTables)
                for (seat = 0; seat < 4; seat++)
                    if (t.Seats[seat] != null && t.Seats[seat].UserId == userid) return t;
            seat = -1;
            return null;
        }

        int[] LobbyOf(Account a)
        {
            int[] at;
            if (!bidaLobby.TryGetValue(a.UserId, out at)) bidaLobby[a.UserId] = at = new int[2];
            return at;
        }

        void ToSeats(BidaTable t, Message m, Account except = null)
        {
            foreach (BidaSeat s in t.Seats)
                if (s != null && !s.Phantom && s.Account != except) Push(s.Account, m);
        }

        int Seated(BidaTable t)
        {
            return t.Seats.Count(s => s != null);
        }

        // ---- lobby ------------------------------------------------------------------------------

        /// <summary>C->S 50: 4 x i32, the players in each big room (lobby and tables, phantoms too).</summary>
        void OnOnlineCounts(Client c, Message m)
        {
            int[] n = new int[4];
            foreach (KeyValuePair<int, int[]> e in bidaLobby)
            {
                Account a = FindAccount(e.Key);
                if (a != null && a.Online && TableOf(e.Key, out _) == null) n[e.Value[0] & 3]++;
            }
            foreach (BidaTable t in BidaTables) n[t.BigRoom & 3] += Seated(t);
            Message r = new Message((byte)50);
            foreach (int k in n) myIO.writeInt(k, r);
            Send(c, r);
        }

        /// <summary>C->S 51: i32 bigroom -> the tables of that big room's current room tab.</summary>
        void OnTableList(Client c, Message m)
        {
            myIO.readInt(m);
            int[] at = LobbyOf(c.LoggedIn);
            at[0] = myIO.readInt(m);
            SendTableList(c, at);
        }

        /// <summary>C->S 52: i32 room tab -> answered as 51 (the client has no 52 reply).</summary>
        void OnRoomTab(Client c, Message m)
        {
            myIO.readInt(m);
            int[] at = LobbyOf(c.LoggedIn);
            at[1] = myIO.readInt(m);
            SendTableList(c, at);
        }

        void SendTableList(Client c, int[] at)
        {
            List<BidaTable> list = BidaTables.Where(t => t.BigRoom == at[0] && t.Room == at[1]).ToList();
            Message r = new Message((byte)51);
            myIO.writeByte(1, r);
            myIO.writeInt(at[1], r);
            myIO.writeInt(list.Count, r);
            foreach (BidaTable t in list)
            {
                myIO.writeInt(t.Id, r);
                myIO.writeByte(t.Status == 1 ? 1 : 0, r);
                myIO.writeByte(Seated(t), r);
                myIO.writeBoolean(t.DuongDan, r);
                myIO.writeLong(t.CuocLa, r);
                myIO.writeInt(t.CuocLo, r);
                myIO.writeInt(t.SoSeo, r);
                myIO.writeInt(t.SoLa, r);
            }
            Send(c, r);
        }

        /// <summary>C->S 54 to the lobby viewers of the table's room: code 1 (waiting or not) and 2 (player count).</summary>
        void PushTableRow(BidaTable t)
        {
            foreach (KeyValuePair<int, int[]> e in bidaLobby)
            {
                if (e.Value[0] != t.BigRoom || e.Value[1] != t.Room || TableOf(e.Key, out _) != null) continue;
                Message s = new Message((byte)54);
                myIO.writeByte(RoomInfo.UPDATESOLUONG, s);
                myIO.writeInt(t.Id, s);
                myIO.writeByte(Seated(t), s);
                Push(FindAccount(e.Key), s);
                Message w = new Message((byte)54);
                myIO.writeByte(RoomInfo.UPDATEONOFFLINE, w);
                myIO.writeInt(t.Id, w);
                myIO.writeBoolean(t.Status == 1, w);
                Push(FindAccount(e.Key), w);
            }
        }

        /// <summary>C->S 53: u8 0 quick play, 1 open a table, 2 create one, 3 who sits at a table.</summary>
        void OnTableRequest(Client c, Message m)
        {
            myIO.readInt(m);
            Account a = c.LoggedIn;
            int[] at = LobbyOf(a);
            int sub = myIO.readByte(m);
            at[1] = myIO.readInt(m);
            BidaTable t;
            if (sub == 0)
            {
                t = BidaTables.FirstOrDefault(x => x.BigRoom == at[0] && x.Room == at[1] && x.Status != 1 && Seated(x) < 4 && x.CuocLa * 20 <= a.Money);
                if (t == null)
                {
                    JsonNode d = BidaData["rooms"][at[0] & 3];
                    t = NewTable(at[0], at[1], (long)d["cuocla"], (int)d["cuoclo"], (bool)d["duongdan"], (int)d["soseo"], (int)d["sola"]);
                }
                Sit(c, a, t);
            }
            else if (sub == 1)
            {
                int id = myIO.readInt(m);
                Sit(c, a, BidaTables.FirstOrDefault(x => x.Id == id));
            }
            else if (sub == 2)
            {
                long cuocla = myIO.readLong(m);
                int cuoclo = myIO.readInt(m);
                bool duongdan = myIO.readBoolean(m);
                int soseo = myIO.readInt(m);
                int sola = myIO.readInt(m);
                Sit(c, a, NewTable(at[0], at[1], cuocla, cuoclo, duongdan, soseo, sola));
            }
            else if (sub == 3)
            {
                int id = myIO.readInt(m);
                t = BidaTables.FirstOrDefault(x => x.Id == id);
                Message r = new Message((byte)53);
                myIO.writeByte(3, r);
                myIO.writeInt(id, r);
                for (int i = 0; i < 4; i++)
                {
                    BidaSeat s = t == null ? null : t.Seats[i];
                    myIO.writeByte(s == null ? 0 : 1, r);
                    if (s == null) continue;
                    myIO.writeString(s.Nick, r);
                    myIO.writeString(s.Name, r);
                    myIO.writeLong(s.Xp, r);
                    myIO.writeInt(s.Login, r);
                    myIO.writeString(s.Avatar, r);
                    myIO.writeInt(s.UserId, r);
                }
                Send(c, r);
            }
        }

        void TableError(Client c, string key)
        {
            Message r = new Message((byte)53);
            myIO.writeByte(0, r);
            myIO.writeString(BidaText(key), r);
            Send(c, r);
        }

        /// <summary>Seats the account (leaving any other table first) and sends 53/1 to it, 53/2 to the others.</summary>
        void Sit(Client c, Account a, BidaTable t)
        {
            if (t == null) { TableError(c, "TableGone"); return; }
            if (t.Status == 1) { TableError(c, "TablePlaying"); return; }
            if (t.CuocLa * 20 > a.Money) { TableError(c, "NotEnoughMoney"); return; }
            int old;
            BidaTable was = TableOf(a.UserId, out old);
            if (was == t) { Push(a, Joined(53, a, t)); return; }
            int seat = Array.IndexOf(t.Seats, null);
            if (seat < 0) { TableError(c, "TableFull"); return; }
            if (was != null) LeaveTable(was, old);
            BidaSeat me = AccountSeat(a);
            t.Seats[seat] = me;
            if (t.Seats.All(s => s == null || s.Phantom || s == me)) t.Master = a.UserId;
            if (t.Status == 0 && t.CountdownEnd == 0) t.CountdownEnd = Now + Ms(BidaCountdown);
            Push(a, Joined(53, a, t));
            ToSeats(t, SatDown(t, seat), a);
            PushTableRow(t);
        }

        /// <summary>53/1 (joined) or 55/1 (the table again after a reconnect): u8 1, i32 master, i32 you, i32 bigroom, i32 room, i32 table, u8 status, i64 cuocla, u8 cuoclo, bool duongdan, i32 soseo, seats, countdown.</summary>
        Message Joined(byte cmd, Account a, BidaTable t)
        {
            Message r = new Message(cmd);
            myIO.writeByte(1, r);
            myIO.writeInt(t.Master, r);
            myIO.writeInt(a.UserId, r);
            myIO.writeInt(t.BigRoom, r);
            myIO.writeInt(t.Room, r);
            myIO.writeInt(t.Id, r);
            myIO.writeByte(t.Status, r);
            myIO.writeLong(t.CuocLa, r);
            myIO.writeByte(t.CuocLo, r);
            myIO.writeBoolean(t.DuongDan, r);
            myIO.writeInt(t.SoSeo, r);
            WriteSeats(t, r);
            WriteCountdown(t, r);
            return r;
        }

        /// <summary>4 x Player9: u8 1, u8 seat, u8 status, i32 uid, str name, str nick, i64 xp, i64 money, u8 stick, u8 vip, u8 login, str avatar (or u8 0).</summary>
        void WriteSeats(BidaTable t, Message r)
        {
            for (int i = 0; i < 4; i++)
            {
                BidaSeat s = t.Seats[i];
                myIO.writeByte(s == null ? 0 : 1, r);
                if (s == null) continue;
                myIO.writeByte(i, r);
                WriteSeat(s, r);
            }
        }

        void WriteSeat(BidaSeat s, Message r)
        {
            if (s.Account != null) s.Money = s.Account.Money;
            myIO.writeByte(s.Status, r);
            myIO.writeInt(s.UserId, r);
            myIO.writeString(s.Name, r);
            myIO.writeString(s.Nick, r);
            myIO.writeLong(s.Xp, r);
            myIO.writeLong(s.Money, r);
            myIO.writeByte(s.Stick, r);
            myIO.writeByte(s.Vip, r);
            myIO.writeByte(s.Login, r);
            myIO.writeString(s.Avatar, r);
        }

        Message SatDown(BidaTable t, int seat)
        {
            Message r = new Message((byte)53);
            myIO.writeByte(2, r);
            myIO.writeByte(seat, r);
            WriteSeat(t.Seats[seat], r);
            return r;
        }

        void WriteCountdown(BidaTable t, Message r)
        {
            bool on = t.Status == 0 && t.CountdownEnd > 0;
            myIO.writeByte(on ? 1 : 0, r);
            if (!on) return;
            myIO.writeInt((int)Math.Max(1, (t.CountdownEnd - Now + 999) / 1000), r);
            myIO.writeInt(t.Master, r);
        }

        /// <summary>C->S 59 -> 59/1: i32 master, u8 status, countdown.</summary>
        void OnTableData(Client c, Message m)
        {
            BidaTable t = TableOf(c.LoggedIn.UserId, out _);
            if (t == null) return;
            Message r = new Message((byte)59);
            myIO.writeByte(1, r);
            myIO.writeInt(t.Master, r);
            myIO.writeByte(t.Status, r);
            WriteCountdown(t, r);
            Send(c, r);
        }

        // ---- a match ----------------------------------------------------------------------------

        /// <summary>C->S 12 from the master: the game starts now.</summary>
        void OnStartNow(Client c, Message m)
        {
            int seat;
            BidaTable t = TableOf(c.LoggedIn.UserId, out seat);
            if (t == null || t.Status != 0 || t.Master != c.LoggedIn.UserId) return;
            StartGame(t);
        }

        void StartGame(BidaTable t)
        {
            if (Seated(t) < 2)
            {
                int free = Array.IndexOf(t.Seats, null);
                int count = BidaData["phantoms"].AsArray().Count;
                for (int p = 0; p < count; p++)
                {
                    if (TableOf(901 + p, out _) != null) continue;
                    t.Seats[free] = PhantomSeat(p);
                    ToSeats(t, SatDown(t, free));
                    break;
                }
                if (Seated(t) < 2) return;
            }
            t.Status = 1;
            t.CountdownEnd = 0;
            t.Games++;
            t.TurnNum = t.HitNum = 0;
            t.ShotOut = false;
            t.TienThang = 0;
            t.Pocketed.Clear();
            t.BallPos = null;
            foreach (BidaSeat s in t.Seats)
                if (s != null) { s.Status = 1; s.Penalty = 0; }
            // The deck: a shuffle, then each seat takes its cards from the top, skipping cards of a
            // ball another seat holds, so every seat can still pocket each of its balls.
            byte[] deck = Enumerable.Range(0, 52).Select(i => (byte)i).ToArray();
            for (int i = 51; i > 0; i--) { int j = random.Next(i + 1); byte x = deck[i]; deck[i] = deck[j]; deck[j] = x; }
            t.Cards = deck;
            t.CardPos = new byte[52];
            for (int n = 0; n < t.SoLa; n++)
                for (int i = 0; i < 4; i++)
                    if (t.Seats[i] != null) Draw(t, i);
            // Who breaks: one card shown per seat, the highest plays first.
            byte[] first = Enumerable.Repeat((byte)127, 4).ToArray();
            List<int> shown = Enumerable.Range(0, 52).OrderBy(x => random.Next()).ToList();
            for (int i = 0; i < 4; i++)
                if (t.Seats[i] != null) first[i] = (byte)shown[i];
            t.CurTurn = t.PreTurn = Enumerable.Range(0, 4).Where(i => t.Seats[i] != null).OrderByDescending(i => first[i]).First();

            Message go = new Message((byte)12);
            myIO.writeByte(1, go);
            myIO.writeInt(0, go);
            ToSeats(t, go);
            Message r = new Message((byte)5);
            myIO.writeByte(0, r);
            myIO.writeInt(t.Games, r);
            for (int i = 1; i < 16; i++) myIO.writeByte(i, r);
            for (int i = 1; i < 31; i++) myIO.writeDouble(0, r);
            myIO.writeBoolean(true, r);
            myIO.writeBoolean(false, r);
            WriteRules(t, 0, r);
            myIO.writeLong(t.TienThang, r);
            WriteDeck(t, r);
            WriteBytes(first, r);
            myIO.writeInt(t.PreTurn, r);
            myIO.writeInt(t.CurTurn, r);
            for (int i = 0; i < 4; i++)
            {
                myIO.writeInt(t.Seats[i] == null ? 0 : t.Seats[i].UserId, r);
                myIO.writeByte(t.Seats[i] == null ? 0 : t.Seats[i].Status, r);
            }
            ToSeats(t, r);
            // The balls are racked (11/3) once the deal has been shown: (0.5 + 0.5 x cards) s per seat.
            t.RackAt = Now + (long)((0.5 + 0.5 * t.SoLa) * Seated(t) * 1000);
            PushTableRow(t);
        }

        /// <summary>u8 tablestatus 1, u8 dealcard (0 a fresh deal, else the hands are drawn at once), u8 52, u8 cards each, u8 seats, u8 penalties, u8 cards a penalty, bool middle pockets.</summary>
        void WriteRules(BidaTable t, int dealcard, Message r)
        {
            myIO.writeByte(1, r);
            myIO.writeByte(dealcard, r);
            myIO.writeByte(52, r);
            myIO.writeByte(t.SoLa, r);
            myIO.writeByte(4, r);
            myIO.writeByte(t.SoSeo, r);
            myIO.writeByte((int)BidaData["cardsEachPenalty"], r);
            myIO.writeBoolean(false, r);
        }

        /// <summary>bytes sortball, u8 card pointer, bytes cards, bytes their places, bytes listPlayer, bytes listPenalty, 4 x bool.</summary>
        static void WriteDeck(BidaTable t, Message r)
        {
            WriteBytes(SortBall(t), r);
            myIO.writeByte(CardPointer(t), r);
            WriteBytes(t.Cards, r);
            WriteBytes(t.CardPos, r);
            WriteBytes(ListPlayer(t), r);
            WriteBytes(ListPenalty(t), r);
            for (int i = 0; i < 4; i++) myIO.writeBoolean(false, r);
        }

        /// <summary>The login reply's kind: 2, big room, room for a billiards seat the account still holds; 3, game, game id, card XP for a card seat; else 1.</summary>
        void WriteLoginKind(Account a, Message r)
        {
            int seat;
            BidaTable t = TableOf(a.UserId, out seat);
            CardTable ct = TableOf(a, out seat);
            myIO.writeByte(t != null ? 2 : ct != null ? 3 : 1, r);
            if (t != null)
            {
                myIO.writeInt(t.BigRoom, r);
                myIO.writeInt(t.Room, r);
            }
            else if (ct != null)
            {
                myIO.writeInt(ct.Cmd == 36 ? 1 : 0, r);
                myIO.writeInt(ct.GameId, r);
                myIO.writeLong(a.Xp, r);
            }
        }

        /// <summary>
        /// A seated account on a new link (its reconnect 58, or a login while it holds the seat): 55,
        /// the table as the client reads it after a reconnect, and while a game runs 5 with recon 1,
        /// the game so far: the rack before the first shot (RECON_GAME_NUM), else the balls where the
        /// last shot left them (RECON_SHOOT_VEBONG). False when the account holds no billiards seat.
        /// </summary>
        bool BackToBidaTable(Client c, Account a)
        {
            BidaTable t = TableOf(a.UserId, out _);
            if (t == null) return false;
            Send(c, Joined(55, a, t));
            if (t.Status != 1) return true;
            bool shot = t.BallPos != null;
            Message r = new Message((byte)5);
            myIO.writeByte(1, r);
            myIO.writeInt(shot ? TableRecon.RECON_SHOOT_VEBONG : TableRecon.RECON_GAME_NUM, r);
            // The turn bar's ticks left, 5 a second; the server's turn is 3 s longer than the bar.
            long left = t.RackAt > 0 ? Ms(BidaTurnTimeout) : t.Deadline - Now;
            myIO.writeString(Math.Max(0, Math.Min(150, (left - 3000) / 200)).ToString(), r);
            myIO.writeBoolean(!shot, r);
            myIO.writeBoolean(shot, r);
            myIO.writeInt(t.TurnNum, r);
            myIO.writeInt(t.HitNum, r);
            if (shot)
            {
                foreach (int p in t.BallPos) myIO.writeInt(p, r);
                foreach (bool b in t.InGame) myIO.writeBoolean(b, r);
                for (int i = 0; i < 8; i++) myIO.writeInt(0, r);   // the last shot's pockets and first ball touched
                for (int i = 0; i < 3; i++) myIO.writeBoolean(false, r);
                myIO.writeByte(0, r);
            }
            else
            {
                for (int i = 1; i < 16; i++) myIO.writeInt(i, r);
                for (int i = 1; i < 31; i++) myIO.writeDouble(0, r);
            }
            WriteRules(t, 1, r);
            WriteDeck(t, r);
            WriteBytes(Enumerable.Repeat((byte)127, 4).ToArray(), r);
            myIO.writeByte(0, r);
            myIO.writeByte(0, r);
            myIO.writeInt(t.PreTurn, r);
            myIO.writeInt(t.CurTurn, r);
            myIO.writeInt(0, r);
            for (int i = 0; i < 4; i++)
            {
                BidaSeat s = t.Seats[i];
                myIO.writeByte(s == null ? 0 : 1, r);
                if (s == null) continue;
                myIO.writeByte(i, r);
                myIO.writeByte(s.Status, r);
                myIO.writeInt(s.UserId, r);
            }
            Send(c, r);
            return true;
        }

        void Rack(BidaTable t)
        {
            t.RackAt = 0;
            Message rack = new Message((byte)11);
            myIO.writeByte(3, rack);
            myIO.writeByte(0, rack);
            for (int i = 0; i < 4; i++) myIO.writeByte(0, rack);
            ToSeats(t, rack);
            SetTurnDeadline(t, 0);
            // The lobby's row again: a phantom that sat down at the start came in the same frame as
            // the playing state, and the lobby draws a row of fewer than two players as waiting.
            PushTableRow(t);
        }

        static void WriteBytes(byte[] b, Message r)
        {
            myIO.write(b, 0, b.Length, r);
        }

        static byte[] SortBall(BidaTable t)
        {
            byte[] b = new byte[15];
            for (int i = 0; i < t.Pocketed.Count && i < 15; i++) b[i] = (byte)t.Pocketed[i];
            return b;
        }

        static int CardPointer(BidaTable t)
        {
            return t.CardPos.Count(p => p != 0);
        }

        static byte[] ListPlayer(BidaTable t)
        {
            return t.Seats.Select(s => (byte)(s != null && s.Status == 1 ? 1 : 0)).ToArray();
        }

        static byte[] ListPenalty(BidaTable t)
        {
            return t.Seats.Select(s => (byte)(s == null ? 0 : s.Penalty)).ToArray();
        }

        static int Ball(BidaTable t, int card)
        {
            return t.Cards[card] / 4 + 1;
        }

        /// <summary>The next card for the seat's hand: one whose ball is on the table and held by no other seat; -1 if none.</summary>
        static int Draw(BidaTable t, int seat)
        {
            for (int k = 0; k < 52; k++)
            {
                if (t.CardPos[k] != 0) continue;
                int ball = Ball(t, k);
                if (t.Pocketed.Contains(ball)) continue;
                bool other = false;
                for (int j = 0; j < 52; j++)
                    if (t.CardPos[j] != 0 && Ball(t, j) == ball && t.CardPos[j] != seat + 1 && t.CardPos[j] != seat + 9) other = true;
                if (other) continue;
                t.CardPos[k] = (byte)(seat + 1);
                return k;
            }
            return -1;
        }

        static List<int> Hand(BidaTable t, int seat)
        {
            return Enumerable.Range(0, 52).Where(k => t.CardPos[k] == seat + 1).ToList();
        }

        void SetTurnDeadline(BidaTable t, long extra)
        {
            BidaSeat s = t.Seats[t.CurTurn];
            t.Deadline = Now + extra + Ms(s != null && s.Phantom ? BidaPhantomTurn : BidaTurnTimeout);
        }

        int NextSeat(BidaTable t, int from)
        {
            for (int i = 1; i <= 4; i++)
            {
                BidaSeat s = t.Seats[(from + i) % 4];
                if (s != null && s.Status == 1) return (from + i) % 4;
            }
            return from;
        }

        /// <summary>C->S 7 from the shooter: 21 back, then the shot to every seat (7) with the next turn number.</summary>
        void OnShot(Client c, Message m)
        {
            myIO.readInt(m);
            int seat;
            BidaTable t = TableOf(c.LoggedIn.UserId, out seat);
            if (t == null || t.Status != 1 || seat != t.CurTurn || t.ShotOut) return;
            int hitnum = myIO.readInt(m);
            short[] v = new short[5];
            for (int i = 0; i < 5; i++) v[i] = myIO.readShort(m);
            int alpha = myIO.readInt(m);
            Message ack = new Message((byte)21);
            myIO.writeInt(t.TurnNum, ack);
            myIO.writeInt(hitnum, ack);
            myIO.writeInt(0, ack);
            Send(c, ack);
            t.TurnNum++;
            t.HitNum = hitnum;
            t.ShotOut = true;
            t.Deadline = Now + Ms(BidaShotTimeout);
            Message r = new Message((byte)7);
            foreach (short x in v) myIO.writeShort(x, r);
            myIO.writeInt(alpha, r);
            myIO.writeInt(hitnum, r);
            myIO.writeInt(t.TurnNum, r);
            ToSeats(t, r);
        }

        /// <summary>C->S 8 from every seat: 22 back; the shooter's report is judged into one rule (8) for all.</summary>
        void OnShotReport(Client c, Message m)
        {
            myIO.readInt(m);
            int hitnum = myIO.readInt(m), turnnum = myIO.readInt(m);
            bool shooter = myIO.readBoolean(m);
            myIO.readInt(m);                       // first ball touched
            myIO.readBoolean(m);                   // first contact with a rail
            myIO.readBoolean(m);                   // a new ball went in
            bool cueIn = myIO.readBoolean(m);
            int nIn = myIO.readByte(m);
            for (int i = 0; i < 5; i++) myIO.readByte(m);   // balls at the rails, middle pockets, balls 14/15
            int[] inHole = new int[nIn];
            for (int i = 0; i < nIn; i++) inHole[i] = myIO.readInt(m);
            for (int i = 0; i < nIn; i++) myIO.readInt(m);  // their pockets
            int[] pos = new int[32];
            for (int i = 0; i < 32; i++) pos[i] = myIO.readInt(m);
            bool[] inGame = new bool[16];
            for (int i = 0; i < 16; i++) inGame[i] = myIO.readBoolean(m);
            int cueX = myIO.readInt(m), cueY = myIO.readInt(m);
            int nPos = myIO.readInt(m);
            int[,] spots = new int[nPos, 2];
            for (int i = 0; i < nPos; i++) { spots[i, 0] = myIO.readInt(m); spots[i, 1] = myIO.readInt(m); }
            Message ack = new Message((byte)22);
            myIO.writeInt(turnnum, ack);
            myIO.writeInt(hitnum, ack);
            myIO.writeInt(0, ack);
            Send(c, ack);
            int seat;
            BidaTable t = TableOf(c.LoggedIn.UserId, out seat);
            if (t == null || t.Status != 1 || !t.ShotOut || !shooter || seat != t.CurTurn) return;
            t.ShotOut = false;
            t.BallPos = pos;
            t.InGame = inGame;
            Judge(t, seat, cueIn, inHole.Where(b => b > 0).ToList(), cueX, cueY, spots);
        }

        /// <summary>
        /// The rule of one shot. Pocketing a ball of one's own cards opens those cards and keeps the
        /// turn; the cue ball in a pocket (dec 7) or a ball of no own card (dec 2) is a foul: the balls
        /// come back on the spots the shooter's client proposed, a penalty and a drawn card, the turn
        /// passes, and past the table's penalty limit the seat has lost. A seat with no card left in
        /// hand, or the last seat playing, wins.
        /// </summary>
        void Judge(BidaTable t, int seat, bool cueIn, List<int> balls, int cueX, int cueY, int[,] spots)
        {
            BidaSeat s = t.Seats[seat];
            int[] ac = { 1, 1, 1, 1 };
            int dec = 0;
            List<int[]>[] moves = { new List<int[]>(), new List<int[]>(), new List<int[]>(), new List<int[]>() };
            List<int> back = new List<int>();
            List<int> hand = Hand(t, seat);
            bool foul = cueIn || balls.Any(b => !hand.Any(k => Ball(t, k) == b));
            int next;
            if (foul)
            {
                dec = cueIn ? 7 : 2;
                back = balls.Take(spots.GetLength(0)).ToList();
                foreach (int b in balls.Skip(back.Count)) t.Pocketed.Add(b);
                ac[seat] = Penalize(t, seat, moves) ? 4 : 2;
                for (int i = 0; i < back.Count; i++) Place(t, back[i], spots[i, 0], spots[i, 1]);
                if (cueIn) Place(t, 0, cueX, cueY);
                next = NextSeat(t, seat);
            }
            else
            {
                foreach (int b in balls)
                {
                    t.Pocketed.Add(b);
                    foreach (int k in hand.Where(k => Ball(t, k) == b))
                    {
                        t.CardPos[k] = (byte)(seat + 9);
                        moves[0].Add(new[] { k, seat + 9 });
                    }
                }
                next = balls.Count > 0 ? seat : NextSeat(t, seat);
            }
            int winner = !foul && Hand(t, seat).Count == 0 ? seat : Winner(t);
            if (winner >= 0) Settle(t, winner);
            if (Log) Console.WriteLine("table " + t.Id + ": seat " + seat + " pocketed [" + string.Join(",", balls) + "]" + (cueIn ? " and the cue ball" : "") + (foul ? ", foul " + dec : "") + ", cards left " + Hand(t, seat).Count + (winner >= 0 ? ", seat " + winner + " wins" : ", next seat " + next));
            t.TurnNum++;
            Message r = new Message((byte)8);
            for (int i = 0; i < 4; i++) myIO.writeShort(winner == i ? 0 : ac[i], r);
            myIO.writeShort(dec, r);
            WriteBytesRaw(SortBall(t), r);
            myIO.writeByte(CardPointer(t), r);
            WriteMovesAndLists(t, moves, r);
            myIO.writeLong(t.TienThang, r);
            myIO.writeInt(seat, r);
            myIO.writeInt(winner >= 0 ? winner : next, r);
            myIO.writeInt(t.HitNum, r);
            myIO.writeInt(t.TurnNum, r);
            myIO.writeBoolean(false, r);
            myIO.writeBoolean(cueIn, r);
            myIO.writeInt(cueX, r);
            myIO.writeInt(cueY, r);
            myIO.writeInt(back.Count, r);
            for (int i = 0; i < back.Count; i++)
            {
                myIO.writeByte(back[i], r);
                myIO.writeInt(spots[i, 0], r);
                myIO.writeInt(spots[i, 1], r);
            }
            myIO.writeInt(random.Next(), r);
            FinishTurn(t, seat, next, winner, r);
        }

        /// <summary>A ball put back on the table at (x, y) x 1e7.</summary>
        static void Place(BidaTable t, int ball, int x, int y)
        {
            t.BallPos[ball] = x;
            t.BallPos[16 + ball] = y;
            t.InGame[ball] = true;
        }

        static void WriteBytesRaw(byte[] b, Message r)
        {
            foreach (byte x in b) myIO.writeByte(x, r);
        }

        /// <summary>The four card-move lists (open at end of turn, drawn, open at start, open existing), then listPlayer, listPenalty, 4 x bool, the middle pockets.</summary>
        static void WriteMovesAndLists(BidaTable t, List<int[]>[] moves, Message r)
        {
            foreach (List<int[]> l in moves) myIO.writeByte(l.Count, r);
            foreach (List<int[]> l in moves)
                foreach (int[] p in l) { myIO.writeByte(p[0], r); myIO.writeByte(p[1], r); }
            WriteBytesRaw(ListPlayer(t), r);
            WriteBytesRaw(ListPenalty(t), r);
            for (int i = 0; i < 4; i++) myIO.writeBoolean(false, r);
            myIO.writeInt(0, r);
            myIO.writeInt(0, r);
        }

        /// <summary>A penalty and the penalty cards for the seat; true when it has now lost.</summary>
        bool Penalize(BidaTable t, int seat, List<int[]>[] moves)
        {
            BidaSeat s = t.Seats[seat];
            if (s == null) return false;
            s.Penalty++;
            for (int n = 0; n < (int)BidaData["cardsEachPenalty"]; n++)
            {
                int k = Draw(t, seat);
                if (k >= 0) moves[1].Add(new[] { k, seat + 1 });
            }
            if (s.Penalty <= t.SoSeo) return false;
            s.Status = 127;
            return true;
        }

        static int Winner(BidaTable t)
        {
            List<int> left = Enumerable.Range(0, 4).Where(i => t.Seats[i] != null && t.Seats[i].Status == 1).ToList();
            return left.Count == 1 ? left[0] : -1;
        }

        /// <summary>Ends a rule (8) or timeout (9) message with the table status and events, sends it, and moves the turn on or ends the game (settled by then).</summary>
        void FinishTurn(BidaTable t, int seat, int next, int winner, Message r)
        {
            myIO.writeByte(winner >= 0 ? 2 : 1, r);
            if (winner >= 0) WriteMoneyEvent(t, winner, r);
            myIO.writeByte(0, r);
            ToSeats(t, r);
            t.PreTurn = seat;
            if (winner >= 0)
            {
                t.Status = 2;
                t.Deadline = Now + Ms(BidaNextGame);
                return;
            }
            t.CurTurn = next;
            SetTurnDeadline(t, 0);
        }

        /// <summary>Each losing seat pays cuocla per card left in hand (at least one); the winner takes it all.</summary>
        void Settle(BidaTable t, int winner)
        {
            long pot = 0;
            for (int i = 0; i < 4; i++)
            {
                BidaSeat s = t.Seats[i];
                if (s == null || i == winner) continue;
                long pay = Math.Min(s.Account != null ? s.Account.Money : s.Money, t.CuocLa * Math.Max(1, Hand(t, i).Count));
                Pay(s, -pay);
                pot += pay;
                Record(t, s, -pay, false);
            }
            Pay(t.Seats[winner], pot);
            t.TienThang = pot;
            Record(t, t.Seats[winner], pot, true);
        }

        /// <summary>An account's finished match (its history, statistics and the money-won board), counted into the match missions.</summary>
        void Record(BidaTable t, BidaSeat s, long won, bool winner)
        {
            if (s.Account == null) return;
            RecordMatch(s.Account, new MatchRecord { BigRoomId = t.BigRoom, RoomId = t.Room + 1, TableId = t.Id + 1, CuocLa = t.CuocLa, CuocLo = t.CuocLo, DuongDan = t.DuongDan, Won = won, Note = BidaText(winner ? "Won" : "Lost"), Time = Now });
            foreach (JsonNode d in Data("server/missions").AsArray())
            {
                string counts = (string)d["counts"];
                if (counts != "match" && (counts != "win" || !winner)) continue;
                int done;
                s.Account.Progress.TryGetValue((string)d["manv"], out done);
                s.Account.Progress[(string)d["manv"]] = done + 1;
            }
        }

        static void Pay(BidaSeat s, long amount)
        {
            if (s.Account != null) s.Account.Money += amount;
            s.Money = s.Account != null ? s.Account.Money : s.Money + amount;
        }

        /// <summary>One event: u8 1, u8 unit CHANGE_MONEY, u8 WIN_UUU, u8 k, k x (u8 seat, u8 status, i64 amount, i64 total).</summary>
        void WriteMoneyEvent(BidaTable t, int winner, Message r)
        {
            List<int> seats = Enumerable.Range(0, 4).Where(i => t.Seats[i] != null).ToList();
            myIO.writeByte(1, r);
            myIO.writeByte(1, r);
            myIO.writeByte(10, r);
            myIO.writeByte(seats.Count, r);
            foreach (int i in seats)
            {
                myIO.writeByte(i, r);
                myIO.writeByte(i == winner ? 1 : 127, r);
                myIO.writeLong(i == winner ? t.TienThang : -Math.Min(t.TienThang, t.CuocLa * Math.Max(1, Hand(t, i).Count)), r);
                myIO.writeLong(t.Seats[i].Money, r);
            }
        }

        /// <summary>The turn ran out (or a phantom's turn ended): 9 with ac 6 and dec 10, a penalty, the next turn.</summary>
        void TurnTimeout(BidaTable t)
        {
            int seat = t.CurTurn;
            List<int[]>[] moves = { new List<int[]>(), new List<int[]>(), new List<int[]>(), new List<int[]>() };
            Penalize(t, seat, moves);
            int winner = Winner(t);
            if (winner >= 0) Settle(t, winner);
            int next = NextSeat(t, seat);
            t.ShotOut = false;
            t.TurnNum++;
            Message r = new Message((byte)9);
            for (int i = 0; i < 4; i++) myIO.writeByte(i == seat ? 6 : winner == i ? 0 : 1, r);
            myIO.writeShort(10, r);
            myIO.writeByte(CardPointer(t), r);
            WriteMovesAndLists(t, moves, r);
            myIO.writeLong(t.TienThang, r);
            myIO.writeInt(seat, r);
            myIO.writeInt(winner >= 0 ? winner : next, r);
            myIO.writeInt(t.TurnNum, r);
            FinishTurn(t, seat, next, winner, r);
        }

        /// <summary>11/4 after a finished game: the seats for the next one, then its countdown (11/0).</summary>
        void NextGame(BidaTable t)
        {
            t.Status = 0;
            foreach (BidaSeat s in t.Seats)
                if (s != null) { s.Status = 1; s.Penalty = 0; }
            t.CountdownEnd = Now + Ms(BidaCountdown);
            Message r = new Message((byte)11);
            myIO.writeByte(4, r);
            myIO.writeByte(t.Status, r);
            WriteSeats(t, r);
            ToSeats(t, r);
            Message cd = new Message((byte)11);
            myIO.writeByte(0, cd);
            WriteCountdown(t, cd);
            ToSeats(t, cd);
            PushTableRow(t);
        }

        void BidaTick()
        {
            if (!running) return;
            lock (Gate)
            {
                try
                {
                    long now = Now;
                    foreach (BidaTable t in BidaTables.ToArray())
                    {
                        if (t.Status == 0 && t.CountdownEnd > 0 && now >= t.CountdownEnd)
                        {
                            t.CountdownEnd = 0;
                            StartGame(t);
                        }
                        else if (t.Status == 1 && t.RackAt > 0) { if (now >= t.RackAt) Rack(t); }
                        else if (t.Status == 1 && now >= t.Deadline) TurnTimeout(t);
                        else if (t.Status == 2 && now >= t.Deadline) NextGame(t);
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine("billiards error: " + e);
                }
            }
        }

        // ---- at the table -----------------------------------------------------------------------

        /// <summary>C->S 13: str text -> 13 (i32 uid, str name, str text) to the others at the table.</summary>
        void OnTableChat(Client c, Message m)
        {
            myIO.readInt(m);
            string text = myIO.readString(m);
            Account a = c.LoggedIn;
            BidaTable t = TableOf(a.UserId, out _);
            if (t == null) return;
            Message r = new Message((byte)13);
            myIO.writeInt(a.UserId, r);
            myIO.writeString(a.Name != "" ? a.Name : a.Nick, r);
            myIO.writeString(text, r);
            ToSeats(t, r, a);
        }

        /// <summary>C->S 23: i32 turn, str x, str y -> 23 (str, str) to the others at the table.</summary>
        void OnHitPoint(Client c, Message m)
        {
            myIO.readInt(m);
            myIO.readInt(m);
            string x = myIO.readString(m), y = myIO.readString(m);
            BidaTable t = TableOf(c.LoggedIn.UserId, out _);
            if (t == null) return;
            Message r = new Message((byte)23);
            myIO.writeString(x, r);
            myIO.writeString(y, r);
            ToSeats(t, r, c.LoggedIn);
        }

        /// <summary>C->S 29 -> 94 (its money) and 29/0 to the leaver; the others get 29/5, or 29/2 with the game's end when one seat is left playing.</summary>
        void OnLeaveTable(Client c, Message m)
        {
            int seat;
            BidaTable t = TableOf(c.LoggedIn.UserId, out seat);
            if (t == null) return;
            LeaveTable(t, seat);
            Message money = new Message((byte)94);    // what leaving a game cost, before the lobby shows the money
            myIO.writeLong(c.LoggedIn.Money, money);
            Send(c, money);
            Message r = new Message((byte)29);
            myIO.writeByte(0, r);
            myIO.writeInt(c.LoggedIn.UserId, r);
            myIO.writeByte(seat, r);
            myIO.writeByte(0, r);
            Send(c, r);
        }

        void LeaveTable(BidaTable t, int seat)
        {
            BidaSeat s = t.Seats[seat];
            bool playing = t.Status == 1 && s.Status == 1;
            s.Status = 127;
            int winner = playing ? Winner(t) : -1;
            if (winner >= 0)
            {
                Settle(t, winner);
                Message r = new Message((byte)29);
                myIO.writeByte(2, r);
                myIO.writeBoolean(false, r);
                myIO.writeBoolean(false, r);
                myIO.writeInt(s.UserId, r);
                myIO.writeByte(seat, r);
                myIO.writeByte(0, r);
                for (int i = 0; i < 4; i++) myIO.writeByte(i == winner ? 0 : i == seat ? 4 : 1, r);
                myIO.writeShort(11, r);
                myIO.writeLong(t.TienThang, r);
                myIO.writeByte(2, r);
                WriteMoneyEvent(t, winner, r);
                myIO.writeByte(0, r);
                t.Seats[seat] = null;
                ToSeats(t, r);
                t.Status = 2;
                t.Deadline = Now + Ms(BidaNextGame);
            }
            else
            {
                t.Seats[seat] = null;
                Message r = new Message((byte)29);
                myIO.writeByte(5, r);
                myIO.writeInt(s.UserId, r);
                myIO.writeByte(seat, r);
                myIO.writeByte(0, r);
                ToSeats(t, r);
                if (playing && t.CurTurn == seat) t.Deadline = 0;
            }
            BidaSeat heir = t.Seats.FirstOrDefault(x => x != null && !x.Phantom);
            if (heir == null)
            {
                if (!t.Seeded) BidaTables.Remove(t);
                else
                {
                    t.Status = 0;
                    t.CountdownEnd = 0;
                    t.Master = 0;
                    for (int i = 0; i < 4; i++)
                        if (t.Seats[i] != null && i != 0) t.Seats[i] = null;
                }
            }
            else if (t.Master == s.UserId) t.Master = heir.UserId;
            PushTableRow(t);
        }

        /// <summary>C->S 18: u8 0 -> 18 (str "id,id") of the players in no table; u8 1, str ids -> 88/2 to each of them.</summary>
        void OnInvite(Client c, Message m)
        {
            myIO.readInt(m);
            Account a = c.LoggedIn;
            int sub = myIO.readByte(m);
            if (sub == 0)
            {
                IEnumerable<int> ids = Accounts.Where(x => x.Online && x != a && TableOf(x.UserId, out _) == null).Select(x => x.UserId);
                Message r = new Message((byte)18);
                myIO.writeString(string.Join(",", ids), r);
                Send(c, r);
                return;
            }
            BidaTable t = TableOf(a.UserId, out _);
            if (t == null) return;
            foreach (string id in myIO.readString(m).Split(','))
            {
                int uid;
                Account to = int.TryParse(id, out uid) ? FindAccount(uid) : null;
                if (to != null && to.Online) AskToTable(a, to, t);
            }
        }

        /// <summary>C->S 120: u8 1 accept (joins the inviter's table, as 53) or 0 decline.</summary>
        void OnInviteAnswer(Client c, Message m)
        {
            myIO.readInt(m);
            Account a = c.LoggedIn;
            int yes = myIO.readByte(m);
            BidaTable t;
            if (!bidaInvites.TryGetValue(a.UserId, out t)) { if (yes == 1) TableError(c, "InviteGone"); return; }
            bidaInvites.Remove(a.UserId);
            if (yes == 1) Sit(c, a, BidaTables.Contains(t) ? t : null);
        }

        /// <summary>HTTP GetListUserOnline {lstuserId}: a row per id.</summary>
        string OnlineUserRows(HttpArgs args)
        {
            JsonArray rows = new JsonArray();
            foreach (string id in args["lstuserId"].Split(','))
            {
                int uid;
                Account a = int.TryParse(id, out uid) ? FindAccount(uid) : null;
                if (a == null) continue;
                rows.Add(new JsonObject { ["userId"] = a.UserId, ["name"] = a.Name, ["money"] = a.Money, ["xp"] = a.Xp, ["achievement"] = 0, ["nick"] = a.Nick, ["typelogin"] = a.Kind, ["avatar"] = a.Avatar });
            }
            return rows.ToJsonString();
        }

        /// <summary>The account lock notice: 93 (str text) to the account's client, which goes back to "Login".</summary>
        public void LockAccount(Account a, string text)
        {
            Message r = new Message((byte)93);
            myIO.writeString(text, r);
            Push(a, r);
        }
    }
}
