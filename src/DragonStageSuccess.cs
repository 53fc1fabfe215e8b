/*
 * Shows the result of a dragon stage upgrade. SetData fills the from/to stage and limit-level
 * labels from a DragonVO, loads the talent icon asynchronously and starts a timed chain of NGUI
 * tweens and show/hide effects through MonoBehaviour.Invoke by method name. The dragon and its
 * talent are kept in fields so that the delayed effects, the OK click and the talent tooltip all
 * read the same data. Confirmation goes out through confirmUpgradeHandler, which the registered
 * mediator subscribes to in OnRegister.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using SELSAVIO.I18N;
using SELSAVIO.APP_VERSION;

[SELSAVIO.MVC.Register(typeof(DragonStageSuccessMediator))]
[ContentID("dragon_stage_success")]
[RequireComponent(typeof(__RegisterMediator))]
public class DragonStageSuccess : GKContent
{
	/// <summary>
	/// Raised with the dragon id and type when OK is clicked. OnClickOK invokes it directly, so a
	/// subscriber must be attached before the button can be used.
	/// </summary>
	public Action<long, int> confirmUpgradeHandler;

	public UILabel lblFromStatus;

	public UILabel lblToStatus;

	public UILabel lblFromLevel;

	public UILabel lblToLevel;

	public UILabel lblUnlockTalent;

	public UITexture icoTalent;

	public UIButton btnOK;

	public UILabel lblOK;

	public GameObject effectValue1;

	public GameObject effectIcon;

	public TweenColor effectTitle;

	public GameObject effectBack;

	public TweenPosition effectArrow;

	public TweenPosition effectArrow1;

	private DragonVO dragon;

	private DragonTalentVO talentVO;

	public void SetData(DragonVO dragon)
	{
		this.dragon = dragon;
		talentVO = this.dragon.talentVO;

		List<DragonTalentVO> talentList = this.dragon.TalentList;

		this.lblFromStatus.text = I18n.T("common.stage") + ": " + dragon.stageName;
		this.lblFromLevel.text = I18n.T("common.dragonlimitlevel") + ": " + dragon.limitLevel;
		// At max level the target side shows the final stage name and "max" instead of the next
		// stage name and next limit level.
		this.lblToStatus.text = this.dragon.hasMaxLevel ? I18n.T("common.dragonstage.3") : dragon.nextStageName;
		this.lblToLevel.text = this.dragon.hasMaxLevel ? I18n.T("common.max") : dragon.nextLimitLevel.ToString();
		this.lblUnlockTalent.text = I18n.T("common.dragon.unlocktalent");
		// The icon loads asynchronously, so the texture is assigned whenever the callback runs,
		// which may be after SetData returns.
		ItemProxy.Instance.loadItemIconTexture2D(dragon.talentIco, delegate(Texture2D obj){
			this.icoTalent.mainTexture = obj;
		});

		this.lblOK.text = I18n.T("common.ok");

		// Effect timeline in seconds after SetData: title and back effect at 0, first arrow and
		// status scale at 0.35, second arrow and level increment at 0.55, icon at 1. Invoke finds
		// these methods by name, so renaming one silently drops its step.
		this.playEffectTitle();
		this.playEffectBack();
		this.Invoke("playEffectArrow", 0.35f);
		this.Invoke("playEffectArrow1", 0.55f);
		this.Invoke("playEffectValue", 0.35f);
		this.Invoke("playEffectValue1", 0.55f);
		this.Invoke("playEffectIcon", 1f);
	}

	private void playEffectTitle()
	{
		this.effectTitle.gameObject.SetActive(true);
		this.effectTitle.ResetToBeginning();
		this.effectTitle.Play();
		// The title hides 1 s after it starts, while the back effect stays for 2.5 s.
		this.Invoke("hideEffectTitle", 1f);
	}

	private void hideEffectTitle()
	{
		this.effectTitle.gameObject.SetActive(false);
	}

	private void playEffectBack()
	{
		this.effectBack.SetActive(true);
		this.Invoke("hideEffectBack", 2.5f);
	}

	public void hideEffectBack()
	{
		this.effectBack.SetActive(false);
	}

	private void playEffectValue()
	{
		var scaleTween = this.lblFromStatus.GetComponent<TweenScale>();
		// For the Arabic build, the scale tween's x is made negative at both ends, which mirrors
		// the label horizontally. For example, from (1,1,1) to (1.2,1.2,1) becomes (-1,1,1) to
		// (-1.2,1.2,1). Values that are already negative are kept, so repeated calls do not flip
		// it back.
		if (AppVersion.IS_ARABIC_VERSION)
		{
			Vector3 from = scaleTween.from;
			if (from.x > 0) from = new Vector3(-from.x, from.y, from.z);
			scaleTween.from = from;
			Vector3 to = scaleTween.to;
			if (to.x > 0) to = new Vector3(-to.x, to.y, to.z);
			scaleTween.to = to;
		}
		scaleTween.ResetToBeginning();
		scaleTween.Play();
	}

	private void playEffectValue1()
	{
		this.effectValue1.SetActive(true);
		UILabel lb = this.effectValue1.GetComponent<UILabel>();
		// Shows the limit-level gain. For example, preLimitLevel 20 and limitLevel 30 give "+10".
		lb.text = "+" + (dragon.limitLevel - dragon.preLimitLevel);
		TweenPosition tp = this.effectValue1.GetComponent<TweenPosition>();
		tp.ResetToBeginning();
		tp.Play();
		TweenAlpha ta = this.effectValue1.GetComponent<TweenAlpha>();
		ta.ResetToBeginning();
		ta.Play();
	}

	public void hideEffectValue1()
	{
		this.effectValue1.SetActive(false);
	}

	private void playEffectIcon()
	{
		this.effectIcon.SetActive(true);
		this.Invoke("hideEffectIcon", 1f);
	}

	private void hideEffectIcon()
	{
		this.effectIcon.SetActive(false);
	}

	private void playEffectArrow()
	{
		this.effectArrow.ResetToBeginning();
		this.effectArrow.Play();
	}

	private void playEffectArrow1()
	{
		this.effectArrow1.ResetToBeginning();
		this.effectArrow1.Play();
	}

	public void OnClickOK()
	{
		// Reports the upgrade to the subscriber first, then closes the window.
		this.confirmUpgradeHandler(dragon.id, dragon.DragonType);
		this.window.CloseWindow();
	}

	public void ShowTooltip()
	{
		string stateDesc = string.Empty;
		// Active takes precedence over cooldown. With neither, the state text is empty and the
		// tooltip body starts with a newline. The state text is wrapped in NGUI colour markup,
		// which "[-]" closes.
		if (talentVO.IsActive)
		{
			stateDesc = "[66FF71]" + I18n.T("common.dragontalent.activing") + "[-]";
		}
		else if (talentVO.IsCoolDown)
		{
			stateDesc = "[66FF71]" + I18n.T("common.dragontalent.cooldowning") + "[-]";
		}
		// The tooltip is anchored at the icon's screen position, converted through the camera of
		// the UICamera currently handling input.
		UIItemTip.Show(talentVO.name, stateDesc + "\n" + talentVO.desc, this.icoTalent.width, UICamera.current.GetComponent<Camera>().WorldToScreenPoint(this.icoTalent.transform.position));
	}
}
