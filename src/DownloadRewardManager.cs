/*
 * Decides when to offer a timed diamond reward popup, opens it, and pays out after the player
 * leaves the game to watch a rewarded ad. CheckPopup must run first. It loads the reward model,
 * picks a random delay in session seconds, and clears the daily counter when the last show fell on
 * another local day. showPopUpWindow and ApplicationResume both read that model. Every show counts
 * against the model's daily limit, and the count and time are persisted. ShowAD stamps the moment
 * the ad starts, and ApplicationResume pays the diamonds only if the player was away longer than
 * leaveTimeInterval seconds.
 */
using System;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

public class DownloadRewardManager : Singleton<DownloadRewardManager>
{
	/// <summary>
	/// Seconds added after the random delay to give mTotalTime, the point getTime counts down to.
	/// </summary>
	private const float minInterval = 300f;
	private const long leaveTimeInterval = 90;

	private int mShowTimes;
	private int mCurrentShowTimes;
	private int mNeedShowTime;
	private float mTotalTime;
	private long mCurrentTime;
	private long mLastTime;
	private long LeaveTime;

	private bool AdHasShow;

	public bool IsShow { get; set; }

	private DownloadRewardModel mCurrentModel;

	public DownloadRewardModel RewardModel
	{
		get
		{
			return mCurrentModel;
		}
	}

	public DownloadRewardManager()
	{
		mLastTime = Singleton<UserDataManager>.Instance.getLastShowTime();
		mNeedShowTime = 0;
		mShowTimes = Singleton<UserDataManager>.Instance.getDownloadRewardTimes();
	}

	public bool CheckPopup()
	{
		long currTime = TimeUtils.GetCurrentUTCMilliSeconds();
		DateTime now = DateTime.Now;
		if (mCurrentModel == null)
		{
			mCurrentModel = Singleton<UserDataManager>.Instance.GetDownloadRewardModel();
			// Example: minTime 60 and maxTime 120 may give 90, so the popup becomes eligible 90
			// seconds into the session and mTotalTime becomes 390.
			mNeedShowTime = RandomUtil.GetRandomNumber(mCurrentModel.minTime, mCurrentModel.maxTime);

			DateTime lastShowDate = TimeUtils.ConvertUTCSecondToDateTime(mLastTime);
			// Compares local calendar dates, so a show at 23:50 and a check at 00:10 count as
			// different days and the count resets.
			int days = (now.Date - lastShowDate.ToLocalTime().Date).Days;

			if (days != 0)
			{
				mShowTimes = 0;
				Singleton<UserDataManager>.Instance.setDownloadRewardTimes(mShowTimes);
			}

			mTotalTime = mNeedShowTime + minInterval;
		}

		if (!mCurrentModel.enable) //是否开启 这个奖励
		{
			return false;
		}

		if (Singleton<UserDataManager>.Instance.GetClaimTimes() == 0)
		{
			return false;
		}

		// Reaching the daily limit also sets IsShow, which keeps showPopUpWindow from opening the
		// window.
		if (mShowTimes >= mCurrentModel.todayTimes) //今日已经超过次数：
		{
			IsShow = true;
			return false;
		}

		// Time.time counts seconds since the app started, so the delay starts over every session.
		if (Time.time >= mNeedShowTime)
		{
			return true;
		}

		return false;
	}

	public void ShowedPopup()
	{
		IsShow = true;
		mShowTimes++;
		Singleton<UserDataManager>.Instance.setDownloadRewardTimes(mShowTimes);
		Singleton<UserDataManager>.Instance.setLastShowTime(TimeUtils.GetCurrentUTSeconds());
		Singleton<EventLogger>.Instance.LogEventTotal ("free_diamond", "action", "show");
	}

	public void showPopUpWindow()
	{
		if (!IsShow &&
			mCurrentModel.enable &&
			Singleton<RewardAdsManager>.Instance.IsCanShow() &&
			mShowTimes < mCurrentModel.todayTimes )
		{
			mShowTimes++;
			Singleton<UserDataManager>.Instance.setDownloadRewardTimes(mShowTimes);
			Singleton<UserDataManager>.Instance.setLastShowTime(TimeUtils.GetCurrentUTSeconds());

			// If the window opens before the delay has passed, the delay is moved to now so
			// getTime still counts a full 300 seconds. Example: Time.time 40 with a delay of 90
			// gives mTotalTime 340.
			if (mNeedShowTime > Time.time) //刚执行就出现弹窗，容错处理。
			{
				mNeedShowTime = (int)Time.time;
				mTotalTime = mNeedShowTime + minInterval;
			}

			IsShow = true;
			GameUIUtils.OnShowWindow(WindowID.WindowID_DownloadReward);
		}
	}

	/// <summary>
	/// Goes negative once mTotalTime has passed.
	/// </summary>
	public double getTime()
	{
		return (mTotalTime - Time.time);
	}

	public bool showPopUp()
	{
		return CheckPopup();
	}

	public void HidePopup()
	{
		Facade.Instance.SendNotification("cmd_close_popup_icon");
	}

	public void ShowAD()
	{
		if (Singleton<RewardAdsManager>.Instance.IsCanShow())
		{
			AdHasShow = true;
			LeaveTime = TimeUtils.GetCurrentUTSeconds();
			Singleton<RewardAdsManager>.Instance.ShowAd(handleAdResult);
		}
	}

	public void ApplicationPause()
	{
	}

	public void ApplicationResume()
	{
		if(AdHasShow)
		{
			AdHasShow = false;
			int leaveSecs = (int)(TimeUtils.GetCurrentUTSeconds() - LeaveTime);
			Singleton<EventLogger>.Instance.LogEventValue("achievement_points", "result", "watch_download_time", leaveSecs);
			// Only more than 90 seconds away earns the reward. Leaving at 1000 and resuming at
			// 1095 pays out; resuming at 1090 does not.
			if (TimeUtils.GetCurrentUTSeconds() - LeaveTime > leaveTimeInterval)
			{
                Singleton<UserDataManager>.Instance.AddUserDiamond("download_reward", mCurrentModel.diamond);
				Facade.Instance.SendNotification("cmd_close_popup_icon");
                Singleton<EventLogger>.Instance.LogEventTotal("free_diamond", "action", "get_diamond");
            }
		}
	}

	/// <summary>
	/// Only logs outcomes. The diamonds are granted by ApplicationResume based on time away, not by
	/// this result.
	/// </summary>
	private void handleAdResult(AdResult pResult, string name, string placementId)
	{
		switch (pResult)
		{
			case AdResult.AD_SUCCESS:
				Singleton<EventLogger>.Instance.LogEventTotal("play_video_total", "from", "free diamond");
				Singleton<EventLogger>.Instance.LogEventTotal("play_video_mediation", "free diamond", name + "_" + placementId);
                Singleton<EventLogger>.Instance.LogEventTotal("free_diamond", "action", "watch_video_success");
                break;
			case AdResult.AD_CLICK:
				break;
		}
	}

	public enum eFrom
    {
        eShop,
        eTime,
    }
}
