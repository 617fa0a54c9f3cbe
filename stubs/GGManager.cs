// Stand-in for GGManager, a publishing/ad SDK not of this project: prints its log and ads.
using System;

/// <summary>The publishing SDK's log and ads.</summary>
public static class GGManager
{
    public static void Log(string message)
    {
        Console.WriteLine("log: " + message);
    }

    public static void showAD(int type)
    {
        Console.WriteLine("ad shown: type " + type);
    }
}
