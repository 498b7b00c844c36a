namespace MELVENIX.Sesam.Wind.InputCreator
{
    /// <summary>
    /// The ramping type written as the third value of the Sestra RAMP command
    /// (ProjectSettings.RampingType): 3 ramps the loads up linearly, 4 smoothly.
    /// </summary>
    public enum RampUpTypes
    {
        Linear = 3,
        Smooth = 4
    }
}
