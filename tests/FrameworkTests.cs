/*
 * Drives three UI rows in a started game: the fog tower list with its countdowns and click-through
 * to the map, a bookmark row in view and edit mode with its handlers, and an avatar row that finds
 * its icon child and reports its id to a parent. The fog tower test counts UpdateTime calls
 * through a Harmony prefix and the two static fields.
 */
using System;
using System.Collections.Generic;
using GKServer;
using HarmonyLib;
using SELSAVIO;
using SELSAVIO.I18N;
using SELSAVIO.MVC;
using UnityEngine;
using Xunit;

public class FrameworkTests : GameTest
{
    /// <summary>
    /// These fields are static because the Harmony prefix is static. ticks counts UpdateTime calls
    /// made only on the row stored in counted.
    /// </summary>
    static int ticks;
    static BuildFogTowerItem counted;

    static void CountTick(BuildFogTowerItem __instance)
    {
        if (__instance == counted) ticks++;
    }

    [Fact]
    public void FogTowerListCountsDownAndSearchesTheMapAtTheClickedTower()
    {
        Settings.SetServerTime(1000);
        GKFrameManager.Instance.Show("build_fog_tower_dialog", "getanduse_item_content", null);
        // Server time is 1000, so the first tower has 65 seconds left and the second has 2. After
        // Engine.Run(3) the first reads 00:01:02, and the second, which would go below zero, stays
        // at 00:00:00.
        List<MapViewPoint> towers = new List<MapViewPoint> { new MapViewPoint { x = 10, y = 20, end_time = 1065 }, new MapViewPoint { x = -3, y = 7, end_time = 1002 } };
        BuildFogTowerList list = Open<BuildFogTowerList>("build_fog_tower_list_dialog", "build_fog_tower_list", towers);
        Assert.Equal("Fog towers", list.window.title.text);
        BuildFogTowerItem[] rows = list.grid.GetComponentsInChildren<BuildFogTowerItem>();
        Assert.Equal(new[] { "X:10 Y:20", "X:-3 Y:7" }, Array.ConvertAll(rows, r => r.lblCoord.text));
        // The second row sits 200 units to the right of the first.
        Assert.Equal(new Vector3(200, 0, 0), rows[1].transform.localPosition);
        Engine.Run(3);
        Assert.Equal("00:01:02", rows[0].lblTime.text);
        Assert.Equal("00:00:00", rows[1].lblTime.text);

        // A void prefix lets the original UpdateTime still run after it counts. The row is then
        // given its tower again, and four counted calls are expected over Engine.Run(2).
        new Harmony("tests.fog").Patch(AccessTools.Method(typeof(BuildFogTowerItem), "UpdateTime"), prefix: new HarmonyMethod(typeof(FrameworkTests), nameof(CountTick)));
        ticks = 0;
        counted = rows[0];
        rows[0].SetData(towers[0]);
        Engine.Run(2);
        Assert.Equal(4, ticks);

        // Clicking a row closes both the list and the dialog under it. It then opens the map at
        // kingdom 7, the sample state's kingdom, at the tower's coordinates.
        Click(rows[0]);
        Assert.Null(GameObject.Find("build_fog_tower_list_dialog"));
        Assert.Null(GameObject.Find("build_fog_tower_dialog"));
        WorldMap map = MainGame.Instance.map;
        Assert.True(map.gameObject.activeSelf);
        Assert.Equal(new[] { 7, 10, 20 }, new[] { map.kingdomId, map.x, map.y });
    }

    [Fact]
    public void BookMarkRowShowsItsFieldsByModeAndHandsTheBookmarkOn()
    {
        BookMarkItem row = Build<BookMarkItem>();
        GKView.BookMarkVO mark = new GKView.BookMarkVO { kingdomId = 7, x = 10, y = 20, name = "Home", isNew = true };
        row.SetData(mark);
        Assert.Equal(new[] { "[u]K: 7[/u]", "[u]X: 10[/u]", "[u]Y: 20[/u]", "Home", "New" },
            new[] { row.lblK.text, row.lblX.text, row.lblY.text, row.lblName.text, row.newFlag.text });
        Assert.Equal(new[] { true, true, false, false },
            new[] { row.newFlag.gameObject.activeSelf, row.lblName.gameObject.activeSelf, row.txtName.gameObject.activeSelf, row.btnDelete.gameObject.activeSelf });
        // Passing true switches the row to edit mode: the name label hides, and the text field and
        // delete button appear.
        row.SetData(mark, true);
        Assert.Equal(new[] { false, true, true },
            new[] { row.lblName.gameObject.activeSelf, row.txtName.gameObject.activeSelf, row.btnDelete.gameObject.activeSelf });

        List<string> handed = new List<string>();
        row.OnDeleteBookmarkHandler += b => handed.Add("delete " + b.name);
        row.OnClickBookmarkHandler += b => handed.Add("click " + b.name);
        row.OnTextChangeHandler += (b, text) => handed.Add("save " + b.name + " as " + text);
        // The save handler gets the field's current text, while the bookmark it passes still has
        // the name Home.
        row.txtName.value = "Castle";
        row.OnDeleteBookMark();
        row.OnClickBookMark();
        row.SaveData();
        Assert.Equal(new[] { "delete Home", "click Home", "save Home as Castle" }, handed);
    }

    private class Holder : MonoBehaviour
    {
        public readonly List<string> heard = new List<string>();

        /// <summary>
        /// Nothing here calls these methods. The test expects the child row to reach them by name,
        /// so their names and string parameter must stay as they are.
        /// </summary>
        void clickItemUse(string id)
        {
            heard.Add("use " + id);
        }

        void clickItemGetUse(string id)
        {
            heard.Add("get " + id);
        }
    }

    [Fact]
    public void AvatarRowFindsItsIconShowsItsAvatarAndSendsItsIdUp()
    {
        Holder holder = new GameObject("holder").AddComponent<Holder>();
        PlayerAvatarItem row = new GameObject("row").AddComponent<PlayerAvatarItem>();
        row.transform.SetParent(holder.transform);
        UITexture ico = new GameObject("ico").AddComponent<UITexture>();
        ico.transform.SetParent(row.transform);
        row.initUI();
        Assert.Same(ico, row._ico);
        row.initData(new GKClient.PlayerAvatarVO { id = 7, avatar = 5 });
        Assert.Equal(5, row.avatar);
        row.onItemUse();
        row.onItemGetUse();
        Assert.Equal(new[] { "use 7", "get 7" }, holder.heard);

        // Without a child named ico, the row only logs an error. The Error: prefix comes from
        // SceneTest.Collect, which prefixes each non-Log entry with its type.
        new GameObject("bare").AddComponent<PlayerAvatarItem>().initUI();
        Assert.Contains("Error: -----Can't find child 'ico' in ResQuickGetItem!", logs);
    }
}
