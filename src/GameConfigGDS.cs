using System.Collections.Generic;

/// <summary>
/// The game's single config values, from gds/game_config.json.
/// </summary>
public static class GameConfigGDS
{
    public static float dragon_could_campaign_need_close_percent;
    public static int dragon_feed_begin_item;
    public static int dragon_feed_crit_multiple_upper;
    public static int dragon_feed_must_crit_time;
    public static int dragon_level_up_exp_base;
    public static float dragon_love_time;
    public static float dragon_traval_love_time;
    /// <summary>The travel preview, as {type,item id,count} entries.</summary>
    public static string dragon_traval_items;
    /// <summary>The gold of each gold feed of a day, by how many came before it; the last repeats.</summary>
    public static int[] dragon_feed_gold;
    /// <summary>Gold for one unit of a resource, such as a second of "Time".</summary>
    public static Dictionary<string, float> res_gold_rate;
}
