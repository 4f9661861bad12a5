/*
 * Holds the player's current character and tells registered observers whenever a character is
 * selected. Awake registers the selector with the SBB_Player singleton, so that player must
 * already exist, and then picks the database's first character; an empty list leaves the selection
 * null.
 */
using System.Linq;
using UnityEngine;

/// <summary>
/// Keeps the player's selected character, starting with the first one in the character database.
/// </summary>
public class BBZ_CharacterSelector : MonoBehaviour, ICharacterSelector, IPlayerComponent
{
    public SBB_Player Player { get; set; }
    public Character SelectedCharacter { get; protected set; }

    private void Awake()
    {
        Singleton<SBB_Player>.Instance.AddPlayerComponent(this);
        SelectedCharacter = ScriptableObjectSingleton<CharacterDatabase>.Instance.CharacterList.FirstOrDefault();
    }

    public void SelectCharacter(Character character)
    {
        // The observers are notified even when the same character is selected again.
        SelectedCharacter = character;
        OnCharacterSelected(this);
    }

    #region observer pattern
    private delegate void CharacterSelectorEvent(ICharacterSelector selector);
    private event CharacterSelectorEvent CharacterSelected;

    public void AddObserver(ICharacterSelectorObserver observer)
    {
        // Adding the same observer twice subscribes it twice, so it is called twice per selection.
        CharacterSelected += observer.OnCharacterSelected;
    }

    public void RemoveObserver(ICharacterSelectorObserver observer)
    {
        CharacterSelected -= observer.OnCharacterSelected;
    }

    protected virtual void OnCharacterSelected(ICharacterSelector selector)
    {
        // With no subscribers the event is null, so the check skips the call.
        if (CharacterSelected != null)
            CharacterSelected(selector);
    }
    #endregion
}
