public static class Formatter
{
    /// <summary>"HH:MM:SS", with the days before it ("2d 01:00:00") unless showDays is false.</summary>
    public static string FormatTime(int seconds, bool showDays = true)
    {
        if (seconds < 0) seconds = 0;
        int days = showDays ? seconds / 86400 : 0;
        seconds -= days * 86400;
        string time = string.Format("{0:00}:{1:00}:{2:00}", seconds / 3600, seconds / 60 % 60, seconds % 60);
        return days > 0 ? days + "d " + time : time;
    }
}
