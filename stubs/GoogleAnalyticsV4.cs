// Stand-in for the analytics plugin (not served here): prints each screen it would log.
using System;

public class GoogleAnalyticsV4
{
    public static GoogleAnalyticsV4 instance = new GoogleAnalyticsV4();

    public void LogScreen(string title)
    {
        Console.WriteLine("GoogleAnalytics: screen " + title);
    }
}
