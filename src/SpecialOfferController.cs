/*
 * Decides once, at construction, whether a special-offer popup is due today, and shows it on
 * request. The offer settings come from a stored JSON string, falling back to built-in defaults
 * that keep the offer disabled. CheckShow starts a coroutine that waits the configured delay and
 * retries while another popup is open. It then shows the offer window and records the show time.
 */
using System;
using System.Collections;
using UnityEngine;

public class SpecialOfferController
{
    private bool mShouldShowToday;
    private SpecialOfferModel model;
    public SpecialOfferController()
    {
        try
        {
            long installTime = Singleton<UserDataManager>.Instance.getFirstInstallTime();
            int diffDays = TimeUtils.DaysDiff(installTime, TimeUtils.GetCurrentUTSeconds());
            string specialOfferStr = Singleton<CommonNativaDataManager>.Instance.SpecialOffer;
            if (!string.IsNullOrEmpty(specialOfferStr))
            {
                model = LitJson.JsonMapper.ToObject<SpecialOfferModel>(specialOfferStr);
            }

            if (model == null)
            {
                model = new SpecialOfferModel
                {
                    diffdays = 3,
                    startdays = 5,
                    enable = false,
                    diamond = 50,
                    showtime = 10,
                    product_id = "com.galtevel.tbc.diamond150"
                };
            }
            diffDays -= model.startdays;
            var sameDay = TimeUtils.isSameDay(Singleton<CommonNativaDataManager>.Instance.SpecialOfferShowTime,
                TimeUtils.GetCurrentUTSeconds());
            // The offer is due when it was not already shown today, not bought and enabled, and
            // the days since install minus startdays is a non-negative multiple of diffdays. With
            // startdays 5 and diffdays 3, days 5, 8 and 11 qualify. Any exception leaves it not
            // due.
            if (!sameDay && !Singleton<CommonNativaDataManager>.Instance.SpecialOfferBuy && model.enable &&
                diffDays >= 0 && diffDays % model.diffdays == 0)
            {
                mShouldShowToday = true;
            }
        }
        catch (Exception)
        {
        }
    }

    public SpecialOfferModel CurrentModel
    {
        get { return model; }
    }

    IEnumerator StartLoad()
    {
        yield return new WaitForSeconds(model.showtime);
        if (GameUIUtils.HasPopupWindow())
        {
            GameManager.Instance.StartCoroutine(StartLoad());
        }
        else
        {
            GameUIUtils.OnShowWindow(WindowID.WindowID_SpecialOffer);
            Singleton<CommonNativaDataManager>.Instance.SpecialOfferShowTime = TimeUtils.GetCurrentUTSeconds();
        }
    }

    /// <summary>
    /// Clears the flag, so the popup is scheduled at most once per controller.
    /// </summary>
    public void CheckShow()
    {
        if (mShouldShowToday)
        {
            GameManager.Instance.StartCoroutine(StartLoad());
            mShouldShowToday = false;
        }
    }
}
