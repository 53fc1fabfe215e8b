/*
 * Payment channel that prices six product IDs in CNY from a fixed table and starts purchases
 * through the native pay call. BuyProductID stores iapID and productID, builds a JSON order with
 * getIapParams and hands it to WANCMSPlatformCaller.pay. When a purchase is later confirmed,
 * INotifyPaymentSuccess passes the stored values to purchaseVerifySuccessCallback, which tracks
 * the sale and shows a toaster. Instance is a lazily created, lock-guarded singleton, and
 * isIAPInit changes only through InitIAPForLogic.
 */
using System;
using System.Collections.Generic;
using SELSAVIO;
using SELSAVIO.MVC;
using UnityEngine;
using GKClient;
using JsonFx.Json;

public class WANCMSPayment : IPayment
{
    public const string DEFAULT_CURRENCY_CN = "CNY";

    /// <summary>
    /// These hold only the most recent purchase started by BuyProductID, and INotifyPaymentSuccess
    /// reads them back.
    /// </summary>
    public int iapID;
    public string productID;
    private bool isIAPInit;

    /// <summary>
    /// Declared volatile so that the unlocked first check in Instance sees a fully published
    /// object.
    /// </summary>
    protected static volatile WANCMSPayment m_instance;
    protected static readonly object m_staticSyncRoot = new object();

    /// <summary>
    /// Matches the prefix of every ID in ElvazaProductID.
    /// </summary>
    public override string ProductPrefix
    {
        get { return "com.elvaza.rok."; }
    }

    public void InitIAPForLogic()
    {
        isIAPInit = true;
    }

    public bool isIAPInitialized()
    {
        return isIAPInit;
    }

    public override void BuyProductID(string productID, int iap_id, IapVO iapVO)
    {
        // Readiness is checked through GKPlatform rather than through isIAPInit directly. When not
        // ready, it only logs and shows the purchase notice alert.
        if (GKPlatform.Instance.isIAPInitialized())
        {
            PaymentProxy.Instance.showScreenIndicator();
            iapID = iap_id;
            this.productID = productID;
            string attach = getIapParams(productID, iap_id, iapVO);
            WANCMSPlatformCaller.pay(attach);
            // Hides the screen indicator two seconds later by method name, whether or not the
            // native payment has finished. SDKTrackerCallbacks.Instance must exist for this call.
            SDKTrackerCallbacks.Instance.Invoke("delayHideScreenIndicator", 2);
        }
        else
        {
            Debug.Log("BuyProductID FAIL. Not initialized.");
            GKAlert.Show(SELSAVIO.I18N.I18n.T("alert.notice.purchase.order_to_purchase"),
                SELSAVIO.I18N.I18n.T("common.notice"), ALERT_LEVEL.NOTICE);
        }
    }

    public override string localizedPriceString(string productID)
    {
        // "com.elvaza.rok.4.99" gives "CNY 30.00". N2 uses the current culture's separators.
        return getCurrency() + " " + string.Format("{0:N2}", IapMapAmount(productID));
    }

    public override string originalPriceString(string productID, float percent)
    {
        float result = IapMapAmount(productID);
        // percent is a fraction: 0.5 on a price of 30 gives 45, shown as "CNY 45.00".
        float originalResult = result * (1f + percent);
        return getCurrency() + " " + string.Format("{0:N2}", originalResult);
    }

    public void purchaseVerifySuccessCallback(int iap_id, string productID, IapGDS IapGDS = null)
    {
        IapGDS _iapGDS = this.getIapGDS(iap_id, IapGDS);
        string contentID = productID;
        string contentType = "Consumable";
        // Revenue is the formatted price string, such as "CNY 30.00", not a bare number.
        string revenue = this.localizedPriceString(productID);
        string currency = this.getCurrency();
        GKPlatform.Instance.TrackPurchaseEvent(contentID, contentType, revenue, currency);

        // The tracking above always runs, but the toaster and the PURCHASE_COMPLETE notification
        // need a record.
        if (_iapGDS != null)
        {
            Dictionary<string, object> replace = new Dictionary<string, object>();
            replace["name"] = SELSAVIO.I18N.I18n.T(_iapGDS.iap_name);
            ToasterProxy.Instance.ShowToaster(SELSAVIO.I18N.I18n.T("toaster.purchase.successfully", replace),
                "common_tanhao", 0f);

            //GK首冲收获互动广告统计通知
            Facade.Instance.SendNotification(new IAPCompletedNotication("PURCHASE_COMPLETE", _iapGDS));
        }
    }


    public void purchaseVerifyfailedCallback()
    {

    }

    public float IapMapAmount(string product_id)
    {
        // Prices are whole CNY amounts. Any ID outside the six, null included, falls back to 6.
        switch (product_id)
        {
            case "com.elvaza.rok.0.99":
                return 6;
            case "com.elvaza.rok.4.99":
                return 30;
            case "com.elvaza.rok.9.99":
                return 68;
            case "com.elvaza.rok.19.99":
                return 128;
            case "com.elvaza.rok.49.99":
                return 328;
            case "com.elvaza.rok.99.99":
                return 648;
            default:
                return 6;
        }
    }

    public string getIapParams(string product_id, int iap_id,IapVO iapVO)
    {
        string roleid = AccountProxy.UserID.ToString();
        // Truncated to an integer, so 30 becomes "30". All six table prices are already whole.
        string money = ((int)IapMapAmount(product_id)).ToString();
        string serverid = GKGameVO.kid.ToString();
        string productName = getCurrencyName(iapVO, product_id);
        // Fields are iap_id, product_id, serverid and roleid joined by "_". ServerTime follows the
        // last "_", with a random 100..998 appended directly after it, e.g.
        // 5_com.elvaza.rok.0.99_7_42_<time>517. Product IDs contain no "_", so splitting on it
        // yields five parts.
        string attach = iap_id + "_" + product_id + "_" + serverid + "_" + roleid + "_" + Settings.ServerTime + "" + UnityEngine.Random.Range(100, 999);
        // The native pay call receives this object as JSON, with attach carrying the order fields
        // in one underscore-joined string.
        Dictionary<string, object> dict = new Dictionary<string, object>();
        dict["roleid"] = roleid;
        dict["money"] = money;
        dict["serverid"] = serverid;
        dict["productname"] = productName;
        dict["productdesc"] = productName;
        dict["attach"] = attach;
        dict["iapid"] = iap_id;
        dict["productid"] = product_id;
        string result = JsonWriter.Serialize(dict);
        return result;
    }

    public string getCurrencyName(IapVO iapVO, string product_id)
    {
        string currencyName = string.Empty;
        // A non-null iapVO's Name is used as it stands, even if empty. The fixed per-product names
        // apply only when iapVO is null, and unknown IDs get the first one.
        if (iapVO != null)
        {
            currencyName = iapVO.Name;
        }
        else if (string.IsNullOrEmpty(currencyName))
        {
            switch (product_id)
            {
                case "com.elvaza.rok.0.99":
                    currencyName = "一点金币";
                    break;
                case "com.elvaza.rok.4.99":
                    currencyName = "一堆金币";
                    break;
                case "com.elvaza.rok.9.99":
                    currencyName = "一包金币";
                    break;
                case "com.elvaza.rok.19.99":
                    currencyName = "一袋金币";
                    break;
                case "com.elvaza.rok.49.99":
                    currencyName = "一箱金币";
                    break;
                case "com.elvaza.rok.99.99":
                    currencyName = "一大箱金币";
                    break;
                default:
                    currencyName = "一点金币";
                    break;
            }
        }
        return currencyName;
    }
	
	public string getCurrency()
	{
		return DEFAULT_CURRENCY_CN;
	}

    public static WANCMSPayment Instance
    {
        get
        {
            if (m_instance == null)
            {
                // Double-checked: the second test under the lock stops two threads that both saw
                // null from creating two instances.
                lock (m_staticSyncRoot)
                {
                    if (m_instance == null)
                    {
                        m_instance = new WANCMSPayment();
                    }
                }
            }

            return m_instance;
        }
    }

}
