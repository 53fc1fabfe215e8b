using System.Collections.Generic;

namespace GKServer
{
    /// <summary>
    /// A dragon's gift: the rewards of each day, and the offers that come with it.
    /// </summary>
    public class DragonSevenDaysReward
    {
        public List<SummonRewardApi> summon_rewards;
        public List<IapGDS> iap_cfg;
    }
}
