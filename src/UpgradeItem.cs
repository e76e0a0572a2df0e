/*
 * Drives one row of the upgrade shop grid, showing either a money-priced upgrade or an
 * angel-priced upgrade and handling its buy button. Init caches the row's child widgets, the icon
 * atlas and the parent UIGrid, then InitView fills in the icon, text and price and wires the buy
 * click; UpdateView does the same for a reused row after rechecking whether the player can afford
 * the offer and whether its product is locked. A purchase records the upgrade through UpgradeProxy, deducts money or angels and
 * applies the effect. It then asks the proxy for the fresh offer list and rewrites every sibling
 * row in the grid, destroying rows that no longer have an offer. Init must run before UpdateView
 * or any click, because allObjects and _UIGrid are only set there.
 */
using System;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

public class UpgradeItem : MonoBehaviour
{
    /// <summary>
    /// Child objects of this row keyed by name, filled once in Init; InitView looks up "upgrade",
    /// "icon", "description", "money", "diamond" and "is_locked" here.
    /// </summary>
    private Dictionary<string, GameObject> allObjects;
    /// <summary>
    /// Grid that holds this row, taken from the parent object; a purchase rewrites all of its
    /// children, not only this row.
    /// </summary>
    private UIGrid _UIGrid;
    private UIAtlas _LevelAtlas;
    /// <summary>
    /// Only the model that matches itemType is read; the other one may still hold an earlier value
    /// or null.
    /// </summary>
    private UpgradeViewModel upgradeModel;
    private UpgradeAngelViewModel angelViewModel;
    /// <summary>
    /// Buy button sprite, reassigned on every InitView; UpdateItem and UpdateAngelItem switch its
    /// sprite name and its UIButton.
    /// </summary>
    private UISprite _LockSprite;
    /// <summary>
    /// Chooses the branch taken by InitView and ResetGridItem; DiamondProps has an empty branch, so
    /// such a row draws and refreshes nothing.
    /// </summary>
    private ItemType itemType;
    public enum ItemType
    {
        Upgrade = 1,
        Angel = 2,
        DiamondProps = 3,
    }
    /// <summary>
    /// Picks the model and item type from the runtime type of the argument; any other type leaves
    /// both unchanged, so on a first call itemType stays 0 and InitView's switch matches no case.
    /// </summary>
    public void Init<T>(T currentModel)
    {
        if (currentModel is UpgradeViewModel)
        {
            upgradeModel = currentModel as UpgradeViewModel;
            itemType = ItemType.Upgrade;
        }
        else if (currentModel is UpgradeAngelViewModel)
        {
            angelViewModel = currentModel as UpgradeAngelViewModel;
            itemType = ItemType.Angel;
        }
        // Must come before InitView, which reads every widget from this dictionary.
        allObjects = GameUIUtils.CollectAllGameObjects(gameObject);
        _LevelAtlas = ResourceUtils.GetAtlas("LevelAtals", true);
        // The row must already be parented under an object with a UIGrid, because purchases use
        // this grid to refresh the sibling rows.
        _UIGrid = gameObject.transform.parent.gameObject.GetComponent<UIGrid>();

        InitView();
    }
    /// <summary>
    /// Called by ResetItemData on rows that are reused after a purchase; it renames the object to
    /// the offer id and redraws it.
    /// </summary>
    public void UpdateView<T>(T currentModel)
    {

        if (currentModel is UpgradeViewModel)
        {
            upgradeModel = currentModel as UpgradeViewModel;
            // As the proxy's own check: the balance against the price, and whether the product is locked.
            upgradeModel.islocked = !Singleton<UserDataManager>.Instance.GetUserMoney().isBiggerThan(upgradeModel.price) || (Facade.Instance.RetrieveProxy(UpgradeProxy.NAME) as UpgradeProxy).ProductIsLocked(upgradeModel.bussiness_id);
            gameObject.name = upgradeModel.id.ToString();
        }
        else if (currentModel is UpgradeAngelViewModel)
        {
            angelViewModel = currentModel as UpgradeAngelViewModel;
            angelViewModel.islocked = !Singleton<UserDataManager>.Instance.GetClaimedAngleNum().isBiggerThan(angelViewModel.price) || (Facade.Instance.RetrieveProxy(UpgradeProxy.NAME) as UpgradeProxy).ProductIsLocked(angelViewModel.bussinessID);
            gameObject.name = angelViewModel.id.ToString();
        }
        InitView();
    }
    private void InitView()
    {
        // Every key must exist in allObjects; a missing child name makes the dictionary lookup
        // throw.
        GameObject upgradeGroup = allObjects["upgrade"].gameObject;
        UISprite icon = allObjects["icon"].GetComponent<UISprite>();
        UILabel description = allObjects["description"].GetComponent<UILabel>();
        UILabel money = allObjects["money"].GetComponent<UILabel>();
        GameObject diamondImage = allObjects["diamond"];
        GameObject isLocked = allObjects["is_locked"];
        _LockSprite = isLocked.GetComponent<UISprite>();

        switch (itemType)
        {
            case ItemType.Upgrade:
                {
                    upgradeGroup.SetActive(true);
                    icon.atlas = _LevelAtlas;
                    //根据业务id的不同来设置图片
                    if (upgradeModel.bussiness_id == 99)
                    {
                        Singleton<ResourceHelper>.Instance.SetSpriteByLevel(ref icon, "group_11");
                    }
                    else
                    {
                        Singleton<ResourceHelper>.Instance.SetSpriteByLevel(ref icon, "group_" + upgradeModel.bussiness_id);
                    }
                    // Set after the sprite is chosen so the icon stays 100 by 100 whichever sprite
                    // was picked.
                    icon.width = 100;
                    icon.height = 100;
                    description.text = upgradeModel.description;

                    money.text = "$" + upgradeModel.price.ToIntegerString(0, true);
                    diamondImage.SetActive(false);

                    // The handler is assigned rather than added, so redrawing a reused row
                    // replaces the previous click handler instead of stacking a second one.
                    UIEventListener.Get(isLocked).onClick = BuyUpgradeItem;

                    // Runs last because it needs _LockSprite, which was assigned at the top of
                    // this method.
                    UpdateItem();
                    break;
                }
            case ItemType.Angel:
                {
                    upgradeGroup.SetActive(true);
                    icon.atlas = _LevelAtlas;
                    // EFFECTIVENESS always uses "group_0", and ADD_PRODUCT uses its id without the
                    // 99 special case; any other type leaves the icon's previous sprite in place.
                    switch (angelViewModel.type)
                    {
                        case (int)UpgradeProxy.UpgradeAngelType.PROFIT_TYPE:
                            {
                                if (angelViewModel.bussinessID == 99)
                                {
                                    Singleton<ResourceHelper>.Instance.SetSpriteByLevel(ref icon, "group_11");
                                }
                                else
                                {
                                    Singleton<ResourceHelper>.Instance.SetSpriteByLevel(ref icon, "group_" + angelViewModel.bussinessID);
                                }
                                break;
                            }
                        case (int)UpgradeProxy.UpgradeAngelType.EFFECTIVENESS:
                            {
                                Singleton<ResourceHelper>.Instance.SetSpriteByLevel(ref icon, "group_0");
                                break;
                            }
                        case (int)UpgradeProxy.UpgradeAngelType.ADD_PRODUCT:
                            {
                                Singleton<ResourceHelper>.Instance.SetSpriteByLevel(ref icon, "group_" + angelViewModel.bussinessID);
                                break;
                            }
                    }
                    icon.width = 100;
                    icon.height = 100;
                    description.text = angelViewModel.description;
                    // Shows the dollar sign, the formatted price and the word "Angels", joined as
                    // the "{0}{1} {2}" pattern lays them out.
                    money.text = string.Format("{0}{1} {2}", "$", angelViewModel.price.ToIntegerString(0, true), "Angels");
                    diamondImage.SetActive(false);
                    UIEventListener.Get(isLocked).onClick = BuyAngelUpgradeItem;

                    UpdateAngelItem();
                    break;
                }
            case ItemType.DiamondProps:
                {
                    break;
                }
        }
    }
    /// <summary>
    /// Clicks on a locked row do nothing; otherwise the purchase is recorded and paid, a first-buy
    /// event is logged once per id, and the whole grid is refreshed and laid out again.
    /// </summary>
    private void BuyUpgradeItem(GameObject obj)
    {
        if (upgradeModel.islocked)
            return;
        // Must come before ResetGridItem: AddUpgradeRecord removes this id from the proxy's
        // offers, so the refreshed list no longer contains it.
        UnlockUpgradeItem();

        UpgradeProxy upgradeProxy = Facade.Instance.RetrieveProxy(UpgradeProxy.NAME) as UpgradeProxy;
        // The getter returns the saved list, and assigning it back through the setter is what
        // saves the new id, so the event is logged only the first time an id is bought.
        List<int> ids = upgradeProxy.UpgradeIsFirstBuy;
        if (!ids.Contains(upgradeModel.id))
        {
            ids.Add(upgradeModel.id);
            upgradeProxy.UpgradeIsFirstBuy = ids;
            //事件日志
            Singleton<EventLogger>.Instance.LogEventByMap("buy_upgrade_maps", "action", "upgrade_" + upgradeModel.id.ToString());
        }

        ResetGridItem();

        // Rows may have just been destroyed, so the remaining children are repositioned to close
        // the gaps.
        List<Transform> transformList = _UIGrid.GetChildList();
        _UIGrid.ResetPosition(transformList);
    }

    /// <summary>
    /// AddUpgradeRecord saves the purchase and drops the offer; then, when the balance is bigger
    /// than the price, money is deducted and cmd_money_changed is sent, which makes the mediator
    /// recheck all upgrade rows, before the effect is applied.
    /// </summary>
    private void UnlockUpgradeItem()
    {
        UserUpgradeModel userUpgrade = new UserUpgradeModel();
        userUpgrade.id = upgradeModel.id;
        userUpgrade.bussinessId = upgradeModel.bussiness_id;

        UpgradeProxy upgradeProxy = Facade.Instance.RetrieveProxy(UpgradeProxy.NAME) as UpgradeProxy;
        upgradeProxy.AddUpgradeRecord(upgradeModel.id, userUpgrade);
        if (Singleton<UserDataManager>.Instance.GetUserMoney().isBiggerThan(upgradeModel.price))
        {
            Singleton<SoundManager>.Instance.playShopClip();
            Singleton<UserDataManager>.Instance.MinusUserMoney(upgradeModel.price);
            Facade.Instance.SendNotification("cmd_money_changed");
            // Business id 0 marks an angel-bonus upgrade, and profit is read as a percent, so
            // profit 10 adds 0.1 through AddAngelMarkUp; any other id multiplies product profits.
            if (userUpgrade.bussinessId == 0)
            {
                Singleton<UserDataManager>.Instance.AddAngelMarkUp(upgradeModel.profit/100.0f);
            }
            else
            {
                HandleProfitUpgrade(upgradeModel.bussiness_id, upgradeModel.profit);
            }
        }
    }
    /// <summary>
    /// When four times the price is bigger than the claimed angels, a confirm window opens and
    /// "cmd_buy_angel_upgrade" is sent with the id instead of buying. For example, price 10 with 30
    /// claimed angels gives 40 against 30, so the confirm window opens; with 50 claimed, the
    /// purchase goes ahead at once.
    /// </summary>
    private void BuyAngelUpgradeItem(GameObject obj)
    {
        if (angelViewModel.islocked)
            return;
        BigNumber claimedAngel = Singleton<UserDataManager>.Instance.GetClaimedAngleNum();
        BigNumber upgradePrice = new BigNumber();
        upgradePrice.set(angelViewModel.price).Times(4);

        if (upgradePrice.isBiggerThan(claimedAngel))
        {
            Singleton<SoundManager>.Instance.playButtonClip();
            GameUIUtils.OnShowWindow(WindowID.WindowID_ConfirmAngel);
            Facade.Instance.SendNotification("cmd_buy_angel_upgrade", angelViewModel.id);
        }
        else
        {
            Singleton<SoundManager>.Instance.playShopClip();
            HandleUpgradeBuyAngel();

        }
    }
    /// <summary>
    /// Records the angel purchase, deducts the price from claimed angels, applies the effect, logs
    /// it and refreshes the grid; it reads angelViewModel, so that field must hold the offer being
    /// bought.
    /// </summary>
    public void HandleUpgradeBuyAngel()
    {
        UpgradeProxy upgradeProxy = Facade.Instance.RetrieveProxy(UpgradeProxy.NAME) as UpgradeProxy;
        upgradeProxy.AddUpradeAngelRecord(angelViewModel.id);
        Singleton<UserDataManager>.Instance.MinusClaimedAngel(angelViewModel.price);

        HandleDiffrentBuyType();
        //事件日志
        Singleton<EventLogger>.Instance.LogEventByMap("buy_upgrade_maps", "action", "upgrade_angel_" + angelViewModel.id.ToString());
        ResetGridItem();

        List<Transform> transformList = _UIGrid.GetChildList();
        _UIGrid.ResetPosition(transformList);
    }

    /// <summary>
    /// Applies an angel upgrade by type: PROFIT_TYPE multiplies product profits, EFFECTIVENESS adds
    /// profit/100 to the angel bonus, and ADD_PRODUCT passes the model to ProductChangedProxy; any
    /// other type applies nothing.
    /// </summary>
    private void HandleDiffrentBuyType()
    {
        List<UserProductModel> mainProductList = new List<UserProductModel>(Singleton<UserDataManager>.Instance.UserData.mainList);
        switch (angelViewModel.type)
        {
            case (int)UpgradeProxy.UpgradeAngelType.PROFIT_TYPE:
                {
                    HandleProfitUpgrade(angelViewModel.bussinessID, angelViewModel.profit);
                    break;
                }
            case (int)UpgradeProxy.UpgradeAngelType.EFFECTIVENESS:
                {
                    Singleton<UserDataManager>.Instance.AddAngelMarkUp(angelViewModel.profit/100f);
                    // Sends 99, the same all-product id that HandleProfitUpgrade uses when an
                    // upgrade touches every product.
                    Facade.Instance.SendNotification("cmd_upgrade_item", 99);
                    break;
                }
            case (int)UpgradeProxy.UpgradeAngelType.ADD_PRODUCT:
                {
                    ProductChangedProxy productChangedProxy = Facade.Instance.RetrieveProxy("ProductChangedProxy") as ProductChangedProxy;
                    productChangedProxy.ProductAddByAngel(angelViewModel);
                    break;
                }
        }
    }
    /// <summary>
    /// Fetches the current first page of offers for this row's type and rewrites the grid with it;
    /// a DiamondProps row leaves the grid untouched.
    /// </summary>
    private void ResetGridItem()
    {
        UpgradeProxy upgradeProxy = Facade.Instance.RetrieveProxy(UpgradeProxy.NAME) as UpgradeProxy;
        var count = 0;
        switch (itemType)
        {
            case ItemType.Upgrade:
                {
                    var resetViewList = upgradeProxy.GetShowUpgradeViewList();
                    count = resetViewList.Count;
                    ResetItemData(resetViewList, count);
                    break;
                }
            case ItemType.Angel:
                {
                    var resetAngelViewList = upgradeProxy.GetShowUpgradeAngelViewList();
                    count = resetAngelViewList.Count;
                    ResetItemData(resetAngelViewList, count);
                    break;
                }
        }
    }

    /// <summary>
    /// Row i gets model i while i is below count; rows at or past count are removed and destroyed,
    /// and no rows are ever added. For example, 15 rows with 14 offers left redraws rows 0 to 13
    /// and destroys row 14.
    /// </summary>
    private void ResetItemData<T>(List<T> modelList, int count)
    {
        for (int i = 0; i < _UIGrid.transform.childCount; i++)
        {
            if (count != 0 && count > i)
            {
                // The UpgradeItem of every sibling is reused, including this one, so this row's
                // own model and view can change here.
                _UIGrid.transform.GetChild(i).gameObject.GetComponent<UpgradeItem>().UpdateView<T>(modelList[i]);
            }
            else
            {
                GameObject childObj = _UIGrid.transform.GetChild(i).gameObject;
                _UIGrid.RemoveChild(childObj.transform);
                GameObject.Destroy(childObj);
                NGUITools.Destroy(childObj);
            }
        }
    }
    /// <summary>
    /// Multiplies Profit and ProductNumber of each matching product by profit, then saves the
    /// product list through UpdateMainData. With id 3 and profit 3, only the product with ID 3 is
    /// tripled and one notification is sent; with id 99, every product is tripled and a
    /// notification is sent for each one.
    /// </summary>
    private void HandleProfitUpgrade(int bussinessId, int profit)
    {
        LoginProxy loginProxy = Facade.Instance.RetrieveProxy("LoginProxy") as LoginProxy;
        List<UserProductModel> loginProductList = loginProxy.UserProductList;
        foreach (UserProductModel productModel in loginProductList)
        {
            if (bussinessId == productModel.ID || bussinessId == 99)
            {
                productModel.Profit *= profit;
                productModel.mUserSaveData.ProductNumber.Times(profit);
                Facade.Instance.SendNotification("cmd_upgrade_item", bussinessId);
            }
        }
        Singleton<UserDataManager>.Instance.UpdateMainData(loginProxy.UserProductList);
    }

    /// <summary>
    /// A locked row gets a disabled button and the lock sprite; an unlocked row is re-enabled and
    /// its id is recorded as watched, which the proxy keeps once per id. It relies on _LockSprite,
    /// which InitView sets.
    /// </summary>
    public void UpdateItem()
    {
        if (upgradeModel.islocked)
        {
            _LockSprite.GetComponent<UIButton>().enabled = false;
            _LockSprite.spriteName = "upgrade_buy_button_lock";

        }
        else
        {
            UpgradeProxy upgradeProxy = Facade.Instance.RetrieveProxy(UpgradeProxy.NAME) as UpgradeProxy;
            upgradeProxy.AddUpgradeHasWatchedId(upgradeModel.id);

            _LockSprite.GetComponent<UIButton>().enabled = true;
            _LockSprite.spriteName = "upgrade_buy_button";
        }
    }

    /// <summary>
    /// Same as UpdateItem but for angel offers, recording the id in the proxy's separate angel
    /// watched list.
    /// </summary>
    private void UpdateAngelItem()
    {
        if (angelViewModel.islocked)
        {
            _LockSprite.GetComponent<UIButton>().enabled = false;
            _LockSprite.spriteName = "upgrade_buy_button_lock";
        }
        else
        {
            UpgradeProxy upgradeProxy = Facade.Instance.RetrieveProxy(UpgradeProxy.NAME) as UpgradeProxy;
            upgradeProxy.AddAngelHasWatchedIds(angelViewModel.id);
            _LockSprite.GetComponent<UIButton>().enabled = true;
            _LockSprite.spriteName = "upgrade_buy_button";
        }
    }

}
