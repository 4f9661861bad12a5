using System;

/// <summary>
/// Sends requests to show advertisements, one at a time.
/// </summary>
public class AdPlayer : Singleton<AdPlayer>
{
    public event Action<AdPlayer> OnAdRequestSent;

    public ShowAdRequest CurrentRequest { get; private set; }

    /// <summary>
    /// While the current request is not done, no new one is sent; a done request with its status
    /// is returned instead.
    /// </summary>
    public IRequest SendShowAdRequest(IAdvertisement advertisement)
    {
        if (CurrentRequest != null && !CurrentRequest.IsDone)
            return new DummyRequest(CurrentRequest.Status);

        CurrentRequest = new ShowAdRequest(advertisement);
        if (OnAdRequestSent != null)
            OnAdRequestSent(this);

        CurrentRequest.SendRequest();
        return CurrentRequest;
    }
}
