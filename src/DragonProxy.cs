/*
 * Holds the player's dragons and their gifts keyed by dragon type, looks up values from the config
 * tables and loads textures from Resources, and sends the dragon commands to the server. Seed and
 * SeedGifts create or refresh entries in place, so an existing dragon or gift object is updated
 * rather than replaced. Every command goes through Request, which adds the dragon id to the body
 * before handing it to NetProxy. The feed and travel calls turn the server's answer into the
 * caller's callback.
 */
using System;
using System.Collections.Generic;
using GKClient;
using GKServer;
using SELSAVIO.I18N;
using SELSAVIO.MVC;
using UnityEngine;

/// <summary>
/// The player's dragons and gifts, and the dragon requests to the server.
/// </summary>
public class DragonProxy : Proxy
{
    public new const string NAME = "DragonProxy";

    public readonly List<DragonVO> dragons = new List<DragonVO>();
    private readonly Dictionary<int, DragonGiftVO> gifts = new Dictionary<int, DragonGiftVO>();

    public DragonProxy() : base(NAME)
    {
    }

    public static DragonProxy Instance
    {
        get { return Facade.Instance.RetrieveProxy(NAME) as DragonProxy; }
    }

    public DragonVO Seed(DragonInfoApi info)
    {
        // A known id updates its existing DragonVO in place, so anything holding that object sees
        // the new state; only an unknown id adds a new entry.
        DragonVO dragon = getDragon(info.dragon_id);
        if (dragon == null)
        {
            dragon = new DragonVO();
            dragons.Add(dragon);
        }
        dragon.Seed(info);
        return dragon;
    }

    /// <summary>Takes the gifts by dragon type.</summary>
    public void SeedGifts(Dictionary<string, DragonSevenDaysReward> list)
    {
        foreach (KeyValuePair<string, DragonSevenDaysReward> pair in list)
        {
            // Keys are dragon types written as decimal strings, e.g. "3" becomes 3.
            int type = int.Parse(pair.Key);
            DragonGiftVO gift = getDragonGiftVOByType(type) ?? new DragonGiftVO();
            gift.Seed(pair.Value);
            // The link is null when no dragon of that type is held yet, so the dragons need to be
            // seeded first for the gift to find its dragon.
            gift.SeedDragon(dragons.Find(d => d.DragonType == type));
            gifts[type] = gift;
        }
    }

    public DragonVO getDragon(long id)
    {
        return dragons.Find(d => d.id == id);
    }

    public DragonGiftVO getDragonGiftVOByType(int type)
    {
        DragonGiftVO gift;
        gifts.TryGetValue(type, out gift);
        return gift;
    }

    /// <summary>The gold of a gold feed after the given number of them today.</summary>
    public int getGoldConsume(int goldFeedCount)
    {
        int[] golds = GameConfigGDS.dragon_feed_gold;
        // The count is clamped to the table's last index, so feeds past the end of the table cost
        // the last price; e.g. with prices [10, 20, 50], a count of 1 costs 20 and a count of 5
        // costs 50.
        return golds[Math.Min(goldFeedCount, golds.Length - 1)];
    }

    public string getDragonTypeName(int type)
    {
        return I18n.T("dragon.type." + type);
    }

    public string getDragonTalentIconPath(int talentId)
    {
        return "Textures/DragonTalent/dragontalent_" + talentId;
    }

    public void loadDragonSkillTexture2D(int skillId, Action<Texture2D> callback, GameObject owner)
    {
        callback(Resources.Load<Texture2D>("Textures/DragonSkill/dragonskill_" + skillId));
    }

    public void loadDragonIconTexture2D(int dragonType, Action<Texture2D> callback, GameObject owner)
    {
        callback(Resources.Load<Texture2D>("Textures/Dragon/dragon_" + dragonType));
    }

    /// <summary>The skill's effects at the star: property id to value.</summary>
    public Dictionary<int, float> buffDic(List<DragonSkillGDS> skills, int skillId, int star)
    {
        int[][] effects;
        // Only the table row matching both the skill id and the star is read; its effect entries
        // are {property id, value}.
        skills.Find(s => s.DRAGON_SKILL_ID == skillId && s.DRAGON_SKILL_STAR == star).ParseSkillEffect(out effects);
        Dictionary<int, float> buffs = new Dictionary<int, float>();
        // A repeated property id keeps the later value, and the int values become floats.
        foreach (int[] effect in effects) buffs[effect[0]] = effect[1];
        return buffs;
    }

    private void Request(string cmd, long dragonId, Dictionary<string, object> body, Action<ServerAnswerApi> success = null, Action fail = null)
    {
        // Written into the caller's own body, replacing any dragon_id already there.
        body["dragon_id"] = dragonId;
        NetProxy.Instance.Send(cmd, body, success, fail);
    }

    /// <summary>A free feed with no gold and no item, else a gold or an item feed.</summary>
    public void FeedDragonExp(DragonVO dragon, int gold, int itemId, Action success, Action fail)
    {
        // The server answer is dropped, and success takes no arguments.
        Request("dragon_feed", dragon.id, new Dictionary<string, object> { { "gold", gold }, { "item_id", itemId } }, answer => success(), fail);
    }

    /// <summary>The timed evolution with no gold, else the instant one; either takes the soul stones.</summary>
    public void StageUpgrade(DragonVO dragon, int gold)
    {
        ItemVO stone = dragon.NextNeedUpgradeItem;
        // Sends the id and count of the dragon's NextNeedUpgradeItem along with the gold, and
        // passes no callbacks, so nothing here acts on the answer.
        Request("dragon_stage_upgrade", dragon.id, new Dictionary<string, object> { { "gold", gold }, { "item_id", stone.id }, { "count", stone.count } });
    }

    public void ConfirmUpgrade(long dragonId, int dragonType)
    {
        Request("dragon_stage_confirm", dragonId, new Dictionary<string, object>());
    }

    public void UseDragonTalent(int talentId, long dragonId, int gold, int dragonType)
    {
        Request("dragon_use_talent", dragonId, new Dictionary<string, object> { { "talent_id", talentId }, { "gold", gold } });
    }

    public void UpgradeSkillStar(int skillId, long dragonId, int dragonType)
    {
        // The stone id and count come from the dragon's skill entry as it is held at the time of
        // the call.
        DragonSkillVO skill = getDragon(dragonId).SkillList.Find(s => s.gds.DRAGON_SKILL_ID == skillId);
        Request("dragon_skill_star", dragonId, new Dictionary<string, object>
        {
            { "skill_id", skillId }, { "item_id", skill.NeedSkillStoneID }, { "count", skill.NeedSkillStoneCount }
        });
    }

    public void Traval(DragonVO dragon, Action success, Action fail)
    {
        Request("dragon_traval", dragon.id, new Dictionary<string, object>(), answer => success(), fail);
    }

    public void FinishTraval(DragonVO dragon, Action success, Action fail)
    {
        Request("dragon_finish_traval", dragon.id, new Dictionary<string, object>(), answer => success(), fail);
    }

    public void ClaimTravalReward(DragonVO dragon, Action<ApiReceiveRewardsVO> success, Action fail)
    {
        // Success receives only the rewards part of the server answer.
        Request("dragon_claim_traval", dragon.id, new Dictionary<string, object>(), answer => success(answer.rewards), fail);
    }
}
