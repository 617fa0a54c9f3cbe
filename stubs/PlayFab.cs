// Stand-in for the PlayFab client: player data by key and statistics by name, in memory.
using System.Collections.Generic;

namespace PlayFab
{
    /// <summary>The player's data and statistics on the server.</summary>
    public static class PlayFabClientAPI
    {
        public static readonly Dictionary<string, string> userData = new Dictionary<string, string>();
        public static readonly Dictionary<string, int> statistics = new Dictionary<string, int>();
    }
}
