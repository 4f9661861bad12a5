/// <summary>
/// Request that counts as finished from the moment it is built and reports whatever status it was
/// given; observers are accepted but never stored or notified.
/// </summary>
public class DummyRequest : IRequest, IObservable<IRequestObserver>
{
    #region PROPERTIES

    public ERequestStatus Status { get; protected set; }
    public bool IsDone { get { return true; } }

    #endregion PROPERTIES

    #region CONSTRUCTOR

    public DummyRequest(ERequestStatus status)
    {
        Status = status;
    }

    #endregion CONSTRUCTOR

    #region OBSERVER PATTERN

    public void AddObserver(IRequestObserver observer)
    {

    }

    public void RemoveObserver(IRequestObserver observer)
    {

    }

    #endregion OBSERVER PATTERN
}
