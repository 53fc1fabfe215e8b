/*
 * Wraps a row of the offer table and exposes its id and its translated name.
 */
using SELSAVIO.I18N;

namespace GKClient
{
    /// <summary>
    /// An offer of the shop's lists.
    /// </summary>
    public class IapVO
    {
        public IapVO(IapGDS gds)
        {
            IapGDS = gds;
        }

        public IapGDS IapGDS { get; private set; }

        public int IapId
        {
            get { return IapGDS.iap_id; }
        }

        public string Name
        {
            // The row's name is a key, translated each time it is read.
            get { return I18n.T(IapGDS.iap_name); }
        }
    }
}
