/// <summary>
/// Told each time an IGateButton sets its state.
/// </summary>
public interface IGateButtonObserver
{
    void OnGateButtonStateChanged(IGateButton gateButton);
}
