/*
 * Writes the selected song's name into the Text each time the object is enabled; it does not
 * update while the object stays enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectedSongText : MonoBehaviour
{
    private Text _text;
    private ISongSelector _songSelector;

    private void Awake()
    {
        _text = GetComponent<Text>();
        _songSelector = Singleton<SBB_Player>.Instance.GetPlayerComponent<ISongSelector>();
    }

    private void OnEnable()
    {
        _text.text = _songSelector.SelectedSong.Name;
    }
}
