// Stand-in for PureMVC's Facade (PureMVC.Patterns.Facade), in the shape the game uses it: one facade,
// Facade.Instance, that keeps the proxies and mediators by name and the command types by notification
// name. Creating a facade (the game's AppFacade) makes it the instance and runs its initializers.
// A notification reaches, in the order they were registered, every mediator that listed its name
// among its interests and the command registered for it (a new command object each time).
// Proxies, mediators and commands reach it through their Facade member, typed IFacade (see Notifier).
using System;
using System.Collections.Generic;
using PureMVC.Interfaces;

namespace PureMVC.Patterns
{
    public class Facade : IFacade
    {
        private static readonly object sLock = new object();
        private static Facade sInstance;

        private readonly Dictionary<string, Proxy> mProxies = new Dictionary<string, Proxy>();
        private readonly Dictionary<string, Mediator> mMediators = new Dictionary<string, Mediator>();
        private readonly Dictionary<string, Type> mCommands = new Dictionary<string, Type>();
        private readonly Dictionary<string, List<Observer>> mObservers = new Dictionary<string, List<Observer>>();

        protected Facade()
        {
            lock (sLock)
            {
                sInstance = this;
            }
            InitializeModel();
            InitializeController();
            InitializeView();
        }

        // The one facade: the last one created, or a plain one if none was created yet.
        public static Facade Instance
        {
            get
            {
                lock (sLock)
                {
                    if (sInstance == null)
                    {
                        new Facade();
                    }
                    return sInstance;
                }
            }
        }

        IFacade IFacade.Instance
        {
            get { return Instance; }
        }

        // The stand-in's own: forgets the facade (and with it every proxy, mediator and command), so a
        // host or a test can start the game over in the same process. Nothing is told of its removal.
        public static void Reset()
        {
            lock (sLock)
            {
                sInstance = null;
            }
        }

        protected virtual void InitializeModel()
        {
        }

        protected virtual void InitializeController()
        {
        }

        protected virtual void InitializeView()
        {
        }

        public void RegisterCommand(string notificationName, Type commandType)
        {
            if (!mCommands.ContainsKey(notificationName))
            {
                ObserversOf(notificationName, true).Add(new Observer(null));
            }
            mCommands[notificationName] = commandType;
        }

        public void RemoveCommand(string notificationName)
        {
            if (!mCommands.Remove(notificationName))
            {
                return;
            }
            List<Observer> list = ObserversOf(notificationName, false);
            if (list != null)
            {
                list.RemoveAll(o => o.Mediator == null);
            }
        }

        // A proxy registered under a name already in use replaces the one before it.
        public void RegisterProxy(Proxy proxy)
        {
            mProxies[proxy.ProxyName] = proxy;
            proxy.OnRegister();
        }

        public Proxy RetrieveProxy(string proxyName)
        {
            Proxy proxy;
            mProxies.TryGetValue(proxyName, out proxy);
            return proxy;
        }

        public Proxy RemoveProxy(string proxyName)
        {
            Proxy proxy;
            if (!mProxies.TryGetValue(proxyName, out proxy))
            {
                return null;
            }
            mProxies.Remove(proxyName);
            proxy.OnRemove();
            return proxy;
        }

        // A mediator whose name is already registered is not registered again (the first one stays).
        public void RegisterMediator(Mediator mediator)
        {
            if (mMediators.ContainsKey(mediator.MediatorName))
            {
                return;
            }
            mMediators[mediator.MediatorName] = mediator;
            IEnumerable<string> interests = mediator.ListNotificationInterests;
            if (interests != null)
            {
                foreach (string name in interests)
                {
                    List<Observer> list = ObserversOf(name, true);
                    if (!list.Exists(o => o.Mediator == mediator))
                    {
                        list.Add(new Observer(mediator));
                    }
                }
            }
            mediator.OnRegister();
        }

        public Mediator RetrieveMediator(string mediatorName)
        {
            Mediator mediator;
            mMediators.TryGetValue(mediatorName, out mediator);
            return mediator;
        }

        public bool HasMediator(string mediatorName)
        {
            return mMediators.ContainsKey(mediatorName);
        }

        public Mediator RemoveMediator(string mediatorName)
        {
            Mediator mediator;
            if (!mMediators.TryGetValue(mediatorName, out mediator))
            {
                return null;
            }
            mMediators.Remove(mediatorName);
            foreach (List<Observer> list in mObservers.Values)
            {
                list.RemoveAll(o => o.Mediator == mediator);
            }
            mediator.OnRemove();
            return mediator;
        }

        public void SendNotification(string notificationName)
        {
            SendNotification(notificationName, null, null);
        }

        public void SendNotification(string notificationName, object body)
        {
            SendNotification(notificationName, body, null);
        }

        // Delivers to a copy of the observers taken when sending starts: a mediator registered while the
        // notification is delivered does not get it; one removed meanwhile is skipped.
        public void SendNotification(string notificationName, object body, string type)
        {
            List<Observer> list = ObserversOf(notificationName, false);
            if (list == null || list.Count == 0)
            {
                return;
            }
            var notification = new Notification(notificationName, body, type);
            foreach (Observer observer in list.ToArray())
            {
                if (observer.Mediator == null)
                {
                    Type commandType;
                    if (mCommands.TryGetValue(notificationName, out commandType))
                    {
                        var command = (SimpleCommand)Activator.CreateInstance(commandType);
                        command.Execute(notification);
                    }
                }
                else
                {
                    Mediator current;
                    if (mMediators.TryGetValue(observer.Mediator.MediatorName, out current) && current == observer.Mediator)
                    {
                        observer.Mediator.HandleNotification(notification);
                    }
                }
            }
        }

        private List<Observer> ObserversOf(string notificationName, bool create)
        {
            List<Observer> list;
            if (!mObservers.TryGetValue(notificationName, out list) && create)
            {
                list = new List<Observer>();
                mObservers[notificationName] = list;
            }
            return list;
        }

        // Who hears a notification: a mediator, or (Mediator null) the command registered for its name.
        private sealed class Observer
        {
            public readonly Mediator Mediator;

            public Observer(Mediator mediator)
            {
                Mediator = mediator;
            }
        }
    }
}
