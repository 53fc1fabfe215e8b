/*
 * Builds an alert from its prefab under the frame manager's root, fills its labels and icon, and
 * keeps the two callbacks. Each button destroys the alert and then runs its callback.
 */
using System;
using GKClient;
using UnityEngine;

/// <summary>
/// A message box over the screens, with OK, or OK and cancel.
/// </summary>
public class GKAlert : MonoBehaviour
{
    public enum ALERT_TYPE
    {
        OK,
        OK_CANCEL
    }

    public UILabel lblTitle;
    public UILabel lblMessage;
    public UISprite icoLevel;
    public UIButton btnOK;
    public UILabel lblOK;
    public UIButton btnCancel;
    public UILabel lblCancel;

    private Action onOK;
    private Action onCancel;

    public static GKAlert Show(string message, string title, ALERT_LEVEL level, ALERT_TYPE type = ALERT_TYPE.OK, string okText = "OK",
        Action onOK = null, Action onCancel = null, string cancelText = null, NGUIText.Alignment alignment = NGUIText.Alignment.Center)
    {
        GKAlert alert = Instantiate(Resources.Load<GameObject>("Prefabs/alert")).GetComponent<GKAlert>();
        alert.name = "alert";
        alert.transform.SetParent(GKFrameManager.Instance.transform, false);
        alert.lblMessage.text = message;
        alert.lblTitle.text = title;
        // The icon sprite is named from the level in lower case, so NOTICE gives "alert_notice".
        alert.icoLevel.spriteName = "alert_" + level.ToString().ToLower();
        alert.lblOK.text = okText;
        alert.lblCancel.text = cancelText;
        // The cancel button shows only for OK_CANCEL, whatever cancelText is.
        alert.btnCancel.gameObject.SetActive(type == ALERT_TYPE.OK_CANCEL);
        alert.onOK = onOK;
        alert.onCancel = onCancel;
        return alert;
    }

    public void OnClickOK()
    {
        // Destroy takes effect at the end of the frame, so the callback below still runs.
        Destroy(gameObject);
        if (onOK != null) onOK();
    }

    public void OnClickCancel()
    {
        Destroy(gameObject);
        if (onCancel != null) onCancel();
    }
}
