/*
 * Decides whether the player can buy access to two later levels, performs that purchase, and
 * formats each price for display. Both prices are read once in the constructor, and the level-3
 * price depends on which level is current at that moment. The state and unlock methods run the
 * same money test against these prices; the state methods only report, while the unlock methods
 * also deduct money, set a launched flag and log a first-time event.
 */
using UnityEngine;

public class AdVentureController
{
	public enum AdventureStatus
	{
		canNotBuy,
		hasBuy,
		canBuy
	}

	/// <summary>
	/// Set only in the constructor, so a later change to the stored lock number is not seen by an
	/// existing instance.
	/// </summary>
	private BigNumber mLevel2Number;
	private BigNumber mLevel3Number;
	public AdVentureController()
	{
		mLevel2Number = Singleton<UserDataManager>.Instance.getAfricaLockedNumber();
		// Stays a default BigNumber when the current level is neither level_1 nor level_2.
		mLevel3Number = new BigNumber();

		if (LevelManager.Instance.GetCurrentLevel() == LevelManager.LevelId.level_1)
        {
            mLevel3Number = Singleton<UserDataManager>.Instance.getEurope1LockNumber();
        }
        if (LevelManager.Instance.GetCurrentLevel() == LevelManager.LevelId.level_2)
        {
            mLevel3Number = Singleton<UserDataManager>.Instance.getEurope2LockNumber();
        }    
	}

	public AdventureStatus GetLevel2State()
	{
		if (Singleton<UserDataManager>.Instance.GetIsAfricaUnlock() || Singleton<UserDataManager>.Instance.GetIsLaunchedAfrica())
		{
			return AdventureStatus.hasBuy;
		} 
		else if (Singleton<UserDataManager>.Instance.GetUserMoney().isBiggerThan(mLevel2Number))
		{
			return AdventureStatus.canBuy;
		}
		return AdventureStatus.canNotBuy;
	}

	/// <summary>
	/// Returns true at no cost if the level is already launched. Otherwise it charges the price
	/// only when money isBiggerThan it, and a false result leaves money untouched.
	/// </summary>
	public bool UnlockLevel2()
	{
		if (Singleton<UserDataManager>.Instance.GetIsLaunchedAfrica())
		{
			return true;
		}
		if (Singleton<UserDataManager>.Instance.GetUserMoney().isBiggerThan(mLevel2Number))
		{
			Singleton<UserDataManager>.Instance.MinusUserMoney(mLevel2Number);
			Singleton<UserDataManager>.Instance.SetIsLaunchedAfrica(true);
			Singleton<EventLogger>.Instance.LogFirstEventByTime("timeto_unlock_africa", true);
			return true;
		}

		return false;
	}

	public AdventureStatus GetLevel3State()
	{
		if (Singleton<UserDataManager>.Instance.GetIsLaunchedEurope())
		{
			return AdventureStatus.hasBuy;
		} 
		else if (Singleton<UserDataManager>.Instance.GetUserMoney().isBiggerThan(mLevel3Number))
		{
			return AdventureStatus.canBuy;
		}
		return AdventureStatus.canNotBuy;
	}

	/// <summary>
	/// Works like UnlockLevel2, but with the level-3 price and the Europe launched flag.
	/// </summary>
	public bool UnlockLevel3()
	{
		if (Singleton<UserDataManager>.Instance.GetIsLaunchedEurope())
		{
			return true;
		}
		if (Singleton<UserDataManager>.Instance.GetUserMoney().isBiggerThan(mLevel3Number))
		{
			Singleton<UserDataManager>.Instance.MinusUserMoney(mLevel3Number);
			Singleton<UserDataManager>.Instance.SetIsLaunchedEurope(true);
			Singleton<EventLogger>.Instance.LogFirstEventByTime("timeto_unlock_europe", true);
			return true;
		}
		
		return false;
	}

	/// <summary>
	/// The symbol comes from the current level, followed by the price in integer form.
	/// </summary>
	public string GetLevel2MoneyStr()
	{
		return string.Format("{0}{1}", LevelManager.Instance.GetCurrentMoneySymbol(), mLevel2Number.ToIntegerString());
	}
	
	public string GetLevel3MoneyStr()
	{
		return string.Format("{0}{1}", LevelManager.Instance.GetCurrentMoneySymbol(), mLevel3Number.ToIntegerString());
	}
}
