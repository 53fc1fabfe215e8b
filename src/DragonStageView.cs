/*
 * Shows the two requirements for evolving a dragon, its level cap and the needed item, and marks
 * each as met or not. Both evolve buttons are enabled only when both requirements are met. Clicks
 * go to upgradeHandler with a gold amount, and DragonStageViewMediator subscribes to it. SetData
 * must run before any click or tooltip, since those read the stored dragon.
 */
using SELSAVIO;
using SELSAVIO.I18N;
using GKClient;
using System;
using UnityEngine;

[ContentID("dragon_stage_view")]
[SELSAVIO.MVC.Register(typeof(DragonStageViewMediator))]
[RequireComponent(typeof(__RegisterMediator))]
public class DragonStageView : GKContent
{
	public Action<DragonVO, int> upgradeHandler;

	public UILabel lblLevelTitle;
	public UISprite levelIco;

	public UILabel lblSoulTitle;
	public UISprite soulIco;

	public UILabel lblTalent;
	public UITexture effectIco;
	public UILabel lblEffectDesc;

	public UIButton btnInstantUpgrade;
	public UILabel lblInstantUpgrade;
	public UILabel lblInstantUpgradeCount;
	public UIButton btnUpgrade;
	public UILabel lblUpgrade;
	public UILabel lblUpgradeTime;

	DragonVO dragon;

	public void SetData(DragonVO dragon)
	{
		this.dragon = dragon;

		lblLevelTitle.text = dragon.DragonTypeName + ": " + I18n.T("common.lv") + dragon.limitLevel;
		var hasMaxLimitLevel = dragon.HasMaxLimitLevel;
		// "gou" marks a met requirement and "cha" an unmet one; MakePixelPerfect resizes the
		// sprite to its new image.
		levelIco.spriteName = hasMaxLimitLevel ? "gou" : "cha";
		levelIco.MakePixelPerfect();

		var needItem = dragon.NextNeedUpgradeItem;
		lblSoulTitle.text = needItem.name + ": " + needItem.count;
		// Met when the player holds at least the needed count, for example needing 5 while holding
		// 5.
		var enoughSoul = needItem.count <= ItemProxy.Instance.getPlayerItemCount(needItem.id);
		soulIco.spriteName = enoughSoul ? "gou" : "cha";
		soulIco.MakePixelPerfect();

		lblTalent.text = I18n.T("common.dragon.unlocktalent");	// 升级解锁天赋效果
		// The icon texture is set when the loader's callback runs, which can be after SetData
		// returns.
		ItemProxy.Instance.loadItemIconTexture2D(dragon.talentIco, (Texture2D obj) =>
		{
			this.effectIco.mainTexture = obj;
		});
		lblEffectDesc.text = dragon.talentName;

		lblInstantUpgrade.text = I18n.T("common.instantevolve");
		lblInstantUpgradeCount.text = dragon.upgradeGold.FormatWithComma();
		lblUpgrade.text = I18n.T("common.evolve");
		lblUpgradeTime.text = Formatter.FormatTime(dragon.upgradeTime, false);
		if (enoughSoul && hasMaxLimitLevel)
		{
			Utils.enabledButton(btnUpgrade);
			Utils.enabledButton(btnInstantUpgrade);
		}
		else
		{
			Utils.disabledButton(btnUpgrade);
			Utils.disabledButton(btnInstantUpgrade);
		}
	}

	public void OnClickInstant()
	{
		// The instant path sends the gold price; without enough gold, the window closes and no
		// upgrade is requested.
		if (PlayerProxy.Instance.HasEnoughGold(dragon.upgradeGold, true))
		{
			upgradeHandler(dragon, dragon.upgradeGold);
		}
		else
		{
			window.CloseWindow();
		}
	}

	public void OnClickUpgrade()
	{
		// A gold value of 0 is what separates this evolve from the instant one.
		upgradeHandler(dragon, 0);
	}

	/// <summary>
	/// 显示提示框
	/// </summary>
	public void ShowTooltip()
	{
		// The tooltip is placed at the icon's screen position and sized by the icon's width. The
		// position is converted through the camera of the UI camera currently handling input.
		UIItemTip.Show(dragon.talentName, dragon.talentDesc, effectIco.width, UICamera.current.GetComponent<Camera>().WorldToScreenPoint(effectIco.transform.position), true);
	}


}
