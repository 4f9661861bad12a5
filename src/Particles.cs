/// <summary>
/// Particle prefabs of the BBZ_InstanceFactory; the value is the prefab's index.
/// </summary>
public enum Particles
{
    ShieldParticle
}
