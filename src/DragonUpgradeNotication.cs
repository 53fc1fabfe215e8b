using SELSAVIO.MVC;

/// <summary>
/// The dragon notifications: the dragon (or its gift) they concern, and the gold of an evolution.
/// </summary>
public class DragonUpgradeNotication : Notification
{
    public DragonVO dragon;
    public DragonGiftVO gift;
    public int gold;

    public DragonUpgradeNotication(string name) : base(name)
    {
    }

    public DragonUpgradeNotication(GKClientVO vo, string name) : base(name)
    {
        dragon = vo as DragonVO;
        gift = vo as DragonGiftVO;
    }

    public DragonUpgradeNotication(DragonVO dragon, int gold, string name) : this(dragon, name)
    {
        this.gold = gold;
    }
}
