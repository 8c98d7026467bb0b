// Stand-in game server, login area: cmd 1 (guest, own account, Facebook, register, recover password),
// the version check (cmd 119), logout (99), reconnect (58), and the HTTP endpoints the client reads
// right after login (PoolAPI.LoadDataToPrefs/LoadDataToPrefsByUserId and MenuGame's start).
using System;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using socketplugin;

namespace GameServer
{
    public partial class GameServer
    {
        void RegisterLogin()
        {
            Udp[1] = OnLogin;
            Udp[99] = OnLogout;
            Udp[58] = OnReconnect;
            Http["GetTimeNow"] = a => Now.ToString();
            Http["GetTimeResetSystem"] = a => new DateTimeOffset(DateTime.Today.AddDays(1)).ToUnixTimeMilliseconds().ToString();
            Http["GetThongTinDoiQua"] = a => (string)Data("server/config")["exChangeMailAds"];
            Http["GetListFriends"] = FriendRows;
            Http["GetThongTin"] = MailRows;
            Http["GetNhiemVu"] = MissionRows;
        }

        /// <summary>Profile14, in the order of Player.setPlayer.</summary>
        public void WriteProfile(Account a, Message m)
        {
            myIO.writeInt(a.UserId, m);
            myIO.writeString(a.Nick, m);
            myIO.writeString(a.Name, m);
            myIO.writeLong(a.Money, m);
            myIO.writeLong(a.Jewel, m);
            myIO.writeLong(a.Xp, m);
            myIO.writeInt(a.NumSpin, m);
            myIO.writeString(a.Avatar, m);
            myIO.writeInt(a.Vip, m);
            myIO.writeLong(Math.Max(0, a.VipUntil - Now), m);
            myIO.writeString(a.Sticks, m);
            myIO.writeInt(a.Kind, m);
            myIO.writeString(a.Email, m);
            myIO.writeString(a.Phone, m);
        }

        /// <summary>C->S 1: u8 kind, str deviceid (model for kind 4), str "channel:versioncode:versionname:os", str lang, then per kind.</summary>
        void OnLogin(Client c, Message m)
        {
            int kind = myIO.readByte(m);
            string device = myIO.readString(m);
            string[] client = myIO.readString(m).Split(':');
            string lang = myIO.readString(m);
            JsonNode version = Data("server/version");
            int code;
            if (OldVersion || client.Length < 2 || !int.TryParse(client[1], out code) || code < (int)version["versioncode"])
            {
                Message up = new Message((byte)119);
                myIO.writeString((string)version["link"], up);
                Send(c, up);
                return;
            }
            Account a = null;
            string error = null;
            if (kind == 0)
            {
                if (device == "") error = "NoDevice";
                else
                {
                    a = FindAccount("guest:" + device);
                    if (a == null)
                    {
                        a = CreateAccount("guest:" + device, 0);
                        a.Nick = "guest" + a.UserId;
                        a.Name = "Player" + a.UserId;
                    }
                }
            }
            else if (kind == 1)
            {
                string user = myIO.readString(m), pass = myIO.readString(m);
                a = FindAccount("user:" + user.ToLowerInvariant());
                if (a == null) error = "UnknownUser";
                else if (a.Password != pass) { error = "WrongPassword"; a = null; }
            }
            else if (kind == 2)
            {
                string nick = myIO.readString(m), name = myIO.readString(m);
                if (nick == "") error = "NoFacebook";
                else
                {
                    a = FindAccount("fb:" + nick);
                    if (a == null)
                    {
                        a = CreateAccount("fb:" + nick, 2);
                        a.Nick = nick;
                    }
                    a.Name = name;
                }
            }
            else if (kind == 3)
            {
                string user = myIO.readString(m), pass = myIO.readString(m), email = myIO.readString(m);
                if (user.Length < 5 || user.Length > 30 || !Regex.IsMatch(user, "^[a-zA-Z0-9]+$")) error = "BadUserName";
                else if (pass.Length < 4 || pass.Contains(" ")) error = "BadPassword";
                else if (FindAccount("user:" + user.ToLowerInvariant()) != null) error = "UserTaken";
                else
                {
                    a = CreateAccount("user:" + user.ToLowerInvariant(), 1);
                    a.Nick = user;
                    a.Name = user;
                    a.Password = pass;
                    a.Email = email;
                }
            }
            else if (kind == 4)
            {
                string user = myIO.readString(m), email = myIO.readString(m);
                Account u = FindAccount("user:" + user.ToLowerInvariant());
                if (u == null) error = "UnknownUser";
                else if (u.Email == "" || !string.Equals(u.Email, email, StringComparison.OrdinalIgnoreCase)) error = "WrongEmail";
                else error = "PasswordSent";   // the stand-in has no mail to send; it only answers
            }
            else error = "UnknownUser";
            if (a != null && a.Locked) { error = "Locked"; a = null; }
            if (a == null)
            {
                Message no = new Message((byte)1);
                myIO.writeByte(0, no);
                myIO.writeString(Text(lang, error), no);
                Send(c, no);
                return;
            }
            CountLoginDay(a);
            int secret = NewSecret(a, c);
            Message ok = new Message((byte)1);
            WriteLoginKind(a, ok);
            WriteProfile(a, ok);
            myIO.writeInt(secret, ok);
            Send(c, ok);
            c.Secret = secret;
            if (!BackToBidaTable(c, a)) CardReconnect(c);
        }

        /// <summary>
        /// A line of the server's standard input: "lock &lt;user name&gt;" locks that account (93 goes to it
        /// if it is online; its later logins are refused). The answer is printed.
        /// </summary>
        public string Command(string line)
        {
            string[] words = line.Trim().Split(new[] { ' ' }, 2);
            if (words[0] != "lock" || words.Length < 2) return "commands: lock <user name>";
            lock (Gate)
            {
                Account a = Accounts.Find(x => x.Name == words[1]);
                if (a == null) return "no account " + words[1];
                a.Locked = true;
                LockAccount(a, Text(null, "Locked"));
                return "locked " + a.Name;
            }
        }

        /// <summary>Consecutive login days, for the daily login reward.</summary>
        void CountLoginDay(Account a)
        {
            string today = Today;
            if (a.LastLoginDay == today) return;
            a.LoginStreak = a.LastLoginDay == DateTime.Now.AddDays(-1).ToString("yyyyMMdd") ? a.LoginStreak + 1 : 1;
            a.LastLoginDay = today;
        }

        /// <summary>C->S 99 userid -> S->C 99 uid; the secret stops being valid.</summary>
        void OnLogout(Client c, Message m)
        {
            int uid = myIO.readInt(m);
            c.LoggedIn.Online = false;
            Message r = new Message((byte)99);
            myIO.writeInt(uid, r);
            Send(c, r);
        }

        /// <summary>
        /// C->S 58 userid, deviceid, nick, name, u8 ilogin, channel, lang (with the secret of the login):
        /// code 1 + Profile14 if that login is still valid, else code 0 (the client goes back to Login);
        /// at a billiards table the table's state instead (BackToBidaTable).
        /// </summary>
        void OnReconnect(Client c, Message m)
        {
            int uid = myIO.readInt(m);
            Account a = c.LoggedIn;
            Message r = new Message((byte)58);
            if (a != null && a.UserId == uid)
            {
                a.Client = c;
                if (BackToBidaTable(c, a)) return;   // at a billiards table the 58 reply would take it to the menu
                myIO.writeByte(1, r);
                WriteProfile(a, r);
            }
            else myIO.writeByte(0, r);
            Send(c, r);
        }

        // ---- HTTP ----

        /// <summary>GetListFriends userId: rows {userId, nick, name, xp, achievement, typelogin, vip, money, avatar}.</summary>
        string FriendRows(HttpArgs args)
        {
            Account a = FindAccount(args.Int("userId"));
            JsonArray rows = new JsonArray();
            if (a != null)
            {
                foreach (int id in a.Friends)
                {
                    Account f = FindAccount(id);
                    if (f != null) rows.Add(UserRow(f));
                }
            }
            return Json(rows);
        }

        public JsonObject UserRow(Account f)
        {
            return new JsonObject
            {
                ["userId"] = f.UserId, ["nick"] = f.Nick, ["name"] = f.Name, ["xp"] = f.Xp.ToString(),
                ["achievement"] = f.Achievement.ToString(), ["typelogin"] = f.Kind, ["vip"] = f.Vip,
                ["money"] = f.Money.ToString(), ["avatar"] = f.Avatar
            };
        }

        /// <summary>GetThongTin userId, channelId: the account's mail, rows {id, userid, createTime, title, content, status, type}.</summary>
        string MailRows(HttpArgs args)
        {
            Account a = FindAccount(args.Int("userId"));
            JsonArray rows = new JsonArray();
            if (a != null)
            {
                foreach (JsonObject mail in a.Mails) rows.Add(mail.DeepClone());
            }
            return Json(rows);
        }

        /// <summary>Puts a mail into the account's box (title, content, status 0 new/1/2 hot, type 0 notice/1 mail).</summary>
        public void AddMail(Account a, string title, string content, int status, int type)
        {
            int id = a.Mails.Count == 0 ? 1 : (int)a.Mails[a.Mails.Count - 1]["id"] + 1;
            a.Mails.Add(new JsonObject
            {
                ["id"] = id, ["userid"] = a.UserId, ["createTime"] = Now.ToString(), ["title"] = title,
                ["content"] = content, ["status"] = status, ["type"] = type
            });
        }

        /// <summary>
        /// GetNhiemVu userId, channelId: rows {manv, mota, thuong, dateid, loai (0 gold, 1 diamond), trangthai
        /// (0 open, 1 claimed), kl (done), tong (needed)}: today's daily-login card of data/GetThuongDangNhap.json
        /// (by login streak), then the missions of data/missions.json with the account's progress.
        /// </summary>
        string MissionRows(HttpArgs args)
        {
            Account a = FindAccount(args.Int("userId"));
            JsonArray rows = new JsonArray();
            if (a == null) return Json(rows);
            JsonArray cards = Data("GetThuongDangNhap")[0].AsArray();
            if (a.LoginStreak > 0 && cards.Count > 0)
            {
                JsonNode card = cards[(a.LoginStreak - 1) % cards.Count];
                rows.Add(MissionRow(a, (string)card["id"], (string)card["name"], (long)card["money"], (long)card["jewel"], 1, 1, a.LastLoginDay));
            }
            foreach (JsonNode d in Data("server/missions").AsArray())
            {
                int done;
                a.Progress.TryGetValue((string)d["manv"], out done);
                rows.Add(MissionRow(a, (string)d["manv"], (string)d["mota"], (long)d["money"], (long)d["jewel"], done, (int)d["tong"], Today));
            }
            return Json(rows);
        }

        JsonObject MissionRow(Account a, string manv, string mota, long money, long jewel, int done, int need, string dateid)
        {
            return new JsonObject
            {
                ["manv"] = manv, ["mota"] = mota, ["thuong"] = money > 0 ? money : jewel, ["dateid"] = dateid,
                ["loai"] = money > 0 ? 0 : 1, ["trangthai"] = a.Claimed.Contains(manv + "/" + dateid) ? 1 : 0,
                ["kl"] = Math.Min(done, need), ["tong"] = need
            };
        }
    }
}
