/*
 * Creates a HexTile object, parented to this one, wherever the left mouse button is pressed.
 * tileLib maps each 6-bit value it lists to the smallest of that value's cyclic 6-bit rotations,
 * so every rotation of a pattern shares one value. For example, 48 (110000) and 33 (100001) both
 * map to 3 (000011). The comment above each group gives its terrain.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 六边形地图test
/// </summary>
public class HexTest : MonoBehaviour {

    // 值与Width Height Line Sharp 地图瓦片值
    public Dictionary<int, int> tileLib = new Dictionary<int, int>()
        {
            #region Tiles
	        // 0 Plain 平原
	        { 0, 0 },

	        // 1 Forest 森林
	        { 1, 1 },
            { 2, 1 },
            { 4, 1 },
            { 8, 1 },
            { 16, 1 },
            { 32, 1 },

	        // 2 Hill 丘陵
	        { 3, 3 },
            { 6, 3 },
            { 12, 3 },
            { 24, 3 },
            { 48, 3 },
            { 33, 3 },
        
	        // 3 Grassland 草地
	        { 5, 5 },
            { 10, 5 },
            { 20, 5 },
            { 40, 5 },
            { 17, 5 },
            { 34, 5 },

	        // 4 Stone 岩石
	        { 7, 7 },
            { 14, 7 },
            { 28, 7 },
            { 56, 7 },
            { 49, 7 },
            { 35, 7 },

	        // 5 Desert 荒漠
	        { 9, 9 },
            { 18, 9 },
            { 36, 9 },

	        // 6 Beach 海滩
	        { 11, 11 },
            { 22, 11 },
            { 44, 11 },
            { 25, 11 },
            { 50, 11 },
            { 37, 11 },

	        // 7 Meshlands 牧区
	        { 15, 15 },
            { 30, 15 },
            { 60, 15 },
            { 57, 15 },
            { 51, 15 },
            { 39, 15 },

	        // 8 Mountain 山
	        { 23, 23 },
            { 46, 23 },
            { 29, 23 },
            { 58, 23 },
            { 53, 23 },
            { 43, 23 },

	        // 9 Swamp 沼泽
	        { 27, 27 },
            { 54, 27 },
            { 45, 27 },

	        // 10 Sea 海
	        { 31, 31 },
            { 62, 31 },
            { 61, 31 },
            { 59, 31 },
            { 55, 31 },
            { 47, 31 },

	        // 11 Ocean 海洋
	        { 63, 63 }
            #endregion
        };

    public void Update()
    {
        // This is true only on the frame the button goes down, so holding it places one tile.
        if (Input.GetMouseButtonDown(0))
        {
            PutTile(Input.mousePosition);
        }
    }

    private void PutTile(Vector3 mousePosition)
    {
        // The type argument adds HexTile, whose RequireComponent attributes pull in MeshFilter and
        // MeshRenderer. The hexagon itself is built later, in HexTile.Start.
        GameObject tile = new GameObject("tile", typeof(HexTile));
        tile.transform.SetParent(transform, false);
        // Input.mousePosition has z = 0, so the converted point lies at the camera's own depth.
        // Under an orthographic camera, x and y follow the cursor.
        tile.transform.position = Camera.main.ScreenToWorldPoint(mousePosition);
    }
}
