namespace MELVENIX.Sesam.Wind.Common
{
    /// <summary>
    /// The wave types Wajac is run with.
    /// </summary>
    public enum WajacWaveType
    {
        Constrained,
        Regular,
        RegularOrIrregular
    }
}
