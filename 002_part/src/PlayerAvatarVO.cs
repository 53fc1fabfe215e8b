namespace GKClient
{
    /// <summary>
    /// An avatar the player may pick.
    /// </summary>
    public class PlayerAvatarVO
    {
    }
}
