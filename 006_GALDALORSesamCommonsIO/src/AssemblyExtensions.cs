using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace GALDALOR.Sesam.Commons.IO
{
  /// <summary>
  ///   Common functions on assemblies
  /// </summary>
  public static class AssemblyExtensions
  {

    /// <summary>
    /// Gets the date and time that the specified assembly was built
    /// </summary>
    /// <param name="assembly">The assembly to get the build time of</param>
    /// <param name="target">The target timezone</param>
    /// <returns></returns>
    /// <remarks>Adapted from https://stackoverflow.com/questions/1600962/displaying-the-build-date</remarks>
    public static DateTime GetBuildDateTime(this Assembly assembly, TimeZoneInfo target = null)
    {
      // Location is empty for assemblies loaded from a byte array, so this only works for
      // assemblies loaded from a file on disk.
      var filePath = assembly.Location;
      const int PeHeaderOffset = 60;
      const int LinkerTimestampOffset = 8;

      // Only the first 2048 bytes are read, so the PE header must start inside that range or the
      // reads below go outside the buffer.
      var buffer = new byte[2048];

      using (var stream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
        stream.Read(buffer, 0, 2048);

      // At offset 60 (0x3C) the DOS header holds the file offset of the PE signature.
      var offset = BitConverter.ToInt32(buffer, PeHeaderOffset);
      // The link timestamp is 8 bytes past the signature: 4 bytes of signature, then 2 for Machine
      // and 2 for NumberOfSections (see ImageFileHeader). It counts seconds since the Unix epoch,
      // in UTC.
      var secondsSince1970 = BitConverter.ToInt32(buffer, offset + LinkerTimestampOffset);
      var baseDate = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
      var linkTimeUtc = baseDate.AddSeconds(secondsSince1970);

      // When no zone is passed, the result is local time.
      TimeZoneInfo tz = target ?? TimeZoneInfo.Local;
      return TimeZoneInfo.ConvertTimeFromUtc(linkTimeUtc, tz);
    }

    /// <summary>
    /// Gets the description (stored in version resource).
    /// </summary>
    public static string GetDescription(this Assembly a)
    {
      if (a == null) return null;
      return FileVersionInfo.GetVersionInfo(a.Location).Comments;
    }

    /// <summary>
    ///   Gets the legal copyright (stored in version resource).
    /// </summary>
    public static string GetLegalCopyright(this Assembly a)
    {
      if (a == null) return null;
      return FileVersionInfo.GetVersionInfo(a.Location).LegalCopyright;
    }

    /// <summary>
    /// Gets the product family (stored as custom attribure on assembly).
    /// </summary>
    public static string GetProductFamily(this Assembly assembly)
    {
      var attribute = assembly.GetFirstAttribute<AssemblyProductFamilyAttribute>();
      if (attribute == null) return null;
      return attribute.ProductFamily;
    }

    /// <summary>
    /// Get the product home page (stored as custom attribure on assembly)
    /// </summary>
    public static string GetProductHomePage(this Assembly a)
    {
      var attribute = a.GetFirstAttribute<AssemblyProductHomePageAttribute>();
      if (attribute == null) return null;
      return attribute.HomePage;
    }

    /// <summary>
    /// Gets the name of the product (stored in version resource).
    /// </summary>
    public static string GetProductName(this Assembly a)
    {
      if (a == null) return null;
      return FileVersionInfo.GetVersionInfo(a.Location).ProductName;
    }

    /// <summary>
    /// Gets the program header stored in version resource and in SesamVersioned
    /// </summary>
    public static string GetProgramHeader(this Assembly assembly)
    {
      // Unlike the other getters, this one throws on null because the header cannot be built
      // without an assembly.
      if (assembly == null)
        throw new ArgumentNullException(nameof(assembly));

      FileVersionInfo fileVersionInfo = FileVersionInfo.GetVersionInfo(assembly.Location);
      return string.Format("{0} {1}\n{2}\n",
        fileVersionInfo.ProductName.ToUpper(),
        assembly.GetSesamVersionString(),
        fileVersionInfo.LegalCopyright.Replace("©", "(C)"));
    }

    /// <summary>
    /// Gets the sesam build date in format dd-Mo-yyyy
    /// </summary>
    public static string GetSesamBuildDate(this Assembly assembly)
    {
      return GetSesamBuildDate(assembly, false);
    }

    /// <summary>
    /// Gets Sesam build date in format dd-Mo-yyyy or dd-Mo-yyyy HH:mm
    /// </summary>
    public static string GetSesamBuildDate(this Assembly assembly, bool includeTime)
    {
      // The culture is fixed to en-GB so that month abbreviations do not change with the machine's
      // culture. After ToUpper the result looks like "05-MAR-yyyy".
      var enGB = new CultureInfo("en-GB");
      var format = "dd-MMM-yyyy";
      if (includeTime)
      {
        format += " HH:mm";
      }
      // GetBuildDateTime returns local time, so it is turned back into UTC below.
      var buildDate = assembly.GetBuildDateTime();

      // Must return UTC because value is used in Sif file, i.e. is transferred between machines (and time zones)
      buildDate = buildDate.ToUniversalTime();
      return buildDate.ToString(format, enGB).ToUpper();
    }

    /// <summary>
    /// Gets the Sesam version string
    /// </summary>
    /// <example>V3.15-12</example>
    /// <example>D3.15-12</example>
    public static string GetSesamVersionString(this Assembly a)
    {
      // "D" marks a development build and "V" a release. Build number 5 is padded to "05", so
      // version 3.15.5 gives "V3.15-05".
      return string.Format(
        "{0}{1}",
        a.IsDevelopmentVersion() ? "D" : "V",
        a.GetVersionString("{0}.{1}-{2:00}"));
    }

    /// <summary>
    /// Gets the versionstring according to formatString.
    /// </summary>
    /// <remarks>Replacements are taken from the ordered list of version numbers</remarks>
    public static string GetVersionString(this Assembly a, string formatString)
    {
      if (a == null) return null;
      Version version = a.GetName().Version;
      // Arguments {0} to {3} are Major, Minor, Build and Revision. Invariant culture keeps the
      // numbers free of locale formatting.
      return string.Format(
        CultureInfo.InvariantCulture,
        formatString,
        version.Major,
        version.Minor,
        version.Build,
        version.Revision);
    }

    /// <summary>
    /// Gets the versionstring according to x.x.x
    /// </summary>
    public static string GetVersionString(this Assembly a)
    {
      return GetVersionString(a, "{0}.{1}.{2}");
    }

    /// <summary>
    /// Gets the versionstring according to x.x.x.x
    /// </summary>
    public static string GetLongVersionString(this Assembly a)
    {
      return GetVersionString(a, "{0}.{1}.{2}.{3}");
    }

    /// <summary>
    ///   Gets an attribute on an assembly. Returns null if the attribute was not found.
    /// </summary>
    private static T GetFirstAttribute<T>(this Assembly assembly) where T : Attribute
    {
      // The true argument includes inherited attributes. Only the first match is returned.
      return assembly.GetCustomAttributes(typeof(T), true).Cast<T>().FirstOrDefault();
    }

    /// <summary>
    /// Check if assembly is development version (adds D)
    /// </summary>
    private static bool IsDevelopmentVersion(this Assembly a)
    {
      var attribute = a.GetFirstAttribute<AssemblyInformationalVersionAttribute>();
      if (attribute == null) return false;

      if (attribute.InformationalVersion == null) return false;
      // Only the text before '+' is checked. A "D" anywhere in it, in either case, marks a
      // development version, so "3.15-d1+abc" counts and "3.15+D" does not.
      string version = attribute.InformationalVersion.Split('+')[0]; // remove metadata
      return version.IndexOf("D", StringComparison.InvariantCultureIgnoreCase) != -1;
    }

    /// <summary>
    ///   File header, from
    ///   http://www.openrce.org/reference_library/files/
    /// </summary>
    private struct ImageFileHeader
    {
      /// <summary>
      ///    0x14c = 386
      /// </summary>
      public ushort Machine;

      /// <summary>
      /// This layout matches the header bytes that GetBuildDateTime skips: Machine and
      /// NumberOfSections come before TimeDateStamp, which gives the offset of 8 after the 4-byte
      /// signature.
      /// </summary>
      public ushort NumberOfSections;
      public uint TimeDateStamp;
      public uint PointerToSymbolTable;
      public uint NumberOfSymbols;
      public ushort SizeOfOptionalHeader;
      public ushort Characteristics;
    }
  }
}
