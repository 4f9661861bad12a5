/*
 * Button that buys the no-ads product through SIS.IAPManager and hides itself once that product is
 * owned. Start hides the button if the database already records the purchase, then subscribes to
 * four IAP events. The request-sent handler shows the loading screen, and the processed and failed
 * handlers hide it. The success handler dispatches the RemoveAds message and shows a confirmation
 * panel whose close action deactivates the button.
 */
using UnityEngine;

public class NoAdsButton : UIButtonOnClickAction
{
    private void Start()
    {
        // If we already own this IAP, then no sense letting 'em see this.
        if (SIS.DBManager.isPurchased(BBZ_IAPKeys.NoAds))
        {
            gameObject.SetActive(false);
        }

        // These subscriptions still run when the button was just deactivated above, because
        // SetActive(false) does not end Start.
        SIS.IAPManager.purchaseSucceededEvent += HandlePurchaseSuccessEvent;
        SIS.IAPManager.purchaseFailedEvent += HandlePurchaseFailed;
        SIS.IAPManager.purchaseRequestSent += HandlePurchaseRequestSent;
        SIS.IAPManager.purchaseProcessed += HandlePurchaseProcessedEvent;
    }

    protected override void HandleOnClickEvent()
    {
        SIS.IAPManager.PurchaseProduct(BBZ_IAPKeys.NoAds);
    }

    private void HandlePurchaseRequestSent(string productId)
    {
        if (!productId.Equals(BBZ_IAPKeys.NoAds))
            return;

        Debug.Log("Purchase Request Sent!");

        DoozyUI.UIManager.Instance.ShowLoadingScreen();
    }

    private void HandlePurchaseFailed(string error)
    {
        // Unlike the other handlers, this one has no product check, so any failed purchase hides
        // the loading screen and shows the cancel message.
        DoozyUI.UIManager.Instance.HideLoadingScreen();

        DoozyUI.UIManager.Instance.ShowInfoPanel("The purchase was canceled.", animateCloseButton: false);
    }

    private void HandlePurchaseProcessedEvent(string productId)
    {
        if (!productId.Equals(BBZ_IAPKeys.NoAds))
            return;

        Debug.Log("Processed Purchase!");

        DoozyUI.UIManager.Instance.HideLoadingScreen();
    }

    private void HandlePurchaseSuccessEvent(string productId)
    {
        if (!productId.Equals(BBZ_IAPKeys.NoAds))
            return;

        com.ootii.Messages.MessageDispatcher.SendMessage(BBZ_Messages.RemoveAds, 0f);

        DoozyUI.UIManager.Instance.ShowInfoPanel("Advertisements removed!", true, () => gameObject.SetActive(false));
    }
}
