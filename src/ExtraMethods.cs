using System.Globalization;
using UnityEngine;

public static class ExtraMethods
{
    /// <summary>Puts the transform back at its parent's origin, unrotated, at scale one.</summary>
    public static void Reset(this Transform transform)
    {
        transform.localPosition = Vector3.zero;
        transform.localRotation = Quaternion.identity;
        transform.localScale = Vector3.one;
    }

    public static string FormatWithComma(this int value)
    {
        return value.ToString("N0", CultureInfo.InvariantCulture);
    }
}
