using SELSAVIO;
using SELSAVIO.I18N;
using UnityEngine;

/// <summary>
/// A skill's row: its icon, name and star, with a lock while the dragon has not reached it.
/// </summary>
public class DragonAbilitySkillItem : ViewListItem
{
    public UITexture icon;
    public new UILabel name;
    public UILabel lblStar;
    public GameObject locker;

    public override string Type
    {
        get { return "DragonAbilitySkillItem"; }
    }

    public void SetData(DragonSkillVO skill, bool showLock)
    {
        DragonProxy.Instance.loadDragonSkillTexture2D(skill.gds.DRAGON_SKILL_ID, tex => icon.mainTexture = tex, icon.gameObject);
        name.text = skill.name;
        lblStar.text = I18n.T("common.dragonstar") + " " + skill.Star;
        locker.SetActive(showLock && skill.IsLock);
    }
}
