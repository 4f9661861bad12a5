/// <summary>
/// Event keys the player's data is broadcast under.
/// </summary>
public static class SBB_PlayerEvents {
    public static string OnNewHighscore = "OnNewHighscore";
    public static string OnReceivedBeats = "OnReceivedBeats";
}
