/*
 * Builds the row of bottom prop items from the controller's list, wires each item's button, and
 * runs the rewarded-ad and cooldown flow for watch-ad items. Each spawned item is named after its
 * index in that list, and that name is how a click is mapped back to its model; the same index
 * keys the label and button dictionaries. A click stores the chosen model and ad type in fields
 * that HandleAdResult reads later, so a result applies to the prop clicked last. Repeated calls to
 * UpadateButtonTime count the cooldowns down and switch buttons between their waiting and
 * available looks.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;


public class LoginBottomPropsView
{
    /// <summary>
    /// Button labels keyed by list index; UpdateGridItem fills it, so only items that were actually
    /// spawned have entries.
    /// </summary>
    private Dictionary<int, UILabel> freeAdLabelDic = new Dictionary<int, UILabel>();
    private Dictionary<int, UISprite> watchSpriteDic = new Dictionary<int, UISprite>();
    /// <summary>
    /// Type of the ad last requested by ClickButton; -1 until the first request, and -1 matches no
    /// case in HandleAdResult.
    /// </summary>
    private int currentWatchAdType = -1;

    /// <summary>
    /// Static, so each constructor overwrites it with the handler of the most recently built view.
    /// </summary>
    public static RewardAdsManager.SendResult adHandler;

    List<BottomPropsViewModel> propModelList;
    UITable mUITable;
    BottomPropsController propsController;
    BottomPropsViewModel currentPropsModel;

    public LoginBottomPropsView(Dictionary<string, GameObject> allObjects)
    {
        
        // Requires an object named "Grid" with a UITable in the collected map, otherwise the
        // indexer throws.
        mUITable = allObjects["Grid"].GetComponent<UITable>();

        InitData();

        adHandler = HandleAdResult;
    }

    private void InitData()
    {
        propsController = new BottomPropsController();
        propModelList = propsController.GetBottomPropsList();

        // Placeholder so currentPropsModel is not null before the first click.
        currentPropsModel = new BottomPropsViewModel();
	}

    public void InitBottomGrid(List<UserProductModel> productList)
    {
        foreach (BottomPropsViewModel propsViewModel in propModelList)
        {
            // Skipped items leave gaps: positions still come from the full list, so names and
            // dictionary keys stay aligned with propModelList.
            if(propsViewModel.type == BottomPropsController.ProductOffType && !Singleton<SwitchersManager>.Instance.ShouldShowCountoff) continue;
			
			if(propsViewModel.type == BottomPropsController.SkipType && propsViewModel.isWatchAd && !Singleton<SwitchersManager>.Instance.ShouldShowSkip30Min) continue;

            // The full-list index, not a count of spawned items; e.g. if item 1 is skipped, the
            // next item is still named "2".
            int position = propModelList.IndexOf(propsViewModel);

            GameObject innerPushItem = NGUITools.AddChild(mUITable.gameObject, ResourceUtils.LoadPrefabs("item/main_bottom_props_item", false));
            // ClickButton parses this name back to an index through the button's parent, so the
            // button must stay a direct child of this object.
            innerPushItem.name = position.ToString();
            if(Singleton<UserDataManager>.Instance.IsPadScreen()){
                // Pad screens get items at 45% scale; other screens at full size.
                innerPushItem.transform.localScale = new Vector3(0.45f, 0.45f, 1);
            }
            else{
                innerPushItem.transform.localScale = new Vector3(1f, 1f, 1);
            }
            UpdateGridItem(innerPushItem, propsViewModel, position);
        }

        // Runs after every item exists, because it reads the dictionaries filled by
        // UpdateGridItem.
        CheckAllAdState();
    }

    private void UpdateGridItem(GameObject innerPushItem, BottomPropsViewModel propsViewModel, int position)
    {
        // Lookups below are by child name; each named child must exist in the prefab or the
        // indexer throws.
        Dictionary<string, GameObject> allObjects = GameUIUtils.CollectAllGameObjects(innerPushItem);

        UILabel propsContent = allObjects["prop_content"].GetComponent<UILabel>();
        UISprite propsIcon = allObjects["prop_icon"].GetComponent<UISprite>();
        UILabel propsTitle = allObjects["prop_title"].GetComponent<UILabel>();
        GameObject adButton = allObjects["prop_button"];
        UIEventListener.Get(adButton).onClick = ClickButton;
        // Dictionary.Add throws on a duplicate key, so each position can be built only once per
        // view instance.
        watchSpriteDic.Add(position, adButton.GetComponent<UISprite>());

        UISprite iconBg = allObjects["prop_icon_bg"].GetComponent<UISprite>();

        UILabel adButtonLabel = allObjects["prop_button_label"].GetComponent<UILabel>();
        freeAdLabelDic.Add(position, adButtonLabel);

        UILabel buttonLabelDiamond = allObjects["prop_button_label_diamond"].GetComponent<UILabel>();

        propsTitle.text = propsViewModel.name;
        // Icon sprite name is "Icon_" plus the model id, e.g. id 3 gives "Icon_3".
        propsIcon.spriteName = "Icon_" + propsViewModel.id;

        switch(propsViewModel.type)
        {
            case BottomPropsController.SkipType:
                // The watch-ad skip shows the ad label and hides the diamond price; the paid skip
                // does the reverse.
                if (propsViewModel.isWatchAd)
                {
                    propsContent.text = "Watch a video to get " + propsController.getTimeStr(propsViewModel.time) + " worth of profits instantly!";
                    iconBg.spriteName = "3";

                    buttonLabelDiamond.gameObject.SetActive(false);
                }
                else
                {
                    propsContent.text = "Get " + propsController.getTimeStr(propsViewModel.time) + " worth of profits instantly!";
                    iconBg.spriteName = "2";

                    adButtonLabel.gameObject.SetActive(false);
                    // The NGUI colour prefix tints the price text.
                    buttonLabelDiamond.text = "[faff00]" + propsViewModel.price;
                }
             
                break;
            case BottomPropsController.ProductOffType:
                buttonLabelDiamond.gameObject.SetActive(false);
                // Items of any other type get no body text and no icon background.
                propsContent.text = string.Format("Give a 50% discount on the cost of expanding all industries in {0} seconds.", propsViewModel.time);
                iconBg.spriteName = "4";
                break;
		}
    }

    void ClickButton(GameObject obj)
    {
        Singleton<SoundManager>.Instance.playButtonClip();
        // Recovers the list index from the item name set in InitBottomGrid.
        int position = ConvertUtil.Str2Int(obj.transform.parent.name);
        // Stored for HandleAdResult, which reads its time and id after the ad finishes.
        currentPropsModel = propModelList[position];
        switch(currentPropsModel.type)
        {
            case BottomPropsController.SkipType:
                if (currentPropsModel.isWatchAd)
				{
                    currentWatchAdType = BottomPropsController.SkipType;
                    Singleton<EventLogger>.Instance.LogEventTotal("user_video_request", "from", "skip");
					if (Singleton<RewardAdsManager>.Instance.IsCanShow())
                    {
						// When an ad is ready it plays with HandleAdResult as its callback;
						// otherwise a loading window opens and a notification is sent instead.
						Singleton<RewardAdsManager>.Instance.ShowAd(HandleAdResult);
                    }
                    else
                    {
                        GameUIUtils.OnShowWindow(WindowID.WindowID_AdLoading);
                        Facade.Instance.SendNotification("cmd_ad_loading_from_bottom_prop");
					}
                }
                else
                    {
                // A paid skip goes through a confirm window, and the model is passed as the
                // notification body.
                GameUIUtils.OnShowWindow(WindowID.WindowID_BottomConfirm);
                Facade.Instance.SendNotification("cmd_buttom_confirm", currentPropsModel);
			}
                break;
            case BottomPropsController.ProductOffType:
                currentWatchAdType = BottomPropsController.ProductOffType;
                Singleton<EventLogger>.Instance.LogEventTotal("user_video_request", "from", "50discount");
				if (Singleton<RewardAdsManager>.Instance.IsCanShow())
                {
					Singleton<RewardAdsManager>.Instance.ShowAd(HandleAdResult);
                }
                else
                {
                    GameUIUtils.OnShowWindow(WindowID.WindowID_AdLoading);
                    Facade.Instance.SendNotification("cmd_ad_loading_from_bottom_prop");
                }
                break;

        }
    }

    void HandleAdResult(AdResult adResult, string name, string placementId)
    {
        // Any result other than success changes nothing, so the button stays available.
        if(adResult == AdResult.AD_SUCCESS)
        {
            // Dispatches on the type saved at click time.
            switch(currentWatchAdType)
            {
                case BottomPropsController.SkipType:
                    // Starts a 180-second cooldown on list entry 0; UpadateButtonTime counts it
                    // down.
                    propModelList[0].AdLeftTime = 180;
                    BigNumber instantCash = new BigNumber();
                    // The prop time is multiplied by 60 and truncated to int, e.g. time 1.5 gives
                    // 90.
                    instantCash.set(CalculateMoneyUtil.GetEarnedNumberByMinutes((int)(currentPropsModel.time * 60d)));
                                   Singleton<AchieveWallUtil>.Instance.AddInstantCash((float)currentPropsModel.time, instantCash);
                                   Singleton<EventLogger>.Instance.LogEventByMap("play_video_maps", "from",
                                                            "skip 1h");
									Singleton<EventLogger>.Instance.LogEventTotal("play_video_total", "from",
                                                             "skip 1h");
									Singleton<EventLogger>.Instance.LogEventTotal("play_video_mediation", "skip 1h",
								 string.Format("{0}_{1}", name, placementId));
									Singleton<EventLogger>.Instance.LogEventByMap("skip_time_bottom_maps", "result",
                                                             "buy_success_ID_" + currentPropsModel.id);
									Singleton<EventLogger>.Instance.LogEventTotal("skip_time_bottom_total", "result",
                                                   "buy_success_ID_" + currentPropsModel.id);
                    // Switches entry 0's button to its waiting look at once instead of on the next
                    // tick.
                    AdWaitingState(0);
                    // Records the watch time; UpadateButtonTime resets it to 0 when the cooldown
                    // reaches zero.
                    Singleton<UserDataManager>.Instance.SetBottomWatchTime(TimeUtils.GetCurrentUTSeconds());

                    LogEventByDay();
                    break;
                case BottomPropsController.ProductOffType:
                    // Entry 1 gets a 10800-second (three-hour) cooldown.
                    propModelList[1].AdLeftTime = 10800;
                    AdWaitingState(1);
                    Singleton<EventLogger>.Instance.LogEventTotal("play_video_total", "from",
                                             "50discount");
                    Singleton<EventLogger>.Instance.LogEventTotal("play_video_mediation", "50discount",
                             string.Format("{0}_{1}", name, placementId));

                    // Stores when the discount began; UpadateButtonTime resets it to 0 when the
                    // cooldown ends.
                    Singleton<UserDataManager>.Instance.ProductCountOffTime = TimeUtils.GetCurrentUTSeconds();
                    Facade.Instance.SendNotification("cmd_product_count_off");

                    break;

            }



           
        }
    }

    void LogEventByDay()
    {
        LogEventModel model = Singleton<UserDataManager>.Instance.SkipTimeLog;
        // A new day resets the count to 1, and the same day increments it; e.g. the third watch
        // today logs "3".
        if (model.Day == DateTime.Now.DayOfYear)
        {
            model.Times++;
        }
        else
        { 
            model.Day = DateTime.Now.DayOfYear;
            model.Times = 1;           
        }

        Singleton<EventLogger>.Instance.LogEventTotal("watch_skip_24h", "action", model.Times.ToString());
        // Assigned back through the property so the user data manager receives the new day and
        // count.
        Singleton<UserDataManager>.Instance.SkipTimeLog = model;
    }


    void CheckAllAdState()
    {
        for (int i = 0; i < propModelList.Count; i++)
        {
            BottomPropsViewModel model = propModelList[i];
            // Only watch-ad items are touched; a nonzero AdLeftTime means the cooldown is still
            // running.
            if (model.isWatchAd)
            {
                if (model.AdLeftTime != 0)
                {
                    AdWaitingState(i);
                }
                else
                {
                    AdAvailableState(i);
                }
            }
        }
    }

    void AdWaitingState(int position)
    {
        UILabel title;
        // Both lookups are guarded because skipped items have no dictionary entries.
        if(freeAdLabelDic.ContainsKey(position))
        {
            title = freeAdLabelDic[position];
            // The label shows the remaining cooldown as formatted by TimeUtils.
            title.text = "[ffffff]" + TimeUtils.GetTimeFormat(propModelList[position].AdLeftTime);
        }

        UISprite spriteButton;
        if(watchSpriteDic.ContainsKey(position))
        {
            spriteButton = watchSpriteDic[position];
            // Disabling the UIButton and clearing onClick together stop the button from reacting
            // while the countdown runs.
            spriteButton.GetComponent<UIButton>().enabled = false;
            spriteButton.spriteName = "Button_2";
            UIEventListener.Get(spriteButton.transform.gameObject).onClick = null;
        }
    }

    void AdAvailableState(int position)
    {
        if(freeAdLabelDic.ContainsKey(position))
        {
            UILabel title = freeAdLabelDic[position];
            // Reactivates the label in case it was hidden earlier.
            title.gameObject.SetActive(true);
            title.text = "[faff00]Watch[-]";
        }

        if(watchSpriteDic.ContainsKey(position))
        {
            UISprite spriteButton = watchSpriteDic[position];
            spriteButton.spriteName = "Button_3";
            spriteButton.GetComponent<UIButton>().enabled = true;
            // Restores the click handler that AdWaitingState removed.
            UIEventListener.Get(spriteButton.transform.gameObject).onClick = ClickButton;
        }
    }

    /// <summary>
    /// Each call subtracts one from each running cooldown, so calling it once per second makes
    /// AdLeftTime count seconds.
    /// </summary>
    public void UpadateButtonTime()
    {
        for(int i = 0; i < propModelList.Count; i++)
        {
            BottomPropsViewModel model = propModelList[i];

            if(!model.isWatchAd) continue;

            if(model.AdLeftTime != 0)
            {
                // E.g. a fresh skip cooldown of 180 reaches 0 after 180 calls, and the call after
                // that makes the button available.
                model.AdLeftTime--;
                AdWaitingState(i);
            }
            else
            {
                // Items that are not skips clear the discount start time instead of the watch
                // time.
                if(model.type == BottomPropsController.SkipType)
                {
                    Singleton<UserDataManager>.Instance.SetBottomWatchTime(0);
                }
                else
                {
                    Singleton<UserDataManager>.Instance.ProductCountOffTime = 0;
                }
				// Runs on every call while the cooldown is zero, reapplying the available state
				// each time.
				AdAvailableState(i);
            }
        }
    }
}
