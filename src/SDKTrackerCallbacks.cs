/*
 * Scene-persistent singleton that forwards login, payment and user-data calls to GKPlatform. It
 * also hides payment and account-bind indicators after a delay and records a WX user-info result
 * in AccountProxy. The first instance to wake keeps Instance. Start runs the native WX
 * registration and GKACGames.init. Its string-argument methods take raw callback payloads, and
 * delayHideScreenIndicator is reached by name through Invoke.
 */
using UnityEngine;
using System.Collections;
using JsonFx.Json;
using System.Collections.Generic;
using SELSAVIO.MVC;
using SELSAVIO.I18N;
using GKClient;
using SELSAVIO;
using SELSAVIO.Net;

public class SDKTrackerCallbacks : MonoBehaviour
{
    public static SDKTrackerCallbacks Instance { get; private set; }


    public void Awake()
    {
        // The first copy claims Instance and survives scene loads. Any later copy destroys its
        // whole GameObject, other components included.
        if (null == Instance)
        {
            Instance = this;
            DontDestroyOnLoad(this);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public void Start()
    {
        // hack object，set当前surfaceView 不在最前
        GKOther.SurfaceViewSetZOrderNotTop();

        // native微信平台初始化
        NativeInvoke.NativeWXRegisterApp();
        GKACGames.init();
    }

    public void OnDestroy()
    {
        // Cancels pending Invoke calls on this component, such as the delayHideScreenIndicator
        // call scheduled by WANCMSPayment.BuyProductID.
        CancelInvoke();
    }

    public static void Dispose()
    {
        if (null != Instance)
        {
            Destroy(Instance.gameObject);
        }
    }

    public void reloadGameWithUserInfo(string userInfo)
    {

        GKPlatform.Instance.LoginCallBack(userInfo);
    }

    public void oasPayResponse(string info)
    {
        GKPlatform.Instance.PaymentCallBack(info);
    }

    public void onExitGame(string info)
    {

    }

    /// <summary>
    /// 暂未使用，留待后话
    /// </summary>
    public void Login()
    {
        GKPlatform.Instance.Login();
    }

    public void UploadUserAllianceData()
    { }

    public void UploadUserData()
    {
        GKPlatform.Instance.UploadUserData();
    }

    public bool isSwitchAccount
    {
        get;
        set;
    }

    /// <summary>
    /// Called by name through Invoke two seconds after a purchase starts, so renaming it breaks
    /// that string lookup.
    /// </summary>
    public void delayHideScreenIndicator()
    {
        PaymentProxy.Instance.hideScreenIndicator();
    }


    public void delayHIdeDialogIndicator(MonoBehaviour mono, float time)
    {
        StartCoroutine(delayHIdeDialogIndicatorEnumerable(mono, time));
    }

    private IEnumerator delayHIdeDialogIndicatorEnumerable(MonoBehaviour mono, float time)
    {
        yield return new WaitForSeconds(time);
        // Unity's == null is also true for a destroyed MonoBehaviour, so a view closed during the
        // wait falls back to hiding the custom indicator by key.
        if (mono == null)
        {
            NetIndicatorManager.Instance.HIdeCustomIndicator("ACCOUNTBIND_INDICATOR", null);
        }
        else
        {
            // Tries the bind view first, then the switch view. If neither is on the object,
            // nothing is hidden.
            SettingsAccountBindView sabv = mono.gameObject.GetComponent<SettingsAccountBindView>();
            if (sabv != null)
            {
                sabv.HIdeDialogIndicator();
            }
            else
            {
                SettingsAccountSwitchView sasv = mono.gameObject.GetComponent<SettingsAccountSwitchView>();
                if (sasv != null)
                {
                    sasv.HIdeDialogIndicator();
                }
            }
        }
    }

    public void getWXUserInfo(string respose)
    {
        Debug.Log("getWXUserInfo:" + respose);
        // An errcode key alone marks failure. On success, openid, nickname and unionid must all be
        // present as strings, or the lookups and casts throw.
        Dictionary<string, object> responseDict = JsonReader.Deserialize<Dictionary<string, object>>(respose);
        //失败
        if (responseDict.ContainsKey("errcode"))
        {
            AccountProxy.IsWXAuthenticated = false;
            AccountProxy.WXUserID = string.Empty;
            AccountProxy.WXOpenID = string.Empty;
            AccountProxy.Instance.doWXAccountCallback(false);
        }
        else
        {
            string openid = (string)responseDict["openid"];
            string nickname = (string)responseDict["nickname"];
            string unionid = (string)responseDict["unionid"];
            AccountProxy.IsWXAuthenticated = true;
            AccountProxy.WXUserID = unionid;
            AccountProxy.WXOpenID = openid;
            AccountProxy.Instance.doWXAccountCallback(true);
        }
    }

    private void OnWancmsLogout(string arg)
    {
        GKWancms.setLogout();
    }

}
