// Stands in for the Facebook SDK (Facebook.Unity). There is no Facebook here: Init completes at once,
// the user is never signed in, and every call that answers through a callback answers with an error.
using System;
using System.Collections.Generic;

namespace Facebook.Unity
{
    public interface IResult
    {
        string Error { get; }
        bool Cancelled { get; }
        string RawResult { get; }
    }

    public interface IShareResult : IResult
    {
    }

    public interface IGraphResult : IResult
    {
    }

    public interface ILoginResult : IResult
    {
    }

    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public delegate void InitDelegate();

    public enum HttpMethod
    {
        GET,
        POST,
        DELETE,
    }

    public static class FB
    {
        public static bool IsInitialized { get; private set; }

        public static void Init(InitDelegate onInitComplete = null)
        {
            IsInitialized = true;
            if (onInitComplete != null)
            {
                onInitComplete();
            }
        }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
        {
            if (callback != null)
            {
                callback(new NotAvailable());
            }
        }

        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null, IDictionary<string, string> formData = null)
        {
            if (callback != null)
            {
                callback(new NotAvailable());
            }
        }

        public static void FeedShare(string toId = "", Uri link = null, string linkName = "", string linkCaption = "", string linkDescription = "", Uri picture = null, string mediaSource = "", FacebookDelegate<IShareResult> callback = null)
        {
            if (callback != null)
            {
                callback(new NotAvailable());
            }
        }

        public static void LogOut()
        {
        }

        /// <summary>
        /// Every callback gets this object before the call returns, whereas the real SDK answers
        /// later, once its dialog or request is done; Cancelled is false, so a caller sees an
        /// error, not a user cancel.
        /// </summary>
        class NotAvailable : IShareResult, IGraphResult, ILoginResult
        {
            public string Error { get { return "Facebook is not available"; } }
            public bool Cancelled { get { return false; } }
            public string RawResult { get { return ""; } }
        }
    }
}
