/// <summary>
/// Message type sent to the hero when a move misses the beat.
/// </summary>
public static class BadBeat {
    public static string ConsumedEvent = "ConsumedEvent";
}
