using UnityEngine;

/// <summary>
/// Gives the one T asset through Instance, loaded from Resources under the type's name.
/// </summary>
public class ScriptableObjectSingleton<T> : ScriptableObject where T : ScriptableObject
{
    private static T _instance;

    public static T Instance
    {
        get
        {
            if (!_instance)
            {
                _instance = Resources.Load<T>(typeof(T).Name);
            }
            return _instance;
        }
    }
}
