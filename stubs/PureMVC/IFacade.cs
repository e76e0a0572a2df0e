// Stand-in for PureMVC's facade interface (PureMVC.Interfaces.IFacade): what the game's proxies,
// mediators and commands reach through their Facade member (see Notifier). Besides the facade's
// methods it offers Instance, because the game writes Facade.Instance.X() inside those classes also
// in files that don't import PureMVC.Patterns, where Facade can only mean that member.
using System;
using PureMVC.Patterns;

namespace PureMVC.Interfaces
{
    public interface IFacade
    {
        IFacade Instance { get; }

        void RegisterCommand(string notificationName, Type commandType);

        void RemoveCommand(string notificationName);

        void RegisterProxy(Proxy proxy);

        Proxy RetrieveProxy(string proxyName);

        Proxy RemoveProxy(string proxyName);

        void RegisterMediator(Mediator mediator);

        Mediator RetrieveMediator(string mediatorName);

        bool HasMediator(string mediatorName);

        Mediator RemoveMediator(string mediatorName);

        void SendNotification(string notificationName);

        void SendNotification(string notificationName, object body);

        void SendNotification(string notificationName, object body, string type);
    }
}
