/// <summary>
/// The property ids of effects that are not skill bonuses.
/// </summary>
public static class PropertyConstants
{
    public const int HERO_ATTACK_STREAK = 201;
    public const int HERO_STAMINA_COST = 202;
    public const int GOLD_COST = 301;
}
