// Stand-in game server: the HTTP side, PoolAPI's endpoints "<pathAPI>apibidabai/<Name>" and the
// images their JSON links to ("<root>img/<file>").
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace GameServer
{
    /// <summary>The request's arguments (query string and form fields), names compared without case.</summary>
    public class HttpArgs
    {
        public readonly Dictionary<string, string> Values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public string this[string name]
        {
            get { string v; return Values.TryGetValue(name, out v) ? v : ""; }
        }

        public int Int(string name)
        {
            int v;
            int.TryParse(this[name], out v);
            return v;
        }

        /// <summary>Adds "a=1&amp;b=2" (a query string, or the url-encoded form NetworkAPI posts).</summary>
        public void AddEncoded(string text)
        {
            foreach (string piece in text.Split('&'))
            {
                int eq = piece.IndexOf('=');
                if (eq > 0) Values[WebUtility.UrlDecode(piece.Substring(0, eq))] = WebUtility.UrlDecode(piece.Substring(eq + 1));
            }
        }
    }

    public partial class GameServer
    {
        /// <summary>
        /// Endpoint handlers by name; each returns the body (JSON or plain text). An endpoint without a
        /// handler is served from data/&lt;Name&gt;.json when that file exists (catalogue data).
        /// Handlers run under Gate.
        /// </summary>
        public readonly Dictionary<string, Func<HttpArgs, string>> Http = new Dictionary<string, Func<HttpArgs, string>>();

        HttpListener http;
        Thread httpThread;

        /// <summary>"http://127.0.0.1:&lt;port&gt;/"; "{http}" in data files becomes this.</summary>
        public string HttpRoot { get; private set; }

        void StartHttp(int port)
        {
            HttpRoot = "http://127.0.0.1:" + port + "/";
            http = new HttpListener();
            http.Prefixes.Add(HttpRoot);
            http.Start();
            httpThread = new Thread(HttpLoop);
            httpThread.IsBackground = true;
            httpThread.Start();
        }

        void HttpLoop()
        {
            while (running)
            {
                HttpListenerContext ctx;
                try
                {
                    ctx = http.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                ThreadPool.QueueUserWorkItem(_ => Serve(ctx));
            }
        }

        void Serve(HttpListenerContext ctx)
        {
            HttpListenerRequest req = ctx.Request;
            HttpListenerResponse res = ctx.Response;
            try
            {
                string path = req.Url.AbsolutePath;
                int img = path.IndexOf("/img/");
                if (img >= 0)
                {
                    string file = Path.Combine(dataDir, "img", Path.GetFileName(path));
                    if (!File.Exists(file)) file = Path.Combine(dataDir, "img", "blank.png");
                    Reply(res, 200, "image/png", File.ReadAllBytes(file));
                    return;
                }
                int api = path.IndexOf("apibidabai/");
                string name = api >= 0 ? path.Substring(api + 11).Trim('/') : "";
                HttpArgs args = new HttpArgs();
                args.AddEncoded(req.Url.Query.TrimStart('?'));
                if (req.HasEntityBody) args.AddEncoded(new StreamReader(req.InputStream, Encoding.UTF8).ReadToEnd());
                string text;
                lock (Gate)
                {
                    Func<HttpArgs, string> h;
                    text = Http.TryGetValue(name, out h) ? h(args) : Regex.IsMatch(name, "^[A-Za-z0-9]+$") ? DataText(name) : null;
                }
                if (Log) Console.WriteLine("http " + name + " " + string.Join(",", args.Values) + (text == null ? " -> 404" : ""));
                if (text == null) Reply(res, 404, "text/plain", new byte[0]);
                else Reply(res, 200, text.StartsWith("[") || text.StartsWith("{") ? "application/json; charset=utf-8" : "text/plain; charset=utf-8", Encoding.UTF8.GetBytes(text));
            }
            catch (Exception e)
            {
                Console.WriteLine("http error " + req.Url + ": " + e);
                try { Reply(res, 500, "text/plain", new byte[0]); } catch (Exception) { }
            }
        }

        static void Reply(HttpListenerResponse res, int status, string type, byte[] body)
        {
            res.StatusCode = status;
            res.ContentType = type;
            res.ContentLength64 = body.Length;
            res.OutputStream.Write(body, 0, body.Length);
            res.OutputStream.Close();
        }
    }
}
