using System.Windows.Controls;

namespace SesamWindManager.Controls;

/// <summary>
/// Represents a button with the default functionality of an edit button.
/// </summary>
public class EditButton : Button
{
}
