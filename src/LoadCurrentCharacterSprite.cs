/*
 * Shows the selected character's sprite on the attached SpriteRenderer. It is set once in Awake
 * and then updated on every selection through the observer callback.
 */
using UnityEngine;

public class LoadCurrentCharacterSprite : MonoBehaviour, ICharacterSelectorObserver {
    private SpriteRenderer _spriteRenderer;

    private void Awake() {
        // Needs a SpriteRenderer on the same object; without one, the sprite assignments below
        // throw.
        _spriteRenderer = GetComponent<SpriteRenderer>();
        var selector = Singleton<SBB_Player>.Instance.GetPlayerComponent<ICharacterSelector>();
        selector.AddObserver(this);
        _spriteRenderer.sprite = selector.SelectedCharacter.CharacterSprite;
    }

    public void OnCharacterSelected(ICharacterSelector selector) {
        _spriteRenderer.sprite = selector.SelectedCharacter.CharacterSprite;
    }
}
