/*
 * Tints the required SpriteRenderer with the selected color theme's entry at index ColorToWatch.
 * Theme changes arrive through OnColorChanged. When _updateOnEnable is set, OnEnable reads the
 * player's IColorThemePicker directly, so the sprite matches the current theme after re-enabling.
 */
using FullInspector;
using UnityEngine;

/// <summary>
/// Updates the sprite on this GameObject with the selected ColorTheme, if any
/// </summary>
[RequireComponent(typeof(SpriteRenderer))]
public class ChangeSpriteColor : ColorThemePickerObserver
{
    [SerializeField]
    private bool _updateOnEnable = false;
    private SpriteRenderer _spriteRenderer;

    protected override void Awake()
    {
        base.Awake();

        _spriteRenderer = GetComponent<SpriteRenderer>();
    }

    private void OnEnable()
    {
        if(_updateOnEnable)
        {
            _spriteRenderer.color = SBB_Player.Instance.GetPlayerComponent<IColorThemePicker>().SelectedColorTheme[(int)ColorToWatch];
        }
    }

    protected override void OnColorChanged(Color newColor)
    {
        _spriteRenderer.color = newColor;
    }
}
