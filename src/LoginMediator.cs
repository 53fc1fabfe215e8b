using System;
using System.Collections.Generic;
using SELSAVIO.MVC;
using UnityEngine;

/// <summary>
/// Once the SDK has signed the player in, logs in to the game server with the channel's fields.
/// </summary>
public class LoginMediator : Mediator
{
    public const string NAME = "LoginMediator";

    public LoginMediator() : base(NAME, null)
    {
    }

    public override IDictionary<string, Action<INotification>> ListNotificationInterests()
    {
        return new Dictionary<string, Action<INotification>> { { SDKNotification.SDK_LOGIN, OnSDKLogin } };
    }

    private void OnSDKLogin(INotification note)
    {
        if (!((SDKNotification)note).success) return;
        NetProxy.Instance.Login(GKPlatform.Instance.platform.ILineSvrArgs(),
            answer => Debug.Log("Logged in: " + PlayerProxy.Instance.Name + " of kingdom " + GKGameVO.kid),
            () => Debug.LogError("Login to the game server failed"));
    }
}
