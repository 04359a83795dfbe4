/*
 * Spins the object about its Y axis at mprSpeed times magicParticlesRotation degrees per second.
 */
using UnityEngine;
[System.Serializable]
public partial class RotateParticles : MonoBehaviour
{
    public RotateParticles()
    {
        // Defaults give 10 × 1.75 = 17.5 degrees per second.
        magicParticlesRotation = 10f;
        mprSpeed = 1.75f;
    }
    public void Start() {}
    public void Update()
    {
        transform.Rotate (0,mprSpeed * magicParticlesRotation * Time.deltaTime,0);

    }
}
