/*
 * Colours the Text from the IToggleable on ToggleSource, registered in Awake. The On state shows
 * _otherColor, and any other state shows CurrentColor.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent( typeof( Text ) )]
public class ToggleTextColor : ChangeTextColor, IToggleableObserver
{
    public GameObject ToggleSource;

    [SerializeField]
    private Color _otherColor;

    protected override void Awake()
    {
        base.Awake();
        ToggleSource.GetComponent<IToggleable>().AddObserver(this);
    }
    
    public void OnToggle( IToggleable toggle )
    {
        ToggleState state = toggle.CurrentState;

        Text.color = !state.Equals(ToggleState.On) ? CurrentColor : _otherColor;
    }
}
