using UnityEngine;

/// <summary>
/// Buys items with the player's beat coins; owned items are kept in prefs by Id with the
/// BBZ_Purchased_ prefix.
/// </summary>
public class BBZ_PurchaseMaker : MonoBehaviour, IPurchaseMaker, IPlayerComponent
{
    private const string PurchasedPrefPrefix = "BBZ_Purchased_";
    private const string ConsumableName = "beat_coins";

    private ObservablePrefDictionary<ObservablePrefBool, bool> _purchasedItems;

    public SBB_Player Player { get; set; }

    private void Awake()
    {
        _purchasedItems = new ObservablePrefDictionary<ObservablePrefBool, bool>(PurchasedPrefPrefix);
        Singleton<SBB_Player>.Instance.AddPlayerComponent(this);
    }

    /// <summary>
    /// Without an item or enough coins nothing is spent and no observer is told.
    /// </summary>
    public IPurchaseData MakePurchase(IPurchaseItem item)
    {
        var coins = Player.TotalCollectedBeats;
        if (item == null || item.Price > coins.Value)
            return new PurchaseData(false, item);

        coins.Value -= item.Price;
        _purchasedItems[item.Id].Value = true;
        BBZ_Analytics.Instance.ConsumableSpent(ConsumableName, item.Price, coins.Value, item.Id);

        var purchaseData = new PurchaseData(true, item);
        OnPurchaseMade(purchaseData);
        return purchaseData;
    }

    public bool HasPurchasedItem(IPurchaseItem item)
    {
        return item != null && _purchasedItems[item.Id].Value;
    }

    #region observer pattern
    private delegate void PurchaseEvent(IPurchaseData purchaseData);
    private event PurchaseEvent PurchaseMade;

    public void AddObserver(IPurchaseMakerObserver observer)
    {
        PurchaseMade += observer.OnPurchaseMade;
    }

    public void RemoveObserver(IPurchaseMakerObserver observer)
    {
        PurchaseMade -= observer.OnPurchaseMade;
    }

    protected virtual void OnPurchaseMade(IPurchaseData purchaseData)
    {
        if (PurchaseMade != null)
            PurchaseMade(purchaseData);
    }
    #endregion
}
