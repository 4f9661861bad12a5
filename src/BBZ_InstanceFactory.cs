using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Asset that creates instances of the game's prefabs.
/// </summary>
public class BBZ_InstanceFactory : ScriptableObjectSingleton<BBZ_InstanceFactory>
{
    /// <summary>
    /// One prefab per Particles value, at the value's index.
    /// </summary>
    [SerializeField]
    private List<GameObject> _particlePrefabs;

    public GameObject GetParticleInstance(Particles particle)
    {
        return Instantiate(_particlePrefabs[(int) particle]);
    }
}
