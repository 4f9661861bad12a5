/// <summary>
/// Told each time an ICharacterSelector selects a character.
/// </summary>
public interface ICharacterSelectorObserver
{
    void OnCharacterSelected(ICharacterSelector selector);
}
