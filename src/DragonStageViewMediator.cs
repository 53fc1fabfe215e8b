/*
 * Opens the dragon stage view for the DragonVO passed on creation and titles it with the dragon's
 * type. The view's upgrade requests are turned into a DragonUpgradeNotication, after which the
 * window closes.
 */
using SELSAVIO;
using SELSAVIO.I18N;
using System.Collections.Generic;


public class DragonStageViewMediator : GKContentMediator
{
	public new const string NAME = "DragonStageViewMediator";

	public DragonStageViewMediator(object viewComponent) : base(NAME, viewComponent)
	{
	}

	public DragonStageView DragonStageView
	{
		get
		{
			return ViewComponent as DragonStageView;
		}
	}

	public override void OnRegister()
	{
		base.OnRegister();
		// upgradeHandler is a plain delegate field, so += adds to it; OnRemove takes the handler
		// off again before the base cleanup.
		DragonStageView.upgradeHandler += UpgradeDragonHandler;
	}

	public override void OnRemove()
	{
		DragonStageView.upgradeHandler -= UpgradeDragonHandler;
		base.OnRemove();
	}

	protected override void OnCreate(object data)
	{
		DragonVO dragon = data as DragonVO;
		// The "dragontype" key fills the matching placeholder in the localized title.
		SetTitle(I18n.T("dialogs.dragonstage.title", new Dictionary<string, object> { { "dragontype", dragon.DragonTypeName } }));
		DragonStageView.SetData(dragon);
	}

	void UpgradeDragonHandler(DragonVO dragon, int gold)
	{
		// gold is 0 for a normal evolve or the instant price, and the request is tagged
		// "dragon_stage_upgrade".
		SendNotification(new DragonUpgradeNotication(dragon, gold, "dragon_stage_upgrade"));
		DragonStageView.window.CloseWindow();
	}

	public override IDictionary<string, System.Action<SELSAVIO.MVC.INotification>> ListNotificationInterests()
	{
		// Returns an empty map, so this mediator listens for no notifications.
		var notificationMap = new Dictionary<string, System.Action<SELSAVIO.MVC.INotification>>
		{
		};
		return notificationMap;
	}
}
