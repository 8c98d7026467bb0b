// Stand-in game server, menu area: what the menu and the screens it opens ask for: settings, avatar,
// friends, mission rewards and inviting a friend to a table over UDP; profile, statistics, match
// history, player search, mail delete, ranking, phone, chat and feedback over HTTP.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using socketplugin;

namespace GameServer
{
    /// <summary>One finished match of an account, as the profile's history and statistics read it.</summary>
    public class MatchRecord
    {
        public int BigRoomId, RoomId, TableId, CuocLo;
        public long CuocLa, Won;       // Won: the account's money change (negative when it lost)
        public bool DuongDan;
        public string Note = "";
        public long Time;              // server ms
    }

    public partial class GameServer
    {
        /// <summary>Each account's finished matches, oldest first (RecordMatch adds one).</summary>
        public readonly Dictionary<int, List<MatchRecord>> Matches = new Dictionary<int, List<MatchRecord>>();

        readonly List<JsonObject> chat = new List<JsonObject>();
        readonly List<JsonObject> feedback = new List<JsonObject>();
        int nextChatId, nextFeedbackId;

        void RegisterMenu()
        {
            Udp[88] = OnInviteFriend;
            Udp[68] = OnClaimMission;
            Udp[70] = OnSetting;
            Udp[71] = OnAvatar;
            Udp[90] = OnFriend;
            Http["GetUserInfo"] = UserInfo;
            Http["GetListMatchs"] = MatchRows;
            Http["GetListUsersFind"] = FindUsers;
            Http["RemoveThongTin"] = RemoveMail;
            Http["getRanking"] = Ranking;
            Http["UpdateMobile"] = UpdateMobile;
            Http["SendChat"] = SendChat;
            Http["LoadChat"] = LoadChat;
            Http["SendGopy"] = SendFeedback;
            Http["LoadGopy"] = LoadFeedback;
        }

        string MenuText(string key)
        {
            return (string)Data("server/menu")["texts"][key];
        }

        public void RecordMatch(Account a, MatchRecord r)
        {
            List<MatchRecord> list;
            if (!Matches.TryGetValue(a.UserId, out list)) Matches[a.UserId] = list = new List<MatchRecord>();
            list.Add(r);
        }

        List<MatchRecord> MatchesOf(int userid)
        {
            List<MatchRecord> list;
            return Matches.TryGetValue(userid, out list) ? list : new List<MatchRecord>();
        }

        // ---- UDP ----

        /// <summary>
        /// C->S 88 userid, i32 bigroom, i32 invitee, i64 cuocla, i32 cuoclo, bool duongdan, i32 soseo, i32 sola
        /// (a friend invited from the friend list): a new table with those rules, the inviter seated (53) and
        /// the invitee asked (88/2, answered by 120); 88 u8 0, str to the inviter if the invitee can't come.
        /// </summary>
        void OnInviteFriend(Client c, Message m)
        {
            Account a = c.LoggedIn;
            myIO.readInt(m);
            int bigroom = myIO.readInt(m);
            Account to = FindAccount(myIO.readInt(m));
            long cuocla = myIO.readLong(m);
            int cuoclo = myIO.readInt(m);
            bool duongdan = myIO.readBoolean(m);
            int soseo = myIO.readInt(m), sola = myIO.readInt(m);
            if (to == null || to == a || !to.Online || TableOf(to.UserId, out _) != null)
            {
                Message no = new Message((byte)88);
                myIO.writeByte(0, no);
                myIO.writeString(MenuText("CantInvite"), no);
                Send(c, no);
                return;
            }
            BidaTable t = NewTable(bigroom, 0, cuocla, cuoclo, duongdan, soseo, sola);
            Sit(c, a, t);
            if (TableOf(a.UserId, out _) != t)
            {
                BidaTables.Remove(t);
                return;
            }
            AskToTable(a, to, t);
        }

        /// <summary>Asks the account to the inviter's table (88/2); its answer (120) seats it there.</summary>
        public void AskToTable(Account from, Account to, BidaTable t)
        {
            bidaInvites[to.UserId] = t;
            Message r = new Message((byte)88);
            myIO.writeByte(2, r);
            myIO.writeInt(from.UserId, r);
            myIO.writeString(from.Nick, r);
            myIO.writeByte(from.Kind, r);
            myIO.writeString(from.Name, r);
            myIO.writeLong(t.CuocLa, r);
            myIO.writeString(from.Avatar, r);
            Push(to, r);
        }

        /// <summary>
        /// C->S 68 userid, str manv, str dateid: the mission's reward if its row (as GetNhiemVu lists
        /// it) is finished and not yet claimed -> u8 1, u8 0 i64 money | u8 1 i64 jewel, str; else u8 0, str.
        /// </summary>
        void OnClaimMission(Client c, Message m)
        {
            Account a = c.LoggedIn;
            myIO.readInt(m);
            string manv = myIO.readString(m), dateid = myIO.readString(m);
            HttpArgs args = new HttpArgs();
            args.Values["userId"] = a.UserId.ToString();
            JsonNode row = JsonNode.Parse(MissionRows(args)).AsArray()
                .FirstOrDefault(n => (string)n["manv"] == manv && (string)n["dateid"] == dateid);
            Message r = new Message((byte)68);
            string error = row == null || (int)row["kl"] < (int)row["tong"] ? "MissionNotDone"
                : (int)row["trangthai"] != 0 ? "MissionClaimed" : null;
            if (error != null)
            {
                myIO.writeByte(0, r);
                myIO.writeString(MenuText(error), r);
                Send(c, r);
                return;
            }
            a.Claimed.Add(manv + "/" + dateid);
            long reward = (long)row["thuong"];
            myIO.writeByte(1, r);
            if ((int)row["loai"] == 0)
            {
                a.Money += reward;
                myIO.writeByte(0, r);
                myIO.writeLong(a.Money, r);
            }
            else
            {
                a.Jewel += reward;
                myIO.writeByte(1, r);
                myIO.writeLong(a.Jewel, r);
            }
            myIO.writeString(string.Format(MenuText("MissionReward"), reward, (int)row["loai"] == 0 ? "Gold" : "Kim cương"), r);
            Send(c, r);
        }

        /// <summary>
        /// C->S 70 userid, u8 0, str old, str new (password) | u8 1, str password, str email ->
        /// S->C 70 u8 1 str (password changed) | u8 2 str (email changed) | u8 0 str (refused).
        /// </summary>
        void OnSetting(Client c, Message m)
        {
            Account a = c.LoggedIn;
            myIO.readInt(m);
            int sub = myIO.readByte(m);
            string pass = myIO.readString(m), value = myIO.readString(m);
            string error = a.Kind != 1 ? "NotOwnAccount" : a.Password != pass ? "WrongOldPassword"
                : sub == 0 && (value.Length < 4 || value.Contains(" ")) ? "BadNewPassword"
                : sub == 1 && !Regex.IsMatch(value, @"^[^@\s]+@[^@\s]+\.[^@\s]+$") ? "BadEmail" : null;
            Message r = new Message((byte)70);
            if (error != null)
            {
                myIO.writeByte(0, r);
                myIO.writeString(MenuText(error), r);
            }
            else if (sub == 0)
            {
                a.Password = value;
                myIO.writeByte(1, r);
                myIO.writeString(MenuText("PasswordChanged"), r);
            }
            else
            {
                a.Email = value;
                myIO.writeByte(2, r);
                myIO.writeString(MenuText("EmailChanged"), r);
            }
            Send(c, r);
        }

        /// <summary>C->S 71 userid, str avatar (an active id of GetDanhSachAnhDaiDien) -> u8 1, str avatar | u8 0.</summary>
        void OnAvatar(Client c, Message m)
        {
            Account a = c.LoggedIn;
            myIO.readInt(m);
            string avatar = myIO.readString(m);
            bool known = Data("GetDanhSachAnhDaiDien")[0].AsArray().Any(n => (string)n["id"] == avatar && (int)n["active"] == 1);
            Message r = new Message((byte)71);
            myIO.writeByte((byte)(known ? 1 : 0), r);
            if (known)
            {
                a.Avatar = avatar;
                myIO.writeString(avatar, r);
            }
            Send(c, r);
        }

        /// <summary>
        /// C->S 90 userid, u8 1 (add) | 0 (remove), i32 uid. Friendship goes both ways. Add -> u8 1, i32 uid,
        /// str nick, str name, i64 xp, i64 achievement, i32 ilogin, i32 vip, str; remove -> u8 2, i32 uid, str;
        /// refused -> u8 0, str.
        /// </summary>
        void OnFriend(Client c, Message m)
        {
            Account a = c.LoggedIn;
            myIO.readInt(m);
            int sub = myIO.readByte(m);
            int uid = myIO.readInt(m);
            Account f = FindAccount(uid);
            string error = f == null || f == a ? "NoSuchPlayer"
                : sub == 1 && a.Friends.Contains(uid) ? "AlreadyFriend"
                : sub == 0 && !a.Friends.Contains(uid) ? "NotFriend" : null;
            Message r = new Message((byte)90);
            if (error != null)
            {
                myIO.writeByte(0, r);
                myIO.writeString(MenuText(error), r);
            }
            else if (sub == 1)
            {
                a.Friends.Add(uid);
                if (!f.Friends.Contains(a.UserId)) f.Friends.Add(a.UserId);
                myIO.writeByte(1, r);
                myIO.writeInt(uid, r);
                myIO.writeString(f.Nick, r);
                myIO.writeString(f.Name, r);
                myIO.writeLong(f.Xp, r);
                myIO.writeLong(f.Achievement, r);
                myIO.writeInt(f.Kind, r);
                myIO.writeInt(f.Vip, r);
                myIO.writeString(string.Format(MenuText("FriendAdded"), f.Name), r);
            }
            else
            {
                a.Friends.Remove(uid);
                f.Friends.Remove(a.UserId);
                myIO.writeByte(2, r);
                myIO.writeInt(uid, r);
                myIO.writeString(string.Format(MenuText("FriendRemoved"), f.Name), r);
            }
            Send(c, r);
        }

        // ---- HTTP ----

        /// <summary>
        /// GetUserInfo userId: [{typelogin, userId, nick, avatar, name, xp, achievement, money, vip, gayDanh (the
        /// cue in use), statistics of the account's matches}] (money-like values as integer strings).
        /// </summary>
        string UserInfo(HttpArgs args)
        {
            Account a = FindAccount(args.Int("userId"));
            if (a == null) return "[]";
            List<MatchRecord> list = MatchesOf(a.UserId);
            int wins = list.Count(x => x.Won > 0), run = 0, best = 0;
            foreach (MatchRecord x in list)
            {
                run = x.Won > 0 ? run + 1 : 0;
                best = Math.Max(best, run);
            }
            string inUse = a.Sticks.Split(':').Select(s => s.Split('&')).FirstOrDefault(s => s.Length > 1 && s[1] == "1")?[0];
            JsonObject row = new JsonObject
            {
                ["typelogin"] = a.Kind, ["userId"] = a.UserId, ["nick"] = a.Nick, ["avatar"] = a.Avatar, ["name"] = a.Name,
                ["xp"] = a.Xp.ToString(), ["achievement"] = a.Achievement.ToString(), ["money"] = a.Money.ToString(),
                ["vip"] = a.Vip, ["gayDanh"] = int.TryParse(inUse, out int cue) && cue > 0 ? cue : 1,
                ["moneymax"] = a.Money.ToString(),
                ["moneyearn"] = list.Where(x => x.Won > 0).Sum(x => x.Won).ToString(),
                ["thangduocNN"] = (list.Count > 0 ? Math.Max(0, list.Max(x => x.Won)) : 0).ToString(),
                ["soCoThangNhanhNhat"] = "0", ["tongTran"] = list.Count.ToString(),
                ["tyleUUU"] = (list.Count == 0 ? 0 : wins * 100 / list.Count) + "%",
                ["soCoTBDeUUU"] = "0", ["soCoTBTrong1Tran"] = "0", ["soThangLienTiepNN"] = best.ToString(),
                ["soThangLienTiep"] = run.ToString(), ["tongThuaViSEO"] = "0", ["tyleMOM"] = "0%", ["tongSEO"] = "0",
                ["soLaTBHaTrong1Tran"] = "0"
            };
            return Json(new JsonArray(row));
        }

        /// <summary>GetListMatchs userId: rows {bigroomid, roomid, tableid, cuocla, cuoclo, duongdan, note, timeupdate}, newest first.</summary>
        string MatchRows(HttpArgs args)
        {
            JsonArray rows = new JsonArray();
            foreach (MatchRecord x in Enumerable.Reverse(MatchesOf(args.Int("userId"))))
                rows.Add(new JsonObject
                {
                    ["bigroomid"] = x.BigRoomId, ["roomid"] = x.RoomId, ["tableid"] = x.TableId, ["cuocla"] = x.CuocLa,
                    ["cuoclo"] = x.CuocLo, ["duongdan"] = x.DuongDan ? 1 : 0, ["note"] = x.Note, ["timeupdate"] = x.Time
                });
            return Json(rows);
        }

        /// <summary>GetListUsersFind userId, textFind: other accounts whose id is the text or whose name or nick holds it.</summary>
        string FindUsers(HttpArgs args)
        {
            string text = args["textFind"].Trim();
            JsonArray rows = new JsonArray();
            if (text == "") return Json(rows);
            foreach (Account f in Accounts.Where(f => f.UserId != args.Int("userId") && (f.UserId.ToString() == text
                || f.Name.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0 || f.Nick.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0)).Take(50))
                rows.Add(UserRow(f));
            return Json(rows);
        }

        /// <summary>RemoveThongTin userId, id, type: deletes that mail from the account's box.</summary>
        string RemoveMail(HttpArgs args)
        {
            Account a = FindAccount(args.Int("userId"));
            if (a != null) a.Mails.RemoveAll(x => (int)x["id"] == args.Int("id") && (int)x["type"] == args.Int("type"));
            return "[]";
        }

        /// <summary>
        /// getRanking type (0 money, 1 money won, other: achievement stars), limit, userid: [own {name, pos,
        /// achievement, score, userId, xp}, {bonus "x:p3:p2:p1" of data/server/menu.json, ranktime: the first
        /// day of next month "d:m:yyyy"}, then the top rows {userId, name, achievement, score, typelogin, nick, avatar, xp}].
        /// </summary>
        string Ranking(HttpArgs args)
        {
            int type = args.Int("type");
            Func<Account, long> score = type == 0 ? (Func<Account, long>)(x => x.Money)
                : type == 1 ? x => MatchesOf(x.UserId).Where(r => r.Won > 0).Sum(r => r.Won) : x => x.Achievement;
            List<Account> order = Accounts.OrderByDescending(score).ThenBy(x => x.UserId).ToList();
            Account me = FindAccount(args.Int("userid"));
            JsonArray rows = new JsonArray();
            rows.Add(new JsonObject
            {
                ["name"] = me == null ? "" : me.Name, ["pos"] = order.IndexOf(me) + 1,
                ["achievement"] = me == null ? 0 : me.Achievement, ["score"] = me == null ? 0 : score(me),
                ["userId"] = me == null ? 0 : me.UserId, ["xp"] = me == null ? 0 : me.Xp
            });
            DateTime next = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).AddMonths(1);
            rows.Add(new JsonObject
            {
                ["bonus"] = (string)Data("server/menu")["rankBonus"][type.ToString()],
                ["ranktime"] = next.Day + ":" + next.Month + ":" + next.Year
            });
            int limit = args.Int("limit") > 0 ? args.Int("limit") : 50;
            foreach (Account x in order.Take(limit))
                rows.Add(new JsonObject
                {
                    ["userId"] = x.UserId, ["name"] = x.Name, ["achievement"] = x.Achievement, ["score"] = score(x),
                    ["typelogin"] = x.Kind, ["nick"] = x.Nick, ["avatar"] = x.Avatar, ["xp"] = x.Xp
                });
            return Json(rows);
        }

        /// <summary>UpdateMobile userid, mobile: stores the phone -> "1:&lt;phone&gt;" ("0:&lt;old phone&gt;" if refused).</summary>
        string UpdateMobile(HttpArgs args)
        {
            Account a = FindAccount(args.Int("userid"));
            string mobile = args["mobile"].Trim();
            if (a == null) return "0:";
            if (!Regex.IsMatch(mobile, "^[0-9]{10,13}$")) return "0:" + a.Phone;
            a.Phone = mobile;
            return "1:" + mobile;
        }

        /// <summary>SendChat userid, nick, message: a line of the global chat.</summary>
        string SendChat(HttpArgs args)
        {
            chat.Add(new JsonObject
            {
                ["nick"] = args["nick"], ["timesend"] = Now, ["message"] = args["message"], ["messageid"] = ++nextChatId,
                ["userid"] = args.Int("userid")
            });
            return "1";
        }

        /// <summary>LoadChat userid, mesid: the lines after mesid (at most 50), newest first.</summary>
        string LoadChat(HttpArgs args)
        {
            int after = args.Int("mesid");
            return Json(new JsonArray(chat.Where(x => (int)x["messageid"] > after).Reverse().Take(50).Select(x => x.DeepClone()).ToArray()));
        }

        /// <summary>SendGopy userid, deviceid, message: the player's feedback (type 0), answered by the admin's thanks (type 1).</summary>
        string SendFeedback(HttpArgs args)
        {
            foreach (JsonObject x in new[] { FeedbackRow(args, 0, args["message"]), FeedbackRow(args, 1, MenuText("FeedbackThanks")) })
                feedback.Add(x);
            return "1";
        }

        JsonObject FeedbackRow(HttpArgs args, int type, string comment)
        {
            return new JsonObject
            {
                ["type"] = type, ["timesend"] = Now, ["comment"] = comment, ["commentid"] = ++nextFeedbackId,
                ["userid"] = args.Int("userid"), ["deviceid"] = args["deviceid"]
            };
        }

        /// <summary>LoadGopy userid, mesid, deviceid: this player's feedback lines after mesid, newest first.</summary>
        string LoadFeedback(HttpArgs args)
        {
            int after = args.Int("mesid"), uid = args.Int("userid");
            string device = args["deviceid"];
            return Json(new JsonArray(feedback.Where(x => (int)x["commentid"] > after
                && (uid != 0 ? (int)x["userid"] == uid : (string)x["deviceid"] == device)).Reverse().Select(x => x.DeepClone()).ToArray()));
        }
    }
}
