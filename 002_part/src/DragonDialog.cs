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
/// Keeps both pages on the dragon's latest state, and asks for the evolutions they send.
/// </summary>
public class DragonDialogMediator : GKContentMediator
{
    public new const string NAME = "DragonDialogMediator";

    private DragonVO dragon;

    public DragonDialogMediator(object viewComponent) : base(NAME, viewComponent)
    {
    }

    protected override void OnCreate(object data)
    {
        dragon = data as DragonVO;
        SetTitle(dragon.name);
        (ViewComponent as DragonDialog).SetData(dragon);
    }

    public override IDictionary<string, Action<INotification>> ListNotificationInterests()
    {
        return new Dictionary<string, Action<INotification>>
        {
            { "update_dragon_status", UpdateData },
            { "dragon_stage_upgrade", StageUpgrade }
        };
    }

    private void UpdateData(INotification note)
    {
        DragonVO updated = (note as DragonUpgradeNotication).dragon;
        if (updated.id == dragon.id) (ViewComponent as DragonDialog).SetData(updated);
    }

    private void StageUpgrade(INotification note)
    {
        DragonUpgradeNotication upgrade = note as DragonUpgradeNotication;
        DragonProxy.Instance.StageUpgrade(upgrade.dragon, upgrade.gold);
    }
}
