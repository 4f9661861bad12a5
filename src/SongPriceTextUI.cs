/*
 * Shows the price of each newly selected song in the Text through a song-selector observer
 * registered in Awake. A song that is not a purchase item leaves the previous text unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class SongPriceTextUI : MonoBehaviour, ISongSelectorObserver
{
    private Text _textContainer;

    private void Awake()
    {
        _textContainer = GetComponent<Text>();
        Singleton<SBB_Player>.Instance.GetPlayerComponent<ISongSelector>().AddObserver(this);
    }

    private void UpdateText( string text )
    {
        _textContainer.text = text;
    }

    public void OnSongSelected(ISongSelector selector)
    {
        var purchaseItem = selector.SelectedSong as IPurchaseItem;

        if (purchaseItem != null)
            UpdateText(purchaseItem.Price.ToString());
    }
}
