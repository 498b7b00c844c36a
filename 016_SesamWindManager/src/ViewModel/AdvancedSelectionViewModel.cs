/*
 * Backs an advanced selection dialog for wave/wind load case combinations. It wraps each
 * combination in a preview row and builds filter definitions from column binding information. It
 * applies those filters either to the preview rows or to the Selected flags of the caller's
 * combinations. GetFilteredModel runs the filters in sequence: each filter keeps the union of rows
 * matched by its own specifications, and the filters together keep only rows every filter matched.
 * Column names and types are passed to the filter definitions through static members of
 * AdvancedSelectionFilterDefinition. AddViewBindingInformation must therefore run before any
 * filter is added. The visibility properties are computed on every read from a model built once in
 * the constructor.
 */
using MELVENIX.Sesam.Wind.Logger;
using SesamWindModel;
using System;
using System.Linq;
using SesamWindManager.Helpers;
using System.Reflection;
using MELVENIX.Sesam.Wind.Helpers.Math;
using MELVENIX.Sesam.Wind.Helpers.Windows.MessageWindow;
using System.Windows.Input;
using SesamWindManager.Models;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using SesamWindManager.Mvvm;

namespace SesamWindManager.ViewModel
{
    /// <summary>
    /// Visibility properties use BooleanToVisibility and the OnPropertyChanged overloads inherited
    /// from ScalableBaseViewModel.
    /// </summary>
    public class AdvancedSelectionViewModel : ScalableBaseViewModel
    {

        /// <summary>
        /// This is the caller's own collection: Select, Deselect and ReplaceAll change the Selected
        /// flags of its items in place, so the change shows wherever that collection is bound.
        /// </summary>
        private readonly ObservableCollection<SesamWindExtensionSetUpWaveWindCombination> waveWindCombination;
        /// <summary>
        /// Built in the constructor from an array copy of the combinations taken at construction
        /// time. It is only used to answer the visibility queries at the end of the class.
        /// </summary>
        private readonly SesamWindExtensionSetUp model;

        /// <summary>
        /// One preview row per combination. ShowPreview and ClearPreview change only these rows'
        /// Selected flags, never the underlying combinations.
        /// </summary>
        private ObservableCollection<AdvancedSelectionPreviewWaveWindCombination> previewModel;
        public ObservableCollection<AdvancedSelectionPreviewWaveWindCombination> PreviewModel
        {
            get => previewModel;
            set
            {
                previewModel = value;
                OnPropertyChanged("PreviewModel");
            }
        }

        /// <summary>
        /// Filters applied in collection order by GetFilteredModel. Each later filter only sees
        /// rows kept by the earlier ones.
        /// </summary>
        private ObservableCollection<AdvancedSelectionFilterDefinition> filterDefinitions;
        public ObservableCollection<AdvancedSelectionFilterDefinition> FilterDefinitions
        {
            get => filterDefinitions;
            set
            {
                filterDefinitions = value;
                OnPropertyChanged("FilterDefinitions");
            }
        }

        private string windowTitle = "Advanced Selection";
        public string WindowTitle
        {
            get => windowTitle;
            set
            {
                windowTitle = value;
                OnPropertyChanged(() => WindowTitle);
            }
        }

        public ICommand SelectCommand { get; private set; }
        public ICommand DeselectCommand { get; private set; }
        public ICommand AddFilterCommand { get; private set; }
        public ICommand DeleteFilterCommand { get; private set; }
        public ICommand ShowPreviewCommand { get; private set; }
        public ICommand ClearPreviewCommand { get; private set; }
        public ICommand ReplaceAllCommand { get; private set; }
        public ICommand ShowExplanationCommand { get; private set; }

        /// <summary>
        /// Leaves every command, collection and model field null, so none of the filtering methods
        /// can run on an instance made this way.
        /// </summary>
        public AdvancedSelectionViewModel()
        {

        }

        /// <summary>
        /// Setup order matters: PreviewModel is filled before GetColumnTypesInfo, which samples its
        /// first row. waveWindCombinations is converted to an array before the null check, so that
        /// check never sees null from a working call.
        /// </summary>
        public AdvancedSelectionViewModel(ObservableCollection<SesamWindExtensionSetUpWaveWindCombination> waveWindCombinations, SesamWindExtensionSetUpProjectSettings projectSettings = null)
        {
            waveWindCombination = waveWindCombinations;
            model = new SesamWindExtensionSetUp
            {
                ProjectSettings = projectSettings,
                WaveWindCombination = waveWindCombinations.ToArray()
            };

            var previewModelForDataGrid = new ObservableCollection<AdvancedSelectionPreviewWaveWindCombination>();

            if (waveWindCombination != null)
            {
                foreach (var d in waveWindCombination)
                {
                    previewModelForDataGrid.Add(new AdvancedSelectionPreviewWaveWindCombination(d));
                }
            }

            PreviewModel = previewModelForDataGrid;

            SelectCommand = new DelegateCommand(Select, CanSelect);
            DeselectCommand = new DelegateCommand(Deselect, CanDeselect);
            AddFilterCommand = new DelegateCommand(AddFilter, CanAddFilter);
            DeleteFilterCommand = new DelegateCommand<Guid>(DeleteFilter, CanDeleteFilter);
            ShowPreviewCommand = new DelegateCommand(ShowPreview, CanShowPreview);
            ClearPreviewCommand = new DelegateCommand(ClearPreview, CanClearPreview);
            ReplaceAllCommand = new DelegateCommand(ReplaceAll, CanReplaceAll);
            ShowExplanationCommand = new DelegateCommand(ShowExplanation, CanShowExplanationCommand);

            FilterDefinitions = new ObservableCollection<AdvancedSelectionFilterDefinition>();
            // The sea state simulation length column shows only when project settings exist and do
            // not use a global simulation length.
            SeastateSimLengthVisibility = projectSettings == null || projectSettings.UseSimulationLengthGlobal ? Visibility.Hidden : Visibility.Visible;
            InterfaceLoadsFilesVisibility = projectSettings == null || (projectSettings.ForceControlledAnalysis && projectSettings.WorkflowType == WorkflowType.SuperelementSequential)
                ? Visibility.Visible
                : Visibility.Hidden;
            // ColumnTypesInfo is static, so each new instance overwrites the value seen by all
            // filter definitions.
            AdvancedSelectionFilterDefinition.ColumnTypesInfo = GetColumnTypesInfo();
            SetInformationTexts();

            // The visibility getters read the model on demand. These notifications make existing
            // bindings re-read them once the model exists.
            this.OnPropertyChanged(() => FLSVisibility);
            this.OnPropertyChanged(() => ULSVisibility);
            this.OnPropertyChanged(() => FixedFEnvVisible);
            this.OnPropertyChanged(() => DepthVisible);
            this.OnPropertyChanged(() => FixedFGravBuoVisible);
            this.OnPropertyChanged(() => FixedSequentialCommonVisible);
            this.OnPropertyChanged(() => InterfaceLoadsFilesVisibility);
            this.OnPropertyChanged(() => FixedDirectResultsCommonVisible);
            this.OnPropertyChanged(() => FixedSequentialConstrainedVisible);
            this.OnPropertyChanged(() => FixedOccProbVisible);
            this.OnPropertyChanged(() => SeismicAccelerationFilesVisibility);
            this.OnPropertyChanged(() => SeismicDisplacementFilesVisibility);
            this.OnPropertyChanged(() => InterfaceDisplacementFilesVisibility);
        }

        /// <summary>
        /// Maps each public property name of a preview row to its type, skipping the selection flag
        /// and id, by reflecting on the first row. Returns null, not an empty dictionary, when
        /// there are no rows.
        /// </summary>
        private Dictionary<string, Type> GetColumnTypesInfo()
        {
            var columnsToSkip = new[] { "Selected", "UniqueId" };

            var columnsTypeInfo = new Dictionary<string, Type>();

            var sampleItem = PreviewModel.FirstOrDefault();

            if (sampleItem == null)
            {
                return null;
            }

            foreach (var propertyInfo in sampleItem.GetType().GetProperties())
            {
                if (!columnsToSkip.Contains(propertyInfo.Name))
                {
                    columnsTypeInfo.Add(propertyInfo.Name, propertyInfo.PropertyType);
                }
            }

            return columnsTypeInfo;
        }
        /// <summary>
        /// Must be called before AddFilter can succeed, because AddFilter reads the static
        /// BindingInfo set here. It also adds the first empty filter so the dialog opens with one
        /// row.
        /// </summary>
        public void AddViewBindingInformation(SortedDictionary<string, string> bindingInfo)
        {
            AdvancedSelectionFilterDefinition.BindingInfo = bindingInfo;
            this.AddFilter();
        }

        /// <summary>
        /// Enabled only when at least one filter exists, the first filter has both a column and a
        /// value, and every filter reports itself valid. The replace, deselect and preview commands
        /// share this rule.
        /// </summary>
        internal bool CanSelect()
        {
            if (FilterDefinitions == null || !FilterDefinitions.Any())
                return false;
            if (string.IsNullOrEmpty(FilterDefinitions[0].Filter1Selection) || string.IsNullOrEmpty(FilterDefinitions[0].Filter1Value)) return false;

            return FilterDefinitions.All(filterDefinition => filterDefinition.FilterIsValid);
        }
        /// <summary>
        /// Adds to the current selection. Example: with A selected and filters matching only B, A
        /// and B end up selected.
        /// </summary>
        public void Select()
        {
            List<AdvancedSelectionPreviewWaveWindCombination> filteredModel = GetFilteredModel();
            var filteredOids = filteredModel.Select(s => s.UniqueId).ToList();

            // Matching is by UniqueId, because filtered rows are preview wrappers, not the
            // combinations themselves.
            foreach (var loadCase in waveWindCombination.Where(l => filteredOids.Contains(l.UniqueId)))
            {
                loadCase.Selected = true;
            }
        }

        internal bool CanReplaceAll()
        {
            return CanSelect();
        }

        /// <summary>
        /// Clears every combination first, then selects the matches. Example: with A selected and
        /// filters matching only B, only B remains selected.
        /// </summary>
        public void ReplaceAll()
        {
            List<AdvancedSelectionPreviewWaveWindCombination> filteredModel = GetFilteredModel();
            var filteredOids = filteredModel.Select(s => s.UniqueId).ToList();

            foreach (var loadCase in waveWindCombination)
            {
                loadCase.Selected = false;
            }

            foreach (var loadCase in waveWindCombination.Where(l => filteredOids.Contains(l.UniqueId)))
            {
                loadCase.Selected = true;
            }
        }

        /// <summary>
        /// All() is true on an empty collection, so the first filter can always be added. After
        /// that, a new filter is allowed only when every existing one is valid.
        /// </summary>
        internal bool CanAddFilter()
        {
            return FilterDefinitions.All(f => f.FilterIsValid);
        }

        /// <summary>
        /// Column headers come from the keys of the shared BindingInfo, sorted with the default
        /// string comparer. A null BindingInfo makes this throw.
        /// </summary>
        public void AddFilter()
        {
            var columnHeaders = AdvancedSelectionFilterDefinition.BindingInfo.Keys.ToList();
            columnHeaders.Sort();

            var filter = new AdvancedSelectionFilterDefinition
            {
                ColumnHeaders = columnHeaders
            };

            FilterDefinitions.Add(filter);
        }

        /// <summary>
        /// Guid.Empty is refused, so a filter without an assigned Oid cannot be deleted.
        /// </summary>
        private static bool CanDeleteFilter(Guid filterOid)
        {
            return filterOid != Guid.Empty;
        }

        public void DeleteFilter(Guid filterOid)
        {
            // SingleOrDefault throws if two filters share the same Oid. It returns null when none
            // match, and then nothing happens.
            var filterToDelete = FilterDefinitions.SingleOrDefault(f => f.Oid == filterOid);

            if (filterToDelete != null)
            {
                FilterDefinitions.Remove(filterToDelete);
                // Raised in addition to the collection's own change event, so bindings to the
                // property itself refresh too.
                this.OnPropertyChanged("FilterDefinitions");
            }
        }

        internal bool CanDeselect()
        {
            return CanSelect();
        }

        /// <summary>
        /// Removes only the matches from the selection. Example: with A and B selected and filters
        /// matching B, only A stays selected.
        /// </summary>
        public void Deselect()
        {
            List<AdvancedSelectionPreviewWaveWindCombination> filteredModel = GetFilteredModel();
            var filteredOids = filteredModel.Select(s => s.UniqueId).ToList();

            foreach (var loadCase in waveWindCombination.Where(l => filteredOids.Contains(l.UniqueId)))
            {
                loadCase.Selected = false;
            }
        }

        public bool CanShowPreview()
        {
            return this.CanSelect();
        }

        /// <summary>
        /// Resets all preview flags first so rows from an earlier preview do not remain marked. The
        /// filtered list holds the same row objects as PreviewModel, so setting Selected here marks
        /// them in the grid.
        /// </summary>
        public void ShowPreview()
        {
            ClearPreview();
            List<AdvancedSelectionPreviewWaveWindCombination> filteredModel = GetFilteredModel();

            foreach (var loadCase in filteredModel)
            {
                loadCase.Selected = true;
            }
        }

        private string information;
        public string Information
        {
            get => information;
            set
            {
                information = value;
                OnPropertyChanged(() => Information);
            }
        }

        private string actionsInformation;
        public string ActionsInformation
        {
            get => actionsInformation;
            set
            {
                actionsInformation = value;
                OnPropertyChanged(() => ActionsInformation);
            }
        }

        private string previewInformation;
        public string PreviewInformation
        {
            get => previewInformation;
            set
            {
                previewInformation = value;
                OnPropertyChanged(() => PreviewInformation);
            }
        }

        /// <summary>
        /// The texts describe the same OR-within-a-filter and AND-across-filters logic that
        /// GetFilteredModel applies.
        /// </summary>
        private void SetInformationTexts()
        {
            Information = "A single filter selects load cases by making a union (OR) of the specifications." + Environment.NewLine +
                                 "When multiple filters are used the load cases are selected by making an intersection (AND) of the results of all filters." + Environment.NewLine +
                                 Environment.NewLine +
                                 "Several filters can be created for each column." + Environment.NewLine +
                                 Environment.NewLine +
                                 "Specification value syntax:" + Environment.NewLine +
                                 "  - Text filter: single value or multiple values separated by ';', case sensitive." + Environment.NewLine +
                                 "  - Number filter: single value or multiple values separated by ';', ranges specified as 'x:y', '>x', '<x'.";
            ActionsInformation = "Apply changes to the row selection on the Wave/Wind tab.";
            PreviewInformation = "View preview of resulting rows from filters.";
        }

        /// <summary>
        /// The explanation command is always enabled.
        /// </summary>
        private static bool CanShowExplanationCommand()
        {
            return true;
        }

        /// <summary>
        /// Opens the syntax explanation as a modal dialog, scaled by the user's window scale
        /// setting.
        /// </summary>
        private static void ShowExplanation()
        {
            var messageWindow = new MessageWindow("A single filter selects load cases by making a union (OR) of the specifications." + Environment.NewLine +
                                         "When multiple filters are used the load cases are selected by making an intersection (AND) of the results of all filters." + Environment.NewLine +
                                         Environment.NewLine +
                                         "Several filters can be created for each column." + Environment.NewLine +
                                         Environment.NewLine +
                                         "Specification value syntax:" + Environment.NewLine +
                                         "  - Text filter: single value or multiple values separated by ';', case sensitive." + Environment.NewLine +
                                         "  - Number filter: single value or multiple values separated by ';'," + Environment.NewLine +
                                         "    ranges specified as 'x:y', '>x', '<x'.", caption: "Advanced Selection Explained", scaleFactor: Properties.Settings.Default.WindowScaleFactor);

            messageWindow.ShowDialog();
        }

        /// <summary>
        /// Starts with every preview row and narrows the list once per filter. Example: filter one
        /// keeps rows {1,2,3} and filter two matches {2,3,4} among those, so the result is {2,3}. A
        /// filter whose property type is not string, double or int narrows nothing.
        /// </summary>
        private List<AdvancedSelectionPreviewWaveWindCombination> GetFilteredModel()
        {
            var filteredModel = PreviewModel.ToList();

            // GetFilterValues is called once per filter per run, so the parsed values are not
            // cached between runs.
            foreach (var filterDefinition in FilterDefinitions)
            {
                var filterValues = filterDefinition.GetFilterValues();

                if (filterValues.PropertyType == typeof(string))
                {
                    var filterOids = GetIdsForFilteredItemsUsingTextFilter(filterValues, filteredModel);
                    filteredModel = filteredModel.Where(s => filterOids.Contains(s.UniqueId)).ToList();
                }
                else if (filterValues.PropertyType == typeof(double))
                {
                    var filterOids = GetIdsForFilteredItemsUsingDoubleFilter(filterValues, filteredModel);
                    filteredModel = filteredModel.Where(s => filterOids.Contains(s.UniqueId)).ToList();
                }
                else if (filterValues.PropertyType == typeof(int))
                {
                    var filterOids = GetIdsForFilteredItemsUsingIntFilter(filterValues, filteredModel);
                    filteredModel = filteredModel.Where(s => filterOids.Contains(s.UniqueId)).ToList();
                }
            }

            return filteredModel;
        }

        /// <summary>
        /// Returns ids of rows matching any of the text specifications. If no specifications were
        /// parsed, the empty result removes every row in GetFilteredModel.
        /// </summary>
        private static List<string> GetIdsForFilteredItemsUsingTextFilter(FilterValues filterValues, List<AdvancedSelectionPreviewWaveWindCombination> selectionModel)
        {
            if (filterValues.ValueListText == null || !filterValues.ValueListText.Any())
                return new List<string>();

            var filteredOids = new List<string>();

            // Each tuple pairs a match type with a search text. Any match type other than the
            // three handled adds no ids.
            foreach (var textSpecificationTuple in filterValues.ValueListText)
            {
                var searchOidsForSpecification = new List<string>();
                switch (textSpecificationTuple.Item1)
                {
                    case TextSpecificationType.StartsWith:
                        // Rows listing this property as disabled are never matched. The string
                        // comparison is case-sensitive, as the help text states.
                        var startsWithFiltered = selectionModel
                            .Where(s => !s.DisabledProperties.Contains(filterValues.PropertyName) && GetStringPropertyValue(s, filterValues.PropertyName).StartsWith(textSpecificationTuple.Item2)).ToList();

                        searchOidsForSpecification.AddRange(startsWithFiltered.Select(s => s.UniqueId).ToList());
                        break;

                    case TextSpecificationType.EndsWith:

                        var endsWithFiltered = selectionModel
                            .Where(s => !s.DisabledProperties.Contains(filterValues.PropertyName) && GetStringPropertyValue(s, filterValues.PropertyName).EndsWith(textSpecificationTuple.Item2)).ToList();

                        searchOidsForSpecification.AddRange(endsWithFiltered.Select(s => s.UniqueId).ToList());
                        break;

                    case TextSpecificationType.Contains:

                        var containsFiltered = selectionModel
                            .Where(s => !s.DisabledProperties.Contains(filterValues.PropertyName) && GetStringPropertyValue(s, filterValues.PropertyName).Contains(textSpecificationTuple.Item2)).ToList();

                        searchOidsForSpecification.AddRange(containsFiltered.Select(s => s.UniqueId).ToList());
                        break;
                }

                filteredOids.AddRange(searchOidsForSpecification);
            }

            // A row matched by several specifications is listed once.
            return filteredOids.Distinct().ToList();
        }

        /// <summary>
        /// Unions four independent kinds of criteria: exact values, a greater-than bound, a
        /// less-than bound, and inclusive ranges. Example: with values {1}, range (3,5) and
        /// greater-than 10, a value of 4 matches through the range, 12 through the bound, and 2
        /// through none.
        /// </summary>
        private static List<string> GetIdsForFilteredItemsUsingDoubleFilter(FilterValues filterValues, List<AdvancedSelectionPreviewWaveWindCombination> selectionModel)
        {
            var filteredOids = new List<string>();

            if (filterValues.ValueListDouble != null && filterValues.ValueListDouble.Any())
            {
                foreach (var d in filterValues.ValueListDouble)
                {
                    // Equality uses Basics.NearlyEqual with a tolerance of 1e-13 instead of ==, so
                    // a stored value that differs slightly from the typed value can still match.
                    var filtered = selectionModel.Where(s => !s.DisabledProperties.Contains(filterValues.PropertyName) &&
                                Basics.NearlyEqual(GetDoublePropertyValue(s, filterValues.PropertyName), d, 1e-13)); // OR

                    filteredOids.AddRange(filtered.Select(s => s.UniqueId).ToList());
                }
            }

            // The bounds are nullable: null means that kind of criterion was not given. The bounds
            // are strict, so a value equal to the bound does not match.
            if (filterValues.ValueGreaterThanDouble != null)
            {
                var filtered = selectionModel.Where(s => !s.DisabledProperties.Contains(filterValues.PropertyName) &&
                                GetDoublePropertyValue(s, filterValues.PropertyName) > (double)filterValues.ValueGreaterThanDouble); // OR

                filteredOids.AddRange(filtered.Select(s => s.UniqueId).ToList());
            }

            if (filterValues.ValueLessThanDouble != null)
            {
                var filtered = selectionModel.Where(s => !s.DisabledProperties.Contains(filterValues.PropertyName) &&
                                GetDoublePropertyValue(s, filterValues.PropertyName) < (double)filterValues.ValueLessThanDouble); // OR

                filteredOids.AddRange(filtered.Select(s => s.UniqueId).ToList());
            }

            if (filterValues.ValueListRangeDouble != null && filterValues.ValueListRangeDouble.Any())
            {
                foreach (var (lower, upper) in filterValues.ValueListRangeDouble)
                {
                    var filtered = selectionModel.Where(s => !s.DisabledProperties.Contains(filterValues.PropertyName) && IsInRange(GetDoublePropertyValue(s, filterValues.PropertyName), (lower, upper))); // OR

                    filteredOids.AddRange(filtered.Select(s => s.UniqueId).ToList());
                }
            }

            // When no criterion was given, the list stays empty and the filter removes every row.
            return filteredOids.Distinct().ToList();
        }

        /// <summary>
        /// Both ends are inclusive: range (3,5) accepts 3 and 5 but not 5.0001. If lower is greater
        /// than upper, no value matches.
        /// </summary>
        internal static bool IsInRange(double valueToCheck, (double lower, double upper) range)
        {
            return range.lower <= valueToCheck && valueToCheck <= range.upper;
        }


        /// <summary>
        /// Integer form of the same inclusive check, used by the int filter's ranges.
        /// </summary>
        internal static bool IsInRange(int valueToCheck, (int lower, int upper) range)
        {
            return range.lower <= valueToCheck && valueToCheck <= range.upper;
        }

        /// <summary>
        /// Same union of exact values, bounds and inclusive ranges as the double filter, applied to
        /// int properties. An int filter with no criteria also empties the result.
        /// </summary>
        private static List<string> GetIdsForFilteredItemsUsingIntFilter(FilterValues filterValues, List<AdvancedSelectionPreviewWaveWindCombination> selectionModel)
        {
            var filteredOids = new List<string>();

            if (filterValues.ValueListInt != null && filterValues.ValueListInt.Any())
            {
                foreach (var i in filterValues.ValueListInt)
                {
                    var filtered = selectionModel.Where(s => !s.DisabledProperties.Contains(filterValues.PropertyName) && GetIntPropertyValue(s, filterValues.PropertyName) == i); // OR

                    filteredOids.AddRange(filtered.Select(s => s.UniqueId).ToList());
                }
            }

            // The int property value is compared against the bound after conversion to double.
            if (filterValues.ValueGreaterThanInt != null)
            {
                var filtered = selectionModel.Where(s => !s.DisabledProperties.Contains(filterValues.PropertyName) &&
                                GetIntPropertyValue(s, filterValues.PropertyName) > (double)filterValues.ValueGreaterThanInt); // OR

                filteredOids.AddRange(filtered.Select(s => s.UniqueId).ToList());
            }

            if (filterValues.ValueLessThanInt != null)
            {
                var filtered = selectionModel.Where(s => !s.DisabledProperties.Contains(filterValues.PropertyName) &&
                                GetIntPropertyValue(s, filterValues.PropertyName) < (double)filterValues.ValueLessThanInt); // OR

                filteredOids.AddRange(filtered.Select(s => s.UniqueId).ToList());
            }

            if (filterValues.ValueListRangeInt != null && filterValues.ValueListRangeInt.Any())
            {
                foreach (var (lower, upper) in filterValues.ValueListRangeInt)
                {
                    var filtered = selectionModel.Where(s => !s.DisabledProperties.Contains(filterValues.PropertyName) && IsInRange(GetIntPropertyValue(s, filterValues.PropertyName), (lower, upper))); // OR

                    filteredOids.AddRange(filtered.Select(s => s.UniqueId).ToList());
                }
            }

            return filteredOids.Distinct().ToList();
        }

        /// <summary>
        /// A null property value is treated as an empty string, so the text comparisons are never
        /// called on null.
        /// </summary>
        private static string GetStringPropertyValue(object obj, string propertyName)
        {
            var value = GetPropertyValue(obj, propertyName);
            return value == null ? string.Empty : (string)value;
        }

        /// <summary>
        /// This is an unboxing cast: it throws unless the property holds a boxed double, so a
        /// property that is null or of another type fails here.
        /// </summary>
        private static double GetDoublePropertyValue(object obj, string propertyName)
        {
            return (double)GetPropertyValue(obj, propertyName);
        }

        /// <summary>
        /// This unboxing cast also needs an exact boxed int and throws otherwise.
        /// </summary>
        private static int GetIntPropertyValue(object obj, string propertyName)
        {
            return (int)GetPropertyValue(obj, propertyName);
        }

        /// <summary>
        /// Looks the property up by name through reflection on the row's runtime type. Throws
        /// ApplicationException when a filter names a property the row does not have.
        /// </summary>
        private static object GetPropertyValue(object obj, string propertyName)
        {
            PropertyInfo prop = obj.GetType().GetProperty(propertyName);

            if (prop != null)
                return prop.GetValue(obj);

            throw new ApplicationException("Could not find the property " + propertyName);
        }

        /// <summary>
        /// The clear-preview command is always enabled.
        /// </summary>
        private static bool CanClearPreview()
        {
            return true;
        }

        /// <summary>
        /// Resets only the preview rows, so the actual Wave/Wind selection is untouched.
        /// </summary>
        public void ClearPreview()
        {
            foreach (var lc in PreviewModel)
            {
                lc.Selected = false;
            }
        }

        /// <summary>
        /// Set once in the constructor from the project settings and otherwise unchanged in this
        /// class.
        /// </summary>
        private Visibility seastateSimLengthVisibility;
        public Visibility SeastateSimLengthVisibility
        {
            get => seastateSimLengthVisibility;
            set
            {
                seastateSimLengthVisibility = value;
                OnPropertyChanged(() => SeastateSimLengthVisibility);
            }
        }

        /// <summary>
        /// The visibility and coupled-analysis properties below compute their value on every read
        /// from the model snapshot. Their setters are empty, so a binding that writes to them has
        /// no effect.
        /// </summary>
        public Visibility FLSVisibility
        {
            get => BooleanToVisibility(model.FLSVisible());
            set { }
        }

        public Visibility ULSVisibility
        {
            get => BooleanToVisibility(model.ULSVisible());
            set { }
        }

        public Visibility SeismicAccelerationFilesVisibility
        {
            get => BooleanToVisibility(model.SeismicAccelerationFilesVisible());
            set { }
        }

        public Visibility SeismicDisplacementFilesVisibility
        {
            get => BooleanToVisibility(model.SeismicAccelerationFilesVisible());
            set { }
        }

        public Visibility InterfaceDisplacementFilesVisibility
        {
            get => BooleanToVisibility(model.InterfaceDisplacementFilesVisible());
            set { }
        }

        /// <summary>
        /// The constructor also raises a change notification for this property. The value shown
        /// always comes from the model's own query.
        /// </summary>
        public Visibility InterfaceLoadsFilesVisibility
        {
            get => BooleanToVisibility(model.InterfaceLoadsFilesVisible());
            set { }
        }

        public Visibility FixedDirectResultsCommonVisible
        {
            get => BooleanToVisibility(model.FixedDirectResultsCommonVisible());
            set { }
        }

        public Visibility DepthVisible
        {
            get => BooleanToVisibility(model.DepthVisible());
            set { }
        }

        public Visibility FixedSequentialCommonVisible
        {
            get => BooleanToVisibility(model.FixedSequentialCommonVisible());
            set { }
        }

        public Visibility FixedFGravBuoVisible
        {
            get => BooleanToVisibility(model.FixedFGravBuoVisible());
            set { }
        }

        public Visibility FixedFEnvVisible
        {
            get => BooleanToVisibility(model.FixedFEnvVisible());
            set { }
        }

        public Visibility FixedSequentialConstrainedVisible
        {
            get => BooleanToVisibility(model.FixedSequentialConstrainedVisible());
            set { }
        }

        public Visibility FixedOccProbVisible
        {
            get => BooleanToVisibility(model.FixedOccProbVisible());
            set { }
        }

        /// <summary>
        /// Exposed as a plain bool rather than a Visibility, so any conversion must happen in the
        /// binding.
        /// </summary>
        public bool CoupledAnalysisBladedVisible
        {
            get => model.CoupledAnalysisBladedVisible();
            set { }
        }

        public bool CoupledAnalysisSimaVisible
        {
            get => model.CoupledAnalysisSimaVisible();
            set { }
        }
    }
}
