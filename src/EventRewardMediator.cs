/*
 * Shows the reward details of one leaderboard tier. OnRegister only opens the window and indexes
 * its children. The content is built when a "current_rank_reward_pos" notification arrives, and
 * its integer body selects an entry in the event manager's CurrentRewardList. InitView then wires
 * the close button, writes the rank range into the title and lays out one to three reward cards
 * from the Event/RewardItem prefab.
 */
using UnityEngine;
using System.Collections;
using PureMVC.Interfaces;
using System.Collections.Generic;
using System;

public class EventRewardMediator : WindowMediator
{
    public const string NAME = "EventRewardMediator";

    private Dictionary<string, GameObject> allObjects;

    /// <summary>
    /// The tier chosen by the last notification; it stays null until the first notification sets
    /// it.
    /// </summary>
    private EventRewardConfigModel rewardConfigModel;
  
    public EventRewardMediator() : base(NAME)
    {

    }

    public override void OnRegister()
    {
        WindowBridgeView windowBridgeView = ShowCommonWindow(WindowID.WindowID_EventReward, "Event/EventRewardPanel");
        GameObject monoview = windowBridgeView.gameObject;
        ViewComponent = monoview;
        allObjects = GameUIUtils.CollectAllGameObjects(monoview);
    }

    private void InitView()
    {
        GameObject btnClose = allObjects["CloseBtn"];
        UIEventListener.Get(btnClose).onClick = ClickClose;

        UILabel TitleLabel = allObjects["TitleLabel"].GetComponent<UILabel>();
        // For example, UpperRank 11 and FloorRank 20 give "Tier Rewards: Rank 11-20".
        TitleLabel.text = "Tier Rewards: Rank " + rewardConfigModel.UpperRank + "-" + rewardConfigModel.FloorRank;

        GameObject rewardLayout = allObjects["Reward"];
        // Cards are spaced evenly about the layout's centre: one card keeps the prefab's own
        // position, two go at x -100 and 100, and three go at x -180, 0 and 180. Any other count,
        // including zero, adds no cards.
        switch (rewardConfigModel.RewardList.Count)
        {
            case 1:
                GameObject item = NGUITools.AddChild(rewardLayout, ResourceUtils.LoadPrefabs("Event/RewardItem"));
                item.GetComponent<EventRewardItem>().Init(rewardConfigModel.RewardList[0]);
                break;
            case 2:
                GameObject item1 = NGUITools.AddChild(rewardLayout, ResourceUtils.LoadPrefabs("Event/RewardItem"));
                item1.transform.localPosition = new Vector3(-100, 0);
                item1.GetComponent<EventRewardItem>().Init(rewardConfigModel.RewardList[0]);

                GameObject item2 = NGUITools.AddChild(rewardLayout, ResourceUtils.LoadPrefabs("Event/RewardItem"));
                item2.transform.localPosition = new Vector3(100, 0);
                item2.GetComponent<EventRewardItem>().Init(rewardConfigModel.RewardList[1]);

                break;
            case 3:
                GameObject item3 = NGUITools.AddChild(rewardLayout, ResourceUtils.LoadPrefabs("Event/RewardItem"));
                item3.transform.localPosition = new Vector3(-180, 0);
                item3.GetComponent<EventRewardItem>().Init(rewardConfigModel.RewardList[0]);

                GameObject item4 = NGUITools.AddChild(rewardLayout, ResourceUtils.LoadPrefabs("Event/RewardItem"));
                item4.transform.localPosition = new Vector3(0, 0);
                item4.GetComponent<EventRewardItem>().Init(rewardConfigModel.RewardList[1]);

                GameObject item5 = NGUITools.AddChild(rewardLayout, ResourceUtils.LoadPrefabs("Event/RewardItem"));
                item5.transform.localPosition = new Vector3(180, 0);
                item5.GetComponent<EventRewardItem>().Init(rewardConfigModel.RewardList[2]);

                break;
        }
    }
    private void ClickClose(GameObject go)
    {
        // Plays the click sound, then closes this window by its id.
        Singleton<SoundManager>.Instance.playButtonClip();
        GameUIUtils.OnCloseWindow(WindowID.WindowID_EventReward);
    }

    public override IEnumerable<string> ListNotificationInterests
    {
        get
        {
            return new List<string>
            {
               	"current_rank_reward_pos",

            };
        }
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case "current_rank_reward_pos":
                // The body must be a boxed int; it is unboxed directly, so a body of any other
                // type throws InvalidCastException.
                int position = (int)notification.Body;
                rewardConfigModel = Singleton<AdventureEventManager>.Instance.CurrentRewardList[position];
                // InitView runs only from here, so the window shows nothing beyond its prefab
                // until the tier is known.
                InitView();
                break;
        }
    }

}
