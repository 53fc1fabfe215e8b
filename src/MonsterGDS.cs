/// <summary>
/// A monster table row whose MONSTER_TYPE is compared with these constants.
/// </summary>
public class MonsterGDS
{
    public const int TYPE_FOG_TOWER = 2;
    public const int TYPE_MERCHANT = 3;
    public const int TYPE_MERCHANT_STATION = 4;

    public int ID;
    public string NAME;
    public int MONSTER_TYPE;
}
