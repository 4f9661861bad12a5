using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Determines if a purchase test passes, and if so, selects a ColorTheme
/// The purchase test will be based on whether the user already owns this ColorTheme, or
/// if they have enough Tokens to complete a Token purchase, which will add this ColorTheme to their libary if successful.
/// The colortheme will be chosen here using this classes' IColorThemePicker reference.
/// </summary>
public class ColorThemeGateButton : PurchaseGateButton
{
    [SerializeField]
    private Image[] _colorThemeImages;
    [SerializeField]
    private Text _priceLabel;

    public ColorTheme ColorThemeToLoad { get { return ItemToBuy as ColorTheme; } }

    protected override void OnPurchaseTestPassed()
    {
        SelectColorTheme(ColorThemeToLoad);
    }

    private void SelectColorTheme(ColorTheme colorTheme)
    {
        var colorThemePicker = SBB_Player.Instance.GetPlayerComponent<IColorThemePicker>();
        colorThemePicker.SelectColorTheme(colorTheme);
    }

    protected override void OnGateButtonLocked()
    {
        ShowThemeColors(false);
        ShowPriceLabel(true);
    }

    protected override void OnGateButtonUnlocked()
    {
        ShowThemeColors(true);
        ShowPriceLabel(false);
    }

    private void ShowPriceLabel(bool show)
    {
        _priceLabel.text = show ? ColorThemeToLoad.Price.ToString() : string.Empty;
    }

    private void ShowThemeColors(bool show)
    {
        // The image array must have at least as many entries as the theme has colours.
        for(int i = 0; i < ColorThemeToLoad.Size; i++)
        {
            // A locked theme shows black swatches in place of its colours.
            _colorThemeImages[i].color = show ? ColorThemeToLoad[i] : Color.black;
        }
    }
}
