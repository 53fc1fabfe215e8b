/// <summary>
/// Answers to the WANCMS SDK's own events.
/// </summary>
public static class GKWancms
{
    /// <summary>The player signed out in the SDK: the game asks it to sign in again.</summary>
    public static void setLogout()
    {
        GKPlatform.Instance.Login();
    }
}
