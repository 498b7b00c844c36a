namespace MELVENIX.Sesam.Wind.Helpers.File
{
    /// <summary>
    /// Checks of values read from file names.
    /// </summary>
    public static class DomainValidation
    {
        /// <summary>
        /// Sesam numbers superelements from 1; FileNames gives -1 for a file name without one.
        /// </summary>
        public static bool IsValidSuperelementNumber(int superelementNumber)
        {
            return superelementNumber >= 1;
        }
    }
}
