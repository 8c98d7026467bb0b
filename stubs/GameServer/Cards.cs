// Stand-in game server, card games: Tiến lên miền Nam (cmd 37) and Liêng (cmd 36). Table lists,
// seats (a phantom player sits with a lone player; it passes or folds), the countdown, the deal,
// each play, bet or pass, the end of a hand with its money, the new hand, leaving, reconnecting,
// chat and invitations; over HTTP the card history and top lists.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using gameplaysources;
using socketplugin;

namespace GameServer
{
    public class CardSeat
    {
        public int UserId;
        public string Name = "", Nick = "", Avatar = "";
        public int Kind;
        public long Money, Xp;
        public Account Account;        // null for a phantom player
        public bool InHand, Out;       // dealt into the hand; passed this round (TLMN) or folded (Liêng)
        public bool Acted;             // Liêng: acted since the last raise
        public long Bet;               // Liêng: put in this hand
        public int Code;               // Liêng: last action, shown as the seat's status letter
    }

    public class CardTable
    {
        public byte Cmd;               // 37 TLMN, 36 Liêng
        public int GameId, Id;
        public long Stake;
        public CardSeat[] Seats;
        public int Master;             // userid
        public bool Playing;
        public byte[] Owners = new byte[52];   // card value (= deck position) -> seat+1, +10 once played
        public int Turn = -1, TurnNum, Lead;    // seat to act, actions so far, seat whose cards lead the round
        public byte[] OnTable;                 // TLMN: the set to beat; null when the leader plays freely
        public bool Must3Spades;
        public long Pot;
        public List<CardSeat> Humans { get { return Seats.Where(s => s != null && s.Account != null).ToList(); } }
    }

    public class CardRecord
    {
        public int GameId, TableId;
        public long Won;
        public string Note = "";
        public long Time;
    }

    public partial class GameServer
    {
        public readonly List<CardTable> CardTables = new List<CardTable>();
        public readonly Dictionary<int, CardTable> CardInvites = new Dictionary<int, CardTable>();
        readonly Dictionary<int, List<CardRecord>> cardRecords = new Dictionary<int, List<CardRecord>>();
        int nextPhantom = 900000;
        bool cardReconnectHooked;

        // Liêng action codes (InfoPlayerLIENG.UpdateStatus letters): B fold, C call, A raise, X all-in.
        const int Fold = 100, Call = 101, Raise = 102, AllIn = 1;

        void RegisterCards()
        {
            Udp[37] = (c, m) => OnCard(c, m, 37);
            Udp[36] = (c, m) => OnCard(c, m, 36);
            Http["GetCardGameLog"] = CardLogRows;
            Http["GetCardGameTop"] = CardTopRows;
        }

        /// <summary>Once a card table is used, reconnecting (58) also brings the player back to it.</summary>
        void HookCardReconnect()
        {
            Action<Client, Message> reconnect;
            if (cardReconnectHooked || !Udp.TryGetValue(58, out reconnect)) return;
            cardReconnectHooked = true;
            Udp[58] = (c, m) => { reconnect(c, m); CardReconnect(c); };
        }

        string CardText(string key)
        {
            return (string)Data("server/cards")["texts"][key];
        }

        List<CardTable> TablesOf(byte cmd, int gameid)
        {
            if (!CardTables.Any(t => t.Cmd == cmd && t.GameId == gameid))
            {
                JsonNode d = Data("server/cards");
                JsonArray stakes = d["stakes"].AsArray();
                for (int i = 0; i < (int)d["tables"]; i++)
                    CardTables.Add(new CardTable { Cmd = cmd, GameId = gameid, Id = i, Stake = (long)stakes[i % stakes.Count], Seats = new CardSeat[(int)d["seats"]] });
            }
            return CardTables.Where(t => t.Cmd == cmd && t.GameId == gameid).ToList();
        }

        CardTable TableOf(Account a, out int seat)
        {
            foreach (CardTable t in CardTables)
                for (seat = 0; seat < t.Seats.Length; seat++)
                    if (t.Seats[seat] != null && t.Seats[seat].Account == a) return t;
            seat = -1;
            return null;
        }

        static Message CardMessage(CardTable t, int sub)
        {
            Message m = new Message(t.Cmd);
            myIO.writeByte(sub, m);
            return m;
        }

        void SendTable(CardTable t, Message m, Account except = null)
        {
            foreach (CardSeat s in t.Humans) if (s.Account != except) Push(s.Account, m);
        }

        void CardError(Client c, byte cmd, string key)
        {
            Message m = new Message(cmd);
            myIO.writeByte(100, m);
            myIO.writeString(CardText(key), m);
            Send(c, m);
        }

        // ---- requests: u32 userid, u8 sub, ... ----

        void OnCard(Client c, Message m, byte cmd)
        {
            Account a = c.LoggedIn;
            HookCardReconnect();
            myIO.readInt(m);
            int sub = myIO.readByte(m);
            int seat;
            CardTable t = TableOf(a, out seat);
            switch (sub)
            {
                case 0:
                    // A player still seated at a table that is not playing (a new start) is taken back to it.
                    if (t != null && t.Cmd == cmd && !t.Playing) Send(c, TableInfo(t, 2, a.UserId));
                    else SendTableList(c, cmd, myIO.readInt(m));
                    break;
                case 1: { int g = myIO.readInt(m); int id = myIO.readInt(m); Sit(c, a, cmd, TablesOf(cmd, g).FirstOrDefault(x => x.Id == id)); break; }
                case 2: { int g = myIO.readInt(m); Sit(c, a, cmd, TablesOf(cmd, g).FirstOrDefault(x => !x.Playing && x.Seats.Any(s => s == null)) ?? TablesOf(cmd, g)[0]); break; }
                case 7:
                    {
                        myIO.readInt(m);
                        bool yes = myIO.readByte(m) == 0;
                        CardTable inv;
                        if (!CardInvites.TryGetValue(a.UserId, out inv)) { if (yes) CardError(c, cmd, "InviteGone"); break; }
                        CardInvites.Remove(a.UserId);
                        if (yes) Sit(c, a, cmd, inv);
                        break;
                    }
                case 10: if (t != null) Leave(t, seat); break;
                case 13: if (t != null) StartHand(c, t, seat); break;
                case 14: if (t != null && myIO.readByte(m) == 1) { myIO.readInt(m); Act(c, t, seat, t.Cmd == 37 ? -1 : Fold, 0, null); } break;
                case 15:
                    if (t == null) break;
                    myIO.readByte(m);
                    myIO.readInt(m);
                    if (t.Cmd == 37)
                    {
                        byte[] cards = new byte[myIO.readByte(m)];
                        for (int i = 0; i < cards.Length; i++) cards[i] = myIO.readByte(m);
                        Act(c, t, seat, 0, 0, cards);
                    }
                    else Act(c, t, seat, Raise, myIO.readLong(m), null);
                    break;
                case 16: if (t != null && t.Cmd == 36) Act(c, t, seat, Call, 0, null); break;
                case 17: if (t != null && t.Cmd == 36) { myIO.readByte(m); myIO.readInt(m); Act(c, t, seat, AllIn, myIO.readLong(m), null); } break;
                case 20:
                    if (t != null)
                    {
                        Message r = CardMessage(t, 20);
                        myIO.writeInt(a.UserId, r);
                        myIO.writeString(a.Name == "" ? "Player" + a.UserId : a.Name, r);
                        myIO.writeString(myIO.readString(m), r);
                        SendTable(t, r, a);
                    }
                    break;
                case 21: Invite(c, a, t, cmd, m); break;
                case 22: if (t != null) SendTableState(c, t, seat); break;
            }
        }

        /// <summary>S->C 0: i32 gameid, i32 n, n x (i32 id, u8 status, u8 lock, u8 seated, u8 seats, i64 stake, u8 mult).</summary>
        void SendTableList(Client c, byte cmd, int gameid)
        {
            List<CardTable> tables = TablesOf(cmd, gameid);
            Message r = new Message(cmd);
            myIO.writeByte(0, r);
            myIO.writeInt(gameid, r);
            myIO.writeInt(tables.Count, r);
            foreach (CardTable t in tables)
            {
                myIO.writeInt(t.Id, r);
                myIO.writeByte(t.Playing ? 1 : 0, r);
                myIO.writeByte(0, r);
                myIO.writeByte(t.Seats.Count(s => s != null), r);
                myIO.writeByte(t.Seats.Length, r);
                myIO.writeLong(t.Stake, r);
                myIO.writeByte((int)Data("server/cards")["minMoneyMult"], r);
            }
            Send(c, r);
        }

        static CardSeat SeatOf(Account a)
        {
            return new CardSeat { UserId = a.UserId, Name = a.Name == "" ? "Player" + a.UserId : a.Name, Nick = a.Nick, Avatar = a.Avatar, Kind = a.Kind, Money = a.Money, Xp = a.Xp, Account = a };
        }

        /// <summary>Seats the player (with a phantom player when alone) and sends 2 to them, 3 to the others, then the countdown.</summary>
        void Sit(Client c, Account a, byte cmd, CardTable t)
        {
            int seat;
            CardTable at = TableOf(a, out seat);
            if (at != null && at != t) Leave(at, seat);
            if (t == null) return;
            if (a.Money < t.Stake * (int)Data("server/cards")["minMoneyMult"]) { CardError(c, cmd, "NoMoney"); return; }
            if (at != t)
            {
                seat = Array.IndexOf(t.Seats, null);
                if (seat < 0) { CardError(c, cmd, "TableFull"); return; }
                t.Seats[seat] = SeatOf(a);
                if (t.Humans.Count == 1) t.Master = a.UserId;
                if (t.Seats.Count(s => s != null) == 1 && Array.IndexOf(t.Seats, null) >= 0)
                {
                    int p = Array.IndexOf(t.Seats, null);
                    int id = ++nextPhantom;
                    t.Seats[p] = new CardSeat { UserId = id, Name = "Bot" + (id % 1000), Nick = "Bot" + (id % 1000), Avatar = "1", Money = 1000000 };
                }
                foreach (CardSeat s in t.Humans)
                    if (s.Account != a) Push(s.Account, OtherJoined(t, seat));
            }
            Send(c, TableInfo(t, 2, a.UserId));
            if (!t.Playing) SendTable(t, Countdown(t));
        }

        /// <summary>S->C 2 / 5: i32 master, i32 you, i32 gameid, i32 tableid, u8 status, u8 lock, i64 stake, u8 mult, u8 n, seats, u8 countdown [i32 secs, i32 master].</summary>
        Message TableInfo(CardTable t, int sub, int you)
        {
            Message r = CardMessage(t, sub);
            myIO.writeInt(t.Master, r);
            myIO.writeInt(you, r);
            myIO.writeInt(t.GameId, r);
            myIO.writeInt(t.Id, r);
            myIO.writeByte(t.Playing ? 1 : 0, r);
            myIO.writeByte(0, r);
            myIO.writeLong(t.Stake, r);
            myIO.writeByte((int)Data("server/cards")["minMoneyMult"], r);
            WriteSeats(t, r);
            WriteCountdown(t, r);
            return r;
        }

        /// <summary>u8 n, n x (u8 present [u8 pos, u8 status, i32 uid, str name, str nick, i64 xp, i64 money, u8 vip, u8 kind, str avatar]).</summary>
        static void WriteSeats(CardTable t, Message r)
        {
            myIO.writeByte(t.Seats.Length, r);
            for (int i = 0; i < t.Seats.Length; i++)
            {
                CardSeat s = t.Seats[i];
                myIO.writeByte(s == null ? 0 : 1, r);
                if (s == null) continue;
                myIO.writeByte(i, r);
                myIO.writeByte(t.Playing && !s.InHand ? PosonTableInfo.HAS_USER_WAIT : t.Playing ? PosonTableInfo.HAS_USER_PLAYING : PosonTableInfo.HAS_USER, r);
                myIO.writeInt(s.UserId, r);
                myIO.writeString(s.Name, r);
                myIO.writeString(s.Nick, r);
                myIO.writeLong(s.Xp, r);
                myIO.writeLong(s.Money, r);
                myIO.writeByte(0, r);
                myIO.writeByte(s.Kind, r);
                myIO.writeString(s.Avatar, r);
            }
        }

        /// <summary>S->C 3: i32 gameid, i32 tableid, u8 seat, u8 status, i32 uid, str name, str nick, i64 xp, i64 money, u8 vip, u8 kind, str avatar.</summary>
        Message OtherJoined(CardTable t, int seat)
        {
            CardSeat s = t.Seats[seat];
            Message r = CardMessage(t, 3);
            myIO.writeInt(t.GameId, r);
            myIO.writeInt(t.Id, r);
            myIO.writeByte(seat, r);
            myIO.writeByte(t.Playing ? PosonTableInfo.HAS_USER_WAIT : PosonTableInfo.HAS_USER, r);
            myIO.writeInt(s.UserId, r);
            myIO.writeString(s.Name, r);
            myIO.writeString(s.Nick, r);
            myIO.writeLong(s.Xp, r);
            myIO.writeLong(s.Money, r);
            myIO.writeByte(0, r);
            myIO.writeByte(s.Kind, r);
            myIO.writeString(s.Avatar, r);
            return r;
        }

        /// <summary>S->C 30: u8 0, u8 1, i32 secs, i32 master (the master may start), or u8 1, i32 status (stopped).</summary>
        Message Countdown(CardTable t)
        {
            Message r = CardMessage(t, 30);
            bool ready = !t.Playing && t.Seats.Count(s => s != null) >= 2;
            myIO.writeByte(ready ? 0 : 1, r);
            if (ready) WriteCountdown(t, r);
            else myIO.writeInt(t.Playing ? 1 : 0, r);
            return r;
        }

        /// <summary>u8 has [i32 secs, i32 master]: a waiting table with two players counts down for its master to start.</summary>
        void WriteCountdown(CardTable t, Message r)
        {
            bool ready = !t.Playing && t.Seats.Count(s => s != null) >= 2;
            myIO.writeByte(ready ? 1 : 0, r);
            if (!ready) return;
            myIO.writeInt((int)Data("server/cards")["countdown"], r);
            myIO.writeInt(t.Master, r);
        }

        /// <summary>The answer to 22: 22 for a waiting table, 32 (the whole running hand) for a playing one.</summary>
        void SendTableState(Client c, CardTable t, int seat)
        {
            if (!t.Playing)
            {
                Message r = CardMessage(t, 22);
                myIO.writeInt(t.Master, r);
                myIO.writeByte(0, r);
                myIO.writeByte(0, r);
                WriteCountdown(t, r);
                Send(c, r);
                return;
            }
            Message h = CardMessage(t, 32);
            myIO.writeByte(0, h);
            myIO.writeInt(12, h);
            myIO.writeInt(t.TurnNum, h);
            myIO.writeByte(1, h);
            myIO.writeByte(t.Cmd == 37 ? 13 : 3, h);
            myIO.writeByte(52, h);
            myIO.writeByte(t.Cmd == 37 ? 13 : 3, h);
            myIO.writeByte(t.Seats.Length, h);
            myIO.writeLong(t.Pot, h);
            myIO.writeByte(0, h);
            WriteDeck(t, h);
            myIO.writeBoolean(t.OnTable == null, h);
            myIO.writeInt(t.Lead, h);
            myIO.writeInt(t.Turn, h);
            if (t.Cmd == 37)
            {
                WriteOpened(t.OnTable, h);
                WriteUsers(t, h);
                myIO.writeBoolean(t.Must3Spades, h);
            }
            else
            {
                foreach (CardSeat s in t.Seats)
                {
                    myIO.writeInt(s == null ? 0 : s.UserId, h);
                    myIO.writeByte(s != null && s.InHand ? 1 : 0, h);
                    myIO.writeByte(s == null ? 0 : s.Code, h);
                    myIO.writeLong(s == null ? 0 : s.Bet, h);
                }
            }
            myIO.writeByte(0, h);
            Send(c, h);
        }

        /// <summary>After 58 (reconnect) the player at a card table gets 5, the table again; its 22 then brings the hand.</summary>
        void CardReconnect(Client c)
        {
            Account a = c.LoggedIn;
            int seat;
            CardTable t = a == null ? null : TableOf(a, out seat);
            if (t != null) Send(c, TableInfo(t, 5, a.UserId));
        }

        /// <summary>bytes cards (the identity deck 0..51), bytes owners, bytes in-hand seats, u8 first card.</summary>
        static void WriteDeck(CardTable t, Message r)
        {
            byte[] deck = new byte[52];
            for (int i = 0; i < 52; i++) deck[i] = (byte)i;
            myIO.write(deck, 0, 52, r);
            myIO.write(t.Owners, 0, 52, r);
            byte[] inhand = t.Seats.Select(s => (byte)(s != null && s.InHand ? 1 : 0)).ToArray();
            myIO.write(inhand, 0, inhand.Length, r);
            myIO.writeByte(0, r);
        }

        static void WriteUsers(CardTable t, Message r)
        {
            foreach (CardSeat s in t.Seats)
            {
                myIO.writeInt(s == null ? 0 : s.UserId, r);
                myIO.writeByte(s != null && s.InHand ? 1 : 0, r);
            }
        }

        /// <summary>u8 k, then k deck positions and the same k card values (the deck is the identity).</summary>
        static void WriteOpened(byte[] cards, Message r)
        {
            int k = cards == null ? 0 : cards.Length;
            myIO.writeByte(k, r);
            for (int i = 0; i < k; i++) myIO.writeByte(cards[i], r);
            for (int i = 0; i < k; i++) myIO.writeByte(cards[i], r);
        }

        // ---- the hand ----

        /// <summary>13 from the master: 4 (the table reset), the countdown stopped, then the deal (31) to each player.</summary>
        void StartHand(Client c, CardTable t, int seat)
        {
            if (t.Playing) return;
            if (t.Seats[seat].UserId != t.Master) { CardError(c, t.Cmd, "NotMaster"); return; }
            List<int> players = Enumerable.Range(0, t.Seats.Length).Where(i => t.Seats[i] != null).ToList();
            if (players.Count < 2) { CardError(c, t.Cmd, "NeedPlayers"); return; }
            Message reset = CardMessage(t, 4);
            myIO.writeByte(0, reset);
            myIO.writeByte(0, reset);
            myIO.writeInt(t.Master, reset);
            myIO.writeInt(t.GameId, reset);
            myIO.writeInt(t.Id, reset);
            WriteSeats(t, reset);
            SendTable(t, reset);
            t.Playing = true;
            SendTable(t, Countdown(t));

            int hand = t.Cmd == 37 ? 13 : 3;
            List<int> deck = Enumerable.Range(0, 52).OrderBy(x => random.Next()).ToList();
            Array.Clear(t.Owners, 0, 52);
            for (int i = 0; i < players.Count; i++)
            {
                CardSeat s = t.Seats[players[i]];
                s.InHand = true;
                s.Out = s.Acted = false;
                s.Bet = 0;
                s.Code = 0;
                for (int k = 0; k < hand; k++) t.Owners[deck[i * hand + k]] = (byte)(players[i] + 1);
            }
            t.TurnNum = 0;
            t.OnTable = null;
            t.Pot = 0;
            t.Must3Spades = t.Owners[11] > 0;
            // TLMN: who holds 3♠ (else the lowest card) leads; Liêng: the master's seat acts first.
            t.Turn = t.Cmd == 37 ? t.Owners[Enumerable.Range(0, 52).OrderBy(Strength).First(v => t.Owners[v] > 0)] - 1 : seat;
            t.Lead = t.Turn;

            Message deal = CardMessage(t, 31);
            myIO.writeByte(0, deal);
            myIO.writeInt(0, deal);
            myIO.writeByte(hand, deal);
            myIO.writeByte(52, deal);
            myIO.writeByte(hand, deal);
            myIO.writeByte(t.Seats.Length, deal);
            if (t.Cmd == 37)
            {
                myIO.writeLong(0, deal);
                myIO.writeByte(0, deal);
                WriteDeck(t, deal);
                myIO.writeBoolean(true, deal);
                myIO.writeByte(255, deal);
                myIO.writeInt(-1, deal);
                myIO.writeInt(t.Turn, deal);
                WriteUsers(t, deal);
                myIO.writeBoolean(t.Must3Spades, deal);
                myIO.writeByte(0, deal);
                myIO.writeByte(1, deal);
            }
            else
            {
                // The ante: each player puts the stake in the pot.
                EventCardGame ante = new EventCardGame(EventCardGame.CHANGE_MONEY, EventCardGame.CHARGE_BET, t.Seats.Length);
                foreach (int p in players) Bet(t, p, t.Stake, ante);
                myIO.writeLong(t.Pot, deal);
                myIO.writeByte(0, deal);
                WriteDeck(t, deal);
                myIO.writeBoolean(true, deal);
                myIO.writeInt(-1, deal);
                myIO.writeInt(t.Turn, deal);
                WriteUsers(t, deal);
                myIO.writeByte(1, deal);
                WriteEvents(deal, t, ante);
            }
            SendTable(t, deal);
            RunPhantoms(t);
        }

        /// <summary>
        /// One action of the seat whose turn it is. TLMN: cards (a play) or code -1 (a pass); Liêng:
        /// Raise (by amount), Call, AllIn or Fold. Refused plays are answered with 15 case 1.
        /// </summary>
        void Act(Client c, CardTable t, int seat, int code, long amount, byte[] cards)
        {
            if (!t.Playing) return;
            if (seat != t.Turn) { Refuse(c, t, "NotYourTurn"); return; }
            CardSeat s = t.Seats[seat];
            if (t.Cmd == 37)
            {
                if (cards == null)
                {
                    if (t.OnTable == null) { Refuse(c, t, "CannotPass"); return; }
                    s.Out = true;
                    Next(t, null);
                    return;
                }
                string why = cards.Any(v => v >= 52 || t.Owners[v] != seat + 1) ? "NotYourCards"
                    : new CardSet((byte[])cards.Clone(), seat).getType() == CardSet.TYPE_INVALID ? "Invalid"
                    : t.TurnNum == 0 && t.Must3Spades && !cards.Contains((byte)11) ? "Must3Spades"
                    : t.OnTable != null && !Beats(cards, t.OnTable) ? "TooSmall" : null;
                if (why != null) { Refuse(c, t, why); return; }
                foreach (byte v in cards) t.Owners[v] += 10;
                t.OnTable = cards;
                t.Lead = seat;
                Next(t, cards);
                return;
            }
            long top = t.Seats.Where(x => x != null && x.InHand).Max(x => x.Bet);
            if (code == Raise && top - s.Bet + amount > s.Money) { Refuse(c, t, "RaiseNoMoney"); return; }   // what one can't cover goes all in (xả láng)
            EventCardGame bet = new EventCardGame(EventCardGame.CHANGE_MONEY, EventCardGame.CHARGE_BET, t.Seats.Length);
            s.Code = code;
            s.Acted = true;
            if (code == Fold) s.Out = true;
            else
            {
                long put = code == Raise ? top - s.Bet + amount : code == AllIn ? s.Money : top - s.Bet;
                if (put > 0) Bet(t, seat, Math.Min(put, s.Money), bet);
                if (s.Bet > top) foreach (CardSeat o in t.Seats) if (o != null && o != s) o.Acted = false;
            }
            Next(t, null, bet);
        }

        void Refuse(Client c, CardTable t, string key)
        {
            Message r = CardMessage(t, 15);
            myIO.writeByte(1, r);
            myIO.writeInt(1, r);
            myIO.writeString(CardText(key), r);
            Send(c, r);
        }

        static void Bet(CardTable t, int seat, long put, EventCardGame ev)
        {
            CardSeat s = t.Seats[seat];
            s.Money -= put;
            s.Bet += put;
            t.Pot += put;
            if (s.Account != null) s.Account.Money = s.Money;
            ev.setStatus(seat, EventCardGame.USER_NAGATIVE);
            ev.setAmount(seat, -put);
            ev.setTotal(seat, s.Money);
        }

        /// <summary>Moves the turn on and tells the table (TLMN 15 for a play, 14 for a pass; Liêng 15 for a bet, 14 for a fold); ends the hand when it is over.</summary>
        void Next(CardTable t, byte[] played, EventCardGame bet = null)
        {
            int actor = t.Turn;
            t.TurnNum++;
            List<EventCardGame> events = new List<EventCardGame>();
            if (bet != null) events.Add(bet);
            int winner = Winner(t);
            if (winner < 0)
            {
                int n = t.Seats.Length;
                int next = actor;
                do next = (next + 1) % n;
                while (t.Seats[next] == null || !t.Seats[next].InHand || (t.Seats[next].Out && (t.Cmd == 36 || next != t.Lead)));
                if (t.Cmd == 37 && next == t.Lead)
                {
                    // Everyone else passed: the round is new and its leader plays freely.
                    t.OnTable = null;
                    foreach (CardSeat s in t.Seats) if (s != null) s.Out = false;
                }
                t.Turn = next;
            }
            else events.AddRange(EndHand(t, winner));

            bool pass = t.Cmd == 37 ? played == null : t.Seats[actor].Code == Fold;
            Message r = CardMessage(t, pass ? 14 : 15);
            myIO.writeByte(0, r);
            myIO.writeByte(t.Seats.Length, r);
            foreach (CardSeat s in t.Seats) myIO.writeShort(t.Cmd == 36 && s != null ? s.Code : 0, r);
            myIO.writeShort(0, r);
            if (t.Cmd == 37)
            {
                myIO.writeByte(0, r);
                if (pass) myIO.writeByte(0, r);
                else WriteOpened(played, r);
            }
            foreach (CardSeat s in t.Seats) myIO.writeByte(s != null && s.InHand ? 1 : 0, r);
            if (t.Cmd == 37) foreach (CardSeat s in t.Seats) myIO.writeBoolean(false, r);
            myIO.writeLong(t.Pot, r);
            if (t.Cmd == 36 && !pass) myIO.writeLong(0, r);
            myIO.writeBoolean(t.OnTable == null, r);
            myIO.writeInt(actor, r);
            myIO.writeInt(winner < 0 ? t.Turn : -1, r);
            myIO.writeInt(t.TurnNum, r);
            myIO.writeByte(winner < 0 ? 0 : 1, r);
            if (!(t.Cmd == 37 && pass)) WriteEvents(r, t, events.ToArray());
            SendTable(t, r);
            if (winner < 0) RunPhantoms(t);
        }

        /// <summary>The winning seat once the hand is over, else -1.</summary>
        int Winner(CardTable t)
        {
            List<int> left = Enumerable.Range(0, t.Seats.Length).Where(i => t.Seats[i] != null && t.Seats[i].InHand && !(t.Cmd == 36 && t.Seats[i].Out)).ToList();
            if (t.Cmd == 37)
            {
                foreach (int i in left) if (!t.Owners.Contains((byte)(i + 1))) return i;
                return -1;
            }
            if (left.Count == 1) return left[0];
            long top = left.Max(i => t.Seats[i].Bet);
            if (left.All(i => t.Seats[i].Acted && (t.Seats[i].Bet == top || t.Seats[i].Money == 0)))
                return left.OrderByDescending(i => LiengScore(t, i)).First();
            return -1;
        }

        /// <summary>Pays the winner (TLMN: each loser pays the stake; Liêng: the pot), records the hand, returns the result events.</summary>
        List<EventCardGame> EndHand(CardTable t, int winner)
        {
            EventCardGame win = new EventCardGame(EventCardGame.CHANGE_MONEY, EventCardGame.WIN_NORMAL, t.Seats.Length);
            EventCardGame lose = new EventCardGame(t.Cmd == 37 ? EventCardGame.CHANGE_MONEY : EventCardGame.CHANGE_XP, EventCardGame.LOSE_NORMAL, t.Seats.Length);
            long won = t.Cmd == 36 ? t.Pot : 0;
            CardSeat w = t.Seats[winner];
            for (int i = 0; i < t.Seats.Length; i++)
            {
                CardSeat s = t.Seats[i];
                if (s == null || !s.InHand || i == winner) continue;
                long paid = t.Cmd == 37 ? Math.Min(t.Stake, s.Money) : 0;
                s.Money -= paid;
                won += paid;
                lose.setStatus(i, EventCardGame.USER_NAGATIVE);
                lose.setValue(i, t.Cmd == 36 ? LiengScore(t, i) / 100 % 10 : 0);
                lose.setAmount(i, -paid);
                lose.setTotal(i, s.Money);
                Record(t, s, -paid - s.Bet);
            }
            w.Money += won;
            win.setStatus(winner, EventCardGame.USER_POSITIVE);
            win.setValue(winner, t.Cmd == 36 ? LiengScore(t, winner) / 100 % 10 : 0);
            win.setAmount(winner, won);
            win.setTotal(winner, w.Money);
            Record(t, w, won - w.Bet);
            foreach (CardSeat s in t.Seats) if (s != null && s.Account != null) s.Account.Money = s.Money;
            t.Playing = false;
            t.Turn = -1;
            return new List<EventCardGame> { win, lose };
        }

        void Record(CardTable t, CardSeat s, long won)
        {
            if (s.Account == null) return;
            List<CardRecord> list;
            if (!cardRecords.TryGetValue(s.UserId, out list)) cardRecords[s.UserId] = list = new List<CardRecord>();
            list.Add(new CardRecord { GameId = t.Cmd == 37 ? 0 : 1, TableId = t.Id + 1, Won = won, Note = won > 0 ? "Thắng" : "Thua", Time = Now });
        }

        /// <summary>The event list: per event u8 1, u8 unit, u8 type, u8 count, count x (u8 seat, u8 status, u8 value, i64 amount, i64 total); then u8 0.</summary>
        static void WriteEvents(Message r, CardTable t, params EventCardGame[] events)
        {
            foreach (EventCardGame ev in events)
            {
                List<int> seats = Enumerable.Range(0, t.Seats.Length).Where(i => ev.getStatus(i) != 0).ToList();
                if (seats.Count == 0) continue;
                myIO.writeByte(1, r);
                myIO.writeByte(ev.getUnit(), r);
                myIO.writeByte(ev.getType(), r);
                myIO.writeByte(seats.Count, r);
                foreach (int i in seats)
                {
                    myIO.writeByte(i, r);
                    myIO.writeByte(ev.getStatus(i), r);
                    myIO.writeByte(ev.getValue(i), r);
                    myIO.writeLong(ev.getAmount(i), r);
                    myIO.writeLong(ev.getTotal(i), r);
                }
            }
            myIO.writeByte(0, r);
        }

        /// <summary>Phantom players act at once: in TLMN they lead their lowest card or pass; in Liêng they check, or fold to a raise.</summary>
        void RunPhantoms(CardTable t)
        {
            while (t.Playing && t.Turn >= 0 && t.Seats[t.Turn].Account == null)
            {
                int seat = t.Turn;
                if (t.Cmd == 37)
                {
                    if (t.OnTable != null) Act(null, t, seat, -1, 0, null);
                    else
                    {
                        IEnumerable<int> mine = Enumerable.Range(0, 52).Where(v => t.Owners[v] == seat + 1);
                        byte low = (byte)(t.TurnNum == 0 && t.Must3Spades ? 11 : mine.OrderBy(Strength).First());
                        Act(null, t, seat, 0, 0, new[] { low });
                    }
                }
                else
                {
                    long top = t.Seats.Where(x => x != null && x.InHand).Max(x => x.Bet);
                    Act(null, t, seat, t.Seats[seat].Bet >= top ? Call : Fold, 0, null);
                }
            }
        }

        // ---- the rules ----

        /// <summary>TLMN card order: 3 lowest … K, A, 2 highest (rank v/4: 0 A, 1 "2", 2 "3" … 12 K); within a rank suit 0 is highest.</summary>
        static int Strength(int v)
        {
            int r = v / 4;
            return (r >= 2 ? r - 2 : r + 11) * 4 + 3 - v % 4;
        }

        /// <summary>Whether cards beat the set on the table: the same kind and length with a higher top card, or a cut of 2s and sequences of pairs by bombs.</summary>
        static bool Beats(byte[] cards, byte[] onTable)
        {
            CardSet a = new CardSet((byte[])cards.Clone(), 0), b = new CardSet((byte[])onTable.Clone(), 0);
            int ta = Kind(a.getType()), tb = Kind(b.getType());
            if (ta == tb && a.getLength() == b.getLength()) return Strength(a.getBigcard()) > Strength(b.getBigcard());
            bool twos = b.getType() == CardSet.TYPE_QUAN2DEN || b.getType() == CardSet.TYPE_QUAN2DO;
            if (a.getType() == CardSet.TYPE_BONDOITHONG) return twos || b.getType() == CardSet.TYPE_DOI2 || tb == CardSet.TYPE_BADOITHONG || tb == CardSet.TYPE_TUQUY;
            if (a.getType() == CardSet.TYPE_TUQUY) return twos || b.getType() == CardSet.TYPE_DOI2 || tb == CardSet.TYPE_BADOITHONG;
            if (a.getType() == CardSet.TYPE_BADOITHONG) return twos;
            return false;
        }

        /// <summary>Singles, pairs and triples of 2s are the same kind as the others of their size.</summary>
        static int Kind(int type)
        {
            if (type == CardSet.TYPE_QUAN2DEN || type == CardSet.TYPE_QUAN2DO) return CardSet.TYPE_COC;
            if (type == CardSet.TYPE_DOI2) return CardSet.TYPE_DOI;
            if (type == CardSet.TYPE_BA2) return CardSet.TYPE_SAM;
            return type;
        }

        /// <summary>
        /// Liêng hand value: sáp (three of a rank) over liêng (three running ranks) over ảnh (three of
        /// J, Q, K) over points (the ranks' sum, A 1, face cards 10, mod 10); then the highest card.
        /// Score = class * 1000 + points * 100 + highest rank.
        /// </summary>
        int LiengScore(CardTable t, int seat)
        {
            List<int> ranks = Enumerable.Range(0, 52).Where(v => t.Owners[v] == seat + 1).Select(v => v / 4 + 1).OrderBy(r => r).ToList();
            int points = ranks.Sum(r => r >= 10 ? 0 : r) % 10;
            int cls = ranks.Distinct().Count() == 1 ? 3
                : (ranks[1] == ranks[0] + 1 && ranks[2] == ranks[1] + 1) || (ranks[0] == 1 && ranks[1] == 12 && ranks[2] == 13) ? 2
                : ranks.All(r => r >= 11) ? 1 : 0;
            return cls * 1000 + points * 100 + ranks.Max(r => r == 1 ? 14 : r);
        }

        // ---- leaving and invitations ----

        /// <summary>10 c0 to the player who leaves, 10 c1 (seat, new master) to the others; a hand they were in ends without money.</summary>
        void Leave(CardTable t, int seat)
        {
            CardSeat s = t.Seats[seat];
            Message me = CardMessage(t, 10);
            myIO.writeByte(0, me);
            myIO.writeInt(t.GameId, me);
            myIO.writeByte(t.Id, me);
            myIO.writeByte(seat, me);
            Push(s.Account, me);
            t.Seats[seat] = null;
            if (t.Playing && s.InHand) t.Playing = false;
            List<CardSeat> humans = t.Humans;
            if (humans.Count == 0)
            {
                Array.Clear(t.Seats, 0, t.Seats.Length);
                t.Playing = false;
                return;
            }
            if (t.Master == s.UserId) t.Master = humans[0].UserId;
            Message other = CardMessage(t, 10);
            myIO.writeByte(1, other);
            myIO.writeInt(t.GameId, other);
            myIO.writeByte(seat, other);
            myIO.writeByte(0, other);
            myIO.writeInt(t.Master, other);
            SendTable(t, other);
        }

        /// <summary>21 u8 0: the ids of online players at no card table (S->C 21 str "id,id"); 21 u8 1 str ids: each gets 6.</summary>
        void Invite(Client c, Account a, CardTable t, byte cmd, Message m)
        {
            int seat;
            if (myIO.readByte(m) == 0)
            {
                Message r = new Message(cmd);
                myIO.writeByte(21, r);
                myIO.writeString(string.Join(",", Accounts.Where(x => x.Online && x != a && TableOf(x, out seat) == null).Select(x => x.UserId)), r);
                Send(c, r);
                return;
            }
            if (t == null) return;
            foreach (string id in myIO.readString(m).Split(','))
            {
                int uid;
                Account to = int.TryParse(id, out uid) ? FindAccount(uid) : null;
                if (to != null && to.Online) CardInvite(a, t, to);
            }
        }

        /// <summary>S->C 6: i32 uid, str nick, u8 login, str name, i64 stake, str avatar, i32 gameid, i32 tableid (as the billiards invitation); 7 then seats the invitee.</summary>
        public void CardInvite(Account a, CardTable t, Account to)
        {
            CardInvites[to.UserId] = t;
            Message r = CardMessage(t, 6);
            myIO.writeInt(a.UserId, r);
            myIO.writeString(a.Nick, r);
            myIO.writeByte(a.Kind, r);
            myIO.writeString(SeatOf(a).Name, r);
            myIO.writeLong(t.Stake, r);
            myIO.writeString(a.Avatar, r);
            myIO.writeInt(t.GameId, r);
            myIO.writeInt(t.Id, r);
            Push(to, r);
        }

        // ---- HTTP ----

        /// <summary>GetCardGameLog userId, gameId: rows {tableid, cuocla, note, timesent}, newest first.</summary>
        string CardLogRows(HttpArgs args)
        {
            List<CardRecord> list;
            cardRecords.TryGetValue(args.Int("userId"), out list);
            JsonArray rows = new JsonArray();
            foreach (CardRecord r in (list ?? new List<CardRecord>()).Where(x => x.GameId == args.Int("gameId")).Reverse())
                rows.Add(new JsonObject { ["tableid"] = r.TableId, ["cuocla"] = r.Won, ["note"] = r.Note, ["timesent"] = r.Time });
            return Json(rows);
        }

        /// <summary>GetCardGameTop gameId: rows {userId, username, xp (hands won), score (money won)}, best first.</summary>
        string CardTopRows(HttpArgs args)
        {
            JsonArray rows = new JsonArray();
            foreach (var p in cardRecords.Select(kv => new { Account = FindAccount(kv.Key), List = kv.Value.Where(x => x.GameId == args.Int("gameId")).ToList() })
                .Where(p => p.Account != null && p.List.Count > 0).OrderByDescending(p => p.List.Sum(x => x.Won)))
                rows.Add(new JsonObject { ["userId"] = p.Account.UserId, ["username"] = p.Account.Name == "" ? "Player" + p.Account.UserId : p.Account.Name, ["xp"] = p.List.Count(x => x.Won > 0), ["score"] = p.List.Sum(x => x.Won) });
            return Json(rows);
        }
    }
}
