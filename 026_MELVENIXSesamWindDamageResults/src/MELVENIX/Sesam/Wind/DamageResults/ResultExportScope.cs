namespace MELVENIX.Sesam.Wind.DamageResults
{
    /// <summary>
    /// Which fatigue results are exported.
    /// </summary>
    public enum ResultExportScope
    {
        All,
        OnlyFlsWothPositiveDamage
    }
}
