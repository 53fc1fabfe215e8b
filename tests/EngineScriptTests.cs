using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class EngineScriptTests : SceneTest
{
    [Fact]
    public void OffsetInUIRootScalesByTheFirstEnabledRoot()
    {
        Assert.Throws<ArgumentOutOfRangeException>(() => UITools.OffsetInUIRoot(100));
        GameObject off = new GameObject("off", typeof(UIRoot));
        off.transform.localScale = new Vector3(1, 9, 1);
        off.SetActive(false);
        GameObject root = new GameObject("root", typeof(UIRoot));
        root.transform.localScale = new Vector3(1, 0.5f, 1);
        Assert.Equal(50f, UITools.OffsetInUIRoot(100));
    }

    [Fact]
    public void ClampedLoggerHidesTheBaseAwakeAndLogsTheClampedAmountOnEachEnable()
    {
        new GameObject("base").AddComponent<LoggerBase>();
        Assert.Equal(new[] { "B" }, logs);
        logs.Clear();
        ClampedLogger logger = Inactive<ClampedLogger>("clamped");
        logger.Amount = 25;
        logger.gameObject.SetActive(true);
        logger.Amount = -3;
        logger.enabled = false;
        logger.enabled = true;
        Assert.Equal(new[] { "A10", "A0" }, logs);
    }

    [Fact]
    public void ReporterGUIHandsEachOnGUIToTheReporter()
    {
        GameObject go = new GameObject("reporter", typeof(Reporter), typeof(ReporterGUI));
        StringWriter screen = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(screen);
        try
        {
            Debug.Log("first");
            Engine.Step(0.1f);
        }
        finally
        {
            Console.SetOut(console);
        }
        Assert.Contains("[Reporter] first", screen.ToString());
    }

    [Fact]
    public void EventUITestBindsItsButtonInAwakeAndThrowsWithoutOne()
    {
        EventUITest test = Inactive<EventUITest>("ui");
        test._btn = new GameObject("btn").AddComponent<UIButton>();
        test.gameObject.SetActive(true);
        EventDelegate bound = Assert.Single(test._btn.onClick);
        Assert.Same(test, bound.target);
        Assert.Equal("BtnClicked", bound.methodName);

        new GameObject("bare").AddComponent<EventUITest>();
        Assert.Contains(logs, l => l.StartsWith("Exception: NullReferenceException"));
    }

    [Fact]
    public void NGUIEventTestLogsItsClick()
    {
        GameObject go = new GameObject("go", typeof(NGUIEventTest));
        UICamera.Notify(go, "OnClick");
        Assert.Equal(new[] { "OnClick" }, logs);
    }

    [Fact]
    public void EventListernTestBindsBothButtonsOnStart()
    {
        EventListernTest test = Inactive<EventListernTest>("test");
        test.btn01 = new GameObject("btn01").transform;
        test.btn02 = new GameObject("btn02").transform;
        UIEventListener first = UIEventListener.Get(test.btn01.gameObject);
        first.onClick = go => Debug.Log("earlier");
        test.gameObject.SetActive(true);
        Engine.Step(0.1f);
        Assert.Single(test.btn01.gameObject.GetComponents<UIEventListener>());
        UICamera.Notify(test.btn01.gameObject, "OnClick");
        Assert.Equal(new[] { "click" }, logs);
        UIEventListener second = test.btn02.GetComponent<UIEventListener>();
        Assert.Same(test, second.onClick.Target);
        Assert.Equal("_btnClicked", second.onClick.Method.Name);
    }

    [Fact]
    public void HexTileTakesItsOwnMeshDrawsAHexagonAndWarnsOfTexturesThatDoNotRepeat()
    {
        HexTile shared = Inactive<HexTile>("shared");
        MeshFilter filter = shared.GetComponent<MeshFilter>();
        Mesh common = new Mesh { name = "hex" };
        filter.sharedMesh = common;
        shared.GetComponent<MeshRenderer>().sharedMaterials = new[]
        {
            new Material("clamped") { mainTexture = new Texture2D(4, 4) },
            new Material("repeated") { mainTexture = new Texture2D(4, 4) { wrapMode = TextureWrapMode.Repeat } },
            new Material("plain"),
        };
        shared.gameObject.SetActive(true);
        Engine.Step(0.1f);
        Assert.Empty(common.vertices);
        Assert.Equal("hex Instance", filter.sharedMesh.name);
        Assert.Equal(new Vector3(0.5f, Mathf.Sin(Mathf.PI / 3f), 0), filter.sharedMesh.vertices[2]);
        Assert.Equal(new[] { 0, 2, 1, 0, 3, 2, 0, 4, 3, 0, 5, 4, 0, 6, 5, 0, 1, 6 }, filter.sharedMesh.triangles);
        Assert.Equal(new[] { "Warning: Main texture of clamped should have 'Repeat' wrap mode" }, logs);
    }

    [Fact]
    public void HexTestMapsMasksToTheirSmallestRotationAndPutsOneTilePerPress()
    {
        HexTest hex = new GameObject("hex").AddComponent<HexTest>();
        foreach (KeyValuePair<int, int> tile in hex.tileLib)
        {
            int smallest = tile.Key;
            for (int r = 1, m = tile.Key; r < 6; r++)
            {
                m = ((m << 1) | (m >> 5)) & 63;
                smallest = Math.Min(smallest, m);
            }
            Assert.Equal(smallest, tile.Value);
        }
        Assert.Equal(3, hex.tileLib[12]);

        Camera camera = new GameObject("camera").AddComponent<Camera>();
        camera.transform.position = new Vector3(-100, -50, -10);
        Engine.MouseDown(10, 20);
        Engine.Step(0.1f);
        Engine.Step(0.1f);
        HexTile put = Assert.Single(hex.GetComponentsInChildren<HexTile>());
        Assert.Equal(new Vector3(-90, -30, -10), put.transform.position);
        Assert.Equal(7, put.GetComponent<MeshFilter>().sharedMesh.vertices.Length);
        Engine.MouseUp();
        Engine.Step(0.1f);
        Engine.MouseDown(30, 20);
        Engine.Step(0.1f);
        Assert.Equal(2, hex.GetComponentsInChildren<HexTile>().Length);
    }

    [Fact]
    public void DropShadowSwingsLikeAPendulumInRealTime()
    {
        DropShadow shadow = new GameObject("shadow").AddComponent<DropShadow>();
        Time.timeScale = 0;
        Engine.Run(0.5f);
        float angle = Mathf.Sin(Time.realtimeSinceStartup * 2 * Mathf.PI / 2f) * Mathf.PI / 4;
        Vector3 expected = new Vector3(0.15f * Mathf.Sin(angle), -0.15f * Mathf.Cos(angle), 0);
        Assert.True(angle > 0.7f);
        Assert.Equal(expected, shadow.transform.localPosition);
    }
}
