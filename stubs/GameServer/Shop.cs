// Stand-in game server, shop area: top-up by phone card and by store purchase (cmd 91 2/3 -> 62 / 118),
// cues (91 0/1), VIP (67), lucky wheel (69), gift codes (123), coin exchange and titi points
// (73, 74, 122, 91 4), tournaments (38), and the HTTP lists these screens read.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using socketplugin;

namespace GameServer
{
    /// <summary>An award a player asked for with coins (status 0 pending, 1 card delivered, 2 card used, 3 item delivered / cancelled).</summary>
    public class Exchange
    {
        public int Id, UserId, Status;
        public JsonNode Award;
        public long Time;
        public string Serial = "", Code = "", Note = "";
    }

    public partial class GameServer
    {
        /// <summary>Seconds before a pending exchange is delivered (data/server/shop.json awardDeliverSeconds).</summary>
        public int AwardDeliverSeconds = -1;

        public readonly List<Exchange> Exchanges = new List<Exchange>();
        readonly HashSet<string> usedCards = new HashSet<string>();       // kenh/serial/code
        readonly HashSet<string> usedGiftCodes = new HashSet<string>();   // uid/code
        readonly Dictionary<string, long> stickUntil = new Dictionary<string, long>();   // uid/cue -> server ms
        readonly Dictionary<int, List<int>> tournamentPlayers = new Dictionary<int, List<int>>();

        void RegisterShop()
        {
            Udp[91] = OnShop;
            Udp[67] = OnBuyVip;
            Udp[69] = OnLuckyBox;
            Udp[123] = OnGiftCode;
            Udp[73] = OnExchange;
            Udp[74] = OnCancelExchange;
            Udp[122] = OnTiti;
            Udp[38] = OnTournament;
            Http["ThongtinGay"] = a => Json(new JsonArray(Prices().Where(p => (int)p["type"] == a.Int("type")).Select(p => p.DeepClone()).ToArray()));
            Http["GetDanhSachQuaMoi"] = ExchangeRows;
            Http["GetTournamentList"] = a => Json(new JsonArray(Data("server/tournaments")["list"].AsArray().Select(TournamentRow).ToArray()));
            Http["GetTournamentRule"] = a => Json(new JsonArray(Data("server/tournaments")["rule"].DeepClone()));
            Http["GetTournamentUserReg"] = TournamentPlayers;
        }

        JsonNode ShopData { get { return Data("server/shop"); } }

        string ShopText(string key, params object[] args)
        {
            return string.Format((string)ShopData["texts"][key], args);
        }

        IEnumerable<JsonNode> Prices()
        {
            return Data("server/shopprices").AsArray();
        }

        /// <summary>kl raised by the km percent, as the shop shows it.</summary>
        static long Credit(JsonNode price)
        {
            return long.Parse((string)price["kl"]) * (100 + (int)price["km"]) / 100;
        }

        /// <summary>Adds the amount of the price row to gold (type 0) or diamonds; "+n unit" for the notice.</summary>
        string AddCredit(Account a, JsonNode price, string textKey)
        {
            long n = Credit(price);
            bool gold = (int)price["type"] == 0;
            if (gold) a.Money += n; else a.Jewel += n;
            return ShopText(textKey, n.ToString("N0").Replace(",", "."), ShopText(gold ? "Gold" : "Jewel"));
        }

        static void Fail(GameServer s, Client c, byte cmd, byte code, string text, params byte[] before)
        {
            Message r = new Message(cmd);
            foreach (byte b in before) myIO.writeByte(b, r);
            myIO.writeByte(code, r);
            myIO.writeString(text, r);
            s.Send(c, r);
        }

        // ---- 91: cues, top-up, store purchase, exchange cards ----

        /// <summary>C->S 91 userid, u8 sub: 0 buy cue / 1 use cue (i32 id); 2 gold / 3 diamonds (u8 0 card sku serial code, u8 2 store sku); 4 exchange card.</summary>
        void OnShop(Client c, Message m)
        {
            myIO.readInt(m);
            Account a = c.LoggedIn;
            int sub = myIO.readByte(m);
            if (sub == 0 || sub == 1) OnCueShop(c, a, sub, myIO.readInt(m));
            else if (sub == 2 || sub == 3)
            {
                int kind = myIO.readByte(m);
                string sku = myIO.readString(m);
                JsonNode price = Prices().FirstOrDefault(p => (int)p["type"] == sub - 2 && (string)p["sku"] == sku);
                if (kind == 0) TopUpByCard(c, a, price, myIO.readString(m), myIO.readString(m));
                else if (kind == 2) StorePurchase(c, a, price);
            }
            else if (sub == 4)
            {
                int id = myIO.readInt(m);
                string sku = myIO.readString(m), serial = myIO.readString(m), code = myIO.readString(m);
                Exchange e = Exchanges.FirstOrDefault(x => x.Id == id && x.UserId == a.UserId && x.Status == 1 && x.Serial == serial && x.Code == code);
                JsonNode price = e == null ? null : Prices().FirstOrDefault(p => (string)p["sku"] == sku && (string)p["sku"] == (string)e.Award["sku"]);
                if (price == null)
                {
                    Fail(this, c, 62, 0, ShopText("CardNotYours"));
                    return;
                }
                e.Status = 2;
                e.Note = ShopText("AwardUsed");
                CardReply(c, a, price, AddCredit(a, price, "CardCredited"));
            }
        }

        /// <summary>A phone card is good once: kenh, serial and code not seen before, for a card row of the price list.</summary>
        void TopUpByCard(Client c, Account a, JsonNode price, string serial, string code)
        {
            string card = price == null ? "" : (string)price["kenh"] + "/" + serial + "/" + code;
            string error = price == null || new[] { "SMS", "GPY", "IOS", "WPN" }.Contains((string)price["kenh"]) ? "CardSkuUnknown"
                : usedCards.Contains(card) ? "CardUsed" : null;
            if (error != null)
            {
                Fail(this, c, 62, 0, ShopText(error));
                return;
            }
            usedCards.Add(card);
            CardReply(c, a, price, AddCredit(a, price, "CardCredited"));
        }

        /// <summary>S->C 62: u8 1, u8 kind (0 gold), i64 balance, u8 0 (no VIP), str.</summary>
        void CardReply(Client c, Account a, JsonNode price, string text)
        {
            bool gold = (int)price["type"] == 0;
            Message r = new Message((byte)62);
            myIO.writeByte(1, r);
            myIO.writeByte(gold ? 0 : 1, r);
            myIO.writeLong(gold ? a.Money : a.Jewel, r);
            myIO.writeByte(0, r);
            myIO.writeString(text, r);
            Send(c, r);
        }

        /// <summary>
        /// The client sends this only after the app store charged the player (BillingAndroidIOS);
        /// the sku must be a store row. S->C 118: u8 1, u8 kind, i64 balance, str / u8 0, str.
        /// </summary>
        void StorePurchase(Client c, Account a, JsonNode price)
        {
            if (price == null || !new[] { "GPY", "IOS", "WPN" }.Contains((string)price["kenh"]))
            {
                Fail(this, c, 118, 0, ShopText("CardSkuUnknown"));
                return;
            }
            string text = AddCredit(a, price, "BillingCredited");
            bool gold = (int)price["type"] == 0;
            Message r = new Message((byte)118);
            myIO.writeByte(1, r);
            myIO.writeByte(gold ? 0 : 1, r);
            myIO.writeLong(gold ? a.Money : a.Jewel, r);
            myIO.writeString(text, r);
            Send(c, r);
        }

        /// <summary>
        /// The account's cues as the client reads them, "id&amp;status&amp;ms left:…" (1 in use); a
        /// rented cue whose time is over is dropped (the first cue never runs out).
        /// </summary>
        List<string[]> Sticks(Account a)
        {
            List<string[]> sticks = new List<string[]>();
            foreach (string s in a.Sticks.Split(':').Where(x => x != ""))
            {
                string[] x = s.Split('&');
                long until;
                if (stickUntil.TryGetValue(a.UserId + "/" + x[0], out until))
                {
                    if (until <= Now) continue;
                    x[2] = (until - Now).ToString();
                }
                sticks.Add(x);
            }
            if (!sticks.Any(x => x[1] == "1") && sticks.Count > 0) sticks[0][1] = "1";
            return sticks;
        }

        /// <summary>Gives the account a cue for cueDays (in use when use is true) and returns the new list.</summary>
        string AddStick(Account a, int id, bool use)
        {
            List<string[]> sticks = Sticks(a);
            sticks.RemoveAll(x => x[0] == id.ToString());
            long until = Now + (long)ShopData["cueDays"] * 86400000L;
            stickUntil[a.UserId + "/" + id] = until;
            if (use) foreach (string[] x in sticks) x[1] = "0";
            sticks.Add(new[] { id.ToString(), use ? "1" : "0", (until - Now).ToString() });
            a.Sticks = string.Join(":", sticks.Select(x => string.Join("&", x)));
            return a.Sticks;
        }

        /// <summary>
        /// Buy (0): priced in gold, or in diamonds when the gold price is 0, with the sale percent,
        /// as the shop shows it; the cue is rented for cueDays and is put in use. Use (1): an owned cue.
        /// S->C 91: u8 sub, u8 1, i32 id, str sticks [, i64 money, i64 jewel] / u8 sub, u8 0, str.
        /// Players at the same table get 92 (uid, id).
        /// </summary>
        void OnCueShop(Client c, Account a, int sub, int id)
        {
            JsonNode cue = Data("GetThongTinGay")[0].AsArray().FirstOrDefault(x => (int)x["id"] == id);
            bool owned = Sticks(a).Any(x => x[0] == id.ToString());
            bool byGold = cue != null && (long)cue["money"] > 0;
            long cost = cue == null ? 0 : (byGold ? (long)cue["money"] : (long)cue["jewel"]) * (int)cue["onsale"] / 100;
            string error = cue == null ? "StickUnknown"
                : sub == 0 && owned ? "StickOwned"
                : sub == 0 && CommonFunction.GetLevel(a.Xp) < (int)cue["level"] ? "StickLevel"
                : sub == 0 && (byGold ? a.Money : a.Jewel) < cost ? "StickNoMoney"
                : sub == 1 && !owned ? "StickNotOwned" : null;
            if (error != null)
            {
                Fail(this, c, 91, 0, ShopText(error), (byte)sub);
                return;
            }
            if (sub == 0)
            {
                if (byGold) a.Money -= cost; else a.Jewel -= cost;
                AddStick(a, id, true);
            }
            else
            {
                List<string[]> sticks = Sticks(a);
                foreach (string[] x in sticks) x[1] = x[0] == id.ToString() ? "1" : "0";
                a.Sticks = string.Join(":", sticks.Select(x => string.Join("&", x)));
            }
            Message r = new Message((byte)91);
            myIO.writeByte(sub, r);
            myIO.writeByte(1, r);
            myIO.writeInt(id, r);
            myIO.writeString(a.Sticks, r);
            if (sub == 0)
            {
                myIO.writeLong(a.Money, r);
                myIO.writeLong(a.Jewel, r);
            }
            Send(c, r);
            int seat;
            BidaTable t = TableOf(a.UserId, out seat);
            if (t == null) return;
            t.Seats[seat].Stick = id;
            Message other = new Message((byte)92);
            myIO.writeInt(a.UserId, other);
            myIO.writeInt(id, other);
            ToSeats(t, other, a);
        }

        // ---- 67 VIP ----

        /// <summary>
        /// C->S 67 userid, u8 id of GetThongTinVip: paid in gold, or diamonds when the gold price is 0;
        /// the tier is the card's (vipcard1 1 day … vipcard3 3 month), days are added to the time left.
        /// S->C 67: u8 1, i32 vip, i64 ms left, i64 money, i64 jewel, str / u8 0, str.
        /// </summary>
        void OnBuyVip(Client c, Message m)
        {
            myIO.readInt(m);
            Account a = c.LoggedIn;
            int id = myIO.readByte(m);
            JsonNode vip = Data("GetThongTinVip")[0].AsArray().FirstOrDefault(x => (int)x["id"] == id);
            bool byGold = vip != null && (long)vip["money"] > 0;
            long cost = vip == null ? 0 : byGold ? (long)vip["money"] : (long)vip["jewel"];
            string error = vip == null || (int)vip["statusbutton"] == 0 ? "VipUnknown" : (byGold ? a.Money : a.Jewel) < cost ? "VipNoMoney" : null;
            if (error != null)
            {
                Fail(this, c, 67, 0, ShopText(error));
                return;
            }
            if (byGold) a.Money -= cost; else a.Jewel -= cost;
            a.Vip = int.Parse(((string)vip["image"]).Substring("vipcard".Length));
            a.VipUntil = Math.Max(Now, a.VipUntil) + (long)vip["days"] * 86400000L;
            Message r = new Message((byte)67);
            myIO.writeByte(1, r);
            myIO.writeInt(a.Vip, r);
            myIO.writeLong(a.VipUntil - Now, r);
            myIO.writeLong(a.Money, r);
            myIO.writeLong(a.Jewel, r);
            myIO.writeString(ShopText("VipBought", (string)vip["name"], (int)vip["days"]), r);
            Send(c, r);
        }

        // ---- 69 lucky wheel ----

        /// <summary>
        /// C->S 69 userid, u8 0: one spin; the slot is drawn from GetThongTinQuayThuong, the wheel turns
        /// wheelTurns times plus 22.5° a slot. S->C 69: u8 0, u8 1, i32 angle×1000, i32 slot, i32 spins,
        /// u8 gift (1 cue: str sticks, i32 id; 2 i64 jewel; 3 i64 money; 4 i32 vip, i64 ms; 5 spins) / u8 0, u8 0, str.
        /// C->S 69 userid, u8 1, str package of GetMuaMiniGame: S->C 69: u8 1, u8 1, i64 money, i64 jewel, i32 spins / u8 1, u8 0, str.
        /// </summary>
        void OnLuckyBox(Client c, Message m)
        {
            myIO.readInt(m);
            Account a = c.LoggedIn;
            int sub = myIO.readByte(m);
            Message r = new Message((byte)69);
            if (sub == 1)
            {
                string pack = myIO.readString(m);
                JsonNode p = Data("GetMuaMiniGame")[0].AsArray().FirstOrDefault(x => (string)x["id"] == pack);
                string error = p == null ? "SpinPackUnknown" : a.Jewel < (long)p["jewel"] ? "SpinNoJewel" : null;
                if (error != null)
                {
                    Fail(this, c, 69, 0, ShopText(error), 1);
                    return;
                }
                a.Jewel -= (long)p["jewel"];
                a.NumSpin += (int)p["amount"];
                myIO.writeByte(1, r);
                myIO.writeByte(1, r);
                myIO.writeLong(a.Money, r);
                myIO.writeLong(a.Jewel, r);
                myIO.writeInt(a.NumSpin, r);
                Send(c, r);
                return;
            }
            if (a.NumSpin <= 0)
            {
                Fail(this, c, 69, 0, ShopText("NoSpin"), 0);
                return;
            }
            JsonArray slots = Data("GetThongTinQuayThuong")[0].AsArray();
            int slot = random.Next(slots.Count);
            JsonNode s = slots[slot];
            a.NumSpin--;
            myIO.writeByte(0, r);
            myIO.writeByte(1, r);
            myIO.writeInt((int)(((int)ShopData["wheelTurns"] * 360 + slot * 22.5) * 1000), r);
            myIO.writeInt(slot, r);
            if ((long)s["money"] > 0)
            {
                a.Money += (long)s["money"];
                myIO.writeInt(a.NumSpin, r);
                myIO.writeByte(3, r);
                myIO.writeLong(a.Money, r);
            }
            else if ((long)s["jewel"] > 0)
            {
                a.Jewel += (long)s["jewel"];
                myIO.writeInt(a.NumSpin, r);
                myIO.writeByte(2, r);
                myIO.writeLong(a.Jewel, r);
            }
            else if ((int)s["cue"] > 0)
            {
                AddStick(a, (int)s["cue"], false);
                myIO.writeInt(a.NumSpin, r);
                myIO.writeByte(1, r);
                myIO.writeString(a.Sticks, r);
                myIO.writeInt((int)s["cue"], r);
            }
            else if ((int)s["vip"] > 0)
            {
                a.Vip = (int)s["vip"];
                a.VipUntil = Math.Max(Now, a.VipUntil) + (long)ShopData["wheelVipDays"][a.Vip - 1] * 86400000L;
                myIO.writeInt(a.NumSpin, r);
                myIO.writeByte(4, r);
                myIO.writeInt(a.Vip, r);
                myIO.writeLong(a.VipUntil - Now, r);
            }
            else
            {
                a.NumSpin += (int)s["wheel"];
                myIO.writeInt(a.NumSpin, r);
                myIO.writeByte(5, r);
            }
            Send(c, r);
        }

        // ---- 123 gift code ----

        /// <summary>C->S 123 userid, u8 0, str code of shop.json giftcodes, once per account -> u8 1, i64 money, str / u8 0, str.</summary>
        void OnGiftCode(Client c, Message m)
        {
            myIO.readInt(m);
            Account a = c.LoggedIn;
            myIO.readByte(m);
            string code = myIO.readString(m).Trim();
            JsonNode gift = ShopData["giftcodes"].AsArray().FirstOrDefault(g => string.Equals((string)g["code"], code, StringComparison.OrdinalIgnoreCase));
            string key = a.UserId + "/" + code.ToUpperInvariant();
            string error = gift == null ? "GiftCodeUnknown" : usedGiftCodes.Contains(key) ? "GiftCodeUsed" : null;
            if (error != null)
            {
                Fail(this, c, 123, 0, ShopText(error));
                return;
            }
            usedGiftCodes.Add(key);
            a.Money += (long)gift["money"];
            Message r = new Message((byte)123);
            myIO.writeByte(1, r);
            myIO.writeLong(a.Money, r);
            myIO.writeString(ShopText("GiftCodeCredited", ((long)gift["money"]).ToString("N0").Replace(",", ".")), r);
            Send(c, r);
        }

        // ---- coin exchange (73, 74, 91 4), titi points (122) ----

        /// <summary>C->S 73 userid, str award id of GetDanhSachDoiThuong: pays its coins (gold), the exchange waits -> u8 1, i64 money, str / u8 0, str.</summary>
        void OnExchange(Client c, Message m)
        {
            myIO.readInt(m);
            Account a = c.LoggedIn;
            string id = myIO.readString(m);
            JsonNode award = Data("GetDanhSachDoiThuong").AsArray().FirstOrDefault(x => (string)x["id"] == id);
            string error = award == null ? "AwardUnknown" : a.Money < (long)award["money"] ? "AwardNoMoney" : null;
            if (error != null)
            {
                Fail(this, c, 73, 0, ShopText(error));
                return;
            }
            a.Money -= (long)award["money"];
            Exchanges.Add(new Exchange { Id = Exchanges.Count + 1, UserId = a.UserId, Award = award.DeepClone(), Time = Now, Note = ShopText("AwardPending") });
            Message r = new Message((byte)73);
            myIO.writeByte(1, r);
            myIO.writeLong(a.Money, r);
            myIO.writeString(ShopText("AwardRequested", (string)award["title"]), r);
            Send(c, r);
        }

        /// <summary>C->S 74 userid, i32 exchange id: a pending exchange is cancelled and its coins come back -> u8 1, i64 money, str / u8 0, str.</summary>
        void OnCancelExchange(Client c, Message m)
        {
            myIO.readInt(m);
            Account a = c.LoggedIn;
            int id = myIO.readInt(m);
            Deliver();
            Exchange e = Exchanges.FirstOrDefault(x => x.Id == id && x.UserId == a.UserId && x.Status == 0);
            if (e == null)
            {
                Fail(this, c, 74, 0, ShopText("ExchangeUnknown"));
                return;
            }
            long back = (long)e.Award["money"];
            a.Money += back;
            e.Status = 3;
            e.Note = ShopText("AwardCancelled", back.ToString("N0").Replace(",", "."));
            Message r = new Message((byte)74);
            myIO.writeByte(1, r);
            myIO.writeLong(a.Money, r);
            myIO.writeString(e.Note, r);
            Send(c, r);
        }

        /// <summary>Pending exchanges older than awardDeliverSeconds are delivered: a card gets a serial and code, an item is sent.</summary>
        void Deliver()
        {
            int after = AwardDeliverSeconds >= 0 ? AwardDeliverSeconds : (int)ShopData["awardDeliverSeconds"];
            foreach (Exchange e in Exchanges.Where(x => x.Status == 0 && Now - x.Time >= after * 1000L))
            {
                bool card = (string)e.Award["kenh"] != "";
                e.Status = card ? 1 : 3;
                e.Note = ShopText("AwardDelivered");
                if (!card) continue;
                e.Serial = random.Next(10000000, 99999999).ToString() + random.Next(1000, 9999);
                e.Code = random.Next(10000000, 99999999).ToString() + random.Next(10000, 99999);
            }
        }

        /// <summary>GetDanhSachQuaMoi userId: the account's exchanges, newest first {id, timereq, cardname, status, note, mathe, serial, sku}.</summary>
        string ExchangeRows(HttpArgs args)
        {
            Deliver();
            JsonArray rows = new JsonArray();
            foreach (Exchange e in Exchanges.Where(x => x.UserId == args.Int("userId")).Reverse())
                rows.Add(new JsonObject
                {
                    ["id"] = e.Id.ToString(), ["timereq"] = e.Time, ["cardname"] = (string)e.Award["title"], ["status"] = e.Status,
                    ["note"] = e.Note, ["mathe"] = e.Code, ["serial"] = e.Serial, ["sku"] = (string)e.Award["sku"]
                });
            return Json(rows);
        }

        /// <summary>C->S 122 userid, u8 0: titi points = the account's matches finished today and this week -> u8 1, i32 day, i32 week.</summary>
        void OnTiti(Client c, Message m)
        {
            myIO.readInt(m);
            Account a = c.LoggedIn;
            long day = new DateTimeOffset(DateTime.Today).ToUnixTimeMilliseconds();
            long week = new DateTimeOffset(DateTime.Today.AddDays(-(((int)DateTime.Today.DayOfWeek + 6) % 7))).ToUnixTimeMilliseconds();
            Message r = new Message((byte)122);
            myIO.writeByte(1, r);
            myIO.writeInt(MatchesOf(a.UserId).Count(x => x.Time >= day), r);
            myIO.writeInt(MatchesOf(a.UserId).Count(x => x.Time >= week), r);
            Send(c, r);
        }

        // ---- 38 tournaments ----

        List<int> PlayersOf(int tournament)
        {
            List<int> list;
            if (!tournamentPlayers.TryGetValue(tournament, out list)) tournamentPlayers[tournament] = list = new List<int>();
            return list;
        }

        JsonNode TournamentRow(JsonNode t)
        {
            JsonNode row = t.DeepClone();
            row["curplayer"] = PlayersOf((int)t["id"]).Count;
            return row;
        }

        /// <summary>C->S 38 userid, u8 0, i32 id: the fee is paid in gold -> u8 0, i32 uid, i64 money, u8 place, str / u8 3, str.</summary>
        void OnTournament(Client c, Message m)
        {
            myIO.readInt(m);
            Account a = c.LoggedIn;
            myIO.readByte(m);
            int id = myIO.readInt(m);
            JsonNode t = Data("server/tournaments")["list"].AsArray().FirstOrDefault(x => (int)x["id"] == id);
            List<int> players = t == null ? null : PlayersOf(id);
            string error = t == null ? "TournamentUnknown" : players.Contains(a.UserId) ? "TournamentJoined"
                : players.Count >= (int)t["maxplayer"] ? "TournamentFull" : a.Money < (long)t["chargefee"] ? "TournamentNoMoney" : null;
            if (error != null)
            {
                Fail(this, c, 38, 3, ShopText(error));
                return;
            }
            a.Money -= (long)t["chargefee"];
            players.Add(a.UserId);
            Message r = new Message((byte)38);
            myIO.writeByte(0, r);
            myIO.writeInt(a.UserId, r);
            myIO.writeLong(a.Money, r);
            myIO.writeByte(players.Count, r);
            myIO.writeString(ShopText("TournamentRegistered", (string)t["name"], players.Count), r);
            Send(c, r);
        }

        /// <summary>GetTournamentUserReg id: the registrants in order, as ranking rows (score = place).</summary>
        string TournamentPlayers(HttpArgs args)
        {
            JsonArray rows = new JsonArray();
            int place = 0;
            foreach (int uid in PlayersOf(args.Int("id")))
            {
                Account x = FindAccount(uid);
                if (x == null) continue;
                rows.Add(new JsonObject
                {
                    ["userId"] = x.UserId, ["name"] = x.Name, ["achievement"] = x.Achievement, ["score"] = ++place,
                    ["typelogin"] = x.Kind, ["nick"] = x.Nick, ["avatar"] = x.Avatar, ["xp"] = x.Xp
                });
            }
            return Json(rows);
        }
    }
}
