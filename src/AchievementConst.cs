/// <summary>
/// Constants for the achievement screen. Award type 99 marks a fully completed row, which shows a
/// complete marker instead of a claim button. The seven bonus keys are matched against milestone
/// names and grid item names. Each SPRITE_BOUNS icon belongs to the bonus key in the same position,
/// and the first one is drawn from the level atlas.
/// </summary>
public class AchievementConst
{
	public const int ACHIEVEMENT_SCORE_TYPE = 3;
	public const int ACHIEVEMENT_ALL_UNLOCK_TYPE = 99;

	public const string SPRITE_ACHIEVE_ICON = "Achievements/Achievements_icon1";
	public const string SPRITE_STATUS_READY = "Achievements/achieve_green_button";
	public const string SPRITE_STATUS_IDLE = "Achievements/achieve_brown_button";

	public const string BOUNS_EVERYTHING = "everything";
	public const string BOUNS_EXPAND = "expand";
	public const string BOUNS_FREEBONUS = "freebonus";
	public const string BOUNS_SKIP = "skip";
	public const string BOUNS_ANGEL = "angel";
	public const string BOUNS_CLAIM = "claim";
	public const string BOUNS_REVENUE = "revenue";

	public const string SPRITE_BOUNS_1 = "Level_1/group_11";
	public const string SPRITE_BOUNS_2 = "Expand_icon";
	public const string SPRITE_BOUNS_3 = "FreeBouns_icon";
	public const string SPRITE_BOUNS_4 = "Skip_icon";
	public const string SPRITE_BOUNS_5 = "Achievements/Angel_icon";
	public const string SPRITE_BOUNS_6 = "Achievements/Cliam_icon";
	public const string SPRITE_BOUNS_7 = "Achievements/Money_icon";
}
