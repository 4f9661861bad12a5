/// <summary>
/// Holds the character the player has chosen.
/// </summary>
public interface ICharacterSelector : IObservable<ICharacterSelectorObserver>
{
    Character SelectedCharacter { get; }
    void SelectCharacter(Character character);
}
