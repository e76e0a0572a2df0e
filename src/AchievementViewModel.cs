/*
 * Builds one row view model per milestone and sorts the list into a fixed display order by
 * achievement name.
 */
using System.Collections.Generic;
public class AchievementViewModel{

	private List<AchievementItemViewModel> achieveViewModelList;

	public AchievementViewModel (List<MilestoneModel>  milestoneModels){
		achieveViewModelList = new List<AchievementItemViewModel>();
		foreach(MilestoneModel single in milestoneModels){
			achieveViewModelList.Add (new AchievementItemViewModel (single));
		}
		AchievementComparer achievementComparer = new AchievementComparer ();
		// The display order is everything, revenue, claim, angel, freebonus, skip, expand.
		achieveViewModelList.Sort (achievementComparer);
	}

	public List<AchievementItemViewModel> AchieveViewModelList{
		get{return achieveViewModelList;}
		// The setter replaces the whole list; the mediator instead swaps single entries by index.
		set{achieveViewModelList=value;}
	}

	class AchievementComparer : IComparer<AchievementItemViewModel>
	{
		public AchievementComparer()
		{

		}
		public int Compare(AchievementItemViewModel x, AchievementItemViewModel y)
		{
			// Null entries get 0 and so sort ahead of every named row; unknown names get
			// int.MaxValue and sort last.
			int xindex = x == null?0:Index(x);
			int yindex = y == null?0:Index(y);
			return xindex.CompareTo(yindex);
		}

		private int Index(AchievementItemViewModel model){
			switch (model.Name) {
			case AchievementConst.BOUNS_EVERYTHING:
				return 1;
			case AchievementConst.BOUNS_REVENUE:
				return 2;
			case AchievementConst.BOUNS_CLAIM:
				return 3;
			case AchievementConst.BOUNS_ANGEL:
				return 4;
			case AchievementConst.BOUNS_FREEBONUS:
				return 5;
			case AchievementConst.BOUNS_SKIP:
				return 6;
			case AchievementConst.BOUNS_EXPAND:
				return 7;
			default:
				return int.MaxValue;
			}
		}
	}
}
