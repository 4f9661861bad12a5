/*
 * Base class for components that react to one color slot of the selected theme. It registers with
 * the player's theme picker in Awake. On each selection it passes the watched slot's color to
 * OnColorChanged.
 */
using UnityEngine;

public class ColorThemePickerObserver : MonoBehaviour, IColorThemePickerObserver {
    public EThemeColors ColorToWatch;
    protected Color CurrentColor;

    protected virtual void Awake() {
        Singleton<SBB_Player>.Instance.GetPlayerComponent<IColorThemePicker>().AddObserver(this);
    }

    public void OnColorThemeSelected(IColorThemePicker colorTheme) {
        // The enum value is used as the list index, so the theme needs a color at that position.
        CurrentColor = colorTheme.SelectedColorTheme.Colors[(int) ColorToWatch];
        
        OnColorChanged(CurrentColor);
    }

    protected virtual void OnColorChanged(Color newColor) {}
}
