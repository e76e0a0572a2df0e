/*
 * Keeps affordability and manager records current. RegisterCommand must run before the first send,
 * since it binds both names to this type. For each send, Execute fetches both proxies by name and
 * then branches on the notification name.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class UpdateCommand : SimpleCommand /*ReSharper disable once CheckNamespace*/
{
    public const string NAME = "UpdateCommand";

    public static void RegisterCommand()
    {
        Facade.Instance.RegisterCommand(NotifyConst.CMD_MONEY_CHANGED, typeof(UpdateCommand));
        Facade.Instance.RegisterCommand(NotifyConst.CMD_ADD_MANAGER_RECORD_LIST, typeof(UpdateCommand));
    }

    public override void Execute(INotification notification)
    {
        var name = notification.Name;
        // The as casts yield null if either proxy is unregistered, and the calls below then throw
        // NullReferenceException.
        var managerProxy = Facade.Instance.RetrieveProxy("ManagerProxy") as ManagerProxy;
        var upgradeProxy = Facade.Instance.RetrieveProxy("UpgradeProxy") as UpgradeProxy;
        switch (name)
        {
            case NotifyConst.CMD_MONEY_CHANGED:
                managerProxy.UpdateAllItemIsAfford();
                upgradeProxy.UpdateAllUpgrdeAfford();
                break;
            case NotifyConst.CMD_ADD_MANAGER_RECORD_LIST:
                var managerId = (int)notification.Body;
                managerProxy.AddManageRecord(managerId);
                break;
        }
    }
}
