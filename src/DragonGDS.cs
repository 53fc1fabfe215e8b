/// <summary>
/// A row of the dragon table: one level of one dragon type.
/// </summary>
public class DragonGDS
{
    public int DRAGON_TYPE;
    public int DRAGON_LEVEL;
    public int DRAGON_STAGE;
    public int DRAGON_EXP;
    public int LEADERSHIP;
    public int CLOSE_VALUE;
    public int TOUCH_ADD_CLOSE;
    public int DIALOG_ADD_CLOSE;
    public int FOOD_FEED_TIMES;
    public int STAGE_NEED_TIME;
    public string STAGE_NEED_DRAGON_STONE;
    public int STAGE_UNLOCK_TALENT;
    public int LEVEL_UNLOCK_SKILL;

    public void ParseStageNeedDragonStone(out int[][] stones)
    {
        stones = JsonUtil.ToObject<int[][]>(Utils.ParseCSVArray(STAGE_NEED_DRAGON_STONE));
    }
}
