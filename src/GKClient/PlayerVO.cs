/*
 * The player's name, level, avatar and gold as the server sends them.
 */
namespace GKClient
{
    public class PlayerVO
    {
        public string name;
        public int level;
        public int avatar;
        public int gold;
    }
}
