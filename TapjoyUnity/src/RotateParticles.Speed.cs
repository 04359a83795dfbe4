public partial class RotateParticles
{
    /// <summary>
    /// Both public floats start at zero until something assigns them.
    /// </summary>
    public float magicParticlesRotation;
    public float mprSpeed;
}
