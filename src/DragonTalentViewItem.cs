/*
 * Shows one talent: its icon loaded from the talent icon path, its name, and a state label.
 */
using SELSAVIO.I18N;
using UnityEngine;

/// <summary>
/// A talent's icon, name and state.
/// </summary>
public class DragonTalentViewItem : MonoBehaviour
{
    public UITexture icon;
    public UILabel lblName;
    public UILabel lblState;

    public void SetData(DragonTalentVO talent)
    {
        ItemProxy.Instance.loadItemIconTexture2D(DragonProxy.Instance.getDragonTalentIconPath(talent.talent_id), tex => icon.mainTexture = tex, icon.gameObject);
        lblName.text = talent.name;
        // A lock overrides an active state, and an active state overrides a cooldown; a talent in
        // none of these states gets an empty label.
        lblState.text = talent.isLock ? I18n.T("common.locked")
            : talent.IsActive ? I18n.T("common.dragontalent.activing")
            : talent.IsCoolDown ? I18n.T("common.dragontalent.cooldowning") : string.Empty;
    }
}
