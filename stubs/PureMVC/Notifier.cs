// Stand-in for PureMVC's Notifier and Notification (PureMVC.Patterns). The notifier is the base of the
// game's proxies, mediators and commands: it gives them SendNotification and a member named Facade.
// The game writes both Facade.Instance.X() and Facade.RetrieveProxy(...) inside those classes, in
// instance and in static methods, in files that import PureMVC.Patterns and in files that don't.
// A static member Facade of type IFacade, which offers Instance besides the facade's methods, lets
// every one of those forms compile (a member of type Facade fails where PureMVC.Patterns isn't
// imported; an instance member fails in static methods).
using PureMVC.Interfaces;

namespace PureMVC.Patterns
{
    public class Notifier
    {
        protected static IFacade Facade
        {
            get { return PureMVC.Patterns.Facade.Instance; }
        }

        public void SendNotification(string notificationName)
        {
            Facade.SendNotification(notificationName, null, null);
        }

        public void SendNotification(string notificationName, object body)
        {
            Facade.SendNotification(notificationName, body, null);
        }

        public void SendNotification(string notificationName, object body, string type)
        {
            Facade.SendNotification(notificationName, body, type);
        }
    }

    public class Notification : INotification
    {
        public Notification(string name, object body, string type)
        {
            Name = name;
            Body = body;
            Type = type;
        }

        public string Name { get; private set; }

        public object Body { get; private set; }

        public string Type { get; private set; }

        public override string ToString()
        {
            return "Notification " + Name + (Body != null ? " body " + Body : "") + (Type != null ? " type " + Type : "");
        }
    }
}
