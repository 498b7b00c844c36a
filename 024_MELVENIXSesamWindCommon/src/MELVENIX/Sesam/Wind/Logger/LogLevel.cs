namespace MELVENIX.Sesam.Wind.Logger
{
    /// <summary>
    /// The levels of the log, lowest first. A logger writes the messages of its level and above.
    /// </summary>
    public enum LogLevel
    {
        Debug,
        Info,
        Warn,
        Error
    }
}
