/// <summary>
/// Tempo groups that songs are sorted into.
/// </summary>
public enum BPMGroups
{
    Slow,
    Medium,
    Fast
}
