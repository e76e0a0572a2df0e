/*
 * Supplies the two prize-wheel lists and decides whether the gold wheel may be offered. The
 * constructor copies the free and gold lists from remote config; if either read throws, it logs
 * the error and uses the matching list from ModelManager instead. It also reads, from a stored
 * JSON string when one is present, the day threshold that ShouldShowGoldSlots checks, defaulting
 * to four.
 */
using System.Collections.Generic;
using LitJson;
using PureMVC.Patterns;
using UnityEngine;

public class SlotsProxy : Proxy
{
    public class MoneyTurnTableRemoteConfig
    {
        public int show_days;
    }
	public new const string NAME = "SlotsProxy";
    private const int FOUR_DAYS = 4;
    private int moneyTurntableShowDays;
    private MoneyTurnTableRemoteConfig moneyTurnTableRemoteConfig;
    private List<SlotsModel> freeSlotsList;
    private List<SlotsModel> goldSlotsList;

    public SlotsProxy()
        : base("SlotsProxy")
    {
        InitFreeSlotsList();
        InitMoneySlotsList();
        InitMoneyTurntableShowDays();
    }

    private void InitFreeSlotsList()
    {
        try
        {
            freeSlotsList = new List<SlotsModel>(Singleton<UserDataManager>.Instance.mRemoteConfig.mFreeTurnTable);
        }
        catch (System.Exception e)
        {
            Debug.LogError(e.Message);
            freeSlotsList = Singleton<ModelManager>.Instance.GetFreeSlotsList();
        }
    }

    private void InitMoneySlotsList()
    {
        try
        {
            goldSlotsList = new List<SlotsModel>(Singleton<UserDataManager>.Instance.mRemoteConfig.mMoneyTurnTable);
        }
        catch (System.Exception e)
        {
            Debug.LogError(e.Message);
            goldSlotsList = Singleton<ModelManager>.Instance.GetGoldSlotsList();
        }
    }

    public List<SlotsModel> FreeSlotsList
    {
        get { return freeSlotsList; }
    }

    public List<SlotsModel> GoldSlotsList
    {
        get { return goldSlotsList; }
    }

    public void InitMoneyTurntableShowDays()
    {
        string remoteConfigString = Singleton<CommonNativaDataManager>.Instance.MoneyTurnDaysRemoteConfig;
        if (!string.IsNullOrEmpty(remoteConfigString))
        {
            //json解析
            moneyTurnTableRemoteConfig = JsonMapper.ToObject<MoneyTurnTableRemoteConfig>(remoteConfigString);
            moneyTurntableShowDays = moneyTurnTableRemoteConfig.show_days;
        }
        else
        {
            moneyTurntableShowDays = FOUR_DAYS;
        }
    }

    /// <summary>
    /// Counts whole days since first install from the two timestamps in seconds and allows the gold
    /// wheel once days + 1 reaches the threshold. For example, with 4, an install 2.9 days old
    /// gives 2 + 1 &lt; 4, so false, and one 3.0 days old gives true.
    /// </summary>
    public bool ShouldShowGoldSlots()
    {
        long now = TimeUtils.GetCurrentUTSeconds();
        long diff = now - Singleton<UserDataManager>.Instance.getFirstInstallTime();
        var showDays = (int) diff / (3600*24);
        if (showDays + 1 < moneyTurntableShowDays)
        {
            return false;
        }
        return true;
    }
}
