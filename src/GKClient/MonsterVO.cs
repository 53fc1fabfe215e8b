/*
 * Pairs a map monster's instance id with the monster table's row for its type. Its texts and kind
 * flags are derived from that row.
 */
using SELSAVIO.I18N;

namespace GKClient
{
    /// <summary>
    /// A monster of the map: its id there and its row of the monster table.
    /// </summary>
    public class MonsterVO
    {
        public long id;
        public MonsterGDS gds;

        public MonsterVO(long id, int typeId)
        {
            Seed(id, typeId);
        }

        public void Seed(long id, int typeId)
        {
            this.id = id;
            // Find returns null when no row has this type id. Every property below reads gds.
            gds = GDSManager.Instance.monsterGDS.Find(m => m.ID == typeId);
        }

        public string name
        {
            get { return I18n.T("monster.name." + gds.NAME); }
        }

        public string desc
        {
            get { return I18n.T("monster.desc." + gds.NAME); }
        }

        public bool isFogTower
        {
            // The three flags compare MONSTER_TYPE with distinct constants, so at most one of them
            // is true.
            get { return gds.MONSTER_TYPE == MonsterGDS.TYPE_FOG_TOWER; }
        }

        public bool isMerchant
        {
            get { return gds.MONSTER_TYPE == MonsterGDS.TYPE_MERCHANT; }
        }

        public bool isMerchantStation
        {
            get { return gds.MONSTER_TYPE == MonsterGDS.TYPE_MERCHANT_STATION; }
        }
    }
}
