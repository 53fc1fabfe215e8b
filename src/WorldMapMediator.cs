/*
 * Listens for search_map and, for each one, switches to the map scene, centres the world map view
 * on the asked kingdom and coordinates, and then runs the arrival callback.
 */
using System;
using System.Collections.Generic;
using SELSAVIO.MVC;

/// <summary>
/// Answers search_map by switching to the map at the asked coordinates.
/// </summary>
public class WorldMapMediator : Mediator
{
    public const string NAME = "WorldMapMediator";

    public WorldMapMediator(WorldMap map) : base(NAME, map)
    {
    }

    public override IDictionary<string, Action<INotification>> ListNotificationInterests()
    {
        return new Dictionary<string, Action<INotification>> { { "search_map", SearchMap } };
    }

    private void SearchMap(INotification note)
    {
        SearchMapNotification search = (SearchMapNotification)note;
        // The scene switch runs first, so the map object is active before it is filled.
        SceneProxy.Instance.ChangeScene(SceneState.MAP, true);
        ((WorldMap)ViewComponent).Show(search.kingdomId, search.x, search.y);
        if (search.onArrived != null) search.onArrived();
    }
}
