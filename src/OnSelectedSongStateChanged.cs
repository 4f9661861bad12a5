/*
 * Turns song-selection and purchase notifications into one of two inspector UnityEvents, locked or
 * unlocked. Awake registers it with both the player's song selector and the player's purchase
 * maker. On a selection, a song counts as locked only if it is a purchase item with a positive
 * price that has not been bought. A successful purchase of any song fires the unlocked event.
 */
using UnityEngine;
using UnityEngine.Events;

public class OnSelectedSongStateChanged : MonoBehaviour, ISongSelectorObserver, IPurchaseMakerObserver
{
    public UnityEvent IfSongLocked;
    public UnityEvent IfSongUnlocked;

    private void Awake()
    {
        Singleton<SBB_Player>
            .Instance
            .GetPlayerComponent<ISongSelector>()
            .AddObserver(this);

        Singleton<SBB_Player>
            .Instance
            .GetPlayerComponent<IPurchaseMaker>()
            .AddObserver(this);
    }

    public void OnSongSelected(ISongSelector selector)
    {
        SBB_Player player = selector.Player;
        IPurchaseMaker purchaseMaker = player.GetPlayerComponent<IPurchaseMaker>();
        IPurchaseItem song = selector.SelectedSong as IPurchaseItem;

        var hasSong = purchaseMaker.HasPurchasedItem(song);
        // A selected song that is not an IPurchaseItem leaves song null and counts as unlocked,
        // and so does an unbought song priced 0.
        var songIsLocked = !hasSong && (song != null && song.Price > 0);

        BroadcastSongLockedState(songIsLocked);
    }

    public void OnPurchaseMade(IPurchaseData purchaseData)
    {
        if (!purchaseData.PurchaseWasSuccessful)
            return;
        // The purchased song is not compared with the selected one, so buying any song fires
        // IfSongUnlocked.
        if (!(purchaseData.PurchaseItem is ISong))
            return;

        BroadcastSongLockedState(false);
    }

    private void BroadcastSongLockedState(bool songIsLocked)
    {
        if (songIsLocked && IfSongLocked != null)
        {
            IfSongLocked.Invoke();
        }

        if (!songIsLocked && IfSongUnlocked != null)
        {
            IfSongUnlocked.Invoke();
        }
    }
}
