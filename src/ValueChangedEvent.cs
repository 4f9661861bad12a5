/// <summary>
/// Raised when an observable value has been changed
/// </summary>
public delegate void ValueChangedEvent();

/// <summary>
/// Raised when an observable value has been changed, passing the observable
/// </summary>
public delegate void ValueChangedEvent<T>(Observable<T> value);
