namespace MELVENIX.Sesam.Wind.DamageResults
{
    /// <summary>
    /// The ultimate limit state check: beam (member) check or joint punch check.
    /// </summary>
    public enum UlsResultsCheckType
    {
        Beam,
        Punch
    }
}
