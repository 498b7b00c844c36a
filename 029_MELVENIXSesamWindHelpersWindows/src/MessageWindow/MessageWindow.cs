using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace MELVENIX.Sesam.Wind.Helpers.Windows.MessageWindow
{
    /// <summary>
    /// A scalable message box. The affirmative button (OK or Yes) gives <see cref="MessageBoxResult.OK"/>,
    /// No gives <see cref="MessageBoxResult.No"/> and Cancel gives <see cref="MessageBoxResult.Cancel"/>.
    /// Closing the window without a button leaves <see cref="Result"/> at <see cref="MessageBoxResult.None"/>.
    /// </summary>
    public class MessageWindow : Window
    {
        /// <summary>
        /// Average width of one character of the message font, relative to the font size, used to
        /// turn a width in characters into a width in device independent units.
        /// </summary>
        private const double CharacterWidthFactor = 0.6;

        /// <param name="message">Text shown in the window.</param>
        /// <param name="caption">Window title.</param>
        /// <param name="button">Buttons shown.</param>
        /// <param name="scaleFactor">Scale of the whole window content (the application zoom).</param>
        /// <param name="widthInCharacters">Maximum width of the text in characters; 0 or less gives no limit.</param>
        public MessageWindow(string message, string caption = "", MessageBoxButton button = MessageBoxButton.OKCancel,
            double scaleFactor = 1.0, int widthInCharacters = 0)
        {
            Title = caption;
            SizeToContent = SizeToContent.WidthAndHeight;
            ResizeMode = ResizeMode.NoResize;
            ShowInTaskbar = false;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            Result = MessageBoxResult.None;

            var application = Application.Current;
            var activeWindow = application != null && application.Dispatcher.CheckAccess() ? application.MainWindow : null;
            if (activeWindow != null && activeWindow != this && activeWindow.IsLoaded)
            {
                Owner = activeWindow;
            }
            else
            {
                WindowStartupLocation = WindowStartupLocation.CenterScreen;
            }

            var text = new TextBlock
            {
                Text = message,
                TextWrapping = TextWrapping.Wrap,
                Margin = new Thickness(12)
            };
            if (widthInCharacters > 0)
            {
                text.MaxWidth = widthInCharacters * text.FontSize * CharacterWidthFactor;
            }

            var buttons = new StackPanel
            {
                Orientation = Orientation.Horizontal,
                HorizontalAlignment = HorizontalAlignment.Right,
                Margin = new Thickness(12, 0, 12, 12)
            };
            switch (button)
            {
                case MessageBoxButton.OK:
                    buttons.Children.Add(CreateButton("OK", MessageBoxResult.OK, true, false));
                    break;
                case MessageBoxButton.OKCancel:
                    buttons.Children.Add(CreateButton("OK", MessageBoxResult.OK, true, false));
                    buttons.Children.Add(CreateButton("Cancel", MessageBoxResult.Cancel, false, true));
                    break;
                case MessageBoxButton.YesNo:
                    buttons.Children.Add(CreateButton("Yes", MessageBoxResult.OK, true, false));
                    buttons.Children.Add(CreateButton("No", MessageBoxResult.No, false, true));
                    break;
                case MessageBoxButton.YesNoCancel:
                    buttons.Children.Add(CreateButton("Yes", MessageBoxResult.OK, true, false));
                    buttons.Children.Add(CreateButton("No", MessageBoxResult.No, false, false));
                    buttons.Children.Add(CreateButton("Cancel", MessageBoxResult.Cancel, false, true));
                    break;
            }

            var panel = new StackPanel
            {
                LayoutTransform = new ScaleTransform(scaleFactor, scaleFactor)
            };
            panel.Children.Add(text);
            panel.Children.Add(buttons);
            Content = panel;
        }

        /// <summary>
        /// The button the user pressed.
        /// </summary>
        public MessageBoxResult Result { get; private set; }

        /// <summary>
        /// Shows the window without waiting for it to be closed.
        /// </summary>
        public void ShowWindow()
        {
            Show();
        }

        private Button CreateButton(string text, MessageBoxResult result, bool isDefault, bool isCancel)
        {
            var button = new Button
            {
                Content = text,
                MinWidth = 75,
                Margin = new Thickness(6, 0, 0, 0),
                Padding = new Thickness(8, 2, 8, 2),
                IsDefault = isDefault,
                IsCancel = isCancel
            };
            button.Click += (_, _) =>
            {
                Result = result;
                Close();
            };
            return button;
        }
    }
}
