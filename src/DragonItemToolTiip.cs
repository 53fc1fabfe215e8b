using UnityEngine;

/// <summary>
/// An icon that shows an item's name and description in a tooltip when clicked.
/// </summary>
public class DragonItemToolTiip : MonoBehaviour
{
    private string title;
    private string desc;

    public void SetData(string title, string desc)
    {
        this.title = title;
        this.desc = desc;
    }

    void OnClick()
    {
        UIItemTip.Show(title, desc, 0, transform.position, true);
    }
}
