using UnityEngine;

/// <summary>
/// The tooltip beside an icon: a title and a description. A click closes it.
/// </summary>
public class UIItemTip : MonoBehaviour
{
    public UILabel lblTitle;
    public UILabel lblDesc;

    /// <summary>Shows the tip half the icon's width to its right, or to its left.</summary>
    public static UIItemTip Show(string title, string desc, int width, Vector3 position, bool right = false)
    {
        Transform root = GKFrameManager.Instance.transform;
        Transform old = root.Find("item_tip");
        UIItemTip tip = old != null ? old.GetComponent<UIItemTip>() : Instantiate(Resources.Load<GameObject>("Prefabs/item_tip")).GetComponent<UIItemTip>();
        tip.name = "item_tip";
        tip.transform.SetParent(root, false);
        tip.lblTitle.text = title;
        tip.lblDesc.text = desc;
        tip.transform.localPosition = position + new Vector3(right ? width / 2f : -width / 2f, 0, 0);
        return tip;
    }

    void OnClick()
    {
        Destroy(gameObject);
    }
}
