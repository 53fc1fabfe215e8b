/*
 * Keeps a pool of reusable MonsterVO objects and offers monster helpers: type-flag checks, name
 * lookups, avatar prefab loading, fog tower textures, attack streak timing and bonus, and stamina
 * cost. The type checks and name lookup borrow a VO through getMonster, read one value, then hand
 * it back through addMonsterVOPool, so the pool refills only when borrowed VOs are returned. Asset
 * loads fall back to built-in Resources when the first load yields null. Instance looks up the
 * proxy registered with the facade under NAME.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SELSAVIO.MVC;
using SELSAVIO.AssetBundles;
using SELSAVIO.I18N;

using GKClient;

public class MonsterProxy : Proxy
{
	public new const string NAME = "MonsterProxy";
	public MonsterProxy() : base (NAME)
	{

	}
	
	public override void OnRegister()
	{
	}
	
	public override void OnRemove()
	{
	}

    public static MonsterProxy Instance
    {
        get
        {
            // The as-cast yields null if no proxy is registered under NAME or it is of another
            // type.
            return Facade.Instance.RetrieveProxy(NAME) as MonsterProxy;
        }
    }
	
	public Dictionary<int, Stack<GameObject>> monsterDic = new Dictionary<int, Stack<GameObject>>();
    /// <summary>
    /// Same units as Settings.ServerTime, since getHeroAttackStreakLeftTime subtracts one from the
    /// other.
    /// </summary>
    public const int ATTACK_STREAK_DURATION = 3600;

    public MonsterVO getMonster(long id, int typeId)
	{
        try
        {
            // A pooled VO is reseeded with the new id and type; if the pool is empty, or dequeuing
            // or seeding throws (only logged), a fresh VO is built instead.
            if (monsterVOQueue.Count > 0)
            {
                MonsterVO vo = monsterVOQueue.Dequeue();
                vo.Seed(id, typeId);
                return vo;
            }
        }
        catch (Exception e)
        {
            Debug.Log("getMonster error: " + e.Message);
        }
        return new MonsterVO(id, typeId);
    }

    private Queue<MonsterVO> monsterVOQueue = new Queue<MonsterVO>();

    public string getMonsterDesc(MonsterVO monster)
    {
        if (monster != null)
        {
            return monster.desc;
        }
        return "None";
    }

    public const int AVATAR_DEFAULT = 10;
    public readonly int[] avatars = { 2, 3, 4, 5, 7, 8, 9, 10, 13 };

    public void loadAvatarAnimator(int avatar, UnityEngine.Object obj, GameObject indictor, Action<GameObject> callback)
    {
        string assetName = "monster_level_" + avatar;

        Bundles.Instance.LoadAsset(obj, assetName, typeof(GameObject), receive =>
        {
            // The name is built from the same avatar as the captured assetName, so this check
            // always passes and the callback always runs.
            if (assetName != ("monster_level_" + avatar))
                return;
            if (receive == null)
            {
                // A failed bundle load falls back to the default avatar prefab shipped in
                // Resources.
                receive = Resources.Load<GameObject>("Textures/localbundle/monster_level_" + AVATAR_DEFAULT);
            }
            if (callback != null)
            {
                // The as-cast passes null to the callback if the loaded asset is not a GameObject.
                callback(receive as GameObject);
            }
        }, string.Empty, false);
    }

    private UpdateMapNotication updateMapNoti;

    public Texture2D loadFogTowerTexture(int level = 0)
    {
        // For example, level 5 loads fogtower_5; if that is missing, the plain fogtower texture
        // from DefaultTower is used.
        Texture2D texture = Resources.Load<Texture2D>("Textures/Building/mapfog/fogtower_" + level);

        if (texture == null)
        {
            texture = Resources.Load<Texture2D>(DefaultTower);
        }
        return texture;
    }

    public string DefaultTower{ get { return "Textures/Building/mapfog/fogtower";} }

    public int getHeroAttackStreakLeftTime(int attackTime)
    {
        if (attackTime == 0)
        { return 0; }
        // Zero attackTime means no streak. Example: ServerTime 2000 and attackTime 1000 give 3600
        // - 2000 + 1000 = 2600; once ServerTime passes attackTime + 3600 the result clamps to 0.
        return Math.Max(ATTACK_STREAK_DURATION - Settings.ServerTime + attackTime, 0);
    }

    public int getHeroAttackStreakValue(int attackStreakLevel)
    {
        if (attackStreakLevel <= 0)
        { return 0; }

        int value = 0;
        try
        {
            HeroAttackStreakGDS gds = GDSManager.Instance.heroAttackStreakGDS.Find(a =>
            { return a.ATTACK_STREAK_LEVEL == attackStreakLevel; });
            if (gds == null)
            {
                // An unmatched level uses the last entry in the list; an empty list throws, which
                // the catch logs, and 0 is returned.
                gds = GDSManager.Instance.heroAttackStreakGDS[GDSManager.Instance.heroAttackStreakGDS.Count - 1];
            }

            value = gds.ATTACK_BONUS_RATE;
            // The table's base rate is passed through PropertyProxy, and the adjusted result is
            // floored to an int.
            value =Mathf.FloorToInt( PropertyProxy.Instance.GetProperty(PropertyConstants.HERO_ATTACK_STREAK, value));

        }
        catch
        {
            Debug.LogWarning("-----No Attack Streak Level: " + attackStreakLevel);
        }
        return value;
    }

    public void CheckMonsterProgress()
    {
        if (MainGame.Instance != null && MainGame.Instance.map.gameObject.activeSelf)
        {
            // One notification instance is created lazily and reused for every later send.
            if (updateMapNoti == null)
                updateMapNoti = new UpdateMapNotication("update_map_monster", null);
            SendNotification(updateMapNoti);
        }
    }
    //怪物属性，根据属性计算

    public int getStaminaCost(float baseValue)
    {
        // Convert.ToInt32 on a float rounds to the nearest integer, with halves going to the even
        // one, so 2.5 gives 2 and 3.5 gives 4.
        return Convert.ToInt32(PropertyProxy.Instance.GetProperty(PropertyConstants.HERO_STAMINA_COST, baseValue));
    }

    public bool isFogTower(int typeID)
    {
        // Id 0 is used because only the flags derived from the type are read before the VO goes
        // back to the pool.
        MonsterVO vo = getMonster(0, typeID);
        bool result = vo.isFogTower;
        addMonsterVOPool(vo);
        return result;
    }

    public void InstantiateMonster(int avatar,Action<Monster> callBack)
    {
        loadAvatarAnimator(avatar, MainGame.Instance, null, (obj) =>
            {
                GameObject go = GameObject.Instantiate(obj);
                var monsterComponent = go.GetComponent<Monster>();
                if (callBack != null)
                {
                    callBack(monsterComponent);
                }
            });
    }
    public void setMonsterTransform(Transform obj, Transform parent)
    {
        // Reparenting keeps the world position, so the local values are reset afterwards to put
        // the object at the parent's origin with no rotation and unit scale.
        obj.parent = parent;
        obj.localPosition = Vector3.zero;
        obj.localRotation = Quaternion.identity;
        obj.localScale = Vector3.one;
    }

    public int getRealAvatar(int avatar)
    {
        // Unknown avatars map to the default, for example 6 gives 10 while 7 stays 7.
        foreach (int av in avatars)
        {
            if (av == avatar)
                return avatar;
        }
        return AVATAR_DEFAULT;
    }

    //怪物所有相关的数值计算
    public bool isMapMerchant(int typeID)
    {
        MonsterVO vo = getMonster(0, typeID);
        bool result = vo.isMerchant;
        addMonsterVOPool(vo);
        return result;
    }

    public bool isMapMerchantStation(int typeID)
    {
        MonsterVO vo = getMonster(0, typeID);
        bool result = vo.isMerchantStation;
        addMonsterVOPool(vo);
        return result;
    }

    public string getMonsterName(MonsterGDS _monstergds)
    {
        return I18n.T("monster.name." + _monstergds.NAME, null);
    }

    public bool isMonsterDeath(int obj_type, int hp)
    {
        // True only when obj_type is 3 and hp is exactly 0.
        return (obj_type == 3 && hp == 0);
    }

    public string GetMonsterNameByResourceLevel(int type, int kind, int level)
    {
        //返回资源怪名称
        ResourcesLevelGDS gds = GDSManager.Instance.resourceLevelGDS.Find(r =>
        { return r.ID == type - 3 && r.RESOURCE_TYPE == kind && r.LEVEL == level; });
        string name = string.Empty;
        // The lookup above matches ID against type minus 3, so type 5 looks for ID 2; with no
        // matching row or a non-positive MONSTER_ID the result is an empty string.
        if (gds != null && gds.MONSTER_ID > 0)
        {
            MonsterVO vo = getMonster(0, gds.MONSTER_ID);
            name = vo.name;
            addMonsterVOPool(vo);
        }    
        return name;
    }

    public void addMonsterVOPool(MonsterVO vo)
    {
        monsterVOQueue.Enqueue(vo);
    }
}
