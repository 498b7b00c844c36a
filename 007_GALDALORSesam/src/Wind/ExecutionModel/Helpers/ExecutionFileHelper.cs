/*
 * Provides file helpers for the working folders of a wind-load run. They delete files by wildcard
 * pattern, find result and WAJAC files under current and legacy names, scan tool logs for error
 * text, copy structure files and set their attributes, and append load cards to FEM text files.
 * Pattern deletion runs from DeleteFilesAccordingToPatterns through
 * GetExcludeFilesBasedOnPatterns, ConvertFilePatternToRegex and DeleteAllFilesRegex, which uses
 * FileIsInExcludeList and waits on locked files before a second delete attempt. Name lookups try
 * the current naming scheme first and return an empty string when no candidate exists. The static
 * state is the logger, the pattern constants and one lock that serializes journal template
 * creation.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using MELVENIX.Sesam.SifApi.Core;
using MELVENIX.Sesam.Wind.Common;
using MELVENIX.Sesam.Wind.DamageResults;
using MELVENIX.Sesam.Wind.Helpers;
using MELVENIX.Sesam.Wind.Helpers.File;
using MELVENIX.Sesam.Wind.Helpers.FEMFile;
using MELVENIX.Sesam.Wind.Helpers.Extensions;
using MELVENIX.Sesam.Wind.InputCreator.Sestra;
using MELVENIX.Sesam.Wind.InputCreator;
using MELVENIX.Sesam.Wind.Logger;
using MELVENIX.Sesam.Wind.Helpers.Math;
using File = System.IO.File;

namespace GALDALOR.Sesam.Wind.ExecutionModel.Helpers
{
    /// <summary>
    /// Stateless apart from the logger and the template lock. The methods report failure
    /// differently: some return false or an empty string, some log and continue, and some rethrow
    /// or throw ArgumentException, so callers must check each method's convention.
    /// </summary>
    [SuppressMessage("ReSharper", "InlineOutVariableDeclaration")]
    public static class ExecutionFileHelper
    {
        /// <summary>
        /// The logger is keyed on the declaring type found by reflection, so its messages are
        /// attributed to this class; the null-conditional covers a null MethodBase.
        /// </summary>
        private static readonly ISWiMLog Log = LoggerFactory.CreateLogger(MethodBase.GetCurrentMethod()?.DeclaringType);

        /// <summary>
        /// Wildcard for a run of name characters; ConvertFilePatternToRegex turns it into a class
        /// of letters, digits, underscore, hyphen, dot, space and equals sign.
        /// </summary>
        private const string FilePatternAsterisk = "*";
        /// <summary>
        /// Wildcard for one or more digits, so the "#" in "demo_F#.SIN" matches the "1" in
        /// "demo_F1.SIN" and the "12" in "demo_F12.SIN".
        /// </summary>
        private const string FilePatternNumber = "#";

        /// <summary>
        /// Shared by every caller of CopyTemplateFrameworkJnlToProjectFolderIfNotAlreadyExists, so
        /// the file-exists check and the write cannot interleave between threads of this process.
        /// </summary>
        private static readonly object ThisLock = new object();

        /// <summary>
        /// Deletes all files matching the file patterns in the given path and its subdirectories. File patterns
        /// that start with the folder pattern specification delete the named folder instead.
        /// Support wildcards for "*", "<project name>_F#.SIN" (deletes for example "demo_F1.SIN", "demo_F2.SIN" and "demo_F3.SIN").
        /// Cannot handle file patterns that contains directories like "somedirectory/*.txt", "somedirectory\*.SIN".
        /// </summary>
        /// <param name="path">Path to directory where to search for the files to delete</param>
        /// <param name="filePatterns">File patterns to delete</param>
        /// <param name="fileExcludeNames">Exclude these file names from the delete operation, separate from file patterns</param>
        /// <param name="folderPatternSpecification">Wildcard for folders that are to be deleted e.g. "Directory/project/framework/"</param>
        /// <returns>True if deleting the files of the last file pattern failed or an exception occurred.
        /// Returns false if the given path doesn't exist or the file patterns are null.</returns>
        public static bool DeleteFilesAccordingToPatterns(string path, IEnumerable<string> filePatterns,
            List<string> fileExcludeNames, string folderPatternSpecification)
        {
            // A missing path deletes nothing and returns false, which by this method's convention
            // means no failure.
            if (string.IsNullOrEmpty(path) || !Directory.Exists(path)) return false;
            if (filePatterns == null) return false;

            // The resolved full path is used for the exclude scan, for folder deletion and as the
            // root that FileIsInExcludeList combines exclude entries with, so a relative input is
            // resolved once against the current directory.
            string validatedPath = Path.GetFullPath(path);
            var excludeFiles = new List<string>();
            // Exclude names are lowercased because FileIsInExcludeList lowercases the file name it
            // checks and compares with EndsWith.
            if (fileExcludeNames != null)
            {
                foreach (string f in GetExcludeFilesBasedOnPatterns(validatedPath, fileExcludeNames))
                    excludeFiles.Add(f.ToLower());
            }

            // retVal is overwritten, not combined. The result is the value left by the last
            // pattern that was either a regex pattern or threw; folder patterns leave it
            // unchanged. For example, a failing regex pattern followed by a successful one gives
            // false.
            bool retVal = false;
            foreach (string filePattern in filePatterns)
            {
                try
                {
                    // For the folder specification "framework/" and the pattern "framework/run1",
                    // Replace strips every occurrence of the specification, leaving "run1". That
                    // folder under the root is then deleted with all its contents. A missing
                    // folder is skipped without affecting the result.
                    if (!string.IsNullOrEmpty(folderPatternSpecification) && filePattern.StartsWith(folderPatternSpecification))
                    {
                        string relativeFolderPath = filePattern.Replace(folderPatternSpecification, string.Empty).Trim();
                        string absoluteFolderPath = Path.Combine(validatedPath, relativeFolderPath);
                        if (Directory.Exists(absoluteFolderPath))
                        {
                            Directory.Delete(absoluteFolderPath, true);
                        }
                        continue;
                    }
                    // Every other pattern becomes a regex that is applied to the name of each file
                    // in the whole tree.
                    Regex regex = ConvertFilePatternToRegex(filePattern);
                    retVal = DeleteAllFilesRegex(validatedPath, regex, excludeFiles);
                }
                catch (Exception ex)
                {
                    // An exception ends only the current pattern; the loop goes on with the next
                    // pattern and the result becomes true.
                    Log.Error("Exception in DeleteFilesAccordingToPatterns => ", ex);
                    retVal = true;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Builds the names to protect from deletion. A pattern with a directory part, such as
        /// "sub\*.txt", is matched only against files directly inside root\sub and stored as a
        /// relative path like "sub\a.txt". Any other pattern is matched against file names anywhere
        /// under the root and stored as a bare name. Entries keep their case and each appears once.
        /// A null list throws in the foreach.
        /// </summary>
        public static List<string> GetExcludeFilesBasedOnPatterns(string path, List<string> filePatterns)
        {
            var excludeFiles = new List<string>();

            foreach (string filePattern in filePatterns)
            {
                string filePatternNoDir = Path.GetFileName(filePattern);
                // Only the platform separator is tested, so on Windows a pattern written with "/"
                // takes the name-only branch below.
                if (filePattern.Contains(Path.DirectorySeparatorChar))
                {
                    string directory = Path.GetDirectoryName(filePattern);
                    List<string> filesMatchingPatternInSubDirectory = GetFilesMatchingPatternInSubDirectory(path, directory,
                        filePatternNoDir);
                    foreach (string fileMatchingPatternInSubDirectory in filesMatchingPatternInSubDirectory)
                    {
                        // The entry is combined with the directory part, not with the root, so it
                        // stays relative; FileIsInExcludeList later joins it to the root.
                        var fileWithCompletePath = Path.Combine(directory, fileMatchingPatternInSubDirectory);
                        if (!excludeFiles.Contains(fileWithCompletePath))
                        {
                            excludeFiles.Add(fileWithCompletePath);
                        }
                    }
                    continue;
                }

                Regex regex = ConvertFilePatternToRegex(filePattern);
                // The listing is recursive, so two files with the same name in different
                // subfolders produce one entry, because duplicates are skipped.
                var directoryInfo = new DirectoryInfo(path);
                foreach (FileInfo fileInDirectory in directoryInfo.GetFiles("*.*", SearchOption.AllDirectories))
                {
                    if (regex.IsMatch(fileInDirectory.Name) && !excludeFiles.Contains(fileInDirectory.Name))
                    {
                        excludeFiles.Add(fileInDirectory.Name);
                    }
                }
            }
            return excludeFiles;
        }

        /// <summary>
        /// Returns the bare names of matching files directly in root\subDirectoryName. An empty
        /// root or subdirectory name, or a missing folder, yields an empty list.
        /// </summary>
        private static List<string> GetFilesMatchingPatternInSubDirectory(string root, string subDirectoryName, string filePattern)
        {
            var files = new List<string>();
            if (string.IsNullOrEmpty(root) || string.IsNullOrEmpty(subDirectoryName))
            {
                return files;
            }

            Regex regex = ConvertFilePatternToRegex(filePattern);
            string path = Path.Combine(root, subDirectoryName);
            if (!Directory.Exists(path))
            {
                return files;
            }

            var directoryInfo = new DirectoryInfo(path);
            // TopDirectoryOnly: files in deeper folders below the subdirectory are not considered.
            foreach (FileInfo fileInDirectory in directoryInfo.GetFiles("*.*", SearchOption.TopDirectoryOnly))
            {
                if (regex.IsMatch(fileInDirectory.Name) && !files.Contains(fileInDirectory.Name))
                {
                    files.Add(fileInDirectory.Name);
                }
            }
            return files;
        }

        /// <summary>
        /// Converts a wild card file pattern to a regex. Supports wildcards for "*", "#".
        /// I.e., the pattern "my*.*" is converted to "^my[\w\-\. =]+\.[\w\-\. =]*$" and "demo_F#.SIN"
        /// is converted to "^demo_F[0-9]+\.SIN$".
        /// </summary>
        /// <param name="filePattern">File pattern to convert that can include "*" as wildcard</param>
        /// <returns>File pattern converted to be used as regex pattern</returns>
        public static Regex ConvertFilePatternToRegex(string filePattern)
        {
            // A pattern with no asterisk and no extension is used as a raw, unanchored,
            // case-insensitive regex. "RESULTS" then matches any name containing "results", and
            // neither "#" nor regex metacharacters are converted.
            if (!filePattern.Contains(FilePatternAsterisk) && !Path.HasExtension(filePattern))
            {
                return new Regex(filePattern, RegexOptions.IgnoreCase);
            }

            var regexPattern = filePattern;
            // Dots are escaped first because the asterisk replacement below contains "\." itself;
            // escaping after that step would escape it twice.
            regexPattern = regexPattern.Replace(".", @"\.");
            // Trace: "demo_F#.SIN" becomes "demo_F#\.SIN", then "demo_F[0-9]+\.SIN", and after
            // anchoring "^demo_F[0-9]+\.SIN$".
            regexPattern = regexPattern.Replace(FilePatternNumber, @"[0-9]+");
            regexPattern = regexPattern.Replace(FilePatternAsterisk, @"[\w\-\. =]+");

            // Trace for "my*.*": after the replacements the text is "my[\w\-\. =]+\.[\w\-\. =]+".
            // Its last character is the + of the final class, and that index is passed with '*' to
            // ReplaceAtIndex, giving the trailing "*" shown in the summary, so the final wildcard
            // may also match nothing.
            if (filePattern.EndsWith(FilePatternAsterisk))
            {
                int indexToErase = regexPattern.Length - 1;
                regexPattern = regexPattern.ReplaceAtIndex(indexToErase, FilePatternAsterisk[0]);
            }

            // The anchors force a whole-name match, so "*.SIN" matches "a.bak.SIN" but not
            // "a.SIN.bak".
            regexPattern = "^" + regexPattern + "$";
            return new Regex(regexPattern, RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// Checks if one or more of the given regular expression patterns match the given file name.
        /// </summary>
        /// <param name="fileName">File name or full path of file</param>
        /// <param name="filePatterns">One or more regular expression patterns</param>
        /// <param name="fileExcludeNames">Names of files that are not to be checked, use this if some file needs
        /// to be treated specially</param>
        /// <returns>True if the file name is not excluded and matches one of the patterns</returns>
        public static bool FileMatchesPattern(string fileName, List<Regex> filePatterns, List<string> fileExcludeNames)
        {
            // The exclude check compares the whole string given, so a full path is excluded only
            // by an identical full path. Anchored patterns from ConvertFilePatternToRegex do not
            // match full paths, because ':' and '\' are outside their character class.
            if (string.IsNullOrEmpty(fileName)) return false;
            if (filePatterns == null || !filePatterns.Any()) return false;
            if (fileExcludeNames != null &&
                fileExcludeNames.Any(fileExcludeName => string.Equals(fileName, fileExcludeName,
                    StringComparison.OrdinalIgnoreCase)))
            {
                return false;
            }

            return filePatterns.Any(filePattern => filePattern.IsMatch(fileName));
        }

        /// <summary>
        /// Deletes all files that match the given regular expression in the given folder and its subdirectories.
        /// Does not work when the file pattern given as regex contains a "/" (not supported by .Net)
        /// </summary>
        /// <param name="path">Path to directory where to search for the files to delete</param>
        /// <param name="regex">Regex to use when searching for files to delete</param>
        /// <param name="fileExcludeNames">Files names that are to be excluded from deletion.
        /// Note that the string is case insensitive and that directories are excluded as well.</param>
        /// <returns>True if un-successful</returns>
        private static bool DeleteAllFilesRegex(string path, Regex regex, List<string> fileExcludeNames)
        {
            const string callingMethod = nameof(DeleteAllFilesRegex);

            // A missing folder or a null regex returns false, the same value as success.
            if (string.IsNullOrEmpty(path) || !Directory.Exists(path) || regex == null) return false;
            var retVal = false;

            var directoryInfo = new DirectoryInfo(path);
            // Files in every subfolder are checked, but the regex is tested against the file name
            // only, never the path.
            foreach (FileInfo fileInDirectory in directoryInfo.GetFiles("*.*", SearchOption.AllDirectories))
            {
                var fileToDelete = fileInDirectory.FullName;
                // The delete uses the path from GetLongPathIfNeeded, while the log messages show
                // the plain full name.
                var fileToDeleteWithLongPath = fileToDelete.GetLongPathIfNeeded(false);
                try
                {
                    if (regex.IsMatch(fileInDirectory.Name) &&
                        !FileIsInExcludeList(fileInDirectory, path, fileExcludeNames))
                    {
                        File.Delete(fileToDeleteWithLongPath);

                        if (Log.IsDebugEnabled) Log.Debug(callingMethod + "; File '" + fileToDelete + "' deleted");
                    }
                }
                catch (Exception e)
                {
                    // Any exception inside the try, such as a locked file, leads to a wait of up
                    // to ten lock checks 2 s apart before a second delete. That second delete is
                    // not guarded here, so if it throws, the exception leaves this method and the
                    // caller's catch handles the whole pattern.
                    if (WaitAndCheckIfFileCanBeDeleted(fileInDirectory.FullName))
                    {
                        File.Delete(fileToDeleteWithLongPath);
                        Log.Debug(callingMethod + "; File '" + fileToDelete + "' deleted");
                    }
                    else
                    {
                        Log.Debug("Exception in " + callingMethod + " => ", e);
                        // A file still locked after the wait stays in place and the result becomes
                        // true, but the loop continues with the remaining files.
                        retVal = true;
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// Returns true when the file is protected. Example: with the excludes "sub\a.txt" and
        /// "b.txt" and the file root\x\b.txt, the name test passes on "b.txt". Because an entry has
        /// a directory, the full-path comparison runs against root\sub\a.txt and root\b.txt, finds
        /// no match, and the file is deleted.
        /// </summary>
        private static bool FileIsInExcludeList(FileInfo fileToCheck, string root, List<string> excludeFiles)
        {
            string fileNameToCheck = fileToCheck.Name.ToLower();

            // EndsWith is used instead of equality so that an entry like "sub\b.txt" passes this
            // first test for a file named b.txt; the path comparison below then decides.
            bool fileNameOkToCheck = excludeFiles.Any(f => f.EndsWith(fileNameToCheck));
            if (!fileNameOkToCheck)
            {
                return false;
            }

            // When no entry has a directory part, a bare-name match anywhere in the tree is enough
            // to exclude the file.
            bool excludeFilesContainsDirectories = excludeFiles.Any(f => f.Contains(Path.DirectorySeparatorChar));
            if (!excludeFilesContainsDirectories)
            {
                return true;
            }

            foreach (string excludeFile in excludeFiles)
            {
                // An entry starting with ".", such as ".\sub\a.txt", is reduced to "a.txt" and is
                // therefore compared with root\a.txt.
                string fileName = excludeFile.StartsWith(".") ? Path.GetFileName(excludeFile) : excludeFile;
                string filePath = Path.Combine(root, fileName);
                if (string.Equals(fileToCheck.FullName, filePath, StringComparison.CurrentCultureIgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Makes at most ten lock checks, sleeping 2 s after each check that finds the file locked.
        /// That blocks the calling thread for up to about 20 s, including a sleep after the tenth
        /// check before it returns false.
        /// </summary>
        private static bool WaitAndCheckIfFileCanBeDeleted(string fileName)
        {
            for (int i = 1; i <= 10; i++)
            {
                bool fileIsLocked = IsFileLocked(fileName);
                if (!fileIsLocked)
                {
                    return true;
                }
                Thread.Sleep(TimeSpan.FromSeconds(2));
            }
            return false;
        }

        /// <summary>
        /// Deletes all files of the given file types from the given path (no subdirectories deleted)
        /// </summary>
        /// <param name="path">Path to directory where to search for the files to delete</param>
        /// <param name="fileSuffixes">File suffixes of files to delete, for example "*.txt" is used to delete all *.txt files</param>
        public static void DeleteAllFilesOfCertainTypes(string path, IEnumerable<string> fileSuffixes)
        {
            // callingMethod stays empty, so every debug message from this method starts with "; ".
            var callingMethod = string.Empty;
            try
            {
                // The whole body is in one try. Any exception, including a null fileSuffixes or a
                // file that cannot be deleted, stops all remaining deletions and is logged only at
                // debug level, with nothing reported to the caller.
                if (string.IsNullOrEmpty(path) || !Directory.Exists(path)) return;

                foreach (string filePrefix in fileSuffixes)
                {
                    var directoryInfo = new DirectoryInfo(path);
                    // The loop variable holds a wildcard pattern like "*.txt" passed to GetFiles,
                    // which searches the top folder only.
                    foreach (FileInfo fileInDirectory in directoryInfo.GetFiles(filePrefix))
                    {
                        File.Delete(fileInDirectory.FullName);
                        if (Log.IsDebugEnabled) Log.Debug(callingMethod + "; File '" + fileInDirectory.FullName + "' deleted");
                    }
                }
            }
            catch (Exception e)
            {
                Log.Debug("Exception in " + callingMethod + " => ", e);
            }
        }

        /// <summary>
        /// Checks if the given file is locked
        /// </summary>
        public static bool IsFileLocked(string fileName)
        {
            // A null or empty name counts as locked, so WaitAndCheckIfFileCanBeDeleted keeps
            // waiting for it.
            if (string.IsNullOrEmpty(fileName))
            {
                return true;
            }
            FileStream fileStream = null;

            try
            {
                var fi = new FileInfo(fileName);
                // The exclusive open (FileShare.None) fails while any other handle is open. Every
                // exception returns true, so a missing file or denied access also counts as
                // locked.
                fileStream = fi.Open(FileMode.Open, FileAccess.Read, FileShare.None);
            }
            catch (Exception)
            {
                return true;
            }
            finally
            {
                // The stream is closed in finally, so the check itself leaves no handle open.
                fileStream?.Close();
            }
            return false;
        }

        public static void CheckTheseFilePatternsForExistenceAndThrowExceptionWhenFileNotFound(SesamWindLoadcase loadCase, List<string> filePatterns)
        {
            foreach (string filePattern in filePatterns)
            {
                // Searches only the top of the working directory. The first pattern with no match
                // throws, and later patterns are not checked.
                if (!Directory.GetFiles(loadCase.WorkingDirectory, filePattern).Any())
                {
                    throw new ApplicationException("Expected output file not found for " + filePattern);
                }
            }
        }

        public static void CheckTheseFilesForErrorAndThrowExceptionWhenErrorTextFound(SesamWindLoadcase loadCase, List<string> filesToCheckForErrorList)
        {
            foreach (string lisFile in filesToCheckForErrorList)
            {
                // Passes "ERROR" instead of the default "*** ERROR", so any line containing
                // "error" in any case is reported, not only lines with the asterisk prefix.
                string error = LisFileContainsErrorText(loadCase, lisFile, "ERROR");
                if (!string.IsNullOrEmpty(error))
                {
                    throw new ApplicationException("Error reported in " + lisFile + ": " + error);
                }
            }
        }

        public static string LisFileContainsErrorText(SesamWindLoadcase loadCase, string lisFile,
            string errorText = "*** ERROR")
        {
            try
            {
                // Returns the first matching line itself, or null when no line matches. Both sides
                // are upper-cased with the invariant culture. On a read failure, the result is the
                // string that Log.Debug returns for the exception.
                return File.ReadLines(Path.Combine(loadCase.WorkingDirectory, lisFile)).
                    FirstOrDefault(line => line.ToUpperInvariant().Contains(errorText.ToUpperInvariant()));
            }
            catch (Exception e)
            {
                return Log.Debug(e);
            }
        }

        public static string SCoreMlgContainsErrorText(SesamWindLoadcase loadCase, string mlgFile,
            string errorText = "score Error:")
        {
            try
            {
                // Only the first line containing the marker is examined; later error lines are
                // ignored.
                var errorLine = File.ReadLines(Path.Combine(loadCase.WorkingDirectory, mlgFile))
                    .FirstOrDefault(line =>
                        line.ToUpperInvariant().Contains(errorText.ToUpperInvariant()));

                if (errorLine == null) return string.Empty;

                // Getting the error at the end of the line index of errorText length
                int indexToReadFrom = errorLine.IndexOf(errorText, StringComparison.OrdinalIgnoreCase) + errorText.Length;
                // Example: the line "12:00 score Error:  mesh failed" yields "mesh failed". A line
                // that ends with the marker yields an empty string, the same result as no error
                // line.
                return errorLine.Substring(indexToReadFrom, errorLine.Length - indexToReadFrom).Trim();
            }
            catch (Exception e)
            {
                return Log.Debug(e);
            }
        }

        public static bool BladedTeFileContainsErrorText(SesamWindLoadcase loadCase, string teFile)
        {
            try
            {
                // Returns true, meaning an error, when no line contains "completed" in any case,
                // or when the file is missing or unreadable.
                return !File.ReadLines(Path.Combine(loadCase.WorkingDirectory, teFile)).
                    Any(line => line.ToLowerInvariant().Contains("completed"));
            }
            catch (Exception)
            {
                return true;
            }
        }

        public static void CopyTemplateFrameworkJnlToProjectFolderIfNotAlreadyExists(SesamWindLoadcase lc)
        {
            lock (ThisLock)
            {
                StreamWriter writer = null;
                try
                {
                    string frameworkJnlFileWithCompletePath = Path.Combine(lc.ProjectDirectory,
                        lc.FrameworkJournalFile);
                    if (Log.IsDebugEnabled)
                    {
                        Log.Debug("CopyTemplateFrameworkJnlToProjectFolderIfNotAlreadyExists; Copy to: " +
                                  frameworkJnlFileWithCompletePath);
                    }

                    // An existing journal file is left untouched, even if its content differs from
                    // the template.
                    if (!File.Exists(frameworkJnlFileWithCompletePath))
                    {
                        string templateContent = FrameworkInputFile.JnlTemplateFileContent();
                        if (string.IsNullOrEmpty(templateContent))
                        {
                            Log.Error(
                                "CopyTemplateFrameworkJnlToProjectFolderIfNotAlreadyExists Template file content is null");
                            // Thrown inside the try, so the catch below logs it a second time
                            // before it propagates to the caller.
                            throw new WindDataException("Template file content is null");
                        }

                        // The false argument makes the writer create or overwrite the file, not
                        // append to it.
                        writer = FileUtils.StreamWriterWithRetry(frameworkJnlFileWithCompletePath, false);
                        writer.Write(templateContent);
                        writer.Flush();
                    }
                }
                catch (Exception ex)
                {
                    Log.Error("CopyTemplateFrameworkJnlToProjectFolderIfNotAlreadyExists Exception: ", ex);
                    throw;
                }
                finally
                {
                    writer?.Close();
                }
            }
        }

        /// <summary>
        /// Counts the interface point plus the other superelement points found by
        /// GetSuperElementData. For example, three BNBCD cards, two of them with a matching GCOORD
        /// card, give 1 + 2 = 3. A single BNBCD card gives 1. Any failure gives 0.
        /// </summary>
        public static int GetNumberOfOfSuperElementPoints(this SesamWindLoadcase lc)
        {
            // Requires the structure file to be copied into the working directory first, for
            // example by CopyStructureFileToWaveWindCombinationDirectory; otherwise the count is
            // 0.
            string fullPathToT1 = GetPathToT1_FEM(lc);
            if (string.IsNullOrEmpty(fullPathToT1))
            {
                return 0;
            }

            try
            {
                if (GetSuperElementData(lc, fullPathToT1, out Tuple<double, double, double> interfacePoint,
                        out List<Tuple<double, double, double>> otherSuperelementPoints))
                {
                    int numberOfCoordinatePoints = 0;
                    if (interfacePoint != null) numberOfCoordinatePoints = 1;
                    if (otherSuperelementPoints != null) numberOfCoordinatePoints += otherSuperelementPoints.Count;
                    return numberOfCoordinatePoints;
                }
                return 0;
            }
            catch (Exception ex)
            {
                Log.Error("GetNumberOfOfSuperElementPoints Exception: ", ex);
                return 0;
            }
        }

        /// <summary>
        /// Combines only the file name of StructureFilePath with WorkingDirectory. Returns null
        /// when either setting is empty or when the copy does not exist there.
        /// </summary>
        private static string GetPathToT1_FEM(SesamWindLoadcase lc)
        {
            if (string.IsNullOrEmpty(lc.StructureFilePath) || string.IsNullOrEmpty(lc.WorkingDirectory)) return null;

            string fileName = Path.GetFileName(lc.StructureFilePath);
            string filePath = Path.Combine(lc.WorkingDirectory, fileName);
            if (!File.Exists(filePath))
            {
                return null;
            }
            return filePath;
        }

        public static bool CopyStructureFileToWaveWindCombinationDirectory(this SesamWindLoadcase lc, bool overwrite = true)
        {
            // Copies the structure file into the load case's working directory under the same
            // name.
            return CopyFileToWaveWindCombinationDirectory(lc.StructureFilePath, lc.WorkingDirectory, overwrite);
        }

        public static bool CopyFileToWaveWindCombinationDirectory(string sourceFilePath, string destinationDirectory, bool overwrite = true)
        {
            // callingMethod is filled only when debug logging is on, since it appears only in
            // debug messages.
            string callingMethod = string.Empty;
            if (Log.IsDebugEnabled)
            {
                callingMethod = nameof(CopyFileToWaveWindCombinationDirectory);
                Log.Debug(callingMethod);
            }

            // Null and whitespace are checked separately to give distinct messages. Every invalid
            // input throws ArgumentException rather than returning false.
            if (sourceFilePath == null)
            {
                throw new ArgumentException("Source file path is null.");
            }
            if (string.IsNullOrWhiteSpace(sourceFilePath))
            {
                throw new ArgumentException("Source file path is empty.");
            }
            if (!File.Exists(sourceFilePath))
            {
                throw new ArgumentException("Source file does not exist. [" + sourceFilePath + "]");
            }
            if (string.IsNullOrWhiteSpace(destinationDirectory))
            {
                throw new ArgumentException("Destination file path not valid.");
            }
            string sourceFileName = Path.GetFileName(sourceFilePath);
            if (Log.IsDebugEnabled) Log.Debug($"{callingMethod}; {nameof(sourceFileName)}: {sourceFileName}");
            string destinationPath = Path.Combine(destinationDirectory, sourceFileName);
            if (Log.IsDebugEnabled) Log.Debug($"{callingMethod}; {nameof(destinationPath)}: {destinationPath}");
            // An existing destination with overwrite set to false counts as success, without
            // comparing contents.
            if (File.Exists(destinationPath) && !overwrite)
            {
                return true;
            }
            // The destination directory is passed along so that CopyAndSetNormalAttributes creates
            // it when missing.
            return CopyAndSetNormalAttributes(sourceFilePath, destinationDirectory, destinationPath);
        }

        /// <summary>
        /// Creates wave-wind combination FEM file for a superelement loadcase
        /// </summary>
        public static string ModifyForSuperelement(SesamWindLoadcase lc, double gravity, bool addBntrcos,
            out List<int> idsOfUpdatedBnbcd)
        {
            // Stays null on every failure path, and ModifyForSuperelement then returns an empty
            // string.
            idsOfUpdatedBnbcd = null;
            try
            {
                string fileName = Path.GetFileName(lc.StructureFilePath);
                string fileWithCompletePath = Path.Combine(lc.WorkingDirectory, fileName);

                // The backup sits next to the working copy, so "model.FEM" gets "model.FEM_orig";
                // an older backup is deleted and replaced by CopyAndSetNormalAttributes.
                string tempFile = fileWithCompletePath + "_orig";
                CopyAndSetNormalAttributes(fileWithCompletePath, lc.WorkingDirectory, tempFile);

                // The backup and the working path are both handed over. The interface node number
                // comes from WindMergeData, and the flags come from the load case.
                // idsOfUpdatedBnbcd is filled by ref for a later AddBntrcosForSuperelement call.
                ModelFile.AddBnbcdAndBndofCards(tempFile,
                    lc.WindMergeData.InterfaceNodeInternalNodeNumber, gravity, fileWithCompletePath, lc.ConvertFormat, lc.UpdateBnbcdForSuperElement, !lc.RunBHawCEigenvalueLoadCase, addBntrcos, ref idsOfUpdatedBnbcd);

                SetFileAttributeToNormal(fileWithCompletePath); // Should be done after creation of new file instead of the first otherwise the tempFile will not be accessed properly

                // Returns the bare file name, not the full path; callers combine it with
                // WorkingDirectory.
                return fileName;
            }
            catch (Exception e)
            {
                Log.Error("Exception in:ModifyForSuperelement => ", e);
                return string.Empty;
            }
        }

        /// <summary>
        /// Meant to follow ModifyForSuperelement, using the ids list it returned, and edits the
        /// same working copy of the structure file. Failures are only logged, so the caller cannot
        /// tell whether the cards were added.
        /// </summary>
        public static void AddBntrcosForSuperelement(SesamWindLoadcase lc, List<int> idsOfUpdatedBnbcd)
        {
            if (Log.IsDebugEnabled) Log.Debug($"{nameof(AddBntrcosForSuperelement)}");
            try
            {
                var fileName = Path.GetFileName(lc.StructureFilePath);
                var fileWithCompletePath = Path.Combine(lc.WorkingDirectory, fileName);
                ModelFile.AddBntrcosCards(fileWithCompletePath, lc.WindMergeData.InterfaceNodeInternalNodeNumber, lc.ConvertFormat, idsOfUpdatedBnbcd);
            }
            catch (Exception e)
            {
                Log.Error("Exception in:AddBntrcosForSuperelement => ", e);
            }
        }

        /// <summary>
        /// Parses "x,y,z" with the invariant culture, so "1.5,2,-3" gives (1.5, 2, -3). An empty
        /// string, a count other than three, or a parse failure gives (0, 0, 0); "1,5,2,3" splits
        /// into four parts and therefore also gives the origin.
        /// </summary>
        private static Tuple<double, double, double> GetCoordinatesFromString(string windForceNodeCoordinates)
        {
            var points = new Tuple<double, double, double>(0, 0, 0);
            if (string.IsNullOrEmpty(windForceNodeCoordinates))
            {
                return points;
            }
            string[] coordinates = windForceNodeCoordinates.Split(',');
            if (coordinates.Length != 3)
            {
                return points;
            }
            try
            {
                return new Tuple<double, double, double>(
                    Convert.ToDouble(coordinates[0], CultureInfo.InvariantCulture),
                    Convert.ToDouble(coordinates[1], CultureInfo.InvariantCulture),
                    Convert.ToDouble(coordinates[2], CultureInfo.InvariantCulture));
            }
            catch (Exception)
            {
                return points;
            }
        }

        /// <summary>
        /// Finds the BNBCD card at the project's wind force node coordinates, then collects the
        /// GCOORD coordinates of every other BNBCD node. Returns false when the interface card or
        /// the GCOORD cards are missing, or when anything throws. On false, the out values may be
        /// partly set.
        /// </summary>
        public static bool GetSuperElementData(SesamWindLoadcase lc, string modelFile,
            out Tuple<double, double, double> interfacePoint, out List<Tuple<double, double, double>> otherSuperelementPoints)
        {
            interfacePoint = null;
            otherSuperelementPoints = null;
            try
            {
                // An unparseable coordinate setting falls back to (0, 0, 0), so the search then
                // looks for a card at the origin.
                interfacePoint = GetCoordinatesFromString(lc.Model.ProjectSettings.WindForceNodeCoordinates);

                List<ISifData> lines = Cards.ReadCardsFromFile(modelFile);

                List<ISifData> bnbcdCards = Cards.GetBnbcdCards(lines, 4);
                ISifData bnbcdCardDefiningloadCaseInterfacePoint =
                    Cards.GetBnbcdForPoint(lines, bnbcdCards, interfacePoint.Item1, interfacePoint.Item2, interfacePoint.Item3);
                // No card at the point: otherSuperelementPoints stays null while interfacePoint
                // keeps its parsed value.
                if (bnbcdCardDefiningloadCaseInterfacePoint == null)
                {
                    return false;
                }

                otherSuperelementPoints = new List<Tuple<double, double, double>>();
                // With one BNBCD card, the result is true with an empty list, which
                // GetNumberOfOfSuperElementPoints counts as 1.
                if (bnbcdCards.Count == 1)
                {
                    // the given point is the only superelement interface point
                    return true;
                }

                // Find the other points
                List<ISifData> gcoords = Cards.GetCardsWithName(lines, "GCOORD");
                if (gcoords == null || !gcoords.Any())
                {
                    return false;
                }

                foreach (ISifData bnbcdCard in bnbcdCards)
                {
                    // Entry 0 identifies the node, so the card of the interface node itself is
                    // skipped.
                    if (!Cards.SifCardEntriesAreEqual(bnbcdCard[0], bnbcdCardDefiningloadCaseInterfacePoint[0]))
                    {
                        // SingleOrDefault throws when two GCOORD cards share the node entry; the
                        // catch then makes the method return false. A BNBCD node without a GCOORD
                        // card is skipped, so the list can hold fewer points than the other BNBCD
                        // cards.
                        ISifData gcoordCard = gcoords.SingleOrDefault(g => Cards.SifCardEntriesAreEqual(g[0], bnbcdCard[0]));
                        if (gcoordCard != null)
                        {
                            // Entries 1 to 3 of the GCOORD card are taken as the x, y and z of the
                            // point.
                            otherSuperelementPoints.Add(new Tuple<double, double, double>(gcoordCard[1], gcoordCard[2], gcoordCard[3]));
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Log.Debug("Exception in: GetSuperElementData => ", e);
                return false;
            }
            return true;
        }

        public static bool CopyAndSetNormalAttributes(string originFileWithPath, string destinationDirectory,
            string destinationFileWithPath)
        {
            try
            {
                FileUtils.EnsureDirectoryExists(destinationDirectory);
                // When both paths resolve to the same file, only the read-only flag is cleared;
                // the copy is skipped, since the delete below would otherwise remove the source
                // itself.
                if (destinationFileWithPath != null && string.Equals(Path.GetFullPath(originFileWithPath),
                        Path.GetFullPath(destinationFileWithPath), StringComparison.OrdinalIgnoreCase))
                {
                    SetFileAttributeToNormal(destinationFileWithPath);
                    return true;
                }
                if (File.Exists(destinationFileWithPath)) // Have to remove file attributes if it might exist from the past
                {
                    SetFileAttributeToNormal(destinationFileWithPath);
                    File.Delete(destinationFileWithPath);
                }
                // With a null destination the comparison above is skipped by &&, and
                // File.Exists(null) is false, so execution reaches this false return after the
                // directory has been ensured.
                if (destinationFileWithPath == null)
                {
                    return false;
                }
                File.Copy(originFileWithPath, destinationFileWithPath, true);
                // Clears a read-only flag carried over from the source, so later writes or deletes
                // on the copy are not refused.
                SetFileAttributeToNormal(destinationFileWithPath);
                return true;
            }
            catch (Exception ex)
            {
                Log.Error("Exception in:CopyAndSetNormalAttributes => ", ex);
                return false;
            }
        }

        /// <summary>
        /// Acts only when the read-only flag is set. Setting Normal replaces the whole attribute
        /// set, so flags like Hidden are cleared as well. A missing file is ignored, and errors are
        /// logged, not thrown.
        /// </summary>
        public static void SetFileAttributeToNormal(string file)
        {
            try
            {
                if (!File.Exists(file))
                {
                    return;
                }
                if ((File.GetAttributes(file) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                {
                    File.SetAttributes(file, FileAttributes.Normal);
                }
            }
            catch (Exception e)
            {
                Log.Error("Exception in:SetFileAttributeToNormal => ", e);
            }
        }

        /// <summary>
        /// Setting ReadOnly replaces the whole attribute set rather than adding the flag to the
        /// existing ones.
        /// </summary>
        public static void SetFileAttributeToReadOnly(string file)
        {
            try
            {
                if (File.Exists(file))
                {
                    File.SetAttributes(file, FileAttributes.ReadOnly);
                }
            }
            catch (Exception e)
            {
                Log.Error("Exception in:SetFileAttributeToReadOnly => ", e);
            }
        }

        /// <summary>
        /// Every failure surfaces as ArgumentException. A context of another type raises
        /// InvalidCastException, which the catch converts; the null and validation exceptions
        /// thrown inside the try are caught too and rewrapped, so their messages are logged as
        /// errors twice.
        /// </summary>
        public static SesamWindLoadcase GetLc(this object context)
        {
            // Convert incoming input data to wind load case
            try
            {
                var lc = (SesamWindLoadcase)context;

                if (lc == null)
                {
                    const string msg = "Task requires a SesamWindLoadcase instance in order to run";
                    Log.Error(msg);
                    throw new ArgumentException(msg);
                }
                if (!lc.Validate())
                {
                    const string msg = "Invalid wind load case";
                    Log.Error(msg);
                    throw new ArgumentException(msg);
                }

                return lc;
            }
            catch (Exception e)
            {
                string msg = Log.Debug(e);
                Log.Error("GetLc " + msg);
                throw new ArgumentException(msg);
            }
        }
        
        public static string GetWaveLoadsPrefix(SesamWindLoadcase lc, bool forceLegacyPrefix = false)
        {
            // With UseMultipleLoadsFiles set and no forced legacy prefix, the enum description is
            // used; otherwise the prefix of the structure file name plus "withWave_".
            return lc.UseMultipleLoadsFiles && !forceLegacyPrefix ? FilePrefix.StructureFileNameWithWaveLoad.GetDescription()
                : FileNames.GetStructureFilePrefix(lc.StructureFileName) + "withWave_";
        }

        public static string GetSinResultFileWithNewSuffix(SesamWindLoadcase loadCase)
        {
            // The "withWave_new_" variant of the R result name; FindRSinFileName checks it before
            // the plain "withWave_" variant built by GetSinResultFile.
            return GetSinResultFileWithNewSuffix(loadCase.RootPrefix, loadCase.WindMergeData.FemFileNumber, "withWave_new_");
        }

        public static string GetSinResultFile(SesamWindLoadcase loadCase)
        {
            return GetSinResultFileWithNewSuffix(loadCase.RootPrefix, loadCase.WindMergeData.FemFileNumber, "withWave_");
        }

        /// <summary>
        /// Gets the sin result file name. Tries to find the expected name and if that does not exists, the method
        /// looks for other combinations. Return an empty string if no file can be found
        /// </summary>
       public static string GetRSinFileName(SesamWindLoadcase loadCase)
        {
            // The current naming scheme is tried first in InitialWorkingDirectory, before the
            // legacy candidates.
            var prefixes = TasksHelper.GetNewSestraInputPrefixes(loadCase);
            string folder = loadCase.InitialWorkingDirectory;
            int version = FileNames.GetSuperelementNumberFromStructureFileName(loadCase?.Model?.ProjectSettings?.StructureFile);
            // Interpolating FileSymbol.R inserts the enum member name, so the name is the results
            // prefix, "R", the superelement number and ".SIN".
            string filepath = Path.Combine(folder, $"{prefixes.ResultsPrefix}{FileSymbol.R}{version}.SIN");
            // Returns only the name; callers must combine it with InitialWorkingDirectory.
            if (File.Exists(filepath)) return Path.GetFileName(filepath);
            //Legacy
            return FindRSinFileName(loadCase.RootPrefix, loadCase.WindMergeData.FemFileNumber, loadCase.InitialWorkingDirectory);
        }

        /// <summary>
        /// Derives the prefix and superelement number from the structure file name; any exception
        /// gives an empty string.
        /// </summary>
        public static string GetRSinFileName(string structureFile, string workingDirectory)
        {
            try
            {
                string prefix = FileNames.GetStructureFilePrefix(structureFile);
                int femFileNumber = FileNames.GetSuperelementNumberFromStructureFileName(structureFile);
                return FindRSinFileName(prefix, femFileNumber, workingDirectory);
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Tries three names in order: prefix + "R" + number + ".SIN", then the "withWave_new_"
        /// name, then the "withWave_" name. Returns the first one that exists, or an empty string.
        /// </summary>
        public static string FindRSinFileName(string prefix, int femFileNumber, string workingDirectory)
        {
            if (Log.IsDebugEnabled) Log.Debug($"{nameof(FindRSinFileName)}; Start Setting FindRSinFileName prefix: {prefix}, FEM#: {femFileNumber}, directory: {workingDirectory}");
            // Example: prefix "demo_" with number 3 gives "demo_R3.SIN".
            string newSin = $"{prefix}R{femFileNumber}.SIN";
            if (File.Exists(Path.Combine(workingDirectory, newSin)))
            {
                return newSin;
            }

            newSin = GetSinResultFileWithNewSuffix(prefix, femFileNumber, "withWave_new_");
            if (File.Exists(Path.Combine(workingDirectory, newSin)))
            {
                return newSin;
            }

            var originalSin = GetSinResultFileWithNewSuffix(prefix, femFileNumber, "withWave_");
            if (File.Exists(Path.Combine(workingDirectory, originalSin)))
            {
                return originalSin;
            }
            return string.Empty;
        }

        /// <summary>
        /// Returns the WAJAC S file
        /// </summary>
        public static string FindWajacOutputSFile(string structureFileName, string workingDirectory, bool isPermanentLoad = false)
        {
            // The permanent-load flag selects both the symbol for the current name and the legacy
            // name variant.
            return FindWajacOutputFile(isPermanentLoad ? FileSymbol.WajacSFromWithPermanentWaveLoad : FileSymbol.WajacSFrom, structureFileName, workingDirectory, isPermanentLoad);
        }

        /// <summary>
        /// Returns the WAJAC L file
        /// </summary>
        public static string FindWajacOutputLFile(string structureFileName, string workingDirectory, bool isPermanentLoad = false)
        {
            return FindWajacOutputFile(isPermanentLoad ? FileSymbol.WajacLFromWithPermanentWaveLoad : FileSymbol.WajacLFrom, structureFileName, workingDirectory, isPermanentLoad);
        }

        private static string FindWajacOutputFile(FileSymbol sOrL, string structureFileName, string workingDirectory, bool isPermanentLoad)
        {
            // Item2 is the number taken from the structure file name; it goes into both the
            // current and the legacy name.
            int femFileNumber = FileNames.GetStructureFilePrefixAndNumber(structureFileName).Item2;
            // The current name is tried first.
            string newWajacFile = FileNames.GetSesamFileName(FilePrefix.StructureFileNameWithWaveLoad, sOrL, femFileNumber);
            if (File.Exists(Path.Combine(workingDirectory, newWajacFile)))
            {
                return newWajacFile;
            }
            
            // The legacy name is chosen by whether the symbol is an S or an L one. If it stays
            // empty, Path.Combine returns the folder itself, File.Exists is false for a folder,
            // and the result is empty.
            string legacyWajacFile = string.Empty;
            if (sOrL == FileSymbol.WajacLFromWithPermanentWaveLoad || sOrL == FileSymbol.WajacLFrom)
                legacyWajacFile = FileNames.GetWajacOutputL(structureFileName, femFileNumber, isPermanentLoad);

            if (sOrL == FileSymbol.WajacSFromWithPermanentWaveLoad || sOrL == FileSymbol.WajacSFrom)
                legacyWajacFile = FileNames.GetWajacOutputS(structureFileName, femFileNumber, isPermanentLoad);

            if (!File.Exists(Path.Combine(workingDirectory, legacyWajacFile)))
            {
                return String.Empty;
            }
            return legacyWajacFile;
        }

        /// <summary>
        /// Builds the F-symbol ".SIN" name with the "withWave_new_" suffix, without checking that
        /// the file exists.
        /// </summary>
        public static string GetSinFileName(string prefix, int femFileNumber)
        {
            return GetSinFrameworkResultFileWithNewSuffix(prefix, femFileNumber, "withWave_new_");
        }

        public static string GetFrameworkOutPutFileSin(string workingDirectory)
        {
            // Run 0 and factors of 1.0 select which framework subfolder is searched. Only the file
            // name is returned, or an empty string.
            string frameworkOutPutFileWithCompletePath = GetFrameworkOutPutFileSinWithCompletePath(workingDirectory, 0, 1.0, 1.0, 1.0);
            if (!string.IsNullOrEmpty(frameworkOutPutFileWithCompletePath))
            {
                return Path.GetFileName(frameworkOutPutFileWithCompletePath);
            }
            return string.Empty;
        }

        public static string GetFrameworkOutPutFileSinWithCompletePath(string folder)
        {
            // Searches only the given folder, with no subfolder fallback.
            return GetFileWithCompletePath("*_F*.SIN", folder);
        }

        public static string GetFrameworkOutPutFileSinWithCompletePath(string workingDirectory, int runNumber, double fEnv, double fGrav, double fBuo)
        {
            return GetFileWithCompletePath("*_F*.SIN", workingDirectory, runNumber, fEnv, fGrav, fBuo);
        }
        public static string GetFrameworkOutPutFileLisWithCompletePath(string workingDirectory)
        {
            return GetFileWithCompletePath("*PCHK1*.LIS", workingDirectory);
        }

        private static string GetFileWithCompletePath(string searchPattern, string workingDirectory, int runNumber, double fEnv, double fGrav, double fBuo)
        {
            // The folder itself is searched first; the subfolder is searched only when nothing is
            // found there.
            string file = GetFileWithThisPatternWithCompletePath(workingDirectory, searchPattern);

            if (!string.IsNullOrEmpty(file)) return file;

            if (workingDirectory == null)
                return string.Empty;

            if (!Directory.Exists(workingDirectory))
                 return string.Empty;

            // Inspect any sub-folders
            file = GetFileWithThisPatternWithCompletePath(
                Directory.GetDirectories(workingDirectory)
                    .FirstOrDefault(x => x.EndsWith(FindFolder.GetFrameworkSubFolderName(runNumber, fEnv, fGrav, fBuo)))?.ToString(), searchPattern);
            // When no subfolder ends with the name from FindFolder.GetFrameworkSubFolderName,
            // FirstOrDefault gives null, the search above returns an empty string, and so does
            // this method.
            if (!string.IsNullOrEmpty(file)) return file;

            return string.Empty;
        }

        private static string GetFileWithCompletePath(string searchPattern, string folder)
        {
            var file = GetFileWithThisPatternWithCompletePath(folder, searchPattern);
            if (string.IsNullOrEmpty(file))
                return string.Empty;

            return file;
        }

        public static string GetSuperelementOutPutFileDat(string workingDirectory)
        {
            // With a three-letter extension, the Windows GetFiles search also matches longer
            // extensions that start with it, such as ".data".
            string searchPattern = "*.dat";
            return GetFileWithThisPattern(workingDirectory, searchPattern);
        }

        public static string GetSuperelementOutPutFileSes(string workingDirectory)
        {
            string searchPattern = "*.ses";
            return GetFileWithThisPattern(workingDirectory, searchPattern);
        }

        private static string GetFileWithThisPattern(string workingDirectory, string searchPattern)
        {
            try
            {
                // An empty full path gives an empty file name; the catch returns an empty string
                // on any other failure.
                return Path.GetFileName(GetFileWithThisPatternWithCompletePath(workingDirectory, searchPattern));
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Returns the first of possibly several matches in the order GetFiles gives, which is
        /// unspecified. A missing folder, no match or any exception gives an empty string.
        /// </summary>
        public static string GetFileWithThisPatternWithCompletePath(string workingDirectory, string searchPattern)
        {
            try
            {
                if (string.IsNullOrEmpty(workingDirectory)) return string.Empty;
                if (!Directory.Exists(workingDirectory))
                {
                    return string.Empty;
                }
                string[] filesInFolder = Directory.GetFiles(workingDirectory, searchPattern);
                if (filesInFolder.Length == 0)
                {
                    return string.Empty;
                }

                return filesInFolder.FirstOrDefault();
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Gets the sif result file name. Tries to find the expected name and if that does not exists, the method
        /// looks for other combinations. Return an empty string if no file can be found
        /// </summary>
        public static string GetFrameworkOutPutFileSif(string prefix, int femFileNumber, string workingDirectory)
        {
            if (Log.IsDebugEnabled) Log.Debug($"{nameof(GetFrameworkOutPutFileSif)}; Start Setting GetFrameworkOutPutFileSin:");
            // Same fallback order as FindRSinFileName, but for F-symbol ".SIF" names, with no
            // plain prefix + "R" candidate.
            string newSif = GetSifFrameworkResultFileWithNewSuffix(prefix, femFileNumber, "withWave_new_");
            if (Log.IsDebugEnabled) Log.Debug($"{nameof(GetFrameworkOutPutFileSif)}; Try finding: " + newSif + ":");
            if (File.Exists(Path.Combine(workingDirectory, newSif)))
            {
                if (Log.IsDebugEnabled) Log.Debug($"{nameof(GetFrameworkOutPutFileSif)}; Returning: " + newSif);
                return newSif;
            }

            var originalSin = GetSifFrameworkResultFileWithNewSuffix(prefix, femFileNumber, "withWave_");
            if (Log.IsDebugEnabled) Log.Debug($"{nameof(GetFrameworkOutPutFileSif)}; Try finding: " + originalSin + ":");
            if (File.Exists(Path.Combine(workingDirectory, originalSin)))
            {
                if (Log.IsDebugEnabled) Log.Debug($"{nameof(GetFrameworkOutPutFileSif)}; Returning: " + originalSin);
                return originalSin;
            }

            if (Log.IsDebugEnabled) Log.Debug($"{nameof(GetFrameworkOutPutFileSif)}; Returning: " + string.Empty);
            return string.Empty;
        }

        private static string GetSinResultFileWithNewSuffix(string prefix, int femFileNumber, string newSuffix)
        {
            // The suffix is appended to the prefix before FileNames builds the name, so "demo_"
            // with "withWave_" is passed as "demo_withWave_".
            return FileNames.GetSesamFileName(prefix + newSuffix, FileSymbol.R, femFileNumber, FileExtension.Sin);
        }

        private static string GetSinFrameworkResultFileWithNewSuffix(string prefix, int femFileNumber, string newSuffix)
        {
            return FileNames.GetSesamFileName(prefix + newSuffix, FileSymbol.F, femFileNumber, FileExtension.Sin);
        }

        private static string GetSifFrameworkResultFileWithNewSuffix(string prefix, int femFileNumber, string newSuffix)
        {
            return FileNames.GetSesamFileName(prefix + newSuffix, FileSymbol.F, femFileNumber, FileExtension.Sif);
        }

        /// <summary>
        /// The result is never empty: with no match it holds a single placeholder, so "*.LIS" gives
        /// "&lt;Folder contains no *.LIS files&gt;". Callers cannot detect the no-match case by the
        /// count alone.
        /// </summary>
        public static List<string> GetListOfFilesWithCertainFileTypeOrCommentIfNoSuchFileExists(string path,
            string fileTypePattern)
        {
            var filesInFolderList = GetListOfFilesWithCertainFileType(path, fileTypePattern);

            if (!filesInFolderList.Any())
            {
                filesInFolderList.Add(WriteThatNoSuchFilesExistsInTheGivenFolder(fileTypePattern));
            }
            return filesInFolderList;
        }

        /// <summary>
        /// Returns bare names from the top folder only. A missing folder or an empty pattern gives
        /// an empty list.
        /// </summary>
        public static List<string> GetListOfFilesWithCertainFileType(string path, string fileTypePattern)
        {
            var filesInFolderList = new List<string>();
            if (!string.IsNullOrEmpty(path) && Directory.Exists(path))
            {
                var directoryInfo = new DirectoryInfo(path);
                if (!string.IsNullOrEmpty(fileTypePattern))
                {
                    FileInfo[] filesInDirectory = directoryInfo.GetFiles(fileTypePattern);
                    filesInFolderList.AddRange(filesInDirectory.Select(fileInDirectory => fileInDirectory.Name));
                }
            }
            return filesInFolderList;
        }

        private static string WriteThatNoSuchFilesExistsInTheGivenFolder(string fileTypePattern)
        {
            return "<Folder contains no " + fileTypePattern + " files>";
        }

        public static string GetFileContents(string fileName, string projectFolderPath)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                return string.Empty;
            }
            // The name is first tried as given, as an absolute path or relative to the current
            // directory; only when that fails is it joined to the project folder.
            if (!File.Exists(fileName))
            {
                fileName = Path.Combine(projectFolderPath, fileName);
            }
            if (!File.Exists(fileName))
            {
                return string.Empty;
            }

            var contents = string.Empty;
            try
            {
                // A read failure is logged and gives an empty string, the same result as a missing
                // file.
                contents = FileUtils.ReadToEndWithRetry(fileName);
            }
            catch (Exception ex)
            {
                Log.Error("Exception in:GetFileContents => ", ex);
            }
            return contents;
        }

        public static void DeletePreviouslyGeneratedOutputIfExists(string workingDirectory, string femFileName, int femFileNumber)
        {
            try
            {
                string resultFilePrefix = FileNames.GetStructureFilePrefix(femFileName);
                // When no candidate exists, the name is empty and Path.Combine gives the working
                // directory itself, which is then passed to DeleteFileIfExists.
                string rSinFile = FindRSinFileName(resultFilePrefix, femFileNumber, workingDirectory);
                string rSinFileWithCompletePath = Path.Combine(workingDirectory, rSinFile);
                FileUtils.DeleteFileIfExists(rSinFileWithCompletePath);
            }
            catch (Exception ex)
            {
                // Any failure is logged and rethrown as ArgumentException with the message from
                // Log.Debug.
                string msg = Log.Debug(ex);
                Log.Error(msg);
                throw new ArgumentException(msg);
            }
        }

        /// <summary>
        /// Appends a gravity load case numbered lastLoadCaseNumber + 1 and a BNLOAD case numbered
        /// lastLoadCaseNumber + 2, which carries the turbine weight and the tower-top bending
        /// moment at the interface node. The trailing IEND card is removed first and appended again
        /// afterwards. Returns the same file path.
        /// </summary>
        internal static string AddOneGravityLoadAndTurbineMassAndBendingMomentAtTheEndOfTheFile(double gravity, double turbineMass, double bendingMoment, double yawError, double windDirection, double interfaceNode, string tFile, double lastLoadCaseNumber)
        {
            StreamWriter writer = null;
            try
            {
                // The last IEND is removed so the new cards come before the terminating IEND that
                // is appended again at the end.
                FileModification.RemoveLastIendFromFemFile(tFile);
                writer = FileUtils.StreamWriterWithRetry(tFile, true);
                writer.WriteLine(ModelFile.GetGravityFirstLine(lastLoadCaseNumber + 1.0));
                writer.WriteLine(ModelFile.GetGravitySecondLine(gravity));

                // The vertical force is gravity times turbine mass; for example, 9.81 times 100000
                // gives 981000.
                double fZ = gravity * turbineMass;
                // The moment is split by the angle between wind direction and yaw error. With a
                // moment of 1000, a wind direction of 90 and a yaw error of 0, the angle is 90
                // degrees, so M_Y is -1000 and M_X is about 0.
                double M_Y = -bendingMoment * Math.Sin(Transformation.DegreesToRadians(windDirection - yawError));
                double M_X = bendingMoment * Math.Cos(Transformation.DegreesToRadians(windDirection - yawError));
                // The load table number lastLoadCaseNumber + 2 matches the "TurbWght" name that
                // the TDLOAD method below writes for the same base number.
                string loadTableNumber = ConvertDoubleToString.ToFitInSinFormat(lastLoadCaseNumber + 2.0);
                string scale = ConvertDoubleToString.ToFitInSinFormat(1.0);
                string nulZero = ConvertDoubleToString.ToFitInSinFormat(0.0);
                writer.WriteLine(
                    "BNLOAD   " + loadTableNumber + " " + scale + " " + nulZero + " " + nulZero);
                string nodeNumber = ConvertDoubleToString.ToFitInSinFormat(interfaceNode);
                writer.WriteLine("         " + nodeNumber + " " + " 6.00000000E+00" + " " + nulZero + " " + nulZero);
                string fzString = ConvertDoubleToString.ToFitInSinFormat(fZ);
                string momentYString = ConvertDoubleToString.ToFitInSinFormat(M_Y);
                string momentXString = ConvertDoubleToString.ToFitInSinFormat(M_X);
                // Writes the values in the order Fz, M_Y, M_X and zero.
                writer.WriteLine("         " + fzString + " " + momentYString + " " + momentXString + " " + nulZero);

                writer.Flush();
                // The writer is closed before AppendIendCardToEndOfFile, so this writer no longer
                // holds the file. The second Close in finally has no further effect.
                writer.Close();

                FileModification.AppendIendCardToEndOfFile(tFile);
                return tFile;
            }
            catch (Exception e)
            {
                Log.Error("AddOneGravityLoadAndTurbineMassAndBendingMomentAtTheEndOfTheFile Exception: ", e);
                // A failure after RemoveLastIendFromFemFile propagates with the IEND card not yet
                // appended again.
                throw;
            }
            finally
            {
                writer?.Close();
            }
        }

        /// <summary>
        /// Writes TDLOAD names for lastLoadCaseNumber + 1 ("Gravity") and lastLoadCaseNumber + 2
        /// ("TurbWght"). Call it with the same base number as the load-appending method above so
        /// the names match those load cases.
        /// </summary>
        internal static string AddTdloadDescriptionForOneGravityLoadAndTurbineMassAndBendingMomentAtTheEndOfTheFile(string tFile, double lastLoadCaseNumber)
        {
            // Runs outside the try, so a failure to remove IEND propagates without the error log
            // below.
            FileModification.RemoveLastIendFromFemFile(tFile);
            StreamWriter writer = null;
            try
            {
                writer = FileUtils.StreamWriterWithRetry(tFile, true);

                var firstLoadCaseNames = ModelFile.GetLoadCaseNameTdload(lastLoadCaseNumber + 1.0, "Gravity");
                writer.WriteLine(firstLoadCaseNames.Item1);
                writer.WriteLine(firstLoadCaseNames.Item2);

                var secondLoadCaseNames = ModelFile.GetLoadCaseNameTdload(lastLoadCaseNumber + 2.0, "TurbWght");
                writer.WriteLine(secondLoadCaseNames.Item1);
                writer.WriteLine(secondLoadCaseNames.Item2);

                writer.Flush();
                writer.Close();

                FileModification.AppendIendCardToEndOfFile(tFile);
                return tFile;
            }
            catch (Exception e)
            {
                Log.Error("AddTdloadDescriptionForOneGravityLoadAndTurbineMassAndBendingMomentAtTheEndOfTheFile Exception: ", e);
                throw;
            }
            finally
            {
                writer?.Close();
            }
        }
    }
}
