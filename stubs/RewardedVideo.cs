// Stand-in for a rewarded-video ad service: videos play to their end unless a test ends one early.
using System;

namespace Ads
{
    /// <summary>Shows a rewarded video and tells whether it was watched to its end.</summary>
    public static class RewardedVideo
    {
        private static bool endNextEarly;

        public static void EndNextEarly()
        {
            endNextEarly = true;
        }

        public static bool Show()
        {
            bool watched = !endNextEarly;
            endNextEarly = false;
            Console.WriteLine(watched ? "rewarded video watched to its end" : "rewarded video ended early");
            return watched;
        }
    }
}
