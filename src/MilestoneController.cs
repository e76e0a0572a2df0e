/*
 * Chooses which milestone of each achievement chain is shown and moves a chain forward when its
 * reward is claimed. Progress is kept in UserDataManager as a rewarded index per achievement name.
 * The shown milestone is the one after the last rewarded, clamped to the last milestone in the
 * chain. GetAhievementViewModel builds and fills the whole list, and NextViewModel records a claim
 * and returns the row that follows.
 */
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// 里程碑Model逻辑控制
/// </summary>
public class MilestoneController
{

	public MilestoneController ()
	{
		
	}

	/// <summary>
	/// Records the shown milestone as rewarded and returns the one after it. With rewarded index 1,
	/// a claim records 2 and returns milestone 3, or null when the chain has only 3 entries. A name
	/// missing from the map returns null and records nothing.
	/// </summary>
	public  AchievementItemViewModel NextViewModel (AchievementItemViewModel selectItemViewModel)
	{
		Dictionary<string, List<MilestoneModel>> milestoneDic = Singleton<UserDataManager>.Instance.GetMilestoneDic();

		string name = selectItemViewModel.Name;
		if (milestoneDic.ContainsKey (name)) {
			List<MilestoneModel> milestones = milestoneDic [name];
			Dictionary<string, int> rewardedIndexes = Singleton<UserDataManager>.Instance.GetRewardedAchieveIndex();
			int next = 0;
			if (rewardedIndexes.ContainsKey (name)) {
				next = rewardedIndexes [name] + 1;
			}
			// Keeps the rewarded index inside the chain, so a repeated claim at the end is neither
			// recorded nor logged.
			if (next < milestones.Count) {
				Singleton<UserDataManager>.Instance.UpdateRewardedAchieveIndex(name, next);
				AchievementLogEvent (next, name);
			}
			next = next + 1;
			if (next < milestones.Count)
			{
				return new AchievementItemViewModel (milestones [next]);
			}
		}

		return null;
	}

	public AchievementViewModel GetAhievementViewModel(){
		List<MilestoneModel> milestones = GetMileStoneList ();

		AchievementViewModel viewModel = new AchievementViewModel(milestones);

		if (viewModel.AchieveViewModelList != null) {
			foreach(AchievementItemViewModel single in viewModel.AchieveViewModelList) {
				// Progress is filled here so the rows can be drawn straight away.
				single.UpdateValue ();
			}
		}
		return viewModel;
	}

	private List<MilestoneModel> GetMileStoneList()
	{
		List<MilestoneModel> modelList = new List<MilestoneModel>();

		Dictionary<string, List<MilestoneModel>> allMileStones = Singleton<UserDataManager>.Instance.GetMilestoneDic();
		GetMilestoneModelByKey (allMileStones, AchievementConst.BOUNS_EVERYTHING, ref modelList);
		GetMilestoneModelByKey (allMileStones, AchievementConst.BOUNS_EXPAND, ref modelList);
		GetMilestoneModelByKey (allMileStones, AchievementConst.BOUNS_FREEBONUS, ref modelList);
		GetMilestoneModelByKey (allMileStones, AchievementConst.BOUNS_SKIP, ref modelList);
		GetMilestoneModelByKey (allMileStones, AchievementConst.BOUNS_ANGEL, ref modelList);
		GetMilestoneModelByKey (allMileStones, AchievementConst.BOUNS_CLAIM, ref modelList);
		GetMilestoneModelByKey (allMileStones, AchievementConst.BOUNS_REVENUE, ref modelList);
		return modelList;
	}

	private void GetMilestoneModelByKey(Dictionary<string, List<MilestoneModel>> allMileStones, string key, ref List<MilestoneModel> modelList){
		if (allMileStones != null) {
			if (allMileStones.ContainsKey (key)) {
				List<MilestoneModel> list = allMileStones [key];
				MilestoneModel current = CurrentMileStone (list, key);
				modelList.Add (current);
			}
		}
	}

	private MilestoneModel CurrentMileStone(List<MilestoneModel> mileStones, string key){
		Dictionary<string, int> rewardedIndexes = Singleton<UserDataManager>.Instance.GetRewardedAchieveIndex();
		int next = 0;
		if (rewardedIndexes.ContainsKey (key)) {
			next = rewardedIndexes [key] + 1;
		}
		// A finished chain keeps showing its last milestone. With 5 entries and rewarded index 4,
		// next is 5 and is clamped back to 4.
		if (next >= mileStones.Count) {
			next = mileStones.Count - 1;
		}
		return mileStones [next];
	}

	private void AchievementLogEvent (int index, string name)
	{
		// The score is logged on every claim; the per-level event is logged only for the three
		// listed levels.
		Singleton<EventLogger>.Instance.LogEventValue ("achievement_points", "result", "achievement_point", Singleton<UserDataManager>.Instance.GetAchievementScore ());
		int levelId = LevelManager.Instance.GetCurrentLevel ();
		if (levelId == LevelManager.LevelId.level_1) {
			Singleton<EventLogger>.Instance.LogEventTotal ("american_achievement", name, index.ToString ());
		} else if (levelId == LevelManager.LevelId.level_2) {
			Singleton<EventLogger>.Instance.LogEventTotal ("africa_achievement", name, index.ToString ());
		} else if (levelId == LevelManager.LevelId.level_3 ){
			Singleton<EventLogger>.Instance.LogEventTotal ("europe_achievement", name, index.ToString ());
		}
	}
}
