/// <summary>
/// Holds atlas name strings as const fields, each compiled into its callers. The value, not the
/// field name, is what gets passed: CLOTH_ATLAS gives "Clothes" and ICON_ATLAS gives "IconBG".
/// Changing a value requires rebuilding the callers.
/// </summary>
public class AtlasConst
{
    public const string BOTTOM_ATLAS = "BottomAtlas";
    public const string BOTTOM_CONFIRM_ATLAS = "BottomConfirmAtlas";
    public const string FREE_DIAMOND_ATLAS = "FreediamondAtlas";
    public const string GUIDE_ATLAS = "GuideAtlas";
    public const string MAIN_ATLAS = "MainAtlas";
    public const string MONEY_AMIN0 = "MoneyAmin0";
    public const string MONEY_AMIN1 = "MoneyAmin1";
    public const string OFFLINE_ATLAS = "OfflineAtlas";
    public const string RATE_US_ATLAS = "RateUsAtlas";
    public const string SHOP_ATLAS = "ShopAtlas";
    public const string SLOTS_ATLAS = "SlotsAtlas";
    public const string SLOTS_BG_ATLAS = "SlotsBGAtlas";
    public const string MENU_ATLAS = "MenuAtlas";
    public const string LEVEL_ATLAS = "LevelAtals";
    public const string CLOTH_ATLAS = "Clothes";
    public const string REWARD_ATALS = "RewardAtlas";
    public const string ICON_ATLAS = "IconBG";
}
