using System.Windows.Controls;

namespace SesamWindManager.Controls;

/// <summary>
/// Represents a folder button used for browsing.
/// </summary>
public class BrowseFolderButton : Button
{
}
