using FullInspector;
using UnityEngine;

/// <summary>
/// Gives the scene's one T through Instance, found again whenever the cached one is gone.
/// </summary>
public class Singleton<T> : BaseBehavior where T : MonoBehaviour
{
    private static T _instance;

    public static T Instance
    {
        get
        {
            if (!_instance)
            {
                _instance = FindObjectOfType<T>();
            }
            return _instance;
        }
    }
}
