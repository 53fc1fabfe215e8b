using SELSAVIO.MVC;

/// <summary>
/// sdk_login: the channel SDK's sign-in has answered.
/// </summary>
public class SDKNotification : Notification
{
    public const string SDK_LOGIN = "sdk_login";

    public bool success;

    public SDKNotification(bool success) : base(SDK_LOGIN)
    {
        this.success = success;
    }
}
