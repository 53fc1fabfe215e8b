using System.Collections.Generic;
using SELSAVIO.MVC;

/// <summary>
/// The effects on the player's properties, each kept by its source and the skill it comes from.
/// </summary>
public class PropertyProxy : Proxy
{
    public new const string NAME = "PropertyProxy";

    /// <summary>{property id, percent} by "source:skill id".</summary>
    private readonly Dictionary<string, int[]> effects = new Dictionary<string, int[]>();

    public PropertyProxy() : base(NAME)
    {
    }

    public static PropertyProxy Instance
    {
        get { return Facade.Instance.RetrieveProxy(NAME) as PropertyProxy; }
    }

    /// <summary>Adds a skill's effect at a star counted from 1, or updates it to that star.</summary>
    public void addUpdateEffect(int skillId, int star, int source)
    {
        DragonSkillGDS gds = GDSManager.Instance.dragonSkillGDS.Find(s => s.DRAGON_SKILL_ID == skillId && s.DRAGON_SKILL_STAR == star - 1);
        int[][] effect;
        gds.ParseSkillEffect(out effect);
        effects[source + ":" + skillId] = effect[0];
    }

    public void removeEffect(int skillId, int star, int source)
    {
        effects.Remove(source + ":" + skillId);
    }

    /// <summary>The base value raised by the percent of every effect on the property.</summary>
    public float GetProperty(int propertyId, float baseValue)
    {
        int percent = 0;
        foreach (int[] effect in effects.Values)
        {
            if (effect[0] == propertyId) percent += effect[1];
        }
        return baseValue * (100 + percent) / 100f;
    }
}
