// Stand-in for the Facebook SDK for Unity (Facebook.Unity): the access token of the logged-in user and
// the results handed to the login and Graph API callbacks.
using System.Collections.Generic;

namespace Facebook.Unity
{
    public class AccessToken
    {
        internal AccessToken(string userId, string userName, string tokenString)
        {
            UserId = userId;
            UserName = userName;
            TokenString = tokenString;
        }

        public static AccessToken CurrentAccessToken { get; internal set; }

        public string UserId { get; }

        public string TokenString { get; }

        internal string UserName { get; }
    }

    public interface ILoginResult
    {
        string Error { get; }

        bool Cancelled { get; }

        AccessToken AccessToken { get; }
    }

    public interface IGraphResult
    {
        string Error { get; }

        IDictionary<string, object> ResultDictionary { get; }

        string RawResult { get; }
    }

    internal sealed class LoginResult : ILoginResult
    {
        public LoginResult(AccessToken token, string error)
        {
            AccessToken = token;
            Error = error;
        }

        public string Error { get; }

        public bool Cancelled
        {
            get { return false; }
        }

        public AccessToken AccessToken { get; }
    }

    internal sealed class GraphResult : IGraphResult
    {
        public GraphResult(IDictionary<string, object> result, string error)
        {
            ResultDictionary = result;
            Error = error;
            RawResult = result != null ? FB.ToJson(result) : "";
        }

        public string Error { get; }

        public IDictionary<string, object> ResultDictionary { get; }

        public string RawResult { get; }

        public override string ToString()
        {
            return Error != null ? "error: " + Error : RawResult;
        }
    }
}
