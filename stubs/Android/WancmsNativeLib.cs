// Stand-in for com.elvaza.rok.soltebex.WancmsNativeLib, the WANCMS sign-in and billing SDK (a
// sign-in and billing service, not rebuilt). login answers the game's SDK callback object with a
// signed-in user; pay always answers unpaid unless a test itself sets answerPaid; the other calls
// are logged.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using JsonFx.Json;
using UnityEngine;

public class WancmsNativeLib
{
    /// <summary>The game object that receives the SDK's answers.</summary>
    public const string CallbackObject = "SDKTrackerCallbacks";

    /// <summary>The stand-in's own setting: the user that signs in.</summary>
    public static string username = "wancms_player";
    /// <summary>Set only by a test, to have pay answer paid.</summary>
    public static bool answerPaid;

    private bool loggedIn;

    public void login()
    {
        loggedIn = true;
        string logintime = DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString();
        string sign = Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(username + logintime))).ToLowerInvariant();
        Answer("reloadGameWithUserInfo", new Dictionary<string, object>
        {
            { "error", 0 }, { "sign", sign }, { "username", username }, { "logintime", logintime }
        });
    }

    public bool isLogin()
    {
        return loggedIn;
    }

    public void pay(string payJson)
    {
        Dictionary<string, object> order = JsonReader.Deserialize<Dictionary<string, object>>(payJson);
        Debug.Log("WANCMS pay " + order["productid"] + " for " + order["money"]);
        Answer("oasPayResponse", new Dictionary<string, object>
        {
            { "productid", order["productid"] }, { "iapid", order["iapid"] }, { "error", answerPaid ? 0 : 1 }
        });
    }

    private static void Answer(string method, Dictionary<string, object> body)
    {
        UnityPlayer.UnitySendMessage(CallbackObject, method, JsonWriter.Serialize(body));
    }
}
