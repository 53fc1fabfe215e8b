using System;
using System.Collections.Generic;
using SELSAVIO.MVC;
using UnityEngine;

/// <summary>
/// The content of dragon_dialog: the dragon's feeding page and its talent page.
/// </summary>
[ContentID("dragon_content")]
[Register(typeof(DragonDialogMediator))]
[RequireComponent(typeof(__RegisterMediator))]
public class DragonDialog : GKContent
{
    public DragonUpgradePage upgradePage;
    public DragonTalentPage talentPage;

    public void SetData(DragonVO dragon)
    {
        upgradePage.SetData(dragon);
        talentPage.SetData(dragon);
    }
}

/// <summary>
/// Keeps both pages on the dragon's latest state, and opens the stage result when the dragon
/// waits for confirmation and the level-up result when its level rises.
/// </summary>
public class DragonDialogMediator : GKContentMediator
{
    public new const string NAME = "DragonDialogMediator";

    private DragonVO dragon;
    private int level;
    private bool waiting;

    public DragonDialogMediator(object viewComponent) : base(NAME, viewComponent)
    {
    }

    protected override void OnCreate(object data)
    {
        dragon = data as DragonVO;
        SetTitle(dragon.name);
        (ViewComponent as DragonDialog).SetData(dragon);
        level = dragon.level;
        ShowResults(dragon);
    }

    public override IDictionary<string, Action<INotification>> ListNotificationInterests()
    {
        return new Dictionary<string, Action<INotification>>
        {
            { "update_dragon_status", UpdateData }
        };
    }

    private void UpdateData(INotification note)
    {
        DragonVO updated = (note as DragonUpgradeNotication).dragon;
        if (updated.id != dragon.id) return;
        (ViewComponent as DragonDialog).SetData(updated);
        ShowResults(updated);
    }

    /// <summary>Each result opens once: the stage result as the dragon starts waiting, the level-up one as its level rises.</summary>
    private void ShowResults(DragonVO updated)
    {
        if (updated.IsStagingNeedConfirm && !waiting) GKFrameManager.Instance.Show("dragon_stage_success_dialog", "dragon_stage_success", updated);
        if (updated.level > level) GKFrameManager.Instance.Show("dragon_upgrade_success_dialog", "dragon_upgrade_success", updated);
        waiting = updated.IsStagingNeedConfirm;
        level = updated.level;
    }
}
