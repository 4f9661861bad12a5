/*
 * Relays a toggle source's state changes to inspector UnityEvents. Awake registers with the
 * IToggleable on ToggleSource, and each notification invokes OnToggleOn or OnToggleOff for the new
 * state; any other state value invokes neither.
 */
using UnityEngine;
using UnityEngine.Events;

public class ToggleSourceUnityEvents : MonoBehaviour, IToggleableObserver
{
    public GameObject ToggleSource;

    public UnityEvent OnToggleOn;
    public UnityEvent OnToggleOff;

    private void Awake()
    {
        ToggleSource.GetComponent<IToggleable>().AddObserver(this);
    }

    public void OnToggle(IToggleable toggle)
    {
        switch (toggle.CurrentState)
        {
            case ToggleState.Off:
                if (OnToggleOff != null)
                    OnToggleOff.Invoke();
                break;
            case ToggleState.On:
                if (OnToggleOn != null)
                    OnToggleOn.Invoke();
                break;
        }
    }
}
