// Stands in for the Unity engine: WWW, WWWForm, AsyncOperation and UnityEngine.Networking's UnityWebRequest, doing real HTTP with HttpClient.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        internal Task task;
        public bool isDone { get { return task == null || task.IsCompleted; } }
    }

    public sealed class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
        internal HttpContent Content() { return new FormUrlEncodedContent(fields); }
    }

    internal static class Http
    {
        internal static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

        // GET, or POST of a url-encoded form; sets bytes and error (null on success, "<status> <reason>" or the failure message otherwise).
        internal static async Task Fetch(string url, WWWForm form, Action<byte[], string, bool> done)
        {
            try
            {
                using (HttpResponseMessage resp = form == null ? await client.GetAsync(url) : await client.PostAsync(url, form.Content()))
                {
                    byte[] body = await resp.Content.ReadAsByteArrayAsync();
                    done(body, resp.IsSuccessStatusCode ? null : (int)resp.StatusCode + " " + resp.ReasonPhrase, false);
                }
            }
            catch (Exception e)
            {
                done(new byte[0], e.Message, true);
            }
        }
    }

    public sealed class WWW : CustomYieldInstruction
    {
        readonly Task task;
        byte[] body = new byte[0];
        string failure;

        public WWW(string url) : this(url, null) { }
        public WWW(string url, WWWForm form)
        {
            this.url = url;
            task = Http.Fetch(url, form, (b, e, n) => { body = b; failure = e; });
        }

        public string url { get; private set; }
        public bool isDone { get { return task.IsCompleted; } }
        public override bool keepWaiting { get { return !isDone; } }
        public string error { get { return isDone ? failure : null; } }
        public byte[] bytes { get { return isDone ? body : new byte[0]; } }
        public string text { get { return Encoding.UTF8.GetString(bytes); } }
        public Texture2D texture { get { var t = new Texture2D(2, 2); t.LoadImage(bytes); return t; } }
        public void LoadImageIntoTexture(Texture2D tex) { tex.LoadImage(bytes); }
        public void Dispose() { }
    }
}

namespace UnityEngine.Networking
{
    public sealed class DownloadHandler
    {
        internal byte[] data = new byte[0];
        public string text { get { return Encoding.UTF8.GetString(data); } }
    }

    public sealed class UnityWebRequest
    {
        string url;
        WWWForm form;
        public DownloadHandler downloadHandler { get; private set; }
        public bool isNetworkError { get; private set; }

        public static UnityWebRequest Post(string uri, WWWForm formData) { return new UnityWebRequest { url = uri, form = formData ?? new WWWForm(), downloadHandler = new DownloadHandler() }; }

        public AsyncOperation Send()
        {
            return new AsyncOperation { task = Http.Fetch(url, form, (b, e, n) => { downloadHandler.data = b; isNetworkError = n; }) };
        }

        /// <summary>
        /// Empty here too, whereas Unity's UnityWebRequest.Dispose aborts an unfinished request and
        /// releases what it holds.
        /// </summary>
        public void Dispose() { }
    }
}
