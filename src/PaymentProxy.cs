using System.Collections.Generic;
using GKClient;
using SELSAVIO.MVC;
using SELSAVIO.Net;

/// <summary>
/// The shop's offer lists, and the indicator shown while a payment is under way.
/// </summary>
public class PaymentProxy : Proxy
{
    public new const string NAME = "PaymentProxy";
    public const string SCREEN_INDICATOR = "SCREEN_INDICATOR";

    public List<IapVO> iapList = new List<IapVO>();
    public List<IapVO> iapDailyList = new List<IapVO>();
    public List<IapVO> iapRandomList = new List<IapVO>();

    public PaymentProxy() : base(NAME)
    {
    }

    public static PaymentProxy Instance
    {
        get { return Facade.Instance.RetrieveProxy(NAME) as PaymentProxy; }
    }

    /// <summary>Takes the offer ids of the "main", "daily" and "random" lists; the shop is open from then on.</summary>
    public void Seed(Dictionary<string, int[]> iaps)
    {
        iapList = List(iaps["main"]);
        iapDailyList = List(iaps["daily"]);
        iapRandomList = List(iaps["random"]);
        GKPlatform.Instance.platform.IInitIAPForLogic();
    }

    private static List<IapVO> List(int[] ids)
    {
        return new List<int>(ids).ConvertAll(id => new IapVO(GDSManager.Instance.iapGDS.Find(g => g.iap_id == id)));
    }

    public IapVO getIapVOByID(int iapId)
    {
        return iapList.Find(i => i.IapId == iapId);
    }

    public void showScreenIndicator()
    {
        NetIndicatorManager.Instance.ShowCustomIndicator(SCREEN_INDICATOR);
    }

    /// <summary>The payment is over on the device: the server is asked which orders it was paid for.</summary>
    public void hideScreenIndicator()
    {
        NetIndicatorManager.Instance.HIdeCustomIndicator(SCREEN_INDICATOR, null);
        GKPlatform.Instance.platform.IReceivePaymentRefresh();
    }
}
