/// <summary>
/// Tutorial guide ids, the ID column of data/guide and the ids saved in the shown-guide list.
/// 0..6 are the forced new-user steps GuideManager.CheckNewGuide walks through (its
/// TOTAL_FORCE_NEW_USER_GUIDE), 7..16 the later guides; the code also opens several by number
/// (7 LoginItem, 8 LoginHelper, 9 LoginViewFactory, 10 UnlocksMediator, 11 and 15 LoginTopView,
/// 13 LoginAdventureGuide, 16 LoginCashExpressView). The last four are second names of guides
/// above, used where the code asks whether that guide was shown.
/// </summary>
public enum GuideID
{
    InVaild = -1,
    FirstProductClick = 0,
    FirstProductClickAgain1 = 1,
    FirstProductClickAgain2 = 2,
    FirstProductClickAgain3 = 3,
    BuyFirstProduct = 4,
    BuyFirstProductAgain = 5,
    BuyManager = 6,
    BuySecondProduct = 7,
    ChangeBuyRate = 8,
    WatchAD = 9,
    Achievement = 10,
    MainLayerFirstAngelGuide = 11,
    MainLayerSecondAngelGuide = 12,
    AdventureAfricaGuide = 13,
    SlotsGuide = 14,
    GoldsGuide = 15,
    CashExpressGuide = 16,

    HireManager = BuyManager,
    BuyMoreGuide = ChangeBuyRate,
    GoldGuide = WatchAD,
    SpeedUpGuide = WatchAD
}
