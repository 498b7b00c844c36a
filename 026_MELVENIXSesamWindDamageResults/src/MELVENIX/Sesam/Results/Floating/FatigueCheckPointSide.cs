namespace MELVENIX.Sesam.Results.Floating
{
    /// <summary>
    /// The side of a plate that a fatigue checkpoint is on; None for beams.
    /// </summary>
    public enum FatigueCheckPointSide
    {
        None,
        Top,
        Bottom
    }
}
