/*
 * Registered with the facade, it turns received rewards into items that carry the player's current
 * count from the item proxy.
 */
using System.Collections.Generic;
using GKClient;
using GKServer;
using SELSAVIO.MVC;

public class GameRewardsProxy : Proxy
{
    public new const string NAME = "GameRewardsProxy";

    public GameRewardsProxy() : base(NAME)
    {
    }

    public static GameRewardsProxy Instance
    {
        get { return Facade.Instance.RetrieveProxy(NAME) as GameRewardsProxy; }
    }

    /// <summary>The received items, each with the player's count of it now.</summary>
    public List<ItemVO> GetChangeRewards(ApiReceiveRewardsVO rewards)
    {
        List<ItemVO> changes = new List<ItemVO>();
        foreach (int[] item in rewards.items)
        {
            // item[1], the received amount, is not used. Receiving {7, 2} while the stock reads 5
            // gives item 7 with count 5.
            changes.Add(new ItemVO(item[0], ItemProxy.Instance.getPlayerItemCount(item[0])));
        }
        return changes;
    }
}
