using System.Collections.Generic;

namespace GKServer
{
    /// <summary>
    /// A dragon as the server sends it.
    /// </summary>
    public class DragonInfoApi
    {
        public long dragon_id;
        public int dragon_type;
        public string name;
        public int level;
        public int exp;
        public int stage;
        /// <summary>0 none, 1 evolving, 2 evolved and waiting for confirmation.</summary>
        public int stage_status;
        public long stage_jw_id;
        /// <summary>A DragonStatus.</summary>
        public int state;
        public int power;
        public int friendship;
        public int max_friendship;
        public int job_start_time;
        public int job_end_time;
        public int touch_cd_end_time;
        public int talk_cd_end_time;
        public int have_summon_rewards;
        /// <summary>{skill id, star from 0} entries.</summary>
        public int[][] skill;
        /// <summary>{talent id, active until, cooling down until} entries.</summary>
        public long[][] talent;
        public Dictionary<string, object> talent_apply_effects;
        public int march_status;
        public int feed_daily_count;
        public int feed_gold_daily_count;
        public int feed_item_daily_count;
        public int travel_reward_status;
        /// <summary>{reward type, item id, count} entries.</summary>
        public int[][] travel_reward;
    }
}
