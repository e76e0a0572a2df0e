/*
 * Shows the cash express button's remaining-uses count and handles its click, including a one-time
 * guide step. While the guide window is open and the guide is not recorded as shown, the button
 * gets panel depth 22 and its click closes the guide, grants three uses and rebinds the normal
 * handler. Otherwise a click either adds three hours of money at once or opens the cash express
 * window. Init must run before UpdateCashExpressState, since both use the proxy it fetches.
 */
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Patterns;


public class LoginCashExpressView
{
    Dictionary<string, GameObject> allObjects;

    UILabel _RewardCashTimesLabel;
    private CashExpressProxy cashExpressProxy;

	GameObject _CashButton;

    LoginTableView _TableView;

    private List<int> showedGuideList;

    public LoginCashExpressView(Dictionary<string, GameObject> allObjects)
    {
        this.allObjects = allObjects;
    }

    public void Init()
    {
        cashExpressProxy = Facade.Instance.RetrieveProxy("CashExpressProxy") as CashExpressProxy;

        InitView();
    }

    private void InitView()
    {
        _TableView = allObjects["UI_table"].GetComponent<LoginTableView>();
        _RewardCashTimesLabel = allObjects["Claim_number_label"].GetComponent<UILabel>();
        UpdateCashTimesLabel();

        
		// The guide handler is bound only while all three conditions hold; otherwise the normal
		// click handler is used.
		if (_TableView.CashExpressBtn.activeInHierarchy &&
            !Singleton<GuideManager>.Instance.ShowedGuideList.Contains((int)GuideID.CashExpressGuide) && GameUIUtils.IsShowWindow(WindowID.WindowID_CashExpressGuide))
        {
            // Depth 22 draws the button above panels of lower depth.
            _TableView.CashExpressBtn.AddComponent<UIPanel>().depth = 22;
			UIEventListener.Get(_TableView.CashExpressBtn).onClick = CloseGuide;
        }
        else
        {
			UIEventListener.Get(_TableView.CashExpressBtn).onClick = ClickCashPressButton;
        }
    }

    private void CloseGuide(GameObject obj)
    {
        Singleton<SoundManager>.Instance.playButtonClip();

        CashExpressProxy cashExpressProxy = Facade.Instance.RetrieveProxy("CashExpressProxy") as CashExpressProxy;
        Singleton<GuideManager>.Instance.CloseGuideView(WindowID.WindowID_CashExpressGuide);
        // Three uses are granted before the label refresh, so the new count is shown.
        cashExpressProxy.AddFrequency(3);
        UpdateCashTimesLabel();

        // Returns the button to depth 16; InitView then runs after CloseGuideView, so it picks the
        // normal handler once the guide window is no longer shown.
        _TableView.CashExpressBtn.GetComponent<UIPanel>().depth = 16;
        InitView();
    }

    public void UpdateCashExpressState(List<UserProductModel> productModelList, int buyRate)
    {
        // Once the guide has been shown, or outside level 1, the button is simply enabled and its
        // count refreshed.
        if (cashExpressProxy.ShowdCashExpressGuide() || !LevelManager.Instance.IsLevel_1())
        {
            _TableView.ChangeButtonState(LoginTableView.IconName.CashExpress, true);
            UpdateCashTimesLabel();
        }
        else
        { 
            if (cashExpressProxy.ShouldShowGuide(productModelList, buyRate))
            {
                Singleton<GuideManager>.Instance.ShowGuideView((int)GuideID.CashExpressGuide);
                _TableView.ChangeButtonState(LoginTableView.IconName.CashExpress, true);
            }

            if (_TableView.CashExpressBtn.activeInHierarchy &&
				!Singleton<GuideManager>.Instance.ShowedGuideList.Contains((int)GuideID.CashExpressGuide) && GameUIUtils.IsShowWindow(WindowID.WindowID_CashExpressGuide))
            {
                // Adds the panel only when it is missing, then sets its depth.
                if (_TableView.CashExpressBtn.GetComponent<UIPanel>() == null)
                    _TableView.CashExpressBtn.AddComponent<UIPanel>();
                _TableView.CashExpressBtn.GetComponent<UIPanel>().depth = 22;
				UIEventListener.Get(_TableView.CashExpressBtn).onClick = CloseGuide;
            }  
        }
    }

    private void ClickCashPressButton(GameObject obj)
    {
		Singleton<EventLogger>.Instance.LogEventTotal("use_cash_express", "action", "click");
        // When no window is needed the reward is applied at once with a particle effect; otherwise
        // the cash express window opens.
        if (!cashExpressProxy.ShouldShowExpressCashView())
		{
			Singleton<EventLogger>.Instance.LogEventTotal("use_cash_express", "action", "buy_success");
            Singleton<SoundManager>.Instance.playShopClip();
            cashExpressProxy.AddThreeHoursMoney();
            GameUIUtils.OnShowWindow(WindowID.WindowID_CashParticle);
        }
        else
        {
            Singleton<SoundManager>.Instance.playButtonClip();
            GameUIUtils.OnShowWindow(WindowID.WindowID_CashExpress);
        }
    }

    private void UpdateCashTimesLabel()
    {
        // Negative frequencies are displayed as "0".
        if (cashExpressProxy.CashExpressFrequency < 0)
        {
            _RewardCashTimesLabel.text = "0";
        }
        else
        {
            _RewardCashTimesLabel.text = cashExpressProxy.CashExpressFrequency.ToString();
        }
        
    }
}
