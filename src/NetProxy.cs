/*
 * Talks to the game server over one TCP connection, opened on first need with the host and port
 * from the settings resource. Send writes a numbered JSON line and blocks until one answer line
 * arrives. An I/O or socket failure drops the connection, so the next call reconnects. A good
 * answer is seeded into the other proxies first, with one notification per dragon, so the success
 * callback already sees the new state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using GKServer;
using JsonFx.Json;
using SELSAVIO.MVC;
using UnityEngine;

/// <summary>
/// The connection to the game server: one JSON line a request, one an answer. An answer seeds the
/// data it holds, tells of each dragon it changed, and then calls the caller back.
/// </summary>
public class NetProxy : Proxy
{
    public new const string NAME = "NetProxy";

    /// <summary>
    /// The wire shape of an answer: the header carries succ, and the body carries the data.
    /// </summary>
    private class Packet
    {
        public Dictionary<string, object> header;
        public ServerAnswerApi body;
    }

    public string host;
    public int port;
    private TcpClient client;
    private StreamReader reader;
    private StreamWriter writer;
    /// <summary>
    /// Incremented before each send, so the first request is numbered 1. Closing the connection
    /// does not reset it.
    /// </summary>
    private int no;

    public NetProxy() : base(NAME)
    {
        Dictionary<string, object> settings = JsonReader.Deserialize<Dictionary<string, object>>(Resources.Load<TextAsset>("settings").text);
        host = (string)settings["server_host"];
        port = (int)settings["server_port"];
    }

    public static NetProxy Instance
    {
        get { return Facade.Instance.RetrieveProxy(NAME) as NetProxy; }
    }

    public override void OnRemove()
    {
        Close();
    }

    public void Close()
    {
        if (client != null) client.Close();
        // With client null, the next Send opens a new connection with a new reader and writer.
        client = null;
    }

    public void Login(Dictionary<string, object> args, Action<ServerAnswerApi> success, Action fail)
    {
        // Login always starts on a fresh connection.
        Close();
        Send("login", args, success, fail);
    }

    /// <summary>Asks the server for the paid orders, and has the platform confirm each.</summary>
    public void OnReceivePaymentRefresh()
    {
        Send("payment_refresh", new Dictionary<string, object>(), answer =>
        {
            foreach (Dictionary<string, object> order in answer.orders)
            {
                // The platform is notified once per paid order; none of the order's fields are
                // passed on.
                GKPlatform.Instance.platform.INotifyPaymentSuccess();
            }
        });
    }

    /// <summary>Failure, when the server cannot be reached or answers succ 0, calls fail.</summary>
    public void Send(string cmd, Dictionary<string, object> body, Action<ServerAnswerApi> success = null, Action fail = null)
    {
        Packet answer;
        try
        {
            if (client == null)
            {
                client = new TcpClient(host, port);
                reader = new StreamReader(client.GetStream());
                // AutoFlush sends each line at once, which the blocking read below depends on.
                writer = new StreamWriter(client.GetStream()) { AutoFlush = true };
            }
            Dictionary<string, object> header = new Dictionary<string, object> { { "no", ++no }, { "cmd", cmd } };
            writer.WriteLine(JsonWriter.Serialize(new Dictionary<string, object> { { "header", header }, { "body", body } }));
            string line = reader.ReadLine();
            // ReadLine returns null when the stream has ended.
            if (line == null) throw new IOException("the server closed the connection");
            answer = JsonReader.Deserialize<Packet>(line);
        }
        catch (Exception e) when (e is IOException || e is SocketException)
        {
            Debug.LogWarning("NetProxy " + cmd + ": " + e.Message);
            // The broken stream is dropped so that it is never reused.
            Close();
            if (fail != null) fail();
            return;
        }
        if ((int)answer.header["succ"] != 1)
        {
            Debug.LogWarning("NetProxy " + cmd + " failed: " + answer.body.error_msg);
            if (fail != null) fail();
            return;
        }
        // Seeding runs before success, so the callback reads the updated proxies.
        Seed(answer.body);
        if (success != null) success(answer.body);
    }

    private void Seed(ServerAnswerApi answer)
    {
        // A zero or missing number means unchanged, so it is skipped.
        if (answer.server_time > 0) Settings.SetServerTime(answer.server_time);
        if (answer.user_id > 0) AccountProxy.UserID = answer.user_id;
        if (answer.kid > 0) GKGameVO.kid = answer.kid;
        if (answer.server != null) ServerProxy.Instance.Seed(answer.server);
        if (answer.player != null) PlayerProxy.Instance.playerVO = answer.player;
        // Being nullable, gold still applies a zero balance. It is set after player, so a new
        // player object receives it.
        if (answer.gold.HasValue) PlayerProxy.Instance.playerVO.gold = answer.gold.Value;
        if (answer.items != null) ItemProxy.Instance.Seed(answer.items);
        // The list and the single dragon are merged: two in dragons plus one in dragon give three
        // notifications, in that order.
        List<DragonInfoApi> dragons = new List<DragonInfoApi>(answer.dragons ?? new DragonInfoApi[0]);
        if (answer.dragon != null) dragons.Add(answer.dragon);
        foreach (DragonInfoApi info in dragons)
        {
            SendNotification(new DragonUpgradeNotication(DragonProxy.Instance.Seed(info), "update_dragon_status"));
        }
        if (answer.dragon_gifts != null) DragonProxy.Instance.SeedGifts(answer.dragon_gifts);
        if (answer.iaps != null) PaymentProxy.Instance.Seed(answer.iaps);
    }
}
