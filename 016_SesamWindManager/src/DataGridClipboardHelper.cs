using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace SesamWindManager;

/// <summary>
/// Handles clipboard copy operations for DataGrid controls.
/// After a copy command that originates from a DataGrid has executed, the text on the clipboard
/// is captured and written back, so that the clipboard holds a plain text result.
/// </summary>
internal static class DataGridClipboardHelper
{
    /// <summary>
    /// Registers the CommandManager.Executed handler on the specified window so that
    /// copy commands originating from a DataGrid are intercepted.
    /// </summary>
    /// <param name="window">The window that hosts the DataGrid(s).</param>
    internal static void Register(Window window)
    {
        // handledEventsToo is needed because DataGrid marks its copy command as handled, and
        // without it this handler would never run.
        window.AddHandler(
            CommandManager.ExecutedEvent,
            new ExecutedRoutedEventHandler(OnCopyExecuted),
            handledEventsToo: true);
    }

    /// <summary>
    /// Called by the WPF CommandManager after a command has been executed.
    /// Only processes application-level copy commands that originated from within a DataGrid.
    /// Captures the copied text, clears the clipboard and sets the text again.
    /// </summary>
    private static void OnCopyExecuted(object sender, ExecutedRoutedEventArgs e)
    {
        if (!ReferenceEquals(e.Command, ApplicationCommands.Copy))
        {
            return;
        }

        if (!IsWithinDataGrid(e.OriginalSource))
        {
            return;
        }

        try
        {
            // Clipboard access can throw when another process holds the clipboard, so every step
            // sits inside the try.
            if (!Clipboard.ContainsText())
            {
                return;
            }

            string capturedText = Clipboard.GetText();
            if (string.IsNullOrEmpty(capturedText))
            {
                return;
            }

            // Clearing first drops the other formats the copy left, leaving only the plain text.
            Clipboard.Clear();
            Clipboard.SetText(capturedText);
        }
        catch (Exception)
        {
        }
    }

    private static bool IsWithinDataGrid(object source)
    {
        DependencyObject? current = source as DependencyObject;
        while (current != null)
        {
            if (current is DataGrid)
            {
                return true;
            }

            // VisualTreeHelper.GetParent accepts only visuals, so a non-visual source such as a
            // text element can throw here.
            current = VisualTreeHelper.GetParent(current);
        }

        return false;
    }
}
