using SELSAVIO.Net;
using UnityEngine;

/// <summary>
/// The settings view that binds the account to another sign-in.
/// </summary>
public class SettingsAccountBindView : MonoBehaviour
{
    public const string INDICATOR = "ACCOUNTBIND_INDICATOR";

    public void HIdeDialogIndicator()
    {
        NetIndicatorManager.Instance.HIdeCustomIndicator(INDICATOR, null);
    }
}
