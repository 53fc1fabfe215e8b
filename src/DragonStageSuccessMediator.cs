/*
 * Mediates the stage-success view. OnCreate takes a DragonVO, titles the window with the dragon's
 * type name, hands the dragon to the view and hooks the window's custom close. The view's OK
 * handler and the custom close both lead to DragonProxy.ConfirmUpgrade with the dragon's id and
 * type. OnRemove detaches both hooks before the base removal.
 */
using System;
using System.Collections.Generic;
using SELSAVIO.I18N;
using SELSAVIO.MVC;

public class DragonStageSuccessMediator : GKContentMediator
{
	public new const string NAME = "DragonStageSuccessMediator";

	private DragonVO dragon;

	public DragonStageSuccess DragonStageSuccess
	{
		get
		{
			return this.ViewComponent as DragonStageSuccess;
		}
	}

	public DragonStageSuccessMediator(object viewComponent) : base(NAME, viewComponent)
	{
	}

	public override void OnRegister()
	{
		base.OnRegister();
		this.DragonStageSuccess.confirmUpgradeHandler += confirmUpgradeHandler;
	}

	public override void OnRemove()
	{
		this.DragonStageSuccess.confirmUpgradeHandler -= confirmUpgradeHandler;
		this.DragonStageSuccess.window.OnCustomCloseHandler -= CloseHandler;
		base.OnRemove();
	}

	protected override void OnCreate(object data)
	{
		// The creation data must be a DragonVO; anything else leaves dragon null, and the next
		// line then fails on it.
		this.dragon = data as DragonVO;
		var d = new Dictionary<string, object>();
		// Fills the "dragontype" placeholder of the title text with the dragon's type name.
		d["dragontype"] = dragon.DragonTypeName;
		this.SetTitle(I18n.T("dialogs.dragonstage.title", d));
		this.DragonStageSuccess.SetData(dragon);
		this.DragonStageSuccess.window.OnCustomCloseHandler += CloseHandler;
	}

	private void CloseHandler()
	{
		DragonProxy.Instance.ConfirmUpgrade(dragon.id, dragon.DragonType);
		this.DragonStageSuccess.window.CloseWindow();
	}

	private void confirmUpgradeHandler(long dragonid, int dragon_type)
	{
		DragonProxy.Instance.ConfirmUpgrade(dragonid, dragon_type);
	}

	/// <summary>
	/// This mediator listens to no notifications.
	/// </summary>
	public override IDictionary<string, Action<INotification>> ListNotificationInterests()
	{
		var dict = new Dictionary<string, Action<INotification>>();
		return dict;
	}
}
