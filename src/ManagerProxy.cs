/*
 * Holds the manager (hire) data and turns table rows into view models that the manager list and
 * red-dot checks read. Each rebuild fills one shared list. It reads the user's businesses for
 * unlock state and names, checks money or angels against each price, and drops managers whose ID
 * is in the persisted record list. It keeps three ID lists. The purchase record and the first-buy
 * list are stored as JSON in NativeDataManager, and the watched list exists only in memory. An
 * affordability refresh sends "cmd_manager_afford_state_change" for each manager whose state
 * flips.
 */
using System;
using System.Collections.Generic;
using LitJson;
using PureMVC.Interfaces;
using PureMVC.Patterns;




public class ManagerProxy : Proxy
{

    /// <summary>
    /// These values are compared against the int PrizeType of each table row, so 1 means the price
    /// is paid in money and 2 means it is paid in claimed angels.
    /// </summary>
    public enum PrizeType
    {
        MoneyType = 1,
        AngelType = 2
    }

    /// <summary>
    /// These values are compared against the int Type of each row to choose a description format.
    /// </summary>
    public enum ManagerType
    {
        AutoType = 1,
        CheaperType = 2,
        CheaperAndShowSecType = 3
    }


    public const string NAME = "ManagerProxy";


    List<ManagerTableModel> allManagerList;
    Dictionary<string, string> descriptionDic;

    UserProductModel[] userProductModelList;

    List<ManagerViewModel> managerModelList;


    /// <summary>
    /// This list is never persisted here, so watched IDs reset whenever a new proxy is created.
    /// </summary>
    List<int> managerHasWatchedIdList;
    List<int> managerIsFirstBuyList;
    /// <summary>
    /// IDs in this list are left out of ManagerViewList and are saved as a JSON array under
    /// NativeDataManager.ManagerRecord.
    /// </summary>
    List<int> managerRecordList;

    public ManagerProxy() : base(NAME)
    {
        allManagerList = Singleton<ModelManager>.Instance.GetManagerModelList();
        descriptionDic = Singleton<ModelManager>.Instance.GetDescriptionDic();


        managerModelList = new List<ManagerViewModel>();
        managerHasWatchedIdList = new List<int>();
        managerIsFirstBuyList = new List<int>();

        InitManagerRecord();
    }

    ~ManagerProxy()
    {
    }

    /// <summary>
    /// A null or empty stored string gives an empty list. Otherwise the JSON is parsed, so "[1,3]"
    /// becomes the IDs 1 and 3.
    /// </summary>
    void InitManagerRecord()
    {
        string managerRecord = Singleton<NativeDataManager>.Instance.ManagerRecord;
        if (string.IsNullOrEmpty(managerRecord))
        {
            managerRecordList = new List<int>();
        }
        else {
            managerRecordList = JsonMapper.ToObject<List<int>>(managerRecord);
        }
    }

    /// <summary>
    /// A duplicate ID is ignored. Each new ID rewrites the whole stored list.
    /// </summary>
    public void AddManageRecord(int managerID)
    {
        if (!managerRecordList.Contains(managerID))
        {
            managerRecordList.Add(managerID);
            SaveManagerRecord(managerRecordList);
        }
    }

    public List<int> ManagerHasWatchedIdList
    {
        get
        {
            return managerHasWatchedIdList;
        }
    }
    public void AddHasWatchedId(int Id)
    {
        if (!managerHasWatchedIdList.Contains(Id))
        {
            managerHasWatchedIdList.Add(Id);
        }
    }

    /// <summary>
    /// Each read reloads from storage when the stored string is non-empty and replaces the
    /// in-memory list. When storage is empty, the list built in the constructor or by earlier adds
    /// is returned.
    /// </summary>
    public List<int> ManagerIsFirstBuyList
    {
        get
        {
            string isFirsyList = Singleton<NativeDataManager>.Instance.ManagerIsFirstBuy;
            if (!string.IsNullOrEmpty(isFirsyList))
            {
                managerIsFirstBuyList = JsonMapper.ToObject<List<int>>(isFirsyList);
            }
            return managerIsFirstBuyList;
        }
    }

    /// <summary>
    /// There is no duplicate check, so the same ID can be stored twice. The list is serialized and
    /// saved after each add.
    /// </summary>
    public void AddManagerIsFirstBuyId(int id)
    {
        managerIsFirstBuyList.Add(id);
        Singleton<NativeDataManager>.Instance.ManagerIsFirstBuy = JsonMapper.ToJson(managerIsFirstBuyList);
    }

    /// <summary>
    /// Each read rebuilds the list from the tables and the current user data.
    /// </summary>
    public List<ManagerViewModel> ManagerViewList
    {
        get
        {
            return GetManagerViewList();
        }
    }

    /// <summary>
    /// This works on the list from the last GetManagerViewList call. Passing isNoty true makes each
    /// manager whose affordability flips send a notification.
    /// </summary>
    public void UpdateAllItemIsAfford()
    {
        for (int i = 0; i < managerModelList.Count; i++)
        {
            ManagerViewModel model = managerModelList[i];
            UpdateIsAfford(ref model, true);
            managerModelList[i] = model;
        }
    }

    void SaveManagerRecord(List<int> managerList)
    {
        if (managerList != null)
        {
            Singleton<NativeDataManager>.Instance.ManagerRecord = JsonMapper.ToJson(managerList);

        }

    }

    /// <summary>
    /// The returned list is the proxy's single shared instance. It is cleared and refilled on each
    /// call, so a caller holding an earlier result sees it change.
    /// </summary>
    private List<ManagerViewModel> GetManagerViewList()
    {
        this.userProductModelList = Singleton<UserDataManager>.Instance.UserData.mainList;

        managerModelList.Clear();

        foreach (var item in allManagerList)
        {
            ManagerViewModel itemModel = new ManagerViewModel();

            itemModel.ID = item.id;
            itemModel.Name = item.name;
            itemModel.Price = item.needMoney;
            itemModel.BusinessId = item.businessId;
            itemModel.Type = item.type;
            itemModel.PrizeType = item.prizeType;
            itemModel.Bonus = item.bonus;

            // BusinessId is 1-based, so business 1 reads mainList[0].
            if (!this.userProductModelList[item.businessId - 1].Locked)
            {
                itemModel.IsPropertyUnlocked = true;
            }

            // Notifications are off here, because fresh models start with IsAfford false and would
            // otherwise report a flip for every affordable manager.
            UpdateIsAfford(ref itemModel, false);
            InitDescription(ref itemModel);

            if (!managerRecordList.Contains(item.id))
            {
                managerModelList.Add(itemModel);
            }
        }
        return managerModelList;
    }

    /// <summary>
    /// A PrizeType other than 1 or 2 leaves IsAfford unchanged.
    /// </summary>
    void UpdateIsAfford(ref ManagerViewModel managerViewModel, bool isNoty = false)
    {
        switch (managerViewModel.PrizeType)
        {
            case (int)PrizeType.MoneyType:
                this.UpdateManagerIsAfford(Singleton<UserDataManager>.Instance.GetUserMoney(), ref managerViewModel, isNoty);
                break;
            case (int)PrizeType.AngelType:
                this.UpdateManagerIsAfford(Singleton<UserDataManager>.Instance.GetClaimedAngleNum(), ref managerViewModel, isNoty);
                break;
        }
    }

    /// <summary>
    /// A notification is sent only on a change. For example, a model with IsAfford false whose
    /// price now passes the owned amount sends its ID and becomes true.
    /// </summary>
    void UpdateManagerIsAfford(BigNumber ownedNum, ref ManagerViewModel managerViewModel, bool isNoty)
    {
        if (ownedNum.isBiggerThan(managerViewModel.Price))
        {
            if (!managerViewModel.IsAfford && isNoty)
            {
                Facade.Instance.SendNotification("cmd_manager_afford_state_change", managerViewModel.ID);
            }
            managerViewModel.IsAfford = true;
        }
        else {
            if (managerViewModel.IsAfford && isNoty)
            {
                Facade.Instance.SendNotification("cmd_manager_afford_state_change", managerViewModel.ID);
            }
            managerViewModel.IsAfford = false;
        }
    }

    /// <summary>
    /// The autorun format gets the manager name and the business name. Both cost formats get the
    /// business name and the bonus. Any other Type keeps an empty description.
    /// </summary>
    void InitDescription(ref ManagerViewModel managerViewModel)
    {
        switch (managerViewModel.Type)
        {
            case (int)ManagerType.AutoType:
                managerViewModel.Description = String.Format(descriptionDic["manager_autorun"], managerViewModel.Name, userProductModelList[managerViewModel.BusinessId - 1].name);
                break;
            case (int)ManagerType.CheaperType:
                managerViewModel.Description = String.Format(descriptionDic["manager_cost"], userProductModelList[managerViewModel.BusinessId - 1].name, managerViewModel.Bonus);
                break;
            case (int)ManagerType.CheaperAndShowSecType:
                managerViewModel.Description = String.Format(descriptionDic["manager_cost&sec"], userProductModelList[managerViewModel.BusinessId - 1].name, managerViewModel.Bonus);
                break;
        }
    }
}
/// <summary>
/// A per-manager row for the UI. It holds fields copied from the table plus the derived IsAfford
/// and IsPropertyUnlocked flags and Description.
/// </summary>
public class ManagerViewModel
{
    public int ID;
    public string Name = String.Empty;
    public string Description = String.Empty;
    public BigNumber Price { get; set; }
    public int Type;
    public int BusinessId;
    public bool IsAfford;
    public bool IsPropertyUnlocked;
    public int PrizeType;
    public float Bonus;
}
