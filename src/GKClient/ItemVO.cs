/*
 * Holds an item id and count. The name, description and icon path come from the id each time they
 * are read.
 */
using SELSAVIO.I18N;

namespace GKClient
{
    /// <summary>
    /// An item and a count of it.
    /// </summary>
    public class ItemVO
    {
        public int id;
        public int count;

        public ItemVO(int id, int count)
        {
            Seed(id, count);
        }

        public void Seed(int id, int count)
        {
            this.id = id;
            this.count = count;
        }

        public string name
        {
            // For id 5 the key is "item.5.name".
            get { return I18n.T("item." + id + ".name"); }
        }

        public string desc
        {
            get { return I18n.T("item." + id + ".desc"); }
        }

        public string getIcoPath()
        {
            return ItemProxy.Instance.getItemIconPath(ItemProxy.Instance.getItemIconName(id));
        }
    }
}
