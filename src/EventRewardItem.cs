/*
 * Fills one reward card from an EventRewardModel. Init stores the model and indexes the card's
 * children by name, then InitView sets the count, name, icon and star. The reward type picks one
 * of three layouts, which differ in icon sprite, size and offset. A type that matches none of the
 * RewardConst values leaves the name, icon and star as the prefab set them.
 */
using UnityEngine;
using System.Collections.Generic;

public class EventRewardItem : MonoBehaviour {

    private EventRewardModel eventRewardModel;
    private Dictionary<string, GameObject> allObjects;

    public void Init(EventRewardModel eventRewardModel)
    {
        this.eventRewardModel = eventRewardModel;
        // This must run before InitView, which reads the children only through this map.
        allObjects = GameUIUtils.CollectAllGameObjects(gameObject);
        InitView();
    }

    private void InitView()
    {
        UILabel RewardItemNum = allObjects["RewardItemNum"].GetComponent<UILabel>();
        RewardItemNum.text = eventRewardModel.RewardNumber.ToString();
        
        UILabel ItemName = allObjects["ItemName"].GetComponent<UILabel>();
        UISprite StarSprite = allObjects["star"].GetComponent<UISprite>();
        UISprite RewardIcon = allObjects["RewardIcon"].GetComponent<UISprite>();

        switch (eventRewardModel.RewardType)
        {
            case RewardConst.DIAMOND:

                // Diamonds and suits carry no star overlay, so the star child is hidden.
                StarSprite.gameObject.SetActive(false);
                //show diamond
                ItemName.text = "Diamonds";
                RewardIcon.spriteName = "diamond_3";
                RewardIcon.width = 155;
                RewardIcon.height = 92;
                RewardIcon.gameObject.transform.localPosition = new Vector3(0, -6, 0);
                break;
            case RewardConst.FASHION_DRESS:

                StarSprite.gameObject.SetActive(false);
                //show fashion_dress
                ItemName.text = "Suit";
                // The icon sprite comes from the suit's decoration entry; an unknown suit name
                // gives an empty sprite name.
                RewardIcon.spriteName = SuitUtils.GetSuitName(eventRewardModel.RewardDetail);
                RewardIcon.width = 98;
                RewardIcon.height = 98;
                RewardIcon.gameObject.transform.localPosition = new Vector3(0, -8, 0);
                break;
            case RewardConst.BADGE:
                //我的徽章
                ItemName.text = "Badge";
                StarSprite.gameObject.SetActive(true);
                RewardIcon.width = 144;
                RewardIcon.height = 144;

                var itemNameStr = string.Empty;
                var starNameStr = string.Empty;
                // Fills both names through ref arguments: the icon sprite for RewardIcon and the
                // star sprite for StarSprite.
                BadgeUtil.GetBageName(eventRewardModel.RewardDetail, ref itemNameStr, ref starNameStr);

                RewardIcon.spriteName = itemNameStr;
                StarSprite.spriteName = starNameStr;

                RewardIcon.gameObject.transform.localPosition = new Vector3(0, 2, 0);
                break;
        }
    }
}
