/// <summary>
/// Told each time an IContentPage changes its current page.
/// </summary>
public interface IContentPageObserver
{
    void OnCurrentPageChanged(IContentPage contentPage);
}
