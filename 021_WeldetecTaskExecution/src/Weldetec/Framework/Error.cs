/*
 * Defines the framework exception and a static helper that turns errors into exceptions and ranks
 * log levels as integers for threshold checks.
 */
namespace Weldetec.Framework
{
  using System;
  using Weldetec.TaskExecution;

  public class WeldetecException : Exception
  {
    public WeldetecException(string message)
      : base(message)
    {
    }
  }

  public class ErrorHandler
  {
    private static LogLevel minTraceLevel = LogLevel.Off;

    private static int minLevel = NumericLevel(LogLevel.Error);
    private static readonly int offLevel = NumericLevel(LogLevel.Off);
    private static readonly int errorLevel = NumericLevel(LogLevel.Error);
    private static readonly int warningLevel = NumericLevel(LogLevel.Warning);
    private static readonly int infoLevel = NumericLevel(LogLevel.Info);
    private static readonly int verboseLevel = NumericLevel(LogLevel.Verbose);

    public static LogLevel MinimumTraceLevel
    {
      get { return minTraceLevel; }
      set { minTraceLevel = value; }
    }

    public static void Error(string msg)
    {
      var s = String.Format("ERROR: {0}", msg);
      // Error never returns normally: it always throws, with "ERROR: " prepended to the message.
      throw new WeldetecException(s);
    }

    public static void Warning(string msg)
    {
    }

    public static void Info(string msg)
    {
    }

    private static bool DoTrace(LogLevel level)
    {
      // With minLevel at Error (3), Warning (2) gives false and Off (4) gives true.
      return NumericLevel(level) >= minLevel;
    }

    /// <summary>
    /// The levels are ordered Verbose 0, Info 1, Warning 2, Error 3, Off 4. Any value not listed
    /// maps to 0, the same as Verbose.
    /// </summary>
    public static int NumericLevel(LogLevel level)
    {
      var result = 0;
      switch (level)
      {
      case LogLevel.Verbose:
        result = 0;
        break;
      case LogLevel.Info:
        result = 1;
        break;
      case LogLevel.Warning:
        result = 2;
        break;
      case LogLevel.Error:
        result = 3;
        break;
      case LogLevel.Off:
        result = 4;
        break;
      }
      return result;
    }
  }
}
