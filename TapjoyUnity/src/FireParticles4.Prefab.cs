using UnityEngine;

public partial class FireParticles4
{
    /// <summary>
    /// The particle prefab that a click copies.
    /// </summary>
    public GameObject ParticleA;
}
