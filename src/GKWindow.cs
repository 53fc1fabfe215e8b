using System;
using UnityEngine;

/// <summary>
/// A dialog's frame: its title and close button around one content.
/// </summary>
public class GKWindow : MonoBehaviour
{
    public UILabel title;
    public UIButton btnClose;

    /// <summary>When set, the close button calls this instead of closing.</summary>
    public Action OnCustomCloseHandler;

    public void SetTitle(string text)
    {
        title.text = text;
    }

    public void OnClickClose()
    {
        if (OnCustomCloseHandler != null) OnCustomCloseHandler();
        else CloseWindow();
    }

    public void CloseWindow()
    {
        Destroy(gameObject);
    }
}
