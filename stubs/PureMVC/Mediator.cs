// Stand-in for PureMVC's Mediator (PureMVC.Patterns.Mediator), in the shape the game overrides it:
// ListNotificationInterests is a property (the names the mediator hears), HandleNotification receives
// them, OnRegister/OnRemove are called when the facade registers or removes it by MediatorName.
using System.Collections.Generic;
using PureMVC.Interfaces;

namespace PureMVC.Patterns
{
    public class Mediator : Notifier
    {
        public const string NAME = "Mediator";

        public Mediator(string mediatorName) : this(mediatorName, null)
        {
        }

        public Mediator(string mediatorName, object viewComponent)
        {
            MediatorName = mediatorName ?? NAME;
            ViewComponent = viewComponent;
        }

        public string MediatorName { get; private set; }

        public object ViewComponent { get; set; }

        public virtual IEnumerable<string> ListNotificationInterests
        {
            get { return new string[0]; }
        }

        public virtual void HandleNotification(INotification notification)
        {
        }

        public virtual void OnRegister()
        {
        }

        public virtual void OnRemove()
        {
        }
    }
}
