/*
 * A search_map notification that carries the kingdom and coordinates to show, the mark and menu
 * flags, and a callback to run on arrival.
 */
using System;
using SELSAVIO.MVC;

/// <summary>
/// search_map: asks the map to show a kingdom's coordinates.
/// </summary>
public class SearchMapNotification : Notification
{
    public int x;
    public int y;
    public int kingdomId;
    public bool showMark;
    public bool openMenu;
    /// <summary>
    /// WorldMapMediator calls this right after showing the map; it may be null.
    /// </summary>
    public Action onArrived;

    public SearchMapNotification(int x, int y, int kingdomId, bool showMark, bool openMenu, Action onArrived) : base("search_map")
    {
        this.x = x;
        this.y = y;
        this.kingdomId = kingdomId;
        this.showMark = showMark;
        this.openMenu = openMenu;
        this.onArrived = onArrived;
    }
}
