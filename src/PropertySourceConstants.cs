/// <summary>
/// Where an effect comes from.
/// </summary>
public static class PropertySourceConstants
{
    public const int DRAGON_SKILL = 5;
}
