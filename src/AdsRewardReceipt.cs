using System;

/// <summary>
/// The running reward of the "watch an ad, double the profits" offer, saved as JSON in
/// NativeDataManager.AdsRewardReceipt. watchTime (UT seconds) is when the running reward started
/// and rewardLength how many seconds it lasts from then; both are 0 when none runs. One ad adds
/// four hours (AdWatchMediator.FourHours), and the reward never holds more than maxAdTime, the
/// sixteen hours a full bar of the ad window shows (AdWatchMediator.MAX_AD_TIME).
/// </summary>
public class AdsRewardReceipt
{
    private const long ONE_AD_LENGTH = 4 * 60 * 60;
    private const long MAX_AD_LENGTH = 16 * 60 * 60;

    public DateTime date = DateTime.Now.Date;   // the day the receipt was last opened
    public long watchTime;
    public long rewardLength;
    public long maxAdTime = MAX_AD_LENGTH;
    public int chance = (int)(MAX_AD_LENGTH / ONE_AD_LENGTH);   // ads that fill an empty bar
}
