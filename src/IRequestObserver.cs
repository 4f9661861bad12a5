/// <summary>
/// Told each time an IRequest changes its status.
/// </summary>
public interface IRequestObserver
{
    void OnRequestStatusChanged(IRequest request);
}
