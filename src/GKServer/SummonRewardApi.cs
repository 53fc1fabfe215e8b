namespace GKServer
{
    public class SummonRewardApi
    {
        /// <summary>{reward type, item id, count} entries.</summary>
        public int[][] rewards;
        /// <summary>A DragonRewardItemStatus.</summary>
        public int reward_status;
    }
}
