/*
 * A single shared registry of proxies and mediators by name, which also routes notifications.
 * Registering under a name that is already taken first removes the old entry and runs its
 * OnRemove, then runs the new entry's OnRegister. Each mediator's interest map, read when it is
 * registered, links notification names to handlers. SendNotification gathers every matching
 * handler across the registered mediators and then calls them.
 */
using System;
using System.Collections.Generic;

namespace SELSAVIO.MVC
{
    /// <summary>
    /// Keeps the proxies and mediators, and hands each notification to the mediators listening for
    /// its name.
    /// </summary>
    public class Facade
    {
        private static Facade instance;
        private readonly Dictionary<string, Proxy> proxies = new Dictionary<string, Proxy>();
        private readonly Dictionary<string, Mediator> mediators = new Dictionary<string, Mediator>();
        /// <summary>
        /// Interest maps keyed by mediator name, kept in step with mediators so that a removed
        /// mediator stops receiving notifications.
        /// </summary>
        private readonly Dictionary<string, IDictionary<string, Action<INotification>>> interests = new Dictionary<string, IDictionary<string, Action<INotification>>>();

        public static Facade Instance
        {
            get
            {
                if (instance == null) instance = new Facade();
                return instance;
            }
        }

        public void RegisterProxy(Proxy proxy)
        {
            RemoveProxy(proxy.ProxyName);
            proxies[proxy.ProxyName] = proxy;
            proxy.OnRegister();
        }

        public Proxy RetrieveProxy(string name)
        {
            Proxy proxy;
            // An unknown name leaves proxy null, and that null is returned.
            proxies.TryGetValue(name, out proxy);
            return proxy;
        }

        public void RemoveProxy(string name)
        {
            Proxy proxy = RetrieveProxy(name);
            if (proxy == null) return;
            proxies.Remove(name);
            proxy.OnRemove();
        }

        public void RegisterMediator(Mediator mediator)
        {
            RemoveMediator(mediator.MediatorName);
            mediators[mediator.MediatorName] = mediator;
            // ListNotificationInterests is called only here, so the handler map is fixed for as
            // long as the mediator stays registered.
            interests[mediator.MediatorName] = mediator.ListNotificationInterests();
            mediator.OnRegister();
        }

        public Mediator RetrieveMediator(string name)
        {
            Mediator mediator;
            mediators.TryGetValue(name, out mediator);
            return mediator;
        }

        public void RemoveMediator(string name)
        {
            Mediator mediator = RetrieveMediator(name);
            if (mediator == null) return;
            mediators.Remove(name);
            interests.Remove(name);
            mediator.OnRemove();
        }

        public void SendNotification(INotification notification)
        {
            // All handlers are collected before any of them runs, so a handler that registers or
            // removes mediators does not change the dictionary being enumerated; a mediator
            // removed during the loop still gets this notification.
            List<Action<INotification>> handlers = new List<Action<INotification>>();
            foreach (IDictionary<string, Action<INotification>> map in interests.Values)
            {
                Action<INotification> handler;
                if (map.TryGetValue(notification.Name, out handler)) handlers.Add(handler);
            }
            foreach (Action<INotification> handler in handlers) handler(notification);
        }
    }
}
