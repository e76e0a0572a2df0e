/*
 * Wraps one milestone as a row of the achievement grid. The constructor copies the fixed parts
 * from the milestone: name, icon, title, target, description and reward. UpdateValue must run
 * afterwards to fill CurrentValue from the player's saved data. ProgressLabel, ProgressSize and
 * Ready are worked out on each read from CurrentValue and TargetValue, so UpdateValue has to be
 * called before they are used.
 */
using System.Collections.Generic;
using System.Linq;
public class AchievementItemViewModel{
	/// <summary>
	/// ProgressLabel fills this with the current value first and the target second, so values
	/// rendering as 12 and 25 give "(12/25)".
	/// </summary>
	private const string progress_format = "({0}/{1})";

	/**
	 * 进度条最大长度
	 */
	private const int progress_max_size = 176;

	/// <summary>
	/// Kept so IsTarget can compare against the raw target number.
	/// </summary>
	private MilestoneModel milestone;

	public AchievementItemViewModel(MilestoneModel milestone){
		this.milestone = milestone;
		Name = milestone.Name;
		// A name outside the seven known keys leaves Icon null.
		switch (Name) {
		case AchievementConst.BOUNS_EVERYTHING:
			Icon = AchievementConst.SPRITE_BOUNS_1;
			break;
		case AchievementConst.BOUNS_EXPAND:
			Icon = AchievementConst.SPRITE_BOUNS_2;
			break;
		case AchievementConst.BOUNS_FREEBONUS:
			Icon = AchievementConst.SPRITE_BOUNS_3;
			break;
		case AchievementConst.BOUNS_SKIP:
			Icon = AchievementConst.SPRITE_BOUNS_4;
			break;
		case AchievementConst.BOUNS_ANGEL:
			Icon = AchievementConst.SPRITE_BOUNS_5;
			break;
		case AchievementConst.BOUNS_CLAIM:
			Icon = AchievementConst.SPRITE_BOUNS_6;
			break;
		case AchievementConst.BOUNS_REVENUE:
			Icon = AchievementConst.SPRITE_BOUNS_7;
			break;
		}
		Title = milestone.Title;
		TargetValue = new BigNumber ((double)milestone.TargetNumber, milestone.TargetNumberUnit);
		// The milestone text uses {0} for the target, which is rendered as an integer string.
		Description = string.Format(milestone.Desc,new BigNumber((double)milestone.TargetNumber,milestone.TargetNumberUnit).ToIntegerNumString(0,true));
		int AwardNumber = milestone.AwardNumber;
		// Stored as text; the mediator parses it back with ConvertUtil.Str2Int when the reward is
		// claimed.
		RewardNumber = AwardNumber.ToString ();
		Type = milestone.AwardType;
		RewardSprite = AchievementConst.SPRITE_ACHIEVE_ICON;
	}

	public string Name {
		get;
		set;
	}

	public string Title {
		get;
		set;
	}

	public string Icon{
		get;
		set;
	}

	public BigNumber TargetValue {
		get;
		set;
	}

	public BigNumber CurrentValue {
		get;
		set;
	}

	public string Description {
		get;
		set;
	}

	public string RewardSprite {
		get;
		set;
	}

	public string RewardNumber {
		get;
		set;
	}

	public int Type {
		get;
		set;
	}

	public string ProgressLabel {
		get {
			return string.Format (progress_format, CurrentValue.ToIntegerNumString(0,true), TargetValue.ToIntegerNumString(0,true));
		}
	}

	/// <summary>
	/// Width in pixels of the progress bar fill, from 0 to 176. If Percent gives 0.5 the width is
	/// 88, and any value of 1 or more is capped at 176. An empty target returns 0 without calling
	/// Percent.
	/// </summary>
	public int ProgressSize {
		get {
			float currentHeight = 0;
			if (TargetValue.Empty ()) {
				return 0;
			}
			currentHeight = UnityEngine.Mathf.Min (1.0f, BigNumber.Percent (CurrentValue, TargetValue));
			return (int)(progress_max_size * currentHeight);
		}
	}

	public bool Ready {
		get {
			// Rows of type 99 are already complete and are never reported as ready.
			if (Type == AchievementConst.ACHIEVEMENT_ALL_UNLOCK_TYPE) {
				return false;
			} else {
				return CurrentValue.isBiggerThan (TargetValue);	
			}
		}
	}

	public bool IsTarget ()
	{
		return TargetValue.Equals (milestone.TargetNumber);
	}
		

	public void UpdateValue(){
		List<UserProductModel> models = new List<UserProductModel > (Singleton<UserDataManager>.Instance.UserData.mainList);

		BigNumber newCurrentValue = new BigNumber ();
		switch (Name) {
		// Progress is the lowest count among all products, or 0 if the list is empty or any
		// product is locked. Counts of 25, 10 and 40 give 10, but one locked product gives 0.
		case AchievementConst.BOUNS_EVERYTHING:
			int allMin = 0;
			if (models.Count > 0) {
				allMin = models [0].Locked ? 0 : models [0].Number;
				foreach (UserProductModel upm in models)
				{
					if (upm.Locked) {
						allMin = 0;
						break;
					}
					if (!upm.Locked && upm.Number < allMin) {
						allMin = upm.Number;
					}
				}
			}
			newCurrentValue.setNumber (allMin);
			break;
		case AchievementConst.BOUNS_EXPAND:
			// Progress is the sum of every value in the product number map.
			Dictionary<string, long>.ValueCollection savedataValues = Singleton<UserDataManager>.Instance.GetProductAllNumber().Values;
			foreach (long item in savedataValues)
			{
				newCurrentValue.Add (item);
			}
			break;
		case AchievementConst.BOUNS_FREEBONUS:
			newCurrentValue.setNumber (Singleton<UserDataManager>.Instance.GetFreeBonusSuccessTimes ());
			break;
		case AchievementConst.BOUNS_SKIP:
			newCurrentValue.setNumber (Singleton<UserDataManager>.Instance.GetPropsSkipTime());
			break;
		case AchievementConst.BOUNS_ANGEL:
			newCurrentValue.@set (Singleton<UserDataManager>.Instance.GetClaimedAngleNum());
			break;
		case AchievementConst.BOUNS_CLAIM:
			newCurrentValue.setNumber (Singleton<UserDataManager>.Instance.GetClaimTimes ());
			break;
		case AchievementConst.BOUNS_REVENUE:
			newCurrentValue.@set(Singleton<UserDataManager>.Instance.GetTotalMoney());
			break;
		// An unknown name leaves progress at a new, unset BigNumber.
		default:
			break;
		}
		// A fresh instance replaces the old one instead of being changed in place.
		CurrentValue = newCurrentValue;
	}
}
