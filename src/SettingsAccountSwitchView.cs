using SELSAVIO.Net;
using UnityEngine;

/// <summary>
/// The settings view that switches to another account.
/// </summary>
public class SettingsAccountSwitchView : MonoBehaviour
{
    public const string INDICATOR = "ACCOUNTSWITCH_INDICATOR";

    public void HIdeDialogIndicator()
    {
        NetIndicatorManager.Instance.HIdeCustomIndicator(INDICATOR, null);
    }
}
