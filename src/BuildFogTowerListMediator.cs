/*
 * Connects the fog tower list to the map. On creation it gives the view the tower list passed in.
 * When a row is clicked, it closes both tower dialogs and sends a map search for that point.
 */
using SELSAVIO;
using SELSAVIO.I18N;
using GKClient;
using System.Collections.Generic;


public class BuildFogTowerListMediator : GKContentMediator
{
	public new const string NAME = "BuildFogTowerListMediator";

	public BuildFogTowerListMediator(object viewComponent) : base(NAME, viewComponent)
	{
	}

	public BuildFogTowerList view
	{
		get
		{
			return ViewComponent as BuildFogTowerList;
		}
	}

	public override void OnRegister()
	{
		base.OnRegister();
		// Subscribed on register and removed on remove, so the view holds no handler after this
		// mediator is gone.
		view.SearchMapHandler += SearchMap;
	}

	public override void OnRemove()
	{
		base.OnRemove();
		view.SearchMapHandler -= SearchMap;
	}

	protected override void OnCreate(object data)
	{
		SetTitle(I18n.T("common.towerlist"));
		// The creation data is expected to be the tower list; the as cast yields null for any
		// other type.
		view.SetData(data as List<MapViewPoint>);
	}
	void SearchMap(int[] arr)
	{
		// arr holds x, y and kingdom id in that order, as built by BuildFogTowerItem.Click.
		GKFrameManager.Instance.Hide("build_fog_tower_dialog");
		GKFrameManager.Instance.Hide("build_fog_tower_list_dialog");
		// The map shows its mark and opens no menu.
		SendNotification(new SearchMapNotification(arr[0], arr[1], arr[2], true, false, null));
	}

	/// <summary>
	/// Returns an empty map, so this mediator listens for no notifications.
	/// </summary>
	public override IDictionary<string, System.Action<SELSAVIO.MVC.INotification>> ListNotificationInterests()
	{
		var notificationMap = new Dictionary<string, System.Action<SELSAVIO.MVC.INotification>>
		{
		};
		return notificationMap;
	}
	
}
