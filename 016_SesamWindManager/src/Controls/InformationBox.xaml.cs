/*
 * Shows a text message with an icon, a background and a border whose look follows a colour scheme,
 * plus a string command and a switch for a details button. The icon path and both colours are
 * plain notifying properties, not dependency properties. When ColorScheme changes, its static
 * callback replaces all three with the Error set or, for any other value, the Information set.
 * Until ColorScheme first changes, the fields hold the Information values, which match the enum's
 * default.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using SesamWindManager.Mvvm;

namespace SesamWindManager.Controls;

/// <summary>
/// Interaction logic for InformationBox.xaml.
/// </summary>
public partial class InformationBox : INotifyPropertyChanged
{
    /// <summary>
    /// Each scheme has a background colour, a border colour and a relative icon path. The
    /// Information set also gives the backing fields their starting values.
    /// </summary>
    private const string InformationBackgroundColor = "#e5f5fb";
    private const string InformationBorderColor = "#33b2e1";
    private const string InformationIconPath = "../Resources/question-mark-circle.png";
    private const string ErrorBackgroundColor = "#ffe2e3";
    private const string ErrorBorderColor = "#cc4148";
    private const string ErrorIconPath = "../Resources/exclamation-circle.png";

    public static readonly DependencyProperty TextProperty = DependencyProperty.Register(
        nameof(Text),
        typeof(string),
        typeof(InformationBox),
        new FrameworkPropertyMetadata(string.Empty));

    /// <summary>
    /// No default value is given, so the property starts at the enum's default, Information. The
    /// callback does not run for that initial value.
    /// </summary>
    public static readonly DependencyProperty ColorSchemeProperty = DependencyProperty.Register(
        nameof(ColorScheme),
        typeof(ColorSchemeDefinition), 
        typeof(InformationBox), 
        new FrameworkPropertyMetadata(OnErrorChanged));

    /// <summary>
    /// The command takes a string parameter, which is supplied through CommandParameter and
    /// defaults to null.
    /// </summary>
    public static readonly DependencyProperty CommandProperty = DependencyProperty.Register(
        nameof(Command),
        typeof(DelegateCommand<string>),
        typeof(InformationBox),
        new FrameworkPropertyMetadata(null));

    public static readonly DependencyProperty CommandParameterProperty = DependencyProperty.Register(
        nameof(CommandParameter),
        typeof(string),
        typeof(InformationBox),
        new FrameworkPropertyMetadata(null));

    /// <summary>
    /// Defaults to true, so the details button setting is on unless turned off.
    /// </summary>
    public static readonly DependencyProperty ShowDetailsButtonProperty = DependencyProperty.Register(
        nameof(ShowDetailsButton),
        typeof(bool),
        typeof(InformationBox),
        new FrameworkPropertyMetadata(true));

    /// <summary>
    /// These start with the Information values, so the box has a full scheme before any ColorScheme
    /// change.
    /// </summary>
    private string iconPath = InformationIconPath;
    private string backgroundColor = InformationBackgroundColor;
    private string borderColor = InformationBorderColor;

    public InformationBox() =>
        this.InitializeComponent();

    public string Text
    {
        get => (string)this.GetValue(TextProperty);
        set => this.SetValue(TextProperty, value);
    }

    public ColorSchemeDefinition ColorScheme
    {
        get => (ColorSchemeDefinition)this.GetValue(ColorSchemeProperty);
        set => this.SetValue(ColorSchemeProperty, value);
    }

    public DelegateCommand<string> Command
    {
        get => (DelegateCommand<string>)this.GetValue(CommandProperty);
        set => this.SetValue(CommandProperty, value);
    }

    public string CommandParameter
    {
        get => (string)this.GetValue(CommandParameterProperty);
        set => this.SetValue(CommandParameterProperty, value);
    }

    public bool ShowDetailsButton
    {
        get => (bool)this.GetValue(ShowDetailsButtonProperty);
        set => this.SetValue(ShowDetailsButtonProperty, value);
    }

    /// <summary>
    /// Each of the three setters skips notification when the value is unchanged, so reapplying the
    /// same scheme raises no PropertyChanged events.
    /// </summary>
    public string IconPath
    {
        get => this.iconPath;
        set
        {
            if (this.iconPath == value)
            {
                return;
            }

            this.iconPath = value;
            this.OnPropertyChanged(nameof(this.IconPath));
        }
    }

    public string BackgroundColor
    {
        get => this.backgroundColor;
        set
        {
            if (this.backgroundColor == value)
            {
                return;
            }

            this.backgroundColor = value;
            this.OnPropertyChanged(nameof(this.BackgroundColor));
        }
    }

    public string BorderColor
    {
        get => this.borderColor;
        set
        {
            if (this.borderColor == value)
            {
                return;
            }

            this.borderColor = value;
            this.OnPropertyChanged(nameof(this.BorderColor));
        }
    }

    /// <summary>
    /// Runs on every ColorScheme change. It ignores senders that are not an InformationBox and
    /// values that are not a ColorSchemeDefinition. Error gets the error set. Every other value
    /// falls through to the information set, so a new enum member would display as Information
    /// until it is handled here.
    /// </summary>
    private static void OnErrorChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
    {
        if (sender is not InformationBox informationBox)
        {
            return;
        }

        if (e.NewValue is not ColorSchemeDefinition colorScheme)
        {
            return;
        }

        if (colorScheme == ColorSchemeDefinition.Error)
        {
            informationBox.IconPath = ErrorIconPath;
            informationBox.BackgroundColor = ErrorBackgroundColor;
            informationBox.BorderColor = ErrorBorderColor;
            return;
        }

        informationBox.IconPath = InformationIconPath;
        informationBox.BackgroundColor = InformationBackgroundColor;
        informationBox.BorderColor = InformationBorderColor;
    }

    protected void OnPropertyChanged(string propertyName) =>
        this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// Information is listed first, so it is the default value of ColorScheme.
    /// </summary>
    public enum ColorSchemeDefinition
    {
        Information,
        Error
    }
}
