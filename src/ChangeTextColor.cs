using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Updates the Text on this GameObject with the selected ColorTheme, if any
/// </summary>
[RequireComponent(typeof(Text))]
public class ChangeTextColor : ColorThemePickerObserver
{
    protected Text Text;
    [SerializeField]
    private bool _refreshOnEnable;

    private void OnEnable()
    {
        if(_refreshOnEnable)
        {
            // ColorToWatch is cast to an int and used as the index into the theme's colours.
            Text.color = SBB_Player.Instance.GetPlayerComponent<IColorThemePicker>().SelectedColorTheme[(int)ColorToWatch];
        }
    }

    protected override void Awake()
    {
        base.Awake();

        Text = GetComponent<Text>();
    }

    protected override void OnColorChanged(Color newColor)
    {
        Text.color = newColor;
    }
}
