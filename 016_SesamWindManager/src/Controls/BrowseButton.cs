using System.Windows.Controls;

namespace SesamWindManager.Controls;

/// <summary>
/// Represents a button with the default functionality of a browse button.
/// </summary>
public class BrowseButton : Button
{
}
