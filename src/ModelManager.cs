/*
 * Turns CSV tables into model lists for the game: each getter loads a table through CSVLoader,
 * walks every record and, for every header, copies the matching field into a new model, ignoring
 * headers it does not know. Level-dependent tables come from the event asset bundle when
 * LevelManager reports an event level, otherwise from a folder under data/ chosen by GetDataPath.
 * Decoration, description, upgrade, manager, achievement and milestone data are cached after the
 * first load; the other getters reread their table on every call. ResetData clears the upgrade,
 * manager, achievement and milestone caches so the next request reloads them from the then-current
 * level or event source.
 */
using System;
using System.Collections.Generic;
using U2;
using UnityEngine;

public class ModelManager : Singleton<ModelManager>
{
    /// <summary>
    /// Achievement lists keyed by the id passed to GetProductAchievement, including
    /// GameConsts.ALL_INDUSTRIES; emptied by ResetData.
    /// </summary>
    private Dictionary<int, List<AchieveModel>> dicAchieveMent = new Dictionary<int, List<AchieveModel>>();
    /// <summary>
    /// Milestone lists keyed by the milestone table name passed to GetExtraMilestone; emptied by
    /// ResetData.
    /// </summary>
    private Dictionary<string, List<MilestoneModel>> dicMileStone = new Dictionary<string, List<MilestoneModel>>();

    /// <summary>
    /// Maps each TID to its EN text; null until GetDescriptionDic first loads it, and ResetData
    /// leaves it in place.
    /// </summary>
    private Dictionary<string, string> descriptionModelDic;
    /// <summary>
    /// Cached manager rows; null means not loaded yet, which is how GetManagerModelList decides to
    /// read the table and how ResetData forces a reload.
    /// </summary>
    private List<ManagerTableModel> mMangerModel;
    /// <summary>
    /// Cached upgrade rows; null means not loaded yet, the same convention as the manager cache.
    /// </summary>
    private List<UpgradeModel> mUpgradeModel;
    /// <summary>
    /// Cached decoration rows; null until GetDecorationModel first reads data/decoration, and never
    /// cleared by ResetData.
    /// </summary>
    private List<DecorationModel> mDecorationModel;

    /// <summary>
    /// Builds the decoration list from the fixed data/decoration table, which does not depend on
    /// level or event mode; a call replaces any previous list with a new one.
    /// </summary>
    private void InitDecorationModel()
    {
        mDecorationModel = new List<DecorationModel>();
        CSVLoader loader = new CSVLoader();
        var path = "data/decoration";
        CSVTable csvTable = loader.LoadCSV(path);
        foreach (CSVRecord record in csvTable.Records)
        {
            var model = new DecorationModel();
            foreach (string title in csvTable.Headers)
            {
                // Header names must match exactly, including case; a column with any other name is
                // skipped and its model field keeps its default.
                if (string.Equals(title, "id"))
                {
                    model.id = ConvertUtil.Str2Int(record.GetField(title));
                }
                else if (string.Equals(title, "event_name"))
                {
                    model.event_name = record.GetField(title);
                }
                else if (string.Equals(title, "suit_name"))
                {
                    model.suit_name = record.GetField(title);
                }
                else if (string.Equals(title, "suit_sprite_name"))
                {
                    model.suit_sprite_name = record.GetField(title);
                }
                else if (string.Equals(title, "suit_holder_name"))
                {
                    model.suit_holder_name = record.GetField(title);
                }
                else if (string.Equals(title, "badge_name"))
                {
                    model.badge_name = record.GetField(title);
                }
                else if (string.Equals(title, "badge_gold_sprite"))
                {
                    model.badge_gold_sprite = record.GetField(title);
                }
                else if (string.Equals(title, "badge_silver_sprite"))
                {
                    model.badge_silver_sprite = record.GetField(title);
                }
                else if (string.Equals(title, "badge_copper_sprite"))
                {
                    model.badge_copper_sprite = record.GetField(title);
                }
                else if (string.Equals(title, "badge_holder_name"))
                {
                    model.badge_holder_name = record.GetField(title);
                }
                else if (string.Equals(title, "event_icon"))
                {
                    model.event_icon = record.GetField(title);
                }
                else if (string.Equals(title, "suit_dressed_name"))
                {
                    model.suit_dressed_name = record.GetField(title);
                }
                else if (string.Equals(title, "currency_mark_android"))
                {
                    // The currency mark is taken from the currency_mark_android column; no other
                    // currency column is read.
                    model.currency_mark = record.GetField(title);
                }
                else if (string.Equals(title, "menu_text_color"))
                {
                    model.menu_text_color = record.GetField(title);
                }
                else if (string.Equals(title, "menu_btn_color"))
                {
                    model.menu_btn_color = record.GetField(title);
                }
                else if (string.Equals(title, "manager_text_color"))
                {
                    model.manager_text_color = record.GetField(title);
                }
                else if (string.Equals(title, "manager_hire_color"))
                {
                    model.manager_hire_color = record.GetField(title);
                }
            }

            // One model per record, so the list keeps the CSV row order.
            mDecorationModel.Add(model);
        }
    }
    /// <summary>
    /// Builds the TID-to-English lookup from data/description; only the TID and EN columns are
    /// used.
    /// </summary>
    private void InitDescriptionModel()
    {
        descriptionModelDic = new Dictionary<string, string>();
        CSVLoader loader = new CSVLoader();
        var path = "data/description";
        CSVTable csvTable = loader.LoadCSV(path);
        foreach (CSVRecord record in csvTable.Records)
        {
            var model = new DescriptionModel();
            foreach (string title in csvTable.Headers)
            {
                if (string.Equals(title, "TID"))
                {
                    model.Tid = record.GetField(title);
                }
                else if (string.Equals(title, "EN"))
                {
                    model.English = record.GetField(title);
                }
            }

            // Dictionary.Add throws on a TID that appears twice, so TIDs in the table must be
            // unique; a record without a TID value (null) also throws.
            descriptionModelDic.Add(model.Tid, model.English);
        }
    }
    /// <summary>
    /// Loads on first access and then hands back the same list instance, so a caller that edits the
    /// list edits the cache.
    /// </summary>
    public List<DecorationModel> GetDecorationModel
    {
        get
        {

            if (mDecorationModel == null)
            {
                InitDecorationModel();
            }

            return mDecorationModel;
        }
    }    
    /// <summary>
    /// Lazy like GetDecorationModel: the first call parses the table, later calls return the same
    /// dictionary instance.
    /// </summary>
    public Dictionary<string, string> GetDescriptionDic()
    {
        if (descriptionModelDic == null)
        {
            InitDescriptionModel();
        }

        return descriptionModelDic;
    }
    /// <summary>
    /// Rereads the product table on every call and returns a fresh list; on event levels the event
    /// bundle's ProductConfigAsset is used, otherwise data/&lt;level path&gt;/taptap. Every field
    /// is kept as raw text.
    /// </summary>
    public List<ProductModel> GetProductModels()
    {

        List<ProductModel> ProductModelList = new List<ProductModel>();
        CSVLoader loader = new CSVLoader();

        CSVTable csvTable;
        if (LevelManager.Instance.IsLevelEvent())
        {
            csvTable = loader.LoadCSV(Singleton<AssetBundleManager>.Instance.EventBundleModel.ProductConfigAsset);
        }
        else
        {
            // If GetCurrentLevel gives 2, a normal user loads data/2/taptap and a money user loads
            // data/MoneyUser/2/taptap.
            csvTable = loader.LoadCSV("data/" + GetDataPath() + "/taptap");
        }

        foreach (CSVRecord record in csvTable.Records)
        {
            var model = new ProductModel();
            foreach (string title in csvTable.Headers)
            {
                if (string.Equals(title, "name"))
                {
                    model.name = record.GetField(title);
                    Debug.Log("user name : " + model.name);
                }
                else if (string.Equals(title, "single"))
                {
                    model.single = record.GetField(title);
                }
                else if (string.Equals(title, "Rate"))
                {
                    model.rate = record.GetField(title);
                }
                else if (string.Equals(title, "buy_fisrt"))
                {
                    model.buy_fisrt = record.GetField(title);
                }
                else if (string.Equals(title, "time"))
                {
                    model.need_time = record.GetField(title);
                }
                else if (string.Equals(title, "id"))
                {
                    model.id = record.GetField(title);
                }
                else if (string.Equals(title, "unit2"))
                {
                    model.single_unit = record.GetField(title);
                }
                else if (string.Equals(title, "unit3"))
                {
                    model.buy_fisrt_unit = record.GetField(title);
                }
            }

            ProductModelList.Add(model);
        }

        return ProductModelList;

    }
    /// <summary>
    /// Returns the cached list for id when present; otherwise loads, caches and returns it. The key
    /// is the id alone, so a list loaded under one level or event state is reused until ResetData
    /// clears it.
    /// </summary>
    public List<AchieveModel> GetProductAchievement(int id)
    {

        if (dicAchieveMent.ContainsKey(id))
        {
            return dicAchieveMent[id];
        }

        List<AchieveModel> cachedAchievement = new List<AchieveModel>();
        CSVLoader loader = new CSVLoader();
        string pathList;
        CSVTable csvTable;
        if (LevelManager.Instance.IsLevelEvent())
        {
            // On event levels the bundle supplies the table for this id; the ALL_INDUSTRIES
            // special path below applies only outside events.
            csvTable = loader.LoadCSV(Singleton<AssetBundleManager>.Instance.EventBundleModel.ProductAchievementTextAsset(id));
        }
        else
        {
            // Example: id 3 loads data/<level path>/archieve/3, while GameConsts.ALL_INDUSTRIES
            // loads data/<level path>/archieve/all.
            if (id != GameConsts.ALL_INDUSTRIES)
            {
                pathList = "data/" + GetDataPath() + "/archieve/" + id.ToString();
            }
            else
            {
                pathList = "data/" + GetDataPath() + "/archieve/all";
            }
            csvTable = loader.LoadCSV(pathList);
        }

        foreach (CSVRecord record in csvTable.Records)
        {
            var model = new AchieveModel();
            foreach (string title in csvTable.Headers)
            {
                if (string.Equals(title, "number"))
                {

                    // Parsing through decimal accepts text with a fraction such as 1.5, using the
                    // current culture; Convert.ToInt64 then rounds to the nearest integer with
                    // halves going to even, so 2.5 becomes 2 and 3.5 becomes 4. Empty or
                    // non-numeric text throws.
                    model.need_number = Convert.ToInt64(Convert.ToDecimal(record.GetField(title)));
                }
                else if (string.Equals(title, "speed"))
                {
                    var speed = Convert.ToInt32(Convert.ToDecimal(record.GetField(title)));
                    // A zero speed is stored as 1, so a model read here never has speed 0;
                    // negative values pass through unchanged.
                    if (speed == 0)
                    {
                        speed = 1;
                    }
                    model.speed = speed;
                }
                else if (string.Equals(title, "profit"))
                {

                    var profit = Convert.ToInt64(Convert.ToDecimal(record.GetField(title)));
                    // Same rule as speed: a zero profit becomes 1, other values are kept.
                    if (profit == 0)
                    {
                        profit = 1;
                    }
                    model.profit = profit;

                }
                else if (string.Equals(title, "effect_businessID"))
                {
                    // Rounded the same way as the other decimal-parsed columns before being stored
                    // as an int.
                    model.effectBussinessId = Convert.ToInt32(Convert.ToDecimal(record.GetField(title)));

                }

            }

            cachedAchievement.Add(model);
        }

        // Cached even when the table has no records, so an empty result is also reused without
        // reloading.
        dicAchieveMent[id] = cachedAchievement;
        return cachedAchievement;

    }
    /// <summary>
    /// Lazily caches the manager table; the source is the event bundle's ManagerConfigAsset on
    /// event levels, otherwise data/&lt;level path&gt;/manager.
    /// </summary>
    public List<ManagerTableModel> GetManagerModelList()
    {
        if (mMangerModel == null)
        {
            var managerModelList = new List<ManagerTableModel>();

            CSVLoader loader = new CSVLoader();

            CSVTable csvTable;
            if (LevelManager.Instance.IsLevelEvent())
            {
                csvTable = loader.LoadCSV(Singleton<AssetBundleManager>.Instance.EventBundleModel.ManagerConfigAsset);
            }
            else
            {
                var pathList = "data/" + GetDataPath() + "/manager";
                csvTable = loader.LoadCSV(pathList);
            }

            foreach (CSVRecord record in csvTable.Records)
            {
                var model = new ManagerTableModel();
                foreach (string title in csvTable.Headers)
                {
                    if (string.Equals(title, "id"))
                    {
                        // The id goes through decimal, so fractional text is rounded to the
                        // nearest integer with halves to even, while the remaining numeric columns
                        // use ConvertUtil.
                        model.id = Convert.ToInt32(Convert.ToDecimal(record.GetField(title)));
                    }
                    else if (string.Equals(title, "name"))
                    {
                        model.name = record.GetField(title);
                    }
                    else if (string.Equals(title, "price"))
                    {
                        model.originPrice = ConvertUtil.Str2Double(record.GetField(title));
                    }
                    else if (string.Equals(title, "unit"))
                    {
                        model.originPer = ConvertUtil.Str2Int(record.GetField(title));
                    }
                    else if (string.Equals(title, "type"))
                    {
                        model.type = ConvertUtil.Str2Int(record.GetField(title));
                    }
                    else if (string.Equals(title, "businessID"))
                    {
                        model.businessId = ConvertUtil.Str2Int(record.GetField(title));
                    }
                    else if (string.Equals(title, "bonus"))
                    {
                        // The bonus is parsed as double and narrowed to float, so very precise
                        // values lose digits.
                        model.bonus = (float)ConvertUtil.Str2Double(record.GetField(title));
                    }
                    else if (string.Equals(title, "price_type"))
                    {
                        model.prizeType = ConvertUtil.Str2Int(record.GetField(title));
                    }
                }
                // needMoney is built only after every column is read so it combines the final
                // originPrice and originPer; a missing price or unit column leaves that input at
                // its default of 0.
                model.needMoney = new BigNumber(model.originPrice, model.originPer);
                managerModelList.Add(model);
            }
            // Assigned only after the whole table is parsed, so if parsing throws the cache stays
            // null and the next call tries again.
            mMangerModel = managerModelList;
        }

        return mMangerModel;
    }
    /// <summary>
    /// Not cached: each call rereads the angel upgrade table from the event bundle or
    /// data/&lt;level path&gt;/upgrade_angel and returns a new list.
    /// </summary>
    public List<UpgradeAngelModel> GetUpgradeAngelList()
    {

        var upgradeAngelModelList = new List<UpgradeAngelModel>();

        CSVLoader loader = new CSVLoader();


        CSVTable csvTable;
        if (LevelManager.Instance.IsLevelEvent())
        {
            csvTable = loader.LoadCSV(Singleton<AssetBundleManager>.Instance.EventBundleModel.UpgradeAngelConfigAsset);
        }
        else
        {
            var pathList = "data/" + GetDataPath() + "/upgrade_angel";
            csvTable = loader.LoadCSV(pathList);

        }

        foreach (CSVRecord record in csvTable.Records)
        {
            var model = new UpgradeAngelModel();
            foreach (string title in csvTable.Headers)
            {
                if (string.Equals(title, "id"))
                {
                    // id, profit and type are rounded through decimal, while price, unit and
                    // businessID use ConvertUtil.
                    model.id = Convert.ToInt32(Convert.ToDecimal(record.GetField(title)));
                }
                else if (string.Equals(title, "profit"))
                {
                    model.profit = Convert.ToInt32(Convert.ToDecimal(record.GetField(title)));
                }
                else if (string.Equals(title, "type"))
                {
                    model.type = Convert.ToInt32(Convert.ToDecimal(record.GetField(title)));
                }
                else if (string.Equals(title, "price"))
                {
                    model.originPrice = ConvertUtil.Str2Double(record.GetField(title));
                }
                else if (string.Equals(title, "unit"))
                {
                    model.unit = ConvertUtil.Str2Int(record.GetField(title));
                }
                else if (string.Equals(title, "businessID"))
                {
                    model.BussinessID = ConvertUtil.Str2Int(record.GetField(title));
                }
            }

            // price is built after the header loop so it sees both originPrice and unit from this
            // record.
            model.price = new BigNumber(model.originPrice, model.unit);
            upgradeAngelModelList.Add(model);
        }

        return upgradeAngelModelList;

    }

    /// <summary>
    /// Lazily caches the upgrade table from the event bundle's UpgradeConfigAsset or data/&lt;level
    /// path&gt;/upgrade; ResetData sets the cache back to null.
    /// </summary>
    public List<UpgradeModel> GetUpgradeList()
    {
        if (mUpgradeModel == null)
        {
            var upgradeModelList = new List<UpgradeModel>();

            CSVLoader loader = new CSVLoader();

            CSVTable csvTable;
            if (LevelManager.Instance.IsLevelEvent())
            {
                csvTable = loader.LoadCSV(Singleton<AssetBundleManager>.Instance.EventBundleModel.UpgradeConfigAsset);
            }
            else
            {
                var pathList = "data/" + GetDataPath() + "/upgrade";
                csvTable = loader.LoadCSV(pathList);

            }


            foreach (CSVRecord record in csvTable.Records)
            {
                var model = new UpgradeModel();
                foreach (string title in csvTable.Headers)
                {
                    if (string.Equals(title, "id"))
                    {
                        model.id = Convert.ToInt32(Convert.ToDecimal(record.GetField(title)));
                    }
                    else if (string.Equals(title, "businessID"))
                    {
                        model.bussinessId = Convert.ToInt32(Convert.ToDecimal(record.GetField(title)));
                    }
                    else if (string.Equals(title, "profit"))
                    {
                        model.profit = Convert.ToInt32(Convert.ToDecimal(record.GetField(title)));
                    }
                    else if (string.Equals(title, "price"))
                    {
                        model.originPrize = ConvertUtil.Str2Double(record.GetField(title));
                    }
                    else if (string.Equals(title, "unit"))
                    {
                        model.originPer = ConvertUtil.Str2Int(record.GetField(title));
                    }
                    else if (string.Equals(title, "type"))
                    {
                        model.type = ConvertUtil.Str2Int(record.GetField(title));
                    }
                }
                // Combines the final originPrize and originPer of this record, the same pattern as
                // managers and angel upgrades.
                model.price = new BigNumber(model.originPrize, model.originPer);

                upgradeModelList.Add(model);
            }

            // Set only after the full table is parsed, so a failed parse leaves the cache empty
            // for a retry.
            mUpgradeModel = upgradeModelList;
        }


        return mUpgradeModel;
    }

    /// <summary>
    /// Rereads the fixed data/prop_buy table on every call; it does not depend on level or event
    /// mode.
    /// </summary>
    public List<PropModel> GetPropModelList()
    {

        var propModelList = new List<PropModel>();

        CSVLoader loader = new CSVLoader();
        var pathList = "data/prop_buy";
        CSVTable csvTable = loader.LoadCSV(pathList);
        foreach (CSVRecord record in csvTable.Records)
        {
            var model = new PropModel();
            foreach (string title in csvTable.Headers)
            {
                if (string.Equals(title, "id"))
                {
                    model.id = Convert.ToInt32(Convert.ToDecimal(record.GetField(title)));
                }
                else if (string.Equals(title, "type"))
                {
                    model.type = Convert.ToInt32(Convert.ToDecimal(record.GetField(title)));
                }
                else if (string.Equals(title, "describe"))
                {
                    model.describe = record.GetField(title);
                }
                else if (string.Equals(title, "time"))
                {
                    model.time = record.GetField(title);
                }
                else if (string.Equals(title, "rate"))
                {
                    model.rate = Convert.ToInt32(Convert.ToDecimal(record.GetField(title)));
                }
                else if (string.Equals(title, "angel bonus"))
                {
                    model.angelBonus = Convert.ToInt32(Convert.ToDecimal(record.GetField(title)));
                }
                else if (string.Equals(title, "price"))
                {
                    model.price = Convert.ToInt32(Convert.ToDecimal(record.GetField(title)));
                }
                else if (string.Equals(title, "dollar"))
                {
                    // dollar goes through decimal before double, so a written value such as 0.99
                    // keeps its fraction instead of being rounded.
                    model.dollar = Convert.ToDouble(Convert.ToDecimal(record.GetField(title)));
                }
                else if (string.Equals(title, "platform"))
                {
                    model.platform = record.GetField(title);
                }
            }

            // Rows whose platform is exactly Android, case-sensitive, are left out of the returned
            // list; every other row is kept.
            if (model.platform.Equals("Android"))
            {
                continue;
            }

            propModelList.Add(model);
        }

        return propModelList;
    }

    /// <summary>
    /// Rereads data/watch_ad_bonus on every call; the ID, rate and price columns are parsed with
    /// ConvertUtil.Str2Int.
    /// </summary>
    public List<AdBonusModel> GetBuyAdBounsList()
    {

        var claimAdList = new List<AdBonusModel>();

        CSVLoader loader = new CSVLoader();
        var pathList = "data/watch_ad_bonus";
        CSVTable csvTable = loader.LoadCSV(pathList);
        foreach (CSVRecord record in csvTable.Records)
        {
            var model = new AdBonusModel();
            foreach (string title in csvTable.Headers)
            {
                if (string.Equals(title, "ID"))
                {
                    model.id = ConvertUtil.Str2Int(record.GetField(title));
                }
                else if (string.Equals(title, "rate"))
                {
                    model.rate = ConvertUtil.Str2Int(record.GetField(title));
                }
                else if (string.Equals(title, "price"))
                {
                    // The price column becomes the model's diamond amount.
                    model.diamond = ConvertUtil.Str2Int(record.GetField(title));
                }
            }

            claimAdList.Add(model);
        }

        return claimAdList;
    }

    /// <summary>
    /// Rereads data/free_bonus on every call and returns a fresh list.
    /// </summary>
    public List<FreeBonusModel> GetFreeBonusList()
    {
        var claimBoxList = new List<FreeBonusModel>();

        CSVLoader loader = new CSVLoader();
        var pathList = "data/free_bonus";
        CSVTable csvTable = loader.LoadCSV(pathList);
        foreach (CSVRecord record in csvTable.Records)
        {
            var model = new FreeBonusModel();
            foreach (string title in csvTable.Headers)
            {
                if (string.Equals(title, "ID"))
                {
                    model.id = ConvertUtil.Str2Int(record.GetField(title));
                }
                else if (string.Equals(title, "type"))
                {
                    model.type = ConvertUtil.Str2Int(record.GetField(title));
                }
                else if (string.Equals(title, "number"))
                {
                    model.number = ConvertUtil.Str2Int(record.GetField(title));
                }
                else if (string.Equals(title, "time"))
                {
                    // The time column is stored as a whole number of minutes.
                    model.time_minutes = ConvertUtil.Str2Int(record.GetField(title));
                }
            }

            claimBoxList.Add(model);
        }

        return claimBoxList;
    }
    /// <summary>
    /// Rereads data/slots_free on every call; each row yields an id, a diamond amount and a weight.
    /// </summary>
    public List<SlotsModel> GetFreeSlotsList()
    {

        var slotsList = new List<SlotsModel>();

        CSVLoader loader = new CSVLoader();
        var pathList = "data/slots_free";
        CSVTable csvTable = loader.LoadCSV(pathList);
        foreach (CSVRecord record in csvTable.Records)
        {
            var model = new SlotsModel();
            foreach (string title in csvTable.Headers)
            {
                if (string.Equals(title, "ID"))
                {
                    model.id = ConvertUtil.Str2Int(record.GetField(title));
                }
                else if (string.Equals(title, "diamond"))
                {
                    model.diamond = ConvertUtil.Str2Int(record.GetField(title));
                }
                else if (string.Equals(title, "weight"))
                {
                    model.weight = ConvertUtil.Str2Int(record.GetField(title));
                }
            }

            slotsList.Add(model);
        }

        return slotsList;
    }


    /// <summary>
    /// Parsed exactly like GetFreeSlotsList; only the source table, data/slots_money, differs.
    /// </summary>
    public List<SlotsModel> GetGoldSlotsList()
    {
        var slotsList = new List<SlotsModel>();
        CSVLoader loader = new CSVLoader();
        var pathList = "data/slots_money";
        CSVTable csvTable = loader.LoadCSV(pathList);
        foreach (CSVRecord record in csvTable.Records)
        {
            var model = new SlotsModel();
            foreach (string title in csvTable.Headers)
            {
                if (string.Equals(title, "ID"))
                {
                    model.id = ConvertUtil.Str2Int(record.GetField(title));
                }
                else if (string.Equals(title, "diamond"))
                {
                    model.diamond = ConvertUtil.Str2Int(record.GetField(title));
                }
                else if (string.Equals(title, "weight"))
                {
                    model.weight = ConvertUtil.Str2Int(record.GetField(title));
                }
            }

            slotsList.Add(model);
        }

        return slotsList;
    }
    /// <summary>
    /// Rereads data/bottom_prop on every call and returns a fresh list.
    /// </summary>
    public List<BottomPropModel> GetBottomPropsList()
    {
        var bottomPropModelList = new List<BottomPropModel>();
        CSVLoader loader = new CSVLoader();
        var pathList = "data/bottom_prop";
        CSVTable csvTable = loader.LoadCSV(pathList);
        foreach (var record in csvTable.Records)
        {
            var model = new BottomPropModel();
            foreach (var title in csvTable.Headers)
            {
                if (string.Equals(title, "ID"))
                {
                    model.id = ConvertUtil.Str2Int(record.GetField(title));
                }
                else if (string.Equals(title, "name"))
                {
                    model.name = record.GetField(title);
                }
                else if (string.Equals(title, "time"))
                {
                    // The time column is parsed as double into hours, so fractional hours such as
                    // 0.5 are kept.
                    model.time_hour = ConvertUtil.Str2Double(record.GetField(title));
                }
                else if (string.Equals(title, "type"))
                {
                    model.type = ConvertUtil.Str2Int(record.GetField(title));
                }
                else if (string.Equals(title, "price"))
                {
                    model.price = ConvertUtil.Str2Int(record.GetField(title));
                }
            }

            bottomPropModelList.Add(model);
        }

        return bottomPropModelList;
    }

    /// <summary>
    /// Returns the cached milestone list for name when present; otherwise loads it from the event
    /// bundle or data/&lt;level path&gt;/milestone/&lt;name&gt;, caches it under name and returns
    /// it.
    /// </summary>
    public List<MilestoneModel> GetExtraMilestone(string name)
    {
        if (dicMileStone == null)
        {
            dicMileStone = new Dictionary<string, List<MilestoneModel>>();
        }

        // The key is the name only, so the level or event state at first load decides the list
        // until ResetData.
        if (dicMileStone != null && dicMileStone.ContainsKey(name))
        {
            return dicMileStone[name];
        }

        var extraMileStoneModelList = new List<MilestoneModel>();

        CSVLoader loader = new CSVLoader();


        CSVTable csvTable;
        if (LevelManager.Instance.IsLevelEvent())
        {
            csvTable = loader.LoadCSV(Singleton<AssetBundleManager>.Instance.EventBundleModel.MilestoneTextAsset(name));
        }
        else
        {
            // Example: a name N with GetCurrentLevel giving 4 loads data/4/milestone/N, or
            // data/MoneyUser/4/milestone/N for a money user.
            var pathList = "data/" + GetDataPath() + "/milestone/" + name;
            csvTable = loader.LoadCSV(pathList);
        }

        foreach (CSVRecord record in csvTable.Records)
        {
            // PhaseMileStoneData parses each row and stamps the table name on the resulting model.
            extraMileStoneModelList.Add(PhaseMileStoneData(csvTable, record, name));
        }

        dicMileStone[name] = extraMileStoneModelList;

        return extraMileStoneModelList;

    }

    /// <summary>
    /// Drops the level-dependent caches so the next upgrade, manager, achievement or milestone
    /// request reloads from the current level or event source; decoration and description data stay
    /// cached.
    /// </summary>
    public void ResetData()
    {
        mUpgradeModel = null;

        mMangerModel = null;

        dicAchieveMent.Clear();

        dicMileStone.Clear();
    }
    /// <summary>
    /// Maps one record to a MilestoneModel by switching on each header; the switch is
    /// case-sensitive, and every header besides the six known ones logs an error through Debugger
    /// while parsing continues, so one extra column logs once per row.
    /// </summary>
    private MilestoneModel PhaseMileStoneData(CSVTable csvTable, CSVRecord record, string name)
    {
        var milestone = new MilestoneModel();
        milestone.Name = name;
        foreach (string title in csvTable.Headers)
        {
            switch (title)
            {
                case "number":
                    // number, reward, type and unit are parsed with ConvertUtil.Str2Int; title and
                    // description stay as raw text.
                    milestone.TargetNumber = ConvertUtil.Str2Int(record.GetField(title));
                    break;
                case "reward":
                    milestone.AwardNumber = ConvertUtil.Str2Int(record.GetField(title));
                    break;
                case "type":
                    milestone.AwardType = ConvertUtil.Str2Int(record.GetField(title));
                    break;
                case "title":
                    milestone.Title = record.GetField(title);
                    break;
                case "description":
                    milestone.Desc = record.GetField(title);
                    break;
                case "unit":
                    milestone.TargetNumberUnit = ConvertUtil.Str2Int(record.GetField(title));
                    break;
                default:
                    Debugger.LogError("Milestone phase error");
                    break;
            }
        }
        return milestone;
    }

    /// <summary>
    /// Rereads data/units on every call; each row gives an Id and a Units text joined from two
    /// columns.
    /// </summary>
    public List<UnitsModel> GetUnitsModelList()
    {
        var unitsModelList = new List<UnitsModel>();
        CSVLoader loader = new CSVLoader();
        var pathList = "data/units";
        CSVTable csvTable = loader.LoadCSV(pathList);
        foreach (CSVRecord record in csvTable.Records)
        {
            var model = new UnitsModel();
            // Reset per record so a record without one of the columns gets an empty part instead
            // of the previous record's text.
            string firstPart = string.Empty, secondPart = string.Empty;
            foreach (string title in csvTable.Headers)
            {
                if (string.Equals(title, "id"))
                {
                    model.Id = ConvertUtil.Str2Int(record.GetField(title));
                }
                else if (string.Equals(title, "first_part"))
                {
                    firstPart = record.GetField(title);
                }
                else if (string.Equals(title, "second_part"))
                {
                    secondPart = record.GetField(title);
                }
                // Units is rebuilt after every header, so its final value joins first_part and
                // second_part of this record; for example first_part "ab" and second_part "c" give
                // "abc".
                model.Units = string.Format("{0}{1}", firstPart, secondPart);
            }
            unitsModelList.Add(model);
        }

        return unitsModelList;
    }
	 /// <summary>
	 /// Rereads data/guide on every call; each row gives an ID, a prefab name and a level.
	 /// </summary>
	 public List<GuideModel> GetGuideModels()
    {
        var guideModelList = new List<GuideModel>();
        CSVLoader loader = new CSVLoader();
        var pathList = "data/guide";
        CSVTable csvTable = loader.LoadCSV(pathList);
        foreach (CSVRecord record in csvTable.Records)
        {
            var model = new GuideModel();
            foreach (string title in csvTable.Headers)
            {
                if (string.Equals(title, "ID"))
                {
                    model.ID = ConvertUtil.Str2Int(record.GetField(title));
                }
                else if (string.Equals(title, "PrefabName"))
                {
                    model.PrefabName = record.GetField(title);
                }
                else if (string.Equals(title, "Level"))
                {
                    model.Level = ConvertUtil.Str2Int(record.GetField(title));
                }
            }
            guideModelList.Add(model);
        }

        return guideModelList;
    }

    /// <summary>
    /// Rereads data/menu on every call; each row gives an ID and a name.
    /// </summary>
    public List<MenuModel> GetMenuModels()
    {
        var menuModelList = new List<MenuModel>();
        CSVLoader loader = new CSVLoader();
        var pathList = "data/menu";
        CSVTable csvTable = loader.LoadCSV(pathList);
        foreach (CSVRecord record in csvTable.Records)
        {
            var model = new MenuModel();
            foreach (string title in csvTable.Headers)
            {
                if (string.Equals(title, "ID"))
                {
                    model.ID = ConvertUtil.Str2Int(record.GetField(title));
                }
                else if (string.Equals(title, "Name"))
                {
                    model.Name = record.GetField(title);
                }
            }
            menuModelList.Add(model);
        }

        return menuModelList;
    }


    /// <summary>
    /// Builds the per-level folder used under data/: money users read from MoneyUser/&lt;level&gt;,
    /// others from &lt;level&gt; alone. It is evaluated on each call, so uncached getters follow
    /// the current level, while cached ones keep the folder from their first load.
    /// </summary>
    private string GetDataPath()
    {
        var path = string.Empty;
        if (UserDataManager.isMoneyUser)
        {
            path = string.Format("MoneyUser/{0}", LevelManager.Instance.GetCurrentLevel());
        }
        else
        {
            // Concatenating with string.Empty turns the level into its text form, such as 4 into
            // "4".
            path = string.Empty + LevelManager.Instance.GetCurrentLevel();
        }

        return path;
    }
}
