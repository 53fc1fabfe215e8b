using SELSAVIO;
using UnityEngine;

/// <summary>
/// A reward row: the item's icon and count, and the flag of a reward that is the player's.
/// </summary>
public class AttackMonsterItem : ViewListItem
{
    public static string TypeName = "AttackMonsterItem";

    public UITexture icon;
    public UILabel lblCount;
    public GameObject rewardFlag;

    public override string Type
    {
        get { return TypeName; }
    }

    public void initData(AttackMonsterItemVo vo, bool showCount, bool isReward = false)
    {
        ItemProxy.Instance.loadItemIconTexture2D(vo.ico, tex => icon.mainTexture = tex, icon.gameObject);
        lblCount.gameObject.SetActive(showCount);
        lblCount.text = "x" + vo.count.FormatWithComma();
        rewardFlag.SetActive(isReward);
    }
}
