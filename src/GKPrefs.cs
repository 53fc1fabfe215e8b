using UnityEngine;

/// <summary>
/// The game's values kept on the device.
/// </summary>
public static class GKPrefs
{
    public const string NEW_GAME_FLAG = "new_game_flag";

    /// <summary>1 when the player chose to start a new game on this device.</summary>
    public static int GetNewGameFlag()
    {
        return PlayerPrefs.GetInt(NEW_GAME_FLAG, 0);
    }
}
