namespace GKServer
{
    /// <summary>
    /// Rewards the player received: {item id, count} entries.
    /// </summary>
    public class ApiReceiveRewardsVO
    {
        public int[][] items;
    }
}
