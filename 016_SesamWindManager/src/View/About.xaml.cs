/*
 * Shows the program version in the About window and offers two actions. The PIN button opens a PIN
 * dialog and hands that dialog's result on as this window's result. The licences button looks for
 * THIRD_PARTY_LICENSES.txt by searching upward from the folder of the executing assembly, then
 * opens it in the text viewer named in the settings. FindThirdPartyLicensesFile is internal
 * static, so it needs no window instance. When it returns null or empty, the click handler shows
 * an information message instead of opening a file.
 */
using System;
using System.IO;
using System.Windows;
using System.Reflection;
using MELVENIX.Sesam.Wind.Helpers.AppStarter;
using MELVENIX.Sesam.Wind.Helpers.File;
using SesamWindManager.Properties;
using SesamWindManager.Providers;

namespace SesamWindManager.View;

public partial class About : Window {
  public About() {
    InitializeComponent();
    VersionNumber.Text = "Version: " + AppVersionProvider.ProgramVersionWithDorV;
  }

  private void PINButton_Click(object sender, RoutedEventArgs e) {
    try {
      var pinWindow = new PIN();
      DialogResult = pinWindow.ShowDialog();

      Close();
    } catch (Exception) {
    }
  }

  private void ThirdPartyLicenses_Click(object sender, RoutedEventArgs e) {
    try {
      string filePath = FindThirdPartyLicensesFile();
      if (!string.IsNullOrEmpty(filePath)) {
        string baseDirectory = Path.GetDirectoryName(filePath);
        string fileName = Path.GetFileName(filePath);
        // The viewer helper takes the folder and the file name separately, so the path that was
        // found is split first.
        StartApplication.OpenTextFileViewer(baseDirectory, fileName, Settings.Default.TextEditor);
      } else {
        MessageBox.Show("THIRD_PARTY_LICENSES.txt file not found.", "File Not Found", MessageBoxButton.OK, MessageBoxImage.Information);
      }
    } catch (Exception ex) {
      MessageBox.Show("Error opening third party licences file: " + ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
    }
  }

  internal static string FindThirdPartyLicensesFile() {
    string startPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

    if (!string.IsNullOrEmpty(startPath)) {
      // The search begins in the assembly's folder and passes 7 as the limit on how far upward it
      // looks.
      return FilesInFolders.FindFileInFoldersAbove(startPath, "THIRD_PARTY_LICENSES.txt", 7);
    } else {
      return null;
    }
  }
}
