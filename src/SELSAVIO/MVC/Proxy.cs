namespace SELSAVIO.MVC
{
    /// <summary>
    /// Holds a part of the game's data; registered with the Facade under its name.
    /// </summary>
    public class Proxy
    {
        public const string NAME = "Proxy";

        public Proxy(string name)
        {
            ProxyName = name;
        }

        public string ProxyName { get; private set; }

        public virtual void OnRegister()
        {
        }

        public virtual void OnRemove()
        {
        }

        public void SendNotification(INotification notification)
        {
            Facade.Instance.SendNotification(notification);
        }
    }
}
