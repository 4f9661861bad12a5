/// <summary>
/// Holds the colour theme the player has chosen.
/// </summary>
public interface IColorThemePicker : IObservable<IColorThemePickerObserver>
{
    ColorTheme SelectedColorTheme { get; }
    void SelectColorTheme(ColorTheme colorTheme);
}
