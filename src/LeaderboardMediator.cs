/*
 * Runs the event leaderboard window, which has three tabs: the player's nearby ranks, the top-50
 * list and the reward tiers. OnRegister indexes the window's children, wires the tab and close
 * buttons, opens the My Rank tab and logs the view. Each tab switch recolours the tab buttons and
 * shows that tab's column headers and scroll area. It also fills the tab's table from
 * AdventureEventManager the first time the source list is non-null, and later switches reuse the
 * rows already built. Closing the window asks the event manager to query the leaderboard again.
 */
using UnityEngine;
using PureMVC.Interfaces;
using System.Collections.Generic;

public class LeaderboardMediator : WindowMediator
{
    /// <summary>
    /// Height in local units of one rank row, used to turn a row count into a scroll offset.
    /// </summary>
    private const float ITEM_HEIGHT = 110f;
    public const string NAME = "LeaderboardMediator";

    private GameObject _Monoview;
    private Dictionary<string, GameObject> allObjects;

    private UISprite _MyRankSprite;
    private UISprite _Top50RankSprite;
    private UISprite _RewardTierSprite;


    /// <summary>
    /// Column headers: the rank, player and angel headers belong to the two rank tabs, and the tier
    /// headers belong to the reward tab.
    /// </summary>
    private GameObject _RankLabel;
    private GameObject _PlayerLabel;
    private GameObject _AngelLabel;
    private GameObject _TierLabel;
    private GameObject _TierRankLabel;

    /// <summary>
    /// Each table's parent holds the scroll view, and that parent is what a tab switch shows or
    /// hides.
    /// </summary>
    private GameObject _MyRankTable;
    private GameObject _Top50Table;
    private GameObject _RewardTierTable;

    //数据是否初始化
    private bool isMyRankInit=false;
    /// <summary>
    /// Each flag turns true only once its list has been built. While the source list is null the
    /// flag stays false, so the next visit to the tab tries again.
    /// </summary>
    private bool isTop50RankInit=false;
    private bool isRewardRTierInit=false;

    public LeaderboardMediator() : base(NAME)
    {

    }

    public override void OnRegister()
    {
        WindowBridgeView windowBridgeView = ShowCommonWindow(WindowID.WindowID_Leaderboard, "Event/LeaderBoardPanel");

        this._Monoview = windowBridgeView.gameObject;

        ViewComponent = this._Monoview;

        allObjects = GameUIUtils.CollectAllGameObjects(this._Monoview);

        // InitView must run first, because SetToMyRank uses the sprites and objects that InitView
        // looks up.
        InitView();
        SetToMyRank();

        Singleton<EventLogger>.Instance.LogEventTotal("show_leaderboard", "action", "show");
    }

    //初始化
    private void InitView()
    {
        _MyRankSprite = allObjects["MyRankBtn"].GetComponent<UISprite>();
        UIEventListener.Get(_MyRankSprite.gameObject).onClick = ClickMyRank;
        _Top50RankSprite = allObjects["Top50Btn"].GetComponent<UISprite>();
        UIEventListener.Get(_Top50RankSprite.gameObject).onClick = ClickTop50Ranks;
        _RewardTierSprite = allObjects["RewardTiersBtn"].GetComponent<UISprite>();
        UIEventListener.Get(_RewardTierSprite.gameObject).onClick = ClickRewardTiers;

        _RankLabel = allObjects["RankLabel"];
        _PlayerLabel = allObjects["PlayerLabel"];
        _AngelLabel = allObjects["AngelLabel"];
        _TierLabel = allObjects["TierLabel"];
        _TierRankLabel = allObjects["TierRankLabel"];
        GameObject btnClose = allObjects["CloseBtn"];
        UIEventListener.Get(btnClose).onClick = ClickClose;

        _MyRankTable = allObjects["MyRankTable"];
        _Top50Table = allObjects["Top50Table"];
        _RewardTierTable = allObjects["RewardTiersTable"];
    }

    private void ClickMyRank(GameObject go)
    {
        Singleton<SoundManager>.Instance.playButtonClip();
        SetToMyRank();
    }

    private void ClickTop50Ranks(GameObject go)
    {
        Singleton<SoundManager>.Instance.playButtonClip();
        SetToTop50Ranks();
    }

    private void ClickRewardTiers(GameObject go)
    {
        Singleton<SoundManager>.Instance.playButtonClip();
        SetToRewardTier();
    }

    private void ClickClose(GameObject go)
    {
        Singleton<SoundManager>.Instance.playButtonClip();
        GameUIUtils.OnCloseWindow(WindowID.WindowID_Leaderboard);
        // Closing also asks the event manager for a new leaderboard query.
        Singleton<AdventureEventManager>.Instance.QueryLeaderboard();
    }
    //我的排名
    private void SetToMyRank()
    {
        // The active tab gets Leaderboard_Button1 and the others get Leaderboard_Button2; the
        // other two SetTo methods follow the same pattern.
        _MyRankSprite.spriteName = "Leaderboard_Button1";
        _Top50RankSprite.spriteName = "Leaderboard_Button2";
        _RewardTierSprite.spriteName = "Leaderboard_Button2";

        _RankLabel.SetActive(true);
        _PlayerLabel.SetActive(true);
        _AngelLabel.SetActive(true);
        _TierLabel.SetActive(false);
        _TierRankLabel.SetActive(false);

        // Only the active table's scroll area stays visible.
        _MyRankTable.transform.parent.gameObject.SetActive(true);
        _Top50Table.transform.parent.gameObject.SetActive(false);
        _RewardTierTable.transform.parent.gameObject.SetActive(false);

        InitMyRankItem();
    }

    private void InitMyRankItem()
    {
        if (!isMyRankInit)
        {
            if (Singleton<AdventureEventManager>.Instance.NearbyList != null)
            {
                isMyRankInit = true;
                foreach (EventLeaderboardItem eventLeaderboardItem in Singleton<AdventureEventManager>.Instance.NearbyList)
                {
                    GameObject item = NGUITools.AddChild(_MyRankTable, ResourceUtils.LoadPrefabs("Event/MyRankItem"));
                    MyRankItem myRankItem = item.GetComponent<MyRankItem>();
                    myRankItem.Init(eventLeaderboardItem);
                }

                // The scroll view is the table's parent, and its current local y is the base for
                // the jump.
                UIScrollView uiScrollView = _MyRankTable.transform.parent.GetComponent<UIScrollView>();
                float positionY = uiScrollView.gameObject.transform.localPosition.y;

                // MyRankShowPos counts rows. For example, 5 rows make the spring move the panel to
                // its current y plus 5 × 110 = 550, with strength 4. A value of zero or less
                // leaves the panel where it is.
                if (Singleton<AdventureEventManager>.Instance.MyRankShowPos > 0)
                {
                    SpringPanel.Begin(uiScrollView.gameObject, new Vector3(0, positionY + Singleton<AdventureEventManager>.Instance.MyRankShowPos * ITEM_HEIGHT, 0), 4);
                }
                uiScrollView.ResetPosition();
                // The table lays out its rows only after all of them have been added.
                _MyRankTable.GetComponent<UITable>().Reposition();
            }
        }
    }

    //前50
    private void SetToTop50Ranks()
    {

        _MyRankSprite.spriteName = "Leaderboard_Button2";
        _Top50RankSprite.spriteName = "Leaderboard_Button1";
        _RewardTierSprite.spriteName = "Leaderboard_Button2";

        _RankLabel.SetActive(true);
        _PlayerLabel.SetActive(true);
        _AngelLabel.SetActive(true);
        _TierLabel.SetActive(false);
        _TierRankLabel.SetActive(false);

        _MyRankTable.transform.parent.gameObject.SetActive(false);
        _Top50Table.transform.parent.gameObject.SetActive(true);
        _RewardTierTable.transform.parent.gameObject.SetActive(false);

        InitTop50RankItem();
    }

    private void InitTop50RankItem()
    {
        if (!isTop50RankInit)
        {
            if (Singleton<AdventureEventManager>.Instance.TopList != null)
            {
                isTop50RankInit = true;

                // Rows use the same Event/MyRankItem prefab as the My Rank tab.
                foreach (EventLeaderboardItem eventLeaderboardItem in Singleton<AdventureEventManager>.Instance.TopList)
                {
                    GameObject item = NGUITools.AddChild(_Top50Table, ResourceUtils.LoadPrefabs("Event/MyRankItem"));
                    MyRankItem myRankItem = item.GetComponent<MyRankItem>();
                    myRankItem.Init(eventLeaderboardItem);
                }

                UIScrollView uiScrollView = _Top50Table.transform.parent.GetComponent<UIScrollView>();
                float positionY = uiScrollView.gameObject.transform.localPosition.y;

                // Same scroll rule as the My Rank tab, driven by Top50ShowPos.
                if (Singleton<AdventureEventManager>.Instance.Top50ShowPos > 0)
                {
                    SpringPanel.Begin(uiScrollView.gameObject, new Vector3(0, positionY + Singleton<AdventureEventManager>.Instance.Top50ShowPos * ITEM_HEIGHT, 0), 4);
                }
                uiScrollView.ResetPosition();
                _Top50Table.GetComponent<UITable>().Reposition();
            }
        }
    }

    //奖励等级
    private void SetToRewardTier()
    {
        _MyRankSprite.spriteName = "Leaderboard_Button2";
        _Top50RankSprite.spriteName = "Leaderboard_Button2";
        _RewardTierSprite.spriteName = "Leaderboard_Button1";

        _RankLabel.SetActive(false);
        _PlayerLabel.SetActive(false);
        _AngelLabel.SetActive(false);
        _TierLabel.SetActive(true);
        _TierRankLabel.SetActive(true);

        _MyRankTable.transform.parent.gameObject.SetActive(false);
        _Top50Table.transform.parent.gameObject.SetActive(false);
        _RewardTierTable.transform.parent.gameObject.SetActive(true);

        InitRewardTierItem();
    }

    private void InitRewardTierItem()
    {
        if (!isRewardRTierInit)
        {
            // This is the same list that EventRewardMediator and RewardTierItem index by tier
            // position.
            if (Singleton<AdventureEventManager>.Instance.CurrentRewardList != null)
            {
                isRewardRTierInit = true;

                // Each tier row gets its index, which RewardTierItem uses for its title, its star
                // layout and the reward window it opens.
                for (int i = 0; i < Singleton<AdventureEventManager>.Instance.CurrentRewardList.Count; i++)
                {
                    GameObject item = NGUITools.AddChild(_RewardTierTable, ResourceUtils.LoadPrefabs("Event/RewardTierItem"));
                    RewardTierItem rewardTierItem = item.GetComponent<RewardTierItem>();
                    rewardTierItem.Init(i, Singleton<AdventureEventManager>.Instance.CurrentRewardList[i]);
                }
                _RewardTierTable.transform.parent.GetComponent<UIScrollView>().ResetPosition();
                _RewardTierTable.GetComponent<UITable>().Reposition();
            }
        }
    }
}
