using System.IO;

namespace GALDALOR.Sesam.Commons.IO
{
  /// <summary>
  /// FEM file names have the form {prefix}T{number}.FEM, so CreatePath and SplitFemPath undo each
  /// other.
  /// </summary>
  public static class FemHelper
  {
    #region Public members

    /// <summary>
    /// Create the FEM path from components.
    /// </summary>
    /// <param name="directory">Directory containing FEM files</param>
    /// <param name="prefix">FEM file prefix</param>
    /// <param name="seltyp">Selection type</param>
    /// <returns>The FEM file path</returns>
    public static string CreatePath(string directory, string prefix, int seltyp)
    {
      // Prefix "ABC" with seltyp 1 in directory "d" gives "d\ABCT1.FEM".
      return Path.Combine(directory, string.Format("{0}T{1}.FEM", prefix, seltyp));
    }

    /// <summary>
    /// Split a FEM path into its components.
    /// </summary>
    /// <param name="path">Path to file on FEM format</param>
    /// <param name="directory">Directory of file</param>
    /// <param name="prefix">FEM file prefix (case sensitive)</param>
    /// <param name="elementType">Selection type</param>
    public static bool SplitFemPath(string path, out string directory, out string prefix, out int elementType)
    {
      // IgnoreCase lets "abct1.fem" be accepted too, but the prefix comes back in the case it has
      // in the file name.
      var expression =new System.Text.RegularExpressions.Regex(FemPattern, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
      var fileName = Path.GetFileName(path);
      directory = Path.GetDirectoryName(path);

      // GetFileName returns null only for a null path. In that case elementType is -1, while a
      // name that does not match gives 0.
      if (fileName == null)
      {
        directory = null;
        prefix = null;
        elementType = -1;
        return false;
      }

      // Split returns the captured groups between the pieces: for "ABCT12.FEM" it gives ["",
      // "ABC", "12", ""]. Because (.*) is greedy, the prefix runs up to the last T that is
      // followed by digits.
      var s = expression.Split(fileName);
      if (s.Length < 3)
      {
        prefix = null;
        elementType = 0;
        return false;
      }
      prefix = s[1];
      // The group holds only digits, but a very long number would overflow int.Parse and throw.
      elementType = int.Parse(s[2]);
      return true;
    }

    #region Private members

    private const string FemPattern = @"(.*)T(\d+).FEM";

    #endregion

    #endregion
  }
}
