namespace MELVENIX.Sesam.Wind.Common
{
    /// <summary>
    /// The command in an S-file that a time specification is read from.
    /// </summary>
    public enum TimeCommandType
    {
        Calculation,
        EqdsCmd,
        WajacWaves,
        WavesChaos
    }
}
