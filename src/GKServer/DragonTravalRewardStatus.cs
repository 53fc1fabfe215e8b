/*
 * Status of a dragon's travel reward: none, or pending.
 */
namespace GKServer
{
    public enum DragonTravalRewardStatus
    {
        NONE,
        PENDING
    }
}
