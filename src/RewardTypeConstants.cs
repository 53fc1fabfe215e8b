/// <summary>
/// Reward type ids; 1 marks an item reward.
/// </summary>
public static class RewardTypeConstants
{
    public const int ITEM = 1;
}
