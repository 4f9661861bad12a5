/// <summary>
/// A component that belongs to the player; Player is set when it is added to the player.
/// </summary>
public interface IPlayerComponent
{
    SBB_Player Player { get; set; }
}
