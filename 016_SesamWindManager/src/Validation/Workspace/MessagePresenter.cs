/*
 * Shows builder texts in a modal MessageWindow scaled by the saved window scale setting.
 * ShowMessage offers only OK and shows nothing in silent mode, while AskQuestion offers OK and
 * Cancel and returns true only when OK was chosen.
 */
using System.Windows;
using MELVENIX.Sesam.Wind.Helpers.Windows.MessageWindow;

namespace SesamWindManager.Validation.Workspace;

internal static class MessagePresenter
{
    public static void ShowMessage(string messageToDisplay,
        string title = "File errors", bool isSilentMode = false)
    {
        if (isSilentMode)
        {
            return;
        }

        var messageWindow = new MessageWindow(messageToDisplay, title, MessageBoxButton.OK,
            Properties.Settings.Default.WindowScaleFactor, 60);
        messageWindow.ShowDialog();
    }

    public static bool AskQuestion(string messageToDisplay, string title = "File errors")
    {
        var messageWindow = new MessageWindow(messageToDisplay, title, MessageBoxButton.OKCancel,
            Properties.Settings.Default.WindowScaleFactor, 60);
        messageWindow.ShowDialog();
        return messageWindow.Result == MessageBoxResult.OK;
    }
}
