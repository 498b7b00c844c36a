namespace MELVENIX.Sesam.Wind.Common
{
    /// <summary>
    /// Characters that file names and messages are checked for, as strings.
    /// </summary>
    public static class Characters
    {
        public const string Space = " ";

        public const string Period = ".";
    }
}
