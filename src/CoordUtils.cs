/// <summary>
/// Formats a map coordinate, e.g. 3, 7 gives "X:3 Y:7".
/// </summary>
public static class CoordUtils
{
    public static string FormatCoord(int x, int y)
    {
        return "X:" + x + " Y:" + y;
    }
}
