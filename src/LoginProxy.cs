/*
 * Holds the product list and the buy-rate setting for the main screen, both loaded from
 * UserDataManager when the proxy is constructed. The buy rate cycles 1, 10, 100, max and is saved
 * on each change, and UpdateCostNum passes it to every product. UpdateProductState works out a
 * display state per product index from the gold list and the bonus flag. It caches that state and
 * notifies only when it changes for an unlocked product.
 */
using UnityEngine;

using System.Collections.Generic;
public class LoginProxy : PureMVC.Patterns.Proxy
{
    public new const string NAME = "LoginProxy";

    public const int BUY_RATE_ONE = 1;
    public const int BUY_RATE_TEM = 10;
    public const int BUY_RATE_HUNDRED = 100;
    /// <summary>
    /// -1 stands for the max setting. IsMaxBuyRate tests for it.
    /// </summary>
    public const int BUY_RATE_MAX = -1;
    // 可以购买最大数值

    // 当前4种状态
    private List<ProductState> currentStateList = null;

    // 默认购买次数
    private int buyRate;

    private List<UserProductModel> userProductList;
    public LoginProxy() : base(NAME)
    {
        Init();
    }

    /// <summary>
    /// 初始化所有数据
    /// </summary>
    private void Init()
    {
        buyRate = Singleton<UserDataManager>.Instance.GetUserBuyRate();
        // The new list holds the same product objects as UserData.mainList. Changes to products
        // are shared, but adding or removing entries here does not change mainList.
        userProductList = new List<UserProductModel>(Singleton<UserDataManager>.Instance.UserData.mainList);
        currentStateList = new List<ProductState>();
        for (int i = 0; i < userProductList.Count; i++)
        {
            // Starting every entry at Invailid makes the first UpdateProductState on each unlocked
            // position send a notification.
            currentStateList.Add(ProductState.Invailid);
        }
    }

    public int BuyRate
    {
        get
        {
            return buyRate;
        }
    }

    /// <summary>
    /// 每次展示的状态有1,10,100,max
    /// </summary>
    public void ChangeBuyRate()
    {
        // A stored rate other than the four constants is left unchanged, but it is still saved.
        switch (buyRate)
        {
            case BUY_RATE_ONE:
                buyRate = BUY_RATE_TEM;
                break;
            case BUY_RATE_TEM:
                buyRate = BUY_RATE_HUNDRED;
                break;
            case BUY_RATE_HUNDRED:
                buyRate = BUY_RATE_MAX;
                break;
            case BUY_RATE_MAX:
                buyRate = BUY_RATE_ONE;
                break;
            default:
                break;
        }
        Singleton<UserDataManager>.Instance.SaveUserBuyRate(buyRate);
    }

    /// <summary>
    /// 更换MaxButton
    /// </summary>
    public bool IsMaxBuyRate()
    {
        return buyRate == BUY_RATE_MAX;
    }


    public List<UserProductModel> UserProductList
    {
        get
        {
            return userProductList;
        }
    }

    /// <summary>
    /// 保存产品列表
    /// </summary>
    public void UpdateProductList()
    {
        Singleton<UserDataManager>.Instance.UpdateMainData(userProductList);
    }

    public void UpdateProductState(int position)
    {
        List<int> goldList = Singleton<UserDataManager>.Instance.GetGoldItemList();
        ProductState tmpState = ProductState.Invailid;
        // position is looked up in the gold list by value. For example, a position in that list
        // while a bonus is active gives GoldAndBonus, and a position outside it with no bonus
        // gives Normal.
        if (goldList.Contains(position))
        {
            if (Singleton<UserDataManager>.Instance.GetIsInBonus())
            {
                tmpState = ProductState.GoldAndBonus;
            }
            else
            {
                tmpState = ProductState.Gold;
            }
        }
        else if (Singleton<UserDataManager>.Instance.GetIsInBonus())
        {
            tmpState = ProductState.Bonus;
        }
        else
        {
            tmpState = ProductState.Normal;
        }

        // A locked product keeps its cached state, so the change is reported on a later call after
        // it unlocks.
        if (currentStateList[position] != tmpState && !userProductList[position].Locked)
        {
            currentStateList[position] = tmpState;
            PureMVC.Patterns.Facade.Instance.SendNotification("cmd_product_state_change", position);
        }
    }

    public ProductState GetCurrentState(int position)
    {
        return currentStateList[position];
    }

    public void UpdateCostNum()
    {
        foreach (UserProductModel product in userProductList)
        {
            product.UpdateCostNumber(buyRate);
        }
    }
}
