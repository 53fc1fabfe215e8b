/*
 * Checks MonsterProxy under the sample state: pooled MonsterVO objects and the kind checks, names
 * and descriptions from the monster table, attack streak and stamina arithmetic at a fixed server
 * time, texture and model fallbacks, and that map monster progress is announced only in the map
 * scene.
 */
using System.Collections.Generic;
using GKClient;
using SELSAVIO.MVC;
using UnityEngine;
using Xunit;

public class MonsterProxyTests : GameTest
{
    private static MonsterProxy Proxy
    {
        get { return MonsterProxy.Instance; }
    }

    [Fact]
    public void MonstersComeFromThePoolAndTheKindChecksGiveThemBack()
    {
        MonsterVO made = Proxy.getMonster(1, 1);
        Assert.Equal(new[] { true, false, true, true }, new[] { Proxy.isFogTower(2), Proxy.isFogTower(1), Proxy.isMapMerchant(3), Proxy.isMapMerchantStation(4) });
        MonsterVO pooled = Proxy.getMonster(5, 5);
        Assert.NotSame(made, pooled);
        Assert.Equal(5, pooled.id);
        Assert.Equal("Wolf", pooled.name);
        // A VO given back with addMonsterVOPool is handed out again by the next getMonster call.
        // It takes on the new kind, here 2, the value isFogTower accepts.
        Proxy.addMonsterVOPool(made);
        Assert.Same(made, Proxy.getMonster(6, 2));
        Assert.True(made.isFogTower);
    }

    [Fact]
    public void NamesAndDescriptionsComeFromTheMonsterTable()
    {
        // A null monster gives None. A resource level with no monster, or an unknown resource
        // type, gives an empty name.
        Assert.Equal("None", Proxy.getMonsterDesc(null));
        Assert.Equal("A goblin raider.", Proxy.getMonsterDesc(Proxy.getMonster(1, 1)));
        Assert.Equal("Goblin", Proxy.getMonsterName(GDSManager.Instance.monsterGDS[0]));
        Assert.Equal(new[] { "Wolf", "", "" }, new[] { Proxy.GetMonsterNameByResourceLevel(4, 1, 1), Proxy.GetMonsterNameByResourceLevel(4, 1, 2), Proxy.GetMonsterNameByResourceLevel(9, 1, 1) });
    }

    [Fact]
    public void AttackStreakTimeAndValueAndStaminaCost()
    {
        Settings.SetServerTime(2000);
        // At server time 2000, a start of 1000 leaves 2600 seconds, so a streak lasts 3600
        // seconds. A zero start means no streak, and a start long past gives 0 rather than a
        // negative time.
        Assert.Equal(new[] { 0, 2600, 0 }, new[] { Proxy.getHeroAttackStreakLeftTime(0), Proxy.getHeroAttackStreakLeftTime(1000), Proxy.getHeroAttackStreakLeftTime(-5000) });
        // A streak of 2 gives 10, but 9 gives only 20, so the value stops growing at 20.
        Assert.Equal(new[] { 0, 10, 20 }, new[] { Proxy.getHeroAttackStreakValue(0), Proxy.getHeroAttackStreakValue(2), Proxy.getHeroAttackStreakValue(9) });
        // Halves round to the even neighbour: 2.5 costs 2 and 3.5 costs 4.
        Assert.Equal(new[] { 2, 4 }, new[] { Proxy.getStaminaCost(2.5f), Proxy.getStaminaCost(3.5f) });
    }

    [Fact]
    public void TexturesAvatarsAndModelsFallBackToTheDefaults()
    {
        Assert.Equal("fogtower", Proxy.loadFogTowerTexture(3).name);
        // Avatar 6 maps to 10, which is why its model is monster_level_10; avatar 5 stays 5.
        Assert.Equal(new[] { 10, 5 }, new[] { Proxy.getRealAvatar(6), Proxy.getRealAvatar(5) });
        Monster made = null;
        Proxy.InstantiateMonster(6, m => made = m);
        Assert.True(made != null);
        GameObject model = null;
        Proxy.loadAvatarAnimator(6, null, null, m => model = m);
        Assert.Same(Resources.Load<GameObject>("Textures/localbundle/monster_level_10"), model);
        Transform parent = new GameObject("parent").transform;
        made.transform.localPosition = new Vector3(1, 2, 3);
        made.transform.localScale = new Vector3(2, 2, 2);
        // Besides reparenting, this resets local position to zero and local scale to one.
        Proxy.setMonsterTransform(made.transform, parent);
        Assert.Same(parent, made.transform.parent);
        Assert.Equal(new[] { Vector3.zero, Vector3.one }, new[] { made.transform.localPosition, made.transform.localScale });
    }

    [Fact]
    public void MonsterProgressIsSentOnlyWhileTheMapIsShown()
    {
        // Outside the map scene CheckMonsterProgress sends nothing. After the switch to
        // SceneState.MAP it sends exactly one update_map_monster.
        List<INotification> sent = Listen("update_map_monster");
        Proxy.CheckMonsterProgress();
        Assert.Empty(sent);
        SceneProxy.Instance.ChangeScene(SceneState.MAP, true);
        Proxy.CheckMonsterProgress();
        Assert.Single(sent);
        Assert.Equal(new[] { true, false, false }, new[] { Proxy.isMonsterDeath(3, 0), Proxy.isMonsterDeath(3, 1), Proxy.isMonsterDeath(2, 0) });
    }
}
