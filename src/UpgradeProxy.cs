/*
 * Keeps the upgrade shop's offer and purchase state for money upgrades and angel upgrades, built
 * from ModelManager table data and from purchase records saved as JSON in NativeDataManager. The
 * constructor loads the saved records, and the offer dictionaries are built lazily on the first
 * list request, skipping every id already recorded. Purchases go through AddUpgradeRecord or
 * AddUpradeAngelRecord, which record the id, remove it from the offer dictionary and rewrite the
 * saved JSON, so the next GetShow call returns only the remaining offers, at most onePageCount of
 * them. Affordability flags and description text are stored on the view models themselves.
 */
using System;
using System.Collections.Generic;
using LitJson;
using PureMVC.Patterns;
using UnityEngine;

public class UpgradeProxy : Proxy
{
    /// <summary>
    /// Hides the base NAME; it is the key that callers pass to Facade.RetrieveProxy.
    /// </summary>
    public new const string NAME = "UpgradeProxy";

    /// <summary>
    /// Business id for an upgrade that applies to every product: ProductIsLocked treats it as
    /// unlocked, and descriptions use the all-product text.
    /// </summary>
    public const int ALL_INDUSTRY_ID = 99;

    public enum UpgradeType
    {
        PRODUCT_TYPE = 1,
        ANGEL_TYPE
    }
    public enum UpgradeAngelType
    {
        PROFIT_TYPE = 1,
        EFFECTIVENESS,
        ADD_PRODUCT
    }
    /// <summary>
    /// Business id 0 marks an upgrade that raises the angel bonus rather than a product's profit;
    /// ProductIsLocked treats it as unlocked.
    /// </summary>
    public const int ANGEL_TYPE_ID = 0;
    //每页显示数量
    public const int onePageCount = 15;

    //升级展示List
    List<UpgradeViewModel> showUpgradeViewList;
    //天使升级展示List
    List<UpgradeAngelViewModel> showUpgradeAngelViewList;
    //文字描述Dic
    Dictionary<string, string> descriptionDic;
    //用户products列表
    List<UserProductModel> productModelList;
    //本地升级数据，真实数据库数据
    Dictionary<int, UpgradeViewModel> localUpgradeDic;
    /// <summary>
    /// Angel offers not yet bought, keyed by id; it stays null until UpdateLocalAngelList first
    /// builds it.
    /// </summary>
    Dictionary<int, UpgradeAngelViewModel> localAngelUpgradeDic;

    /// <summary>
    /// Saved money-upgrade purchases keyed by id; only the first record for an id is kept.
    /// </summary>
    Dictionary<int, UserUpgradeModel> upgradeRecordDic;
    //天使升级购买记录
    List<int> upgradeAngelRecord;
    //第一次购买升级
    List<int> upgradeIsFirstBuy;

    /// <summary>
    /// Watched ids are kept only in memory and never written to saved data.
    /// </summary>
    List<int> upgradeHasWatchedIds;
    List<int> upgradeAngelHasWatchedIds;

    /// <summary>
    /// Table data, loaded from ModelManager on first use and then kept.
    /// </summary>
    List<UpgradeAngelModel> totalAngelList;
    List<UpgradeModel> totalUpgradeModel;
    public UpgradeProxy(): base (NAME)
    {
        this.showUpgradeViewList = new List<UpgradeViewModel>();
        this.showUpgradeAngelViewList = new List<UpgradeAngelViewModel>();
        this.descriptionDic = Singleton<ModelManager>.Instance.GetDescriptionDic();
        // A new list over the user's main products at construction time; descriptions and lock
        // checks index it by business id minus one.
        this.productModelList = new List<UserProductModel>(Singleton<UserDataManager>.Instance.UserData.mainList);

        this.upgradeHasWatchedIds = new List<int>();
        this.upgradeAngelHasWatchedIds = new List<int>();

        // Records must load before any offer dictionary is built, because building skips every
        // recorded id.
        InitUpgradeRecordDic();
        InitAngelRecordDic();
    }

    void InitUpgradeRecordDic()
    {
        upgradeRecordDic = new Dictionary<int, UserUpgradeModel>();
        //根据本地数据互相匹配，过滤掉已经购买的
        string UpgradeDataJson = Singleton<NativeDataManager>.Instance.UpgradeData;
        // A null or empty saved string leaves the dictionary empty; duplicate ids in the JSON keep
        // their first entry.
        if (!String.IsNullOrEmpty(UpgradeDataJson))
        {
            List<UserUpgradeModel> jsonUpgradeList =
                new List<UserUpgradeModel>(JsonMapper.ToObject<UserUpgradeModel[]>(UpgradeDataJson));
            foreach (UserUpgradeModel userUpgrade in jsonUpgradeList)
            {
                if (!upgradeRecordDic.ContainsKey(userUpgrade.id))
                {
                    upgradeRecordDic.Add(userUpgrade.id, userUpgrade);
                }
            }
        }
    }
    void InitAngelRecordDic()
    {
        upgradeAngelRecord = new List<int>();
        string upgradeAngelData = Singleton<NativeDataManager>.Instance.UpgradeAngelRecord;
        if (!String.IsNullOrEmpty(upgradeAngelData))
        {
            // Replaces the empty list with the parsed one, so duplicates in the saved JSON are
            // kept as they are.
            upgradeAngelRecord = JsonMapper.ToObject<List<int>>(upgradeAngelData);
        }
    }

    //添加升级记录
    public void AddUpgradeRecord(int id, UserUpgradeModel userUpgrade)
    {
        // Expects localUpgradeDic to be built already by GetTotalUpgradeList, since it is read
        // below without a null check.
        if (!upgradeRecordDic.ContainsKey(id))
        {
            upgradeRecordDic.Add(id, userUpgrade);
        }
        if (localUpgradeDic.ContainsKey(id))
        {
            localUpgradeDic.Remove(id);
        }
        // The whole record set is saved every time as a JSON array, the same shape that
        // InitUpgradeRecordDic reads back.
        UserUpgradeModel[] modelArray = new UserUpgradeModel[upgradeRecordDic.Count];
        upgradeRecordDic.Values.CopyTo(modelArray, 0);
        Singleton<NativeDataManager>.Instance.UpgradeData = JsonMapper.ToJson(modelArray);
    }
    //添加天使升级记录
    public void AddUpradeAngelRecord(int id)
    {
        if (!upgradeAngelRecord.Contains(id))
        {
            upgradeAngelRecord.Add(id);
        }

        // Like AddUpgradeRecord, this expects the angel offer dictionary to be built already.
        if (localAngelUpgradeDic.ContainsKey(id))
        {
            localAngelUpgradeDic.Remove(id);
        }

        Singleton<NativeDataManager>.Instance.UpgradeAngelRecord = JsonMapper.ToJson(upgradeAngelRecord);
    }

    //第一次购买升级
    public List<int> UpgradeIsFirstBuy
    {
        get 
        {
            // Each read reloads the saved JSON when it is not empty, so the result follows the
            // saved state; with nothing saved it returns the cached list or a new empty one.
            if (upgradeIsFirstBuy == null)
            {
                upgradeIsFirstBuy = new List<int>();
            }
            string upgradeIsFirstBuyJson = Singleton<NativeDataManager>.Instance.UpgradeIsFirstBuy;
            if (!String.IsNullOrEmpty(upgradeIsFirstBuyJson))
            {
                upgradeIsFirstBuy = JsonMapper.ToObject<List<int>>(upgradeIsFirstBuyJson);
            }
            return upgradeIsFirstBuy;
        }
        set
        {
            // A null value is ignored; the value is only saved, and the next get reads it back
            // from storage.
            if (value != null)
            {
                Singleton<NativeDataManager>.Instance.UpgradeIsFirstBuy = JsonMapper.ToJson(value);
            }
        }
    }

    public List<int> UpgradeHasWatchedIds
    {
        get { return upgradeHasWatchedIds; }
    }

    public void AddUpgradeHasWatchedId(int id)
    {
        if (!upgradeHasWatchedIds.Contains(id))
        {
            upgradeHasWatchedIds.Add(id);
        }
    }

    public List<int> UpgradeAngelHasWatchedIds
    {
        get { return upgradeAngelHasWatchedIds; }
    }

    public void AddAngelHasWatchedIds(int id)
    {
        if (!upgradeAngelHasWatchedIds.Contains(id))
        {
            upgradeAngelHasWatchedIds.Add(id);
        }
    }

    public List<UpgradeViewModel> GetShowUpgradeViewList()
    {
        // The same list instance is cleared and refilled on every call, so a caller holding an
        // earlier result sees it change; entries come in dictionary enumeration order.
        showUpgradeViewList.Clear();
        //显示多少个模型
        int total = 0;
        foreach (var upgradeModel in GetTotalUpgradeList().Values)
        {
            if (total >= onePageCount)
                break;
            total++;
            showUpgradeViewList.Add(upgradeModel);
        }
        return showUpgradeViewList;
    }

    public List<UpgradeAngelViewModel> GetShowUpgradeAngelViewList()
    {
        showUpgradeAngelViewList.Clear();
        //显示多少个模型
        int total = 0;
        foreach (var upgradeModel in UpdateLocalAngelList().Values)
        {
            if (total >= onePageCount)
                break;
            total++;
            // The lock is recomputed from claimed angels and the target product's lock, as when the
            // dictionary was built.
            upgradeModel.islocked = !Singleton<UserDataManager>.Instance.GetClaimedAngleNum().isBiggerThan(upgradeModel.price) || ProductIsLocked(upgradeModel.bussinessID);
            showUpgradeAngelViewList.Add(upgradeModel);
        }
        return showUpgradeAngelViewList;
    }

    /// <summary>
    /// Ids 99 and 0, and ids beyond the product list, count as unlocked; an id n from 1 to the list
    /// count reads element n - 1, so id 3 uses element 2's Locked flag.
    /// </summary>
    public bool ProductIsLocked(int bussinessID)
    {
        UserProductModel productModel = new UserProductModel();
        if (bussinessID == ALL_INDUSTRY_ID)
        { 
            productModel.Locked = false;
        }
        else if (bussinessID == ANGEL_TYPE_ID)
        {
            productModel.Locked = false;

        }
        else if (bussinessID <= productModelList.Count)
        {
            productModel = productModelList[bussinessID - 1];
        }
        else
        {
            productModel.Locked = false;
        }
        return productModel.Locked;
    }

    //解析表格数据，匹配用户购买记录
    private Dictionary<int, UpgradeViewModel> GetTotalUpgradeList()
    {
        //读取表格数据
        if (totalUpgradeModel == null)
        {
            totalUpgradeModel = Singleton<ModelManager>.Instance.GetUpgradeList();
        }

        // Built only once; purchases then remove entries from it, so it is never rebuilt from the
        // table and bought offers don't return.
        if (localUpgradeDic == null)
        {
            localUpgradeDic = new Dictionary<int, UpgradeViewModel>();
            foreach (var upgradeModel in totalUpgradeModel)
            {
                if (upgradeRecordDic.ContainsKey(upgradeModel.id))
                    continue;
                UpgradeViewModel upgradeViewModel = new UpgradeViewModel();
                upgradeViewModel.id = upgradeModel.id;
                upgradeViewModel.profit = upgradeModel.profit;
                upgradeViewModel.price = upgradeModel.price;
                upgradeViewModel.bussiness_id = upgradeModel.bussinessId;
                upgradeViewModel.type = upgradeModel.type;

                // islocked is set at build time only; UpdateAllUpgrdeAfford refreshes it later.
                UpdateUpgradeAfford(upgradeViewModel);
                InitUpgradeDescription(upgradeViewModel);
                localUpgradeDic.Add(upgradeViewModel.id, upgradeViewModel);
            }
        }
        return localUpgradeDic;
    }


    public void UpdateAllUpgrdeAfford()
    {
        // Does nothing until GetTotalUpgradeList has built the dictionary.
        if (localUpgradeDic == null)
            return;
        foreach (var upgradeViewModel in localUpgradeDic.Values)
        {
            UpdateUpgradeAfford(upgradeViewModel);
        }
    }
    void UpdateUpgradeAfford(UpgradeViewModel viewModel)
    {
        // Unlocked only when money is bigger than the price and the target product isn't locked.
        if (Singleton<UserDataManager>.Instance.GetUserMoney().isBiggerThan(viewModel.price) && !ProductIsLocked(viewModel.bussiness_id))
        {
            viewModel.islocked = false;
        }
        else
        {
            viewModel.islocked = true;
        }
    }

    Dictionary<int, UpgradeAngelViewModel> UpdateLocalAngelList()
    {
        if (totalAngelList == null)
        {
            totalAngelList = Singleton<ModelManager>.Instance.GetUpgradeAngelList();
        }
        if (localAngelUpgradeDic == null)
        {
            localAngelUpgradeDic = new Dictionary<int, UpgradeAngelViewModel>();
            foreach (var upgradeAngelModel in totalAngelList)
            {
                if (upgradeAngelRecord.Contains(upgradeAngelModel.id))
                    continue;
                UpgradeAngelViewModel upgradeAngelViewModel = new UpgradeAngelViewModel();
                upgradeAngelViewModel.id = upgradeAngelModel.id;
                upgradeAngelViewModel.profit = upgradeAngelModel.profit;
                upgradeAngelViewModel.price = upgradeAngelModel.price;
                upgradeAngelViewModel.type = upgradeAngelModel.type;
                upgradeAngelViewModel.bussinessID = upgradeAngelModel.BussinessID;

                // Angel offers use claimed angels, not money, as the balance checked against the
                // price.
                if (Singleton<UserDataManager>.Instance.GetClaimedAngleNum().isBiggerThan(upgradeAngelViewModel.price) && !ProductIsLocked(upgradeAngelViewModel.bussinessID))
                {
                    upgradeAngelViewModel.islocked = false;
                }
                else
                {
                    upgradeAngelViewModel.islocked = true;
                }
                InitAngelUpgradeDescription(upgradeAngelViewModel);
                localAngelUpgradeDic.Add(upgradeAngelViewModel.id, upgradeAngelViewModel);
            }
        }
        return localAngelUpgradeDic;
    }
    void InitUpgradeDescription(UpgradeViewModel upgradeViewModel)
    {
        // PRODUCT_TYPE with id 99 uses the "upgrade_angel_profit" template with profit; other ids
        // fill in the product name at index id - 1 and then profit. ANGEL_TYPE uses
        // "upgrade_effectiveness", and any other type leaves the description unset.
        switch (upgradeViewModel.type)
        {
            case (int)UpgradeType.PRODUCT_TYPE:
                if (upgradeViewModel.bussiness_id == ALL_INDUSTRY_ID)
                {
                    upgradeViewModel.description = string.Format(descriptionDic["upgrade_angel_profit"], upgradeViewModel.profit);
                }
                else
                {
                    upgradeViewModel.description = string.Format(descriptionDic["upgrade_profit"],
                        productModelList[upgradeViewModel.bussiness_id - 1].name, upgradeViewModel.profit);

                }
                break;
            case (int)UpgradeType.ANGEL_TYPE:
                upgradeViewModel.description = string.Format(descriptionDic["upgrade_effectiveness"], upgradeViewModel.profit);
                break;
        }
    }
    void InitAngelUpgradeDescription(UpgradeAngelViewModel upgradeAngelViewModel)
    {
        // Same scheme for angel offers; ADD_PRODUCT passes profit before the product name, so its
        // template takes the arguments in that order.
        switch (upgradeAngelViewModel.type)
        {
            case (int)UpgradeAngelType.PROFIT_TYPE:
                if (upgradeAngelViewModel.bussinessID == ALL_INDUSTRY_ID)
                {
                    upgradeAngelViewModel.description = string.Format(descriptionDic["upgrade_angel_profit"], upgradeAngelViewModel.profit);
                }
                else
                {
                    upgradeAngelViewModel.description = string.Format(descriptionDic["upgrade_profit"],
                        productModelList[upgradeAngelViewModel.bussinessID - 1].name, upgradeAngelViewModel.profit);

                }
                break;
            case (int)UpgradeAngelType.EFFECTIVENESS:
                upgradeAngelViewModel.description = string.Format(descriptionDic["upgrade_angle_effectiveness"], upgradeAngelViewModel.profit);
                break;
            case (int)UpgradeAngelType.ADD_PRODUCT:
                upgradeAngelViewModel.description = string.Format(descriptionDic["upgrade_angel_add_product"],
                    upgradeAngelViewModel.profit,  productModelList[upgradeAngelViewModel.bussinessID - 1].name);
                break;
        }
    }

    ~UpgradeProxy()
    {
    }
}
