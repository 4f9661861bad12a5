/// <summary>
/// Something that is either on or off.
/// </summary>
public interface IToggleable : IObservable<IToggleableObserver>
{
    ToggleState CurrentState { get; }
}
