/*
 * Fills one row of the reward-tier list and opens that tier's reward window when clicked. Init
 * stores the tier index and config and indexes the children. InitView takes the badge icon from
 * the tier's last reward, arranges the stars by index and writes the tier title and rank range.
 */
using UnityEngine;
using System.Collections.Generic;
using PureMVC.Patterns;

public class RewardTierItem : MonoBehaviour
{
    private Dictionary<string, GameObject> allObjects;

    //当前位置
    private int position;
    private EventRewardConfigModel eventRewardConfig;

    public void Init(int position, EventRewardConfigModel eventRewardConfig)
    {
        this.position = position;
        this.eventRewardConfig = eventRewardConfig;
        allObjects = GameUIUtils.CollectAllGameObjects(gameObject);
        InitView();
    }

    private void InitView()
    {
        // The reward list is read from the event manager at this row's index; the config passed to
        // Init supplies only the rank range.
        var rewardList=Singleton<AdventureEventManager>.Instance.CurrentRewardList[position].RewardList;
        // The last reward's detail is passed to BadgeUtil; a tier with an empty list throws
        // ArgumentOutOfRangeException here.
        var lastRewardModel=rewardList[rewardList.Count - 1];

        var rewardDetail=lastRewardModel.RewardDetail;

        string badgeItemName=string.Empty;
        string badgeStarName=string.Empty;

        BadgeUtil.GetBageName(rewardDetail, ref badgeItemName, ref badgeStarName);

        UISprite RewardIcon = allObjects["RewardIcon"].GetComponent<UISprite>();
        RewardIcon.spriteName = badgeItemName;

        //调整星星位置
        GameObject Star1 = allObjects["Star1"];
        GameObject Star2 = allObjects["Star2"];
        GameObject star3 = allObjects["Star3"];

        // Stars cycle with the index: remainder 0 keeps the prefab's three stars, 1 shows two
        // stars at x -12 and 12, and 2 shows only Star2. For example, index 4 gives 4 % 3 = 1 and
        // shows two stars.
        switch (position % 3)
        {
            case 1:
                Star1.transform.localPosition = new Vector3(-12, 0, 0);
                Star2.transform.localPosition = new Vector3(12, 0, 0);
                star3.SetActive(false);
                break;
            case 2:
                Star1.SetActive(false);
                star3.SetActive(false);
                break;
        }

        UILabel RewardName = allObjects["RewardName"].GetComponent<UILabel>();
        RewardName.text = "Tier " + (position + 1);
        UILabel RewardRank = allObjects["RewardRank"].GetComponent<UILabel>();
        RewardRank.text = eventRewardConfig.UpperRank + "-" + eventRewardConfig.FloorRank;
        GameObject viewRewardBtn = allObjects["ViewRewardBtn"];
        UIEventListener.Get(viewRewardBtn).onClick = OnClickViewReward;
    }

    private void OnClickViewReward(GameObject go)
    {
        Singleton<SoundManager>.Instance.playButtonClip();

        if (!GameUIUtils.IsShowWindow(WindowID.WindowID_EventReward))
        {
            GameUIUtils.OnShowWindow(WindowID.WindowID_EventReward);
            // The window is opened first and then sent the tier index, from which
            // EventRewardMediator builds its content. A click while the window is already open
            // does nothing.
            Facade.Instance.SendNotification("current_rank_reward_pos", position);
        }
    }
}
