/*
 * Shows one dragon skill's star rank, its bonus now and at the next star, and the skill stones
 * needed to upgrade it. The mediator takes the dragon and skill from its creation dictionary,
 * calls SetData and wires UpgradeSkillHandler to DragonProxy.UpgradeSkillStar. When
 * "update_dragon_status" arrives, SetData runs again with the new dragon. ShowStar compares the
 * star count with the one it remembered; if the count grew after the first setup, it sets
 * isEffectPlaying. That flag lets the timed title, back, arrow, icon and value effects play, and
 * keeps the upgrade button disabled until hideEffectValue re-checks the stones.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SELSAVIO;
using SELSAVIO.MVC;
using System;
using I18N = SELSAVIO.I18N.I18n;

[ContentID("dragon_upgrade_skill")]
[RegisterAttribute(typeof(DragonUpgradeSkillMediator))]
[RequireComponent(typeof(__RegisterMediator))]
public class DragonUpgradeSkill: GKContent
{
    /// <summary>
    /// Raised by OnClickUpgrade with the skill id, dragon id and dragon type; the mediator
    /// subscribes to it on register.
    /// </summary>
    public System.Action<int, long, int> UpgradeSkillHandler;
    public UITexture icoSkill;
    public List<UISprite> stars;
    public UILabel lblDesc;

    public UILabel lblEffectDesc;
    public UILabel lblEffectFromValue;
    public UILabel lblEffectToValue;
    public GameObject spArrow;

    public UILabel lblRequirement;
    public UITexture icoReq;
    public UILabel lblCount;
    public UIButton btnUpgrade;
    public UILabel lblUpgrade;

    public GameObject effectStar;
    public GameObject effectValue;
    public GameObject effectIcon;
    public TweenColor effectTitle;
    public GameObject effectBack;
    public TweenPosition effectArrow;

    private DragonSkillVO skill;
    private DragonVO dragon;
    /// <summary>
    /// Stays false until the first SetData finishes, so opening the window plays no upgrade
    /// effects.
    /// </summary>
    private bool isEffectInit = false;
    /// <summary>
    /// True while a star-gain animation runs. While it is set, SetData will not enable the upgrade
    /// button, even with enough stones.
    /// </summary>
    private bool isEffectPlaying = false;
    /// <summary>
    /// Star count from the previous ShowStar; it is -1 before the first call.
    /// </summary>
    private int resStarCount = -1;

	public void SetData (DragonSkillVO skill, DragonVO dragon) {
        this.skill = skill;
        this.dragon = dragon;
        DragonProxy.Instance.loadDragonSkillTexture2D(skill.gds.DRAGON_SKILL_ID, (tex) => {
            if (gameObject != null)
                icoSkill.mainTexture = tex;
        }, gameObject);
        // ShowStar has to run before the play* calls because it sets isEffectPlaying, which they
        // check.
        ShowStar();
        playEffectTitle();
        playEffectBack();

		lblDesc.text = skill.desc;
        lblEffectDesc.text = I18N.T("common.bonus") + ":";
        lblEffectFromValue.text = skill.effectValue(skill.Star) + "%" ;
        // At max star only the current bonus is shown, and the arrow is hidden.
        if (!skill.HasMaxStar)
        {
            lblEffectToValue.text = skill.effectValue(skill.Star + 1) + "%";
            spArrow.SetActive(true);
        }
        else
        {
            lblEffectToValue.text = "";
            spArrow.SetActive(false);
        }
        // The effects are staggered: arrow at 0.35s, icon at 0.55s and value at 1s. Each one
        // checks the flags when it fires.
        Invoke("playEffectArrow", 0.35f);
        Invoke("playEffectIcon", 0.55f);
        Invoke("playEffectValue", 1f);


        int itemId = this.skill.NeedSkillStoneID;
        string icon = ItemProxy.Instance.getGdsItemVO(itemId).getIcoPath();
        ItemProxy.Instance.loadItemIconTexture2D(icon, (tex) => {
            icoReq.mainTexture = tex;
        }, icoReq.gameObject);

        if (!skill.HasMaxStar)
        {
            int need = skill.NeedSkillStoneCount;
            int hasItem = ItemProxy.Instance.getPlayerItemCount(itemId);
            bool enough = hasItem >= need;

            // The owned count is tinted according to whether it meets the requirement, followed by
            // "/" and the needed count.
            lblCount.text = (enough ? "[242217]" : "[9D1E0C]") + hasItem + "[-][242217]/" + ExtraMethods.FormatWithComma(need);
            lblUpgrade.text = I18N.T("common.dragonstar");

            // With enough stones but an animation playing, the button stays disabled from
            // ShowStar; hideEffectValue enables it later.
            if (!enough)
            {
                Utils.disabledButton(btnUpgrade);
            }
            else if (!isEffectPlaying)
            {
                Utils.enabledButton(btnUpgrade);
            }
        }
        else
        {
            lblCount.text = string.Empty;
            lblUpgrade.text = I18N.T("common.max");
            Utils.disabledButton(btnUpgrade);
        }

        lblRequirement.text = I18N.T("common.requireskillstone") + ":";

        isEffectInit = true;
	}

    /// <summary>
    /// Lights the first skill.Star sprites and records the last lit index. For example, Star 3
    /// gives lastStar 2 and stores resStarCount 3.
    /// </summary>
    private void ShowStar()
    {
        int lastStar = -1;
        for (int i = 0; i < stars.Count; i++)
        {
            if (i < skill.Star)
            {
                stars[i].spriteName = "dragonskill_star";
                lastStar = i;
            }
            else
            {
                stars[i].spriteName = "dragonskill_star_shadow";
            }
        }


        isEffectPlaying = false;
        if (isEffectInit)
        {
            // After setup, a count above the stored one (such as 3 against 2) counts as a new
            // star: the button is locked and the newest star is dimmed until the coroutine lights
            // it.
            if (lastStar + 1 > resStarCount)
            { 
                Utils.disabledButton(btnUpgrade);
                isEffectPlaying = true;
                
                //取消星星动画显示
                stars[lastStar].spriteName = "dragonskill_star_shadow";

                StartCoroutine(playEffectStar(lastStar));
            }
        }

        resStarCount = lastStar + 1;
    }

    /// <summary>
    /// After 0.5s, relights the newest star, moves the star effect onto it and hides the effect
    /// 0.7s later.
    /// </summary>
    private IEnumerator playEffectStar(int lastStar)
    {
        yield return new WaitForSeconds(0.5f);
        stars[lastStar].spriteName = "dragonskill_star";
        effectStar.transform.position = stars[lastStar].transform.position;
        effectStar.SetActive(true);
        Invoke("hideEffectStar", 0.7f);
    }

    private void hideEffectStar()
    {
        effectStar.SetActive(false);
    }
    private void playEffectBack()
    {
        if (isEffectInit && isEffectPlaying)
        {
            effectBack.SetActive(true);
            Invoke("hideEffectBack", 2.5f);
        }
    }

    public void hideEffectBack()
    {
        effectBack.SetActive(false);
    }

    /// <summary>
    /// Shows the gain from the previous star. For example, a bonus of 10 at star 2 and 15 at star 3
    /// shows "+5%".
    /// </summary>
    private void playEffectValue()
    {
        if (isEffectInit && isEffectPlaying)
        {
            effectValue.SetActive(true);
            UILabel effect = effectValue.GetComponent<UILabel>();
            effect.text = "+" + (skill.effectValue(skill.Star) - skill.effectValue(skill.Star - 1)) + "%";
            TweenPosition tp = effectValue.GetComponent<TweenPosition>();
            tp.ResetToBeginning();
            tp.Play();
            TweenAlpha ta = effectValue.GetComponent<TweenAlpha>();
            ta.ResetToBeginning();
            ta.Play();
        }
    }

    /// <summary>
    /// Called when the value tween finishes. It re-checks the stone count and
    /// either enables the upgrade button or keeps it disabled.
    /// </summary>
    public void hideEffectValue()
    {
        effectValue.SetActive(false);
        if (!skill.HasMaxStar)
        {
            int itemId = skill.NeedSkillStoneID;
            int need = skill.NeedSkillStoneCount;
            int hasItem = ItemProxy.Instance.getPlayerItemCount(itemId);
            bool enough = hasItem >= need;
            if (!enough)
            {
                Utils.disabledButton(btnUpgrade);
            }
            else
            {
                Utils.enabledButton(btnUpgrade);
            }
        }
        else
        {
            // 达到最高星级
            Utils.disabledButton(btnUpgrade);
        }
    }
    
    /// <summary>
    /// Shows the icon effect for 1s, but only during a star-gain animation.
    /// </summary>
    private void playEffectIcon()
    {
        if (isEffectInit && isEffectPlaying)
        {
            effectIcon.SetActive(true);
            Invoke("hideEffectIcon", 1f);
        }
    }

    private void hideEffectIcon()
    {
        effectIcon.SetActive(false);
    }

    /// <summary>
    /// Restarts the title color tween and hides it after 1s, but only during a star-gain animation.
    /// </summary>
    private void playEffectTitle()
    {
        if (isEffectInit && isEffectPlaying)
        {
            effectTitle.gameObject.SetActive(true);
            effectTitle.ResetToBeginning();
            effectTitle.Play();
            Invoke("hideEffectTitle", 1f);
        }
    }

    private void hideEffectTitle()
    {
        effectTitle.gameObject.SetActive(false);
    }

    private void playEffectArrow()
    {
        if (isEffectInit && isEffectPlaying)
        {
            effectArrow.ResetToBeginning();
            effectArrow.Play();
        }
    }

    /// <summary>
    /// Relies on SetData having stored the skill and dragon, and on the mediator having subscribed
    /// to the handler.
    /// </summary>
    public void OnClickUpgrade()
    {
        UpgradeSkillHandler(skill.gds.DRAGON_SKILL_ID, dragon.id, dragon.DragonType);
    }

    public void ShowTooltip()
    {
        var descString = skill.effectName + "\n";
        descString += I18N.T("this.rank") + ": +" + skill.effectValue(skill.Star) + "%\n";
        if (skill.HasMaxStar)
        {
            descString += I18N.T("common.max");
        }
        else
        {
            descString += I18N.T("next.rank") + ": +" + skill.effectValue(skill.Star + 1) + "%";
        }

        // The tooltip is anchored at the icon's screen position, computed with the camera of the
        // UICamera currently handling input.
        UIItemTip.Show(skill.name, descString, icoSkill.width,
            UICamera.current.GetComponent<Camera>().WorldToScreenPoint(icoSkill.transform.position), true);
    }
    
    public void closeWindow()
    {
        window.CloseWindow();
    }
}

/// <summary>
/// Connects the skill view to DragonProxy and refreshes it when the dragon's status changes.
/// </summary>
public class DragonUpgradeSkillMediator : GKContentMediator
{
    public new const string NAME = "DragonUpgradeSkillMediator";

    private DragonVO dragon;
    private DragonSkillVO skill;

    public DragonUpgradeSkillMediator(object viewComponent) : base(NAME, viewComponent)
	{
			
	}
	
	public override void OnRegister ()
	{
		base.OnRegister ();
        // Subscribing on register and unsubscribing on remove keeps the view from calling a
        // mediator that has been removed.
        this.DragonUpgradeSkill.UpgradeSkillHandler += UpgradeSkillHandler;
	}
	
	public override void OnRemove ()
	{
        this.DragonUpgradeSkill.UpgradeSkillHandler -= UpgradeSkillHandler;
		base.OnRemove ();
	}

    /// <summary>
    /// Expects a dictionary with "dragon" and "skill" entries; the window is titled with the
    /// skill's name.
    /// </summary>
    protected override void OnCreate(object data)
    {
        Dictionary<string, object> param = data as Dictionary<string, object>;
        dragon = param["dragon"] as DragonVO;
        skill = param["skill"] as DragonSkillVO;

        SetTitle(skill.name);

        DragonUpgradeSkill.SetData(skill, dragon);
        SendNotification(new DragonUpgradeNotication("hide_dragon_stagetupgrading_effect"));
    }

    private void UpgradeSkillHandler(int skillId, long dragonId, int dragon_type)
    {
        DragonProxy.Instance.UpgradeSkillStar(skillId, dragonId, dragon_type);
    }

    public override IDictionary<string, System.Action<INotification>> ListNotificationInterests()
    {
        var map = new Dictionary<string, System.Action<INotification>>();
        map.Add("update_dragon_status", UpdateData);
        return map;
    }


    /// <summary>
    /// Keeps the skill given at creation and pairs it with the dragon from the notification.
    /// </summary>
    private void UpdateData(INotification noti)
    {
        if (DragonUpgradeSkill == null)
            return;
        DragonUpgradeNotication note = noti as DragonUpgradeNotication;
        DragonUpgradeSkill.SetData(skill, note.dragon);
    }

    public DragonUpgradeSkill DragonUpgradeSkill
	{
		get
		{
			// Returns null if the view component is not a DragonUpgradeSkill.
			return (ViewComponent as DragonUpgradeSkill);
		}
	}
}
