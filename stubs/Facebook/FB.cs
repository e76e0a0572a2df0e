// Stand-in for the Facebook SDK for Unity (Facebook.Unity): FB and the delegates and enum its calls take.
// Init completes in the next frame (IsInitialized, then the init callback). Sign-in is plain: a login
// succeeds in the next frame for a test user whose id and name come from the environment variables
// FB_TEST_USER_ID and FB_TEST_USER_NAME (default "1000001" and "Test Player"); AccessToken.CurrentAccessToken
// then holds that user; with FB_LOGIN_ERROR set, a login fails instead, with that text as its Error and no
// one logged in. API answers "me" queries (e.g. "me?fields=name", "/me") with the logged-in user's
// id and name among the fields asked (both when none are named); any other query, or one made while
// logged out, gets an Error and no ResultDictionary. App events are only written to the console.
// Callbacks run on the engine's main thread (Engine.Post).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.Encodings.Web;
using System.Text.Json;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void FacebookDelegate<T>(T result);

    public delegate void InitDelegate();

    public delegate void HideUnityDelegate(bool isUnityShown);

    public enum HttpMethod
    {
        GET,
    }

    public static class FB
    {
        public const string TestUserIdVariable = "FB_TEST_USER_ID";
        public const string TestUserNameVariable = "FB_TEST_USER_NAME";
        public const string LoginErrorVariable = "FB_LOGIN_ERROR";

        private static bool sInitialized;

        // JSON text with quotes escaped as \" rather than \u0022: plain to read on the console.
        private static readonly JsonSerializerOptions sJson = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

        public static bool IsInitialized
        {
            get { return sInitialized; }
        }

        public static bool IsLoggedIn
        {
            get { return AccessToken.CurrentAccessToken != null; }
        }

        public static void Init(string appId, string clientToken, bool cookie, bool logging, bool status, bool xfbml, bool frictionlessRequests, string authResponse, string javascriptSDKLocale, HideUnityDelegate onHideUnity, InitDelegate onInitComplete)
        {
            Log("Init app " + appId + " (locale " + javascriptSDKLocale + ")");
            Engine.Post(() =>
            {
                sInitialized = true;
                onInitComplete?.Invoke();
            });
        }

        public static void ActivateApp()
        {
            Log("ActivateApp");
        }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            Log("LogInWithReadPermissions " + string.Join(", ", permissions ?? new string[0]) + (sInitialized ? "" : " (FB.Init has not completed)"));
            string userId = Setting(TestUserIdVariable, "1000001");
            string userName = Setting(TestUserNameVariable, "Test Player");
            string error = Setting(LoginErrorVariable, null);
            Engine.Post(() =>
            {
                if (error != null)
                {
                    AccessToken.CurrentAccessToken = null;
                    Log("login failed: " + error);
                    callback?.Invoke(new LoginResult(null, error));
                    return;
                }
                var token = new AccessToken(userId, userName, "standin-token-" + userId);
                AccessToken.CurrentAccessToken = token;
                Log("logged in as " + userName + " (" + userId + ")");
                callback?.Invoke(new LoginResult(token, null));
            });
        }

        public static void LogOut()
        {
            Log("LogOut");
            AccessToken.CurrentAccessToken = null;
        }

        public static void LogAppEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null)
        {
            Log("app event " + logEvent
                + (valueToSum.HasValue ? " value " + valueToSum.Value.ToString(CultureInfo.InvariantCulture) : "")
                + " " + ToJson(parameters ?? new Dictionary<string, object>())
                + (sInitialized ? "" : " (FB.Init has not completed)"));
        }

        public static void LogPurchase(float logPurchase, string currency = null, Dictionary<string, object> parameters = null)
        {
            Log("purchase " + logPurchase.ToString(CultureInfo.InvariantCulture) + " " + (currency ?? "USD")
                + " " + ToJson(parameters ?? new Dictionary<string, object>())
                + (sInitialized ? "" : " (FB.Init has not completed)"));
        }

        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback)
        {
            Log("API " + method + " " + query);
            Engine.Post(() =>
            {
                GraphResult result = Answer(query);
                Log("API " + query + ": " + result);
                callback?.Invoke(result);
            });
        }

        private static GraphResult Answer(string query)
        {
            string path = query ?? "";
            string fields = null;
            int question = path.IndexOf('?');
            if (question >= 0)
            {
                foreach (string pair in path.Substring(question + 1).Split('&'))
                {
                    if (pair.StartsWith("fields=", StringComparison.Ordinal))
                    {
                        fields = Uri.UnescapeDataString(pair.Substring("fields=".Length));
                    }
                }
                path = path.Substring(0, question);
            }
            path = path.Trim('/');
            if (path != "me")
            {
                return new GraphResult(null, "the stand-in answers only \"me\" queries");
            }
            AccessToken token = AccessToken.CurrentAccessToken;
            if (token == null)
            {
                return new GraphResult(null, "not logged in");
            }
            var known = new Dictionary<string, object>
            {
                { "id", token.UserId },
                { "name", token.UserName },
            };
            var answer = new Dictionary<string, object>();
            if (string.IsNullOrEmpty(fields))
            {
                foreach (var pair in known)
                {
                    answer[pair.Key] = pair.Value;
                }
            }
            else
            {
                foreach (string field in fields.Split(','))
                {
                    string name = field.Trim();
                    if (known.TryGetValue(name, out object value))
                    {
                        answer[name] = value;
                    }
                }
                if (!answer.ContainsKey("id"))
                {
                    answer["id"] = token.UserId;
                }
            }
            return new GraphResult(answer, null);
        }

        private static string Setting(string variable, string fallback)
        {
            string value = Environment.GetEnvironmentVariable(variable);
            return string.IsNullOrEmpty(value) ? fallback : value;
        }

        internal static void Log(string text)
        {
            Console.WriteLine("[Facebook] " + text);
        }

        internal static string ToJson(IDictionary<string, object> values)
        {
            return JsonSerializer.Serialize(values, sJson);
        }
    }
}
