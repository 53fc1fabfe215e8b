/// <summary>
/// A row of the dragon talent table; DragonTalentVO reads its talent id.
/// </summary>
public class DragonTalentGDS
{
    public int DRAGON_TALENT_ID;
}
