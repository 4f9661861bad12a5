/*
 * Hides itself on start; a click asks the IAP manager to restore purchases behind a loading
 * screen, which OnTransactionsRestored removes, confirming only on success.
 */
using UnityEngine;

public class RestorePurchasesButton : UIButtonOnClickAction
{
	void Start() {
		gameObject.SetActive(false);
	}

	void OnTransactionsRestored(bool success) {
		DoozyUI.UIManager.Instance.HideLoadingScreen();
		if (success) {
			DoozyUI.UIManager.Instance.ShowInfoPanel("Purchases restored!");
		}
	}

	protected override void HandleOnClickEvent() {
		SIS.IAPManager.PurchaseProduct (BBZ_IAPKeys.Restore);
		DoozyUI.UIManager.Instance.ShowLoadingScreen ();
	}
}
