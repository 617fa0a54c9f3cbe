/// <summary>
/// The PlayFab statistics that the achievements count.
/// </summary>
public enum StatName
{
    EnemiesKilled,
    ChestsOpened,
    LevelsCompleted
}
