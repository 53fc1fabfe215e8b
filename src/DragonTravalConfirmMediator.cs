/*
 * Mediates the trip dialog. It handles the view's ClickHandler by claiming a pending reward,
 * starting a trip, or finishing an ongoing trip after a confirm alert, all through DragonProxy.
 * The view's btnSet is disabled while a request is outstanding and re-enabled in both the success
 * and failure callbacks. It also redraws the view on update_dragon_status notifications.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using SELSAVIO.MVC;
using SELSAVIO.I18N;
using GKClient;
using GKServer;

public class DragonTravalConfirmMediator : GKContentMediator
{
	public new const string NAME = "DragonTravalConfirmMediator";

	public DragonTravalConfirm DragonTravalConfirm
	{
		get
		{
			return this.ViewComponent as DragonTravalConfirm;
		}
	}

	public DragonTravalConfirmMediator(object viewComponent) : base(NAME, viewComponent)
	{
	}

	public override void OnRegister()
	{
		this.DragonTravalConfirm.ClickHandler += ClickHandler;
		base.OnRegister();
	}

	public override void OnRemove()
	{
		this.DragonTravalConfirm.ClickHandler -= ClickHandler;
		base.OnRemove();
	}

	private void ClickHandler(DragonVO dragon)
	{
		if(dragon.IsIdle)
		{
			if(dragon.TravalRewardStatus == DragonTravalRewardStatus.PENDING)
			{
                Utils.disabledButton(this.DragonTravalConfirm.btnSet);
                // On a successful claim, the reward changes are computed, a reward fly effect
                // starts from the list position and the window closes. Each callback checks the
                // view for null because it may arrive after the view is destroyed.
                DragonProxy.Instance.ClaimTravalReward(dragon, (ApiReceiveRewardsVO rewards)=>{
                    if(this.DragonTravalConfirm != null)
                    {
                        var changes = GameRewardsProxy.Instance.GetChangeRewards(rewards);
                        this.SendNotification(new OpenRewardsEffectNotication(this.DragonTravalConfirm.GetFlyPos(), rewards, changes));
                        this.DragonTravalConfirm.window.CloseWindow();
                        Utils.enabledButton(this.DragonTravalConfirm.btnSet);
                    }
                }, ()=>{
                    if(this.DragonTravalConfirm != null)
                    {
                        Utils.enabledButton(this.DragonTravalConfirm.btnSet);
                    }
                });
			}
			else
			{
                Utils.disabledButton(this.DragonTravalConfirm.btnSet);
                // Both callbacks of a trip start only re-enable the button.
                DragonProxy.Instance.Traval(dragon, ()=>{
                    if(this.DragonTravalConfirm != null)
                    {
                        Utils.enabledButton(this.DragonTravalConfirm.btnSet);
                    }
                }, ()=>{
                    if(this.DragonTravalConfirm != null)
                    {
                        Utils.enabledButton(this.DragonTravalConfirm.btnSet);
                    }
                });
			}
		}
		else
		{
			// A travelling dragon is recalled only after the player confirms; cancel does nothing.
			GKAlert.Show(
				I18n.T("confirm.notice.dragontraval.cancel"), 
				I18n.T("common.notice"), 
				GKClient.ALERT_LEVEL.NOTICE,
				GKAlert.ALERT_TYPE.OK_CANCEL, 
				I18n.T("common.ok"),
				delegate {
                    if(this.DragonTravalConfirm != null)
                    {
                        Utils.disabledButton(this.DragonTravalConfirm.btnSet);
                    }
                    DragonProxy.Instance.FinishTraval(dragon, ()=>{
                        if(this.DragonTravalConfirm != null)
                        {
                            Utils.enabledButton(this.DragonTravalConfirm.btnSet);
                        }
                    }, ()=>{
                        if(this.DragonTravalConfirm != null)
                        {
                            Utils.enabledButton(this.DragonTravalConfirm.btnSet);
                        }
                    });
				},
				delegate {
				},
				I18n.T("common.cancel"),
				NGUIText.Alignment.Center);
		}
	}

	protected override void OnCreate(object data)
	{
		SetTitle(I18n.T("common.travaldragon"));
		this.DragonTravalConfirm.SetData(data as DragonVO);
	}

	public override IDictionary<string, Action<INotification>> ListNotificationInterests()
	{
		var dict = new Dictionary<string, Action<INotification>>();
		dict.Add("update_dragon_status", UpdateData);
		return dict;
	}

	private void UpdateData(INotification noti)
	{
		// The notification must be a DragonUpgradeNotication that carries the dragon. SetData then
		// redraws whichever state applies and restarts the countdown if the dragon is still
		// travelling.
		var newnoti = noti as DragonUpgradeNotication;
		this.DragonTravalConfirm.SetData(newnoti.dragon);
	}
}
