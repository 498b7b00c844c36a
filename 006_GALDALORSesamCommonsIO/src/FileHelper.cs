using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.Extensions.FileSystemGlobbing;
using Microsoft.Extensions.FileSystemGlobbing.Abstractions;

namespace GALDALOR.Sesam.Commons.IO
{
  /// <summary>
  /// Common functions on Files
  /// </summary>
  public static class FileHelper
  {
    /// <summary>
    /// Determines if fileName is a valid Sesam file name
    /// </summary>
    /// <param name="fileName">the name to check</param>
    /// <param name="sesamPrefix">a non-null/empty prefix of the file name</param>
    /// <param name="sesamExtensionWithDot">a non-null/empty file extension of the file name (must contain the .)</param>
    public static bool IsSesamFile(string fileName, string sesamPrefix, string sesamExtensionWithDot)
    {
      // The file number must start with 1-9, so prefix "R" with ".SIN" accepts "R1.SIN" and
      // "R12.sin" but not "R0.SIN" or "R.SIN". Both inputs are upper-cased, so the match ignores
      // case.
      var expression = "^" + sesamPrefix.ToUpper() + "[1-9][0-9]*" + sesamExtensionWithDot.ToUpper() + "$";
      return Regex.IsMatch(fileName.ToUpper(), expression);
    }

    /// <summary>
    /// Compares the contents of two SIF files
    /// </summary>
    /// <param name="file1">path of first file</param>
    /// <param name="file2">path of second file</param>
    public static bool AreSifFilesEqual(string file1, string file2)
    {
      // Header lines with the date, program, computer or user change between runs, so they are
      // skipped and two runs can be compared. Null means the reader has no significant line left.
      Func<StreamReader, string> readSignificantLine = r =>
      {
        while (!r.EndOfStream)
        {
          string line = r.ReadLine();
          if (line != null && !line.Contains("DATE:") && !line.Contains("PROGRAM:") && !line.Contains("COMPUTER:") &&
              !line.Contains("USER:"))
          {
            return line;
          }
        }

        return null;
      };

      using (var reader1 = new StreamReader(file1))
      {
        using (var reader2 = new StreamReader(file2))
        {
          // The loop runs while file 1 has lines. When file 2 runs out first, its reader returns
          // null, which differs from a real line. When file 1's remaining lines are all skipped
          // ones, its null can still match file 2's null.
          while (!reader1.EndOfStream)
          {
            string line1 = readSignificantLine(reader1);
            string line2 = readSignificantLine(reader2);
            if (!string.Equals(line1, line2))
            {
              // Lines don't match!
              return false;
            }
          }

          // This catches lines left in file 2 after file 1 has ended. Those lines may be header
          // lines that would otherwise be ignored.
          if (!reader2.EndOfStream)
          {
            // File 2 has more lines than file 1
            return false;
          }

          // All lines match!
          return true;
        }
      }
    }

    /// <summary>
    ///   Removes the read only attribute of the file
    /// </summary>
    /// <param name="path"></param>
    /// <returns>true if the read only attribute was removed, otherwise false</returns>
    public static bool RemoveReadOnlyAttribute(string path)
    {
      if (!File.Exists(path))
        return false;

      FileAttributes attributes = File.GetAttributes(path);
      if ((attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
      {
        // The flag is known to be set here, so the XOR clears it and leaves the other attributes
        // as they were.
        File.SetAttributes(path, attributes ^ FileAttributes.ReadOnly);
        return true;
      }

      return false;
    }

    /// <summary>
    ///   Finds all files that match the provided Unix/Linux file globbing pattern for files to include/exclude.
    /// </summary>
    /// <param name="sourceDirectory">
    ///   The source directory path to start the search
    /// </param>
    /// <param name="includePatterns">
    ///   The Unix/Linux file globbings (i.e. *.* or  **/*.* to include all subdirectories) i.e. '/FILESTORE/'
    /// </param>
    /// <param name="excludePatterns">
    ///   The Unix/Linux file globbings (i.e. *.* or  **/*.* to include all subdirectories) i.e. '/FILESTORE/'
    /// </param>
    /// <param name="includeSubdirectoriesOnly">
    ///   If true only files located in subdirectories of the source directory are included.
    /// </param>
    /// <returns>
    ///   An IEnumerable with all files matching any of the patterns, else an empty IEnumerable
    /// </returns>
    public static IReadOnlyCollection<string> FindFiles(string sourceDirectory,
      IEnumerable<string> includePatterns,
      IEnumerable<string> excludePatterns,
      bool includeSubdirectoriesOnly = true)
    {
      var files = new List<string>();
      var matcher = new Matcher();

      // Both pattern sequences must be non-null. An empty include list matches nothing.
      foreach (var patternToInclude in includePatterns)
        matcher.AddInclude(patternToInclude);

      foreach (var patternToExclude in excludePatterns)
        matcher.AddExclude(patternToExclude);

      PatternMatchingResult result = matcher.Execute(new DirectoryInfoWrapper(new DirectoryInfo(sourceDirectory)));
      // Matcher gives paths relative to sourceDirectory with '/' as separator, so a '/' in the
      // path means the file is in a subdirectory. The relative paths are then made absolute.
      files.AddRange(
        result.Files.Where(
          file => !includeSubdirectoriesOnly || file.Path.Contains("/"))
          .Select(file => Path.GetFullPath(Path.Combine(sourceDirectory, file.Path))));
      return files;
    }

    /// <summary>
    /// Move a file to a directory and rename it to avoid overwriting if there exists a file with the same name in the destination directory
    /// </summary>
    /// <param name="sourceFile">The filename (with path) to be moved</param>
    /// <param name="destDir">Destination directory </param>
    /// <returns>The full path of the file in the destination directory</returns>
    public static string MoveFileWithUniqueName(string sourceFile, string destDir)
    {
      string fileWithoutExtension = Path.GetFileNameWithoutExtension(sourceFile);
      string extension = Path.GetExtension(sourceFile);
      string destFileName = Path.Combine(destDir, Path.GetFileName(sourceFile));

      // Names are tried in order: "a.txt", then "a(1).txt", "a(2).txt" and so on, until a name is
      // free. The counter starts again at 1 on each call.
      int iRetry = 1;
      while (File.Exists(destFileName))
      {
        string newFileName = string.Format("{0}({1}){2}", fileWithoutExtension, iRetry++, extension);
        destFileName = Path.Combine(destDir, newFileName);
      }

      File.Move(sourceFile, destFileName);
      return destFileName;
    }

    /// <summary>
    /// Create a full path from a base absolute path and a relative path
    /// </summary>
    /// <param name="basePath">Absolute path</param>
    /// <param name="relativePath">Relative path</param>
    /// <returns>Absolute path to file as specified in relative path relative to base path</returns>
    [Obsolete("Not in use?")]
    public static string GetAbsolutePath(string basePath, string relativePath)
    {
      if (relativePath == null)
      {
        return null;
      }
      // A rooted relativePath ignores basePath. Otherwise it is resolved against basePath, and
      // ".." parts are collapsed.
      return Path.IsPathRooted(relativePath)
        ? Path.GetFullPath(relativePath)
        : Path.GetFullPath(Path.Combine(basePath, relativePath));
    }

    /// <summary>
    /// Check whether file is directly or indirectly contained in directory or not.
    /// </summary>
    /// <remarks>directory and file are expected to point to files or directories on the file system.</remarks>
    [Obsolete("Not in use?")]
    public static bool IsFileInDirectory(string directory, string file)
    {
      // Blank inputs, and paths with no parent such as a root directory, give false instead of
      // throwing.
      if (string.IsNullOrWhiteSpace(directory) || string.IsNullOrWhiteSpace(file))
      {
        return false;
      }
      string fileDirectory = Path.GetDirectoryName(file);
      string parentDirectory = Path.GetDirectoryName(directory);
      if (fileDirectory == null || parentDirectory == null)
      {
        return false;
      }
      // The comparison is a case-insensitive prefix test on the file's directory that must end at
      // a separator, so a file directly inside directory also counts.
      string upperDirectory = directory.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar).ToUpper(CultureInfo.CurrentCulture);
      string upperFileDirectory = fileDirectory.ToUpper(CultureInfo.CurrentCulture);
      return upperFileDirectory == upperDirectory ||
             upperFileDirectory.StartsWith(upperDirectory + Path.DirectorySeparatorChar) ||
             upperFileDirectory.StartsWith(upperDirectory + Path.AltDirectorySeparatorChar);
    }
  }
}
