/*
 * Mirrors one dragon's server state and derives display and progression values from its type's
 * rows in the dragon level table, plus the current server time. Seed copies the server record and
 * clears the lazy caches that depend on type, level or stage; -1 or null marks a cache as not yet
 * computed. Seed also adds skill effects to PropertyProxy while the dragon is garrisoned, and
 * removes them when garrison ends. DragonSkillVO wraps one skill row for a dragon. It reads the
 * current star from the dragon's skill array and finds per-star rows among the skill configs of
 * the same dragon type.
 */
using UnityEngine;
using SELSAVIO;
using SELSAVIO.I18N;
using System.Collections.Generic;
using GKServer;

public class DragonVO : GKClientVO
{
    /// <summary>
    /// Starts at a value no server stage uses, so the first Seed sees a stage change and resets the
    /// stage caches.
    /// </summary>
    public int stage = -999;
    /// <summary>
    /// These stage-derived caches hold -1 until first read. Seed puts them back to -1 whenever the
    /// stage changes.
    /// </summary>
    private int _talentId= -1;
    private int _hasMaxStage = -1;
    private int _nextLimitLevel = -1;
    private int _limitLevel = -1;
    private int _preLimitLevel = -1;
    public DragonStatus status;
    private int endTime;
    private int touchEndTime;
    private int talkEndTime;
    private string _name;
    private int _loveValue;
    private int _maxLoveValue;
    private int _power;
    private int loveEndTime;
    private int[][] travelRewards;
    private int _have_summon_rewards;
    public long[][] talent;
    private int stage_status;
    public long stage_jw_id;
    public int[][] skill;
    private int start_time;
    private int dragon_type;
    private long dragon_id;
    private int xp;
    public Dictionary<string, object> talentEffects;
    private int march_status;
    private int feed_daily_count;
    private int feed_gold_daily_count;
    private int feed_item_daily_count;
    private DragonTravalRewardStatus travalRewardStatus;

    public DragonVO()
        : base()
    {
    }

    public void Seed(DragonInfoApi info)
    {
        // Captured before march_status is overwritten, so the skill block below can tell that the
        // dragon has just left garrison.
        bool lastIsGarrison = IsGarrison;

        travalRewardStatus = (DragonTravalRewardStatus)info.travel_reward_status;
        travelRewards = info.travel_reward;
        touchEndTime = info.touch_cd_end_time;
        talkEndTime = info.talk_cd_end_time;
        talent = info.talent;
        status = (DragonStatus)info.state;
        stage_status = info.stage_status;
        stage_jw_id = info.stage_jw_id;
        skill = info.skill;
        _power = info.power;
        _name = info.name;
        _maxLoveValue = info.max_friendship;
        start_time = info.job_start_time;
        endTime = info.job_end_time;
        _have_summon_rewards = info.have_summon_rewards;
        _loveValue = info.friendship;
        // Uses the same job end time as endTime. loveValue counts down toward it.
        loveEndTime = info.job_end_time;
        xp = info.exp;
        dragon_id = info.dragon_id;
        talentEffects = info.talent_apply_effects;
        march_status = info.march_status;

        feed_daily_count = info.feed_daily_count;
        feed_gold_daily_count = info.feed_gold_daily_count;
        feed_item_daily_count = info.feed_item_daily_count;

        // A type change makes the cached type-filtered level rows, the current level row, and the
        // skill and talent lists stale. Clearing them here makes the next reads rebuild them from
        // the new type.
        if (dragon_type != info.dragon_type)
        {
            _dragonGDSList = null;
            _gds = null;
            _skillList = null;
            _talentList = null;
            dragon_type = info.dragon_type;
        }

        // _gds is the row for the current level, so it must be reloaded when the level moves.
        if (level != info.level)
        {
            _gds = null;
            level = info.level;
        }

        // Each skill entry is [skillId, star], and the effect is applied at star + 1. Every Seed
        // while garrisoned pushes the effects again through addUpdateEffect. On the first Seed
        // after leaving garrison they are removed, using the skill array just copied from info.
        if (skill != null)
        {
            if (IsGarrison)
            {
                foreach (int[] s in skill)
                {
                    PropertyProxy.Instance.addUpdateEffect(s[0], s[1] + 1, PropertySourceConstants.DRAGON_SKILL);
                }
            }
            else if (lastIsGarrison)
            {
                foreach (int[] s in skill)
                {
                    PropertyProxy.Instance.removeEffect(s[0], s[1] + 1, PropertySourceConstants.DRAGON_SKILL);
                }
            }
        }

        // limitLevel, nextLimitLevel, preLimitLevel, hasMaxStage and TalentID are all derived from
        // stage. Resetting them makes each one recompute on its next read.
        if (stage != info.stage)
        {
            stage = info.stage;
            _nextLimitLevel = -1;
            _limitLevel = -1;
            _preLimitLevel = -1;
            _hasMaxStage = -1;
            _talentId = -1;
        }
    }
    /// <summary>
    /// itemVO is a single instance that NextNeedUpgradeItem reseeds and returns on every call.
    /// </summary>
    private DragonGDS _gds;
    private GKClient.ItemVO itemVO;
    private List<DragonGDS> _dragonGDSList;

    public Dictionary<int, int> skillBonusDic
    {
        get
        {
            // A new dictionary is built on each read, keyed by skill id with value star + 1. Two
            // entries with the same skill id would make Add throw.
            Dictionary<int, int> dic = new Dictionary<int, int>();
            if (skill != null)
            {
                foreach (int[] s in skill)
                {
                    dic.Add(s[0], s[1] + 1);
                }
            }
            return dic;
        }
    }

    public int currentXP
    {
        get { return xp; }
    }

    public int maxXP
    {
        get
        {
            return GDS.DRAGON_EXP;
        }
    }

    public int preMaxXP
    {
        get {
            // Reads the experience cap of the previous level's row. At level 1 there is normally
            // no level-0 row, so this returns 0.
            DragonGDS gds = dragonGDSList.Find(g => g.DRAGON_LEVEL == level - 1);
            if(gds!=null)
                return gds.DRAGON_EXP;
            return 0;
        }
    }

    public int soulStoreCount
    {
        get
        {
            // Counts how many of the next stage's required stone the player holds, or 0 when no
            // stone requirement is found.
            GKClient.ItemVO itemVO = NextNeedUpgradeItem;
            if (itemVO != null)
                return ItemProxy.Instance.getPlayerItemCount(itemVO.id);
            return 0;
        }
    }

    public int maxSoulStoreCount
    {
        get
        {
            GKClient.ItemVO itemVO = NextNeedUpgradeItem;
            if (itemVO != null)
                return itemVO.count;
            return 1;
        }
    }

    public string soulStoreName
    {
        get
        {
            GKClient.ItemVO itemVO = NextNeedUpgradeItem;
            if (itemVO != null)
                return itemVO.name;
            return string.Empty;
        }
    }

    public string soulStoreDesc
    {
        get
        {
            GKClient.ItemVO itemVO = NextNeedUpgradeItem;
            if (itemVO != null)
                return itemVO.desc;
            return string.Empty;
        }
    }

    public int touchPoint
    {
        get { return GDS == null ? 0 : GDS.TOUCH_ADD_CLOSE; }
    }

    public int talkPoint
    {
        get { return GDS == null ? 0 : GDS.DIALOG_ADD_CLOSE; }
    }

    public bool IsPaymentCall
    {
        get { return _have_summon_rewards == 1; }
    }

    public DragonTravalRewardStatus TravalRewardStatus
    {
        get { return travalRewardStatus; }
    }

    public bool HaveBuilding
    {
        get { return true; }
    }

    public int DragonType
    {
        get { return dragon_type; }
    }

    public int FeedDailyCount
    {
        get { return feed_daily_count; }
    }

    public int FeedGoldDailyCount
    {
        get { return feed_gold_daily_count; }
    }

    public int FeedItemDailyCount
    {
        get { return feed_item_daily_count; }
    }

    public int FoodFeedTimes
    {
        get { return GDS.FOOD_FEED_TIMES; }
    }

    private DragonGDS GDS
    {
        get
        {
            if (_gds == null)
            {
                // Takes the first row whose level matches and keeps it until Seed sees a type or
                // level change.
                _gds = dragonGDSList.Find(g => g.DRAGON_LEVEL == level);
            }
            return _gds;
        }
    }

    public bool IsNotOpen
    {
		get { return status == DragonStatus.NONE; }
    }

    public bool IsEgg
    {
        get { return status == DragonStatus.EGG; }
    }

    public bool IsIdle
    {
        get { return status == DragonStatus.IDLE; }
    }

    public bool IsPrepare
    {
        get { return status == DragonStatus.PREPARE; }
    }

    public bool IsTravaling
    {
        // Also requires remaining time above zero. Once endTime passes this reads false, even
        // while status still says traveling.
        get { return status == DragonStatus.TRAVALING && travalTime > 0; }
    }

    /// <summary>
    /// march_status 0 is idle, 1 is marching and 2 is garrison, as the three checks here read it.
    /// </summary>
    public bool IsGarrison
    {
        get { return march_status == 2; }
    }

    public bool IsMarching
    {
        get { return march_status == 1; }
    }

    public bool IsMarchIdle
    {
        get { return march_status == 0; }
    }

    public bool IsStaging
    {
        get
        {
            return stage_status == 1;
        }
    }

    public bool IsDragon
    {
        // Compares enum values, so EGG and every status declared with a higher value count as
        // owning a dragon.
        get { return status >= DragonStatus.EGG; }
    }

    public bool isMoreIntimacy
    {
        get
        {
            int intimacy = loveValue;
            // Compares intimacy as a percentage with the config threshold. For example, loveValue
            // 30 and maxLoveValue 60 give 50.
            return ((intimacy * 100f)/ maxLoveValue) >= GameConfigGDS.dragon_could_campaign_need_close_percent;
        }
    }

    /// <summary>
    /// Acts only on an egg. It moves the status to PREPARE locally, clears the summon flag, and
    /// notifies listeners with the gift VO for this dragon's type.
    /// </summary>
    public void changePrepare()
    {
        if (IsEgg)
        {
            status = DragonStatus.PREPARE;
            _have_summon_rewards = 0;
			DragonGiftVO vo = DragonProxy.Instance.getDragonGiftVOByType(DragonType);
			DragonProxy.Instance.SendNotification(new DragonUpgradeNotication(vo, "update_dragon_gift"));
        }
    }

    public int currSoldiers
    {
        get { return GDS.LEADERSHIP; }
    }

    public int nextSoldiers
    {
        get {
            DragonGDS gds = dragonGDSList.Find(g => g.DRAGON_LEVEL == level + 1);
            if( gds != null)
                return gds.LEADERSHIP;

            return 0;
        }
    }

    public int currCloseValue
    {
        get { return GDS.CLOSE_VALUE; }
    }

    public int nextCloseValue
    {
        get {
            DragonGDS gds = dragonGDSList.Find(g => g.DRAGON_LEVEL == level + 1);
            if (gds != null)
                return gds.CLOSE_VALUE;

            return 0;
        }
    }

    public int bornTime
    {
        // Seconds left until the job end time. HasBornTime becomes true once this reaches 0 or
        // goes below.
        get { return endTime - Settings.ServerTime; }
    }

    public bool HasBornTime
    {
        get { return bornTime <= 0; }
    }

    public int upgradeTime
    {
        get {
            // Reads the stage-up duration from the row at limitLevel, the top level of the current
            // stage.
            return dragonGDSList.Find(d => d.DRAGON_LEVEL == limitLevel).STAGE_NEED_TIME;
        }
    }

    public int upgradeGold
    {
        get
        {
            // Converts the upgrade seconds into a gold price, applies the discount, then floors
            // the result.
            return Utils.floorToInt(Utils.getDiscountGold(Utils.res2Gold("Time", upgradeTime)));
        }
    }

    public int TalentID{
        get{ 
            // Cached until the stage changes. The unlocking talent comes from the row at
            // limitLevel.
            if (_talentId == -1){
                _talentId = dragonGDSList.Find(d => d.DRAGON_LEVEL == limitLevel).STAGE_UNLOCK_TALENT;
            }
            return _talentId;
        }
    }

    public string talentName
    {
        get { return I18n.T("dragontalent." + TalentID + ".name"); }
    }

    public string talentDesc
    {
        get { return I18n.T("dragontalent." + TalentID + ".desc"); }
    }

    public string talentIco
    {
        get { return DragonProxy.Instance.getDragonTalentIconPath(TalentID); }
    }

    public DragonTalentVO talentVO
    {
        get { return GetTalentVO(TalentID); }
    }

    public int GetLevelByStage(int stage)
    {
        // Takes the last row in table order with the given stage, and returns 1 when the stage has
        // no rows.
        DragonGDS gds = dragonGDSList.FindLast(d => d.DRAGON_STAGE == stage);
        if (gds != null)
            return gds.DRAGON_LEVEL;
        return 1;
    }

    public GKClient.ItemVO NextNeedUpgradeItem
    {
        get
        {
            // Only the limitLevel row counts, and only if its stone requirement string is longer
            // than one character. The first parsed pair is used as [itemId, count]. The returned
            // object is shared and gets overwritten by the next read.
            DragonGDS gds = dragonGDSList.Find(d => d.DRAGON_LEVEL == limitLevel && d.STAGE_NEED_DRAGON_STONE.Length > 1);
            if (gds != null)
            {
                int[][] stones;
                gds.ParseStageNeedDragonStone(out stones);
                if (itemVO == null)
                    itemVO = new GKClient.ItemVO(stones[0][0], stones[0][1]);
                else
                    itemVO.Seed(stones[0][0], stones[0][1]);
                return itemVO;
            }
            return null;
        }
    }

    public string name
    {
        get {
            // With no custom name set, falls back to the type name taken from the current level
            // row.
            if (string.IsNullOrEmpty(_name))
                return DragonProxy.Instance.getDragonTypeName(GDS.DRAGON_TYPE);
            return _name;
        }
    }

    public string DragonTypeName
    {
        get { return DragonProxy.Instance.getDragonTypeName(DragonType); }
    }

    public string stageName
    {
        get { return I18n.T("common.dragonstage." + stage); }
    }

    public string nextStageName
    {
        get { return I18n.T("common.dragonstage." + (stage + 1)); }
    }

    public bool hasMaxStage
    {
        get {
            // Max stage means the stage is one past the stage of the last row. For example, if the
            // last row has stage 5, stage 6 gives true.
            if (_hasMaxStage == -1)
            {
                int rowCount = dragonGDSList.Count;
                _hasMaxStage = (stage == dragonGDSList[rowCount - 1].DRAGON_STAGE + 1 ? 1 : 0);
            }
            return _hasMaxStage == 1;
        }
    }

    public int nextLimitLevel
    {
        get {
            // Last level in table order of the next stage, or 0 when the table has no such stage.
            if (_nextLimitLevel == -1)
            {
                _nextLimitLevel = 0;
                DragonGDS gds = dragonGDSList.FindLast(d => d.DRAGON_STAGE == (stage + 1));
                if (gds != null)
                {
                    _nextLimitLevel = gds.DRAGON_LEVEL;
                }
            }
            return _nextLimitLevel;
        }
    }

    public int limitLevel
    {
        get {
            // Uses the last level of the current stage, otherwise the last level of the previous
            // stage, otherwise 0. For example, stage 6 with a table ending at stage 5 returns
            // stage 5's last level.
            if (_limitLevel == -1)
            {
                _limitLevel = 0;
                DragonGDS gds = dragonGDSList.FindLast(d => d.DRAGON_STAGE == (stage));
                if (gds != null)
                {
                    _limitLevel = gds.DRAGON_LEVEL;
                }
                else
                {
                    gds = dragonGDSList.FindLast(d => d.DRAGON_STAGE == (stage - 1));
                    if (gds != null)
                    {
                        _limitLevel = gds.DRAGON_LEVEL;
                    }
                }
            }
            return _limitLevel;
        }
    }

    public int preLimitLevel
    {
        get
        {
            if (_preLimitLevel == -1)
            {
                _preLimitLevel = 0;
                // Last level of the previous stage, or 0 when there is none, such as at the first
                // stage.
                DragonGDS gds = dragonGDSList.FindLast(d => d.DRAGON_STAGE == (stage - 1));
                if (gds != null)
                {
                    _preLimitLevel = gds.DRAGON_LEVEL;
                }
            }
            return _preLimitLevel;
        }
    }

    public List<DragonGDS> dragonGDSList
    {
        get {
            if (_dragonGDSList == null)
            {
                // Filters the shared level table down to this dragon's type once. Seed drops the
                // cache when the type changes.
                _dragonGDSList = GDSManager.Instance.dragonGDS.FindAll(d => d.DRAGON_TYPE == DragonType);
            }
            return _dragonGDSList;
        }
    }

    public int DragonGDSCount
    {
        get { return dragonGDSList.Count; }
    }

    public bool hasMaxLevel
    {
        // Treats the row count as the top level. With 60 rows, level 60 or above is max.
        get { return level >= DragonGDSCount; }
    }

    public bool HasMaxLimitLevel
    {
        get { return level >= limitLevel; }
    }

    public bool HasPlayerLevel
    {
        get { return level >= PlayerProxy.Instance.playerVO.level; }
    }

    public int travalTime
    {
        get { return endTime - Settings.ServerTime; }
    }

    public List<int[]> travelItemIds
    {
        get {
            List<int[]> itemIds = new List<int[]>();

            int[][] ids = null;
            // A dragon that is idle with travel rewards pending shows the rewards sent by the
            // server. Otherwise it shows the configured list, turned from CSV into JSON and
            // parsed. Each entry keeps only elements 1 and 2.
            if (IsIdle && TravalRewardStatus == DragonTravalRewardStatus.PENDING)
            {
                ids = travelRewards;
            }
            else
            {
                string itemsStr = Utils.ParseCSVArray(GameConfigGDS.dragon_traval_items);
                ids = JsonUtil.ToObject<int[][]>(itemsStr);
            }

            if (ids != null && ids.Length > 0)
            {
                foreach (int[] i in ids)
                {
                    itemIds.Add(new int[]{ i[1], i[2] });
                }
            }
            return itemIds;
        }
    }

    public int loveValue
    {
        get
        {
            // Multiplies the remaining seconds by a rate chosen by travel state, so the value
            // shrinks as time passes. For example, 100 s left at a rate of 0.5 gives 50. After the
            // end time it is clamped to 0.
            float love_time = IsTravaling ? GameConfigGDS.dragon_traval_love_time : GameConfigGDS.dragon_love_time;
            int time = Mathf.Max((loveEndTime - Settings.ServerTime), 0);
            return (int)(time * love_time);
        }
    }

    /// <summary>
    /// Seconds left on the touch cooldown. talkTime does the same for talk. Both go negative once
    /// the cooldown has ended.
    /// </summary>
    public int touchTime
    {
        get { return touchEndTime - Settings.ServerTime; }
    }

    public int talkTime
    {
        get { return talkEndTime - Settings.ServerTime; }
    }

    public bool LoveFull
    {
        get { return loveValue >= maxLoveValue; }
    }

    public int maxLoveValue
    {
        get { return _maxLoveValue; }
    }

    public int power
    {
        get { return _power; }
    }

    public long id
    {
        get { return dragon_id; }
    }

    public bool IsTransforming
    {
        get { return false; }
    }

    public bool IsStagingNeedConfirm
    {
        get { return stage_status == 2; }
    }

    public void transform()
    {
        // Clears only the _isEgg flag. status is not changed here.
        _isEgg = false;
    }

    public int playerId;
    public int level;
    public bool _isEgg;

    private List<DragonTalentVO> _talentList;
    /// <summary>
    /// Rebuilt on every read, but reuses the same list object, so a list held from an earlier read
    /// gets refilled too. It holds the talents that any row of this type unlocks, in talent table
    /// order.
    /// </summary>
    public List<DragonTalentVO> TalentList
    {
        get
        {
            if (_talentList == null)
            {
                _talentList = new List<DragonTalentVO>();
            }
            else
            {
                _talentList.Clear();
            }
            List<DragonTalentGDS> list = GDSManager.Instance.dragonTalentGDS;
            foreach (DragonTalentGDS talent in list)
            {
                if (dragonGDSList.Find(d => d.STAGE_UNLOCK_TALENT == talent.DRAGON_TALENT_ID) != null)
                {
                    _talentList.Add(new DragonTalentVO(this, talent));
                }
            }
            return _talentList;
        }
    }

    private List<DragonSkillVO> _skillList;
    public List<DragonSkillVO> SkillList
    {
        get
        {
            // Rebuilt on each read into the same list object. The duplicate check keeps one VO per
            // skill id, even when the skill table has several star rows for it.
            if (_skillList == null)
            {
                _skillList = new List<DragonSkillVO>();
            }
            else
            {
                _skillList.Clear();
            }
            List<DragonSkillGDS> list = GDSManager.Instance.dragonSkillGDS;
            foreach (DragonSkillGDS skill in list)
            {
                if (skill.DRAGON_TYPE != DragonType)
                    continue;

                if (_skillList.Find(s => s.gds.DRAGON_SKILL_ID == skill.DRAGON_SKILL_ID) == null)
                {
                    _skillList.Add(new DragonSkillVO(this, skill));
                }
            }
            return _skillList;
        }
    }

    /// <summary>
    /// Triggers a full TalentList rebuild on every call.
    /// </summary>
    public DragonTalentVO GetTalentVO(int talentID)
    {
        return TalentList.Find(t => t.talent_id == talentID);
    }

    public DragonSkillVO GetLockSkillVO()
    {
        return SkillList.Find(s => s.IsLock);
    }
}

/// <summary>
/// Wraps one skill row for a dragon. Lock state and star are read live from the dragon, while the
/// lock level and stone id are cached on first read.
/// </summary>
public class DragonSkillVO
{
    public DragonSkillGDS gds;
    private DragonVO dragon;
    /// <summary>
    /// Captured at construction, so skillGDSList stays filtered by the type the dragon had at that
    /// moment.
    /// </summary>
    private int dragonType = -1;

    public DragonSkillVO(DragonVO dragon, DragonSkillGDS gds):base()
    {
        _skillGDSList = null;
        _lockLevel = -1;
        _needItemID = -1;

        this.dragonType = dragon.DragonType;
        this.dragon = dragon;
        this.gds = gds;
    }

    private List<DragonSkillGDS> _skillGDSList;
    public List<DragonSkillGDS> skillGDSList
    {
        get
        {
            if (_skillGDSList == null)
            {
                _skillGDSList = GDSManager.Instance.dragonSkillGDS.FindAll(s => s.DRAGON_TYPE == dragonType);
            }
            return _skillGDSList;
        }
    }

    private int _lockLevel = -1;
    public int LockLevel
    {
        get {
            if (_lockLevel == -1)
            {
                // Matches this row's ID, not the skill id, against each level row's unlock column,
                // and keeps the level of the first match.
                _lockLevel = dragon.dragonGDSList.Find(d => d.LEVEL_UNLOCK_SKILL == gds.ID).DRAGON_LEVEL;
            }
            return _lockLevel;
        }
    }

    public bool IsLock
    {
        // Compares with the dragon's live level, so the result follows level-ups without any
        // reset.
        get { return LockLevel > dragon.level; }
    }

    public bool IsUnLocking
    {
        get { return LockLevel == dragon.level; }
    }

    public string unlockDesc;

    public string name
    {
        get { return I18n.T("dragonskill." + gds.DRAGON_SKILL_ID + ".name"); }
    }

    public string desc
    {
        get { return I18n.T("dragonskill." + gds.DRAGON_SKILL_ID + ".desc"); }
    }

    public string effectName
    {
        get {
            int[][] effects;
            this.gds.ParseSkillEffect(out effects);
            return Utils.getPropertyName(effects[0][0]);
        }
    }

    public float effectValue(int star)
    {
        // Finds this skill's row for the requested star and returns the value of its first effect.
        DragonSkillGDS gds = skillGDSList.Find(s => s.DRAGON_SKILL_ID == this.gds.DRAGON_SKILL_ID && s.DRAGON_SKILL_STAR == star);
        int[][] effects;
        gds.ParseSkillEffect(out effects);
        return effects[0][1];
    }

    public Dictionary<int, float> buffDic
    {
        get
        {
            return DragonProxy.Instance.buffDic(skillGDSList, gds.DRAGON_SKILL_ID, Star);
        }
    }

    public string GetReqDesc()
    {
        return string.Format(I18n.T("common.level.value"), LockLevel);
    }
    
    public int NeedSkillStoneCount
    {
        get {
            // Stones needed for the next star come from the row for Star + 1, taking the count of
            // the first stone pair.
            DragonSkillGDS gds = skillGDSList.Find(s => s.DRAGON_SKILL_ID == this.gds.DRAGON_SKILL_ID && s.DRAGON_SKILL_STAR == Star + 1);
            int[][] needStones;
            gds.ParseNeedSkillStone(out needStones);
            return needStones[0][1];
        }
    }

    private int _needItemID = -1;
    public int NeedSkillStoneID
    {
        get
        {
            if (_needItemID == -1)
            {
                // Takes the stone item id from the first row of this skill and caches it for the
                // object's lifetime.
                DragonSkillGDS gds = skillGDSList.Find(s => s.DRAGON_SKILL_ID == this.gds.DRAGON_SKILL_ID);
                int[][] needStones;
                gds.ParseNeedSkillStone(out needStones);
                _needItemID = needStones[0][0];
            }
            return _needItemID;
        }
    }

    public int Star
    {
        get {
            // Looks up this skill's star in the dragon's [skillId, star] entries. It returns 0
            // when the skill is absent or the array is null.
            int[][] skills = dragon.skill;
            int star = 0;
            foreach (int[] skill in skills ?? new int[0][])
            {
                if (skill[0] == gds.DRAGON_SKILL_ID)
                {
                    star = skill[1];
                    break;
                }
            }
            return star;
        }
    }

    public bool HasMaxStar
    {
        get
        {
            // One row exists per star, with stars counted from 0. For example, 5 rows for this
            // skill make Star 4 or above the maximum.
            int maxStar = skillGDSList.FindAll(s => s.DRAGON_SKILL_ID == gds.DRAGON_SKILL_ID).Count;
            return Star >= maxStar - 1;
        }
    }
}
