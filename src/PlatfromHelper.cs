using System;
using LitJson;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// The game's door to the platform: the native helper (AndroidHelper, the game being the Android build)
/// for the store page, feedback, the version and the diamond log, and Unity IAP (PurchaseManager) for
/// purchases. Set up on first use: the native helper is started and the store's catalogue is set up
/// (PurchaseManager.InitIap, from the remote config's products). A purchase the store takes and whose
/// receipt passes PurchaseManager's check is confirmed with the game server (NetworkManager.SyncDiamond);
/// then its diamonds are added and the caller gets ok. Anything else (not paid, cancelled, a receipt that
/// fails the check, the server refusing) reaches the caller as cancel and grants nothing.
/// </summary>
public class PlatfromHelper : Singleton<PlatfromHelper>
{
    public delegate void sendResult(PurchaseResult result, string id);

    public enum PurchaseResult
    {
        ok,
        cancel
    }

    private IHelperBase mHelper;
    private PurchaseManager mPurchaseManager;
    private sendResult mSender;

    public PlatfromHelper()
    {
        mHelper = Singleton<AndroidHelper>.Instance;
        mHelper.init();

        GameObject purchaseObject = new GameObject("PurchaseManager");
        UnityEngine.Object.DontDestroyOnLoad(purchaseObject);
        mPurchaseManager = purchaseObject.AddComponent<PurchaseManager>();
        mPurchaseManager.SetIapResult(HandleIapResult);
        mPurchaseManager.InitIap();
    }

    /// <summary>
    /// The player's diamonds as the game server last told them (with a purchase); null until then.
    /// </summary>
    public DiamondResponseData.UserContent UserDiamondInfo
    {
        get;
        private set;
    }

    public void PurchaseItem(string productId, int diamonds, sendResult cb)
    {
        mSender = cb;
        mPurchaseManager.OnPurchaseClicked(productId, diamonds);
    }

    private void HandleIapResult(PurchaseManager.eIapResult result, Product product, int diamond)
    {
        if (result != PurchaseManager.eIapResult.ok)
        {
            SendPurchaseResult(PurchaseResult.cancel, product.definition.id);
            return;
        }
        Singleton<NetworkManager>.Instance.SyncDiamond(diamond, product, mPurchaseManager, HandleSyncSuccess,
            (state, failMsg) =>
            {
                Debug.Log("PlatfromHelper purchase of " + product.definition.id + " not confirmed: " + failMsg);
                SendPurchaseResult(PurchaseResult.cancel, product.definition.id);
            });
    }

    private void HandleSyncSuccess(string result, string productID, int diamondNum)
    {
        DiamondResponseData response = null;
        try
        {
            response = JsonMapper.ToObject<DiamondResponseData>(result);
        }
        catch (Exception e)
        {
            Debug.Log("PlatfromHelper purchase answer unreadable: " + e.Message);
        }
        if (response == null || !response.result)
        {
            SendPurchaseResult(PurchaseResult.cancel, productID);
            return;
        }
        if (response.user != null)
        {
            UserDiamondInfo = response.user;
        }
        if (diamondNum > 0)
        {
            Singleton<UserDataManager>.Instance.AddUserDiamond("iap_" + productID, diamondNum);
        }
        SendPurchaseResult(PurchaseResult.ok, productID);
    }

    private void SendPurchaseResult(PurchaseResult result, string productId)
    {
        sendResult sender = mSender;
        mSender = null;
        if (sender != null)
        {
            sender(result, productId);
        }
    }

    /// <summary>
    /// Logs a change of the player's diamonds with the native game service.
    /// </summary>
    public void ChangeDiamond(string reason, int diamond)
    {
        DiamondChangeAction action = new DiamondChangeAction();
        action.reason = reason;
        action.diamond_count_change = diamond;
        action.timestamp = TimeUtils.GetCurrentUTCMilliSeconds();
        DiamondChangeActionList actionList = new DiamondChangeActionList();
        actionList.change_list.Add(action);
        mHelper.updateDiamond(JsonMapper.ToJson(actionList));
    }

    public void feedback()
    {
        mHelper.feedback();
    }

    public void rateUs()
    {
        mHelper.rateUsOnGooglePlay();
    }

    public string GetVersionName()
    {
        return mHelper.GetVersionName();
    }
}
