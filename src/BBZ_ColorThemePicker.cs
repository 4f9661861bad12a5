using System.Linq;
using UnityEngine;

/// <summary>
/// Keeps the player's selected colour theme, starting with the first one in the themes database.
/// </summary>
public class BBZ_ColorThemePicker : MonoBehaviour, IColorThemePicker, IPlayerComponent
{
    public SBB_Player Player { get; set; }
    public ColorTheme SelectedColorTheme { get; protected set; }

    private void Awake()
    {
        Singleton<SBB_Player>.Instance.AddPlayerComponent(this);
        SelectedColorTheme = ScriptableObjectSingleton<ColorThemesDatabase>.Instance.ColorThemes.FirstOrDefault();
    }

    /// <summary>
    /// Tells the observers, which have registered on their Awake, of the first theme.
    /// </summary>
    private void Start()
    {
        OnColorThemeSelected(this);
    }

    public void SelectColorTheme(ColorTheme colorTheme)
    {
        SelectedColorTheme = colorTheme;
        OnColorThemeSelected(this);
    }

    #region observer pattern
    private delegate void ColorThemePickerEvent(IColorThemePicker picker);
    private event ColorThemePickerEvent ColorThemeSelected;

    public void AddObserver(IColorThemePickerObserver observer)
    {
        ColorThemeSelected += observer.OnColorThemeSelected;
    }

    public void RemoveObserver(IColorThemePickerObserver observer)
    {
        ColorThemeSelected -= observer.OnColorThemeSelected;
    }

    protected virtual void OnColorThemeSelected(IColorThemePicker picker)
    {
        if (ColorThemeSelected != null)
            ColorThemeSelected(picker);
    }
    #endregion
}
