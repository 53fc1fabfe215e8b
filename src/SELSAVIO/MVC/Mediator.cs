/*
 * Base class for mediators: it holds a name and a view object, and declares the map from
 * notification names to handlers that the Facade reads when it registers the mediator.
 */
using System;
using System.Collections.Generic;

namespace SELSAVIO.MVC
{
    /// <summary>
    /// Listens for the notifications its ListNotificationInterests names, on behalf of a view.
    /// </summary>
    public abstract class Mediator
    {
        protected Mediator(string name, object viewComponent)
        {
            MediatorName = name;
            ViewComponent = viewComponent;
        }

        public string MediatorName { get; private set; }
        public object ViewComponent { get; private set; }

        public virtual void OnRegister()
        {
        }

        public virtual void OnRemove()
        {
        }

        public abstract IDictionary<string, Action<INotification>> ListNotificationInterests();

        public void SendNotification(INotification notification)
        {
            // Goes through the shared Facade, so this mediator's own handler also runs if it
            // listens for that name.
            Facade.Instance.SendNotification(notification);
        }
    }
}
