/*
 * Holds shop data for the mediators. The constructor restores the permanent income-boost record
 * from a JSON string in NativeDataManager, or starts an empty record. It also reads the first wear
 * product's id and price. The diamond and prop view lists are built on first property access, from
 * the remote config and ModelManager, and then cached, so later data changes are not picked up.
 * AddNewBoost updates the boost record, writes it back as JSON and sends "cmd_rate_changed".
 */
using System;
using System.Collections.Generic;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using LitJson;

public class ShopProxy : Proxy {
	public new const String NAME = "ShopProxy";

	private IncomeBoostSaveModel boostSaveModel;
	private List<DiamondViewModel> diamondViewModelList;
	private List<PropViewModel> propViewList;
	private string sunglassPrice;
	private string sunglassId;
	public ShopProxy():base(NAME)
	{
		InitIncomeBoost ();
		InitSunglass();
	}

	void InitIncomeBoost()
	{
		string json = Singleton<NativeDataManager>.Instance.PermanateIncomeBoost;
		if(!string.IsNullOrEmpty(json))
		{
			boostSaveModel = JsonMapper.ToObject<IncomeBoostSaveModel>(json);
		}
		else
		{
			boostSaveModel = new IncomeBoostSaveModel();
		}
	}

	void InitDiamodViewList()
	{
		diamondViewModelList = new List<DiamondViewModel>();
		// A missing config or product list leaves an empty list, which DiamondViewModelList then
		// caches and never rebuilds.
		if(Singleton<UserDataManager>.Instance.mRemoteConfig != null && Singleton<UserDataManager>.Instance.mRemoteConfig.mProducts != null)
		{
			foreach(RemoteConfig.products p in Singleton<UserDataManager>.Instance.mRemoteConfig.mProducts)
			{
				DiamondViewModel diamondViewModel = new DiamondViewModel();
				diamondViewModel.id = p.product_id;
				diamondViewModel.number = p.reward_diamonds;
				diamondViewModel.type = ConvertUtil.Str2Int(p.product_type);
				diamondViewModel.price = p.price;
				diamondViewModel.describe = p.title;
				diamondViewModel.discount = p.extra;
				diamondViewModel.product_key = p.product_key;
				diamondViewModelList.Add(diamondViewModel);
			}
		}
	}
    
    void InitPropViewList()
    {
        propViewList = new List<PropViewModel>();
		List<PropModel> propModelList = Singleton<ModelManager>.Instance.GetPropModelList();
		foreach(PropModel  proModel in propModelList)
		{
			PropViewModel propViewModel = new PropViewModel();
            propViewModel.SplitTime(proModel.time);
           
			propViewModel.id = proModel.id;
			propViewModel.type = proModel.type;
			propViewModel.describe = proModel.describe;
			propViewModel.rate = proModel.rate;
			propViewModel.price = proModel.price;
			// Stored as a fraction: a model value of 25 becomes 0.25f, and ShopBuySuccess
			// multiplies it back by 100 for display.
			propViewModel.angelBonus =  proModel.angelBonus / 100f;
			propViewModel.dollar = proModel.dollar;
			propViewList.Add(propViewModel);
		}
	}
	private void InitSunglass()
	{
		// A null config, a null array or an empty array each throw here; the exception is logged
		// and both sunglass fields stay null.
		try{
        RemoteConfig.ProductTemplate[] wearProducts = Singleton<UserDataManager>.Instance.mRemoteConfig.mWearProducts;
		sunglassId = wearProducts[0].product_id;
		sunglassPrice = wearProducts[0].price;
		}
		catch(Exception ex)
		{
			U2.Debugger.LogError(ex.ToString());
		}
    }
	bool hasBuyItem;
	public bool HasBuyItem
	{
		get{
			return hasBuyItem;
		}
		set{
			hasBuyItem = value;
		}
	}
	
	public IncomeBoostSaveModel BoostSaveModel
	{
		get{
			return boostSaveModel;
		}
	}

	public void AddNewBoost(string id, int rate)
	{
		boostSaveModel.AddNewBoost(id, rate);
        UnityEngine.Debug.Log("AddNewBoost :" + id + rate);
		// The whole record is written back after each change, so the stored JSON always holds
		// every boost added so far.
		Singleton<NativeDataManager>.Instance.PermanateIncomeBoost = JsonMapper.ToJson(boostSaveModel);
		Facade.Instance.SendNotification("cmd_rate_changed");
	}

	public List<PropViewModel> PropViewList
	{
		get{
			// Built on first access only; later reads return the same list instance.
			if(propViewList == null)
			{
				InitPropViewList();
			}
			return propViewList;
		}
	}

	public string SungalssId
	{
		get{
			return sunglassId;
		}
	}
	
	public string SunglassPrice
	{
		get{
			return sunglassPrice;
		}
	}
    
	public List<DiamondViewModel> DiamondViewModelList
	{
		get{
			if(diamondViewModelList == null)
			{
				InitDiamodViewList();
			}
			return diamondViewModelList;
		}
	}
}
