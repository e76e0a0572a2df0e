/*
 * Tracks how many angels the player can claim. The available count comes from lifetime money, less
 * the angels already counted. totalClaimedAngel is a lazy cache shared by GetCurrentAngel and
 * ClaimAngleNumber; claiming refreshes it before the user data is cleared, and ClearCacheData
 * drops it so the next read reloads it from user data.
 */
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class AngelManager : Singleton<AngelManager>{

    private BigNumber totalClaimedAngel;
    private BigNumber totalMoney = new BigNumber();
    private BigNumber beforeClaimAngel = new BigNumber();
    public BigNumber BeforeClaimAngel
    {
        get { return beforeClaimAngel; }
    }

    public BigNumber GetCurrentAngel()
    {
        // On a lazy load, the first-claim bonus constant is taken off the stored total unless that
        // total is zero.
        if (totalClaimedAngel == null) {
            totalClaimedAngel = new BigNumber();
            totalClaimedAngel.set(Singleton<UserDataManager>.Instance.GetTotalAngelNum());
            if (totalClaimedAngel.number != 0) {
                totalClaimedAngel.Minus(new BigNumber(GameConsts.firstClaimRewardsAngel, 0));
            }
        }
        BigNumber angelNum = new BigNumber();
        return CalculateAngel(angelNum);
    }

    private BigNumber CalculateAngel(BigNumber angelNum)
    {
        totalMoney.set(Singleton<UserDataManager>.Instance.GetTotalMoney());
        // angels = 150 * sqrt(totalMoney * 0.1^15); for example, a total of 10^15 gives about 150
        // * sqrt(1) = 150, and totalClaimedAngel is then subtracted.
        angelNum = totalMoney.Times(System.Math.Pow(0.1f, 15)).Sqrt().Times(150);
        angelNum.balancePer();
        return angelNum.Minus(totalClaimedAngel);
    }

    public void AddClaimedAngelNumber(BigNumber currentAngleNum, bool isAdAdd = false)
    {
        // Ad-granted claims keep the earlier snapshot in beforeClaimAngel instead of overwriting
        // it.
        if (!isAdAdd) {
            beforeClaimAngel.set(Singleton<UserDataManager>.Instance.GetClaimedAngleNum());
        }

        AngelGuideState state = Singleton<UserDataManager>.Instance.GetAngelGuideState();
        // The first claim adds the bonus exactly once, because setting the flag stops later claims
        // from adding it.
        if (!state.isAngelAddToUser) {
            state.isAngelAddToUser = true;
            Singleton<UserDataManager>.Instance.SetAngelGuideState(state);
            currentAngleNum.Add(GameConsts.firstClaimRewardsAngel);
        }

        Singleton<UserDataManager>.Instance.AddClaimedAngel(currentAngleNum);
    }

    /// <summary>
    /// 领取天使数量
    /// </summary>
    public void ClaimAngleNumber(bool isWithDiamond)
    {
        if (totalClaimedAngel == null) {
            totalClaimedAngel = new BigNumber();
        }
        totalClaimedAngel.set(Singleton<UserDataManager>.Instance.GetTotalAngelNum());
        Singleton<UserDataManager>.Instance.ClearDataForClaim(isWithDiamond);
    }

    public void ClearCacheData()
    {
        totalClaimedAngel = null;
    }

}
