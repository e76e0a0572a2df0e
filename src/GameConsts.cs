/// <summary>
/// Game consts.
/// </summary>
public class GameConsts {

    /// <summary>
    /// SHOW_ANGEL_POSITION and SHOW_ADVENTUREN_GUIDE_POSITION share the value 9.
    /// SHOW_SLOTS_GUIDEW_POSITION_2 equals SHOW_FREE_BONUS_POSITION at 7. These are separate
    /// constants, so changing one leaves the others as they are.
    /// </summary>
    public const int SHOW_ANGEL_POSITION = 9;
    public const int MANAGER_RED_DOT = 66666;
    public const int UPGRADE_PROPS_RED_DOT = 77777;
    public const int UPGRADE_ANGEL_RED_DOT = 99999;
    public const int SHOW_FREE_BONUS_POSITION = 7;
    public const int SHOW_GOLD_GUIDEW_POSITION = 4;
    public const int SHOW_SLOTS_GUIDEW_POSITION_1 = 6;
    public const int SHOW_SLOTS_GUIDEW_POSITION_2 = 7;
    public const int SHOW_WATCHAD_GUIDEW_POSITION = 5;
    public const int SHOW_ADVENTUREN_GUIDE_POSITION = 9;
    public const int offlineFiveBonusMoneyRate = 3;
    public const int typeNumberForExpandFaster = 8;
    public const int boughtNumberForExpandFaster = 9;
    public const int typeNumberForWatchAdGuide = 3;
    public const int boughtNumberForWatchAdGuide = 4;
    public const int typeNumberForRateUsAppear = 5;
    public const int boughtNumberForRateUsAppear = 5;
    public const int canBuyItemNumForFreeBonus = 3;
    public const int buyItemForFreeBonusUnder_10 = 5;
    public const int typeNumberForAchievementUnlock = 3;
    public const int everyPropsUnlockId = 11;
    public const int doubleMoneyRate = 2;
    public const int fiveMoneyRate = 5;
    public const int firstClaimRewardsAngel = 500;
    /// <summary>
    /// The boost ids are zero-based and consecutive: 0, 1, 2.
    /// </summary>
    public const int BOOST_ID_1 = 0;
    public const int BOOST_ID_2 = 1;
    public const int BOOST_ID_3 = 2;
    public const int ALL_INDUSTRIES = 99;

    /// <summary>
    /// Code that passes these constants uses their string values, not the constant names. For
    /// example, UPGRADE_ANGEL_EFFECTIVENESS holds "upgrade_angle_effectiveness", so editing a value
    /// changes the text every use sees.
    /// </summary>
    public const string MANAGER_AUTO_RUN = "manager_autorun";
    public const string MANAGER_COST = "manager_cost";
    public const string MANAGER_COST_SEC = "manager_cost&sec";
    public const string UPGRADE_PROFIT = "upgrade_profit";
    public const string UPGRADE_EFFECTIVENESS = "upgrade_effectiveness";
    public const string UPGRADE_ANGEL_PROFIT = "upgrade_angel_profit";
    public const string UPGRADE_ANGEL_EFFECTIVENESS = "upgrade_angle_effectiveness";
    public const string UPGRADE_ANGEL_ADD_PRODUCT = "upgrade_angel_add_product";

    /// <summary>
    /// 43200 seconds is 12 hours and 14400 seconds is 4 hours, so three PER_SPEED_UP_TIME steps
    /// exactly fill MAX_SPEED_UP_TIME.
    /// </summary>
    public const long MAX_SPEED_UP_TIME = 43200L;  // second
	public const long PER_SPEED_UP_TIME = 14400L;  // second

	public const int NENU_SIX_LINES = 6;
	public const int NENU_SEVEN_LINES = 7;
	public const int MENU_EIGHT_LINES = 8;
	public const int THREE_HOURS = 3;
	public const int CASH_GUIDE_REWARD = 3;

    /// <summary>
    /// Menu ids run from 0 to 6 without gaps.
    /// </summary>
    public enum MenuItemId
    {
        Manager = 0,
        Upgrade = 1,
        Angel = 2,
        Unlocks = 3,
        GoldBoosts = 4,
        Options = 5,
        Feedback = 6
    }

    /// <summary>
    /// Product ids start at 1 and run to 10 without gaps. The guide windows index product lists
    /// from 0 with their own constants instead of using these values.
    /// </summary>
    public enum ProductId
    {
        WheatPlanting = 1,

        PopularFarming = 2,

        Restaurant = 3,

        ClothingStore = 4,

        IronMine = 5,

        MotorCompany = 6,

        ElectronicsInc = 7,

        PharmaGroup = 8,

        Bank = 9,

        OilCompany = 10,
    }
}
