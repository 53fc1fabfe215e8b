/*
 * Platform integration that drives a native Android library through static JNI calls and routes
 * IAP work to WANCMSPayment. The public static wrappers (login, pay, isLogin, float view, recycle)
 * delegate to numbered variants, each of which calls one static method on WancmsNativeLib.
 * ILoginPlatForm starts a native login. ILoginPlatFormCallBack parses the JSON result, stores
 * sign, username, platform and login time, and sends SDKNotification; ILineSvrArgs then packs
 * those values with the account IDs. Every IAP member forwards to WANCMSPayment.Instance.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using SELSAVIO;
using SELSAVIO.MVC;
using JsonFx.Json;
using System.Security.Cryptography;
using GKClient;

public class WANCMSPlatformCaller : IPlatForm
{
    private long m_logintime;

    /// <summary>
    /// Created once, when the type is first used, and shared by every static call below. Each call
    /// names a static method on that Java class.
    /// </summary>
    static AndroidJavaClass WancmsNativeLib = new AndroidJavaClass("com.elvaza.rok.soltebex.WancmsNativeLib");

    public static void login1()
    {
        using (AndroidJavaClass jc = new AndroidJavaClass(NativeInvoke.unityPlayerClassName))
        {
            WancmsNativeLib.CallStatic("login");
        }
    }

    public static void pay1(string payJson)
    {
        using (AndroidJavaClass jc = new AndroidJavaClass(NativeInvoke.unityPlayerClassName))
        {
            WancmsNativeLib.CallStatic("pay", payJson);
        }
    }

    /// <summary>
    /// Takes ready-made JSON. The parameterless overload below builds that JSON from the player's
    /// state.
    /// </summary>
    public static void upLoadUserGameData(string userJson)
    {
        using (AndroidJavaClass jc = new AndroidJavaClass(NativeInvoke.unityPlayerClassName))
        {
            WancmsNativeLib.CallStatic("upLoadUserGameData", userJson);
        }
    }

    public static void setEnterSence1(bool isEnter)
    {
        using (AndroidJavaClass jc = new AndroidJavaClass(NativeInvoke.unityPlayerClassName))
        {
            WancmsNativeLib.CallStatic("setEnterSence", isEnter);
        }
    }

    public static bool isLogin1()
    {
        using (AndroidJavaClass jc = new AndroidJavaClass(NativeInvoke.unityPlayerClassName))
        {
            // CallStatic<bool> converts the Java boolean return value into a C# bool.
            return WancmsNativeLib.CallStatic<bool>("isLogin");
        }
    }

    public static void recycle1()
    {
        using (AndroidJavaClass jc = new AndroidJavaClass(NativeInvoke.unityPlayerClassName))
        {
            WancmsNativeLib.CallStatic("recycle");
        }
    }

    public static void showFloatView1()
    {
        using (AndroidJavaClass jc = new AndroidJavaClass(NativeInvoke.unityPlayerClassName))
        {
            WancmsNativeLib.CallStatic("showFloatView");
        }
    }

    public static void removeFloatView1()
    {
        using (AndroidJavaClass jc = new AndroidJavaClass(NativeInvoke.unityPlayerClassName))
        {
            WancmsNativeLib.CallStatic("removeFloatView");
        }
    }

    //百度推送

    public static void baiduPushStartWork()
    {
        using (AndroidJavaClass jc = new AndroidJavaClass(NativeInvoke.unityPlayerClassName))
        {
            // Both push methods pass the current Android activity, read from the Unity player
            // class's static currentActivity field. The Java references are released when the
            // using blocks end.
            using (AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                WancmsNativeLib.CallStatic("baiduPushStartWork", activity);
            }
        }
    }

    public static void biduPushInit()
    {
        using (AndroidJavaClass jc = new AndroidJavaClass(NativeInvoke.unityPlayerClassName))
        {
            using (AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                WancmsNativeLib.CallStatic("biduPushInit",activity);
            }
        }
    }
    /// <summary>
    /// WANCMSPayment.BuyProductID calls pay, which passes the order JSON straight on to pay1.
    /// </summary>
    public static void pay(string payJson)
    {
        pay1(payJson);
    }

    public static void login()
    {
        login1();
    }

    public static void setEnterSence(bool isEnter)
    {
        setEnterSence1(isEnter);
    }

    public static bool isLogin()
    {
        return isLogin1();
    }

    public static void showFloatView()
    {
        showFloatView1();
    }

    /// <summary>
    /// closeFloatView maps to the native removeFloatView.
    /// </summary>
    public static void closeFloatView()
    {
        removeFloatView1();
    }

    public static void recycle()
    {
        recycle1();
    }

    public override void ILoginPlatForm()
    {
        login();
    }

    /// <summary>
    /// Before a successful login, platform is 0 (ELVAZA), sign and username are null and logintime
    /// is 0. os_type is always 11.
    /// </summary>
    public override Dictionary<string, object> ILineSvrArgs()
    {
        Dictionary<string, object> _args = new Dictionary<string, object>();
        int id = AccountProxy.UserID;
        string mobile_id = AccountProxy.MobileID;
        string org_mobile_id = AccountProxy.OrgMobileID;
        string ggid = AccountProxy.GooglePlusID;
        string fid = AccountProxy.FacebookID;
        string wxid = AccountProxy.WechatID;
        // Account IDs are read when the call is made, so each call reflects the latest binds.
        _args["user_id"] = id;
        _args["mobile_id"] = mobile_id;
        _args["org_mobile_id"] = org_mobile_id;
        _args["gg_id"] = ggid;
        _args["fb_id"] = fid;
        _args["wx_id"] = wxid;
        _args["os_type"] = m_os;
        _args["is_new_game"] = GKPrefs.GetNewGameFlag();
        _args["platform"] = m_platform;
        _args["sign"] = m_platformToken;
        _args["username"] = m_platformUID;
        _args["logintime"] = m_logintime;
        Debug.Log("LineServerArgs: " +
            ",platform:" + _args["platform"] +
            ",username:" + _args["username"] +
            ",logintime:" + _args["logintime"]);
        return _args;
    }

    /// <summary>
    /// No native switch happens here. The callback runs at once, and a null callback is skipped.
    /// </summary>
    public override void ISwitchUser(Action callback)
    {
        if (callback != null) callback();
    }

    public override void IUploadUserData()
    {
        upLoadUserGameData();
    }

    public static void upLoadUserGameData()
    {
        // The resulting JSON has roleId and serverId as strings alongside roleName, roleLevel and
        // serverName. GetSelfServerVO must return a server, or reading kingdomName throws.
        string serverId = GKGameVO.kid.ToString();
        string serverName = ServerProxy.Instance.GetSelfServerVO().kingdomName;
        string roleId = AccountProxy.UserID.ToString();
        Dictionary<string, object> dict = new Dictionary<string, object>();
        dict["roleId"] = roleId;
        dict["roleName"] = PlayerProxy.Instance.Name;
        dict["roleLevel"] = PlayerProxy.Instance.Level;
        dict["serverId"] = serverId;
        dict["serverName"] = serverName;
        string userInfo = JsonWriter.Serialize(dict);
        upLoadUserGameData(userInfo);
    }

	public override void ILoginPlatFormCallBack(string userInfo)
    {
        Debug.Log("Login CallBack userInfo received");
        Dictionary<string, object> result = JsonReader.Deserialize<Dictionary<string, object>>(userInfo);
        // error must arrive as a JSON integer, since the (int) unboxing cast fails for any other
        // type. On success, sign and username must be strings and logintime a numeric string; for
        // example, "12345" becomes 12345.
        int error = (int)result["error"];
        if (error == 0)
        {
            // These are stored before SDKNotification goes out, so a later ILineSvrArgs sends
            // platform 10 with the new sign, username and logintime.
            m_platform = (int)PlatformRules.WANCMS;
            m_platformToken = (string)result["sign"];
            m_platformUID = (string)result["username"];
            m_logintime = Convert.ToInt64((string)result["logintime"]);
            //连接游戏服务器
            Facade.Instance.SendNotification(new SDKNotification(true));
            Debug.Log("Login CallBack success");
        }
        else
        {
            // Every failed result starts another native login at once, with no limit on retries.
            ILoginPlatForm();
            Debug.Log("Login CallBack failed");
        }
    }

    public override void IPaymentCallBack(string result)
    {
        Dictionary<string, object> dict = JsonReader.Deserialize<Dictionary<string, object>>(result);
        string productId = (string)dict["productid"];
        int iapId = (int)dict["iapid"];
        // Only failures are handled here, and an error of 0 does nothing in this method; the
        // success path is INotifyPaymentSuccess. The keys productid, iapid and error must all be
        // present.
        int errCode = (int)dict["error"];
        if (errCode != 0)
        {
            Debug.Log("Payment error: " + errCode + ", iapid: " + iapId + " failed.");
            WANCMSPayment.Instance.purchaseVerifyfailedCallback();
        }
    }

    /// <summary>
    /// All IAP members forward to the WANCMSPayment singleton, so they share its isIAPInit flag and
    /// its stored purchase.
    /// </summary>
    public override void IInitIAPForLogic()
    {
        WANCMSPayment.Instance.InitIAPForLogic();
    }

    public override string IlocalizedPriceString(string productID)
    {
        return WANCMSPayment.Instance.localizedPriceString(productID);
    }

    public override string IoriginalPriceString(string productID, float percent)
    {
        return WANCMSPayment.Instance.originalPriceString(productID, percent);
    }

    public override void IBuyProductID(string productID, int iap_id, IapVO iapVO)
    {
        WANCMSPayment.Instance.BuyProductID(productID, iap_id, iapVO);
    }

    public override bool IisIAPInitialized()
    {
        return WANCMSPayment.Instance.isIAPInitialized();
    }

    /// <summary>
    /// Returns the ID unchanged, because IapMapProductID is an identity mapping.
    /// </summary>
    public override string IGetProductID(string OriginID)
    {
        return IapMapProductID(OriginID);
    }

    /// <summary>
    /// PaymentProxy退出时调用
    /// </summary>
    public override void IReceivePaymentRefresh()
    {
        NetProxy.Instance.OnReceivePaymentRefresh();
    }

    public override void INotifyPaymentSuccess()
    {
        // Passes no record, so purchaseVerifySuccessCallback finds the item through getIapGDS by
        // the stored iapID. Both ids come from the most recent BuyProductID.
        WANCMSPayment.Instance.purchaseVerifySuccessCallback(WANCMSPayment.Instance.iapID, WANCMSPayment.Instance.productID);
    }

    private string IapMapProductID(string ori_product_id)
    {
        return ori_product_id;
    }


    public override void ITrackCastleLevel6Event(int level, long exp)
    {
        // AppsFlyer receives level and exp as strings; for example, 6 and 1200 become "6" and
        // "1200".
        AppsFlyer.trackLevelAchievedEvent(level.ToString(), exp.ToString());
    }

    public override void ITrackPurchaseEvent(string contentID, string contentType, string revenue, string currency)
    {
        AppsFlyer.trackPurchaseEvent(contentID, contentType, revenue, currency);
    }

    public override void ITrackTutorialCompletionEvent(string af_success, string af_content_id)
    {
        AppsFlyer.trackTutorialCompletionEvent(af_success, af_content_id);
    }
}
