/// <summary>
/// The three states a gift day's status can take: WAIT, AVAILABLE and CLAIMED.
/// </summary>
public enum DragonRewardItemStatus
{
    WAIT,
    AVAILABLE,
    CLAIMED
}
