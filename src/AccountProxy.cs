using System;
using SELSAVIO.MVC;

/// <summary>
/// The player's account and the ids it is bound to.
/// </summary>
public class AccountProxy : Proxy
{
    public new const string NAME = "AccountProxy";

    public static int UserID;
    public static string MobileID;
    public static string OrgMobileID;
    public static string GooglePlusID;
    public static string FacebookID;
    public static string WechatID;
    public static bool IsWXAuthenticated;
    public static string WXUserID;
    public static string WXOpenID;

    /// <summary>Told whether the WeChat sign-in under way succeeded.</summary>
    public Action<bool> onWXAccount;

    public AccountProxy() : base(NAME)
    {
    }

    public static AccountProxy Instance
    {
        get { return Facade.Instance.RetrieveProxy(NAME) as AccountProxy; }
    }

    public void doWXAccountCallback(bool success)
    {
        if (onWXAccount != null) onWXAccount(success);
    }
}
