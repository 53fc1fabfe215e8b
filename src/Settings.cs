using UnityEngine;

public static class Settings
{
    private static int loginServerTime;
    private static float loginRealtime;

    /// <summary>The server's clock in seconds: its time at login plus the time since.</summary>
    public static int ServerTime
    {
        get { return loginServerTime + (int)(Time.realtimeSinceStartup - loginRealtime); }
    }

    public static void SetServerTime(int serverTime)
    {
        loginServerTime = serverTime;
        loginRealtime = Time.realtimeSinceStartup;
    }
}
