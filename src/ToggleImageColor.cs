/*
 * Colours the Image from the IToggleable found on ToggleSource, registered in Awake. It uses
 * CurrentColor in one state and _otherColor in the other, and _invert decides which state gets
 * which colour.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class ToggleImageColor : ChangeImageColor, IToggleableObserver
{
    public GameObject ToggleSource;

    [SerializeField]
    private bool _invert;

    [SerializeField]
    private Color _otherColor;

    protected override void Awake()
    {
        base.Awake();
        ToggleSource.GetComponent<IToggleable>().AddObserver(this);
    }

    protected override void OnColorChanged(Color newColor)
    {
        if (!_invert)
        {
            base.OnColorChanged(newColor);
            return;
        }

        // With _invert set, a colour change re-applies the toggle mapping instead of the base
        // behaviour.
        OnToggle(ToggleSource.GetComponent<IToggleable>());
    }

    public void OnToggle(IToggleable toggle)
    {
        ToggleState state = toggle.CurrentState;

        // Without _invert, Off shows _otherColor and On shows CurrentColor; with _invert the two
        // are swapped.
        Image.color = !state.Equals( _invert ? ToggleState.On : ToggleState.Off ) ? CurrentColor : _otherColor;
    }
    
}
