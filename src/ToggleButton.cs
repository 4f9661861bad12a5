/*
 * Two-state button. Each click flips CurrentState through SetState, which notifies every
 * registered IToggleableObserver with this button. SetState is public and virtual, so setting a
 * state directly also notifies observers, even when the state is unchanged.
 */
using UnityEngine;

public class ToggleButton : UIButtonOnClickAction, IToggleable, IObservable<IToggleableObserver>
{
    public ToggleState CurrentState { get; protected set; }

    public virtual void SetState(ToggleState newState)
    {
        CurrentState = newState;
        OnToggled(this);
    }

    protected override void HandleOnClickEvent()
    {
        // Any state other than On becomes On.
        SetState(CurrentState == ToggleState.On ? ToggleState.Off : ToggleState.On);
    }

    #region observer pattern
    private delegate void ToggleEvent(IToggleable toggle);
    private event ToggleEvent Toggled;

    public void AddObserver(IToggleableObserver observer)
    {
        Toggled += observer.OnToggle;
    }

    public void RemoveObserver(IToggleableObserver observer)
    {
        Toggled -= observer.OnToggle;
    }

    protected virtual void OnToggled(IToggleable toggle)
    {
        if (Toggled != null)
            Toggled(toggle);
    }
    #endregion
}
