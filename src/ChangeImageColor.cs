/*
 * Tints the required Image with one entry of the selected color theme. The entry is chosen by
 * ColorToWatch as an index into SelectedColorTheme. OnColorChanged applies each change reported by
 * the base observer. When _refreshOnEnable is set, OnEnable also pulls the current entry from the
 * player's picker, so a re-enabled object catches up on changes it missed.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Updates the sprite on this GameObject with the selected ColorTheme, if any
/// </summary>
[RequireComponent(typeof(Image))]
public class ChangeImageColor : ColorThemePickerObserver
{
    protected Image Image;
    [SerializeField]
    private bool _refreshOnEnable;

    private void OnEnable()
    {
        if(_refreshOnEnable)
        {
            var picker = SBB_Player.Instance.GetPlayerComponent<IColorThemePicker>();
            Image.color = picker.SelectedColorTheme[(int)ColorToWatch];
        }
    }

    protected override void Awake()
    {
        base.Awake();
        Image = GetComponent<Image>();
    }

    protected override void OnColorChanged(Color newColor)
    {
        Image.color = newColor;
    }
}
