// Stand-in for the DevToDev analytics service: keeps and prints each event and counter change.
using System;
using System.Collections.Generic;

namespace DevToDev
{
    /// <summary>The analytics service's events and counter changes.</summary>
    public static class Analytics
    {
        public static readonly List<string> events = new List<string>();

        public static void CustomEvent(string eventName)
        {
            events.Add(eventName);
            Console.WriteLine("analytics: " + eventName);
        }

        public static void Increment(string counter, int amount)
        {
            CustomEvent(counter + " +" + amount);
        }
    }
}
