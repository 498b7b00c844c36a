using System.Windows.Controls;

namespace SesamWindManager.Controls;

/// <summary>
/// Represents a button for opening a folder.
/// </summary>
public class OpenFolderButton : Button
{
}
