namespace MELVENIX.Sesam.Results.Floating.Core
{
    /// <summary>
    /// The stress component whose fatigue damage is reported for a checkpoint.
    /// </summary>
    public enum DamageType
    {
        Axial,
        BendingY,
        BendingZ,
        Shear,
        Combined
    }
}
