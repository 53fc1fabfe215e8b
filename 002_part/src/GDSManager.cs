using System.Collections.Generic;
using System.Reflection;
using System.Text.Json;
using JsonFx.Json;
using UnityEngine;

/// <summary>
/// The config tables, from Resources/gds: each a list of column names and rows of values.
/// </summary>
public class GDSManager
{
    private static GDSManager instance;

    public static GDSManager Instance
    {
        get
        {
            if (instance == null) instance = new GDSManager();
            return instance;
        }
    }

    public List<DragonGDS> dragonGDS = Load<DragonGDS>("dragon");
    public List<DragonSkillGDS> dragonSkillGDS = Load<DragonSkillGDS>("dragon_skill");
    public List<DragonTalentGDS> dragonTalentGDS = Load<DragonTalentGDS>("dragon_talent");
    public List<HeroAttackStreakGDS> heroAttackStreakGDS = Load<HeroAttackStreakGDS>("hero_attack_streak");
    public List<ResourcesLevelGDS> resourceLevelGDS = Load<ResourcesLevelGDS>("resource_level");
    public List<MonsterGDS> monsterGDS = Load<MonsterGDS>("monster");
    public List<ItemGDS> itemGDS = Load<ItemGDS>("item");
    public List<IapGDS> iapGDS = Load<IapGDS>("iap");

    private GDSManager()
    {
        using (JsonDocument config = Read("game_config"))
        {
            foreach (JsonProperty p in config.RootElement.EnumerateObject())
            {
                FieldInfo f = typeof(GameConfigGDS).GetField(p.Name);
                f.SetValue(null, JsonReader.Deserialize(p.Value.GetRawText(), f.FieldType));
            }
        }
    }

    private static JsonDocument Read(string name)
    {
        return JsonDocument.Parse(Resources.Load<TextAsset>("gds/" + name).text);
    }

    private static List<T> Load<T>(string name) where T : new()
    {
        List<T> rows = new List<T>();
        using (JsonDocument table = Read(name))
        {
            JsonElement[] columns = new List<JsonElement>(table.RootElement.GetProperty("columns").EnumerateArray()).ToArray();
            foreach (JsonElement row in table.RootElement.GetProperty("rows").EnumerateArray())
            {
                T item = new T();
                int i = 0;
                foreach (JsonElement cell in row.EnumerateArray())
                {
                    FieldInfo f = typeof(T).GetField(columns[i++].GetString());
                    f.SetValue(item, JsonReader.Deserialize(cell.GetRawText(), f.FieldType));
                }
                rows.Add(item);
            }
        }
        return rows;
    }
}
