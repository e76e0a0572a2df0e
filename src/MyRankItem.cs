/*
 * Fills one leaderboard row from an EventLeaderboardItem: the player name, the score with its unit
 * on a second line, and the rank. The rank is a sprite for the top three and a number below that.
 * The row that belongs to the current user gets an orange card and darker text colours.
 */
using UnityEngine;
using System.Collections.Generic;

public class MyRankItem : MonoBehaviour
{
    private EventLeaderboardItem eventLeaderboardItem;
    private Dictionary<string, GameObject> allObjects;

    public void Init(EventLeaderboardItem eventLeaderboardItem)
    {
        this.eventLeaderboardItem = eventLeaderboardItem;
        InitView();
    }

    private void InitView()
    {
        allObjects = GameUIUtils.CollectAllGameObjects(gameObject);

        //我的排名item
        UILabel PlayerName = allObjects["PlayerName"].GetComponent<UILabel>();
        PlayerName.text = eventLeaderboardItem.user_name;
        UILabel AngelNum = allObjects["AngelNum"].GetComponent<UILabel>();
        AngelNum.text = eventLeaderboardItem.score.ToIntegerString(0, false) + "\n" + eventLeaderboardItem.score.GetDanWei();


        // The current user is found by comparing the stored user id with the row's user_id.
        if (Singleton<UserDataManager>.Instance.GetUserId().Equals(eventLeaderboardItem.user_id))
        {
            UISprite MyRankItemBg = allObjects["MyRankItemBg"].GetComponent<UISprite>();
            MyRankItemBg.spriteName = "Leaderboard_RankOrange_Card";

            Color32 labelColor = new Color32(143,83, 0,255);
            Color32 goldLabelColor = new Color32(123,60,0,255);
            PlayerName.color = labelColor;
            AngelNum.color = goldLabelColor;
        }

        // Any rank of 3 or less, including zero or a negative rank, takes the sprite path; for
        // example, rank 2 shows the sprite "Rank_2".
        if (eventLeaderboardItem.rank <= 3)
        {
            UISprite RankImage = allObjects["RankImage"].GetComponent<UISprite>();
            RankImage.gameObject.SetActive(true);
            RankImage.spriteName = "Rank_" + eventLeaderboardItem.rank;
        }
        else
        {
            UILabel RankNum = allObjects["RankNum"].GetComponent<UILabel>();
            RankNum.gameObject.SetActive(true);
            RankNum.text = eventLeaderboardItem.rank.ToString();
        }
    }

}
