/*
 * Buys the player's currently selected song through the player's purchase component when the
 * button is clicked, then logs whether the purchase succeeded.
 */
using UnityEngine;

public class BuySelectedSongButton : UIButtonOnClickAction {

    protected override void HandleOnClickEvent()
    {
        var player = Singleton<SBB_Player>.Instance;
        var pm = player.GetPlayerComponent<IPurchaseMaker>();
        var song = player.GetPlayerComponent<ISongSelector>().SelectedSong;
        var data = pm.MakePurchase(song as IPurchaseItem);
        Debug.Log("Purchase was succesful: " + data.PurchaseWasSuccessful);
    }
}
