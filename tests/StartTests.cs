/*
 * Checks sign-in and payment on the WANCMS platform once GameTest has logged in. It covers login
 * arguments, loaded sample data, sign-in retries, yuan prices, a buy the SDK answers unpaid, a
 * paid order, user data upload and tracking, and the single SDK callback object with its WeChat
 * and indicator handling.
 */
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using GKClient;
using JsonFx.Json;
using SELSAVIO.MVC;
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void SignInRunsFromTheStartToTheServersLoginReply()
    {
        // A fresh caller has platform 0 and no sign or username. The caller used for login has
        // platform 10, a username, and a sign of 32 lowercase hex characters.
        Dictionary<string, object> before = new WANCMSPlatformCaller().ILineSvrArgs();
        Assert.Equal(new object[] { 0, null, null, 11 }, new[] { before["platform"], before["sign"], before["username"], before["os_type"] });
        Dictionary<string, object> after = GKPlatform.Instance.platform.ILineSvrArgs();
        Assert.Equal(new object[] { 10, "wancms_player", 11 }, new[] { after["platform"], after["username"], after["os_type"] });
        Assert.Matches("^[0-9a-f]{32}$", (string)after["sign"]);
        Assert.Equal("Aldric", PlayerProxy.Instance.Name);
        Assert.Equal(4, ItemProxy.Instance.getPlayerItemCount(41401));
        Assert.Equal("Kingdom of the North", ServerProxy.Instance.GetSelfServerVO().kingdomName);
        Assert.Equal(2, PaymentProxy.Instance.iapList.Count);
        Assert.Equal(new[] { 42, 7 }, new[] { AccountProxy.UserID, GKGameVO.kid });
        // After login, the client's server time lies within ten seconds of the real UTC clock.
        Assert.InRange(Settings.ServerTime - DateTimeOffset.UtcNow.ToUnixTimeSeconds(), -10, 10);
        Assert.Equal(3, DragonProxy.Instance.dragons.Count);
    }

    [Fact]
    public void AFailedSignInOrASignOutAsksTheSdkAgain()
    {
        logs.Clear();
        // An error reply logs the failure, and the next step logs a new successful sign-in. A
        // logout message sent to the callback object does the same.
        GKPlatform.Instance.LoginCallBack("{\"error\":3}");
        Engine.Step(0.1f);
        Assert.Contains("Login CallBack failed", logs);
        Assert.Contains("Login CallBack success", logs);
        logs.Clear();
        SDKTrackerCallbacks.Instance.SendMessage("OnWancmsLogout", "");
        Engine.Step(0.1f);
        Assert.Contains("Login CallBack success", logs);
    }

    [Fact]
    public void PricesAreInYuan()
    {
        Assert.Equal("CNY 30.00", GKPlatform.Instance.platform.IlocalizedPriceString("com.elvaza.rok.4.99"));
        // The original price is the price raised by the discount: 30 × 1.5 gives 45. An unknown
        // product falls back to 6.00.
        Assert.Equal("CNY 45.00", GKPlatform.Instance.platform.IoriginalPriceString("com.elvaza.rok.4.99", 0.5f));
        Assert.Equal("CNY 6.00", GKPlatform.Instance.platform.IlocalizedPriceString("unknown"));
    }

    [Fact]
    public void BuyingPaysThroughTheSdkWhichAnswersUnpaid()
    {
        logs.Clear();
        GKPlatform.Instance.platform.IBuyProductID("com.elvaza.rok.4.99", 9001, null);
        Assert.NotNull(GameObject.Find(PaymentProxy.SCREEN_INDICATOR));
        Assert.Equal(9001, WANCMSPayment.Instance.iapID);
        Assert.Equal("com.elvaza.rok.4.99", WANCMSPayment.Instance.productID);
        Dictionary<string, object> pay = JsonReader.Deserialize<Dictionary<string, object>>(WANCMSPayment.Instance.getIapParams("com.elvaza.rok.4.99", 9001, null));
        // attach joins the IAP id, product, kingdom 7, user 42 and the server time, followed by
        // three more digits.
        Assert.Matches("^9001_com.elvaza.rok.4.99_7_42_" + Settings.ServerTime + "[0-9]{3}$", (string)pay["attach"]);
        Assert.Equal(new object[] { "42", "30", "7", "一堆金币" }, new[] { pay["roleid"], pay["money"], pay["serverid"], pay["productname"] });
        Assert.Contains("WANCMS pay com.elvaza.rok.4.99 for 30", logs);
        // GameTest set the SDK to answer unpaid, so after 1.5 the error is logged while the
        // indicator stays up. One more second clears it.
        Engine.Run(1.5f);
        Assert.Contains("Payment error: 1, iapid: 9001 failed.", logs);
        Assert.NotNull(GameObject.Find(PaymentProxy.SCREEN_INDICATOR));
        Engine.Run(1);
        Assert.Null(GameObject.Find(PaymentProxy.SCREEN_INDICATOR));

        // With the payment singleton cleared, buying only shows a not-ready alert and never logs a
        // pay call.
        ResetPayment();
        logs.Clear();
        GKPlatform.Instance.platform.IBuyProductID("com.elvaza.rok.4.99", 9001, null);
        Assert.Equal("The shop is not ready yet. Please try again later.", GameObject.Find("alert").GetComponent<GKAlert>().lblMessage.text);
        Assert.DoesNotContain(logs, l => l.StartsWith("WANCMS pay"));
    }

    [Fact]
    public void APaidOrderIsTrackedToastedAndAnnounced()
    {
        List<INotification> completed = Listen("PURCHASE_COMPLETE");
        WANCMSPayment.Instance.iapID = 9003;
        WANCMSPayment.Instance.productID = "com.elvaza.rok.4.99";
        // The refresh picks up a paid order from the server. It is tracked with AppsFlyer, shown
        // as a toast, and announced once as PURCHASE_COMPLETE.
        server.state["paid_orders"] = JsonNode.Parse("[{\"iap_id\":9003,\"product_id\":\"com.elvaza.rok.4.99\"}]");
        logs.Clear();
        GKPlatform.Instance.platform.IReceivePaymentRefresh();
        Assert.Contains("AppsFlyer af_purchase content_id=com.elvaza.rok.4.99 content_type=Consumable revenue=CNY 30.00 currency=CNY", logs);
        Assert.Equal("Daily gold bought.", GameObject.Find("toaster").GetComponent<UILabel>().text);
        Assert.Equal(9003, ((IAPCompletedNotication)Assert.Single(completed)).iapGDS.iap_id);

        // A verify callback for a known IAP id is announced. Id 1 is not, so the count stays at 2.
        WANCMSPayment.Instance.purchaseVerifySuccessCallback(9004, "com.elvaza.rok.0.99");
        WANCMSPayment.Instance.purchaseVerifySuccessCallback(1, "com.elvaza.rok.0.99");
        Assert.Equal(9004, ((IAPCompletedNotication)completed[1]).iapGDS.iap_id);
        Assert.Equal(2, completed.Count);
        // The currency name comes from the IAP VO when one is given, and otherwise from the
        // product id alone.
        Assert.Equal("Pile of gold", WANCMSPayment.Instance.getCurrencyName(PaymentProxy.Instance.getIapVOByID(9001), "com.elvaza.rok.0.99"));
        Assert.Equal("一点金币", WANCMSPayment.Instance.getCurrencyName(null, "com.elvaza.rok.0.99"));
    }

    [Fact]
    public void UploadSwitchAndTrackingReachTheSdkAndAppsFlyer()
    {
        logs.Clear();
        GKPlatform.Instance.UploadUserData();
        // The upload is logged as a call on the Android native class, with the player's id, name,
        // level and kingdom as JSON.
        Assert.Contains("Android com.elvaza.rok.soltebex.WancmsNativeLib.upLoadUserGameData({\"roleId\":\"42\",\"roleName\":\"Aldric\",\"roleLevel\":12,\"serverId\":\"7\",\"serverName\":\"Kingdom of the North\"})", logs);
        bool switched = false;
        // Switching user runs its callback before returning.
        GKPlatform.Instance.platform.ISwitchUser(() => switched = true);
        Assert.True(switched);
        GKPlatform.Instance.platform.ITrackCastleLevel6Event(6, 1200);
        GKPlatform.Instance.platform.ITrackTutorialCompletionEvent("1", "intro");
        Assert.Contains("AppsFlyer af_level_achieved level=6 score=1200", logs);
        Assert.Contains("AppsFlyer af_tutorial_completion success=1 content_id=intro", logs);
    }

    [Fact]
    public void SdkCallbacksKeepOneInstanceAcrossScenesAndHandleWeChatAndIndicators()
    {
        SDKTrackerCallbacks first = SDKTrackerCallbacks.Instance;
        // A second callback object is destroyed at once, and the first one survives a scene load.
        GameObject second = new GameObject("second", typeof(SDKTrackerCallbacks));
        Assert.True(second == null);
        Engine.LoadScene();
        Assert.Same(first, SDKTrackerCallbacks.Instance);
        Assert.True(first != null);

        List<bool> answers = new List<bool>();
        AccountProxy.Instance.onWXAccount = answers.Add;
        // A reply with unionid and openid fills both WeChat ids and reports true. An errcode
        // clears both to empty and reports false.
        first.getWXUserInfo("{\"openid\":\"o1\",\"nickname\":\"n\",\"unionid\":\"u1\"}");
        Assert.Equal(new[] { "u1", "o1" }, new[] { AccountProxy.WXUserID, AccountProxy.WXOpenID });
        first.getWXUserInfo("{\"errcode\":40029}");
        Assert.Equal(new[] { "", "" }, new[] { AccountProxy.WXUserID, AccountProxy.WXOpenID });
        Assert.Equal(new[] { true, false }, answers);
        Assert.False(AccountProxy.IsWXAuthenticated);

        foreach (string name in new[] { SettingsAccountBindView.INDICATOR, SettingsAccountSwitchView.INDICATOR }) SELSAVIO.Net.NetIndicatorManager.Instance.ShowCustomIndicator(name);
        // The switch view's indicator is hidden after the one-second delay, not before. The bind
        // view's indicator is hidden even though that view is destroyed first.
        first.delayHIdeDialogIndicator(new GameObject("switch").AddComponent<SettingsAccountSwitchView>(), 1);
        Engine.Run(0.5f);
        Assert.NotNull(GameObject.Find(SettingsAccountSwitchView.INDICATOR));
        Engine.Run(0.6f);
        Assert.Null(GameObject.Find(SettingsAccountSwitchView.INDICATOR));
        SettingsAccountBindView bind = new GameObject("bind").AddComponent<SettingsAccountBindView>();
        first.delayHIdeDialogIndicator(bind, 1);
        UnityEngine.Object.Destroy(bind.gameObject);
        Engine.Run(1.1f);
        Assert.Null(GameObject.Find(SettingsAccountBindView.INDICATOR));

        // Dispose clears the static instance.
        SDKTrackerCallbacks.Dispose();
        Assert.True(SDKTrackerCallbacks.Instance == null);
    }
}
