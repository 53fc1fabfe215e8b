/*
 * A notification that carries the offer row of a completed purchase.
 */
using SELSAVIO.MVC;

public class IAPCompletedNotication : Notification
{
    public IapGDS iapGDS;

    public IAPCompletedNotication(string name, IapGDS iapGDS) : base(name)
    {
        this.iapGDS = iapGDS;
    }
}
