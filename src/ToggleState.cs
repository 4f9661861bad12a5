/// <summary>
/// The two states of an IToggleable.
/// </summary>
public enum ToggleState
{
    Off,
    On
}
