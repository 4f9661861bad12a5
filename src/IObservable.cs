/// <summary>
/// Lets observers of type T subscribe to and unsubscribe from the implementer's changes.
/// </summary>
public interface IObservable<T>
{
    void AddObserver(T observer);
    void RemoveObserver(T observer);
}
