// Stand-in for the console plug-in's watch call (ConsoleProDebug): only the member the game calls, written from its
// caller. Plain: the watch window does not exist here, so a watched value is not shown.

/// <summary>
/// Shows a named value in the console's watch window.
/// </summary>
public static class ConsoleProDebug
{
    public static void Watch(string name, string value)
    {
    }
}
