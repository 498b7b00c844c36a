using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;

namespace GALDALOR.Sesam.Commons.IO
{
  /// <summary>
  ///   Common code for writing LIS files by Sesam programs.
  /// </summary>
  public class LisWriter : StreamWriter
  {
    #region Public Constructors

    /// <summary>
    ///   Initializes a new instance of the <see cref="LisWriter" /> class
    ///   using the specified path and default encoding and buffer size.
    /// </summary>
    /// <param name="path">The complete path where the file is to be created.</param>
    /// <exception cref="T:System.ArgumentNullException">Path is null, empty, or consists only of white space characters.</exception>
    /// <exception cref="T:System.ArgumentException">Path is an empty string (""), or contains one or more invalid characters.</exception>
    public LisWriter(string path)
      : base(path)
    {
      // Both constructors must call this so that the start time is recorded and the execution time
      // is written when the writer is disposed.
      this.Initialize();
    }

    /// <summary>
    ///   Initializes a new instance of the <see cref="LisWriter" /> class
    ///   using the specified stream and options.
    /// </summary>
    /// <param name="stream">The stream to write to.</param>
    /// <exception cref="T:System.ArgumentNullException">Path is null.</exception>
    /// <exception cref="T:System.ArgumentException">Stream is not writable.</exception>
    public LisWriter(Stream stream)
      : base(stream)
    {
      this.Initialize();
    }

    #endregion

    #region Public Properties

    /// <summary>
    /// Gets the time the LisWriter was started.
    /// </summary>
    public DateTime TimeStarted
    {
      get;
      private set;
    }

    /// <summary>
    /// Gets or sets a value indicating whether the total execution time should be written when disposing the writer.
    /// </summary>
    /// <value><c>true</c> if total execution time should be written; otherwise, <c>false</c>.</value>
    public bool WriteTotalExecutionTime
    {
      get;
      set;
    }


    #endregion

    #region Public Methods

    /// <summary>
    ///   Increase indentation level.
    /// </summary>
    public void Indent()
    {
      indentation += indentationSpaces;
    }

    /// <summary>
    ///   Decrease indentation level.
    /// </summary>
    public void Unindent()
    {
      // Indentation never drops below empty. Since it starts at one level, one extra Unindent
      // removes even the initial two spaces.
      if (indentation.Length >= indentationSpaces.Length)
      {
        indentation = indentation.Substring(indentationSpaces.Length);
      }
    }

    /// <summary>
    ///   Write string without newline and flush.
    /// </summary>
    /// <param name="s">
    ///   String to write.
    /// </param>
    public void WriteFlush(string s)
    {
      this.Write(s);
      base.Flush();
    }

    /// <summary>
    /// Writes a formatted header - current indentation level is ignored.
    /// </summary>
    public void WriteHeader(string header, int level)
    {
      this.WriteLine();
      if (level == 1)
      {
        this.WriteLine(header.ToUpper());
        this.WriteLine(Repeat("=", header.Length));
      }
      else
      {
        this.WriteLine(header);
        this.WriteLine(Repeat("-", header.Length));
      }
    }

    /// <summary>
    ///   Write indentation for current indentation level
    /// </summary>
    public void WriteIndentation()
    {
      this.Write(indentation);
    }

    /// <summary>
    ///   Writes a formatted line - current indentation level is respected.
    /// </summary>
    /// <param name="s">
    ///   String to write.
    /// </param>
    public override void WriteLine(string value)
    {
      // Every WriteLine overload goes through here, so each line gets the current indentation.
      this.WriteIndentation();
      base.WriteLine(value);
    }

    /// <summary>
    ///   Writes a formatted line - current indentation level is respected.
    /// </summary>
    /// <param name="format">
    ///   String format of string to write.
    /// </param>
    /// <param name="arg">
    ///   String format parameters
    /// </param>
    public override void WriteLine(string format, params object[] arg)
    {
      // Invariant culture keeps decimal points. The replacement makes a negative zero that is
      // surrounded by spaces print as " 0 ".
      var target = string.Format(CultureInfo.InvariantCulture, format, arg).Replace(" -0 ", " 0 ");
      this.WriteLine(target);
    }

    /// <summary>
    ///   Writes a formatted line - current indentation level is respected.
    /// </summary>
    /// <param name="format">
    ///   String format of string to write.
    /// </param>
    /// <param name="arg">
    ///   String format parameters
    /// </param>
    public override void WriteLine(string format, object arg0)
    {
      var target = string.Format(CultureInfo.InvariantCulture, format, arg0).Replace(" -0 ", " 0 ");
      this.WriteLine(target);
    }

    /// <summary>
    ///   Writes a formatted line - current indentation level is respected.
    /// </summary>
    /// <param name="format">
    ///   String format of string to write.
    /// </param>
    /// <param name="arg">
    ///   String format parameters
    /// </param>
    public override void WriteLine(string format, object arg0, object arg1)
    {
      var target = string.Format(CultureInfo.InvariantCulture, format, arg0, arg1).Replace(" -0 ", " 0 ");
      this.WriteLine(target);
    }

    /// <summary>
    ///   Writes a formatted line - current indentation level is respected.
    /// </summary>
    /// <param name="format">
    ///   String format of string to write.
    /// </param>
    /// <param name="arg">
    ///   String format parameters
    /// </param>
    public override void WriteLine(string format, object arg0, object arg1, object arg2)
    {
      var target = string.Format(CultureInfo.InvariantCulture, format, arg0, arg1, arg2).Replace(" -0 ", " 0 ");
      this.WriteLine(target);
    }

    /// <summary>
    ///   Write string with newline and flush.
    /// </summary>
    /// <param name="s">
    ///   String to write.
    /// </param>
    public void WriteLineFlush(string s)
    {
      this.WriteLine(s);
      base.Flush();
    }

    /// <summary>
    ///   Split string into lines and write them. Current indentation level is respected
    ///   all lines.
    /// </summary>
    /// <param name="lines">
    ///   String with newlines. All lines will have same indentation.
    /// </param>
    public void WriteLines(string lines)
    {
      foreach (string s in lines.Split('\n'))
      {
        this.WriteIndentation();
        // base.WriteLine is called directly so the indentation is not written twice. TrimEnd also
        // removes the '\r' left over when a "\r\n" text is split on '\n'.
        base.WriteLine(s.TrimEnd());
      }
    }

    /// <summary>
    ///   Write Sesam header.
    /// </summary>
    public void WriteSesamHeader(string description)
    {
      // GetEntryAssembly is null when code is hosted from unmanaged code, for example under some
      // test runners.
      var assembly = Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly();
      WriteSesamHeader(assembly, description);
    }

    /// <summary>
    ///   Write Sesam header, using description from assembly resource.
    /// </summary>
    public void WriteSesamHeader()
    {
      WriteSesamHeader(null);
    }

    /// <summary>
    ///   Write Sesam header, using description from assembly resource.
    /// </summary>
    public void WriteSesamHeader(Assembly asm, string description)
    {
      // The assembly must be loaded from a file on disk. Release date is the file's last write
      // time, not the link time.
      var versionInfo = FileVersionInfo.GetVersionInfo(asm.Location);
      var fileInfo = new FileInfo(versionInfo.FileName);

      string productName = versionInfo.ProductName;
      if (description == null) description = versionInfo.Comments;
      string versionAndBranch = asm.GetSesamVersionString();
      DateTime fileDate = fileInfo.LastWriteTime;

      // Space out product name
      productName = productName.ToUpperInvariant();
      // Spaces are put between letters: "GENIE" becomes "G E N I E". A name longer than 15 letters
      // becomes wider than BannerWidth and pushes the banner box out of line.
      for (int index = productName.Length - 1; index > 0; index--)
        productName = productName.Insert(index, " ");

      // The pattern uses numeric months and the current culture, unlike GetSesamBuildDate.
      string lisVersionDate = fileDate.ToString("dd-MM-yyyy").ToUpper();
      string lisDate = DateTime.Now.ToString("dd-MM-yyyy").ToUpper();
      string lisOSVersion = Environment.OSVersion.Version.ToString();
      string lisOSVersionFriendlyName = GetOSVersionFriendlyName();
      string lisOSServicePack = Environment.OSVersion.ServicePack;
      string lisUser = Environment.UserName;
      string lisDomain = Environment.UserDomainName;
      string lisMachine = Environment.MachineName;
      string lisPlatform = Environment.OSVersion.Platform.ToString();

      // Fields {0} and {1} must be exactly BannerWidth (30) characters wide to fill the box. The
      // columns are padded to 24 so the right-hand labels line up. Longer values are not cut and
      // push the columns out of line.
      string header = string.Format(
        HeaderTemplate,
        PadCenter(productName, BannerWidth), PadCenter(description, BannerWidth), 
        versionAndBranch.PadRight(ColumnWidth),
        lisOSVersionFriendlyName.PadRight(ColumnWidth),
        lisVersionDate.PadRight(ColumnWidth), // Release Date
        lisPlatform.PadRight(ColumnWidth), // Platform
        lisDate.PadRight(ColumnWidth), // Access Date
        lisOSVersion.PadRight(ColumnWidth), // Version
        lisUser.PadRight(ColumnWidth),
        lisOSServicePack.PadRight(ColumnWidth), // Service pack 
        lisDomain.PadRight(ColumnWidth), //Domain
        lisMachine.PadRight(ColumnWidth)); //Machine name

      this.Write(header);
    }

    public void WriteColumnL(object value, int width, string format = null)
    {
      // The format is placed inside the placeholder: a format of "F2" turns it into "{0:F2}". Each
      // column is followed by two spaces.
      var s = string.Format(CultureInfo.InvariantCulture, format == null ? "{0}" : "{0:" + format + "}", value);
      this.Write(s.PadRight(width));
      this.Write("  ");
    }

    public void WriteColumnR(object value, int width, string format = null)
    {
      var s = string.Format(CultureInfo.InvariantCulture, format == null ? "{0}" : "{0:" + format + "}", value);
      this.Write(s.PadLeft(width));
      this.Write("  ");
    }

    public void WriteException(Exception exception, bool writeCallStack = true)
    {
      this.WriteHeader("Exception", 2);
      for (Exception e = exception; e != null; e = e.InnerException)
      {
        this.WriteLine(e.Message);
      }

      if (writeCallStack)
      {
        this.WriteHeader("Exception call stack", 2);
        // The call stack is taken from the outermost exception only. An exception that was never
        // thrown has a null StackTrace, and WriteLines would throw on it.
        this.WriteLines(exception.StackTrace);
      }
    }

    public void WriteWrappedLine(int maxLength, string text)
    {
      int startPos = 0;
      int endPos = maxLength;
      while (endPos < text.Length)
      {
        int pos = endPos;
        // The search goes backward from endPos for whitespace. The character at endPos itself is
        // checked, so a break can fall right after maxLength characters.
        for (pos = endPos; pos > startPos; pos--)
        {
          if (string.IsNullOrWhiteSpace(text[pos].ToString(CultureInfo.InvariantCulture)))
          {
            break;
          }
        }

        if (pos > startPos)
        {
          string line = text.Substring(startPos, pos - startPos);
          this.WriteLine(line);
          // The whitespace at the break is dropped. The next window starts after it.
          startPos = pos + 1;
          endPos = startPos + maxLength;
        }
        else
        {
          // When the window has no whitespace, it grows by another maxLength and the search is
          // repeated, so a long word is never cut. For example, maxLength 0 would loop forever.
          endPos += maxLength;
        }
      }

      string rest = text.Substring(startPos);
      this.WriteLine(rest);
    }

    #endregion

    #region Protected Methods

    /// <summary>
    ///   Closes the current stream writer and releases any system resources associated with the
    ///   stream writer.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      // The flag is cleared before writing, so a second Dispose call does not write the times
      // again. The writing must happen before base.Dispose closes the stream.
      if (this.WriteTotalExecutionTime)
      {
        this.WriteTotalExecutionTime = false;
        this.WriteExecutionTime();
      }

      base.Dispose(disposing);
    }

    #endregion

    #region Private Methods

    /// <summary>
    ///   Returns a user friendly name for the used os of the current machine
    /// </summary>
    private static string GetOSVersionFriendlyName()
    {
      const StringComparison comparison = StringComparison.OrdinalIgnoreCase;

      string osVersionString = Environment.OSVersion.Version.ToString();
      // Only the major.minor prefix is checked. Versions that are not listed are returned as the
      // raw number string.
      if (osVersionString.StartsWith("5.1", comparison))
      {
        return "Windows XP";
      }
      if (osVersionString.StartsWith("5.2", comparison))
      {
        return "Windows XP x64";
      }
      if (osVersionString.StartsWith("6.0", comparison))
      {
        return "Windows Vista";
      }
      if (osVersionString.StartsWith("6.1", comparison))
      {
        return "Windows 7";
      }
      return osVersionString;
    }

    /// <summary>
    ///   Right pad and then left pad s in order to spread it equally
    /// </summary>
    private static string PadCenter(string s, int len)
    {
      // The left pad takes half the spare space, rounded down. "ABC" in 30 gets 13 spaces on the
      // left and 14 on the right. A string longer than len is returned unchanged.
      int padLeft = len - s.Length;
      if (padLeft > 1) s = s.PadLeft(s.Length + padLeft / 2);
      return s.PadRight(len);
    }

    private static string Repeat(string s, int count)
    {
      StringBuilder builder = new StringBuilder(s.Length * count);
      for (int i = 0; i < count; i++)
      {
        builder.Append(s);
      }
      return builder.ToString();
    }

    private static string TimeSpanToString(TimeSpan s)
    {
      if (s.Days > 0)
      {
        return string.Format("{0} d {1} h {2} m {3} s", s.Days, s.Hours, s.Minutes, s.Seconds);
      }
      if (s.Hours > 0)
      {
        return string.Format("{0} h {1} m {2} s", s.Hours, s.Minutes, s.Seconds);
      }
      if (s.Minutes > 0)
      {
        return string.Format("{0} m {1} s", s.Minutes, s.Seconds);
      }
      // Up to 2 s the time is shown in ms, for example "1500 ms". From 3 to 10 s one decimal place
      // is shown, for example 5.25 s gives "5.3 s". Above that, whole units are shown.
      if (s.Seconds > 10)
      {
        return string.Format("{0} s", s.Seconds);
      }
      if (s.Seconds > 2)
      {
        return string.Format(CultureInfo.InvariantCulture, "{0:0.0} s", s.TotalSeconds);
      }
      return string.Format(CultureInfo.InvariantCulture, "{0:0} ms", s.TotalMilliseconds);
    }

    /// <summary>
    /// Initializes this instance.
    /// </summary>
    private void Initialize()
    {
      // AutoFlush keeps the listing current on disk, so LisHelper.ReadVersion and users can read
      // it while the program runs.
      this.AutoFlush = true;
      this.TimeStarted = DateTime.Now;
      this.WriteTotalExecutionTime = true;
    }

    /// <summary>
    /// Writes the execution time.
    /// </summary>
    private void WriteExecutionTime()
    {
      // Start and end both use local time, so a clock change during the run affects the duration.
      DateTime endTime = DateTime.Now;
      TimeSpan totalTime = endTime - this.TimeStarted;
      this.WriteLine(string.Empty);
      this.WriteLine("Time started:  {0:yyyy/MM/dd HH:mm:ss}", this.TimeStarted);
      this.WriteLine("Time finished: {0:yyyy/MM/dd HH:mm:ss}", endTime);
      this.WriteLine("Duration:      {0}", TimeSpanToString(totalTime));
    }

    #endregion

    #region Fields

    private const string HeaderTemplate =
        @"

        ******      ******       ******       ******      ** ***  ****
       ********    ********     ********     ********     *************
      **      **  **      **   **      **   **      **    **    **    **
      **          **      **   **                   **    **    **    **
       *******    **********    *******      *********    **    **    **
        *******   *********      *******    **********    **    **    **
              **  **                   **   **      **    **    **    **
      **      **  **      **   **      **   **      **    **    **    **
       ********    ********     ********     *********    **    **    **
        ******      ******       ******       ****** **   **    **    **

                        ********************************
                        *                              *
                        *{0}*
                        *                              *
                        *{1}*
                        *                              *
                        ********************************

                   Marketing and Support by Example Marine Software

  Program id   : {2} Operating system : {3}
  Release date : {4} Platform         : {5}
  Access time  : {6} Version          : {7}
  User id      : {8} Service pack     : {9}
  Domain       : {10} Machine name     : {11}

  Copyright Example Marine Software AS, P.O.Box 100, N-0000 Exampleby, Norway

";

    /// <summary>
    ///   Width of the centered fields in the header box
    /// </summary>
    private const int BannerWidth = 30;

    /// <summary>
    ///   Width of the value columns in the header
    /// </summary>
    private const int ColumnWidth = 24;

    /// <summary>
    ///   Spaces added per indentation level
    /// </summary>
    private const string indentationSpaces = "  ";

    /// <summary>
    ///   Indentation string
    /// </summary>
    private string indentation = "  ";

    #endregion
  }
}
