/// <summary>
/// The channel's platform: this build's is WANCMS. The game calls it here.
/// </summary>
public class GKPlatform
{
    private static GKPlatform instance;

    /// <summary>
    /// The one implementation every method here forwards to; being readonly, it stays the same for
    /// the instance's life.
    /// </summary>
    public readonly IPlatForm platform = new WANCMSPlatformCaller();

    public static GKPlatform Instance
    {
        get
        {
            // Created on first access and reused after that.
            if (instance == null) instance = new GKPlatform();
            return instance;
        }
    }

    public void Login()
    {
        platform.ILoginPlatForm();
    }

    /// <summary>
    /// Passes the sign-in result string to the platform unchanged.
    /// </summary>
    public void LoginCallBack(string userInfo)
    {
        platform.ILoginPlatFormCallBack(userInfo);
    }

    public void PaymentCallBack(string result)
    {
        platform.IPaymentCallBack(result);
    }

    public void UploadUserData()
    {
        platform.IUploadUserData();
    }

    public bool isIAPInitialized()
    {
        return platform.IisIAPInitialized();
    }

    public void TrackPurchaseEvent(string contentID, string contentType, string revenue, string currency)
    {
        platform.ITrackPurchaseEvent(contentID, contentType, revenue, currency);
    }
}
