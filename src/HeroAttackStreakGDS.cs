/// <summary>
/// A table row giving the attack bonus rate for a streak level.
/// </summary>
public class HeroAttackStreakGDS
{
    public int ATTACK_STREAK_LEVEL;
    public int ATTACK_BONUS_RATE;
}
