/// <summary>
/// Track ids inside a song's Koreography, named by ToString().
/// </summary>
public enum TrackNames
{
    Beat
}
