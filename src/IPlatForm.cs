/*
 * Abstract contract for a platform integration. Login, user data, tracking and payment
 * notifications are virtual no-ops that a subclass overrides as needed, while the line-server
 * arguments and the IAP operations are abstract and must be supplied. The protected fields hold
 * login results for subclasses to fill and read. WANCMSPlatformCaller sets them in its login
 * callback and sends them from ILineSvrArgs.
 */
using System;
using System.Collections.Generic;
using SELSAVIO;
using SELSAVIO.MVC;
using UnityEngine;

public abstract class IPlatForm
{
    protected string m_platformToken;
    protected string m_platformUID;
    protected int m_platform;
    protected int m_package;

    /// <summary>
    /// Returns WANCMS (11) on every device, so IGetOS gives 11 unless a subclass overrides it.
    /// </summary>
    protected int m_os
    {
        get { return (int)OSEnum.WANCMS; }
    }

    protected enum OSEnum : int
    {
        IOS = 0,
        ANDROID = 1,
        EDITOR = 2,
        UWP = 3,
        KINDLE = 4,
        WEBGL = 5,
        GAMEROOM = 6,
        TAPTAP = 7,
        SAMSUNG = 8,
        KAOPU = 9,
        XIAOMI = 10,
        WANCMS = 11,
        ACGAMES = 12,
    }

    /// <summary>
    /// This numbering is separate from OSEnum, so the same name can carry a different value: WANCMS
    /// is 10 here and 11 there.
    /// </summary>
    protected enum PlatformRules : int
    {

        ELVAZA = 0,
        OASIS = 1,
        ARABIC = 2,
        MG = 3,
        IRON = 4,
        MA_JIA_PACKAGE = 5,
        MG_2 = 6,
        KAOPU = 7,
        QIHOO = 8,
        HUAWEI = 9,
        WANCMS = 10,
        ACGAMES = 11
    }

    public virtual void ILoginPlatForm() { }
    public virtual int IGetOS()
    {
        return m_os;
    }

    /// <summary>
    /// The default ignores callback and never invokes it, so an override that must continue the
    /// flow has to call it.
    /// </summary>
    public virtual void ISwitchUser(System.Action callback = null) { }
    public virtual void IUploadUserData() { }

    public virtual void IChangeLanguage(int lang) { }

    public virtual void ITrackEvent(string eventname, Dictionary<string, string> parameters) { }
    public virtual void ITrackCastleLevelEvent(int level) { }
    public virtual void ITrackCastleLevel6Event(int level, long exp) { }
    public virtual void ITrackHeroLevelEvent(int level) { }
    public virtual void ITrackLoginGameServerEvent() { }
    public virtual void ITrackPaymentSuccessEvent() { }
    public virtual void ITrackPurchaseEvent(string contentID, string contentType, string revenue, string currency) { }
    public virtual void ITrackTutorialCompletionEvent(string af_success, string af_content_id) { }
    // sdkTracker不稳定有可能登录时被打invoke，此时消息会丢失，现加入entranceSceneHandler，保证场景切换后一定会发送消息
    public virtual void IEntranceSceneHandler() { }
    // 当subUID切换时，会通过topUID=-1，subUID=123456的方式进入游戏，此时使用restartGameHandler方法
    public virtual void IRestartGameHandler() { }
    public virtual void IReceivePaymentRefresh() { }
    public virtual void INotifyPaymentSuccess() { }

    /// <summary>
    /// WANCMSPlatformCaller builds this dictionary from account IDs plus the stored login fields.
    /// </summary>
    public abstract Dictionary<string, object> ILineSvrArgs();

    public virtual void ILoginPlatFormCallBack(string UserInfo) { }
    public virtual void IPaymentCallBack(string result) { }
    public virtual void IClearPendingIapDic() { }

    public abstract void IInitIAPForLogic();
    public abstract string IlocalizedPriceString(string productID);
    public abstract string IoriginalPriceString(string productID, float percent);
    public abstract void IBuyProductID(string productID, int iap_id, GKClient.IapVO iapVO);

    public abstract bool IisIAPInitialized();
    public abstract string IGetProductID(string OriginID);
}
