/*
 * One row of the item window: it shows an item's icon, name and count, and sends its use click to
 * the shared QuickWindow with its itemId.
 */
using GKClient;
using UnityEngine;

/// <summary>
/// A row of the item window.
/// </summary>
public class QuickWindowItem : MonoBehaviour
{
    public UITexture icon;
    public UILabel lblName;
    public UILabel lblCount;
    public UIButton btnUse;

    public int itemId;

    public void SetData(int count, bool canUse)
    {
        ItemVO item = ItemProxy.Instance.getGdsItemVO(itemId);
        ItemProxy.Instance.loadItemIconTexture2D(item.getIcoPath(), tex => icon.mainTexture = tex, icon.gameObject);
        lblName.text = item.name;
        lblCount.text = "x" + count.FormatWithComma();
        // Enabled only when the player holds some of the item and the window allows use.
        btnUse.isEnabled = canUse && count > 0;
    }

    public void OnClickUse()
    {
        QuickWindow.instance.Use(itemId);
    }
}
