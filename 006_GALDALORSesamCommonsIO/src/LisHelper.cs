using System;
using System.IO;
using System.Text.RegularExpressions;

namespace GALDALOR.Sesam.Commons.IO
{
  public static class LisHelper
  {
    /// <summary>
    /// Finds the input file declared in the specified arguments.
    /// </summary>
    /// <param name="args">The arguments to search in.</param>
    /// <returns>The input file declared in the specified arguments.</returns>
    public static string GetInputFile(string args)
    {
      // The leading .* is greedy, so the last "/input=" is used. The group stops before the next
      // "/" argument or any trailing whitespace, so later arguments are not included.
      var regexFindInput = new Regex(@".*/input=(.*?)(?=\s+/|\s*$)");

      Match match = regexFindInput.Match(args);
      if (!match.Success)
      {
        return null;
      }

      // When args has no "/input=", the result is null. GetListingFile then combines "" with
      // ".lis", which gives a file named ".lis" in workingDirectory.
      return match.Groups[1].ToString();
    }

    /// <summary>
    /// Gets the listing file.
    /// </summary>
    /// <param name="workingDirectory">The working directory.</param>
    /// <param name="args">The arguments.</param>
    /// <returns>
    /// Path to the listing file (.lis). It does not check if the file even exists.
    /// </returns>
    public static string GetListingFile(string workingDirectory, string args)
    {
      string inputFile = GetInputFile(args);
      // Only the base name is kept: "/input=sub\model.inp" becomes "model.lis" in
      // workingDirectory.
      inputFile = Path.GetFileNameWithoutExtension(inputFile);
      return Path.Combine(workingDirectory, inputFile + ".lis");
    }

    /// <summary>
    /// Reads the version from a LIS file.
    /// </summary>
    public static string ReadVersion(string path)
    {
      try
      {
        // The group takes the first character after the colon, which is often the V or D marker,
        // followed by digits, dots and dashes. For example, "Program id : V3.15-12" gives
        // "V3.15-12".
        var regexFindProgramId = new Regex(@"Program id\s*:\s*(.[\d.-]*)\s*");
        string text;

        // FileShare.ReadWrite lets the file be read while a LisWriter still has it open.
        using (var fileStream = File.Open(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
        using (var reader = new StreamReader(fileStream))
        {
          text = reader.ReadToEnd();
        }

        Match match = regexFindProgramId.Match(text);
        if (match.Success)
        {
          return match.Groups[1].ToString();
        }
        // An empty string means the file was read but has no version. Null means the file could
        // not be read at all.
        return string.Empty;
      }
      catch (Exception)
      {
        // Any exception while opening or reading the file gives null.
        return null;
      }
    }

  }
}
