/*
 * Confirm dialog for sending a dragon on a trip or handling its return. SetData switches between
 * an idle group, which lists the trip's item rewards in a GKListView, and a travelling group,
 * which counts down once per second through InvokeRepeating. The list is resized around its items
 * using the clip region and position captured on the first idle display. The button forwards the
 * dragon through ClickHandler to the mediator, and the window closes itself when the countdown
 * reaches zero.
 */
using UnityEngine;
using System.Collections.Generic;
using SELSAVIO.MVC;
using SELSAVIO.I18N;
using SELSAVIO.APP_VERSION;
using GKClient;
using GKServer;

[SELSAVIO.MVC.Register(typeof(DragonTravalConfirmMediator))]
[ContentID("dragon_traval_confirm")]
[RequireComponent(typeof(__RegisterMediator))]
public class DragonTravalConfirm : GKContent
{
	public System.Action<DragonVO> ClickHandler;

	public GameObject travalGroup;

	public UILabel lblDesc;

	public GKListView listView;
	
	public GameObject empty;

	public AttackMonsterItem itemTemplate;

	public GameObject travalingGroup;

	public UILabel lblTravalDesc;

	public UILabel lblBtn;

	public UILabel lblCenterDesc;

	public UIButton btnGotomap;

    public UIButton btnSet;

	private DragonVO dragon;
	private List<AttackMonsterItemVo> items = new List<AttackMonsterItemVo>();

	/// <summary>
	/// These hold the list's original clip region and position, captured once; Vector4.zero means
	/// they have not been captured yet.
	/// </summary>
	private Vector4 clipRegion = Vector4.zero;
	private Vector4 clipPosition = Vector4.zero;
	
	public void SetData(DragonVO dragon)
	{
		this.dragon = dragon;
		// Cancels any countdown from an earlier call so that a repeated SetData does not run two
		// timers.
		if(IsInvoking("updatetime"))
		{
			this.CancelInvoke("updatetime");
		}
		if(dragon.IsIdle)
		{
			this.travalGroup.SetActive(true);
			this.travalingGroup.SetActive(false);
			lblCenterDesc.text = string.Empty;

			// A pending reward switches to the claim wording, and the mediator then claims the
			// reward instead of starting a trip.
			if(dragon.TravalRewardStatus != DragonTravalRewardStatus.PENDING)
			{
				this.lblDesc.text = I18n.T("dialogs.dragontraval.desc");
				this.lblBtn.text = I18n.T("common.dragontraval");
			}
			else
			{
				this.lblDesc.text = I18n.T("dialogs.dragontraval.finish.desc");
				this.lblBtn.text = I18n.T("common.confirm");
			}
			listView.itemForRowAtIndexPath = GetItems;
			listView.numOfRows = GetTotal;

			// Captured before UpdateListView changes anything, so later calls can restore the
			// original full region.
			if(clipRegion == Vector4.zero)
			{
				clipRegion = listView.dragPanel.panel.baseClipRegion;
				clipPosition = listView.transform.localPosition;
			}
			UpdateListView();
		}
		else
		{
			this.travalGroup.SetActive(false);
			this.travalingGroup.SetActive(true);
			lblTravalDesc.text = I18n.T("dialogs.dragontraval.travaling");
			this.lblDesc.text = string.Empty;
			this.lblBtn.text = I18n.T("common.finishdragontraval");
			InvokeRepeating("updatetime", 0f, 1f);
			this.btnGotomap.normalSprite = "ico_dragoneye_" + this.dragon.DragonType;
		}
	}

	private void UpdateListView()
	{
		items.Clear();
		// With no reward items, the empty placeholder is shown and the list is hidden.
		if(dragon.travelItemIds.Count == 0)
		{
			this.empty.gameObject.SetActive(true);
			this.lblDesc.text =I18n.T("dialogs.dragontraval.desc");	
			// For Arabic, the text is converted by GKRTL with the label's own rtlConvert turned
			// off.
			if(AppVersion.IS_ARABIC_VERSION)
			{
				lblCenterDesc.rtlConvert = false;
				lblCenterDesc.text = "[242217]" + GKRTL.Convert(I18n.T("dialogs.dragontraval.noitems.desc"));
			}
			else
			{
				lblCenterDesc.text = "[242217]" + I18n.T("dialogs.dragontraval.noitems.desc");
			}

			listView.gameObject.SetActive(false);
		}
		else
		{
			this.empty.gameObject.SetActive(false);
			listView.gameObject.SetActive(true);
			foreach(var p in dragon.travelItemIds)
			{
				// Each entry is read as [item id, count].
				var item = ItemProxy.Instance.getGdsItemVO(p[0]);
				var cellVo = new AttackMonsterItemVo();
				cellVo.item = item;
				cellVo.ico = item.getIcoPath();
				cellVo.count = p[1];
				cellVo.type = RewardTypeConstants.ITEM;
				items.Add(cellVo);
			}

			var count = items.Count;
			//调整列表
			//容器的宽
			Vector4 rect = listView.dragPanel.panel.baseClipRegion;
			float w = count * listView.cellWidth;
			// More than five cells, or a row at least as wide as the original clip, restores the
			// full original region so the list scrolls. Otherwise the region shrinks to the row
			// width and the list shifts right by half the spare width to centre it. For example, a
			// current clip width of 600, cell width 100 and 3 items give w 300, a shift of 150 and
			// a clip centre x of 150.
			if(count > 5 || w >= clipRegion.z)
			{
				
				listView.transform.localPosition = clipPosition;
				listView.dragPanel.panel.baseClipRegion = clipRegion;
				BoxCollider collider = listView.GetComponent<BoxCollider>();

				// The collider is sized to match the clip region, so drag input covers the visible
				// area.
				collider.center = new Vector3(clipRegion.z * 0.5f, clipRegion.y, 0);
				collider.size = new Vector3(clipRegion.z, clipRegion.w, 1);
			}
			else
			{
				float half = w * 0.5f;
				Vector3 pos = listView.transform.localPosition;
				pos.x += (rect.z - w) * 0.5f;
				listView.transform.localPosition = pos;
				listView.dragPanel.panel.baseClipRegion = new Vector4(half, rect.y, w, rect.w);
				BoxCollider collider = listView.GetComponent<BoxCollider>();
				
				collider.center = new Vector3(half, rect.y, 0);
				collider.size = new Vector3(w, rect.w, 1);
			}

			listView.ReloadData();
		}
	}

	private void updatetime()
	{
		// Refreshes once per second while travalTime is positive. At zero it stops the timer and
		// closes the window.
		if(dragon.travalTime > 0)
		{
			if(AppVersion.IS_ARABIC_VERSION)
			{
				lblCenterDesc.rtlConvert = false;
				lblCenterDesc.text = "[00519c]" + GKRTL.Convert(Formatter.FormatTime(dragon.travalTime)) + " [242217]" + GKRTL.Convert(I18n.T("dialogs.dragontraval.travaling.time"));
			}
			else
			{
				lblCenterDesc.text = "[242217]" + I18n.T("dialogs.dragontraval.travaling.time") + " [00519c]" + Formatter.FormatTime(dragon.travalTime);
			}
		}		
		else
		{
			this.CancelInvoke("updatetime");
			window.CloseWindow();
		}
	}

	public void OnClick()
	{
		if(ClickHandler != null)
			ClickHandler.Invoke(dragon);
	}

	public void GotoMap()
	{
		// Hides both dialogs, and changes to the map scene only when the player is in the city.
		GKFrameManager.Instance.Hide("dragon_traval_dialog");
		GKFrameManager.Instance.Hide("dragon_dialog");
		if(SceneProxy.Instance.inCity())
		{
            SceneProxy.Instance.ChangeScene(SceneState.MAP, true);
		}
	}

	private IListItem GetItems(GKListView listView, int index)
	{
		var cell = listView.DequeueReusableItem(AttackMonsterItem.TypeName) as AttackMonsterItem;
		if(cell == null)
		{
			cell = listView.CreateNewItem(itemTemplate) as AttackMonsterItem;
		}

		// Cells for an idle dragon with a pending reward get the extra third initData flag.
		if(dragon.IsIdle && dragon.TravalRewardStatus == DragonTravalRewardStatus.PENDING)
		{
			cell.initData(items[index], true, true);
		}
		else
		{
			cell.initData(items[index], true);
		}
		return cell;
	}

	private int GetTotal(GKListView listView)
	{
		return items.Count;
	}

	public Vector3 GetFlyPos()
	{
		return listView.transform.position;
	}
}
