/*
 * A plain notification that carries only its routing name.
 */
namespace SELSAVIO.MVC
{
    public class Notification : INotification
    {
        public Notification(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }
}
