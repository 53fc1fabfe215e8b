/*
 * Wraps one dragon skill's data row together with the dragon that owns it. Lock state, star level
 * and costs are derived by looking up rows in GDSManager's dragon and dragon-skill tables. Effect
 * and cost strings are parsed by stripping braces and brackets and splitting on commas, so
 * "{[3,250]}" yields 3 and 250. The star comes from the dragon's own skill array, and most
 * per-star lookups key on it.
 */
using SELSAVIO.I18N;
using System;
using System.Collections.Generic;

public class DragonSkill
{
	public DragonSkillGDS gds;
	public string unlockDesc;
	
	DragonVO dragon;

	public DragonSkill(DragonVO dragon, DragonSkillGDS gds)
	{
		this.dragon = dragon;
		this.gds = gds;
	}

	public bool IsLock
	{
		get
		{
			// The unlock level comes from the dragon table row that names this skill's ID as
			// LEVEL_UNLOCK_SKILL for the same dragon type. The skill stays locked while the
			// dragon's level is below that level.
			int lockLevel = GDSManager.Instance.dragonGDS.Find(d => (d.LEVEL_UNLOCK_SKILL == gds.ID) && (d.DRAGON_TYPE == gds.DRAGON_TYPE)).DRAGON_LEVEL;
			return lockLevel > dragon.level;
		}
	}

	public bool IsUnLocking
	{
		get
		{
			int lockLevel = GDSManager.Instance.dragonGDS.Find(d => (d.LEVEL_UNLOCK_SKILL == gds.ID) && (d.DRAGON_TYPE == gds.DRAGON_TYPE)).DRAGON_LEVEL;
			// True only at exactly the unlock level, for example unlock level 10 with dragon level
			// 10.
			return lockLevel == dragon.level;
		}
	}

	public string name
	{
		get
		{
			return I18n.T("dragonskill." + gds.DRAGON_SKILL_ID + ".name");
		}
	}

	public string desc
	{
		get
		{
			return I18n.T("dragonskill." + gds.DRAGON_SKILL_ID + ".desc");
		}
	}

	public string ico
	{
		get
		{
			// A skill id of 101 gives "skill_2".
			return "skill_" + (gds.DRAGON_SKILL_ID - 99);
		}
	}

	public string effectName
	{
		get
		{
			var nums = gds.SKILL_EFFECT.Replace("{", string.Empty).Replace("}", string.Empty).Replace("[", string.Empty).Replace("]", string.Empty).Split(',');
			var typeId = Convert.ToInt32(nums[0]);
			var value = Convert.ToInt32(nums[1]);
			// Only the first number, the property type id, decides the name.
			return Utils.getPropertyName(typeId);
		}
	}

	/// <summary>
	/// Reads the second number of the effect at the given star rather than at the dragon's current
	/// star.
	/// </summary>
	public float effectValue(int star)
	{
		var originString = GDSManager.Instance.dragonSkillGDS.Find(s => (s.DRAGON_SKILL_ID == gds.DRAGON_SKILL_ID) && (s.DRAGON_SKILL_STAR == star)).SKILL_EFFECT;
		var nums = originString.Replace("{", string.Empty).Replace("}", string.Empty).Replace("[", string.Empty).Replace("]", string.Empty).Split(',');
		return Convert.ToSingle(nums[1]);
	}

	/// <summary>
	/// dragon的buff
	/// </summary>
	public Dictionary<int, float> buffDic
	{
		get
		{
			var result = new Dictionary<int, float>();
			// Holds one entry, keyed by the effect's type id, with the value taken from the row
			// for the dragon's current star.
			var originString = GDSManager.Instance.dragonSkillGDS.Find(s => (s.DRAGON_SKILL_ID == gds.DRAGON_SKILL_ID) && (s.DRAGON_SKILL_STAR == Star)).SKILL_EFFECT;
			var nums = originString.Replace("{", string.Empty).Replace("}", string.Empty).Replace("[", string.Empty).Replace("]", string.Empty).Split(',');
			result[Convert.ToInt32(nums[0])] = Convert.ToSingle(nums[1]);
			return result;
		}
	}

	public string GetReqDesc()
	{
		int lockLevel = GDSManager.Instance.dragonGDS.Find(d => (d.LEVEL_UNLOCK_SKILL == gds.ID) && (d.DRAGON_TYPE == gds.DRAGON_TYPE)).DRAGON_LEVEL;
		return string.Format(I18n.T("common.level.value"), lockLevel);
	}

	public GKClient.ItemVO NeedSkillStone
	{
		get
		{
			// The cost is read from the row for the next star, the one an upgrade would reach.
			var originString = GDSManager.Instance.dragonSkillGDS.Find(s => (s.DRAGON_SKILL_ID == gds.DRAGON_SKILL_ID) && (s.DRAGON_SKILL_STAR == Star + 1)).NEED_SKILL_STONE;
			var nums = originString.Replace("{", string.Empty).Replace("[", string.Empty).Replace("]", string.Empty).Replace("}", string.Empty).Split(',');
			var needId = Convert.ToInt32(nums[0]);
			var needCount = Convert.ToInt32(nums[1]);
			return new GKClient.ItemVO(needId, needCount);
		}
	}

	public int Star
	{
		get
		{
			// Each entry is a [skill id, star] pair. A skill missing from the array, or a null
			// array, gives star 0.
			int[][] skillList = dragon.skill;
			var star = 0;
			foreach (var i in skillList ?? new int[0][])
			{
				if (i[0] == gds.DRAGON_SKILL_ID)
				{
					star = i[1];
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
			// Stars start at 0, so with four rows for this skill, star 3 is the last.
			var maxStar = GDSManager.Instance.dragonSkillGDS.FindAll(s => (s.DRAGON_SKILL_ID == gds.DRAGON_SKILL_ID)).Count;
			return Star >= maxStar - 1;
		}
	}
}
