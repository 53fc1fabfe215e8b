/// <summary>
/// An item table row; TYPE_DRAGON_XP picks out the dragon XP items.
/// </summary>
public class ItemGDS
{
    public const int TYPE_DRAGON_XP = 1;

    public int ID;
    public int TYPE;
    public string ICON;
}
