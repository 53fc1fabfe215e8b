using System.Collections.Generic;
using GKServer;
using SELSAVIO.MVC;
using UnityEngine;

/// <summary>
/// open_rewards_effect: rewards fly from a screen position to the player's stock.
/// </summary>
public class OpenRewardsEffectNotication : Notification
{
    public Vector3 position;
    public ApiReceiveRewardsVO rewards;
    public List<GKClient.ItemVO> changes;

    public OpenRewardsEffectNotication(Vector3 position, ApiReceiveRewardsVO rewards, List<GKClient.ItemVO> changes) : base("open_rewards_effect")
    {
        this.position = position;
        this.rewards = rewards;
        this.changes = changes;
    }
}
