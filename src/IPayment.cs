/*
 * Base for payment implementations, in which every virtual member returns an empty string or does
 * nothing until a subclass overrides it. The protected array lists six consumable product IDs.
 * getIapGDS lets subclasses recover the item record for a purchase when only its iap id is known.
 */
using SELSAVIO;
using SELSAVIO.MVC;
using UnityEngine;
using SELSAVIO.I18N;

public class IPayment
{

    //消耗品ProductID集合
    protected readonly string[] ElvazaProductID = new string[] { "com.elvaza.rok.0.99", "com.elvaza.rok.4.99", "com.elvaza.rok.9.99", 
            "com.elvaza.rok.19.99", "com.elvaza.rok.49.99", "com.elvaza.rok.99.99"};
    public static string kProductIDConsumable = "consumable";
    public static string kProductIDNonConsumable = "nonconsumable";
    public static string kProductIDSubscription = "subscription";
    private static string kProductNameAppleSubscription = "com.unity3d.subscription.new";
    private static string kProductNameGooglePlaySubscription = "com.unity3d.subscription.original";

    public virtual string localizedPriceString(string productID)
    {
        return string.Empty;
    }
    public virtual string originalPriceString(string productID, float percent)
    {
        return string.Empty;
    }

    public virtual string ProductPrefix
    {
        get { return string.Empty; }
    }
    public virtual void BuyProductID(string productID, int iap_id, GKClient.IapVO iapVO) { }

    /// <summary>
    /// 为了在Facebook websdk浏览器下创造资金池,
    /// 保留可能后期需要传钻石的能力,增加IapGDS字段对应道具
    /// </summary>
    protected IapGDS getIapGDS(int iap_id, IapGDS iapGDS)
    {
        // A passed-in record wins. Otherwise the id is looked up in order: getIapVOByID, then the
        // daily list, then the random list, and the first match supplies IapGDS.
        if (iapGDS == null)
        {
            //限时等级礼包根据 id 取得对应的GDS信息
            GKClient.IapVO iapvo = PaymentProxy.Instance.getIapVOByID(iap_id);
            if (iapvo == null)
            {
                iapvo = PaymentProxy.Instance.iapDailyList.Find(i => i.IapId == iap_id);
            }
            if (iapvo == null)
            {
                iapvo = PaymentProxy.Instance.iapRandomList.Find(i => i.IapId == iap_id);
            }
            if (iapvo != null)
            {
                iapGDS = iapvo.IapGDS;
            }
        }
        // This is null when iapGDS was null and no source holds the id.
        return iapGDS;
    }
}
