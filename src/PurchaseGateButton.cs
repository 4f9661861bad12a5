/*
 * Base for buttons that gate an action behind an in-app purchase. SetDataItem assigns the item and
 * computes the first state. A click either starts a purchase for a locked item or calls
 * OnPurchaseTestPassed for an unlocked one, then re-reads the state. Every state change runs the
 * Locked or Unlocked hook for subclasses and then notifies IGateButtonObserver listeners. Awake
 * registers with the player's purchase maker, whose notifications about ItemToBuy unlock the
 * button.
 */
using UnityEngine;

public enum GateButtonState
{
    Locked = 0,
    Unlocked = 1
}

public abstract class PurchaseGateButton : UIButtonOnClickAction, IPurchaseMakerObserver, IDataItemVisualizer<IPurchaseItem>, IGateButton, IObservable<IGateButtonObserver>
{
    public IPurchaseMaker Buyer { get; protected set; }
    public IPurchaseItem ItemToBuy { get; protected set; }
    public GateButtonState GateButtonState { get; protected set; }

    private bool ItemIsFree
    {
        // A price of 0 or below counts as free, so such an item is unlocked without any purchase
        // record; ItemToBuy must already be set or reading Price fails.
        get { return ItemToBuy.Price <= 0; }
    }

    protected bool ItemIsUnlocked
    {
        get { return ItemIsFree || Buyer.HasPurchasedItem(ItemToBuy); }
    }

    protected override void Awake()
    {
        base.Awake();

        Buyer = Singleton<SBB_Player>.Instance.GetPlayerComponent<IPurchaseMaker>();
        Buyer.AddObserver(this);
    }

    protected override void HandleOnClickEvent()
    {
        if (!ItemIsUnlocked)
        {
            Buyer.MakePurchase(ItemToBuy);
        }
        else
        {
            OnPurchaseTestPassed();
        }

        // This re-reads HasPurchasedItem right after MakePurchase; a purchase that completes later
        // reaches the button through OnPurchaseMade.
        RefreshButtonState();
    }

    protected virtual void OnPurchaseTestPassed()
    {
    }

    public void OnPurchaseMade(IPurchaseData purchaseData)
    {
        // Notifications about other items are ignored.
        if (!purchaseData.PurchaseItem.Equals(ItemToBuy))
            return;

        SetButtonState(GateButtonState.Unlocked);
    }

    public virtual void SetDataItem(IPurchaseItem item)
    {
        // SetDataItem sets the item before the state is computed and before the OnInitialized hook
        // runs, so subclasses see a valid ItemToBuy there.
        ItemToBuy = item;
        RefreshButtonState();

        OnInitialized();
    }

    private void RefreshButtonState()
    {
        SetButtonState(ItemIsUnlocked ? GateButtonState.Unlocked : GateButtonState.Locked);
    }

    protected virtual void OnInitialized()
    {
    }

    private void SetButtonState(GateButtonState newState)
    {
        GateButtonState = newState;

        switch (GateButtonState)
        {
            case GateButtonState.Locked:
                OnGateButtonLocked();
                break;
            case GateButtonState.Unlocked:
                OnGateButtonUnlocked();
                break;
        }

        // Observers are notified even when the new state equals the old one, for example on every
        // click of an unlocked button.
        OnButtonStateChanged(this);
    }

    protected virtual void OnGateButtonLocked()
    {
    }

    protected virtual void OnGateButtonUnlocked()
    {
    }

    public Transform Transform
    {
        get { return transform; }
    }

    #region observer pattern
    private delegate void GateButtonEvent(IGateButton gateButton);
    private event GateButtonEvent ButtonStateChanged;

    public void AddObserver(IGateButtonObserver observer)
    {
        ButtonStateChanged += observer.OnGateButtonStateChanged;
    }

    public void RemoveObserver(IGateButtonObserver observer)
    {
        ButtonStateChanged -= observer.OnGateButtonStateChanged;
    }

    protected virtual void OnButtonStateChanged(IGateButton gatebutton)
    {
        if (ButtonStateChanged != null)
            ButtonStateChanged(gatebutton);
    }
    #endregion
}
