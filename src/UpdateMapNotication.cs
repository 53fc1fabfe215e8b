/*
 * A notification routed under the name its caller passes in.
 */
using SELSAVIO.MVC;

public class UpdateMapNotication : Notification
{
    public UpdateMapNotication(string name, object body) : base(name)
    {
    }
}
