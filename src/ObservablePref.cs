using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Persistent Observable using PlayerPrefs
/// Loads data from playerprefs instantly and saves data any variable has been changed
/// </summary>
public abstract class ObservablePref<T> : Observable<T>
{
    protected string key; // The key of the variable, stored in PlayerPrefs
    protected T defaultValue; // The variable is reseted to its default value if we cannot find it in PlayerPrefs

    protected abstract void LoadPref();
    protected abstract void SavePref();

    /// <summary>
    /// Leaves key unset. Initialize must run before use, as ObservablePrefDictionary does right
    /// after new().
    /// </summary>
    protected ObservablePref()
    {
        // for ease of use at ObservablePrefDictionary
    }

    protected ObservablePref(string key, T defaultValue = default(T))
    {
        Initialize(key, defaultValue);
    }

    /// <summary>
    /// Do not use this constructor, only use when you cannot use variable initializer
    /// </summary>
    /// <param name="key">Playerprefs key</param>
    /// <param name="defaultValue">Default value</param>
    public void Initialize(string key, T defaultValue = default(T))
    {
        this.key = key;
        this.defaultValue = defaultValue;
        // Load runs before the save handler is attached, so the loaded value is not written
        // straight back. Calling Initialize twice attaches SavePref twice.
        LoadPref();
        // Every change writes and flushes PlayerPrefs, so frequent changes mean frequent disk
        // writes.
        OnValueChanged += SavePref;
    }

    /// <summary>
    /// Triggers save
    /// </summary>
    public void Save()
    {
        SavePref();
    }
}


/// <summary>
/// Persistent Observable Int using PlayerPrefs
/// Loads data from playerprefs instantly and saves data any variable has been changed
/// </summary>
public class ObservablePrefInt : ObservablePref<int>
{
    public ObservablePrefInt() : base()
    {
    }

    public ObservablePrefInt(string key, int defaultValue = 0) : base(key, defaultValue)
    {
    }

    protected override void LoadPref()
    {
        value = PlayerPrefs.GetInt(key, defaultValue);
    }

    protected override void SavePref()
    {
        PlayerPrefs.SetInt(key, value);
        PlayerPrefs.Save();
    }

    // implicit cast & operator don't work with superclasses (=
}


/// <summary>
/// Persistent Observable Bool using PlayerPrefs
/// Loads data from playerprefs instantly and saves data any variable has been changed
/// </summary>
public class ObservablePrefBool : ObservablePref<bool>
{
    public ObservablePrefBool() : base()
    {
    }

    public ObservablePrefBool(string key, bool defaultValue = false) : base(key, defaultValue)
    {
    }

    protected override void LoadPref()
    {
        // The flag is stored as 1 or 0. Any stored integer other than 1 reads as false.
        value = PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) == 1;
    }

    protected override void SavePref()
    {
        PlayerPrefs.SetInt(key, value ? 1 : 0);
        PlayerPrefs.Save();
    }

    // implicit cast & operator don't work with superclasses (=
}


/// <summary>
/// Persistent Observable Float using PlayerPrefs
/// Loads data from playerprefs instantly and saves data any variable has been changed
/// </summary>
public class ObservablePrefFloat : ObservablePref<float>
{
    public ObservablePrefFloat() : base()
    {
    }

    public ObservablePrefFloat(string key, float defaultValue = 0.0f) : base(key, defaultValue)
    {
    }

    protected override void LoadPref()
    {
        value = PlayerPrefs.GetFloat(key, defaultValue);
    }

    protected override void SavePref()
    {
        PlayerPrefs.SetFloat(key, value);
        PlayerPrefs.Save();
    }

    // implicit cast & operator don't work with superclasses (=
}


/// <summary>
/// Persistent Observable String using PlayerPrefs
/// Loads data from playerprefs instantly and saves data any variable has been changed
/// </summary>
public class ObservablePrefString : ObservablePref<string>
{
    public ObservablePrefString() : base()
    {
    }

    public ObservablePrefString(string key, string defaultValue = null) : base(key, defaultValue)
    {
    }

    protected override void LoadPref()
    {
        // The default may be null when no default is given.
        value = PlayerPrefs.GetString(key, defaultValue);
    }

    protected override void SavePref()
    {
        PlayerPrefs.SetString(key, value);
        PlayerPrefs.Save();
    }

    // implicit cast & operator don't work with superclasses (=
}


/// <summary>
/// Persistent Observable DateTime without PlayerPrefs
/// </summary>
public class ObservablePrefDateTime : ObservablePref<DateTime>
{
    public ObservablePrefDateTime() : base()
    {
    }

    public ObservablePrefDateTime(string key, DateTime defaultValue = new DateTime()) : base(key, defaultValue)
    {
    }

    protected override void LoadPref()
    {
    }

    protected override void SavePref()
    {
    }

    // implicit cast & operator don't work with superclasses (=
}


/// <summary>
/// Persistent Observable Enums using PlayerPrefs
/// </summary>
public class ObservablePrefEnum<T> : ObservablePref<T> where T : struct, IConvertible
{
    public ObservablePrefEnum() : base()
    {
    }

    public ObservablePrefEnum(string key, T defaultValue = default(T)) : base(key, defaultValue)
    {
    }

    protected override void LoadPref()
    {
        try
        {
            // Enums are stored by member name. A stored name that no longer parses, such as a
            // renamed member, makes Enum.Parse throw, which falls back to the default.
            value = (T)Enum.Parse(typeof(T), PlayerPrefs.GetString(key, defaultValue.ToString()));
        }
        catch
        {
            value = defaultValue;
        }
    }

    protected override void SavePref()
    {
        PlayerPrefs.SetString(key, value.ToString());
        PlayerPrefs.Save();
    }

    // implicit cast & operator don't work with superclasses (=
}


/// <summary>
/// Dictionary with ObservablePref
/// </summary>
/// <typeparam name="TObservable">The type of the observable</typeparam>
/// <typeparam name="TValue">The type of the variable</typeparam>
public class ObservablePrefDictionary<TObservable, TValue> where TObservable : ObservablePref<TValue>, new()
{
    protected Dictionary<string, TObservable> values;
    protected string keyPrefix;
    protected TValue defaultValue;


    public ObservablePrefDictionary(string keyPrefix, TValue defaultValue = default(TValue))
    {
        values = new Dictionary<string, TObservable>();
        this.keyPrefix = keyPrefix;
        this.defaultValue = defaultValue;
    }

    public TObservable this[string key]
    {
        get
        {
            // The prefix is part of the cached and stored key. For example, prefix "level_" and
            // key "3" give "level_3".
            key = keyPrefix + key;

            TObservable observable;

            // Repeated lookups return the same instance, so each key has one observable and one
            // save handler.
            if (values.TryGetValue(key, out observable))
                return observable;

            // Constructed without arguments because of the new() constraint, then bound to its
            // key.
            observable = new TObservable();
            observable.Initialize(key, defaultValue);
            values.Add(key, observable);

            return observable;
        }
    }
}
