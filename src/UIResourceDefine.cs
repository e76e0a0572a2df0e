/*
 * Maps each WindowID to a class name string, and also holds two path fragments. The map is
 * built by one collection initializer when the type is first used. That initializer calls Add, so
 * a repeated WindowID key would throw ArgumentException, surfacing as TypeInitializationException
 * on every later access. The names are plain strings, not checked against real types, and they
 * follow no single pattern: WindowID_Setting maps to "SettingView" and WindowID_ShopBuySuccess to
 * "ShopBuySuccess". The field is public, static and not readonly, so all callers share one
 * dictionary that any code can alter. Each window has one WindowID, the one it is opened with, and
 * every WindowID is a key here, so indexing throws KeyNotFoundException only for a key taken out.
 */
using System.Collections.Generic;
/// <summary>
///  UI资源定义类
/// </summary>
public class UIResourceDefine
{
    /// <summary>
    /// 窗口索引和类的map
    /// </summary>
    public static Dictionary<WindowID, string> windowKeyClass = new Dictionary<WindowID, string>()
    {
            { WindowID.WindowID_Login             , "LoginMediator"                  }
            , { WindowID.WindowID_Menu              , "MenuMediator"                   }
            , { WindowID.WindowID_Unlocks           , "UnlocksMediator"                }
            , { WindowID.WindowID_UnlockGallery     , "UnlockGalleryMediator"          }
            , { WindowID.WindowID_Upgrade           , "UpgradeMediator"                }
            , { WindowID.WindowID_Manager           , "ManagerMediator"                }
            , { WindowID.WindowID_Shop              , "ShopMediator"                   }
            , { WindowID.WindowID_ShopBuySuccess    , "ShopBuySuccess"                 }
            , { WindowID.WindowID_Setting           , "SettingView"                    }
            , { WindowID.WindowID_WatchAd           , "AdWatchMediator"                }
            , { WindowID.WindowID_Welcome           , "WelcomeMediator"                }
            , { WindowID.WindowID_EarnedMoney       , "EarnedMoneyMediator"            }
            , { WindowID.WindowID_RateUs            , "RateUsMediator"                 }
            , { WindowID.WindowID_Feedback          , "FeedbackMediator"               }
            , { WindowID.WindowID_AdLoading         , "AdLoadingMediator"              }
            , { WindowID.WindowID_BuyAd             , "BuyAdMediator"                  }
            , { WindowID.WindowID_AchieveUnlocks    , "AchieveUnlocksMediator"         }
            , { WindowID.WindowID_FreeBonus         , "FreeBonusMediator"              }
            , { WindowID.WindowID_AdBuyFiveEarnings , "AdBuyFiveEarningsMediator"      }
            , { WindowID.WindowID_AnglePanel        , "ClaimAngleMediator"             }
            , { WindowID.WindowID_EarnMoreAngel     , "EarnMoreAngelMediator"          }
            , { WindowID.WindowID_ClaimWithDiamond  , "ClaimWithDiamondMediator"       }
            , { WindowID.WindowID_Slots             , "SlotsMediator"                  }
            , { WindowID.WindowID_ConfirmAngel      , "ConfirmAngelMediator"           }
            , { WindowID.WindowID_BottomConfirm     , "BottomPropsConfirmMediator"     }
            , { WindowID.WindowID_Daily_Buy         , "DailyBuyMediator"               }
            , { WindowID.WindowID_Adventure         , "AdVentureMediator"              }
            , { WindowID.WindowID_Achievement       , "AchievementMediator"            }
            , { WindowID.WindowID_Multiplier        , "MultiplierMediator"             }
            , { WindowID.WindowID_DownloadReward    , "DowadloadRewardMediator"        }
            , { WindowID.WindowID_AngelLevelUp      , "AngelLevelUpMediator"           }
            , { WindowID.WindowID_PropsAnim         , "PropsAnimMediator"              }
            , { WindowID.WindowID_FirstProductClick , "FirstProductClick"              }
            , { WindowID.WindowID_BuyFirstProduct   , "BuyFirstProduct"                }
            , { WindowID.WindowID_BuyManager        , "BuyManager"                     }
            , { WindowID.WindowID_BuySecondProduct  , "BuySecondProduct"               }
            , { WindowID.WindowID_ChangeBuyRate     , "ChangeBuyRate"                  }
            , { WindowID.WindowID_WatchADGuide      , "WatchAd"                        }
            , { WindowID.WindowID_AchievementGuide  , "AchievementGuide"               }
            , { WindowID.WindowID_MainLayerAngelGuide , "MainLayerAngelGuide"          }
            , { WindowID.WindowID_AdventureGuide    , "AdventureGuide"                 }
            , { WindowID.WindowID_ExchangeGoldCoin  , "ExchangeGoldCoinMediator"       }
            , { WindowID.WindowID_NeedGoldCoins     , "NeedGoldCoinsMediator"          }
            , { WindowID.WindowID_MainLayerGoldGuide , "GoldGuideMediator"             }
            , { WindowID.WindowID_FreeGold          , "FreeGoldMediator"               }
            , { WindowID.WindowID_SpeedUp           , "SpeedUpMediator"                }
            , { WindowID.WindowID_AfterGold         , "AfterGoldMediator"              }
            , { WindowID.WindowID_CashExpress       , "CashExpressMediator"            }
            , { WindowID.WindowID_CashExpressGuide  , "CashExpressGuide"               }
            , { WindowID.WindowID_CashParticle      , "CashParticleMediator"           }
            , { WindowID.WindowID_TestDailyOffer    , "IOSTestDailyOfferMediator"      }
            , { WindowID.WindowID_DiamondToast      , "DiamondToastMediator"           }
            , { WindowID.WindowID_DiamondAnim       , "DiamondAnimMediator"            }
            , { WindowID.WindowID_SlotsGuide        , "SlotsGuideView"                 }
            , { WindowID.WindowID_FacebookLogin     , "FacebookLoginMediator"          }
            , { WindowID.WindowID_ChangeName        , "ChangeNameMediator"             }
            , { WindowID.WindowID_Leaderboard       , "LeaderboardMediator"            }
            , { WindowID.WindowID_Clothes           , "ClothesMediator"                }
            , { WindowID.WindowID_EventView         , "EventViewMediator"              }
            , { WindowID.WindowID_EventReward       , "EventRewardMediator"            }
            , { WindowID.WindowID_UserReward        , "UserRewardMediator"             }
            , { WindowID.WindowID_SpecialOffer      , "SpecialOfferMediator"           }
    };

    /// <summary>
    /// Relative folder prefix that ends in a slash, so a name appended directly lands inside it:
    /// UIPrefabPath + CommonPath gives "Prefabs/UI/Common". Because it is const, the text is copied
    /// into every caller at compile time, so changing it means rebuilding those callers. The lack
    /// of a leading slash keeps any path built from it relative.
    /// </summary>
    public const string UIPrefabPath = "Prefabs/UI/";

    /// <summary>
    /// A bare folder name with no slash on either side, so appending a further name needs its own
    /// separator. UIPrefabPath + CommonPath + "/" + "Button" gives "Prefabs/UI/Common/Button",
    /// while leaving out the "/" gives "Prefabs/UI/CommonButton".
    /// </summary>
    public const string CommonPath = "Common";
}
