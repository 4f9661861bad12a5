/// <summary>
/// The outcome of one purchase attempt.
/// </summary>
public interface IPurchaseData
{
    bool PurchaseWasSuccessful { get; }
    IPurchaseItem PurchaseItem { get; }
}
