using System;

/// <summary>
/// Right-to-left text for labels that do not turn it themselves.
/// </summary>
public static class GKRTL
{
    public static string Convert(string text)
    {
        char[] chars = text.ToCharArray();
        Array.Reverse(chars);
        return new string(chars);
    }
}
