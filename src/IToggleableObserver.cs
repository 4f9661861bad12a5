/// <summary>
/// Told each time an IToggleable sets its state.
/// </summary>
public interface IToggleableObserver
{
    void OnToggle(IToggleable toggle);
}
