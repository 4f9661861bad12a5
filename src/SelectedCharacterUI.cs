/*
 * Keeps the Image's sprite equal to the player's selected character. Start registers it as a
 * character-selector observer and shows the current selection, and each later selection swaps the
 * sprite.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class SelectedCharacterUI : MonoBehaviour, ICharacterSelectorObserver
{
    private Image _image;

    private void Start()
    {
        _image = GetComponent<Image>();

        var characterSelector = Singleton<SBB_Player>.Instance.GetPlayerComponent<ICharacterSelector>();
        characterSelector.AddObserver(this);

        // Set here because the observer hears only about selections made after it registers.
        _image.sprite = characterSelector.SelectedCharacter.CharacterSprite;
    }

    public void OnCharacterSelected(ICharacterSelector selector)
    {
        _image.sprite = selector.SelectedCharacter.CharacterSprite;
    }
}
