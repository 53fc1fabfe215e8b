using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json.Nodes;
using SELSAVIO.MVC;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts each test on an empty scene and collects what is logged meanwhile.</summary>
public abstract class SceneTest : IDisposable
{
    protected readonly List<string> logs = new List<string>();

    protected SceneTest()
    {
        Engine.Reset();
        Application.logMessageReceived += Collect;
    }

    private void Collect(string condition, string stackTrace, LogType type)
    {
        logs.Add(type == LogType.Log ? condition : type + ": " + condition);
    }

    public virtual void Dispose()
    {
        Application.logMessageReceived -= Collect;
        Engine.Reset();
    }

    /// <summary>A new object that wakes only when Activate is called, so fields can be set first.</summary>
    protected static T Inactive<T>(string name) where T : Component
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        return go.AddComponent<T>();
    }
}

/// <summary>
/// Starts the game as the first scene does, against a game server stand-in of its own with the
/// sample state, and runs the frames until the login is done.
/// </summary>
public abstract class GameTest : SceneTest
{
    protected readonly GameServer server;

    protected GameTest()
    {
        typeof(Facade).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        typeof(GKPlatform).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        ResetPayment();
        AccountProxy.UserID = 0;
        WancmsNativeLib.answerPaid = false;
        server = new GameServer(JsonNode.Parse(File.ReadAllText("sample_state.json")).AsObject());
        int port = server.Start(0);
        MainGame game = Inactive<MainGame>("MainGame");
        game.gameObject.SetActive(true);
        NetProxy.Instance.port = port;
        Assert.True(Engine.RunUntil(() => AccountProxy.UserID != 0, 5));
    }

    public override void Dispose()
    {
        server.Stop();
        base.Dispose();
    }

    protected static void ResetPayment()
    {
        typeof(WANCMSPayment).GetField("m_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
    }

    /// <summary>Logs in again, so the client takes what the test changed in the server's state.</summary>
    protected void Relogin()
    {
        NetProxy.Instance.Login(GKPlatform.Instance.platform.ILineSvrArgs(), null, null);
    }

    protected JsonObject ServerDragon(int type)
    {
        return (JsonObject)server.state["dragons"].AsArray().First(d => (int)d["dragon_type"] == type);
    }

    protected static DragonVO Dragon(int type)
    {
        return DragonProxy.Instance.dragons.Find(d => d.DragonType == type);
    }

    protected static T Open<T>(string dialog, string content, object data) where T : GKContent
    {
        return (T)GKFrameManager.Instance.Show(dialog, content, data);
    }

    protected static void Click(Component c)
    {
        UICamera.Notify(c.gameObject, "OnClick");
    }

    /// <summary>A row or view built as a prefab placeholder of that component.</summary>
    protected static T Build<T>() where T : Component
    {
        return UnityEngine.Object.Instantiate(Prefabs.Load("{\"components\":[\"" + typeof(T).Name + "\"]}", typeof(T).Name)).GetComponent<T>();
    }

    /// <summary>Registers a mediator that keeps the notifications of those names.</summary>
    protected static List<INotification> Listen(params string[] names)
    {
        Listener listener = new Listener(names);
        Facade.Instance.RegisterMediator(listener);
        return listener.heard;
    }

    private class Listener : Mediator
    {
        public readonly List<INotification> heard = new List<INotification>();
        private readonly string[] names;

        public Listener(string[] names) : base("Listener:" + string.Join(",", names), null)
        {
            this.names = names;
        }

        public override IDictionary<string, Action<INotification>> ListNotificationInterests()
        {
            Dictionary<string, Action<INotification>> map = new Dictionary<string, Action<INotification>>();
            foreach (string name in names) map[name] = heard.Add;
            return map;
        }
    }
}
