/*
 * Fills a grid with one BuildFogTowerItem clone per tower and relays a clicked row's position to
 * SearchMapHandler, which its mediator handles.
 */
using SELSAVIO;
using SELSAVIO.I18N;
using System;
using System.Collections.Generic;
using UnityEngine;

[ContentID("build_fog_tower_list")]
[SELSAVIO.MVC.Register(typeof(BuildFogTowerListMediator))]
[RequireComponent(typeof(__RegisterMediator))]
public class BuildFogTowerList : GKContent
{
	public UIGrid grid;


	public UILabel lblCoord;
	public UILabel lblLeftTime;

	public BuildFogTowerItem towerItem;

	public event Action<int[]> SearchMapHandler;

	void Awake()
	{
		this.lblCoord.text = I18n.T("common.position");
		this.lblLeftTime.text = I18n.T("common.countdown");

	}
	public void SetData(List<MapViewPoint> list)
	{
		foreach (var tower in list)
		{
			var item = UnityEngine.Object.Instantiate(this.towerItem);
			this.grid.AddChild(item.transform);
			item.SetData(tower);
		}
		// The grid is laid out once, after every row has been added.
		this.grid.Reposition();
	}


	/// <summary>
	/// Receives the x, y, kingdom id array that a row's Click sends upward and passes it on
	/// unchanged.
	/// </summary>
	public void ClickUrl(int[] arr)
	{
		if (SearchMapHandler != null) SearchMapHandler(arr);

	}
}
