/// <summary>
/// The stages of an IRequest, from created to its final status.
/// </summary>
public enum ERequestStatus
{
    WaitingToBeSent,
    AttemptingRequest,
    RequestedSuccessfully,
    RequestTimedOut
}
