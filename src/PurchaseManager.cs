/*
 * Wraps Unity IAP around the game's remote product configuration. InitIap collects product ids
 * from the remote config and the cached special offer, registers them all as consumables, and
 * starts store initialization with this object as the listener. Once OnInitialized stores the
 * controller, OnPurchaseClicked records the diamond count and starts the purchase. The store then
 * calls ProcessPurchase or OnPurchaseFailed, which pass the product and that stored count to the
 * callback set through SetIapResult. Receipts are checked locally with CrossPlatformValidator, and
 * outcomes are logged as analytics events.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Extension;
using UnityEngine.Purchasing.Security;
using LitJson;
public class PurchaseManager : MonoBehaviour, UnityEngine.Purchasing.IStoreListener
{
    private IStoreController controller;
    private IExtensionProvider extensions;
	private const string Text = "NetWork Error, Please retry Later!";

	/// <summary>
	/// Callback type that receives the outcome, the store product and the diamond count given to
	/// OnPurchaseClicked.
	/// </summary>
	public delegate void IAPCallBack (eIapResult result, Product product,int diamond);
	public delegate void IAPResult (eIapResult result, string Id,int diamond);

	/// <summary>
	/// cancel is reported for any store failure; validPurchaseError is reported when local receipt
	/// validation throws.
	/// </summary>
	public enum eIapResult{
		cancel,
		ok,
		validPurchaseError
	}

	private IAPCallBack iapCallBack;
    /// <summary>
    /// Set in OnPurchaseClicked before the purchase starts and passed back in every callback. A
    /// second click before the first result arrives replaces it.
    /// </summary>
    private int DiamondNumber = 0;
	private IAppleExtensions m_AppleExtensions;
    private List<string> iapBlackList = new List<string>()
    {
        "com.obvabex.tbc.special79.99",
        "com.obvabex.tbc.700diamonds",
        "com.obvabex.tbc.99.99",
        "com.superbigcapitalist.56xg0qw.diamond1500",
        "com.superbigcapitalist.56xg0qw.diamond5000",
        "com.superbigcapitalis.tbc.diamond5000"
    };
    /// <summary>
    /// Maps each product id to the price string from its config entry; if an id repeats, the last
    /// price written wins.
    /// </summary>
    private Dictionary<string, string> IapPriceList = new Dictionary<string, string>();

    public void SetIapResult(IAPCallBack iap){
		iapCallBack = iap;
	}
	void Start ()
	{

	}

	/// <summary>
	/// Gathers ids from the products, limited, wear, dial and daily offer arrays, then the Europe
	/// product and the special offer, skipping any source that is null. Ids are added as they are
	/// found, so duplicates across sources stay in the list.
	/// </summary>
	string[] InitIapList ()
	{
		List<string> res = new List<string> ();
        // With no remote config yet, this returns an empty array, so InitIap registers no
        // products.
        if (Singleton<UserDataManager>.Instance.mRemoteConfig == null)
        {
            return res.ToArray();
        }


        // Any exception, such as malformed special offer JSON, is swallowed, and the ids collected
        // before it are still returned.
        try
        {

                    RemoteConfig.products[] products = Singleton<UserDataManager>.Instance.mRemoteConfig.mProducts;
                    if (products != null)
                    {
                        foreach (var item in products)
                        {
                            res.Add(item.product_id);

                            this.IapPriceList[item.product_id] = item.price;
                        }
                    }


                    //限时促销
                    RemoteConfig.ProductTemplate[] limitedProducts = Singleton<UserDataManager>.Instance.mRemoteConfig.mLimitedProducts;
                    if (limitedProducts != null)
                    {
                        foreach (var item in limitedProducts)
                        {
                            res.Add(item.product_id);

                            this.IapPriceList[item.product_id] = item.price;
                        }
                    }

                    RemoteConfig.ProductTemplate[] wearProducts = Singleton<UserDataManager>.Instance.mRemoteConfig.mWearProducts;
                    if (wearProducts != null)
                    {
                        foreach (var item in wearProducts)
                        {
                            res.Add(item.product_id);

                            this.IapPriceList[item.product_id] = item.price;
                        }
                    }

                    RemoteConfig.ProductTemplate[] dialProducts = Singleton<UserDataManager>.Instance.mRemoteConfig.mDialProducts;
                    if (dialProducts != null)
                    {
                        foreach (var item in dialProducts)
                        {
                            res.Add(item.product_id);

                            this.IapPriceList[item.product_id] = item.price;
                        }
                    }

                    RemoteConfig.DailyOffer[] dailyoffers = Singleton<UserDataManager>.Instance.mRemoteConfig.mDailyOffer;
                    if (dailyoffers != null)
                    {
                        foreach (var item in dailyoffers)
                        {
                            res.Add(item.product_id);

                            this.IapPriceList[item.product_id] = item.price;
                        }
                    }

                    //欧盟
                    RemoteConfig.EuropeProduct europePrice = Singleton<UserDataManager>.Instance.mRemoteConfig.EuropePrice;
                    if (europePrice != null)
                    {
                        res.Add(europePrice.product_id);

                        this.IapPriceList[europePrice.product_id] = europePrice.price;
                    }


                    //特殊
                    string specialOffer = Singleton<CommonNativaDataManager>.Instance.SpecialOffer;
                    if (!string.IsNullOrEmpty(specialOffer))
                    {
                        SpecialOfferModel specialOfferModelmodel = JsonMapper.ToObject<SpecialOfferModel>(specialOffer);
                        res.Add(specialOfferModelmodel.product_id);

                        // The special offer gets a fixed price string rather than one taken from
                        // config.
                        this.IapPriceList[specialOfferModelmodel.product_id] = "$4.99";

                    }

        }
        catch (Exception ex)
        {

        }



        return res.ToArray ();


	}
    public void InitIap()
    {
        string[] values = InitIapList();
        StandardPurchasingModule module = StandardPurchasingModule.Instance();
        ConfigurationBuilder builder = ConfigurationBuilder.Instance(module);
        foreach (string item in values)
        {
            builder.AddProduct(item, ProductType.Consumable);
        }
        // Initialization is asynchronous. The result arrives through OnInitialized or
        // OnInitializeFailed, and controller stays null until then.
        UnityPurchasing.Initialize(this, builder);
    }

   
    public void OnInitialized (IStoreController controller, IExtensionProvider extensions)
	{
		this.controller = controller;
		this.extensions = extensions;
		Debug.Log ("ymym PurchaseManager   initialize!");
		// The deferred listener receives purchases that are waiting for approval; OnDeferred only
		// logs them.
		m_AppleExtensions = extensions.GetExtension<IAppleExtensions> ();
		m_AppleExtensions.RegisterPurchaseDeferredListener (OnDeferred);
		Debug.Log ("ymym Available items:");
		// Logs each purchasable product's id, metadata, transaction and receipt for debugging.
		foreach (var item in controller.products.all) {
			if (item.availableToPurchase) {

				Debug.Log ("ymym " + string.Join (" - ", new[] {
					item.definition.id,
					item.transactionID,
					item.metadata.localizedTitle,
					item.metadata.localizedDescription,
					item.metadata.isoCurrencyCode,
					item.metadata.localizedPrice.ToString (),
					item.metadata.localizedPriceString,
					item.transactionID,
					item.receipt
				}));
				Debug.Log ("\r\n");
			}
		}
    }



	public void OnInitializeFailed (InitializationFailureReason error)
	{
		Singleton<EventLogger>.Instance.LogEventTotal("iap_progress", "InitializeFailed", error.ToString());
	}


	public PurchaseProcessingResult ProcessPurchase (PurchaseEventArgs e)
	{
        Debug.Log(("ymym Purchase OK: " + e.purchasedProduct.definition.id));
        
        Debug.Log(("ymym Receipt: " + e.purchasedProduct.receipt));
        bool success = true;
		// The validator is built from the Google Play and Apple tangle data and the app's bundle
		// identifier. Only a thrown IAPSecurityException marks the receipt as invalid.
		CrossPlatformValidator validator = new CrossPlatformValidator (GooglePlayTangle.Data (), AppleTangle.Data (), Application.identifier);
		try {
			// On Google Play, result has a single product ID.
			// On Apple stores, receipts contain multiple products.
			IPurchaseReceipt[] result = validator.Validate (e.purchasedProduct.receipt);


		} catch (IAPSecurityException ex) {
			success = false;
		}

		// The failure events and the validPurchaseError callback happen only when a callback is
		// set. Without a callback, flow continues to the success logging below.
		if (iapCallBack != null) {
			if (success) {
				iapCallBack (eIapResult.ok, e.purchasedProduct,DiamondNumber);
			
			}
			else {
                Singleton<EventLogger>.Instance.LogEventTotal("iap_fake", "action", string.Format("{0}_{1}", Singleton<UserDataManager>.Instance.GetUserId(), e.purchasedProduct.receipt));
                Singleton<EventLogger>.Instance.LogEventTotal("iap_progress", "action", "invalid_" + e.purchasedProduct.definition.id);
                Singleton<EventLogger>.Instance.LogEventTotal("iap_progress", "action", "fake_" +Singleton<UserDataManager>.Instance.GetUserId()+"_"+ DiamondNumber);
                iapCallBack (eIapResult.validPurchaseError, e.purchasedProduct,DiamondNumber);

                // Complete tells the store the purchase is finished so it is not delivered again.
                // This is returned for both valid and invalid receipts.
                return PurchaseProcessingResult.Complete;

            }
		}

        Singleton<EventLogger>.Instance.LogEventTotal("iap_progress", "action", "success");


        Singleton<EventLogger>.Instance.LogEventTotal("iap_result", "action", e.purchasedProduct.definition.id);
        AppsFlyerLogger.trackEvent("buy_iap_success", "action", "1");
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed (Product item, PurchaseFailureReason r)
	{
		
		Debug.Log ("ymym Purchase failed: " + item.definition.id);
		Debug.Log ("ymym  " + r);
        if (iapCallBack != null) {
			// Every failure reason, including a user cancel, is reported as eIapResult.cancel.
			iapCallBack.Invoke (eIapResult.cancel,item,DiamondNumber);
		}
        Singleton<EventLogger>.Instance.LogEventTotal("iap_progress", "action", "failed");
        Singleton<EventLogger>.Instance.LogEventTotal("iap_progress", "failed", string.Format("{0}_{1}", item.definition.id, r));



    }

	public void OnPurchaseClicked (string productId, int diamondNumber)
    {
       
        Debug.Log("ymym OnPurchaseClicked : "+ productId + " diamond : "+ diamondNumber);
        Singleton<EventLogger>.Instance.LogEventTotal("iap_progress", "action", "clicked");

        // A null controller means initialization has not finished or has failed, so the user sees
        // a network-error toast instead.
        if (controller == null)
        {
			
			ToastUtil.ShowToast (Text);
            return;
        }

        // For an id not in the catalogue, the first catalogue product is bought instead. With an
        // empty catalogue, the unknown id is passed on unchanged.
        if (controller.products.WithID(productId) == null)
        {
            Debug.LogError("ymym No product has id " + productId);
            Singleton<EventLogger>.Instance.LogEventTotal("iap_progress", "failed", string.Format("{0}_{1}", productId, "no_product"));
            Product[] productsa = controller.products.all;
            if (productsa.Length > 0)
            {
                productId = productsa[0].definition.id;
            }

        }

        DiamondNumber = diamondNumber;
        controller.InitiatePurchase(productId);

    }

	void OnDeferred (Product item)
	{
		Debug.Log ("Purchase deferred: " + item.definition.id);
	}

	public string GetIosPurchase(Product product)
	{
		// Ignores its product argument and returns the app receipt read from a newly built Apple
		// configuration.
		ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
		string receipt = builder.Configure<IAppleConfiguration>().appReceipt;
		return receipt;
	}
}
