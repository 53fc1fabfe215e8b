using System.Collections.Generic;
using GKClient;

/// <summary>
/// One day of a dragon's gift.
/// </summary>
public class DragonRewardItem
{
    public int day;
    public DragonRewardItemStatus status;
    public List<ItemVO> rewards = new List<ItemVO>();

    /// <summary>Takes {reward type, item id, count} entries.</summary>
    public void SetReward(int[][] entries)
    {
        rewards.Clear();
        foreach (int[] e in entries) rewards.Add(new ItemVO(e[1], e[2]));
    }
}
