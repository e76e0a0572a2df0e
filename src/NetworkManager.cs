/*
 * Wraps BestHTTP calls to a game server for event feeds, leaderboards, score posts, reward claims,
 * user profile updates and in-app purchase checks. Each public request method builds a URI from
 * the base address, serializes a JSON body with LitJson where needed, and creates an HTTPRequest
 * whose callback routes through HandleTextCallback or HandleIAPCallback. It then registers the
 * request in a tag-keyed dictionary, sends it and returns the tag so callers can abort it later.
 * Failures become an ErrorState plus message, are logged by DefaultFailHander and are then passed
 * to the caller's OnFail. Init sets global HTTPManager limits and then starts any pending name
 * sync.
 */
using System;
using System.Collections.Generic;
using System.Text;
using BestHTTP;
using UnityEngine;
using Network.Extensions;
using BestHTTP.Extensions;
using LitJson;

/// <summary>
/// Reached through the Singleton base's Instance, as SendNameSync does, so the tag dictionary of
/// pending requests is shared by every caller.
/// </summary>
public class NetworkManager : Singleton<NetworkManager>
{
    // Val
    #region privateVariable
    private readonly string mServerAddress = Environment.GetEnvironmentVariable("GAME_SERVER_URL") ?? "https://api.game-server.example";
    /// <summary>
    /// Header names that SetHeader pairs with ClientName and ClientVersion on the GET requests.
    /// </summary>
    private readonly string KEY_CLIENT_NAME = "Client-Name";
    private readonly string KEY_CLIENT_VERSION = "Client-Version";
    private FileReadWriteManager manager = new FileReadWriteManager();
    //http请求列表
    private Dictionary<string, HTTPRequest> _HttpRequests = new Dictionary<string, HTTPRequest>();

    #endregion

    // Delegation
    public delegate void OnSuccess(string result);
    /// <summary>
    /// Receives the ErrorState and text chosen by HandleFailRequest or HandleIAPFailRequest.
    /// </summary>
    public delegate void OnFail(ErrorState state, string failMsg);

    // Getter/Setter
    #region Getter/Setter

    protected UriBuilder BaseUriBuilder
    {
        // Returns a fresh builder on every read, so the path and query set for one request never
        // carry over to the next one.
        get { return new UriBuilder(mServerAddress); }
    }

    #endregion
    #region PrivateMethod

    /// <summary>
    /// Settings go on the static HTTPManager, so they apply to every BestHTTP request in the
    /// process, not just this class's.
    /// </summary>
    public void Init()
    {
        // Caps parallel connections to one host at 4; requests beyond that wait in BestHTTP's
        // queue.
        HTTPManager.MaxConnectionPerServer = 4;
        HTTPManager.RequestTimeout = TimeSpan.FromSeconds(10);
        HTTPManager.ConnectTimeout = TimeSpan.FromSeconds(10);

        // Runs after the limits are set so the name upload already uses them.
        SendNameSync();
    }

    /// <summary>
    /// http请求全部取消
    /// </summary>
    public void AbortAll()
    {
        // Aborts inside the loop and clears afterwards, because removing entries while enumerating
        // Values would invalidate the enumerator.
        foreach (HTTPRequest req in _HttpRequests.Values)
        {
            req.Abort();
        }
        _HttpRequests.Clear();
    }

    /// <summary>
    /// http请求根据tag取消
    /// </summary>
    /// <param name="tag"></param>
    public void AbortRequest(string tag)
    {
        HTTPRequest req;
        // TryGetValue leaves req null for an unknown tag, so aborting a tag that is not pending
        // does nothing.
        _HttpRequests.TryGetValue(tag, out req);
        if (req != null)
        {
            req.Abort();
            _HttpRequests.Remove(tag);
        }
    }

    /// <summary>
    /// Only forgets the tag without aborting; each request callback calls it after its result has
    /// been handled.
    /// </summary>
    protected void removeRequest(string tag)
    {
        HTTPRequest req;
        _HttpRequests.TryGetValue(tag, out req);
        if (req != null)
        {
            _HttpRequests.Remove(tag);
        }
    }

    /// <summary>
    /// A tag can track only one request: the older one is aborted and removed first, so
    /// Dictionary.Add never sees a duplicate key. For example, two Leaderboard calls for event "7"
    /// share the tag "Leaderboard7", and the second cancels the first.
    /// </summary>
    protected void AddRequest(string tag, HTTPRequest request)
    {
        if (_HttpRequests.ContainsKey(tag))
        {
            AbortRequest(tag);
        }
        _HttpRequests.Add(tag, request);
    }

    /// <summary>
    /// 请求成功&& 请求失败 的处理
    /// </summary>
    private void HandleTextCallback(HTTPRequest request, HTTPResponse response, OnSuccess successCallback, OnFail failCallback)
    {
        // Disposes the response once the callbacks return; a null response, which error states can
        // produce, is allowed by using and simply skipped.
        using (response)
        {
            // Success needs both a Finished state and a success status, so a finished request that
            // carries an error status code still takes the failure branch.
            if (request.State == HTTPRequestStates.Finished && response.IsSuccess)
            {
                // Request finished successfully
                Debug.Log("Request Finished Successfully!\n" + response.DataAsText);

                // Bubble up the Text
                if (successCallback != null)
                    successCallback(response.DataAsText);
            }
            else
            {
                // The state and message mapping runs once for the default logger and again for the
                // caller, so both receive the same ErrorState and text.
                HandleFailRequest(request, response, DefaultFailHander);
                // Bubble up fail message
                if (failCallback != null)
                    HandleFailRequest(request, response, failCallback);
            }
        }
    }

    /// <summary>
    /// Only AllEvents and Leaderboard call this; the POST methods send the same client name and
    /// version inside their JSON body instead.
    /// </summary>
    private void SetHeader(HTTPRequest request)
    {
        request.AddCustomHead(KEY_CLIENT_NAME, ClientName)
            .AddCustomHead(KEY_CLIENT_VERSION, ClientVersion);
    }


    protected string ClientName
    {
        // Fixed client name sent in the header and in every POST body.
        get { return "Android_AnTBC2"; }
    }

    protected string ClientVersion
    {
        // The app's build version, so the server sees which release made the call.
        get { return Application.version; }
    }

    protected string PackageName
    {
        // The app's bundle identifier; only SyncDiamond sends it, as package_name.
        get { return Application.identifier; }
    }
    #endregion

    /// <summary>
    /// Maps a failure in two stages: first the transport state, then, only when that gives nothing
    /// specific, the server's status code.
    /// </summary>
    private void HandleFailRequest(HTTPRequest request, HTTPResponse response, OnFail failCallback)
    {
        string msg = string.Empty;
        ErrorState state = ErrorState.Unknown;
        switch (request.State)
        {
            case HTTPRequestStates.Error:
                state = ErrorState.Error;
                msg = "Request Finished with Error! " + (request.Exception != null ? (request.Exception.Message + "\n" + request.Exception.StackTrace) : "No Exception");
                break;
            case HTTPRequestStates.Aborted:
                state = ErrorState.Aborted;
                msg = "Request Aborted!";
                break;
            case HTTPRequestStates.ConnectionTimedOut:
                state = ErrorState.ConnectionTimedOut;
                msg = "Connection Timed Out!";
                break;
            case HTTPRequestStates.TimedOut:
                state = ErrorState.TimedOut;
                msg = "Processing the request Timed Out!";
                break;
            default:
                state = ErrorState.Unknown;
                msg = "Unknown Error";
                break;
        }
        // A recognized transport state, or a missing response, ends the mapping here. Only a
        // request that finished with an error status and a response reaches the status-code switch
        // below.
        if (state != ErrorState.Unknown || response == null)
        {
            if (failCallback != null)
                failCallback(state, msg);
            return;
        }

        // Example: State Finished with status 956 leaves the first switch at Unknown, the response
        // is present, and this switch picks BONUS_ALREADY_GOT_ERROR. Any code other than 955 to
        // 957 ends as Unknown.
        switch (response.StatusCode)
        {
            case 955:
                {
                    state = ErrorState.REQUEST_PARAM_ERROR;
                    msg = "game event request param error!";
                    break;
                }
            case 956:
                {
                    state = ErrorState.BONUS_ALREADY_GOT_ERROR;
                    msg = "You can't get same bonus again!";
                    break;
                }
            case 957:
                {

                    state = ErrorState.NOT_QUALIFIED_ERROR;
                    msg = "You are not qualified to get this bonus!";
                    break;
                }
            default:
                {
                    state = ErrorState.Unknown;
                    msg = "Unknown Error";
                    break;
                }
        }
        if (failCallback != null)
            failCallback(state, msg);
    }

    //默认的失败请求处理回调
    protected void DefaultFailHander(ErrorState state, string failMsg)
    {
        // Logs the message only; it is the first handler every failed text request gets.
        Debug.Log(failMsg);
    }

    #region PublicMethod
    /// <summary>
    /// 获取event列表
    /// </summary>
    /// <param name="userId"></param>
    /// <param name="successCallback"></param>
    /// <param name="failCallback"></param>
    /// <returns></returns>
    public string AllEvents(string userId, OnSuccess successCallback, OnFail failCallback = null)
    {
        // Fixed tag, so a second feed request aborts one still in flight.
        string tag = "AllEvents";
        // An empty or null userId returns the tag without sending anything, so neither callback
        // ever fires.
        if (string.IsNullOrEmpty(userId))
        {
            return tag;
        }
        var uri = BaseUriBuilder
            .Path("/tbc/game_event/event_feeds/" + userId)
            .Uri;
        HTTPRequest request = new HTTPRequest(uri, (req, resp) =>
        {
            HandleTextCallback(req, resp, (string responseText) =>
            {
                if (successCallback != null)
                    successCallback(responseText);
                // The refresh notification goes out only on success, after the caller's own
                // callback.
                PureMVC.Patterns.Facade.Instance.SendNotification("leaderboard_refresh");
            }, failCallback);
            // Runs on success and on failure alike, once handling is done, so a finished request
            // stops being tracked.
            removeRequest(tag);
        });
        SetHeader(request);
        AddRequest(tag, request);
        request.Send();
        Debug.Log("AllEvents url:" + uri);
        return tag;
    }
    //得到event的所有排行榜
    public string Leaderboard(string userId, string eventId, OnSuccess OnSuccess, OnFail failCallback = null)
    {
        // Including eventId lets leaderboards for different events load at the same time, while a
        // repeat request for the same event replaces the pending one.
        string tag = "Leaderboard" + eventId;
        if (string.IsNullOrEmpty(userId))
        {
            return tag;
        }

        var uri = BaseUriBuilder
            .Path("/tbc/game_event/leader_board/" + userId)
            .Query("event_id", eventId)
            .Uri;
        HTTPRequest request = new HTTPRequest(uri, (req, resp) =>
        {
            HandleTextCallback(req, resp, OnSuccess, failCallback);
            removeRequest(tag);
        });
        SetHeader(request);
        AddRequest(tag, request);
        request.Send();

        Debug.Log("Leaderboard url:" + uri);

        return tag;
    }
    /// <summary>
    /// 上传分数
    /// </summary>
    /// <param name="userId"></param>
    /// <param name="eventId"></param>
    /// <param name="numberPart"></param>
    /// <param name="unitPart"></param>
    /// <param name="OnSuccess"></param>
    /// <param name="failCallback"></param>
    public string PostEventData(string userId, string eventId, float numberPart, int unitPart, OnSuccess OnSuccess = null, OnFail failCallback = null)
    {
        // Unlike the GET methods, there is no empty-userId check here, so the request is always
        // sent.
        string tag = "PostEventData" + eventId;

        EventScorePostData data = new EventScorePostData();
        data.client_name = ClientName;
        data.client_version = ClientVersion;
        data.timestamp = TimeUtils.GetCurrentUTCMilliSeconds();

        data.event_id = eventId;
        // Invariant culture keeps '.' as the decimal mark on every device locale; for example
        // 12.3456f becomes "12.346", rounded to three places.
        data.score_number_part = numberPart.ToString("F3", System.Globalization.CultureInfo.InvariantCulture);
        // F0 on an int gives its plain digits with no decimals, e.g. 5 becomes "5".
        data.score_unit_part = unitPart.ToString("F0");

        // The body is serialized once, and the same string feeds both Encrpt on the URI and
        // RawData, so the two always match.
        string body = JsonMapper.ToJson(data);
        Debug.Log("body:" + body);
        var uri = BaseUriBuilder
            .Path("/tbc/game_event/update_score/" + userId)
            .Encrpt(body)
            .Uri;
        Debug.Log("PostEventData url:" + uri);
        // POST with no SetHeader call; the client name and version travel in the JSON body
        // instead.
        HTTPRequest request = new HTTPRequest(uri, HTTPMethods.Post, (req, resp) =>
        {
            HandleTextCallback(req, resp, OnSuccess, failCallback);
            removeRequest(tag);
        });
        // The JSON text is sent as UTF-8 bytes in the request body.
        request.RawData = System.Text.Encoding.UTF8.GetBytes(body);
        request.AddCustomHead("Content-Type", "application/json");

        AddRequest(tag, request);
        request.Send();
        return tag;
    }

    public string ClaimEventReward(string userId, string eventId, OnSuccess OnSuccess = null, OnFail failCallback = null)
    {
        // Tagged per event, so reward claims for different events do not cancel each other.
        string tag = "ClaimEventReward" + eventId;

        EventRewardPostData data = new EventRewardPostData();
        data.client_name = ClientName;
        data.client_version = ClientVersion;
        data.timestamp = TimeUtils.GetCurrentUTCMilliSeconds();
        data.event_id = eventId;

        string body = JsonMapper.ToJson(data);
        Debug.Log("body:" + body);
        var uri = BaseUriBuilder
            .Path("/tbc/game_event/get_leader_board_reward/" + userId)
            .Encrpt(body)
            .Uri;
        Debug.Log("ClaimEventReward url:" + uri);
        HTTPRequest request = new HTTPRequest(uri, HTTPMethods.Post, (req, resp) =>
        {
            HandleTextCallback(req, resp, OnSuccess, failCallback);
            removeRequest(tag);
        });
        request.RawData = System.Text.Encoding.UTF8.GetBytes(body);
        request.AddHeader("Content-Type", "application/json");
        AddRequest(tag, request);
        request.Send();
        return tag;
    }

    public string BindSNSService(string userId, string snsplatform, string authToken, OnSuccess OnSuccess = null, OnFail failCallback = null)
    {
        // Fixed tag, so only one bind request can be pending at a time.
        string tag = "BindSNSService";

        SnsBindPostData data = new SnsBindPostData();
        data.client_name = ClientName;
        data.client_version = ClientVersion;
        data.sns_name = snsplatform;
        data.timestamp = TimeUtils.GetCurrentUTCMilliSeconds();
        data.action = "bind_sns_account";
        data.auth_token = authToken;

        string body = JsonMapper.ToJson(data);
        // Logs only the platform name, so the auth token in the body is not written to the log.
        Debug.Log("body: sns_name=" + snsplatform);
        var uri = BaseUriBuilder
            .Path("/user/" + userId)
            .Encrpt(body)
            .Uri;
        Debug.Log("BindSNSService url:" + uri);
        HTTPRequest request = new HTTPRequest(uri, HTTPMethods.Post, (req, resp) =>
        {
            HandleTextCallback(req, resp, OnSuccess, failCallback);
            removeRequest(tag);
        });
        request.RawData = System.Text.Encoding.UTF8.GetBytes(body);
        request.AddHeader("Content-Type", "application/json");
        AddRequest(tag, request);
        request.Send();
        return tag;
    }

    /// <summary>
    /// Sends action "update_user" with a nested user object that carries only user_name.
    /// </summary>
    public string UploadUserName(string userId, string newName, OnSuccess OnSuccess, OnFail failCallback = null)
    {
        string tag = "UploadUserName";

        UserInfoPostData data = new UserInfoPostData();
        data.client_name = ClientName;
        data.client_version = ClientVersion;

        data.timestamp = TimeUtils.GetCurrentUTCMilliSeconds();
        data.action = "update_user";
        EventUserInfo user = new EventUserInfo();
        user.user_name = newName;
        data.user = user;

        string body = JsonMapper.ToJson(data);
        Debug.Log("body:" + body);
        var uri = BaseUriBuilder
            .Path("/user/" + userId)
            .Encrpt(body)
            .Uri;
        Debug.Log("UploadUserName url:" + uri);
        HTTPRequest request = new HTTPRequest(uri, HTTPMethods.Post, (req, resp) =>
        {
            HandleTextCallback(req, resp, OnSuccess, failCallback);
            removeRequest(tag);
        });
        request.RawData = System.Text.Encoding.UTF8.GetBytes(body);
        request.AddHeader("Content-Type", "application/json");
        AddRequest(tag, request);
        request.Send();
        return tag;
    }

    /// <summary>
    /// Called from Init, so a rename that earlier failed to upload is retried on the next start.
    /// </summary>
    public void SendNameSync()
    {

        // Uploads only while the NameNeedSync flag is set; otherwise it just falls through to the
        // confirmation flag below.
        if (CommonNativaDataManager.Instance.NameNeedSync)
        {
            string id = UserDataManager.Instance.GetUserId();
            string oldName = CommonNativaDataManager.Instance.OldName;
            string newName = UserDataManager.Instance.UserName;
            // The success callback clears the flag. With a null OnFail, a failure is only logged
            // by the default handler and leaves the flag set for the next retry.
            NetworkManager.Instance.UploadUserName(id, newName, (string resp) =>
             {
                 CommonNativaDataManager.Instance.NameNeedSync = false;
             }, null);
        }
        // Set as soon as the upload is started, without waiting for its result, and even when no
        // upload was needed.
        CommonNativaDataManager.Instance.HasComfirmName = true;
    }

    /// <summary>
    /// Lets the purchase success path hand back the product id and the diamond count together with
    /// the server text.
    /// </summary>
    public delegate void IAPSuccess(string result, string productID, int diamondNum);
    /// <summary>
    /// Tagged per product, so a second sync for the same product aborts the first while it is still
    /// pending.
    /// </summary>
    public string SyncDiamond(int diamondNum, UnityEngine.Purchasing.Product product, PurchaseManager mPurchaseManager, IAPSuccess successCallback, OnFail failCallback)
    {
        string tag = "SyncDaimond" + product.definition.id;

        DiamondPostData data = new DiamondPostData();
        data.client_name = ClientName;
        data.client_version = ClientVersion;

        data.timestamp = TimeUtils.GetCurrentUTCMilliSeconds();
        data.product_id = product.definition.id;
        data.package_name = PackageName;
        // The store receipt JSON is parsed into IAPReceipt to pull out the purchase token, and the
        // raw receipt itself is also sent as purchase_data.data.
        IAPReceipt receipt = LitJson.JsonMapper.ToObject<IAPReceipt>(product.receipt);
        data.purchase_token = receipt.GetPurchaseToken();
        data.language = Application.systemLanguage.ToString();
        data.price = product.metadata.localizedPriceString;
        DiamondPostData.PurchaseData purchaseData = new DiamondPostData.PurchaseData();
        purchaseData.udid = product.definition.id;
        // Always sent as the string "false", not as a JSON boolean.
        purchaseData.is_sandbox = "false";
        purchaseData.data = product.receipt;

        Debug.Log("ymym product.receipt decode : " + receipt.GetPurchaseToken());
        string ss = "YOUR_SERVER_SECRET" + purchaseData.data + purchaseData.udid + purchaseData.is_sandbox;
        purchaseData.sec = BestHTTP.Extensions.Extensions.CalculateMD5Hash(ss);

        data.purchase_data = purchaseData;

        string body = JsonMapper.ToJson(data);
        var uri = BaseUriBuilder
            .Path("/tbc/shop/purchase/" + CommonNativaDataManager.Instance.UserID)
            .Encrpt(body)
            .Uri;
        HTTPRequest request = new HTTPRequest(uri, HTTPMethods.Post, (req, resp) =>
        {
            // Product id, diamond count and the Product object are captured here so the handler
            // can credit the purchase and report it.
            HandleIAPCallback(req, resp, successCallback, failCallback, product.definition.id, diamondNum,product);
            removeRequest(tag);
        });
        request.RawData = System.Text.Encoding.UTF8.GetBytes(body);
        Debug.Log("zczcIAP postBody : " + body);
        Debug.Log("zczcIAP CurrentUri : " + request.CurrentUri);
        request.AddCustomHead("Content-Type", "application/json");
        AddRequest(tag, request);
        request.Send();
        return tag;
    }

    /// <summary>
    /// A successful request first credits the purchase through the caller's callback, then reports
    /// the price, currency and diamond count to several analytics loggers.
    /// </summary>
    private void HandleIAPCallback(HTTPRequest request, HTTPResponse response, IAPSuccess iapSuccessCallback, OnFail failCallback, string productID, int diamondNum,UnityEngine.Purchasing.Product product)
    {
        using (response)
        {
            if (request.State == HTTPRequestStates.Finished && response.IsSuccess)
            {
                // Request finished successfully
                Debug.Log("zczcIAP : Request Finished Successfully!\n" + response.DataAsText);

                // Bubble up the Text
                if (iapSuccessCallback == null)
                    throw new Exception("IapSuccessCallback should not be null,diamond should add to user");

                // Runs before any analytics call, so the caller's crediting is not held up by the
                // reporting below.
                iapSuccessCallback(response.DataAsText, productID, diamondNum);
                // localizedPrice is cast to double for every reporting call; the currency code
                // comes from the same product metadata.
                AppsFlyerLogger.TrackingInAppEvents("buydiamond", (double)product.metadata.localizedPrice, product.metadata.isoCurrencyCode.ToString(),diamondNum);
                FacebookLogger.LogPurchase(productID, (double)product.metadata.localizedPrice, product.metadata.isoCurrencyCode.ToString(), (double)diamondNum);
                EventLogger.Instance.buyDiamond((double)product.metadata.localizedPrice, diamondNum);
                Debug.Log("ymym buy " + product.metadata.isoCurrencyCode.ToString() + " " + (double)product.metadata.localizedPrice + "  " + diamondNum);

                AdReportUtil.ReportIap((double)product.metadata.localizedPrice, product.metadata.localizedTitle, product.metadata.isoCurrencyCode.ToString(), productID);
            }
            else
            {
                Debug.Log("zczcIAP RequestFail");
                // Log an error
                Debug.Log("zczcIAP : Request Finished failed!\n" + (response != null ? response.DataAsText : string.Empty));

                // Same two-pass dispatch as HandleTextCallback: the default log first, then the
                // caller's OnFail.
                HandleIAPFailRequest(request, response, DefaultFailHander);
                // Bubble up fail message
                if (failCallback != null)
                    HandleIAPFailRequest(request, response, failCallback);
            }
        }
    }

    /// <summary>
    /// Maps only the transport state and never reads status codes. For example, a Finished request
    /// with status 956 is reported here as Unknown with "Unknown Error".
    /// </summary>
    private void HandleIAPFailRequest(HTTPRequest request,
           HTTPResponse response, OnFail failCallback)
    {
        Debug.Log("zczcIAP response.Message : " + (response != null ? response.Message : string.Empty));

        string msg = string.Empty;
        ErrorState state = ErrorState.Unknown;
        switch (request.State)
        {
            case HTTPRequestStates.Error:
                state = ErrorState.Error;
                msg = "Request Finished with Error! " + (request.Exception != null ? (request.Exception.Message + "\n" + request.Exception.StackTrace) : "No Exception");
                break;
            case HTTPRequestStates.Aborted:
                state = ErrorState.Aborted;
                msg = "Request Aborted!";
                break;
            case HTTPRequestStates.ConnectionTimedOut:
                state = ErrorState.ConnectionTimedOut;
                msg = "Connection Timed Out!";
                break;
            case HTTPRequestStates.TimedOut:
                state = ErrorState.TimedOut;
                msg = "Processing the request Timed Out!";
                break;
            default:
                state = ErrorState.Unknown;
                msg = "Unknown Error";
                break;
        }
        if (failCallback != null)
            failCallback(state, msg);
    }

    /// <summary>
    /// Builds the body by hand with JsonData and nests the caller's data object unchanged under its
    /// own key.
    /// </summary>
    public string PostAppFlyerInfo(string userId, LitJson.JsonData appFlyerData, OnSuccess onSuccess, OnFail onFail = null)
    {
        string tag = "PostAppFlyerInfo";
        // An empty userId returns the tag without sending, as in AllEvents.
        if (string.IsNullOrEmpty(userId))
        {
            return tag;
        }

        JsonData jsonData = new JsonData();
        jsonData["client_name"] = ClientName;
        jsonData["client_version"] = ClientVersion;
        // Timestamp in UTC milliseconds, the same clock used by the typed POST bodies.
        jsonData["timestamp"] = TimeUtils.GetCurrentUTCMilliSeconds();
        jsonData["appsflyer_info"] = appFlyerData;
        jsonData["action"] = "update_appsflyer_info";

        string body = jsonData.ToJson();
        Debug.Log("PostAppFlyerInfo body: " + body);
        var uri = BaseUriBuilder
            .Path("/user/" + userId)
            .Encrpt(body)
            .Uri;
        Debug.Log("PostAppFlyerInfo uri: " + uri);
        HTTPRequest request = new HTTPRequest(uri, HTTPMethods.Post, (req, resp) =>
        {
            HandleTextCallback(req, resp, onSuccess, onFail);
            removeRequest(tag);
        });
        request.RawData = System.Text.Encoding.UTF8.GetBytes(body);
        request.AddHeader("Content-Type", "application/json");
        AddRequest(tag, request);
        request.Send();
        return tag;
    }

    /// <summary>
    /// Uses the same "update_user" action as UploadUserName, but the nested user object carries
    /// only category.
    /// </summary>
    public string UpdateUserInfo(string userId, string category, OnSuccess onSuccess, OnFail onFail = null)
    {
        string tag = "UpdateUserInfo";
        if (string.IsNullOrEmpty(userId))
        {
            return tag;
        }

        JsonData jsonData = new JsonData();
        jsonData["client_name"] = ClientName;
        jsonData["client_version"] = ClientVersion;
        jsonData["timestamp"] = TimeUtils.GetCurrentUTCMilliSeconds();
        jsonData["action"] = "update_user";
        // The inner JsonData is created first, so the next line fills a nested object and the body
        // ends up as {"user":{"category":...}}.
        jsonData["user"] = new JsonData();
        jsonData["user"]["category"] = category;

        string body = jsonData.ToJson();
        Debug.Log("UpdateUserInfo Network body " + body); 
        var uri = BaseUriBuilder
            .Path("/user/" + userId)
            .Encrpt(body)
            .Uri;
        Debug.Log("UpdateUserInfo Network url:" + uri);       
        HTTPRequest request = new HTTPRequest(uri, HTTPMethods.Post, (req, resp) =>
        {
            HandleTextCallback(req, resp, onSuccess, onFail);
            // Clears the fixed tag once the result is handled, so the next profile update starts
            // with no pending entry.
            removeRequest(tag);
        });
        request.RawData = System.Text.Encoding.UTF8.GetBytes(body);
        request.AddHeader("Content-Type", "application/json");
        AddRequest(tag, request);
        request.Send();
        return tag;
    }
    #endregion
}
