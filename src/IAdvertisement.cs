/// <summary>
/// An advertisement that can be shown once it is ready.
/// </summary>
public interface IAdvertisement
{
    bool IsReady { get; }
    void Show();
}
