using System.Windows.Controls;

namespace SesamWindManager.Controls;

/// <summary>
/// Represents a button with the default functionality of a reset button.
/// </summary>
public class ResetButton : Button
{
}
