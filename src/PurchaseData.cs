/// <summary>
/// The outcome of one purchase attempt.
/// </summary>
public class PurchaseData : IPurchaseData
{
    public bool PurchaseWasSuccessful { get; private set; }
    public IPurchaseItem PurchaseItem { get; private set; }

    public PurchaseData(bool purchaseWasSuccessful, IPurchaseItem purchaseItem)
    {
        PurchaseWasSuccessful = purchaseWasSuccessful;
        PurchaseItem = purchaseItem;
    }
}
