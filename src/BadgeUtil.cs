/*
 * Maps a badge reward name ending in a level digit to a medal sprite and star name, using
 * decoration rows loaded on first use.
 */
using System.Collections.Generic;

public class BadgeUtil
{
	private static List<DecorationModel> _decorationModels;

	public static void GetBageName(string rewardName, ref string badgeSpriteName, ref string badgeStarName)
	{
		if (_decorationModels == null)
		{
			_decorationModels = Singleton<ModelManager>.Instance.GetDecorationModel;
		}
		// The last character is the level and the rest must equal a decoration's badge_name;
		// rewardName must be non-empty, and a non-digit leaves the level at 0.
		string badgeName = rewardName.Substring(0, rewardName.Length - 1);
		int.TryParse(rewardName.Substring(rewardName.Length - 1), out var badgeLevel);
		foreach (DecorationModel decorationModel in _decorationModels)
		{
			if (!(badgeName == decorationModel.badge_name))
			{
				continue;
			}
			// Levels 1-3 give gold, 4-6 silver and 7-9 copper; level 3 gives Star_1, 1 gives
			// Star_3 and 2 gives Star_2. With no matching row, both refs stay unchanged.
			int tier = (badgeLevel - 1) / 3;
			int starIndex = badgeLevel % 3;
			switch (tier)
			{
			case 0:
				badgeSpriteName = decorationModel.badge_gold_sprite;
				break;
			case 1:
				badgeSpriteName = decorationModel.badge_silver_sprite;
				break;
			case 2:
				badgeSpriteName = decorationModel.badge_copper_sprite;
				break;
			}
			switch (starIndex)
			{
			case 0:
				badgeStarName = "Star_1";
				break;
			case 1:
				badgeStarName = "Star_3";
				break;
			case 2:
				badgeStarName = "Star_2";
				break;
			}
		}
	}
}
