// NGUI replacement: the widgets and containers the client uses (roots, labels, sprites, textures,
// buttons, inputs, sliders, grids, panels and scroll views), with the members it calls.
using System.Collections.Generic;
using UnityEngine;

public class UIRoot : MonoBehaviour
{
    /// <summary>Every enabled root.</summary>
    public static List<UIRoot> list = new List<UIRoot>();

    void OnEnable()
    {
        list.Add(this);
    }

    void OnDisable()
    {
        list.Remove(this);
    }
}

public class UIWidget : MonoBehaviour
{
    public int width = 100;

    /// <summary>Puts the widget on whole pixels at its natural scale, keeping a mirrored side mirrored.</summary>
    public virtual void MakePixelPerfect()
    {
        Vector3 pos = transform.localPosition;
        transform.localPosition = new Vector3(Mathf.RoundToInt(pos.x), Mathf.RoundToInt(pos.y), Mathf.RoundToInt(pos.z));
        Vector3 scale = transform.localScale;
        transform.localScale = new Vector3(scale.x < 0 ? -1 : 1, scale.y < 0 ? -1 : 1, 1);
    }
}

public class UILabel : UIWidget
{
    private string m_text = string.Empty;
    /// <summary>As NGUI does, a null text is kept as an empty one.</summary>
    public string text
    {
        get { return m_text; }
        set { m_text = value ?? string.Empty; }
    }
    /// <summary>Whether the label turns its own text right to left in the Arabic build.</summary>
    public bool rtlConvert = true;
}

public class UISprite : UIWidget
{
    public string spriteName;
}

public class UITexture : UIWidget
{
    public Texture mainTexture;
}

public class UIButton : MonoBehaviour
{
    public List<EventDelegate> onClick = new List<EventDelegate>();
    public bool isEnabled = true;
    [SerializeField] private string mNormalSprite;

    /// <summary>The sprite the button shows when idle, set on its own sprite.</summary>
    public string normalSprite
    {
        get { return mNormalSprite; }
        set
        {
            mNormalSprite = value;
            UISprite sprite = GetComponent<UISprite>();
            if (sprite != null) sprite.spriteName = value;
        }
    }

    /// <summary>A click on a disabled button does nothing.</summary>
    void OnClick()
    {
        if (isEnabled && enabled) EventDelegate.Execute(onClick);
    }
}

public class UIInput : MonoBehaviour
{
    public string value = string.Empty;
}

public class UISlider : MonoBehaviour
{
    public Transform thumb;
    [SerializeField] private float mValue;

    public float value
    {
        get { return mValue; }
        set { mValue = Mathf.Clamp01(value); }
    }
}

public class UIGrid : MonoBehaviour
{
    public float cellWidth = 200f;

    public void AddChild(Transform trans)
    {
        trans.parent = transform;
    }

    /// <summary>Lays the active children out in a row of cells, in order.</summary>
    public void Reposition()
    {
        int i = 0;
        foreach (Transform child in transform)
        {
            if (child.gameObject.activeSelf) child.localPosition = new Vector3(i++ * cellWidth, 0, child.localPosition.z);
        }
    }
}

public class UIPanel : MonoBehaviour
{
    public Vector4 baseClipRegion = new Vector4(0, 0, 500, 150);
}

[RequireComponent(typeof(UIPanel))]
public class UIScrollView : MonoBehaviour
{
    public UIPanel panel
    {
        get { return GetComponent<UIPanel>(); }
    }
}

public static class NGUIText
{
    public enum Alignment
    {
        Center
    }
}
