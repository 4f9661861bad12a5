/*
 * Subscribes to purchase-success events in Awake. When the no-ads product is bought, it shows an
 * info panel announcing that banners will be removed.
 */
using SIS;
using UnityEngine;

public class BBZ_IAPListener : MonoBehaviour {
    private void Awake() {
        IAPManager.purchaseSucceededEvent += HandlePurchaseSuccess;
    }

    private void HandlePurchaseSuccess(string itemId) {
        if (itemId.Equals(BBZ_IAPKeys.NoAds)) {
            DoozyUI.UIManager.Instance.ShowInfoPanel("Banner advertisements will be removed from the game!");
        }
    }
}
