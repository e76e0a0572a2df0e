/*
 * Enables the leaderboard button in the table view while in the event level, and opens the
 * leaderboard window when it is clicked.
 */
using System.Collections.Generic;
using UnityEngine;

public class LoginRankView
{
    Dictionary<string, GameObject> allObjects;
    LoginTableView _TableView;

    private List<int> showedGuideList;


    public LoginRankView(Dictionary<string, GameObject> allObjects)
    {
        this.allObjects = allObjects;

        InitView();
    }

    private void InitView()
    {
        _TableView = allObjects["UI_table"].GetComponent<LoginTableView>();

        UIEventListener.Get(_TableView.RankBtn).onClick = ShowRankView;

        UpdateRankState();
    }

    public void UpdateRankState()
    {
        // Outside the event level the button is left unchanged.
        if (LevelManager.Instance.IsLevelEvent())
        {
            _TableView.ChangeButtonState(LoginTableView.IconName.Rank, true);
        }     
    }

    private void ShowRankView(GameObject obj)
    {
        Singleton<SoundManager>.Instance.playButtonClip();
        GameUIUtils.OnShowWindow(WindowID.WindowID_Leaderboard);
    }

}
