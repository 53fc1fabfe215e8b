using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;
using GKServer;
using HarmonyLib;
using SELSAVIO.MVC;
using UnityEngine;
using Xunit;

public class DragonTests : GameTest
{
    [Fact]
    public void DragonFollowsTheTablesAndDropsItsCachesWhenTypeLevelOrStageChange()
    {
        Settings.SetServerTime(1000);
        DragonInfoApi info = new DragonInfoApi
        {
            dragon_id = 1, dragon_type = 0, level = 2, exp = 800, state = (int)DragonStatus.IDLE, skill = new[] { new[] { 1001, 1 } },
            march_status = 2, max_friendship = 100, job_end_time = 1100
        };
        float others = PropertyProxy.Instance.GetProperty(3, 100);
        DragonVO dragon = new DragonVO();
        dragon.Seed(info);
        Assert.Equal(new[] { 2, 4, 0, 1200, 500, 12, 10, 101 }, new[] { dragon.limitLevel, dragon.nextLimitLevel, dragon.preLimitLevel,
            dragon.maxXP, dragon.preMaxXP, dragon.soulStoreCount, dragon.maxSoulStoreCount, dragon.TalentID });
        Assert.Equal(new[] { true, false, false }, new[] { dragon.HasMaxLimitLevel, dragon.hasMaxLevel, dragon.hasMaxStage });
        Assert.Equal(new[] { 3, 2, 1 }, new[] { dragon.TalentList.Count, dragon.SkillList.Count, dragon.loveValue });
        Assert.Equal(new[] { 41401, 41301, 41601 }, dragon.travelItemIds.ConvertAll(i => i[0]));
        Assert.Equal(others + 15, PropertyProxy.Instance.GetProperty(3, 100));
        dragon.Seed(info);
        Assert.Equal(others + 15, PropertyProxy.Instance.GetProperty(3, 100));

        info.level = 6;
        info.stage = 2;
        dragon.Seed(info);
        Assert.Equal(new[] { 6, 6500, 4 }, new[] { dragon.limitLevel, dragon.maxXP, dragon.preLimitLevel });
        Assert.True(dragon.hasMaxLevel);
        info.stage = 3;
        info.march_status = 0;
        dragon.Seed(info);
        Assert.True(dragon.hasMaxStage);
        Assert.Equal(6, dragon.limitLevel);
        Assert.Equal(others, PropertyProxy.Instance.GetProperty(3, 100));
        info.dragon_type = 1;
        dragon.Seed(info);
        Assert.Equal(1, dragon.dragonGDSList[0].DRAGON_TYPE);
        Assert.Equal("Ember Wyrm", dragon.name);
        info.skill = null;
        dragon.Seed(info);
        Assert.Equal(new[] { 0, 0 }, new[] { dragon.SkillList[0].Star, new DragonSkill(dragon, dragon.SkillList[0].gds).Star });
    }

    static UIButton watched;
    static readonly List<bool> enabledWhileAsking = new List<bool>();

    static void WatchButton()
    {
        if (watched != null) enabledWhileAsking.Add(watched.isEnabled);
    }

    [Fact]
    public void FeedingPageShowsTheDragonAndFeedsFreeThenByItemAndGold()
    {
        DragonUpgradePage page = Open<DragonDialog>("dragon_dialog", "dragon_content", Dragon(1)).upgradePage;
        Assert.Equal(new[] { "Stage: Juvenile", "300/800", "Free feeds left 2/3", "10", "9 feeds to the next crit bonus; crits today: 1" },
            new[] { page.lblStage.text, page.lblCurrentXP.text, page.lblFeedFreeTimes.text, page.lblFeedGoldValue.text, page.lblFeedTip.text });
        Assert.Equal(0.375f, page.xpSlider.value);
        Assert.Equal("Leadership:\n200 (Next rank 260)\nIntimacy capacity:\n70 (Next rank 80)", page.lblBaseProperty.text);

        new Harmony("tests.feed").Patch(AccessTools.Method(typeof(DragonProxy), "FeedDragonExp"), prefix: new HarmonyMethod(typeof(DragonTests), nameof(WatchButton)));
        watched = page.btnFeedFree;
        Click(page.btnFeedFree);
        watched = null;
        Assert.Equal(new[] { false }, enabledWhileAsking);
        Assert.True(page.btnFeedFree.isEnabled);
        Assert.Equal("[66FF71]+100", page.progressEffect.GetComponent<UILabel>().text);
        Click(page.btnFeedFree);
        Assert.False(page.btnFeedFree.gameObject.activeSelf);
        Assert.Equal("1/4", page.lblFeedItemValue.text);
        Click(page.btnFeedItem);
        Assert.Equal(new[] { 3, 1 }, new[] { ItemProxy.Instance.getPlayerItemCount(41401), Dragon(1).FeedItemDailyCount });

        Click(page.btnFeedGold);
        Assert.Equal(490, PlayerProxy.Instance.playerVO.gold);
        Assert.Equal("20", page.lblFeedGoldValue.text);
        server.state["rules"]["feed_xp"] = 300;
        Click(page.btnFeedGold);
        Assert.Contains(page.GetComponentsInChildren<UILabel>(), l => l.text == "Crit x 3");
        DragonUpgradeSuccess result = GameObject.Find("dragon_upgrade_success_dialog").GetComponentInChildren<DragonUpgradeSuccess>();
        Assert.Equal(new[] { "Lv.3", "Lv.4", "The dragon is at its level cap." }, new[] { result.lblFromLevel.text, result.lblToLevel.text, page.lblMax.text });
    }

    [Fact]
    public void FeedingStopsShortOfGoldComesBackOnFailureAndHidesAtACap()
    {
        DragonUpgradePage page = Open<DragonDialog>("dragon_dialog", "dragon_content", Dragon(1)).upgradePage;
        PlayerProxy.Instance.playerVO.gold = 5;
        Click(page.btnFeedGold);
        Assert.Equal(0, (int)ServerDragon(1)["feed_gold_daily_count"]);
        Assert.Equal("Not enough gold.", GameObject.Find("toaster").GetComponent<UILabel>().text);
        server.state["player"]["gold"] = 5;
        PlayerProxy.Instance.playerVO.gold = 500;
        Click(page.btnFeedGold);
        Assert.True(page.btnFeedGold.isEnabled);
        Assert.Contains("Warning: NetProxy dragon_feed failed: not enough gold", logs);
        server.Stop();
        NetProxy.Instance.Close();
        Click(page.btnFeedFree);
        Assert.True(page.btnFeedFree.isEnabled);
        Assert.Equal(1, Dragon(1).FeedDailyCount);

        page = Open<DragonDialog>("dragon_dialog", "dragon_content", Dragon(0)).upgradePage;
        Assert.False(page.feedButtonGroup.activeSelf);
        Assert.Equal("The dragon is at its level cap.", page.lblMax.text);
        Assert.Equal("Unlocks at Lv.3", page.skillItem.name.text);
        Assert.True(page.skillItem.locker.activeSelf);
    }

    [Fact]
    public void InfoTogglesAndAddXPUsesItemsUntilLoveIsFull()
    {
        JsonObject frost = ServerDragon(0);
        frost["level"] = 1;
        frost["exp"] = 300;
        Relogin();
        DragonUpgradePage page = Open<DragonDialog>("dragon_dialog", "dragon_content", Dragon(0)).upgradePage;
        Click(page.btnInfo);
        Assert.True(page.info.gameObject.activeSelf);
        Assert.Equal(new[] { "Juvenile: Level cap 4", "Ancient: Max" }, new[] { page.info.lblUpgrade2.text, page.info.lblUpgrade4.text });
        Click(page.btnInfo);
        Assert.False(page.info.gameObject.activeSelf);

        Click(page.btnAddXP);
        QuickWindowItem[] rows = GameObject.Find(QuickWindow.DIALOG).GetComponentsInChildren<QuickWindowItem>();
        Assert.Equal(new[] { "x3", "x1" }, Array.ConvertAll(rows, r => r.lblCount.text));
        Click(rows[0].btnUse);
        Assert.Equal(new[] { "400/500", "x2" }, new[] { page.lblCurrentXP.text, rows[0].lblCount.text });
        frost["job_end_time"] = Settings.ServerTime + 20000;
        Click(rows[1].btnUse);
        Assert.Null(GameObject.Find(QuickWindow.DIALOG));
        Assert.Equal("400/700", page.lblCurrentXP.text);
    }

    [Fact]
    public void TalentPageUsesUnlockedTalentsShowsTheStatusAndEvolves()
    {
        DragonTalentPage page = Open<DragonDialog>("dragon_dialog", "dragon_content", Dragon(1)).talentPage;
        Assert.Equal(new[] { true, false, false }, page.itemList.ConvertAll(i => i.btnUse.isEnabled));
        Click(page.itemList[0].btnUse);
        Assert.Equal("Active", page.itemList[0].item.lblState.text);
        Assert.False(page.itemList[0].btnUse.isEnabled);
        Assert.Equal(new[] { "5/20", "Ember needs Lv.4 to evolve." }, new[] { page.lblSoulCount.text, page.lblStatus.text });
        Assert.Equal(0.25f, page.soulSlider.value);
        ServerDragon(1)["level"] = 4;
        Relogin();
        Assert.Equal("Not enough Ember soul stone.", page.lblStatus.text);

        page = Open<DragonDialog>("dragon_dialog", "dragon_content", Dragon(0)).talentPage;
        Assert.True(page.goButtonGroup.activeSelf);
        Assert.Equal(new[] { "12/10", "72", "01:00:00" }, new[] { page.lblSoulCount.text, page.lblGoldValue.text, page.lblEvolveTime.text });
        Click(page.btnEvolve);
        Assert.Equal(new[] { "Evolving", "Frost Drake is evolving to Juvenile." }, new[] { page.lblSoulCount.text, page.lblStatus.text });
        Assert.Equal(2, ItemProxy.Instance.getPlayerItemCount(41501));

        JsonObject frost = ServerDragon(0);
        frost["stage_status"] = 0;
        server.state["items"][3][1] = 12;
        server.state["player"]["gold"] = 50;
        Relogin();
        Click(page.btnEvolveNow);
        Assert.Equal(0, (int)frost["stage"]);
        server.state["player"]["gold"] = 500;
        Relogin();
        Click(page.btnEvolveNow);
        Assert.Equal(new[] { 0, 2, 428 }, new[] { (int)frost["stage"], (int)frost["stage_status"], PlayerProxy.Instance.playerVO.gold });
        Click(GameObject.Find("dragon_stage_success_dialog").GetComponentInChildren<DragonStageSuccess>().btnOK);
        Assert.Equal(new[] { 1, 0 }, new[] { (int)frost["stage"], (int)frost["stage_status"] });

        frost["stage"] = 3;
        frost["level"] = 6;
        Relogin();
        Assert.Equal(new[] { "Max", "The dragon has reached its final stage." }, new[] { page.lblSoulCount.text, page.lblStatus.text });
    }

    [Fact]
    public void StageViewChecksLevelAndStonesAndSendsTheEvolution()
    {
        List<INotification> sent = Listen("dragon_stage_upgrade");
        PlayerProxy.Instance.playerVO.gold = 10;
        DragonStageView view = Open<DragonStageView>("stage_dialog", "dragon_stage_view", Dragon(0));
        Click(view.btnInstantUpgrade);
        Assert.Null(GameObject.Find("stage_dialog"));
        Assert.Empty(sent);
        Assert.Equal("Not enough gold.", GameObject.Find("toaster").GetComponent<UILabel>().text);

        Relogin();
        view = Open<DragonStageView>("stage_dialog", "dragon_stage_view", Dragon(0));
        Assert.Equal(new[] { "Frost Drake: Lv.2", "gou", "Frost soul stone: 10", "gou", "Rally", "72", "01:00:00" }, new[] { view.lblLevelTitle.text,
            view.levelIco.spriteName, view.lblSoulTitle.text, view.soulIco.spriteName, view.lblEffectDesc.text, view.lblInstantUpgradeCount.text, view.lblUpgradeTime.text });
        Assert.True(view.btnUpgrade.isEnabled && view.btnInstantUpgrade.isEnabled);
        Click(view.effectIco);
        Assert.Equal("Rally", GameObject.Find("item_tip").GetComponent<UIItemTip>().lblTitle.text);
        Click(view.btnInstantUpgrade);
        Assert.Equal(72, ((DragonUpgradeNotication)Assert.Single(sent)).gold);
        Assert.Null(GameObject.Find("stage_dialog"));
        Assert.Equal(new[] { 2, 428 }, new[] { (int)ServerDragon(0)["stage_status"], (int)server.state["player"]["gold"] });

        view = Open<DragonStageView>("stage_dialog", "dragon_stage_view", Dragon(1));
        Assert.Equal(new[] { "cha", "cha" }, new[] { view.levelIco.spriteName, view.soulIco.spriteName });
        Assert.False(view.btnUpgrade.isEnabled || view.btnInstantUpgrade.isEnabled);
    }

    [Fact]
    public void TimedEvolutionEndsAtTheServerAndItsResultConfirmsOnClose()
    {
        JsonObject frost = ServerDragon(0);
        server.state["rules"]["levels"]["0"][1][3] = 0;
        DragonDialog dialog = Open<DragonDialog>("dragon_dialog", "dragon_content", Dragon(0));
        Click(dialog.talentPage.btnEvolve);
        Assert.Equal(1, (int)frost["stage_status"]);
        Relogin();
        DragonStageSuccess view = GameObject.Find("dragon_stage_success_dialog").GetComponentInChildren<DragonStageSuccess>();
        Assert.Equal(new[] { "Stage: Hatchling", "Juvenile", "Level cap: 2", "4" }, new[] { view.lblFromStatus.text, view.lblToStatus.text, view.lblFromLevel.text, view.lblToLevel.text });
        Engine.Run(0.75f);
        Assert.Equal("+2", view.effectValue1.GetComponent<UILabel>().text);
        Relogin();
        Assert.Same(view, GameObject.Find("dragon_stage_success_dialog").GetComponentInChildren<DragonStageSuccess>());
        Click(view.window.btnClose);
        Assert.Equal(new[] { 1, 0 }, new[] { (int)frost["stage"], (int)frost["stage_status"] });
        Assert.Null(GameObject.Find("dragon_stage_success_dialog"));
        Assert.Equal("Stage: Juvenile", dialog.upgradePage.lblStage.text);
    }
}
