using UnityEngine;

/// <summary>
/// The world map; its object is active while the map is shown.
/// </summary>
public class WorldMap : MonoBehaviour
{
    public int kingdomId;
    public int x;
    public int y;

    /// <summary>Centres the map on a kingdom's coordinates.</summary>
    public void Show(int kingdomId, int x, int y)
    {
        this.kingdomId = kingdomId;
        this.x = x;
        this.y = y;
        GetComponent<UILabel>().text = "K:" + kingdomId + " " + CoordUtils.FormatCoord(x, y);
    }
}
