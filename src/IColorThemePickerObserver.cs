/// <summary>
/// Told each time an IColorThemePicker selects a colour theme.
/// </summary>
public interface IColorThemePickerObserver
{
    void OnColorThemeSelected(IColorThemePicker colorTheme);
}
