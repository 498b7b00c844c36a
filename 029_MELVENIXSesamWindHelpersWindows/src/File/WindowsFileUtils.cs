using System;
using System.IO;
using System.Windows;

namespace MELVENIX.Sesam.Wind.Helpers.Windows.File
{
    /// <summary>
    /// File operations that may have to ask the user before they go on.
    /// </summary>
    public static class WindowsFileUtils
    {
        /// <summary>
        /// Name of the file in a workspace folder that tells who works on the workspace. It holds
        /// "user@machine". MELVENIX.Sesam.Wind.Helpers.File.FileUtils.ReleaseProject removes it.
        /// </summary>
        public const string ClaimFileName = "SesamWindManager.claim";

        /// <summary>
        /// The owner written into the claim file by this process.
        /// </summary>
        public static string ClaimOwner => Environment.UserName + "@" + Environment.MachineName;

        /// <summary>
        /// Claims the workspace folder for this user and machine, so that two sessions do not
        /// write the same workspace. A folder claimed by someone else is taken over only when the
        /// user agrees; without a user interface (DOS mode) it is taken over without asking,
        /// because the batch run was started on purpose. A folder that does not exist has nothing
        /// to claim. Returns false when the claim was refused or could not be written.
        /// </summary>
        public static bool ClaimProject(string projectFolder, bool isDosMode, double windowScaleFactor)
        {
            if (string.IsNullOrEmpty(projectFolder) || !Directory.Exists(projectFolder))
            {
                return true;
            }

            var claimFile = Path.Combine(projectFolder, ClaimFileName);
            try
            {
                if (System.IO.File.Exists(claimFile))
                {
                    var owner = System.IO.File.ReadAllText(claimFile).Trim();
                    if (owner == ClaimOwner)
                    {
                        return true;
                    }

                    if (!isDosMode && owner.Length > 0)
                    {
                        var question = new MessageWindow.MessageWindow(
                            $"The workspace{Environment.NewLine}{projectFolder}{Environment.NewLine}is in use by '{owner}'." +
                            $"{Environment.NewLine}{Environment.NewLine}Press OK to take it over, or Cancel to leave it.",
                            "Workspace in use", MessageBoxButton.OKCancel, windowScaleFactor, 60);
                        question.ShowDialog();
                        if (question.Result != MessageBoxResult.OK)
                        {
                            return false;
                        }
                    }
                }

                System.IO.File.WriteAllText(claimFile, ClaimOwner);
                return true;
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                if (!isDosMode)
                {
                    new MessageWindow.MessageWindow($"The workspace{Environment.NewLine}{projectFolder}{Environment.NewLine}cannot be claimed: {e.Message}",
                        "Workspace error", MessageBoxButton.OK, windowScaleFactor, 60).ShowDialog();
                }

                return false;
            }
        }

        /// <summary>
        /// Copies the source file over the target file. When the target cannot be replaced (in use,
        /// read-only) the user is told and may try again.
        /// </summary>
        public static void ReplaceTargetFileWithSourceFile(string sourceFile, string targetFile, double windowScaleFactor)
        {
            while (true)
            {
                try
                {
                    var targetFolder = Path.GetDirectoryName(targetFile);
                    if (!string.IsNullOrEmpty(targetFolder))
                    {
                        Directory.CreateDirectory(targetFolder);
                    }

                    System.IO.File.Copy(sourceFile, targetFile, true);
                    return;
                }
                catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
                {
                    var retry = new MessageWindow.MessageWindow(
                        $"The file{Environment.NewLine}{targetFile}{Environment.NewLine}cannot be replaced: {e.Message}" +
                        $"{Environment.NewLine}{Environment.NewLine}Close the program that uses it and press OK to try again, or Cancel to keep the old file.",
                        "File in use", MessageBoxButton.OKCancel, windowScaleFactor, 60);
                    retry.ShowDialog();
                    if (retry.Result != MessageBoxResult.OK)
                    {
                        return;
                    }
                }
            }
        }
    }
}
