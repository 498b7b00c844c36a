/*
 * Static file-system helpers that pass paths through GetLongPathIfNeeded before touching the disk
 * and log to the console with a UTC time prefix. Long paths on non-Linux platforms get the \\?\
 * prefix. The delete, checksum and length calls each handle failures in their own way: logging,
 * returning a default, or rethrowing.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Cryptography;

namespace OBBEBEX.One.Compute.Core.Utilities
{
    public static class FileHelper
    {
        public const string DosDevicePathPrefix = @"\\?\";

        public static bool IsLongPath(string path)
        {
            return path.StartsWith(DosDevicePathPrefix);
        }

        public static string GetLongPathIfNeeded(string path)
        {
            // Linux paths are returned unchanged, including null or empty ones.
            if (RuntimeInformation.IsOSPlatform(OSPlatform.Linux))
            {
                return path;
            }

            if (string.IsNullOrEmpty(path))
            {
                return null;
            }

            // Paths of up to 200 characters are left as they are; only longer ones get the prefix.
            if (path.Length <= 200)
            {
                return path;
            }

            if (path.StartsWith(DosDevicePathPrefix))
            {
                return path;
            }

            // The prefix is added and each \.\ is collapsed to \, so a long C:\a\.\b... becomes
            // \\?\C:\a\b....
            return (DosDevicePathPrefix + path).Replace(@"\.\", @"\");
        }

        public static void DeleteFileIfExists(string path)
        {
            try
            {
                path = GetLongPathIfNeeded(path);
                if (File.Exists(path))
                {
                    Log($"DeleteFileIfExists; Deleting file '{path}'.");
                    File.SetAttributes(path, FileAttributes.Normal);
                    File.Delete(path);
                }
            }
            catch (UnauthorizedAccessException)
            {
                // Denied access is only logged, so the caller is not told that the file remains.
                Log($"DeleteFileIfExists; ERROR: Failed to delete file '{path}'. Unauthorized access!");
            }
            catch (Exception ex)
            {
                Log($"{nameof(DeleteFileIfExists)}; ERROR: {ex}");
                // Any other failure is rethrown as an ArgumentException for path, with the
                // original exception text as its message.
                throw new ArgumentException(ex.ToString(), nameof(path));
            }
        }

        public static void CreateDirectoryForFileIfNotExists(string filePath)
        {
            try
            {
                // Directory.GetParent returns null for a root path, so FullName throws there, and
                // the exception is logged and rethrown.
                var directoryName = Directory.GetParent(filePath).FullName;
                if (!Directory.Exists(directoryName))
                {
                    Directory.CreateDirectory(directoryName);
                }
            }
            catch (Exception ex)
            {
                Log($"Unable to create directory. ERROR: {ex}");
                throw;
            }
        }

        public static string MakeDirectorySeparatorsConsistent(string path)
        {
            // Null or empty input gives null. Otherwise '/' becomes '\' on Windows, while on Linux
            // both separators are '/' and the path is left unchanged.
            return string.IsNullOrEmpty(path) ? null : path.Replace(Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar);
        }

        public static string GetLocalFileCheckSum(string path)
        {
            try
            {
                using (var stream = new FileStream(GetLongPathIfNeeded(path), FileMode.Open, FileAccess.Read))
                using (var md5 = MD5.Create())
                {
                    // The MD5 hash is returned as Base64, and any failure returns an empty string.
                    return Convert.ToBase64String(md5.ComputeHash(stream));
                }
            }
            catch (Exception ex)
            {
                Log($"{nameof(GetLocalFileCheckSum)} {ex.InnerException}");
                return string.Empty;
            }
        }

        public static long GetLocalFileLength(string path)
        {
            try
            {
                var fileInfo = new FileInfo(GetLongPathIfNeeded(path));
                return fileInfo.Length;
            }
            catch (Exception ex)
            {
                Log($"{nameof(GetLocalFileLength)} {ex.InnerException}");
                // -1 marks a failure such as a missing file, since real lengths are never
                // negative.
                return -1;
            }
        }

        static void Log(string message)
        {
            Console.WriteLine(GetLogPrefix() + message);
        }

        static string GetLogPrefix()
        {
            return GetTimestamp() + "\t";
        }

        static string GetTimestamp()
        {
            // Time of day only, such as 14:05:09 GMT, with no date.
            return $"{DateTime.UtcNow:HH:mm:ss} GMT";
        }
    }
}
