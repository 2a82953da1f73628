// Stand-in for the Facebook SDK for Unity (Facebook.Unity): a local SDK with no Facebook app set
// up (AppId empty) and no signed-in user. It keeps its state here and answers every request at
// once through the callback with an honest result: no app link opened the game, no deferred link
// is waiting, and the access token cannot be refreshed without a signed-in user. App events are
// printed and kept in LoggedEvents.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public interface IResult
    {
        string Error { get; }
        bool Cancelled { get; }
        string RawResult { get; }
    }

    public interface IAppLinkResult : IResult
    {
        string Url { get; }
    }

    public interface IAccessTokenRefreshResult : IResult
    {
    }

    internal class Result : IAppLinkResult, IAccessTokenRefreshResult
    {
        public string Error { get; set; }
        public bool Cancelled { get; set; }
        public string RawResult { get; set; }
        public string Url { get; set; }
    }

    public static class Constants
    {
        public static bool IsMobile
        {
            get { return Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer; }
        }
    }

    public sealed class FB
    {
        public static string AppId { get { return string.Empty; } }

        /// Names of the app events logged, in order.
        public static readonly List<string> LoggedEvents = new List<string>();

        public static void LogAppEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null)
        {
            LoggedEvents.Add(logEvent);
            string args = parameters == null ? "" : string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value));
            Debug.Log("FB.LogAppEvent: " + logEvent + (valueToSum.HasValue ? " value " + valueToSum.Value : "") + (args != "" ? " {" + args + "}" : ""));
        }

        public static void GetAppLink(FacebookDelegate<IAppLinkResult> callback)
        {
            callback(new Result { RawResult = "{}", Url = string.Empty });
        }

        public sealed class Mobile
        {
            public static void RefreshCurrentAccessToken(FacebookDelegate<IAccessTokenRefreshResult> callback)
            {
                callback(new Result { Error = "No access token to refresh: no user is signed in", RawResult = string.Empty });
            }

            public static void FetchDeferredAppLinkData(FacebookDelegate<IAppLinkResult> callback)
            {
                callback(new Result { RawResult = "{}", Url = string.Empty });
            }
        }
    }
}
