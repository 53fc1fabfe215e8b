// Game server stand-in (a game's server, not rebuilt): listens on 127.0.0.1, answers one JSON line
// per request line, and keeps the player's state read from a JSON file. Each request is applied
// to the state plainly, with the numbers of the state file's "rules"; beyond that it only raises a
// dragon's level with its XP and settles the timed evolutions and travels that are over. Requests are {"header":{"no":N,"cmd":"…"},"body":{…}}; answers add "succ" (1 or 0) to the
// header, and a body of what changed, or {"error_no","error_msg"}.
//   dotnet run --project stubs/GameServer -- <port> <state.json>
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text.Json.Nodes;
using System.Threading;
using System.Threading.Tasks;

public class GameServer
{
    public readonly JsonObject state;
    private TcpListener listener;

    public GameServer(JsonObject state)
    {
        this.state = state;
    }

    public static void Main(string[] args)
    {
        GameServer server = new GameServer(JsonNode.Parse(File.ReadAllText(args[1])).AsObject());
        Console.WriteLine("Game server stand-in on 127.0.0.1:" + server.Start(int.Parse(args[0])));
        Thread.Sleep(Timeout.Infinite);
    }

    /// <summary>Starts listening; port 0 takes a free one. Gives the port.</summary>
    public int Start(int port)
    {
        listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Task.Run(async () =>
        {
            while (true)
            {
                TcpClient client;
                try { client = await listener.AcceptTcpClientAsync(); }
                catch (Exception) { return; }
                _ = Task.Run(() => Serve(client));
            }
        });
        return ((IPEndPoint)listener.LocalEndpoint).Port;
    }

    public void Stop()
    {
        listener.Stop();
    }

    private void Serve(TcpClient client)
    {
        using (client)
        using (StreamReader reader = new StreamReader(client.GetStream()))
        using (StreamWriter writer = new StreamWriter(client.GetStream()) { AutoFlush = true })
        {
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                JsonObject request = JsonNode.Parse(line).AsObject();
                JsonObject header = request["header"].AsObject().DeepClone().AsObject();
                JsonObject body;
                try
                {
                    lock (state) body = Handle((string)header["cmd"], request["body"] as JsonObject ?? new JsonObject());
                    header["succ"] = 1;
                }
                catch (Exception e) when (e is InvalidOperationException || e is KeyNotFoundException || e is NullReferenceException)
                {
                    body = new JsonObject { ["error_no"] = 1, ["error_msg"] = e.Message };
                    header["succ"] = 0;
                }
                Console.WriteLine(header["cmd"] + " -> " + header["succ"]);
                writer.WriteLine(new JsonObject { ["header"] = header, ["body"] = body }.ToJsonString());
            }
        }
    }

    private static int Now
    {
        get { return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds(); }
    }

    private JsonObject Rules
    {
        get { return state["rules"].AsObject(); }
    }

    public JsonObject Handle(string cmd, JsonObject body)
    {
        Settle();
        JsonObject answer = new JsonObject();
        JsonObject dragon = body.ContainsKey("dragon_id") ? Dragon((long)body["dragon_id"]) : null;
        int gold = body.ContainsKey("gold") ? (int)body["gold"] : 0;
        switch (cmd)
        {
            case "login":
                foreach (string key in new[] { "user_id", "kid", "server", "player", "items", "dragons", "dragon_gifts", "iaps" })
                {
                    answer[key] = state[key].DeepClone();
                }
                answer["server_time"] = Now;
                return answer;
            case "dragon_feed":
                int item = (int)body["item_id"];
                if (gold > 0) SpendGold(gold, answer);
                else if (item > 0) Take(item, (int)Rules["feed_item_count"], answer);
                string count = gold > 0 ? "feed_gold_daily_count" : item > 0 ? "feed_item_daily_count" : "feed_daily_count";
                dragon[count] = (int)dragon[count] + 1;
                dragon["exp"] = (int)dragon["exp"] + (int)Rules["feed_xp"];
                break;
            case "dragon_stage_upgrade":
                Take((int)body["item_id"], (int)body["count"], answer);
                if (gold > 0)
                {
                    SpendGold(gold, answer);
                    dragon["stage_status"] = 2;
                }
                else
                {
                    dragon["stage_status"] = 1;
                    dragon["job_end_time"] = Now + (int)Level(dragon, TopLevel(dragon))[3];
                }
                break;
            case "dragon_stage_confirm":
                dragon["stage"] = (int)dragon["stage"] + 1;
                dragon["stage_status"] = 0;
                break;
            case "dragon_use_talent":
                JsonArray talents = dragon["talent"].AsArray();
                talents.Remove(Entry(talents, (int)body["talent_id"]));
                talents.Add(new JsonArray((int)body["talent_id"], Now + (int)Rules["talent_active_seconds"], Now + (int)Rules["talent_cd_seconds"]));
                break;
            case "dragon_skill_star":
                Take((int)body["item_id"], (int)body["count"], answer);
                JsonArray skill = Entry(dragon["skill"].AsArray(), (int)body["skill_id"]);
                skill[1] = (int)skill[1] + 1;
                break;
            case "dragon_traval":
                dragon["state"] = 4;
                dragon["job_end_time"] = Now + (int)Rules["travel_seconds"];
                break;
            case "dragon_finish_traval":
                FinishTravel(dragon);
                break;
            case "dragon_claim_traval":
                JsonArray rewards = new JsonArray();
                foreach (JsonNode reward in dragon["travel_reward"].AsArray())
                {
                    Add((int)reward[1], (int)reward[2], answer);
                    rewards.Add(new JsonArray((int)reward[1], (int)reward[2]));
                }
                dragon["travel_reward_status"] = 0;
                dragon["travel_reward"] = new JsonArray();
                answer["rewards"] = new JsonObject { ["items"] = rewards };
                break;
            case "item_use":
                int id = (int)body["item_id"], used = (int)body["count"];
                Take(id, used, answer);
                JsonNode effect = Rules["item_effects"][id.ToString()];
                if (dragon != null && effect != null) dragon["exp"] = (int)dragon["exp"] + used * (int)effect["exp"];
                break;
            case "payment_refresh":
                answer["orders"] = state["paid_orders"].DeepClone();
                state["paid_orders"] = new JsonArray();
                return answer;
            default:
                throw new InvalidOperationException("unknown cmd " + cmd);
        }
        if (dragon == null) return answer;
        while ((int)dragon["level"] < TopLevel(dragon) && (int)dragon["exp"] >= (int)Level(dragon, (int)dragon["level"])[2])
        {
            dragon["level"] = (int)dragon["level"] + 1;
        }
        answer["dragon"] = dragon.DeepClone();
        return answer;
    }

    /// <summary>Ends each timed evolution (then waiting for confirmation) and travel that is over.</summary>
    private void Settle()
    {
        foreach (JsonNode d in state["dragons"].AsArray())
        {
            if ((int)d["job_end_time"] > Now) continue;
            if ((int)d["stage_status"] == 1) d["stage_status"] = 2;
            if ((int)d["state"] == 4) FinishTravel(d.AsObject());
        }
    }

    private void FinishTravel(JsonObject dragon)
    {
        dragon["state"] = 3;
        dragon["travel_reward_status"] = 1;
        dragon["travel_reward"] = Rules["travel_rewards"].DeepClone();
    }

    /// <summary>The rules' [level, stage, exp, evolution seconds] rows of the dragon's type.</summary>
    private JsonArray Levels(JsonObject dragon)
    {
        return Rules["levels"][dragon["dragon_type"].ToString()].AsArray();
    }

    private JsonArray Level(JsonObject dragon, int level)
    {
        foreach (JsonNode row in Levels(dragon))
        {
            if ((int)row[0] == level) return row.AsArray();
        }
        throw new InvalidOperationException("no level " + level);
    }

    /// <summary>The top level of the dragon's current stage.</summary>
    private int TopLevel(JsonObject dragon)
    {
        int top = 0;
        foreach (JsonNode row in Levels(dragon))
        {
            if ((int)row[1] == (int)dragon["stage"]) top = (int)row[0];
        }
        return top;
    }

    private JsonObject Dragon(long id)
    {
        foreach (JsonNode d in state["dragons"].AsArray())
        {
            if ((long)d["dragon_id"] == id) return d.AsObject();
        }
        throw new InvalidOperationException("no dragon " + id);
    }

    /// <summary>The [id, …] entry of a list, made as [id, 0] when missing.</summary>
    private static JsonArray Entry(JsonArray list, int id)
    {
        foreach (JsonNode e in list)
        {
            if ((int)e[0] == id) return e.AsArray();
        }
        JsonArray made = new JsonArray(id, 0);
        list.Add(made);
        return made;
    }

    private void SpendGold(int gold, JsonObject answer)
    {
        JsonObject player = state["player"].AsObject();
        if ((int)player["gold"] < gold) throw new InvalidOperationException("not enough gold");
        player["gold"] = (int)player["gold"] - gold;
        answer["gold"] = (int)player["gold"];
    }

    private void Take(int item, int count, JsonObject answer)
    {
        if (ItemCount(item) < count) throw new InvalidOperationException("not enough of item " + item);
        Add(item, -count, answer);
    }

    private void Add(int item, int count, JsonObject answer)
    {
        JsonArray entry = Entry(state["items"].AsArray(), item);
        entry[1] = (int)entry[1] + count;
        if (!answer.ContainsKey("items")) answer["items"] = new JsonArray();
        answer["items"].AsArray().Add(entry.DeepClone());
    }

    private int ItemCount(int item)
    {
        foreach (JsonNode e in state["items"].AsArray())
        {
            if ((int)e[0] == item) return (int)e[1];
        }
        return 0;
    }
}
