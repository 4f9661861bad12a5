/// <summary>
/// Buys items for the player and remembers which ones are owned.
/// </summary>
public interface IPurchaseMaker : IObservable<IPurchaseMakerObserver>
{
    IPurchaseData MakePurchase(IPurchaseItem item);
    bool HasPurchasedItem(IPurchaseItem item);
}
