using SELSAVIO.I18N;

/// <summary>
/// One of a dragon's talents: locked until the dragon evolves past the stage that unlocks it,
/// then active or cooling down by the dragon's talent entries.
/// </summary>
public class DragonTalentVO
{
    private DragonVO dragon;
    private DragonTalentGDS gds;

    public DragonTalentVO(DragonVO dragon, DragonTalentGDS gds)
    {
        this.dragon = dragon;
        this.gds = gds;
    }

    public int talent_id
    {
        get { return gds.DRAGON_TALENT_ID; }
    }

    public bool isLock
    {
        get { return dragon.stage <= dragon.dragonGDSList.Find(d => d.STAGE_UNLOCK_TALENT == talent_id).DRAGON_STAGE; }
    }

    /// <summary>{talent id, active until, cooling down until}, or null when never used.</summary>
    private long[] entry
    {
        get { return dragon.talent == null ? null : System.Array.Find(dragon.talent, t => t[0] == talent_id); }
    }

    public bool IsActive
    {
        get { return entry != null && entry[1] > Settings.ServerTime; }
    }

    public bool IsCoolDown
    {
        get { return entry != null && !IsActive && entry[2] > Settings.ServerTime; }
    }

    public string name
    {
        get { return I18n.T("dragontalent." + talent_id + ".name"); }
    }

    public string desc
    {
        get { return I18n.T("dragontalent." + talent_id + ".desc"); }
    }
}
