/*
 * Grants an instant cash reward: it adds the amount to the user's money, broadcasts the money
 * change, then credits the given hours of skip time.
 */
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class AchieveWallUtil : Singleton<AchieveWallUtil>
{
    public AchieveWallUtil()
    {
    }

    public void AddInstantCash(float hours ,BigNumber instantCash)
    {
        Singleton<UserDataManager>.Instance.AddUserMoney(instantCash);
        Facade.Instance.SendNotification("cmd_money_changed");
        Singleton<UserDataManager>.Instance.AddPropsSkipTime(hours);
    }
}
