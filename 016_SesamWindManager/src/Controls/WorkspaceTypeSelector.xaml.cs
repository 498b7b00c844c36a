/*
 * Keeps three mutually exclusive check flags in step with a two-way bindable workspace type, and
 * collapses two of the choices when only FLS should be offered. Setting the dependency property
 * runs its change callback, which calls SelectWorkspaceType and sets one flag to true. That flag's
 * setter writes the workspace type back and clears the other two flags. Equality guards in each
 * setter end this loop after one round.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using SesamWindModel;
using static SesamWindManager.Controls.WorkspaceTypeSelector;

namespace SesamWindManager.Controls;

/// <summary>
/// Interaction logic for WorkspaceTypeSelector.xaml
/// </summary>
public partial class WorkspaceTypeSelector : UserControl, INotifyPropertyChanged
{
    /// <summary>
    /// Binds two-way by default, so a ticked flag flows back to the bound source. The callback runs
    /// only when the value actually changes.
    /// </summary>
    public static readonly DependencyProperty SelectedWorkspaceTypeProperty =
           DependencyProperty.Register("SelectedWorkspaceType", typeof(WorkspaceType), typeof(WorkspaceTypeSelector),
               new FrameworkPropertyMetadata(
            WorkspaceType.Default,
            FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (o, args) => (o as WorkspaceTypeSelector)?.SelectWorkspaceType((WorkspaceType)args.NewValue)));

    /// <summary>
    /// The callback runs only on a change, so visibility stays at its property defaults until a
    /// value other than AllSelectors is assigned.
    /// </summary>
    public static readonly DependencyProperty VisibleWorkspaceTypeSelectorsProperty =
           DependencyProperty.Register("VisibleWorkspaceTypeSelectors", typeof(WorkspaceTypeVisibleSelectors), typeof(WorkspaceTypeSelector),
               new FrameworkPropertyMetadata(
            WorkspaceTypeVisibleSelectors.AllSelectors,
            FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (o, args) => (o as WorkspaceTypeSelector)?.SelectVisibleWorkspaceType((WorkspaceTypeVisibleSelectors)args.NewValue)));

    /// <summary>
    /// Starts true to match the Default value of the workspace type property.
    /// </summary>
    private bool isDefaultChecked = true;

    private bool isUlsChecked;

    private bool isFlsChecked;


    public event PropertyChangedEventHandler? PropertyChanged;

    [Flags]
    public enum WorkspaceTypeVisibleSelectors
    {
        FLS,
        ULS,
        AllSelectors
    }

    public WorkspaceTypeSelector()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Any value other than FLS or ULS selects Default.
    /// </summary>
    public void SelectWorkspaceType(WorkspaceType value)
    {
        if (value == WorkspaceType.FLS)
            IsFlsChecked = true;
        else if (value == WorkspaceType.ULS)
            IsUlsChecked = true;
        else
            IsDefaultChecked = true;
    }

    /// <summary>
    /// FLS collapses the Default and ULS choices, and every other value shows them. These are plain
    /// properties, so change notifications are raised here by hand.
    /// </summary>
    public void SelectVisibleWorkspaceType(WorkspaceTypeVisibleSelectors value)
    {
        if (value == WorkspaceTypeVisibleSelectors.FLS)
        {
            DefaultCheckedVisible = Visibility.Collapsed;
            UlsCheckedVisible = Visibility.Collapsed;
        }
        else
        {
            DefaultCheckedVisible = Visibility.Visible;
            UlsCheckedVisible = Visibility.Visible;
        }
        OnPropertyChanged(nameof(DefaultCheckedVisible));
        OnPropertyChanged(nameof(UlsCheckedVisible));
    }

    public WorkspaceType SelectedWorkspaceType
    {
        get => (WorkspaceType)GetValue(SelectedWorkspaceTypeProperty);
        set
        {
            // Stops re-entry: a flag setter assigns this property, and the change callback then
            // calls SelectWorkspaceType, which sets the same flag again.
            if ((WorkspaceType)GetValue(SelectedWorkspaceTypeProperty) == value)
                return;

            SetValue(SelectedWorkspaceTypeProperty, value);
            SelectWorkspaceType(value);
        }
    }

    public WorkspaceTypeVisibleSelectors VisibleWorkspaceTypeSelectors
    {
        get => (WorkspaceTypeVisibleSelectors)GetValue(VisibleWorkspaceTypeSelectorsProperty);
        set => SetValue(VisibleWorkspaceTypeSelectorsProperty, value);
    }

    public Visibility DefaultCheckedVisible { get; set; }
    public Visibility FlsCheckedVisible { get; set; }
    public Visibility UlsCheckedVisible { get; set; }

    public bool IsDefaultChecked
    {
        get => isDefaultChecked;
        set
        {
            if (isDefaultChecked == value)
            {
                return;
            }

            // The field is stored before the cascade. Trace: IsUlsChecked = true stores true, sets
            // the type to ULS, and the callback sets IsUlsChecked = true, which hits the guard and
            // returns.
            isDefaultChecked = value;

            if (value)
            {
                SelectedWorkspaceType = WorkspaceType.Default;
                // Setting a flag to false only updates its field and raises a notification. It
                // never changes the workspace type.
                IsUlsChecked = false;
                IsFlsChecked = false;
            }

            OnPropertyChanged(nameof(IsDefaultChecked));
        }
    }
    public bool IsUlsChecked
    {
        get => isUlsChecked;
        set
        {
            if (isUlsChecked == value)
            {
                return;
            }

            isUlsChecked = value;

            if (value)
            {
                SelectedWorkspaceType = WorkspaceType.ULS;
                IsDefaultChecked = false;
                IsFlsChecked = false;
            }

            OnPropertyChanged(nameof(IsUlsChecked));
        }
    }

    public bool IsFlsChecked
    {
        get => isFlsChecked;
        set
        {
            if (isFlsChecked == value)
            {
                return;
            }

            isFlsChecked = value;
            if (value)
            {
                SelectedWorkspaceType = WorkspaceType.FLS;
                IsDefaultChecked = false;
                IsUlsChecked = false;
            }

            OnPropertyChanged(nameof(IsFlsChecked));
        }
    }

    protected void OnPropertyChanged(string? propertyName)
    {
        PropertyChanged?.Invoke(this,
            new PropertyChangedEventArgs(propertyName));
    }
}
