/*
 * Shows a dragon's stage, XP progress toward the next stage, leadership and intimacy-capacity
 * stats, the next locked skill and the feeding controls. SetData rebuilds all of this from a
 * DragonVO and must run before any click handler, because the handlers read the stored dragon and
 * the cached gold cost. Each feed handler disables its button and calls DragonProxy.FeedDragonExp
 * with either gold or an item. On the first callback it compares XP before and after to show a
 * floating "+N" label and a crit label; the second callback re-enables the button.
 * OnXPEffectFinished rewinds the floating label's tweens so it can play again.
 */
using UnityEngine;
using System.Collections.Generic;
using SELSAVIO;
using System;
using I18N = SELSAVIO.I18N.I18n;

public class DragonUpgradePage : MonoBehaviour
{
	public UILabel lblStage;
	public UILabel lblBaseProperty;
	public UIButton btnUpgrade;
	public UILabel lblUpgrade;
	public UIButton btnInfo;
	public UITexture icoXp;
    public DragonAbilitySkillItem skillItem;
	public UILabel lblCurrentXP;
	public UISlider xpSlider;
	public UIButton btnAddXP;

	
	/// <summary>
	/// Detail panel toggled by OnClickUpgradeInfo; SetData hides it so a stale panel is not left
	/// open for a new dragon.
	/// </summary>
	public DragonUpgradeInfo info;

    public GameObject effectUpgrade;

    public GameObject feedButtonGroup;
    public UIButton btnFeedItem;
    public UIButton btnFeedGold;
    public UIButton btnFeedFree;
    public UILabel lblFeedItem;
    public UILabel lblFeedItemValue;
    public UILabel lblFeedGold;
	public UILabel lblFeedGoldValue;
    public UILabel lblFeedFree;

    public UITexture feedItemIcon;

    public UILabel lblFeedFreeTimes;
    public UILabel lblFeedTip;
    public UILabel lblMax;

    /// <summary>
    /// Template label that playCritEffects clones for each crit; the template itself is never
    /// shown.
    /// </summary>
    public UILabel critEffectTemp;
    public GameObject progressEffect;
    /// <summary>
    /// Localized once in Awake and reused for every cloned crit label.
    /// </summary>
    private string critEffectText;
    
	
	/// <summary>
	/// Set by SetData and read by every click handler, so the handlers depend on SetData having run
	/// first.
	/// </summary>
	private DragonVO dragon;
    /// <summary>
    /// Gold cost computed in SetData from today's gold-feed count. OnClickFeedGold spends this
    /// cached value, so it reflects the state at the last SetData call.
    /// </summary>
    private int feedGold;
    /// <summary>
    /// Item whose icon was last requested; it starts at 0, so the first item-feed display always
    /// loads the icon.
    /// </summary>
    private int preItemID;

    public void Awake()
    {
        lblFeedItem.text = I18N.T("common.feed");
        lblFeedGold.text = I18N.T("common.feed");
        lblUpgrade.text = I18N.T("common.evolve");
        critEffectText = I18N.T("common.crit");
    }
	
    public void SetData(DragonVO dragon)
    {
		btnUpgrade.gameObject.SetActive(false);
        this.dragon = dragon;
		
        info.Hide();
        lblStage.text = I18N.T("common.stage") + ": " + dragon.stageName;

        if (this.dragon.hasMaxStage) {
            lblCurrentXP.text = I18N.T("common.max");
            xpSlider.value = 1;
        } else {
            // XP is measured within the current stage only. For example, currentXP 1500, preMaxXP
            // 1000 and maxXP 3000 show "500/2000" and a slider value of 0.25.
            int xp = this.dragon.currentXP - this.dragon.preMaxXP;
            int totalXp = this.dragon.maxXP - this.dragon.preMaxXP;
            lblCurrentXP.text = string.Format("{0}/{1}", xp, totalXp);
            // Multiplying by 1f forces float division; integer division would leave the slider at
            // 0 until the stage is full.
            xpSlider.value = xp * 1f / totalXp;
        }

        // The add-XP shortcut appears only for DragonType 0 and only when the player owns at least
        // one XP item. The max branch below can still hide it.
        btnAddXP.gameObject.SetActive(this.dragon.DragonType == 0 && haveDragonXPItem());

        feedButtonGroup.SetActive(false);
        lblMax.gameObject.SetActive(true);
        // Reaching any of the three caps replaces the feed buttons with the max message.
        if (this.dragon.hasMaxStage || this.dragon.hasMaxLevel || this.dragon.HasMaxLimitLevel) {
            lblMax.text = I18N.T("tip.dragon.upgrade.max");
            btnAddXP.gameObject.SetActive(false);
        } else {
            feedButtonGroup.SetActive(true);
            lblMax.gameObject.SetActive(false);
        }

        // The default "\n" keeps the line break when there is no next-rank value. Otherwise the
        // next value is shown in parentheses before the break.
        var nextSoldierString = "\n";
        if (this.dragon.nextSoldiers > 0)
        {
			if (SELSAVIO.APP_VERSION.AppVersion.IS_ARABIC_VERSION)
			{
				// The Arabic build puts Utils.LeftToRightString between the label and the number
				// in place of the plain space.
				nextSoldierString = " (" + I18N.T("next.rank") + Utils.LeftToRightString + this.dragon.nextSoldiers + ") \n";
			}
			else 
			{
				nextSoldierString = " (" + I18N.T("next.rank") + " " + this.dragon.nextSoldiers + ")\n";
			}
        }
		var nextCloseValueString = "";
        if (this.dragon.nextCloseValue > 0)
        {
			if (SELSAVIO.APP_VERSION.AppVersion.IS_ARABIC_VERSION)
			{
				nextCloseValueString = " (" + I18N.T("next.rank") + Utils.LeftToRightString + this.dragon.nextCloseValue + ") ";
			}
			else 
			{
				nextCloseValueString = " (" + I18N.T("next.rank") + " " + this.dragon.nextCloseValue + ")";
			}
        }

       // This produces "Leadership:\n{current}{next}Intimacy:\n{current}{next}". For example,
       // currSoldiers 500 and nextSoldiers 600 give "500 (next 600)\n" on the first value line.
       lblBaseProperty.text = string.Format("{0}:\n{1}{2}{3}:\n{4}{5}", I18N.T("effect.dragon.leadership"), 
                    this.dragon.currSoldiers, nextSoldierString, 
                    I18N.T("effect.intimacy_capacity"), this.dragon.currCloseValue, nextCloseValueString);

        // When there is no locked skill (null), the skill preview is hidden; otherwise its name
        // label is replaced by the unlock-level text.
        var skillVo = this.dragon.GetLockSkillVO();
        if (skillVo != null)
        {
            skillItem.gameObject.SetActive(true);
            skillItem.SetData(skillVo, true);
            skillItem.name.text = I18N.T("common.unlock_at", new Dictionary<string, object> { { "level", skillVo.LockLevel } });
        }
        else
        {
            skillItem.gameObject.SetActive(false);
        }

        // Feed controls are set up only when the dragon is not capped, which the branch above
        // signals through the group's active state.
        if (feedButtonGroup.activeSelf)
        {
            // All three buttons are re-enabled here because the click handlers disable them while
            // a request is pending.
            Utils.enabledButton(btnFeedGold);
            Utils.enabledButton(btnFeedItem);
            Utils.enabledButton(btnFeedFree);

            int feedFoodTimes = dragon.FoodFeedTimes;
            int feedDailyCount = dragon.FeedDailyCount;
            int feedGoldDailyCount = dragon.FeedGoldDailyCount;
            int feedItemDailyCount = dragon.FeedItemDailyCount;

            feedGold = DragonProxy.Instance.getGoldConsume(feedGoldDailyCount);
            lblFeedGoldValue.text = ExtraMethods.FormatWithComma(feedGold);

            // Once today's free feeds are used up, the item-feed button takes the place of the
            // free-feed button. OnClickFeedRes makes the same comparison to choose the item id.
            if (feedDailyCount >= feedFoodTimes)
            {
                btnFeedItem.gameObject.SetActive(true);
                btnFeedFree.gameObject.SetActive(false);

                int itemId = 41401;

                // The icon is reloaded only when the item id changes, so repeated SetData calls do
                // not reload the same texture.
                if (preItemID != itemId)
                {
                    string foodImagePath = ItemProxy.Instance.getItemIconName(itemId) + "_s";
                    string imagePath = ItemProxy.Instance.getItemIconPath(foodImagePath);
                    ItemProxy.Instance.loadItemIconTexture2D(imagePath, (texture) =>
                    {
                        feedItemIcon.mainTexture = texture;
                    }, feedItemIcon.gameObject);

                    preItemID = itemId;
                }

                GKClient.ItemVO itemVo = ItemProxy.Instance.getPlayerItemVO(itemId);
                // A missing item record counts as owning 0. The label shows the configured item
                // amount, then "/", then the owned count.
                int hasCount = itemVo == null ? 0 : itemVo.count;
                lblFeedItemValue.text = GameConfigGDS.dragon_feed_begin_item + "/" + ExtraMethods.FormatWithComma(hasCount);
            }
            else
            {
                btnFeedItem.gameObject.SetActive(false);
                btnFeedFree.gameObject.SetActive(true);
                
                lblFeedFree.text = I18N.T("common.feed");
            }
            // Remaining free feeds, clamped at 0. For example, 5 allowed with 3 used shows "2/5";
            // 5 used or more shows "0/5".
            lblFeedFreeTimes.text = I18N.T("common.times.left") + " " + (feedDailyCount >= feedFoodTimes ? 0 : feedFoodTimes - feedDailyCount) + "/" + feedFoodTimes;

            // Total feeds of all kinds today, capped at the configured upper bound. minus becomes
            // 1 only when that cap is reached.
            int realDailyCount = Math.Min(feedDailyCount + feedGoldDailyCount + feedItemDailyCount, GameConfigGDS.dragon_feed_crit_multiple_upper);
            int minus = realDailyCount == GameConfigGDS.dragon_feed_crit_multiple_upper ? 1 : 0;
            // left_times counts feeds until the next multiple of 10: a total of 23 gives 7, and a
            // total of 20 gives 10. For crits, with a cap of 50: a total of 23 adds 2*5=10 to the
            // base, while a total of 60 is clamped to 50 and adds (5-1)*5=20.
            lblFeedTip.text = I18N.T("tip.feed.dragon.crit", new Dictionary<string, object>
            {
                {"left_times", 10 - (feedDailyCount + feedGoldDailyCount + feedItemDailyCount) % 10},
                {"crits", GameConfigGDS.dragon_feed_must_crit_time + Math.Max(realDailyCount / 10 - minus, 0) * 5}
            });
        }
		
	}

    public void hideEffectUpgradeButton()
    {
        effectUpgrade.gameObject.SetActive(false);
    }

    /// <summary>
    /// The item id is 0 for a free feed and the fixed food item once free feeds are used up. Only
    /// the button matching that choice is disabled until the second callback.
    /// </summary>
    public void OnClickFeedRes()
    {
        int feedDailyCount = dragon.FeedDailyCount;
        int feedFoodTimes = dragon.FoodFeedTimes;
        int itemid = 0;
        bool isFeedItem = feedDailyCount >= feedFoodTimes;
        if (isFeedItem)
        {
            itemid = 41401;
        }
        Utils.disabledButton(isFeedItem ? btnFeedItem : btnFeedFree);

        // The XP is captured before the request so the success callback can subtract it from the
        // dragon's currentXP afterwards to get the gain.
        int oldXP = dragon.currentXP;
        DragonProxy.Instance.FeedDragonExp(dragon, 0, itemid, () =>
        {
            if (progressEffect != null)
            {
                int diffXP = dragon.currentXP - oldXP;
                if (diffXP != 0)
                {
                    // The "+N" label shows only for a nonzero gain; playCritEffects does its own
                    // threshold check.
                    showXPEffects(diffXP);
                }
                playCritEffects(diffXP);
            }
        }, () =>
        {
            // Unity objects compare equal to null after destruction, so these checks skip
            // re-enabling when the page is gone.
            if (isFeedItem)
            {
                if (btnFeedItem != null)
                {
                    Utils.enabledButton(btnFeedItem);
                }
            }
            else
            {
                if (btnFeedFree != null)
                {
                    Utils.enabledButton(btnFeedFree);
                }
            }
        });
    }

    public void OnClickFeedGold()
    {
		// The gold check gates the whole request; when it fails, no button is disabled and nothing
		// is sent.
		if (PlayerProxy.Instance.HasEnoughGold(feedGold, true))
		{
        
        Utils.disabledButton(btnFeedGold);

        int oldXP = dragon.currentXP;
        // Gold feeds pass the cached cost with item id 0.
        DragonProxy.Instance.FeedDragonExp(dragon, feedGold, 0, () =>
        {
            if (btnFeedGold != null)
            {
                int diffXP = dragon.currentXP - oldXP;
                if (diffXP != 0)
                {
                    showXPEffects(diffXP);
                }
                playCritEffects(diffXP);
            }
        }, () =>
        {
            if (btnFeedGold != null)
            {
                Utils.enabledButton(btnFeedGold);
            }
        });
		}
    }

	/// <summary>
	/// Acts as a toggle. SetData is called after Show so the panel is active when it is filled.
	/// </summary>
	public void OnClickUpgradeInfo()
	{
		if (info.gameObject.activeInHierarchy)
			info.Hide();
		else
		{
			info.Show();
			info.SetData(dragon);
		}
		
	}
	
	public void OnClickAddXP()
	{
		// The first callback refreshes this page after an item is used and closes the quick window
		// once the dragon reports LoveFull. The second callback reports whether XP has reached
		// maxXP.
		QuickWindow.instance.Show("getanduse_item_content", ItemProxy.Instance.getAddDragonXPData(dragon, () => {
            // The check "this != null" stops a destroyed page from being refreshed by a late
            // callback.
            if (this != null && gameObject != null)
            {
                SetData(dragon);
                if (dragon.LoveFull)
                {
                    QuickWindow.instance.Hide();
                }
            }
        }, () => {
            return dragon.currentXP >= dragon.maxXP;
        }));
	}



    /// <summary>
    /// Returns true at the first listed XP item the player owns at least one of; an empty list
    /// gives false.
    /// </summary>
    private bool haveDragonXPItem()
    {
        int[] itemList = ItemProxy.Instance.GetDragonXpItemList();
        int len = itemList.Length;
        bool have = false;
        for (int i = 0; i < len; i++)
        {
            if (ItemProxy.Instance.getPlayerItemCount(itemList[i]) > 0)
            {
                have = true;
                break;
            }
        }
        return have;
    }

    /// <summary>
    /// The crit multiple is the XP gain divided by the base level-up XP, using integer division.
    /// For example, base 100 and a gain of 350 give 3, which shows "x 3" and scales to 2. A
    /// multiple of 1 or less shows nothing.
    /// </summary>
    private void playCritEffects(int diffXP)
    {
        int times = diffXP / GameConfigGDS.dragon_level_up_exp_base;
        if (times <= 1)
        {
            return;
        }
        // The clone takes the template's parent and local position so each crit label appears in
        // the same place.
        UILabel effect = UILabel.Instantiate(critEffectTemp);
        effect.text = critEffectText + " x " + times;
        effect.transform.parent = critEffectTemp.transform.parent;
        effect.transform.localPosition = critEffectTemp.transform.localPosition;
        
        //<3 ---> x1.5, >=3 & <6 ---> x2, >=6 ---> x2.5
        float multiple = 1f;
        if (times < 3)
        {
            multiple = 1.5f;
        }
        else if (times < 6)
        {
            multiple = 2;
        }
        else
        {
            multiple = 2.5f;
        }

        TweenScale ts = effect.transform.GetComponent<TweenScale>();
        // In the Arabic build the label is mirrored on x: a positive start x is negated and the
        // target x is negative.
        if(SELSAVIO.APP_VERSION.AppVersion.IS_ARABIC_VERSION)
        {
            var from = ts.from;
            if (from.x > 0)
            {
                ts.from = new Vector3(-from.x, from.y, from.z);
                
            }
            ts.to = new Vector3(-multiple, multiple, 1);
        }
        else
        {
            ts.to = new Vector3(multiple, multiple, 1);
        }
        effect.gameObject.SetActive(true);
    }

    /// <summary>
    /// The floating label is moved to the slider thumb's world x. Its position tween then keeps its
    /// own y and z values but starts and ends at that x.
    /// </summary>
    private void showXPEffects(int diffXP)
    {
        progressEffect.SetActive(true);
        progressEffect.GetComponent<UILabel>().text = "[66FF71]+" + diffXP ;
        Vector3 pos = progressEffect.transform.position;
        pos.x = xpSlider.thumb.position.x;
        progressEffect.transform.position =  pos;

        progressEffect.GetComponent<TweenAlpha>().PlayForward();
        TweenPosition tp = progressEffect.GetComponent<TweenPosition>();
        tp.from = new Vector3(progressEffect.transform.localPosition.x, tp.from.y, tp.from.z);
        tp.to = new Vector3(progressEffect.transform.localPosition.x, tp.to.y, tp.to.z);
        progressEffect.GetComponent<TweenPosition>().PlayForward();
    }

    /// <summary>
    /// Rewinds both tweens and hides the label so the next showXPEffects plays from the start.
    /// </summary>
    public void OnXPEffectFinished()
    {
        TweenAlpha ta = progressEffect.GetComponent<TweenAlpha>();
        ta.ResetToBeginning();
        TweenPosition tp = progressEffect.GetComponent<TweenPosition>();
        tp.ResetToBeginning();
        progressEffect.SetActive(false);
    }
}
