/*
 * The contract every notification meets: a name used for routing.
 */
namespace SELSAVIO.MVC
{
    public interface INotification
    {
        string Name { get; }
    }
}
