using GKClient;

/// <summary>
/// A reward row: the item, its icon and count.
/// </summary>
public class AttackMonsterItemVo
{
    public ItemVO item;
    public string ico;
    public int count;
    public int type;
}
