/// <summary>
/// A row of the resource level table: the monster that guards a resource point of a kind and level.
/// </summary>
public class ResourcesLevelGDS
{
    public int ID;
    public int RESOURCE_TYPE;
    public int LEVEL;
    public int MONSTER_ID;
}
