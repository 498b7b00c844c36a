namespace MELVENIX.Sesam.Wind.Common
{
    /// <summary>
    /// How the program was started: the GUI or one of the command-line styles.
    /// </summary>
    public enum AppStyle
    {
        GUI,
        DOS,
        DOSBLADED,
        DOSCLOUD,
        DoSAndCloud,
        Local,
        Normal,
        Sesam,
        SesamWindExtensions
    }
}
