using System.IO;

namespace GALDALOR.Sesam.Commons.IO.NET
{

  /// <summary>
  /// Super-Element resolver for primary Super-Element and SE-files in same directory.
  /// </summary>
  public class SuperElementProvider : ISuperElementProvider
  {

    #region Public members

    /// <summary>
    /// Create a new super-element provider pointing to directory.
    /// </summary>
    /// <param name="path">FEM file (Used to detect SE-file directory, prefix, and primary super-element number)</param>
    public SuperElementProvider(string path)
    {
      // If the path does not match the FEM pattern, prefix is null and the number is 0 or -1.
      // Later paths are then built as "T{n}.FEM".
      FemHelper.SplitFemPath(path, out directory, out prefix, out rootElementNumber);
    }

    /// <summary>
    /// Gets the primary Super-Element number.
    /// </summary>
    public int TopLevelSuperElementNumber
    {
      // This is the number taken from the file name that was passed to the constructor.
      get { return rootElementNumber; }
    }

    /// <summary>
    /// Open super-element file for specified Super-Element number.
    /// </summary>
    /// <param name="superElementNumber">Super-Element number</param>
    /// <returns>Super-Element file as a readable Stream</returns>
    public Stream OpenElement(int superElementNumber)
    {
      // The file is opened in the directory of the primary FEM file and with its prefix. A missing
      // file throws FileNotFoundException. The caller owns and disposes the stream.
      return File.OpenRead(FemHelper.CreatePath(directory, prefix, superElementNumber));
    }

    public string GetLocation(int superElementNumber)
    {
      return FemHelper.CreatePath(directory, prefix, superElementNumber);
    }

    #region Private members

    private readonly string directory;
    private readonly int rootElementNumber;
    private readonly string prefix;

    #endregion

    #endregion
  }

}
