// Stand-in game server, dice area: the timed rounds of Bầu Cua (47, one per stake tier), Tài Xỉu
// (42) and big Tài Xỉu (48), Zigzag pulls (49) and match bets (39), and the HTTP lists of the match
// betting scene (GetChallengeData, GetChallengeResult, GetBetLog, GetBetTop, GetLastBetLog). Dice and
// prizes come from the server's seeded generator, phase lengths, pay tables and matches from
// data/server/dice.json; money is the account's. Boards go through RecordSlot (slot ids 7 Bầu Cua,
// 2 Tài Xỉu, 8 big Tài Xỉu, 9 Zigzag).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json.Nodes;
using System.Threading;
using socketplugin;

namespace GameServer
{
    /// <summary>
    /// One timed round of a dice game. A roll is a row of the clients' dice table:
    /// (d1-1)*36 + (d2-1)*6 + (d3-1), faces 1-6.
    /// </summary>
    public class DiceRound
    {
        public long Session;
        public int Phase;                                  // index into the game's phase lengths, 0 = betting
        public long Ends;                                  // server ms at which the phase ends
        public byte Result;                                // the last roll
        public byte MultSymbol, Mult = 1;                  // Bầu Cua: the symbol multiplied this roll, and by what
        public byte[] History = new byte[20];              // rolls, oldest first
        public byte[] XHistory = new byte[20], PosHistory = new byte[20];
        public readonly Dictionary<int, long[]> Bets = new Dictionary<int, long[]>();   // userid -> stake per slot
        public readonly Dictionary<int, long> Won = new Dictionary<int, long>();        // userid -> paid this roll

        public static int Face(int row, int die) { return die == 0 ? row / 36 + 1 : die == 1 ? row / 6 % 6 + 1 : row % 6 + 1; }
        public static int Total(int row) { return Face(row, 0) + Face(row, 1) + Face(row, 2); }
        public static string Faces(int row) { return Face(row, 0) + "-" + Face(row, 1) + "-" + Face(row, 2); }
    }

    /// <summary>A bet on a match of the betting scene.</summary>
    public class MatchBet
    {
        public int UserId, MatchId, Type;
        public long[] Stakes;
        public long Reward;
        public bool Settled;
        public long Time;
    }

    public partial class GameServer
    {
        public readonly DiceRound[] BauCua = { new DiceRound(), new DiceRound(), new DiceRound() };
        public readonly DiceRound TaiXiu = new DiceRound();
        public readonly DiceRound BigTaiXiu = new DiceRound();
        /// <summary>Phase lengths in seconds (Bầu Cua: betting, result, reset; the others: betting, result); tests may shorten them.</summary>
        public int[] BauCuaSeconds, TaiXiuSeconds, BigTaiXiuSeconds;
        public readonly List<MatchBet> MatchBets = new List<MatchBet>();
        /// <summary>When each match starts (server ms); its bets are settled once that has passed.</summary>
        public readonly Dictionary<int, long> MatchStarts = new Dictionary<int, long>();
        Timer diceTimer;
        long nextDiceSession = 5000;

        void RegisterDice()
        {
            Udp[47] = OnBauCua;
            Udp[42] = OnTaiXiu;
            Udp[48] = OnBigTaiXiu;
            Udp[49] = OnZigzag;
            Udp[39] = OnMatchBet;
            Http["GetChallengeData"] = ChallengeRows;
            Http["GetChallengeResult"] = ChallengeResults;
            Http["GetBetLog"] = BetLogRows;
            Http["GetBetTop"] = BetTopRows;
            Http["GetLastBetLog"] = LastBetRows;
            BauCuaSeconds = Dice["bauCuaSeconds"].AsArray().Select(n => (int)n).ToArray();
            TaiXiuSeconds = Dice["taiXiuSeconds"].AsArray().Select(n => (int)n).ToArray();
            BigTaiXiuSeconds = Dice["bigTaiXiuSeconds"].AsArray().Select(n => (int)n).ToArray();
            long now = Now;
            // Each game numbers its rounds on its own (the history boards count back one a round).
            BauCua[0].Session = 7100;
            BauCua[1].Session = 7200;
            BauCua[2].Session = 7300;
            TaiXiu.Session = 2100;
            BigTaiXiu.Session = 8100;
            foreach (DiceRound r in BauCua.Concat(new[] { TaiXiu, BigTaiXiu }))
            {
                for (int i = 0; i < 20; i++)
                {
                    r.History[i] = Roll();
                    r.XHistory[i] = 1;
                }
                r.Result = r.History[19];
            }
            foreach (DiceRound r in BauCua) r.Ends = now + BauCuaSeconds[0] * 1000L;
            TaiXiu.Ends = now + TaiXiuSeconds[0] * 1000L;
            BigTaiXiu.Ends = now + BigTaiXiuSeconds[0] * 1000L;
            foreach (JsonNode m in Dice["matches"].AsArray()) MatchStarts[(int)m["id"]] = now + (long)m["startsIn"] * 1000;
            // Phases end on the clock, not only when a client asks, so results reach the players in time.
            diceTimer = new Timer(_ =>
            {
                if (!running)
                {
                    if (udp != null) diceTimer.Dispose();
                    return;
                }
                lock (Gate)
                {
                    try { AdvanceDice(); } catch (Exception e) { Console.WriteLine("dice error: " + e); }
                }
            }, null, 200, 200);
        }

        JsonNode Dice { get { return Data("server/dice"); } }

        string DiceText(string key, params object[] args)
        {
            return string.Format((string)Dice["texts"][key], args);
        }

        byte Roll()
        {
            return (byte)random.Next(216);
        }

        static int SecondsLeft(DiceRound r)
        {
            return (int)Math.Max(0, Math.Ceiling((r.Ends - Now) / 1000.0));
        }

        static long[] BetsOf(DiceRound r, Account a, int slots)
        {
            long[] b;
            return r.Bets.TryGetValue(a.UserId, out b) ? b : new long[slots];
        }

        static void AddToHistory(byte[] history, byte value)
        {
            Array.Copy(history, 1, history, 0, history.Length - 1);
            history[history.Length - 1] = value;
        }

        /// <summary>Ends every phase whose time is up (under Gate).</summary>
        void AdvanceDice()
        {
            long now = Now;
            for (int tier = 0; tier < 3; tier++)
            {
                DiceRound r = BauCua[tier];
                while (now >= r.Ends)
                {
                    r.Phase = (r.Phase + 1) % 3;
                    r.Ends += BauCuaSeconds[r.Phase] * 1000L;
                    if (r.Phase == 1) SettleBauCua(r, tier);
                    else if (r.Phase == 2) PushBauCuaResult(r, tier);
                    else NewRound(r);
                }
            }
            while (now >= TaiXiu.Ends)
            {
                TaiXiu.Phase = 1 - TaiXiu.Phase;
                TaiXiu.Ends += TaiXiuSeconds[TaiXiu.Phase] * 1000L;
                if (TaiXiu.Phase == 1) SettleTaiXiu();
                else NewRound(TaiXiu);
            }
            while (now >= BigTaiXiu.Ends)
            {
                BigTaiXiu.Phase = 1 - BigTaiXiu.Phase;
                BigTaiXiu.Ends += BigTaiXiuSeconds[BigTaiXiu.Phase] * 1000L;
                if (BigTaiXiu.Phase == 1) SettleBigTaiXiu();
                else NewRound(BigTaiXiu);
            }
            SettleMatches(now);
        }

        void NewRound(DiceRound r)
        {
            r.Session++;
            r.Bets.Clear();
            r.Won.Clear();
        }

        // ---- Bầu Cua (47) ----

        /// <summary>The client's status byte: 2 betting, 0 result, 1 reset.</summary>
        static byte BauCuaStatus(DiceRound r) { return (byte)(r.Phase == 0 ? 2 : r.Phase == 1 ? 0 : 1); }

        /// <summary>
        /// C->S 47 userid, sub: 0 bet (b tier, 6 x l stake in the order Bo, Ca, Tom, Bau, Ga, Cua),
        /// 1 state (b tier), 2 ping (b tier), 10 pong.
        /// </summary>
        void OnBauCua(Client c, Message m)
        {
            AdvanceDice();
            Account a = c.LoggedIn;
            myIO.readInt(m);
            byte sub = myIO.readByte(m);
            if (sub == 10) return;
            int tier = myIO.readByte(m);
            if (tier > 2) return;
            DiceRound r = BauCua[tier];
            if (sub == 1)
            {
                Send(c, BauCuaState(r, tier, a));
            }
            else if (sub == 2)
            {
                Message p = new Message((byte)47);
                myIO.writeByte(5, p);
                myIO.writeLong(r.Session, p);
                myIO.writeByte(BauCuaStatus(r), p);
                myIO.writeByte(tier, p);
                WriteBauCuaTotals(r, p);
                Send(c, p);
            }
            else if (sub == 0)
            {
                long[] stakes = new long[6];
                for (int i = 0; i < 6; i++) stakes[i] = myIO.readLong(m);
                long sum = stakes.Sum();
                string error = r.Phase != 0 || SecondsLeft(r) < 1 ? "closed"
                    : stakes.Any(s => s < 0) || sum <= 0 ? "badBet"
                    : sum > a.Money ? "notEnough" : null;
                if (error != null)
                {
                    MiniError(c, 47, 3, DiceText(error));
                    return;
                }
                a.Money -= sum;
                long[] mine = BetsOf(r, a, 6);
                for (int i = 0; i < 6; i++) mine[i] += stakes[i];
                r.Bets[a.UserId] = mine;
                Send(c, BauCuaState(r, tier, a));
            }
        }

        void WriteBauCuaTotals(DiceRound r, Message p)
        {
            for (int s = 0; s < 6; s++) myIO.writeInt(r.Bets.Values.Count(b => b[s] > 0), p);
            for (int s = 0; s < 6; s++) myIO.writeLong(r.Bets.Values.Sum(b => b[s]), p);
        }

        /// <summary>S->C 47 code 0: the tier's round as the account sees it.</summary>
        Message BauCuaState(DiceRound r, int tier, Account a)
        {
            Message p = new Message((byte)47);
            myIO.writeByte(0, p);
            myIO.writeLong(r.Session, p);
            myIO.writeByte(BauCuaStatus(r), p);
            myIO.writeByte(tier, p);
            WriteBauCuaTotals(r, p);
            myIO.writeByte(SecondsLeft(r), p);
            long[] mine = BetsOf(r, a, 6);
            myIO.writeString(string.Join(";", mine.Select(s => (s > 0 ? 1 : 0) + "," + s)), p);
            foreach (byte b in r.History) myIO.writeByte(b, p);
            foreach (byte b in r.XHistory) myIO.writeByte(b, p);
            foreach (byte b in r.PosHistory) myIO.writeByte(b, p);
            myIO.writeByte(r.Result, p);
            myIO.writeByte(r.MultSymbol, p);
            myIO.writeByte(r.Mult, p);
            myIO.writeLong(a.Money, p);
            return p;
        }

        /// <summary>
        /// Rolls the three dice; now and then one symbol is multiplied (x2 or x3). A symbol that shows
        /// on k dice pays its stake back plus k times it (times the multiplier).
        /// </summary>
        void SettleBauCua(DiceRound r, int tier)
        {
            r.Result = Roll();
            int luck = random.Next(10);
            r.Mult = (byte)(luck == 0 ? 3 : luck < 3 ? 2 : 1);
            r.MultSymbol = (byte)random.Next(6);
            AddToHistory(r.History, r.Result);
            AddToHistory(r.XHistory, r.Mult);
            AddToHistory(r.PosHistory, r.MultSymbol);
            int[] count = new int[6];
            for (int d = 0; d < 3; d++) count[DiceRound.Face(r.Result, d) - 1]++;
            foreach (KeyValuePair<int, long[]> bet in r.Bets)
            {
                Account a = FindAccount(bet.Key);
                long paid = 0;
                for (int s = 0; s < 6; s++)
                {
                    if (bet.Value[s] <= 0) continue;
                    long pay = count[s] == 0 ? 0 : bet.Value[s] * (1 + count[s] * (s == r.MultSymbol ? r.Mult : 1));
                    paid += pay;
                    RecordSlot(7, a, new JsonObject
                    {
                        ["sessionid"] = r.Session.ToString(), ["betLine"] = s, ["result"] = DiceRound.Faces(r.Result), ["bet"] = bet.Value[s],
                        ["reward"] = pay, ["betType"] = tier, ["note"] = r.Mult > 1 ? "x" + r.Mult : ""
                    });
                }
                a.Money += paid;
                r.Won[bet.Key] = paid;
            }
        }

        /// <summary>S->C 47 code 2 to each player of the round, when its result phase ends.</summary>
        void PushBauCuaResult(DiceRound r, int tier)
        {
            foreach (KeyValuePair<int, long> won in r.Won)
            {
                Account a = FindAccount(won.Key);
                Message p = new Message((byte)47);
                myIO.writeByte(2, p);
                myIO.writeLong(r.Session, p);
                myIO.writeByte(BauCuaStatus(r), p);
                myIO.writeByte(r.Result, p);
                myIO.writeByte(r.MultSymbol, p);
                myIO.writeByte(r.Mult, p);
                myIO.writeLong(won.Value, p);
                myIO.writeLong(a.Money, p);
                foreach (byte b in r.History) myIO.writeByte(b, p);
                foreach (byte b in r.XHistory) myIO.writeByte(b, p);
                foreach (byte b in r.PosHistory) myIO.writeByte(b, p);
                myIO.writeByte(tier, p);
                Push(a, p);
            }
        }

        // ---- Tài Xỉu (42): side 0 Xỉu (3-10), 1 Tài (11-18), the winning side pays 1:1 ----

        /// <summary>C->S 42 userid, sub: 0 bet (b coin, b side, l amount), 1 state (b coin), 2 ping (b coin), 10 pong.</summary>
        void OnTaiXiu(Client c, Message m)
        {
            AdvanceDice();
            Account a = c.LoggedIn;
            myIO.readInt(m);
            byte sub = myIO.readByte(m);
            if (sub == 10) return;
            DiceRound r = TaiXiu;
            if (sub == 1)
            {
                Send(c, TaiXiuState(a));
            }
            else if (sub == 2)
            {
                Message p = new Message((byte)42);
                myIO.writeByte(5, p);
                myIO.writeLong(r.Session, p);
                myIO.writeByte(r.Phase, p);
                myIO.writeByte(0, p);
                WriteTotals(TaiXiu, 2, p);
                Send(c, p);
            }
            else if (sub == 0)
            {
                myIO.readByte(m);
                int side = myIO.readByte(m);
                long amount = myIO.readLong(m);
                long[] mine = BetsOf(r, a, 2);
                string error = r.Phase != 0 || SecondsLeft(r) < 1 ? "closed"
                    : side > 1 || amount <= 0 ? "badBet"
                    : mine[1 - side] > 0 ? "oneSide"
                    : amount > a.Money ? "notEnough" : null;
                if (error != null)
                {
                    MiniError(c, 42, 3, DiceText(error));
                    return;
                }
                a.Money -= amount;
                mine[side] += amount;
                r.Bets[a.UserId] = mine;
                Send(c, TaiXiuState(a));
            }
        }

        /// <summary>Per bet line: how many players bet on it, then the total staked on it.</summary>
        static void WriteTotals(DiceRound r, int lines, Message p)
        {
            for (int s = 0; s < lines; s++) myIO.writeInt(r.Bets.Values.Count(b => b[s] > 0), p);
            for (int s = 0; s < lines; s++) myIO.writeLong(r.Bets.Values.Sum(b => b[s]), p);
        }

        /// <summary>S->C 42 code 0: status 0 betting / 1 result, totals Xỉu then Tài, my side (255 none) and bet.</summary>
        Message TaiXiuState(Account a)
        {
            DiceRound r = TaiXiu;
            long[] mine = BetsOf(r, a, 2);
            Message p = new Message((byte)42);
            myIO.writeByte(0, p);
            myIO.writeLong(r.Session, p);
            myIO.writeByte(r.Phase, p);
            myIO.writeByte(0, p);
            WriteTotals(TaiXiu, 2, p);
            myIO.writeByte(SecondsLeft(r), p);
            myIO.writeByte(mine[1] > 0 ? 1 : mine[0] > 0 ? 0 : 255, p);
            myIO.writeLong(mine[0] + mine[1], p);
            foreach (byte b in r.History) myIO.writeByte(b, p);
            myIO.writeByte(r.Result, p);
            myIO.writeLong(a.Money, p);
            return p;
        }

        void SettleTaiXiu()
        {
            DiceRound r = TaiXiu;
            r.Result = Roll();
            AddToHistory(r.History, r.Result);
            int win = DiceRound.Total(r.Result) >= 11 ? 1 : 0;
            foreach (KeyValuePair<int, long[]> bet in r.Bets)
            {
                Account a = FindAccount(bet.Key);
                int side = bet.Value[1] > 0 ? 1 : 0;
                long paid = side == win ? bet.Value[side] * 2 : 0;
                a.Money += paid;
                RecordSlot(2, a, new JsonObject
                {
                    ["sessionid"] = r.Session.ToString(), ["betLine"] = side.ToString(), ["result"] = DiceRound.Faces(r.Result), ["bet"] = bet.Value[side],
                    ["reward"] = paid, ["note"] = "", ["type"] = 0
                });
                Message p = new Message((byte)42);
                myIO.writeByte(2, p);
                myIO.writeLong(r.Session, p);
                myIO.writeByte(r.Phase, p);
                myIO.writeByte(r.Result, p);
                myIO.writeLong(paid, p);
                myIO.writeLong(a.Money, p);
                foreach (byte b in r.History) myIO.writeByte(b, p);
                myIO.writeByte(0, p);
                Push(a, p);
            }
        }

        // ---- big Tài Xỉu (48): 31 lines, in the order of the client's list ----

        /// <summary>C->S 48 userid, sub: 0 bet (b n, n x (b line, l amount)), 1 state, 2 ping, 3 cancel, 10 pong.</summary>
        void OnBigTaiXiu(Client c, Message m)
        {
            AdvanceDice();
            Account a = c.LoggedIn;
            myIO.readInt(m);
            byte sub = myIO.readByte(m);
            DiceRound r = BigTaiXiu;
            if (sub == 1)
            {
                Send(c, BigTaiXiuState(a));
            }
            else if (sub == 2)
            {
                Message p = new Message((byte)48);
                myIO.writeByte(5, p);
                myIO.writeLong(r.Session, p);
                myIO.writeByte(r.Phase, p);
                WriteTotals(BigTaiXiu, 31, p);
                myIO.writeInt(r.Phase == 0 ? 1 : 0, p);
                Send(c, p);
            }
            else if (sub == 0)
            {
                int n = myIO.readByte(m);
                long[] stakes = new long[31];
                bool bad = n == 0;
                for (int i = 0; i < n; i++)
                {
                    int line = myIO.readByte(m);
                    long amount = myIO.readLong(m);
                    if (line > 30 || amount <= 0) bad = true;
                    else stakes[line] += amount;
                }
                string error = r.Phase != 0 || SecondsLeft(r) < 1 ? "closed" : bad ? "badBet" : stakes.Sum() > a.Money ? "notEnough" : null;
                if (error != null)
                {
                    MiniError(c, 48, 3, DiceText(error));
                    return;
                }
                a.Money -= stakes.Sum();
                long[] mine = BetsOf(r, a, 31);
                for (int i = 0; i < 31; i++) mine[i] += stakes[i];
                r.Bets[a.UserId] = mine;
                Send(c, BigTaiXiuState(a));
            }
            else if (sub == 3)
            {
                long[] mine;
                if (r.Phase != 0 || !r.Bets.TryGetValue(a.UserId, out mine))
                {
                    MiniError(c, 48, 3, DiceText(r.Phase != 0 ? "closed" : "noBet"));
                    return;
                }
                a.Money += mine.Sum();
                r.Bets.Remove(a.UserId);
                Send(c, BigTaiXiuState(a));
            }
        }

        /// <summary>S->C 48 code 0: status 0 betting / 1 result, the table's totals, my stakes, the last roll and its winning lines.</summary>
        Message BigTaiXiuState(Account a)
        {
            DiceRound r = BigTaiXiu;
            long[] mine = BetsOf(r, a, 31);
            Message p = new Message((byte)48);
            myIO.writeByte(0, p);
            myIO.writeLong(r.Session, p);
            myIO.writeByte(r.Phase, p);
            WriteTotals(BigTaiXiu, 31, p);
            myIO.writeByte(SecondsLeft(r), p);
            myIO.writeString(string.Join(";", mine.Select(s => (s > 0 ? 1 : 0) + "," + s)), p);
            foreach (byte b in r.History) myIO.writeByte(b, p);
            myIO.writeByte(r.Result, p);
            foreach (byte b in BigPlate(r.Result)) myIO.writeByte(b, p);
            myIO.writeLong(a.Money, p);
            return p;
        }

        /// <summary>
        /// For each line, how many times its stake it pays (0 = lost): triples of a face (lines 0-2,
        /// 4-6) and any triple (3), totals 4-17 (7-20), even (21), a face on k dice (22-27), odd (28),
        /// Xỉu 3-10 (29), Tài 11-18 (30).
        /// </summary>
        int[] BigWins(int row)
        {
            int[] f = { DiceRound.Face(row, 0), DiceRound.Face(row, 1), DiceRound.Face(row, 2) };
            int total = f.Sum();
            bool triple = f[0] == f[1] && f[1] == f[2];
            int[] wins = new int[31];
            int tripleLine = f[0] <= 3 ? f[0] - 1 : f[0];
            if (triple) wins[tripleLine] = wins[3] = 1;
            if (total >= 4 && total <= 17) wins[total + 3] = 1;
            wins[total % 2 == 0 ? 21 : 28] = 1;
            for (int face = 1; face <= 6; face++) wins[21 + face] = f.Count(x => x == face);
            wins[total <= 10 ? 29 : 30] = 1;
            return wins;
        }

        byte[] BigPlate(int row)
        {
            return BigWins(row).Select(w => (byte)(w > 0 ? 1 : 0)).ToArray();
        }

        void SettleBigTaiXiu()
        {
            DiceRound r = BigTaiXiu;
            r.Result = Roll();
            AddToHistory(r.History, r.Result);
            int[] wins = BigWins(r.Result);
            JsonArray pay = Dice["bigTaiXiuPay"].AsArray();
            foreach (KeyValuePair<int, long[]> bet in r.Bets)
            {
                Account a = FindAccount(bet.Key);
                long paid = 0;
                for (int line = 0; line < 31; line++)
                {
                    if (bet.Value[line] <= 0) continue;
                    long linePay = wins[line] == 0 ? 0 : bet.Value[line] * (1 + wins[line] * (long)pay[line]);
                    paid += linePay;
                    RecordSlot(8, a, new JsonObject
                    {
                        ["sessionid"] = r.Session.ToString(), ["betLine"] = line, ["result"] = DiceRound.Faces(r.Result), ["bet"] = bet.Value[line],
                        ["reward"] = linePay, ["note"] = "", ["type"] = 0
                    });
                }
                a.Money += paid;
                Message p = new Message((byte)48);
                myIO.writeByte(2, p);
                myIO.writeLong(r.Session, p);
                myIO.writeByte(r.Phase, p);
                myIO.writeByte(r.Result, p);
                myIO.writeLong(paid, p);
                myIO.writeLong(a.Money, p);
                foreach (byte b in r.History) myIO.writeByte(b, p);
                foreach (byte b in BigPlate(r.Result)) myIO.writeByte(b, p);
                Push(a, p);
            }
        }

        // ---- Zigzag (49) ----

        /// <summary>C->S 49 userid, 0, [l stake]: a prize of stake x a random entry of zigzagPrizes.</summary>
        void OnZigzag(Client c, Message m)
        {
            Account a = c.LoggedIn;
            myIO.readInt(m);
            myIO.readByte(m);
            long stake = m.getBuffer().getLength() - m.getBuffer().getPosition() >= 8 ? myIO.readLong(m) : 0;
            string error = stake <= 0 ? "badBet" : stake > a.Money ? "notEnough" : null;
            if (error != null)
            {
                MiniError(c, 49, 3, DiceText(error));
                return;
            }
            JsonArray prizes = Dice["zigzagPrizes"].AsArray();
            int k = random.Next(prizes.Count);
            double x = (double)prizes[k];
            long win = (long)(stake * x);
            a.Money += win - stake;
            string text = win > 0 ? DiceText("zigzagWin", x.ToString(CultureInfo.InvariantCulture)) : DiceText("zigzagLose");
            RecordSlot(9, a, new JsonObject { ["bet"] = stake, ["reward"] = win, ["note"] = text, ["result"] = k.ToString(), ["betType"] = 0 });
            Message p = new Message((byte)49);
            myIO.writeByte(0, p);
            myIO.writeLong(++nextDiceSession, p);
            myIO.writeLong(win, p);
            myIO.writeLong(a.Money, p);
            myIO.writeByte(k, p);
            myIO.writeString(text, p);
            Send(c, p);
        }

        // ---- match bets (39): type 0 billiards (stakes on player 1, player 2), 1 football (win 1, draw, win 2) ----

        JsonNode MatchOf(int id)
        {
            return Dice["matches"].AsArray().FirstOrDefault(x => (int)x["id"] == id);
        }

        static string[] Ratios(JsonNode match)
        {
            return (int)match["type"] == 0 ? new[] { (string)match["ratioplayer1"], (string)match["ratioplayer2"] }
                : new[] { (string)match["ratioplayer1"], (string)match["ratiodraw"], (string)match["ratioplayer2"] };
        }

        string[] Outcomes(JsonNode match)
        {
            string p1 = DiceText("winner", (string)match["nameplayer1"]), p2 = DiceText("winner", (string)match["nameplayer2"]);
            return (int)match["type"] == 0 ? new[] { p1, p2 } : new[] { p1, DiceText("draw"), p2 };
        }

        /// <summary>"Long thắng 500 (x1.8)" for each outcome staked.</summary>
        string OddsDetail(JsonNode match, long[] stakes)
        {
            string[] names = Outcomes(match), ratios = Ratios(match);
            return string.Join(", ", Enumerable.Range(0, stakes.Length).Where(i => stakes[i] > 0).Select(i => names[i] + " " + stakes[i] + " (x" + ratios[i] + ")"));
        }

        /// <summary>C->S 39 userid, 0, b type, i match id, s stakes "a,b,", s stakes again -> 39 code type, or 3 with the refusal.</summary>
        void OnMatchBet(Client c, Message m)
        {
            Account a = c.LoggedIn;
            myIO.readInt(m);
            myIO.readByte(m);
            int type = myIO.readByte(m);
            int id = myIO.readInt(m);
            string text = myIO.readString(m);
            JsonNode match = MatchOf(id);
            long[] stakes = null;
            string error = null;
            if (match == null || (int)match["type"] != type || Now >= MatchStarts[id]) error = "noMatch";
            else
            {
                string[] parts = text.Split(',', StringSplitOptions.RemoveEmptyEntries);
                stakes = new long[Ratios(match).Length];
                for (int i = 0; i < parts.Length && error == null; i++)
                    if (i >= stakes.Length || !long.TryParse(parts[i], out stakes[i]) || stakes[i] < 0) error = "badBet";
                if (error == null && stakes.Sum() <= 0) error = "badBet";
                if (error == null && stakes.Sum() > a.Money) error = "notEnough";
            }
            Message p = new Message((byte)39);
            if (error != null)
            {
                myIO.writeByte(3, p);
                myIO.writeString(DiceText(error), p);
                Send(c, p);
                return;
            }
            a.Money -= stakes.Sum();
            MatchBets.Add(new MatchBet { UserId = a.UserId, MatchId = id, Type = type, Stakes = stakes, Time = Now });
            myIO.writeByte(type, p);
            myIO.writeInt(id, p);
            myIO.writeLong(a.Money, p);
            myIO.writeByte(0, p);
            myIO.writeString(DiceText("betOk", OddsDetail(match, stakes)), p);
            Send(c, p);
        }

        /// <summary>A match is over once its start time has passed; its bets on the data's winner pay stake x ratio.</summary>
        void SettleMatches(long now)
        {
            foreach (MatchBet b in MatchBets.Where(x => !x.Settled && now >= MatchStarts[x.MatchId]))
            {
                JsonNode match = MatchOf(b.MatchId);
                int winner = (int)match["winner"];
                b.Reward = (long)(b.Stakes[winner] * double.Parse(Ratios(match)[winner], CultureInfo.InvariantCulture));
                b.Settled = true;
                FindAccount(b.UserId).Money += b.Reward;
            }
        }

        // ---- HTTP ----

        /// <summary>GetChallengeData type: the matches of that type still taking bets.</summary>
        string ChallengeRows(HttpArgs args)
        {
            JsonArray list = new JsonArray();
            foreach (JsonNode m in Dice["matches"].AsArray().Where(x => (int)x["type"] == args.Int("type") && Now < MatchStarts[(int)x["id"]]))
            {
                JsonObject row = new JsonObject
                {
                    ["id"] = (int)m["id"], ["timestart"] = MatchStarts[(int)m["id"]], ["nameplayer1"] = (string)m["nameplayer1"], ["nameplayer2"] = (string)m["nameplayer2"],
                    ["ratioplayer1"] = (string)m["ratioplayer1"], ["ratiodraw"] = (string)m["ratiodraw"], ["ratioplayer2"] = (string)m["ratioplayer2"]
                };
                list.Add(row);
            }
            return Json(list);
        }

        /// <summary>GetChallengeResult type: the matches of that type that are over.</summary>
        string ChallengeResults(HttpArgs args)
        {
            JsonArray list = new JsonArray();
            foreach (JsonNode m in Dice["matches"].AsArray().Where(x => (int)x["type"] == args.Int("type") && Now >= MatchStarts[(int)x["id"]]))
                list.Add(new JsonObject
                {
                    ["timestart"] = MatchStarts[(int)m["id"]], ["name"] = (string)m["nameplayer1"] + " - " + (string)m["nameplayer2"],
                    ["resulttext"] = Outcomes(m)[(int)m["winner"]], ["resultdetail"] = (string)m["resultdetail"]
                });
            return Json(list);
        }

        /// <summary>GetBetLog userId, type: the account's bets, newest first.</summary>
        string BetLogRows(HttpArgs args)
        {
            JsonArray list = new JsonArray();
            foreach (MatchBet b in Enumerable.Reverse(MatchBets).Where(x => x.UserId == args.Int("userId") && x.Type == args.Int("type")))
            {
                JsonNode m = MatchOf(b.MatchId);
                list.Add(new JsonObject
                {
                    ["timesent"] = b.Time, ["note"] = (string)m["nameplayer1"] + " - " + (string)m["nameplayer2"] + ": "
                        + (!b.Settled ? DiceText("betWait") : b.Reward > 0 ? DiceText("betWon") : DiceText("betLost")),
                    ["oddsdetail"] = OddsDetail(m, b.Stakes), ["money"] = b.Stakes.Sum(), ["reward"] = b.Reward
                });
            }
            return Json(list);
        }

        /// <summary>GetBetTop type, type2: players by what their settled bets won (type2 0) or staked (1, 2).</summary>
        string BetTopRows(HttpArgs args)
        {
            JsonArray list = new JsonArray();
            foreach (IGrouping<int, MatchBet> g in MatchBets.Where(x => x.Type == args.Int("type")).GroupBy(x => x.UserId)
                .OrderByDescending(g => args.Int("type2") == 0 ? g.Sum(x => x.Reward) : g.Sum(x => x.Stakes.Sum())).Take(20))
                list.Add(new JsonObject { ["username"] = FindAccount(g.Key).Nick, ["reward"] = args.Int("type2") == 0 ? g.Sum(x => x.Reward) : g.Sum(x => x.Stakes.Sum()) });
            return Json(list);
        }

        /// <summary>GetLastBetLog type: everyone's last bets, newest first.</summary>
        string LastBetRows(HttpArgs args)
        {
            JsonArray list = new JsonArray();
            foreach (MatchBet b in Enumerable.Reverse(MatchBets).Where(x => x.Type == args.Int("type")).Take(10))
                list.Add(new JsonObject { ["username"] = FindAccount(b.UserId).Nick, ["money"] = b.Stakes.Sum(), ["oddsdetail"] = OddsDetail(MatchOf(b.MatchId), b.Stakes) });
            return Json(list);
        }
    }
}
