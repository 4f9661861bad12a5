/*
 * A text label showing a song name: the selected song at Start, then the first item of the current
 * group each time the observed content page changes.
 */
using System.Linq.Expressions;
using FullInspector;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class CurrentSongPageText : BaseBehavior, IContentPageObserver
{
    [SerializeField]
    private IContentPage _songContentPage;
    private Text _textContainer;

    protected override void Awake() {
        base.Awake();
        _textContainer = GetComponent<Text>();
        _songContentPage.AddObserver(this);
    }

    private void Start() {
        _textContainer.text = Singleton<SBB_Player>.Instance.GetPlayerComponent<ISongSelector>().SelectedSong.Name;
    }

    public void OnCurrentPageChanged(IContentPage contentPage) {
        // Assumes the observed page is a PurchaseItemContentPage; any other page type makes this
        // cast throw.
        var simpleContentPage = (PurchaseItemContentPage) contentPage;

        var song = simpleContentPage.CurrentGroup[0] as SBB_Song;

        // If the first item is not a song, the label keeps its previous text.
        if (song == null) return;

        _textContainer.text = song.Name;
    }
}
