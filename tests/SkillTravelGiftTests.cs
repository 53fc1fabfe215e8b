/*
 * Drives dragon screens against the test's GameServer: skill upgrade with its star animation and
 * max rank, the level-up result, travel from preview to claim, the dragon gift across a relogin,
 * and a check that DragonSkill answers like DragonSkillVO. Server state is edited through
 * server.state and reloaded with Relogin, and animations advance with Engine.Run.
 */
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;
using SELSAVIO.MVC;
using UnityEngine;
using Xunit;

public class SkillTravelGiftTests : GameTest
{
    /// <summary>
    /// Opens the skill dialog for the dragon's first skill, passed in a dictionary under the keys
    /// dragon and skill.
    /// </summary>
    private static DragonUpgradeSkill OpenSkill(DragonVO dragon)
    {
        return Open<DragonUpgradeSkill>("skill_dialog", "dragon_upgrade_skill", new Dictionary<string, object> { { "dragon", dragon }, { "skill", dragon.SkillList[0] } });
    }

    [Fact]
    public void SkillDialogShowsStarsAndEffectsAndPlaysTheStarsRise()
    {
        // With 2 of 20 stones owned, the count takes a different colour tag from the one used
        // further down, when 100 of 10 are owned.
        Assert.Equal("[9D1E0C]2[-][242217]/20", OpenSkill(Dragon(1)).lblCount.text);
        server.state["items"][5][1] = 100;
        Relogin();
        DragonUpgradeSkill view = OpenSkill(Dragon(0));
        Assert.Equal(new[] { "dragonskill_star", "dragonskill_star_shadow", "dragonskill_star_shadow" }, view.stars.ConvertAll(s => s.spriteName));
        // Rank 1 gives 15% and rank 2 gives 20%, so each star adds 5%. This is the +5% shown after
        // the upgrade and the +25% at rank 3 in the tip.
        Assert.Equal(new[] { "15%", "20%", "[242217]100[-][242217]/10" }, new[] { view.lblEffectFromValue.text, view.lblEffectToValue.text, view.lblCount.text });
        Assert.True(view.btnUpgrade.isEnabled);
        // The upgrade lands in the dragon's data at once. The second star lights only after 0.5625
        // of run time, and the +5% label appears 0.5 later.
        Click(view.btnUpgrade);
        Assert.Equal(2, Dragon(0).skill[0][1]);
        Assert.Equal("dragonskill_star_shadow", view.stars[1].spriteName);
        Engine.Run(0.5625f);
        Assert.Equal("dragonskill_star", view.stars[1].spriteName);
        Assert.True(view.effectStar.activeSelf);
        Engine.Run(0.5f);
        Assert.Equal("+5%", view.effectValue.GetComponent<UILabel>().text);
        // The test disables the button itself to show that the end of the animation, 1.0625 later,
        // enables it again and hides the value label.
        view.btnUpgrade.isEnabled = false;
        Engine.Run(1.0625f);
        Assert.False(view.effectValue.activeSelf);
        Assert.True(view.btnUpgrade.isEnabled);

        // At the top rank the label reads Max and there is no next value. The button stays
        // disabled even after the animation time has passed.
        Click(view.btnUpgrade);
        Assert.Equal(new[] { "Max", "" }, new[] { view.lblUpgrade.text, view.lblEffectToValue.text });
        Assert.False(view.btnUpgrade.isEnabled);
        Engine.Run(2.5f);
        Assert.False(view.btnUpgrade.isEnabled);
        Click(view.icoSkill);
        Assert.Equal("Troop attack\nThis rank: +25%\nMax", GameObject.Find("item_tip").GetComponent<UIItemTip>().lblDesc.text);
    }

    [Fact]
    public void LevelUpResultListsTheSkillsAndUnlocksTheNewOne()
    {
        // Dragon 1 rises from level 2 to 3. Its second skill starts locked and unlocks after
        // 1.0625 of run time.
        DragonUpgradeSuccess view = Open<DragonUpgradeSuccess>("up_dialog", "dragon_upgrade_success", Dragon(1));
        Assert.Equal(new[] { "Lv.2", "Lv.3" }, new[] { view.lblFromLevel.text, view.lblToLevel.text });
        List<DragonAbilitySkillItem> rows = view.listView.ItemList.ConvertAll(i => (DragonAbilitySkillItem)i);
        Assert.Equal(new[] { "Ember Claw", "Ash Hide" }, rows.ConvertAll(r => r.name.text));
        Assert.True(rows[1].locker.activeSelf);
        Engine.Run(1.0625f);
        Assert.False(rows[1].locker.activeSelf);
        Assert.True(view.effectStar.activeSelf);
    }

    /// <summary>
    /// Sets the client's server time to the current UTC second. The travel tests call this right
    /// after starting a trip, then expect a countdown just under an hour, or zero.
    /// </summary>
    private static void ServerClock()
    {
        Settings.SetServerTime((int)DateTimeOffset.UtcNow.ToUnixTimeSeconds());
    }

    [Fact]
    public void TravelPreviewsGoesCountsDownRecallsAndClaims()
    {
        List<INotification> effects = Listen("open_rewards_effect");
        DragonTravalConfirm view = Open<DragonTravalConfirm>("dragon_traval_dialog", "dragon_traval_confirm", Dragon(0));
        Assert.Equal(3, view.listView.ItemList.Count);
        // In the preview the list is clipped to 360 and shifted 70 to the right. After the return
        // it is 500 wide with no shift, and its collider widens to match.
        Assert.Equal(new[] { 360f, 70f }, new[] { view.listView.dragPanel.panel.baseClipRegion.z, view.listView.transform.localPosition.x });
        Click(view.btnSet);
        ServerClock();
        Assert.True(view.travalingGroup.activeSelf && view.btnSet.isEnabled);
        Engine.Run(1.0625f);
        Assert.StartsWith("[242217]Back in [00519c]00:59:5", view.lblCenterDesc.text);

        Click(view.btnSet);
        // Cancelling the recall alert leaves the dragon travelling. The server's rewards are
        // replaced before the confirmed recall.
        Click(GameObject.Find("alert").GetComponent<GKAlert>().btnCancel);
        Assert.True(Dragon(0).IsTravaling);
        server.state["rules"]["travel_rewards"] = JsonNode.Parse("[[1,41401,5],[1,41301,2],[1,41501,1],[1,41502,1],[1,41601,1],[1,41602,1]]");
        Click(view.btnSet);
        Click(GameObject.Find("alert").GetComponent<GKAlert>().btnOK);
        Assert.Equal("The dragon is back with:", view.lblDesc.text);
        Assert.Equal(new[] { 500f, 0f, 500f }, new[] { view.listView.dragPanel.panel.baseClipRegion.z, view.listView.transform.localPosition.x, view.listView.GetComponent<BoxCollider>().size.x });
        Assert.True(((AttackMonsterItem)view.listView.ItemList[1]).rewardFlag.activeSelf);
        // Claiming fires one open_rewards_effect and closes the dialog. The 5 of item 41401 in the
        // rewards raise the sample state's 4 to 9.
        Click(view.btnSet);
        Assert.Single(effects);
        Assert.Null(GameObject.Find("dragon_traval_dialog"));
        Assert.Equal(9, ItemProxy.Instance.getPlayerItemCount(41401));
    }

    [Fact]
    public void TravelClosesAtZeroShowsWhenNothingCameBackAndGoesToTheMap()
    {
        // With zero travel seconds and no rewards, the trip ends within Engine.Run(3) and the
        // dialog closes itself. Reopened after a relogin, it shows the empty marker.
        server.state["rules"]["travel_seconds"] = 0;
        server.state["rules"]["travel_rewards"] = new JsonArray();
        DragonTravalConfirm view = Open<DragonTravalConfirm>("dragon_traval_dialog", "dragon_traval_confirm", Dragon(0));
        Click(view.btnSet);
        ServerClock();
        Engine.Run(3);
        Assert.Null(GameObject.Find("dragon_traval_dialog"));
        Relogin();
        view = Open<DragonTravalConfirm>("dragon_traval_dialog", "dragon_traval_confirm", Dragon(0));
        Assert.True(view.empty.activeSelf);
        Assert.Equal("[242217]No items this time.", view.lblCenterDesc.text);

        // Going to the map from travel also closes the dragon dialog opened under it and leaves
        // the city.
        GKFrameManager.Instance.Show("dragon_dialog", "dragon_content", Dragon(1));
        view = Open<DragonTravalConfirm>("dragon_traval_dialog", "dragon_traval_confirm", Dragon(1));
        Click(view.btnSet);
        Click(view.btnGotomap);
        Assert.Null(GameObject.Find("dragon_traval_dialog"));
        Assert.Null(GameObject.Find("dragon_dialog"));
        Assert.False(SceneProxy.Instance.inCity());
        Assert.True(MainGame.Instance.map.gameObject.activeSelf);
    }

    [Fact]
    public void GiftKeepsItsDaysAcrossReseedsAndAnEggTurnsToPrepare()
    {
        List<INotification> notes = Listen("update_dragon_gift");
        DragonGiftVO gift = DragonProxy.Instance.getDragonGiftVOByType(2);
        DragonRewardItem second = gift.itemList[1];
        Assert.Equal(1, gift.day);
        Assert.True(gift.HasGift);
        Assert.Equal(911000078, gift.iapID);
        // Marking days two and three claimed on the server and relogging keeps the same
        // DragonRewardItem objects, now CLAIMED. It moves the gift to day 2 with nothing left to
        // claim.
        JsonNode days = server.state["dragon_gifts"]["2"]["summon_rewards"];
        days[1]["reward_status"] = 2;
        days[2]["reward_status"] = 2;
        Relogin();
        Assert.Same(second, gift.itemList[1]);
        Assert.Equal(DragonRewardItemStatus.CLAIMED, second.status);
        Assert.Equal(2, gift.day);
        Assert.False(gift.HasGift);

        // Of the two dragons tried, only type 2 sends update_dragon_gift when it turns to prepare.
        // The note carries that same gift object.
        Dragon(0).changePrepare();
        Assert.Empty(notes);
        Dragon(2).changePrepare();
        Assert.True(Dragon(2).IsPrepare);
        Assert.Same(gift, ((DragonUpgradeNotication)Assert.Single(notes)).gift);
    }

    [Fact]
    public void TheOlderDragonSkillAnswersAsDragonSkillVODoes()
    {
        foreach (DragonVO dragon in DragonProxy.Instance.dragons)
        {
            foreach (DragonSkillVO vo in dragon.SkillList)
            {
                // Builds the older class from the same dragon and table row and compares each
                // listed property. This includes the stone id and count, which it keeps together
                // in NeedSkillStone.
                DragonSkill old = new DragonSkill(dragon, vo.gds);
                Assert.Equal(new object[] { vo.IsLock, vo.IsUnLocking, vo.name, vo.desc, vo.effectName, vo.GetReqDesc(), vo.Star, vo.HasMaxStar, vo.effectValue(vo.Star) },
                    new object[] { old.IsLock, old.IsUnLocking, old.name, old.desc, old.effectName, old.GetReqDesc(), old.Star, old.HasMaxStar, old.effectValue(old.Star) });
                Assert.Equal(vo.buffDic, old.buffDic);
                Assert.Equal(new[] { vo.NeedSkillStoneID, vo.NeedSkillStoneCount }, new[] { old.NeedSkillStone.id, old.NeedSkillStone.count });
            }
        }
    }
}
