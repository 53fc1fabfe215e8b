/*
 * Shows the result of a dragon level-up: the dragon's icon, the old and new levels and a scrolling
 * list of its skills, then plays timed title, back, arrow, icon and value effects. The list view
 * pulls its rows from skillList through GetTotalNum and ItemForRowAtIndexPath, so SetData fills
 * skillList before reloading. If any skill is unlocking, the last such row shows a lock that is
 * removed a second later with a star burst. The mediator titles the window with the dragon's name
 * and passes the DragonVO to SetData.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SELSAVIO;
using SELSAVIO.MVC;
using System;
using I18N = SELSAVIO.I18N.I18n;

[ContentID("dragon_upgrade_success")]
[RegisterAttribute(typeof(DragonUpgradeSuccessMediator))]
[RequireComponent(typeof(__RegisterMediator))]
public class DragonUpgradeSuccess : BaseListView
{
    public UITexture ico;
    public UILabel lblFromLevel;
    public UILabel lblToLevel;
    public UILabel lblGridTitle;

    public GameObject effectStar;
    public GameObject effectValue;
    public GameObject effectIcon;
    public TweenColor effectTitle;
    public GameObject effectBack;
    public TweenPosition effectArrow;
    private DragonVO dragon;

    /// <summary>
    /// Row source for the list view; it stays null until SetData runs.
    /// </summary>
    private List<DragonSkillVO> skillList;

    public void Awake()
    {
        base.Awake();
    }

    public void SetData(DragonVO dragon)
    {
        base.initUI();
        this.dragon = dragon;
        DragonProxy.Instance.loadDragonIconTexture2D(dragon.DragonType, (tex) => {
            ico.mainTexture = tex;
        }, ico.gameObject);
        // The levels are shown as the one before and the current one. For example, level 5 shows
        // Lv4 to Lv5.
        lblFromLevel.text = I18N.T("common.lv") + (dragon.level - 1);
        lblToLevel.text = I18N.T("common.lv") + dragon.level;
        lblGridTitle.text = I18N.T("common.dragon.unlockskill");
        skillList = dragon.SkillList;
        listView.ResetPosition();
        listView.ReloadData();

        playEffectTitle();
        playEffectBack();

        // Keeps the last index flagged IsUnLocking, or -1 when none is.
        int unlockIndex = -1;
        for (int i = 0; i < skillList.Count; i++)
        {
            if (skillList[i].IsUnLocking)
            {
                unlockIndex = i;
            }
        }
        
        ShowStar(unlockIndex);
        // Delays are arrow 0.35s, icon 0.5s and value 0.55s.
        Invoke("playEffectArrow", 0.35f);
        Invoke("playEffectValue", 0.55f);
        Invoke("playEffectIcon", 0.5f);
    }

    public override ViewListItem ItemForRowAtIndexPath(GKListView listView, int index)
    {
        DragonAbilitySkillItem cell = base.ItemForRowAtIndexPath(listView, index) as DragonAbilitySkillItem;
        // The row index is stored on the cell so getLastItem can find the cell for a skill index.
        cell.ItemIndex = index;
        cell.SetData(skillList[index], true);
        return cell;
    }

    /// <summary>
    /// Reports zero rows before SetData has supplied a list.
    /// </summary>
    protected override int GetTotalNum(GKListView listView)
    {
        if (skillList == null)
        {
            return 0;
        }
        return skillList.Count;
    }

    private void playEffectTitle()
    {
        effectTitle.gameObject.SetActive(true);
        effectTitle.ResetToBeginning();
        effectTitle.Play();
        Invoke("hideEffectTitle", 1f);
    }

    private void hideEffectTitle()
    {
        effectTitle.gameObject.SetActive(false);
    }
    private void playEffectBack()
    {
        effectBack.SetActive(true);
        Invoke("hideEffectBack", 2.5f);
    }

    public void hideEffectBack()
    {
        effectBack.SetActive(false);
    }

    /// <summary>
    /// Does nothing when no skill is unlocking. Otherwise it shows the row's lock at once and
    /// starts the unlock animation.
    /// </summary>
    private void ShowStar(int unlockIndex)
    {
        if (unlockIndex < 0)
        {
            return;
        }

        DragonAbilitySkillItem item = getLastItem(unlockIndex);
        if (item != null)
        {
            item.locker.SetActive(true);
        }
        

        StartCoroutine(playEffectStar(unlockIndex));
    }

    /// <summary>
    /// Looks up the cell again after the 1s wait, then hides its lock and plays the star effect
    /// over its icon. A missing cell is skipped.
    /// </summary>
    private IEnumerator playEffectStar(int unlockIndex)
    {
        yield return new WaitForSeconds(1f);
        DragonAbilitySkillItem lastItem = getLastItem(unlockIndex);
        if (lastItem != null)
        { 
            lastItem.locker.SetActive(false);  
            effectStar.transform.position = lastItem.icon.transform.position;
            effectStar.SetActive(true);
            Invoke("hideEffectStar", 0.7f);
        }
    }

    private void hideEffectStar()
    {
        effectStar.SetActive(false);
    }

    private void playEffectIcon()
    {
        effectIcon.SetActive(true);
        Invoke("hideEffectIcon", 1f);
    }

    private void hideEffectIcon()
    {
        effectIcon.SetActive(false);
    }

    private void playEffectValue()
    {
        effectValue.SetActive(true);
        UILabel effect = effectValue.GetComponent<UILabel>();
        // The value effect shows a fixed "+1" for the level gained.
        effect.text = "+1";
        TweenPosition tp = effectValue.GetComponent<TweenPosition>();
        tp.ResetToBeginning();
        tp.Play();
        TweenAlpha ta = effectValue.GetComponent<TweenAlpha>();
        ta.ResetToBeginning();
        ta.Play();
    }

    public void hideEffectValue()
    {
        effectValue.SetActive(false);
    }

    private void playEffectArrow()
    {
        effectArrow.ResetToBeginning();
        effectArrow.Play();
    }

    /// <summary>
    /// Scans the list view's current items for the cell whose ItemIndex matches, and returns null
    /// if none does.
    /// </summary>
    private DragonAbilitySkillItem getLastItem(int unlockIndex)
    {
        List<IListItem> itemList = listView.ItemList;
        DragonAbilitySkillItem lastItem = null;
        foreach (IListItem item in itemList)
        {
            DragonAbilitySkillItem skillItem = item as DragonAbilitySkillItem;
            if (skillItem.ItemIndex == unlockIndex)
            {
                lastItem = skillItem;
                break;
            }
        }
        return lastItem;
    }
}

public class DragonUpgradeSuccessMediator : GKContentMediator
{
    public new const string NAME = "DragonUpgradeSuccessMediator";

    public DragonUpgradeSuccessMediator(object viewComponent) : base(NAME, viewComponent)
	{
			
	}
	
	public override void OnRegister ()
	{
		base.OnRegister ();
	}
	
	public override void OnRemove ()
	{
		base.OnRemove ();
	}

    protected override void OnCreate(object data)
    {
        // The creation data is expected to be the DragonVO; its name fills the "dragontype" title
        // parameter.
        DragonVO dragon = data as DragonVO;

        var param = new Dictionary<string, object>();
        param["dragontype"] = dragon.name;

        SetTitle(I18N.T("dialogs.dragonupgrade.title", param));
        DragonUpgradeSuccess.SetData(dragon);
    }

    /// <summary>
    /// Returns an empty map, so this mediator listens to no notifications.
    /// </summary>
    public override IDictionary<string, System.Action<INotification>> ListNotificationInterests()
    {
        var map = new Dictionary<string, System.Action<INotification>>();
        return map;
    }

    public DragonUpgradeSuccess DragonUpgradeSuccess
	{
		get
		{
			return (ViewComponent as DragonUpgradeSuccess);
		}
	}
}
