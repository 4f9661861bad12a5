/// <summary>
/// Told about every purchase an IPurchaseMaker makes.
/// </summary>
public interface IPurchaseMakerObserver
{
    void OnPurchaseMade(IPurchaseData purchaseData);
}
