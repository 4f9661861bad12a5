/// <summary>
/// A playable song.
/// </summary>
public interface ISong
{
    string Name { get; }
}
