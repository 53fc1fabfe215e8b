namespace GKClient
{
    /// <summary>
    /// An avatar the player may pick.
    /// </summary>
    public class PlayerAvatarVO
    {
        /// <summary>The id of the avatar's item, which a row hands up when it is used or got.</summary>
        public int id;
        public int avatar;
    }
}
