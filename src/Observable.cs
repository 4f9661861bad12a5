using System;

/// <summary>
/// A value that tells its listeners each time it is set.
/// </summary>
public class Observable<T>
{
    protected T value;

    public event ValueChangedEvent OnValueChanged;
    private event Action<T> ValueChanged;

    public Observable()
    {
    }

    public Observable(T value)
    {
        this.value = value;
    }

    /// <summary>
    /// Every set notifies, even when the new value equals the old one.
    /// </summary>
    public T Value
    {
        get { return value; }
        set
        {
            this.value = value;
            if (OnValueChanged != null) OnValueChanged();
            if (ValueChanged != null) ValueChanged(this.value);
        }
    }

    public void AddObserver(Action<T> observer)
    {
        ValueChanged += observer;
    }

    public void RemoveObserver(Action<T> observer)
    {
        ValueChanged -= observer;
    }

    public static implicit operator T(Observable<T> observable)
    {
        return observable.Value;
    }
}
