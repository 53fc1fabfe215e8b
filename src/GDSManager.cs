/*
 * Loads the config tables from JSON text assets under Resources/gds into typed lists of rows, and
 * copies the game_config entries onto GameConfigGDS's static fields. The field initializers fill
 * the lists when the lazily created singleton is first reached, before the constructor body copies
 * game_config.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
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
            // Built on first access, which is when every table is read.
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
        foreach (KeyValuePair<string, object> p in Read<Dictionary<string, object>>("game_config"))
        {
            FieldInfo f = typeof(GameConfigGDS).GetField(p.Key);
            // The value goes back through JSON so that a loosely typed value, such as a list of
            // numbers, is read again as the field's declared type, such as an int array.
            f.SetValue(null, JsonReader.Deserialize(JsonWriter.Serialize(p.Value), f.FieldType));
        }
    }

    /// <summary>A table as the files hold it: the column names, then a row of values per entry.</summary>
    private class Table
    {
        public string[] columns;
        public object[][] rows;
    }

    private static T Read<T>(string name)
    {
        return JsonReader.Deserialize<T>(Resources.Load<TextAsset>("gds/" + name).text);
    }

    private static List<T> Load<T>(string name) where T : new()
    {
        List<T> rows = new List<T>();
        Table table = Read<Table>(name);
        foreach (object[] row in table.rows)
        {
            T item = new T();
            for (int i = 0; i < row.Length; i++)
            {
                // Column i of each row goes to the public field named by columns[i], and
                // Convert.ChangeType turns the parsed value into that field's type, e.g. a number
                // into an int field.
                FieldInfo f = typeof(T).GetField(table.columns[i]);
                f.SetValue(item, Convert.ChangeType(row[i], f.FieldType));
            }
            rows.Add(item);
        }
        return rows;
    }
}
