using System;
using System.Collections.Generic;
using SELSAVIO.MVC;

/// <summary>
/// Asks for the evolutions that the stage view and the talent page send, whether or not the
/// dragon dialog is open.
/// </summary>
public class DragonStageUpgradeMediator : Mediator
{
    public const string NAME = "DragonStageUpgradeMediator";

    public DragonStageUpgradeMediator() : base(NAME, null)
    {
    }

    public override IDictionary<string, Action<INotification>> ListNotificationInterests()
    {
        return new Dictionary<string, Action<INotification>> { { "dragon_stage_upgrade", StageUpgrade } };
    }

    private void StageUpgrade(INotification note)
    {
        DragonUpgradeNotication upgrade = note as DragonUpgradeNotication;
        DragonProxy.Instance.StageUpgrade(upgrade.dragon, upgrade.gold);
    }
}
