/*
 * Shows one tower's coordinates and remaining time in a list row, refreshing the time every
 * second, and sends its position upward when clicked.
 */
using SELSAVIO;
using UnityEngine;

public class BuildFogTowerItem : MonoBehaviour
{

	public UILabel lblCoord;
	public UILabel lblTime;      // 持续时间

	MapViewPoint vo;

	public void SetData(MapViewPoint vo)
	{
		ExtraMethods.Reset(this.transform);
		this.vo = vo;
		lblCoord.text = CoordUtils.FormatCoord(this.vo.x, this.vo.y);

		UpdateTime();
		// Cancelling any earlier repeat keeps a reused row to a single timer; the direct call
		// above fills the label before the first tick.
		if (this.IsInvoking("UpdateTime"))
		{
			this.CancelInvoke("UpdateTime");
		}
		InvokeRepeating("UpdateTime", 0.0f, 1.0f);
	}

	void UpdateTime()
	{
		if (lblTime.gameObject.activeInHierarchy)
		{
			lblTime.text = Formatter.FormatTime(vo.left_time, false);
		}
	}
	public void Click()
	{
		// The array order is x, y, then kingdom id, which BuildFogTowerListMediator.SearchMap
		// reads by index.
		SendMessageUpwards("ClickUrl", new int[] { vo.x, vo.y, GKGameVO.kid });
	}
}
