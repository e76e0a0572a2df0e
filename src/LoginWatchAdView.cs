/*
 * Drives the home-screen ad boost widget, switching its labels, icons, sprite and flashing TV
 * animation between an idle look and an active-boost look based on the stored reward length. The
 * constructor reads eight keys from the dictionary, and "ad_sprite" is both the click target and
 * AdSprite. UpdateAdsRewardTime is the refresh entry point; ShowAnim also checks the saved guide
 * list before it starts the animation.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LoginWatchAdView
{
    public LoginWatchAdView(Dictionary<string, GameObject> allObjects)
    {
        this.allObjects = allObjects;
        InitView();
    }

    private Dictionary<string, GameObject> allObjects;

    private GameObject adsRewardTimeLabel;
    private GameObject adsEndsInTimeLabel;
    private GameObject adIcon;
    private GameObject adBoostlabel;

    private GameObject AdSprite;
    private GameObject flash;
    private GameObject tv;

    void InitView()
    {
        adsRewardTimeLabel = allObjects["ad_time"];
        adsEndsInTimeLabel = allObjects["ad_endin_time"];
        GameObject adBtn = allObjects["ad_sprite"];
        UIEventListener.Get(adBtn).onClick = ShowAD;
        adIcon = allObjects["ad_boost_icon_none"];
        adBoostlabel = allObjects["ad_boost_label"];
        AdSprite = allObjects["ad_sprite"];
        flash = allObjects["bgFlash"];
        tv = allObjects["ad_boost_icon"];
    }

    /// <summary>
    /// Parses the saved ShowedGuide JSON int list on every call; it is true only when that list
    /// holds the GoldGuide id, and false for a null or empty string.
    /// </summary>
    private bool hadShowAdGuide()
    {
        string ShowedGuide = Singleton<CommonNativaDataManager>.Instance.ShowedGuide;

        if (!string.IsNullOrEmpty(ShowedGuide))
        {
            List<int> showedGuideIds = LitJson.JsonMapper.ToObject<List<int>>(ShowedGuide);

            if (showedGuideIds.Contains((int)GuideID.GoldGuide))
            {
                return true;
            }
        }
        return false;
    }

    public void UpdateAdsRewardTime()
    {
        long time = UserDataManager.Instance.GetAdsRewardLength();

        // A zero length selects the idle look with the "ad_down" sprite; any other value selects
        // the boost look with the multiplier label.
        if (time == 0)
        {
            adsRewardTimeLabel.SetActive(true);
            adsEndsInTimeLabel.SetActive(false);
            ShowAnim(true);
            adIcon.SetActive(true);
            adBoostlabel.SetActive(false);
            AdSprite.GetComponent<UISprite>().spriteName = "ad_down";
        }
        else
        {
            adsRewardTimeLabel.SetActive(false);
            adsEndsInTimeLabel.SetActive(true);
            ShowAnim(false);
            adIcon.SetActive(false);
            adBoostlabel.SetActive(true);
            // Shows "x" followed by UserAdRate's text, e.g. a rate that prints as 2 shows "x2".
            adBoostlabel.GetComponent<UILabel>().text = "x" + NativeDataManager.Instance.UserAdRate.ToString();
            AdSprite.GetComponent<UISprite>().spriteName = "Double_Home_Blue";
        }
        // Both branches set the countdown text, but when time is zero its label is hidden.
        adsEndsInTimeLabel.GetComponent<UILabel>().text = TimeUtils.GetTimeFormat(time);

    }

    void ShowAnim(bool isLock)
    {
        // Flash and TV animation run only in the idle look, and only after the gold guide has been
        // shown.
        if (isLock && hadShowAdGuide())
        {
            flash.SetActive(true);
            tv.GetComponent<Animator>().enabled = true;
        }
        else
        {
            // Disabling the Animator leaves the TV wherever the animation stopped, so its position
            // and scale are reset to (65, 10, 0) at unit scale.
            flash.SetActive(false);
            tv.GetComponent<Animator>().enabled = false;
            tv.transform.localPosition = new Vector3(65, 10, 0);
            tv.transform.localScale = new Vector3(1, 1, 1);
        }
    }

    /// <summary>
    /// 显示广告看视频页面
    /// </summary>
    public void ShowAD(GameObject obj)
    {
        SoundManager.Instance.playButtonClip();
        GameUIUtils.OnShowWindow(WindowID.WindowID_WatchAd);
    }
}
