using SELSAVIO.I18N;
using UnityEngine;

public static class Utils
{
    /// <summary>The left-to-right mark that keeps a number in place inside right-to-left text.</summary>
    public const string LeftToRightString = "\u200E";

    public static void enabledButton(UIButton button)
    {
        button.isEnabled = true;
    }

    public static void disabledButton(UIButton button)
    {
        button.isEnabled = false;
    }

    public static string getPropertyName(int propertyId)
    {
        return I18n.T("property." + propertyId + ".name");
    }

    public static int floorToInt(float value)
    {
        return Mathf.FloorToInt(value);
    }

    /// <summary>The gold after the player's gold cost bonuses (negative ones are discounts).</summary>
    public static float getDiscountGold(float gold)
    {
        return PropertyProxy.Instance.GetProperty(PropertyConstants.GOLD_COST, gold);
    }

    /// <summary>The gold worth of an amount of a resource, such as "Time" in seconds.</summary>
    public static float res2Gold(string resType, int amount)
    {
        return amount * GameConfigGDS.res_gold_rate[resType];
    }

    /// <summary>"[{1,2},{3,4}]" as the JSON array "[[1,2],[3,4]]".</summary>
    public static string ParseCSVArray(string text)
    {
        return text.Replace('{', '[').Replace('}', ']');
    }
}
