// Stand-in game server: the state it keeps in memory (accounts, client links) and the catalogue files
// of data/ that it reads its price lists, rules and texts from.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace GameServer
{
    /// <summary>A player account, as the login reply (Profile14) and the HTTP endpoints describe it.</summary>
    public class Account
    {
        public int UserId;
        public string Key;             // "guest:<device>", "user:<name>", "fb:<facebook id>"
        public int Kind;               // ilogin: 0 guest, 1 own account, 2 Facebook
        public string Nick = "", Name = "", Password = "", Email = "", Phone = "";
        public long Money, Jewel, Xp, Achievement;
        public int NumSpin, Vip;
        public long VipUntil;          // server ms; the client gets the time left
        public string Avatar = "", Sticks = "";
        public int Secret;             // secret of the current login, 0 before the first
        public bool Online;
        public bool Locked;            // "lock <name>" on the server's standard input: logins are refused
        public Client Client;          // the link that logged in last
        public List<int> Friends = new List<int>();
        public List<JsonObject> Mails = new List<JsonObject>();
        public Dictionary<string, int> Progress = new Dictionary<string, int>();   // mission id -> count
        public HashSet<string> Claimed = new HashSet<string>();                   // "<mission>/<dateid>"
        public string LastLoginDay = "";   // yyyyMMdd
        public int LoginStreak;            // consecutive days, 1 on the first
    }

    /// <summary>
    /// One client program. It is known by the secret it sends (or by its address before login), so it
    /// stays the same when the client makes a new socket; acks seen are kept here to drop resends.
    /// </summary>
    public class Client
    {
        public IPEndPoint EndPoint;
        public int Secret;             // the secret the client sends; replies end with it
        public HashSet<int> SeenAcks = new HashSet<int>();
        public Account Account;        // set by login while the account's secret is this one
        public Account LoggedIn { get { return Account != null && Account.Online && Account.Secret == Secret ? Account : null; } }
    }

    public partial class GameServer
    {
        public readonly object Gate = new object();
        public readonly List<Account> Accounts = new List<Account>();
        readonly Dictionary<string, Client> clients = new Dictionary<string, Client>();
        readonly Dictionary<int, Account> secrets = new Dictionary<int, Account>();
        readonly Dictionary<string, string> dataCache = new Dictionary<string, string>();
        string dataDir;
        Random random;
        int nextUserId = 1000;
        public bool OldVersion;          // --old-version: every client is told its version is old
        public bool Log;

        public static long Now { get { return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(); } }
        public static string Today { get { return DateTime.Now.ToString("yyyyMMdd"); } }

        public Account FindAccount(int userid)
        {
            return Accounts.Find(a => a.UserId == userid);
        }

        public Account FindAccount(string key)
        {
            return Accounts.Find(a => a.Key == key);
        }

        /// <summary>A new account with the starting values of data/account.json.</summary>
        public Account CreateAccount(string key, int kind)
        {
            JsonNode d = Data("server/account");
            Account a = new Account();
            a.UserId = ++nextUserId;
            a.Key = key;
            a.Kind = kind;
            a.Money = (long)d["money"];
            a.Jewel = (long)d["jewel"];
            a.Xp = (long)d["xp"];
            a.NumSpin = (int)d["numspin"];
            a.Avatar = (string)d["avatar"];
            a.Sticks = (string)d["sticks"];
            Accounts.Add(a);
            foreach (JsonNode mail in Data("server/mail").AsArray())
                AddMail(a, (string)mail["title"], (string)mail["content"], (int)mail["status"], (int)mail["type"]);
            return a;
        }

        /// <summary>Issues a new secret (> 0) to the account and links the client to it.</summary>
        public int NewSecret(Account a, Client c)
        {
            int s;
            do { s = random.Next(1, int.MaxValue); } while (secrets.ContainsKey(s));
            secrets[s] = a;
            a.Secret = s;
            a.Online = true;
            a.Client = c;
            c.Account = a;
            clients["s" + s] = c;
            return s;
        }

        /// <summary>The client a datagram belongs to: by a secret this server issued, else by address.</summary>
        Client ClientFor(IPEndPoint from, int secret)
        {
            string key = secrets.ContainsKey(secret) ? "s" + secret : "e" + from;
            Client c;
            if (!clients.TryGetValue(key, out c))
            {
                c = new Client();
                clients[key] = c;
                Account a;
                if (secrets.TryGetValue(secret, out a)) c.Account = a;
            }
            c.EndPoint = from;
            c.Secret = secret;
            return c;
        }

        /// <summary>
        /// The text of data/&lt;name&gt;.json (server-only files are under data/server/) (null if there is none), with "{http}" replaced by this
        /// server's HTTP root so that image links point here.
        /// </summary>
        public string DataText(string name)
        {
            string text;
            if (!dataCache.TryGetValue(name, out text))
            {
                string path = Path.Combine(dataDir, name + ".json");
                text = File.Exists(path) ? File.ReadAllText(path).Replace("{http}", HttpRoot) : null;
                dataCache[name] = text;
            }
            return text;
        }

        static readonly JsonSerializerOptions jsonOptions = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

        /// <summary>JSON text with letters such as "à" written as they are, not as \u escapes.</summary>
        public static string Json(JsonNode n)
        {
            return n.ToJsonString(jsonOptions);
        }

        public JsonNode Data(string name)
        {
            return JsonNode.Parse(DataText(name));
        }

        /// <summary>A text of data/texts.json in the client's language (falls back to "VNI").</summary>
        public string Text(string lang, string key)
        {
            JsonNode t = Data("server/texts");
            JsonNode l = t[lang ?? "VNI"] ?? t["VNI"];
            return (string)l[key];
        }
    }
}
