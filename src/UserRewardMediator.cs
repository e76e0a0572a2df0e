/*
 * Shows the rewards the player earned in the event, along with the player's rank. OnRegister only
 * opens the window and indexes its children. The content is built when a "user_reward_model"
 * notification delivers the reward list. InitView then wires the button, writes the rank title and
 * lays out one to three reward cards the same way EventRewardMediator does.
 */
using UnityEngine;
using System.Collections;
using PureMVC.Interfaces;
using System.Collections.Generic;
using System;

public class UserRewardMediator : WindowMediator
{
    public const string NAME = "UserRewardMediator";

    private Dictionary<string, GameObject> allObjects;

    /// <summary>
    /// Set only by the notification, and read by InitView, so InitView must not run before the
    /// notification arrives.
    /// </summary>
    private List<EventRewardModel> rewardModelList;

    public UserRewardMediator() : base(NAME)
    {

    }

    public override void OnRegister()
    {
        GameObject monoview = ShowCommonWindow(WindowID.WindowID_UserReward, "Event/UserRewardPanel").gameObject;
        ViewComponent = monoview;
        allObjects = GameUIUtils.CollectAllGameObjects(monoview);
    }

    private void InitView()
    {
        // The close button is found under the name "CoolBtn".
        GameObject btnClose = allObjects["CoolBtn"];
        UIEventListener.Get(btnClose).onClick = ClickCool;

        UILabel TitleLabel = allObjects["RankLabel"].GetComponent<UILabel>();
        // The rank comes from CommonNativaDataManager, not from the notification; for example,
        // rank 7 shows "Rank :7".
        TitleLabel.text = "Rank :" + Singleton<CommonNativaDataManager>.Instance.EventRank;

        GameObject rewardLayout = allObjects["Reward"];
        // One card keeps the prefab's position, two go at x -100 and 100, and three go at x -180,
        // 0 and 180. Any other count adds no cards.
        switch (rewardModelList.Count)
        {
            case 1:
                GameObject item = NGUITools.AddChild(rewardLayout, ResourceUtils.LoadPrefabs("Event/RewardItem"));
                item.GetComponent<EventRewardItem>().Init(rewardModelList[0]);
                break;
            case 2:
                GameObject item1 = NGUITools.AddChild(rewardLayout, ResourceUtils.LoadPrefabs("Event/RewardItem"));
                item1.transform.localPosition = new Vector3(-100, 0);
                item1.GetComponent<EventRewardItem>().Init(rewardModelList[0]);

                GameObject item2 = NGUITools.AddChild(rewardLayout, ResourceUtils.LoadPrefabs("Event/RewardItem"));
                item2.transform.localPosition = new Vector3(100, 0);
                item2.GetComponent<EventRewardItem>().Init(rewardModelList[1]);

                break;
            case 3:
                GameObject item3 = NGUITools.AddChild(rewardLayout, ResourceUtils.LoadPrefabs("Event/RewardItem"));
                item3.transform.localPosition = new Vector3(-180, 0);
                item3.GetComponent<EventRewardItem>().Init(rewardModelList[0]);

                GameObject item4 = NGUITools.AddChild(rewardLayout, ResourceUtils.LoadPrefabs("Event/RewardItem"));
                item4.transform.localPosition = new Vector3(0, 0);
                item4.GetComponent<EventRewardItem>().Init(rewardModelList[1]);

                GameObject item5 = NGUITools.AddChild(rewardLayout, ResourceUtils.LoadPrefabs("Event/RewardItem"));
                item5.transform.localPosition = new Vector3(180, 0);
                item5.GetComponent<EventRewardItem>().Init(rewardModelList[2]);

                break;
        }
    }
    private void ClickCool(GameObject go)
    {
        // Plays the click sound, then closes this window.
        Singleton<SoundManager>.Instance.playButtonClip();
        GameUIUtils.OnCloseWindow(WindowID.WindowID_UserReward);
    }

    public override IEnumerable<string> ListNotificationInterests
    {
        get
        {
            return new List<string>
            {
               	"user_reward_model",

            };
        }
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case "user_reward_model":
                // The body must be a List<EventRewardModel>, and any other type throws
                // InvalidCastException. A null body leaves the list null, so reading Count in
                // InitView throws.
                rewardModelList = (List <EventRewardModel>)notification.Body;
                InitView();
                break;
        }
    }

}
