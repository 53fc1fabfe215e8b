namespace GKServer
{
    /// <summary>
    /// The order matters: every status from EGG up counts as having a dragon.
    /// </summary>
    public enum DragonStatus
    {
        NONE,
        EGG,
        PREPARE,
        IDLE,
        TRAVALING
    }
}
