// Stand-in for PureMVC's interfaces (PureMVC.Interfaces): the notification the game's mediators and
// commands receive, read as Name and Body (Type as well, for the three-part SendNotification).
namespace PureMVC.Interfaces
{
    public interface INotification
    {
        string Name { get; }

        object Body { get; }

        string Type { get; }
    }
}
