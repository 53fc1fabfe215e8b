/// <summary>
/// A row of the dragon skill table: one star of one skill, stars counted from 0.
/// </summary>
public class DragonSkillGDS
{
    public int ID;
    public int DRAGON_TYPE;
    public int DRAGON_SKILL_ID;
    public int DRAGON_SKILL_STAR;
    /// <summary>{property id, value} entries.</summary>
    public string SKILL_EFFECT;
    /// <summary>{item id, count}: the stones that reaching this star takes.</summary>
    public string NEED_SKILL_STONE;

    public void ParseSkillEffect(out int[][] effects)
    {
        effects = JsonUtil.ToObject<int[][]>(Utils.ParseCSVArray(SKILL_EFFECT));
    }

    public void ParseNeedSkillStone(out int[][] stones)
    {
        stones = JsonUtil.ToObject<int[][]>(Utils.ParseCSVArray(NEED_SKILL_STONE));
    }
}
