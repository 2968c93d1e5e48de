/*
 * Supplies local-clock helpers and fixed build indices for the game's scenes.
 */
using System;

public class DateTimeHelper
{
    public static int TimeEndOfDay()
    {
        DateTime timeRemote = GetTimeNow();
        DateTime timeEnd = new DateTime(timeRemote.Year, timeRemote.Month, timeRemote.Day, 23, 59, 59);
        // For example, at 23:00:00 the span to 23:59:59 is 3599 seconds. In the final second the
        // negative fraction truncates to 0.
        TimeSpan endTime = timeEnd - timeRemote;
        return (int)endTime.TotalSeconds;
    }

    public static DateTime GetTimeNow()
    {
        return DateTime.Now;
    }

    public static DateTime GetTimeNow(long ticks)
    {
        // Builds a DateTime directly from raw ticks, with kind Unspecified.
        return new DateTime(ticks);
    }
}


public class SceneIndex
{
    public static int BootScene = 0;
    public static int EmptyScene = 1;
    public static int MainScene = 2;
    public static int Battle = 3;
}
