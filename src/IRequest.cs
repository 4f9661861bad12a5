/// <summary>
/// A request that runs over time and ends with a final status.
/// </summary>
public interface IRequest
{
    ERequestStatus Status { get; }
    bool IsDone { get; }
}
