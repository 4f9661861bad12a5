/// <summary>
/// Event keys of a game session's life; the session is the event's sender.
/// </summary>
public static class SBB_GameSessionEvents {
    public static string SessionInitialized = "SessionInitialized";
    public static string SessionBegan = "SessionBegan";
    public static string SessionEnded = "SessionEnded";
    public static string SessionReset = "SessionReset";
}
