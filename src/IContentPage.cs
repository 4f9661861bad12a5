/// <summary>
/// A paged view over a list of items.
/// </summary>
public interface IContentPage : IObservable<IContentPageObserver>
{
    int TotalPages { get; }
    int CurrentIndex { get; }
}
