/*
 * Drives a dragon's talent and evolution page. SetData fills each talent row by position, loads
 * the soul-stone icon and tooltip, and then updateStatus picks among the max-stage, evolving,
 * ready-to-evolve and not-ready states. Evolution requests go out as a DragonUpgradeNotication
 * carrying the gold cost for the instant path or 0 for the timed path. Talent use arrives from
 * child rows through SendMessageUpwards, and adding soul stones reruns updateStatus from the
 * QuickWindow callback.
 */
using UnityEngine;
using System.Collections.Generic;
using SELSAVIO.I18N;
using GKClient;
using SELSAVIO.MVC;

public class DragonTalentPage : MonoBehaviour
{
	public List<DragonTalentItem> itemList;

	public UITexture txSoulIcon;

	public UILabel lblSoulCount;

	public DragonItemToolTiip soulToolTip;

	public UIButton btnAddSoul;

	public UISlider soulSlider;

	public UILabel lblStatus;

	public GameObject goButtonGroup;
	public UIButton btnEvolveNow;
	public UILabel lblEvolveNow;
	public UILabel lblGoldValue;

	public UIButton btnEvolve;
	public UILabel lblEvolve;
	public UILabel lblEvolveTime;

	private DragonVO dragon;

	public void SetData(DragonVO dragon)
	{
		this.dragon = dragon;
		var talents = dragon.TalentList;
		// Rows map to TalentList by index, with row i given stage i + 1, so TalentList needs at
		// least as many entries as itemList.
		for(int i = 0; i < itemList.Count; i++)
		{
			itemList[i].SetData(i + 1, talents[i]);
		}
		ItemProxy.Instance.loadItemIconTexture2D(this.dragon.NextNeedUpgradeItem.getIcoPath(), delegate (Texture2D texture) {
			this.txSoulIcon.mainTexture = texture;
		}, this.txSoulIcon.gameObject);
		this.soulToolTip.SetData(this.dragon.soulStoreName, this.dragon.soulStoreDesc);

		updateStatus();

		// This runs after updateStatus, so the add-soul button ends hidden whatever updateStatus
		// chose. Only a later updateStatus call, such as the one in OnClickAddSoul's callback, can
		// show it again.
		this.btnAddSoul.gameObject.SetActive(false);
	}

	private void updateStatus()
	{
		// The slider defaults to full. Only the branch that is neither max stage nor evolving sets
		// a fraction; for example, 3 of 10 stones gives 0.3.
		soulSlider.value = 1;
		//终极阶段
		if(dragon.hasMaxStage)
		{
			lblSoulCount.text = I18n.T("common.max");
			btnAddSoul.gameObject.SetActive(false);
			goButtonGroup.SetActive(false);
			lblStatus.gameObject.SetActive(true);
			lblStatus.text = I18n.T("tip.dragon.evolve.final");
		}
		else
		{
			var staging = dragon.IsStaging;

			if(staging)
			{
				lblSoulCount.text = I18n.T("common.evolving");
				btnAddSoul.gameObject.SetActive(false);
			}
			else
			{
				lblSoulCount.text = dragon.soulStoreCount + "/" + dragon.maxSoulStoreCount;
				soulSlider.value = dragon.soulStoreCount *1f/dragon.maxSoulStoreCount;
				btnAddSoul.gameObject.SetActive(true);
			}
			//可立即进化
			var hasLimitLevel = dragon.HasMaxLimitLevel;
			// Evolution is offered only when the limit level is reached, stones meet the maximum
			// and no evolution is running. Otherwise the status label explains the first failing
			// condition in this order: evolving, level, then stones.
			var hasSoul = dragon.soulStoreCount >= dragon.maxSoulStoreCount;
			if(hasLimitLevel && hasSoul && (!staging))
			{
				goButtonGroup.SetActive(true);
				lblStatus.gameObject.SetActive(false);
				Utils.enabledButton(btnEvolveNow);
				Utils.enabledButton(btnEvolve);
				lblEvolveNow.text = I18n.T("common.instantevolve");
				lblGoldValue.text = dragon.upgradeGold.FormatWithComma();
				lblEvolve.text = I18n.T("common.evolve");
				lblEvolveTime.text = Formatter.FormatTime(dragon.upgradeTime);
			}
			else
			{
				goButtonGroup.SetActive(false);
				lblStatus.gameObject.SetActive(true);
				//升阶中
				if(staging)
				{
					lblStatus.text = I18n.T("tip.dragon.evolve.evolving", new Dictionary<string, object>{
						{"dragon_name", dragon.name},
						{"next_stage", dragon.nextStageName}
					});
				}
				//等级不够
				else if(!hasLimitLevel)
				{
					lblStatus.text = I18n.T("tip.dragon.evolve.level_not_enough", new Dictionary<string, object>{
						{"dragon_name", dragon.name},
						{"dragon_level", dragon.limitLevel}
					});
				}
				else if(!hasSoul)
				{
					lblStatus.text = I18n.T("tip.dragon.evolve.item_not_enough", new Dictionary<string, object>{
						{"item_name", dragon.NextNeedUpgradeItem.name}
					});
				}
			}
		}
	}

	public void OnClickEvolveNow()
	{
		int gold = dragon.upgradeGold;
		// The instant path is sent only when the player has enough gold; otherwise the click does
		// nothing here.
		if(PlayerProxy.Instance.HasEnoughGold(gold))
		{
			DragonProxy.Instance.SendNotification(new DragonUpgradeNotication(dragon, gold, "dragon_stage_upgrade"));
		}
	}

	public void OnClickEvolve()
	{
		DragonProxy.Instance.SendNotification(new DragonUpgradeNotication(dragon, 0, "dragon_stage_upgrade"));
	}

	public void OnClickTalent(DragonTalentItem dti)
	{
		// The row's button is disabled before the request is sent, and only a later SetData on
		// that row enables it again.
		Utils.disabledButton(dti.btnUse);
		DragonProxy.Instance.UseDragonTalent(dti.vo.talent_id, dragon.id, 0, dragon.DragonType);
	}

	public void OnClickAddSoul()
	{
		QuickWindow.instance.Show(
			"getanduse_item_content",
			ItemProxy.Instance.GetDragonSoulStoneData(this.dragon),
			delegate() {
				// The callback can run after this page is destroyed; Unity's overloaded null check
				// then skips the refresh.
				if(this != null)
				{
					this.updateStatus();
				}
			},
			true);
	}
}
