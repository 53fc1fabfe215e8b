/*
 * A named map position in a kingdom, flagged while new.
 */
namespace GKView
{
    public class BookMarkVO
    {
        public int kingdomId;
        public int x;
        public int y;
        public string name;
        public bool isNew;
    }
}
