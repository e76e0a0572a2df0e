// Stand-in for PureMVC's SimpleCommand (PureMVC.Patterns.SimpleCommand): the facade creates one for each
// notification sent under the name the command type was registered for and calls Execute.
using PureMVC.Interfaces;

namespace PureMVC.Patterns
{
    public class SimpleCommand : Notifier
    {
        public virtual void Execute(INotification notification)
        {
        }
    }
}
