/*
 * Reports a completed in-app purchase to the game server so it can credit diamonds. SyncDiamond
 * packs client details, the store receipt and a signed purchase block into JSON. It posts that
 * JSON to a per-user purchase path whose query carries a salted hash of the same body, and hands
 * the request to AddRequest under a tag that it also returns. HandleIAPCallback then either gives
 * the response text, product id and diamond count to the success callback, or turns the request
 * state into an ErrorState and message; the tag is removed afterwards.
 */
using System;
using System.Text;
using BestHTTP;
using BestHTTP.Extensions;
using LitJson;
using Network.Extensions;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// 发送钻石
/// </summary>
public class DiamondNetwork : NetworkManager {
    /// <summary>
    /// 同步钻石
    /// </summary>
    /// <param name="diamondNum">钻石数量</param>
    /// <param name="product">产品</param>
    public string SyncDiamond(int diamondNum, Product product, IAPSuccess successCallback, OnFail failCallback)
    {
        // The tag is built from the product id, so syncs of one product that are in flight at the
        // same time share a tag. The same string goes to AddRequest, to removeRequest in the
        // callback and back to the caller.
        string tag = "SyncDaimond" + product.definition.id;

        DiamondPostData data = new DiamondPostData();
        data.client_name = ClientName;
        data.client_version = ClientVersion;
        data.timestamp = TimeUtils.GetCurrentUTCMilliSeconds();
        data.product_id = product.definition.id;
        data.package_name = PackageName;

        // The receipt is parsed only to extract the purchase token; the raw receipt text itself is
        // what goes into purchase_data.
        IAPReceipt iapReceiptData = JsonMapper.ToObject<IAPReceipt>(product.receipt);
        data.purchase_token = iapReceiptData.GetPurchaseToken();
        
        data.language = Application.systemLanguage.ToString ();

      	//商品货币价格(含货币单位，例如人民币就是￥******, 美元就是$******)
      	data.price = product.metadata.localizedPriceString ; 
        
        DiamondPostData.PurchaseData purchase = new DiamondPostData.PurchaseData();
        purchase.udid = product.definition.id;
        purchase.is_sandbox = "true";
        purchase.data = product.receipt;
        // sec is the MD5 of a fixed prefix followed by the receipt, udid and sandbox flag in that
        // order, so changing any of these fields or their order changes sec.
        string plainString = "SERVER_SECRET_PLACEHOLDER" + purchase.data + purchase.udid + purchase.is_sandbox;
        purchase.sec = plainString.CalculateMD5Hash();

        
        data.purchase_data = purchase;
        
        // The JSON is serialized once and used twice: Encrpt hashes this text into the accesskey
        // query, and the same text becomes the body. If the body changed after this point, the
        // hash and the body would no longer match.
        string snsBody = JsonMapper.ToJson(data);
  
        var postUri = BaseUriBuilder.Path("/tbc/shop/purchase/" + Singleton<CommonNativaDataManager>.Instance.UserID).Encrpt(snsBody).Uri;
        HTTPRequest request = new HTTPRequest(postUri, HTTPMethods.Post,
            (req, resp) =>
            {
                HandleIAPCallback(req, resp, successCallback, failCallback,product.definition.id,diamondNum);
                removeRequest(tag);
            });
        request.RawData = Encoding.UTF8.GetBytes(snsBody); 
        Debug.Log("cyvalioIAP postBody length : " + snsBody.Length);
        Debug.Log("cyvalioIAP CurrentUri : " + request.CurrentUri);
        request.AddCustomHead("Content-Type","application/json");
        AddRequest(tag,request);
        request.Send();
        
        return tag;
    }

    /// <summary>
    /// 请求回调
    /// </summary>
    /// <param name="request"></param>
    /// <param name="response"></param>
    private void HandleIAPCallback(HTTPRequest request, HTTPResponse response,IAPSuccess iapSuccessCallback, OnFail failCallback,string productID,int diamondNum)
    {
        // using accepts a null response and then disposes nothing. A failed request may arrive
        // without a response, as the null check in HandleIAPFailRequest allows.
        using (response)
        {
            // Both checks must pass. The else branch therefore covers transport failures and also
            // finished requests with a failing status.
            if (request.State == HTTPRequestStates.Finished && response.IsSuccess)
            {
                var dataString = response.DataAsText;
                Debug.Log("cyvalioIAP : Request Finished Successfully!\n" + dataString);
                if(iapSuccessCallback == null)
                {
                    throw (new Exception("IapSuccessCallback should not be null,diamond should add to user"));
                }
                iapSuccessCallback(dataString,productID,diamondNum);
            }
            else
            {
                Debug.Log("cyvalioIAP RequestFail");
                // DefaultFailHander is called first for every failure. A non-null caller callback
                // then receives the same state and message through a second pass.
                HandleIAPFailRequest(request,response,DefaultFailHander);
                if(failCallback != null)
                {
                    HandleIAPFailRequest(request,response,failCallback);
                }
            }
        }

    }

    /// <summary>
    /// 请求失败
    /// </summary>
    /// <param name="request"></param>
    /// <param name="response"></param>
    /// <param name="failCallback"></param>
    private void HandleIAPFailRequest(HTTPRequest request, HTTPResponse response,OnFail failCallback)
    {
        Debug.Log("cyvalioIAP response.Message : " + (response != null ? response.Message : string.Empty));
        string failMsg = string.Empty;
        ErrorState errorState = ErrorState.Unknown;

        // Each state other than these four, including Finished with a failing status, maps to
        // ErrorState.Unknown with the message "Unknown Error".
        switch (request.State)
        {
            case HTTPRequestStates.Error:
                errorState = ErrorState.Error;
                failMsg = "Request Finished with Error! " +
                          (request.Exception != null
                              ? (request.Exception.Message + "\n" + request.Exception.StackTrace)
                              : "No Exception");
                break;
            case HTTPRequestStates.Aborted:
                errorState = ErrorState.Aborted;
                failMsg = "Request Aborted!";
                break;
            case HTTPRequestStates.ConnectionTimedOut:
                errorState = ErrorState.ConnectionTimedOut;
                failMsg = "Connection Timed Out!";

                break;
            case HTTPRequestStates.TimedOut:
                errorState = ErrorState.TimedOut;
                failMsg = "Processing the request Timed Out!";
                break;
            default:
                errorState = ErrorState.Unknown;
                failMsg = "Unknown Error";
                break;
        }
        
        if(failCallback != null)
        {
            failCallback(errorState,failMsg);
        }

    }
}
