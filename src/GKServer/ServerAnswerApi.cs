using System.Collections.Generic;
using GKClient;

namespace GKServer
{
    /// <summary>
    /// The body of a server answer: whichever of these the request changed, or the error.
    /// </summary>
    public class ServerAnswerApi
    {
        public int server_time;
        public int user_id;
        public int kid;
        public ServerVO server;
        public PlayerVO player;
        public int? gold;
        /// <summary>{item id, count} entries with the new counts.</summary>
        public int[][] items;
        public DragonInfoApi[] dragons;
        public DragonInfoApi dragon;
        /// <summary>The gifts by dragon type.</summary>
        public Dictionary<string, DragonSevenDaysReward> dragon_gifts;
        /// <summary>The offer ids of the "main", "daily" and "random" lists.</summary>
        public Dictionary<string, int[]> iaps;
        public ApiReceiveRewardsVO rewards;
        /// <summary>The paid orders, as {"iap_id", "product_id"}.</summary>
        public Dictionary<string, object>[] orders;
        public string error_msg;
    }
}
