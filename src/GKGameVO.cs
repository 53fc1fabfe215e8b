/// <summary>
/// The game session's values from the login.
/// </summary>
public static class GKGameVO
{
    /// <summary>The player's kingdom id.</summary>
    public static int kid;
}
