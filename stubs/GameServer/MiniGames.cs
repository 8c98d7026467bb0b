// Stand-in game server, mini-game area: the rounds of slot poker (40), 777 (41), card high/low
// (43), Thủy Cung (44), video poker (45) and billiard-ball high/low (46), their jackpots, and the
// HTTP boards GetSlotConfig (data/GetSlotConfig.json), GetSlotTop, GetSlotLog, GetListJackpot,
// GetVideoPokerArwards, LoadThongBaoSlot and the mini games' news ticker GetThongTinChayNgangSlot. Outcomes come from the server's seeded generator, prizes
// from data/server/minigames.json, stakes from GetSlotConfig.json (entry position = its id).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using socketplugin;

namespace GameServer
{
    /// <summary>A high/low run (43 cards 0-51, 46 balls 0-14) of one account.</summary>
    public class HiLoRun
    {
        public long Session;
        public int Stake;               // stake level
        public long Bet;                // money paid to open the run
        public int Card = 255;          // current card; 255 when no run is open
        public long Prize;              // what collecting pays now
        public int Aces;
        public List<int> Cards = new List<int>();
        public bool Open { get { return Card != 255; } }
    }

    /// <summary>The mini-game state of one account.</summary>
    public class MiniState
    {
        public long VpSession;
        public int VpHand;              // 0 idle, 1 first hand dealt (waiting for the draw), 2 a win offered
                                        // double or nothing, 3 a double won (offered again)
        public int[] VpCards = new int[5];
        public int[] VpDouble;          // the last double's cards: the dealer's, the player's, three more
        public long VpBase, VpStake, VpPrize;
        public List<int> VpDeck = new List<int>();
        public HiLoRun[] HiLo = { new HiLoRun(), new HiLoRun() };   // 0: cmd 43, 1: cmd 46
        public int MinerTurns, FreeSpins;
        public int[] MinerPrizes;       // the open đào vàng set, null when none
    }

    public partial class GameServer
    {
        readonly Dictionary<int, MiniState> mini = new Dictionary<int, MiniState>();
        readonly Dictionary<string, long> jackpots = new Dictionary<string, long>();
        /// <summary>Board rows by slot id, oldest first; each holds "userid" besides the client's fields.</summary>
        public readonly Dictionary<int, List<JsonObject>> SlotRows = new Dictionary<int, List<JsonObject>>();
        long nextMiniSession = 1000;

        void RegisterMiniGames()
        {
            Udp[40] = OnSlotPoker;
            Udp[41] = OnSlot777;
            Udp[43] = (c, m) => OnHiLo(c, m, 43);
            Udp[44] = OnThuyCung;
            Udp[45] = OnVideoPoker;
            Udp[46] = (c, m) => OnHiLo(c, m, 46);
            Http["GetSlotTop"] = SlotTop;
            Http["GetSlotLog"] = SlotLog;
            Http["GetListJackpot"] = JackpotList;
            Http["GetVideoPokerArwards"] = VideoPokerAwards;
            Http["LoadThongBaoSlot"] = SlotNotices;
            Http["GetThongTinChayNgangSlot"] = SlotTicker;
        }

        public MiniState MiniOf(Account a)
        {
            MiniState s;
            if (!mini.TryGetValue(a.UserId, out s)) mini[a.UserId] = s = new MiniState();
            return s;
        }

        JsonNode Mini { get { return Data("server/minigames"); } }

        string MiniText(string key, params object[] args)
        {
            return string.Format((string)Mini["texts"][key], args);
        }

        /// <summary>The stake of a level of a game: GetSlotConfig entry slotId, betGold (coin 0) or betJewel (coin 1).</summary>
        public long Stake(int slotId, int level, int coin)
        {
            JsonArray list = Data("GetSlotConfig")[0][slotId]["setting"][0][coin == 1 ? "betJewel" : "betGold"].AsArray();
            return (long)list[Math.Min(Math.Max(level, 0), list.Count - 1)]["value"];
        }

        public static long Balance(Account a, int coin) { return coin == 1 ? a.Jewel : a.Money; }

        public static void AddBalance(Account a, int coin, long amount)
        {
            if (coin == 1) a.Jewel += amount; else a.Money += amount;
        }

        /// <summary>The jackpot of a game and level; it starts at jackpotBase times the stake.</summary>
        public long Jackpot(int slotId, int level, int coin)
        {
            string key = slotId + "/" + level + "/" + coin;
            long j;
            if (!jackpots.TryGetValue(key, out j)) jackpots[key] = j = Stake(slotId, level, coin) * (long)Mini["jackpotBase"];
            return j;
        }

        void FeedJackpot(int slotId, int level, int coin, long bet)
        {
            jackpots[slotId + "/" + level + "/" + coin] = Jackpot(slotId, level, coin) + Math.Max(1, (long)(bet * (double)Mini["jackpotShare"]));
        }

        /// <summary>Pays out the jackpot (it starts again from its base) and returns it.</summary>
        long TakeJackpot(int slotId, int level, int coin)
        {
            long j = Jackpot(slotId, level, coin);
            jackpots[slotId + "/" + level + "/" + coin] = Stake(slotId, level, coin) * (long)Mini["jackpotBase"];
            return j;
        }

        /// <summary>Adds a board row (GetSlotLog for its account, GetSlotTop when it won something).</summary>
        public void RecordSlot(int slotId, Account a, JsonObject row)
        {
            row["userid"] = a.UserId;
            row["username"] = a.Nick;
            row["timeSent"] = Now;
            List<JsonObject> rows;
            if (!SlotRows.TryGetValue(slotId, out rows)) SlotRows[slotId] = rows = new List<JsonObject>();
            rows.Add(row);
        }

        /// <summary>A board row's number, whichever integer type it was stored as.</summary>
        static long Num(JsonNode n) { return n == null ? 0 : long.Parse(n.ToJsonString()); }

        void MiniError(Client c, byte cmd, byte code, string text)
        {
            Message r = new Message(cmd);
            myIO.writeByte(code, r);
            myIO.writeString(text, r);
            Send(c, r);
        }

        // ---- cards ----

        /// <summary>A card 0-51 (rank c/4: 0 ace … 12 king; suit c%4) as the value 2..14, the ace highest.</summary>
        public static int CardValue(int c) { return c / 4 == 0 ? 14 : c / 4 + 1; }

        /// <summary>
        /// The poker hand of five cards as its index in "hands": 0 royal flush, 1 straight flush, 2 four of
        /// a kind, 3 full house, 4 flush, 5 straight, 6 three of a kind, 7 two pairs, 8 a pair of jacks or
        /// better, 9 nothing.
        /// </summary>
        public static int PokerHand(int[] cards)
        {
            int[] v = cards.Select(CardValue).OrderBy(x => x).ToArray();
            bool flush = cards.All(c => c % 4 == cards[0] % 4);
            bool distinct = v.Distinct().Count() == 5;
            bool straight = distinct && (v[4] - v[0] == 4 || v.SequenceEqual(new[] { 2, 3, 4, 5, 14 }));
            int[] counts = v.GroupBy(x => x).Select(g => g.Count()).OrderByDescending(x => x).ToArray();
            if (straight && flush) return v[0] == 10 ? 0 : 1;
            if (counts[0] == 4) return 2;
            if (counts[0] == 3 && counts[1] == 2) return 3;
            if (flush) return 4;
            if (straight) return 5;
            if (counts[0] == 3) return 6;
            if (counts[0] == 2 && counts[1] == 2) return 7;
            if (counts[0] == 2 && v.GroupBy(x => x).Any(g => g.Count() == 2 && g.Key >= 11)) return 8;
            return 9;
        }

        List<int> Deck(int size)
        {
            List<int> d = Enumerable.Range(0, size).ToList();
            for (int i = d.Count - 1; i > 0; i--)
            {
                int k = random.Next(i + 1);
                int t = d[i]; d[i] = d[k]; d[k] = t;
            }
            return d;
        }

        static int Draw(List<int> deck)
        {
            int c = deck[deck.Count - 1];
            deck.RemoveAt(deck.Count - 1);
            return c;
        }

        // ---- 40 slot poker ----

        /// <summary>
        /// The head of 40 and 41: userid, u8 sub, u8 level, (u8 auto on a spin), u8 coin. A jackpot
        /// query (sub 1) is answered here with code 2: u8 level, u8 coin, i64 jackpot.
        /// </summary>
        bool JackpotAsked(Client c, Message m, byte cmd, int slot, out int level, out int coin)
        {
            myIO.readInt(m);
            int sub = myIO.readByte(m);
            level = myIO.readByte(m);
            if (sub == 0) myIO.readByte(m);
            coin = myIO.readByte(m) == 1 ? 1 : 0;
            if (sub != 1) return false;
            Message r = new Message(cmd);
            myIO.writeByte(2, r);
            myIO.writeByte(level, r);
            myIO.writeByte(coin, r);
            myIO.writeLong(Jackpot(slot, level, coin), r);
            Send(c, r);
            return true;
        }

        /// <summary>
        /// C->S 40 userid, u8 0, u8 level, u8 auto, u8 coin (spin) | u8 1, u8 level, u8 coin (jackpot).
        /// Spin -> code 0: i64 session, 5 x u8 cards, i64 win, i64 balance, u8 level, u8 coin, u8 hand, str;
        /// code 3: str (not enough). Jackpot -> code 2: u8 level, u8 coin, i64 jackpot.
        /// </summary>
        void OnSlotPoker(Client c, Message m)
        {
            Account a = c.LoggedIn;
            int level, coin;
            if (JackpotAsked(c, m, 40, 0, out level, out coin)) return;
            Message r = new Message((byte)40);
            long bet = Stake(0, level, coin);
            if (Balance(a, coin) < bet)
            {
                MiniError(c, 40, 3, MiniText("NotEnoughMoney"));
                return;
            }
            AddBalance(a, coin, -bet);
            FeedJackpot(0, level, coin, bet);
            List<int> deck = Deck(52);
            int[] cards = new int[5];
            for (int i = 0; i < 5; i++) cards[i] = Draw(deck);
            int hand = PokerHand(cards);
            long win = hand == 0 ? TakeJackpot(0, level, coin) : hand < 9 ? bet * (long)Mini["pokerPay"][hand] : 0;
            AddBalance(a, coin, win);
            string text = hand < 9 ? (string)Mini["hands"][hand] : "";
            long session = ++nextMiniSession;
            myIO.writeByte(0, r);
            myIO.writeLong(session, r);
            foreach (int card in cards) myIO.writeByte(card, r);
            myIO.writeLong(win, r);
            myIO.writeLong(Balance(a, coin), r);
            myIO.writeByte(level, r);
            myIO.writeByte(coin, r);
            myIO.writeByte(hand, r);
            myIO.writeString(text, r);
            Send(c, r);
            RecordSlot(0, a, new JsonObject
            {
                ["sessionid"] = session, ["bet"] = bet, ["reward"] = win, ["note"] = text, ["type"] = coin,
                ["result"] = string.Join(",", cards), ["betType"] = level
            });
        }

        // ---- 41 slot 777 ----

        /// <summary>
        /// C->S 41 userid, u8 0, u8 level, u8 auto, u8 coin, 20 x u8 line flags (spin) | u8 1, u8 level,
        /// u8 coin (jackpot). Spin -> code 0: i64 session, 20 x u8 lines (127 not bet, 0 lost, 10+symbol
        /// won), 9 x u8 cells (row-major 3x3, symbols 0-5), i64 win, i64 balance, u8 level, u8 coin,
        /// i32 result (1 jackpot), str; code 3: str. Jackpot -> code 2: u8 level, u8 coin, i64 jackpot.
        /// </summary>
        void OnSlot777(Client c, Message m)
        {
            Account a = c.LoggedIn;
            int level, coin;
            if (JackpotAsked(c, m, 41, 1, out level, out coin)) return;
            Message r = new Message((byte)41);
            bool[] bet = ReadLines(m);
            long stake = Stake(1, level, coin), total = stake * bet.Count(b => b);
            if (Balance(a, coin) < total)
            {
                MiniError(c, 41, 3, MiniText("NotEnoughMoney"));
                return;
            }
            AddBalance(a, coin, -total);
            FeedJackpot(1, level, coin, total);
            int[] cells = new int[9];
            for (int i = 0; i < 9; i++) cells[i] = random.Next(6);
            JsonArray lines = Mini["lines777"].AsArray();
            int[] result = new int[20];
            long win = 0;
            int code = 0;
            for (int l = 0; l < 20; l++)
            {
                result[l] = 127;
                if (!bet[l]) continue;
                int s0 = cells[(int)lines[l][0] * 3], s1 = cells[(int)lines[l][1] * 3 + 1], s2 = cells[(int)lines[l][2] * 3 + 2];
                result[l] = 0;
                if (s0 != s1 || s1 != s2) continue;
                result[l] = 10 + s0;
                if (s0 == 0 && code == 0)
                {
                    code = 1;
                    win += TakeJackpot(1, level, coin);
                }
                else win += stake * (long)Mini["pay777"][s0];
            }
            AddBalance(a, coin, win);
            string text = code == 1 ? MiniText("Jackpot") : win > 0 ? MiniText("Win", win) : "";
            long session = ++nextMiniSession;
            myIO.writeByte(0, r);
            myIO.writeLong(session, r);
            foreach (int x in result) myIO.writeByte(x, r);
            foreach (int x in cells) myIO.writeByte(x, r);
            myIO.writeLong(win, r);
            myIO.writeLong(Balance(a, coin), r);
            myIO.writeByte(level, r);
            myIO.writeByte(coin, r);
            myIO.writeInt(code, r);
            myIO.writeString(text, r);
            Send(c, r);
            RecordSlot(1, a, new JsonObject
            {
                ["sessionid"] = session, ["bet"] = total, ["reward"] = win, ["note"] = text, ["type"] = coin, ["betType"] = level,
                ["betLine"] = bet.Count(b => b), ["rewardLine"] = result.Count(x => x >= 10 && x != 127), ["result"] = string.Join(",", cells)
            });
        }

        /// <summary>The 20 line flags that end a spin request (the client writes no count).</summary>
        static bool[] ReadLines(Message m)
        {
            bool[] lines = new bool[20];
            for (int i = 0; i < 20; i++)
            {
                try { lines[i] = myIO.readByte(m) == 1; }
                catch (Exception) { break; }
            }
            if (!lines.Any(b => b)) lines[0] = true;
            return lines;
        }

        // ---- 43 / 46 high-low ----

        /// <summary>
        /// C->S 43|46 userid, u8 0, u8 stake, u8 step (0 open, 1 guess, 2 collect), u8 hi (1 high) |
        /// u8 1, u8 stake (jackpot) | u8 2, u8 stake (start). Play -> code 0: i64 session, u8 step,
        /// u8 card, i64 rewardLow, i64 rewardHigh, i64 prize (0: lost), i64 balance, u8 stake, str;
        /// code 2: str. Jackpot -> code 1: u8 stake, i64 jackpot. Start -> code 3: the code 0 fields
        /// (step = cards drawn - 2 for 46, card 255 when idle), str text, str "c1,c2,…" (the run's cards).
        /// 43 deals cards 0-51 (ace highest, three aces win the jackpot); 46 balls 0-14 (12 wins in a
        /// row win the jackpot).
        /// </summary>
        void OnHiLo(Client c, Message m, byte cmd)
        {
            Account a = c.LoggedIn;
            myIO.readInt(m);
            int sub = myIO.readByte(m), stake = myIO.readByte(m);
            bool bida = cmd == 46;
            int slot = bida ? 6 : 3;
            HiLoRun run = MiniOf(a).HiLo[bida ? 1 : 0];
            Message r = new Message(cmd);
            if (sub == 1)
            {
                myIO.writeByte(1, r);
                myIO.writeByte(stake, r);
                myIO.writeLong(Jackpot(slot, stake, 0), r);
                Send(c, r);
                return;
            }
            if (sub == 2)
            {
                HiLoReply(r, 3, run, bida, bida ? Math.Max(0, run.Cards.Count - 2) : run.Cards.Count, a, run.Open ? run.Stake : stake, "");
                myIO.writeString(string.Join(",", run.Cards), r);
                Send(c, r);
                return;
            }
            int step = myIO.readByte(m);
            bool high = myIO.readByte(m) == 1;
            string text = "";
            if (step == 0)
            {
                long bet = Stake(slot, stake, 0);
                if (a.Money < bet)
                {
                    MiniError(c, cmd, 2, MiniText("NotEnoughMoney"));
                    return;
                }
                a.Money -= bet;
                FeedJackpot(slot, stake, 0, bet);
                run.Session = ++nextMiniSession;
                run.Stake = stake;
                run.Bet = bet;
                run.Prize = bet;
                run.Aces = 0;
                run.Cards.Clear();
                run.Card = NextHiLoCard(run, bida);
            }
            else if (!run.Open)
            {
                MiniError(c, cmd, 2, MiniText("NoRound"));
                return;
            }
            else if (step == 1)
            {
                long[] reward = HiLoRewards(run, bida);
                int old = run.Card;
                run.Card = NextHiLoCard(run, bida);
                int before = bida ? old : CardValue(old), now = bida ? run.Card : CardValue(run.Card);
                bool won = high ? now > before : now < before;
                run.Prize = won ? (high ? reward[1] : reward[0]) : 0;
                // the client declares the jackpot at the third ace whatever the guess (GameControlTranhTai)
                if (bida ? won && run.Cards.Count - 1 >= (int)Mini["bidaJackpotStreak"] : run.Aces >= 3)
                {
                    long jackpot = TakeJackpot(slot, run.Stake, 0);
                    a.Money += run.Prize + jackpot;
                    text = MiniText("Jackpot");
                    EndHiLo(a, run, slot, high, run.Prize + jackpot, text);
                }
                else if (!won)
                {
                    text = MiniText("Lose");
                    EndHiLo(a, run, slot, high, 0, text);
                }
            }
            else
            {
                a.Money += run.Prize;
                text = MiniText("Collect", run.Prize);
                EndHiLo(a, run, slot, high, run.Prize, text);
            }
            HiLoReply(r, 0, run, bida, step, a, run.Stake, text);
            Send(c, r);
            if (!run.Open) { run.Cards.Clear(); run.Prize = 0; }
        }

        int NextHiLoCard(HiLoRun run, bool bida)
        {
            int card;
            if (bida)
            {
                do card = random.Next(15); while (card == run.Card);
            }
            else
            {
                List<int> left = Enumerable.Range(0, 52).Except(run.Cards).ToList();
                card = left[random.Next(left.Count)];
                if (card < 4) run.Aces++;
            }
            run.Cards.Add(card);
            return card;
        }

        /// <summary>What a right "low" and "high" guess pay from the current card: the prize times the
        /// count of outcomes over the winning ones, times hiloFactor (0 when no card can win).</summary>
        long[] HiLoRewards(HiLoRun run, bool bida)
        {
            if (!run.Open) return new long[2];
            int v = bida ? run.Card : CardValue(run.Card), lo = bida ? 0 : 2;
            int all = bida ? 14 : 13, nLow = v - lo, nHigh = 14 - v;
            double f = (double)Mini["hiloFactor"];
            return new[] { nLow == 0 ? 0 : (long)(run.Prize * (double)all / nLow * f), nHigh == 0 ? 0 : (long)(run.Prize * (double)all / nHigh * f) };
        }

        void HiLoReply(Message r, int code, HiLoRun run, bool bida, int step, Account a, int stake, string text)
        {
            long[] reward = HiLoRewards(run, bida);
            myIO.writeByte(code, r);
            myIO.writeLong(run.Session, r);
            myIO.writeByte(step, r);
            myIO.writeByte(run.Cards.Count > 0 ? run.Cards[run.Cards.Count - 1] : 255, r);
            myIO.writeLong(reward[0], r);
            myIO.writeLong(reward[1], r);
            myIO.writeLong(run.Prize, r);
            myIO.writeLong(a.Money, r);
            myIO.writeByte(stake, r);
            myIO.writeString(text, r);
        }

        void EndHiLo(Account a, HiLoRun run, int slot, bool high, long reward, string text)
        {
            RecordSlot(slot, a, new JsonObject
            {
                ["sessionid"] = run.Session, ["bet"] = run.Bet, ["reward"] = reward, ["note"] = text, ["betLine"] = high ? 1 : 0,
                ["hilow"] = high ? 1 : 0, ["step"] = run.Cards.Count, ["result"] = string.Join(",", run.Cards), ["bobai"] = string.Join(",", run.Cards)
            });
            run.Card = 255;
        }

        // ---- 44 Thủy Cung ----

        /// <summary>
        /// C->S 44 userid, u8 0, u8 level, u8 auto, u8 coin, 20 x u8 line flags (spin) | u8 1, u8 level,
        /// u8 coin (jackpot) | u8 10, u8 level, u8 coin, u8 minerCmd (đào vàng: 0 open, 1 first card, 2 third
        /// card). Spin -> code 0: i64 session, 20 x u8 lines (127 no win, line number won, 21 jackpot line),
        /// 15 x u8 cells (row-major 5x3), i64 win, i64 balance, u8 level, u8 coin, i32 result (0 jackpot,
        /// 1 otherwise), str, i32 minerWin, i32 minerTurns, i32 freeWin, i32 freeSpins; code 3: str.
        /// Jackpot -> code 2: u8 level, u8 coin, i64 jackpot, i32 minerTurns, i32 freeSpins.
        /// Đào vàng -> code 10: u8 coin, u8 3, 3 x i32 prizes, i32 max prize, i32 minerTurns, i64 balance.
        /// </summary>
        void OnThuyCung(Client c, Message m)
        {
            Account a = c.LoggedIn;
            MiniState s = MiniOf(a);
            JsonNode d = Mini;
            myIO.readInt(m);
            int sub = myIO.readByte(m), level = myIO.readByte(m);
            if (sub == 0) myIO.readByte(m);
            int coin = myIO.readByte(m) == 1 ? 1 : 0;
            int slot = 4;
            Message r = new Message((byte)44);
            if (sub == 1)
            {
                myIO.writeByte(2, r);
                myIO.writeByte(level, r);
                myIO.writeByte(coin, r);
                myIO.writeLong(Jackpot(slot, level, coin), r);
                myIO.writeInt(s.MinerTurns, r);
                myIO.writeInt(s.FreeSpins, r);
                Send(c, r);
                return;
            }
            if (sub == 10)
            {
                int command = myIO.readByte(m);
                JsonArray prizes = d["minerPrizes"].AsArray();
                if (s.MinerPrizes == null)
                {
                    s.MinerPrizes = new int[3];
                    for (int i = 0; i < 3; i++) s.MinerPrizes[i] = (int)prizes[random.Next(prizes.Count)];
                }
                int[] shown = s.MinerPrizes;
                if (command == 1 && s.MinerTurns > 0) s.MinerTurns--;
                if (command == 2)
                {
                    if (shown[0] == shown[1] && shown[1] == shown[2]) AddBalance(a, coin, shown[0]);
                    s.MinerPrizes = null;
                }
                myIO.writeByte(10, r);
                myIO.writeByte(coin, r);
                myIO.writeByte(3, r);
                foreach (int p in shown) myIO.writeInt(p, r);
                myIO.writeInt(prizes.Max(p => (int)p), r);
                myIO.writeInt(s.MinerTurns, r);
                myIO.writeLong(Balance(a, coin), r);
                Send(c, r);
                return;
            }
            bool[] bet = ReadLines(m);
            long stake = Stake(slot, level, coin), total = s.FreeSpins > 0 ? 0 : stake * bet.Count(b => b);
            if (Balance(a, coin) < total)
            {
                MiniError(c, 44, 3, MiniText("NotEnoughMoney"));
                return;
            }
            if (s.FreeSpins > 0) s.FreeSpins--;
            AddBalance(a, coin, -total);
            FeedJackpot(slot, level, coin, total);
            int icons = (int)d["iconsThuyCung"];
            int[] cells = new int[15];
            for (int i = 0; i < 15; i++) cells[i] = random.Next(icons);
            JsonArray lines = d["linesThuyCung"].AsArray();
            int[] result = new int[20];
            long win = 0;
            int code = 1;
            for (int l = 0; l < 20; l++)
            {
                result[l] = 127;
                if (!bet[l]) continue;
                int first = cells[(int)lines[l][0] * 5], run = 1;
                while (run < 5 && cells[(int)lines[l][run] * 5 + run] == first) run++;
                if (run < 3 || first >= d["payThuyCung"].AsArray().Count) continue;
                result[l] = l + 1;
                if (first == 0 && run == 5 && code == 1)
                {
                    code = 0;
                    result[l] = 21;
                    win += TakeJackpot(slot, level, coin);
                }
                else win += stake * (long)d["payThuyCung"][first][run - 3];
            }
            int minerWin = cells.Count(x => x == (int)d["minerIcon"]) >= (int)d["scatterCount"] ? 1 : 0;
            int freeWin = cells.Count(x => x == (int)d["freeIcon"]) >= (int)d["scatterCount"] ? (int)d["freeSpins"] : 0;
            s.MinerTurns += minerWin;
            s.FreeSpins += freeWin;
            AddBalance(a, coin, win);
            string text = code == 0 ? MiniText("Jackpot") : win > 0 ? MiniText("Win", win) : "";
            long session = ++nextMiniSession;
            myIO.writeByte(0, r);
            myIO.writeLong(session, r);
            foreach (int x in result) myIO.writeByte(x, r);
            foreach (int x in cells) myIO.writeByte(x, r);
            myIO.writeLong(win, r);
            myIO.writeLong(Balance(a, coin), r);
            myIO.writeByte(level, r);
            myIO.writeByte(coin, r);
            myIO.writeInt(code, r);
            myIO.writeString(text, r);
            myIO.writeInt(minerWin, r);
            myIO.writeInt(s.MinerTurns, r);
            myIO.writeInt(freeWin, r);
            myIO.writeInt(s.FreeSpins, r);
            Send(c, r);
            RecordSlot(slot, a, new JsonObject
            {
                ["sessionid"] = session, ["bet"] = total, ["reward"] = win, ["note"] = text, ["type"] = coin, ["betType"] = level,
                ["betLine"] = bet.Count(b => b).ToString(), ["result"] = DateTimeOffset.UtcNow.ToLocalTime().ToString("dd/MM HH:mm")
            });
        }

        // ---- 45 video poker ----

        /// <summary>
        /// C->S 45 userid, u8 0, u8 game, i64 session, u8 hand, u8 command, 5 x u8 hold, i64 base stake,
        /// i64 stake (play) | u8 1, u8 game (jackpot) | u8 2, u8 game (start).
        /// Play and start -> code 0 / 2: u8 game, i64 session, u8 hand (0 idle, 1 dealt, 2 a win offered
        /// double or nothing, 3 a double won), u8 n, n x u8 hand list ([1..5] cards, or a double's: the
        /// dealer's, the player's, three more; [6..10] suggested holds, [11] value of the hand, [12..16] 0),
        /// i64 x 3 stake levels, i64 balance, i64 base stake, i64 stake (the win after a draw, the prize in
        /// play), u8 result (0 won, 9 lost, 126 jackpot), str. A winning hand (not the jackpot) is paid
        /// only when collected (hand 2 or 3, command 0); command 1 doubles: the player's card above the
        /// dealer's doubles the prize, else it is lost. Jackpot -> code 1: u8 game, i64 jackpot. A refused
        /// play (stake not covered; a play not matching the hand's session and stake) -> code 3: str.
        /// </summary>
        void OnVideoPoker(Client c, Message m)
        {
            Account a = c.LoggedIn;
            MiniState s = MiniOf(a);
            myIO.readInt(m);
            int sub = myIO.readByte(m), game = myIO.readByte(m);
            int slot = 5;
            Message r = new Message((byte)45);
            if (sub == 1)
            {
                myIO.writeByte(1, r);
                myIO.writeByte(game, r);
                myIO.writeLong(Jackpot(slot, 0, 0), r);
                Send(c, r);
                return;
            }
            if (s.VpBase == 0) s.VpBase = s.VpStake = Stake(slot, 0, 0);
            if (sub == 2)
            {
                VideoPokerReply(r, 2, game, s, a, s.VpHand == 3 ? s.VpDouble : s.VpCards, s.VpHand == 1 ? s.VpStake : s.VpHand > 1 ? s.VpPrize : s.VpBase,
                    s.VpHand > 0 ? HandText(s.VpCards) : "", 0);
                Send(c, r);
                return;
            }
            long session = myIO.readLong(m);
            int hand = myIO.readByte(m), command = myIO.readByte(m);
            int[] hold = new int[5];
            for (int i = 0; i < 5; i++) hold[i] = myIO.readByte(m);
            long baseStake = myIO.readLong(m), stake = myIO.readLong(m);
            if (hand != s.VpHand || (hand > 0 && session != s.VpSession) || (hand == 1 && stake != s.VpStake) || (command != 1 && hand < 2))
            {
                MiniError(c, 45, 3, MiniText("BadHand"));
                return;
            }
            if (hand == 0)
            {
                if (stake <= 0 || stake > a.Money)
                {
                    MiniError(c, 45, 3, MiniText("NotEnoughMoney"));
                    return;
                }
                a.Money -= stake;
                FeedJackpot(slot, 0, 0, stake);
                s.VpSession = ++nextMiniSession;
                s.VpBase = stake;
                s.VpStake = stake;
                s.VpDeck = Deck(52);
                for (int i = 0; i < 5; i++) s.VpCards[i] = Draw(s.VpDeck);
                s.VpHand = 1;
                VideoPokerReply(r, 0, game, s, a, s.VpCards, s.VpStake, HandText(s.VpCards), 0);
                Send(c, r);
                return;
            }
            string text;
            long win;
            if (hand >= 2 && command == 1)
            {
                if (s.VpDeck.Count < 5) s.VpDeck = Deck(52);
                s.VpDouble = new int[5];
                for (int i = 0; i < 5; i++) s.VpDouble[i] = Draw(s.VpDeck);
                bool won = CardValue(s.VpDouble[1]) > CardValue(s.VpDouble[0]);
                s.VpPrize = won ? s.VpPrize * 2 : 0;
                s.VpHand = won ? 3 : 0;
                text = won ? MiniText("Win", s.VpPrize) : MiniText("Lose");
                VideoPokerReply(r, 0, game, s, a, s.VpDouble, s.VpPrize, text, won ? 0 : 9);
                Send(c, r);
                if (won) return;
                win = 0;
            }
            else if (hand >= 2)
            {
                win = s.VpPrize;
                a.Money += win;
                s.VpHand = 0;
                text = MiniText("Collect", win);
                VideoPokerReply(r, 0, game, s, a, s.VpCards, win, text, 0);
                Send(c, r);
            }
            else
            {
                for (int i = 0; i < 5; i++) if (hold[i] == 0) s.VpCards[i] = Draw(s.VpDeck);
                int kind = PokerHand(s.VpCards);
                win = kind == 0 ? TakeJackpot(slot, 0, 0) : kind < 9 ? s.VpStake * (long)Mini["videoPokerPay"][kind] : 0;
                text = HandText(s.VpCards);
                s.VpHand = kind > 0 && kind < 9 ? 2 : 0;
                if (s.VpHand == 2) s.VpPrize = win;
                else a.Money += win;
                VideoPokerReply(r, 0, game, s, a, s.VpCards, win, text, kind == 0 ? 126 : kind < 9 ? 0 : 9);
                Send(c, r);
                if (s.VpHand == 2) return;
            }
            RecordSlot(slot, a, new JsonObject
            {
                ["sessionid"] = s.VpSession, ["bet"] = s.VpStake, ["reward"] = win, ["note"] = text, ["result"] = string.Join(",", s.VpCards)
            });
        }

        string HandText(int[] cards)
        {
            return (string)Mini["hands"][PokerHand(cards)];
        }

        void VideoPokerReply(Message r, int code, int game, MiniState s, Account a, int[] cards, long third, string text, int result)
        {
            int kind = PokerHand(cards);
            myIO.writeByte(code, r);
            myIO.writeByte(game, r);
            myIO.writeLong(s.VpSession, r);
            myIO.writeByte(s.VpHand, r);
            myIO.writeByte(17, r);
            myIO.writeByte(0, r);
            foreach (int card in cards) myIO.writeByte(card, r);
            // suggested holds: the cards of a pair or better, nothing otherwise
            int[] v = cards.Select(CardValue).ToArray();
            for (int i = 0; i < 5; i++) myIO.writeByte(kind < 9 && (kind <= 5 || v.Count(x => x == v[i]) > 1) ? 1 : 0, r);
            myIO.writeByte(kind < 9 ? (int)Math.Min(127, (long)Mini["videoPokerPay"][kind]) : 0, r);
            for (int i = 0; i < 5; i++) myIO.writeByte(0, r);
            for (int level = 0; level < 3; level++) myIO.writeLong(Stake(5, level, 0), r);
            myIO.writeLong(a.Money, r);
            myIO.writeLong(s.VpBase, r);
            myIO.writeLong(third, r);
            myIO.writeByte(result, r);
            myIO.writeString(text, r);
        }

        // ---- HTTP ----

        /// <summary>GetSlotTop userId, idsecret, slotId: the slot's winning rows, biggest first (20).</summary>
        string SlotTop(HttpArgs args)
        {
            List<JsonObject> rows;
            SlotRows.TryGetValue(args.Int("slotId"), out rows);
            JsonArray list = new JsonArray();
            foreach (JsonObject row in (rows ?? new List<JsonObject>()).Where(x => Num(x["reward"]) > 0).OrderByDescending(x => Num(x["reward"])).Take(20))
                list.Add(row.DeepClone());
            return Json(list);
        }

        /// <summary>GetSlotLog userId, idsecret, slotId: the account's rows of the slot, newest first (30).</summary>
        string SlotLog(HttpArgs args)
        {
            List<JsonObject> rows;
            SlotRows.TryGetValue(args.Int("slotId"), out rows);
            JsonArray list = new JsonArray();
            foreach (JsonObject row in Enumerable.Reverse(rows ?? new List<JsonObject>()).Where(x => (int)x["userid"] == args.Int("userId")).Take(30))
                list.Add(row.DeepClone());
            return Json(list);
        }

        /// <summary>
        /// GetListJackpot userid, idsecret: rows {betmoney (jackpotTiers[level]), slotid, slotname,
        /// jackpot} for each level of the jackpot games 0, 1, 3, 5 and 6 (video poker has one pool,
        /// listed at every tier).
        /// </summary>
        string JackpotList(HttpArgs args)
        {
            JsonArray list = new JsonArray();
            JsonArray tiers = Mini["jackpotTiers"].AsArray();
            JsonNode config = Data("GetSlotConfig")[0];
            foreach (int slot in new[] { 0, 1, 3, 5, 6 })
                for (int level = 0; level < tiers.Count; level++)
                    list.Add(new JsonObject
                    {
                        ["betmoney"] = (string)tiers[level], ["slotid"] = slot, ["slotname"] = (string)config[slot]["name"],
                        ["jackpot"] = Jackpot(slot, slot == 5 ? 0 : level, 0).ToString()
                    });
            return Json(list);
        }

        /// <summary>GetVideoPokerArwards userId, idsecret: [[{setting:[{betGold:[{name: hand, value: "xN"}]}]}]].</summary>
        string VideoPokerAwards(HttpArgs args)
        {
            JsonArray rows = new JsonArray();
            JsonNode d = Mini;
            for (int k = 0; k < 9; k++)
                rows.Add(new JsonObject { ["name"] = (string)d["hands"][k], ["value"] = k == 0 ? MiniText("Jackpot") : "x" + (long)d["videoPokerPay"][k] });
            return Json(new JsonArray(new JsonArray(new JsonObject { ["id"] = 5, ["setting"] = new JsonArray(new JsonObject { ["betGold"] = rows }) })));
        }

        /// <summary>
        /// GetThongTinChayNgangSlot: the rows of data/GetThongTinChayNgangSlot.json, then the last wins of
        /// slot poker (type 3) and 777 (type 4) as rows {id, title, content, createTime, type}.
        /// </summary>
        string SlotTicker(HttpArgs args)
        {
            JsonArray list = (JsonArray)Data("GetThongTinChayNgangSlot");
            int id = 1000;
            foreach (int slot in new[] { 0, 1 })
            {
                List<JsonObject> rows;
                SlotRows.TryGetValue(slot, out rows);
                string name = (string)Data("GetSlotConfig")[0][slot]["name"];
                foreach (JsonObject row in Enumerable.Reverse(rows ?? new List<JsonObject>()).Where(x => Num(x["reward"]) > 0).Take(10))
                {
                    string text = MiniText("SideWin", (string)row["username"], Num(row["reward"]), name);
                    list.Add(new JsonObject { ["id"] = ++id, ["title"] = text, ["content"] = text, ["createTime"] = Num(row["timeSent"]).ToString(), ["type"] = slot + 3 });
                }
            }
            return Json(list);
        }

        /// <summary>LoadThongBaoSlot userid, slotid: the slot's last wins as notices {title, content}.</summary>
        string SlotNotices(HttpArgs args)
        {
            List<JsonObject> rows;
            SlotRows.TryGetValue(args.Int("slotid"), out rows);
            JsonArray list = new JsonArray();
            string name = (string)Data("GetSlotConfig")[0][Math.Min(Math.Max(args.Int("slotid"), 0), 8)]["name"];
            foreach (JsonObject row in Enumerable.Reverse(rows ?? new List<JsonObject>()).Where(x => Num(x["reward"]) > 0).Take(10))
                list.Add(new JsonObject { ["title"] = (string)row["username"], ["content"] = MiniText("SideWin", (string)row["username"], Num(row["reward"]), name) });
            return Json(list);
        }
    }
}
