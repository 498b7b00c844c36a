/*
 * Tracks which load-case rows of the combination grid pass a set of check-box filters: two for
 * selection (Selected, Not Selected) and five for analysis state (Created, Processing, Completed,
 * Faulted, Other). It also keeps menu header texts that show how many rows each filter lets
 * through. IsLoadCaseVisible and Rows apply the filters to the combinations held by the main
 * window view model. Counts are kept two ways: a full recount over the view model whenever a
 * filter flag changes or Initialize runs, which refills two per-key counter dictionaries; and
 * cheap incremental updates to those dictionaries on job state changes and grid selection
 * operations, after which headers are rebuilt from the cached counters alone. The constructor must
 * finish before any recount runs, and the cached path relies on every key already having an entry
 * in both dictionaries.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using MELVENIX.Sesam.Wind.Logger;
using GALDALOR.Sesam.Wind.ExecutionModel;
using OBBEBEX.One.TaskExecution;
using SesamWindManager.Mvvm;
using SesamWindManager.ViewModel;
using SesamWindModel;

namespace SesamWindManager.Models
{
    /// <summary>
    /// Every flag and header setter below reports its change through OnPropertyChanged from
    /// NotifyPropertyChangedBase.
    /// </summary>
    public class FilterAnalysisState : NotifyPropertyChangedBase
    {
        private static readonly ISWiMLog Log = LoggerFactory.CreateLogger(MethodBase.GetCurrentMethod()?.DeclaringType);

        // This was to keep track of state while thet grid was in-variant
        public event EventHandler OnRefreshRequired;

        /// <summary>
        /// Source of the combinations that are counted and filtered; when it is null the instance
        /// runs in test mode.
        /// </summary>
        private readonly MainWindowViewModel viewModel;

        /// <summary>
        /// Denominator of the top-level menu header. Only a full recount from the view model sets
        /// it, so the cached path keeps comparing against the last full count.
        /// </summary>
        private int totalNoOfLoadCases;

        /// <summary>
        /// True only when constructed without a view model; it lets UpdateFilterDisplayInformation
        /// run even though no combinations exist.
        /// </summary>
        private bool IsInTestMode { get; set; }

        public FilterAnalysisState(MainWindowViewModel viewModel)
        {
            this.viewModel = viewModel;
            IsInTestMode = this.viewModel == null;

            InitialiseMenuHeaders();
            InitializeCache();
            // Turns on all seven filters while isInitialized is still false, so each setter's
            // recount returns at once; the first full recount comes from Initialize or a later
            // flag change.
            SetAllFilterValues(true);
            isInitialized = true;
        }

        private const string FilterMenuKey = "FilterMenu";
        internal const string SelectedKey = "Selected";
        internal const string NotSelectedKey = "NotSelected";
        internal const string CreatedKey = "Created";
        internal const string ProcessingKey = "Processing";
        internal const string CompletedKey = "Completed";
        internal const string FaultedKey = "Faulted";
        internal const string OtherKey = "Other";
        /// <summary>
        /// Set last in the constructor. Until then UpdateFilterDisplayInformation does nothing, so
        /// the setters called during construction don't count against a half-built object.
        /// </summary>
        private readonly bool isInitialized;

        /// <summary>
        /// Resets headers to their plain texts and every counter to zero. It then recounts from the
        /// view model, which refills both counter dictionaries, sets the load-case total, rewrites
        /// every header and raises OnRefreshRequired.
        /// </summary>
        public void Initialize()
        {
            InitialiseMenuHeaders();
            InitializeCache();

            // run it without using cache
            UpdateFilterDisplayInformation(false);
        }

        private void InitialiseMenuHeaders()
        {
            FilterMenuHeader = DefaultFilterHeaders[FilterMenuKey];
            FilterSelectedHeader = DefaultFilterHeaders[SelectedKey];
            FilterNotSelectedHeader = DefaultFilterHeaders[NotSelectedKey];
            FilterCreatedHeader = DefaultFilterHeaders[CreatedKey];
            FilterProcessingHeader = DefaultFilterHeaders[ProcessingKey];
            FilterCompletedHeader = DefaultFilterHeaders[CompletedKey];
            FilterFaultedHeader = DefaultFilterHeaders[FaultedKey];
            FilterOtherHeader = DefaultFilterHeaders[OtherKey];
        }

        private void InitializeCache()
        {
            // Walks all eight default header keys, including the top-level menu key, so the cached
            // path can index either dictionary for any key without a KeyNotFoundException.
            foreach (var filterKey in DefaultFilterHeaders.Keys)
            {
                SetNoOfItemsShownForState(filterKey, 0);
                SetTotalNoOfItemsForState(filterKey, 0);
            }
        }

        private string filterMenuHeader;
        public string FilterMenuHeader
        {
            get => filterMenuHeader;
            set
            {
                filterMenuHeader = value;
                OnPropertyChanged(() => FilterMenuHeader);
            }
        }

        private string filterSelectedHeader;
        public string FilterSelectedHeader
        {
            get => filterSelectedHeader;
            set
            {
                filterSelectedHeader = value;
                OnPropertyChanged(() => FilterSelectedHeader);
            }
        }

        private bool filterSelected;
        /// <summary>
        /// Like the other six filter flags, this setter acts only on a real change and then runs a
        /// full recount from the view model; setting the same value twice does no work.
        /// </summary>
        public bool FilterSelected
        {
            get => filterSelected;
            set
            {
                if (filterSelected != value)
                {
                    filterSelected = value;
                    OnPropertyChanged(() => FilterSelected);
                    UpdateFilterDisplayInformation();
                }
            }
        }

        private string filterNotSelectedHeader;
        public string FilterNotSelectedHeader
        {
            get => filterNotSelectedHeader;
            set
            {
                filterNotSelectedHeader = value;
                OnPropertyChanged(() => FilterNotSelectedHeader);
            }
        }

        private bool filterNotSelected;
        public bool FilterNotSelected
        {
            get => filterNotSelected;
            set
            {
                if (filterNotSelected != value)
                {
                    filterNotSelected = value;
                    OnPropertyChanged(() => FilterNotSelected);
                    UpdateFilterDisplayInformation();
                }
            }
        }

        private string filterCreatedHeader;
        public string FilterCreatedHeader
        {
            get => filterCreatedHeader;
            set
            {
                if (filterCreatedHeader != value)
                {
                    filterCreatedHeader = value;
                    OnPropertyChanged(() => FilterCreatedHeader);
                }
            }
        }

        private bool filterCreated;
        public bool FilterCreated
        {
            get => filterCreated;
            set
            {
                if (filterCreated != value)
                {
                    filterCreated = value;
                    OnPropertyChanged(() => FilterCreated);
                    UpdateFilterDisplayInformation();
                }
            }
        }

        private string filterProcessingHeader;
        public string FilterProcessingHeader
        {
            get => filterProcessingHeader;
            set
            {
                if (filterProcessingHeader != value)
                {
                    filterProcessingHeader = value;
                    OnPropertyChanged(() => FilterProcessingHeader);
                }
            }
        }

        private bool filterProcessing;
        public bool FilterProcessing
        {
            get => filterProcessing;
            set
            {
                if (filterProcessing != value)
                {
                    filterProcessing = value;
                    OnPropertyChanged(() => FilterProcessing);
                    UpdateFilterDisplayInformation();
                }
            }
        }

        private string filterCompletedHeader;
        public string FilterCompletedHeader
        {
            get => filterCompletedHeader;
            set
            {
                if (filterCompletedHeader != value)
                {
                    filterCompletedHeader = value;
                    OnPropertyChanged(() => FilterCompletedHeader);
                }
            }
        }

        private bool filterCompleted;
        public bool FilterCompleted
        {
            get => filterCompleted;
            set
            {
                if (filterCompleted != value)
                {
                    filterCompleted = value;
                    OnPropertyChanged(() => FilterCompleted);
                    UpdateFilterDisplayInformation();
                }
            }
        }

        private string filterFaultedHeader;
        public string FilterFaultedHeader
        {
            get => filterFaultedHeader;
            set
            {
                filterFaultedHeader = value;
                OnPropertyChanged(() => FilterFaultedHeader);
            }
        }

        private bool filterFaulted;
        public bool FilterFaulted
        {
            get => filterFaulted;
            set
            {
                if (filterFaulted != value)
                {
                    filterFaulted = value;
                    OnPropertyChanged(() => FilterFaulted);
                    UpdateFilterDisplayInformation();
                }
            }
        }

        private string filterOtherHeader;
        public string FilterOtherHeader
        {
            get => filterOtherHeader;
            set
            {
                filterOtherHeader = value;
                OnPropertyChanged(() => FilterOtherHeader);
            }
        }

        private bool filterOther;
        /// <summary>
        /// The getter is private, so other classes can set the Other filter but not read it back;
        /// IsChecked, IsLoadCaseVisible and GetActiveFilters' callers read it from inside.
        /// </summary>
        public bool FilterOther
        {
            private get => filterOther;
            set
            {
                if (filterOther != value)
                {
                    filterOther = value;
                    OnPropertyChanged(() => FilterOther);
                    UpdateFilterDisplayInformation();
                }
            }
        }

        /// <summary>
        /// Flags are set one by one, so each flag that changes triggers its own full recount, up to
        /// seven in a row, and the earlier recounts see a mix of old and new flags.
        /// </summary>
        public void SetAllFilterValues(bool value)
        {
            FilterSelected = value;
            FilterNotSelected = value;
            FilterCreated = value;
            FilterProcessing = value;
            FilterCompleted = value;
            FilterFaulted = value;
            FilterOther = value;
        }

        /// <summary>
        /// Names the one combination property whose change affects the state filters; a new list is
        /// built on each read. UpdateFilterDisplayInformationCache raises a change on this same
        /// property for every case it handles.
        /// </summary>
        public List<string> PropertyStringsToFilterOn => new() { nameof(SesamWindExtensionSetUpWaveWindCombination.AnalysisState) };

        /// <summary>
        /// A case must first pass the selection gate and then match at least one checked state
        /// filter. Example: a selected Faulted case with FilterSelected on and FilterFaulted off
        /// passes the first gate but no state test, so the result is false. Any object that isn't a
        /// combination is hidden.
        /// </summary>
        public bool IsLoadCaseVisible(object obj)
        {
            if (obj is not SesamWindExtensionSetUpWaveWindCombination combination)
            {
                return false;
            }

            if (combination.Selected)
            {
                if (!FilterSelected)
                {
                    return false;
                }
            }
            else
            {
                if (!FilterNotSelected)
                {
                    return false;
                }
            }

            // Each state test pairs one flag with one state, so a Completed case is shown only by
            // FilterCompleted. States outside the four named ones fall through to the Other test.
            if (FilterCreated && combination.AnalysisState == AnalysisState.Created)
            {
                return true;
            }

            if (FilterProcessing && combination.AnalysisState == AnalysisState.Processing)
            {
                return true;
            }

            if (FilterCompleted && combination.AnalysisState == AnalysisState.Completed)
            {
                return true;
            }

            if (FilterFaulted && combination.AnalysisState == AnalysisState.Faulted)
            {
                return true;
            }

            if (FilterOther && IsOtherStatus(combination))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// The rows of the load case grid: the combinations of the workspace that the filter shows.
        /// </summary>
        public List<SesamWindExtensionSetUpWaveWindCombination> Rows =>
            viewModel?.Model?.WaveWindCombination?.Where(IsLoadCaseVisible).ToList() ?? new List<SesamWindExtensionSetUpWaveWindCombination>();

        /// <summary>
        /// Moves one case from the counters of its previous job state to those of its current one.
        /// It then rebuilds the headers from the cached counters only, without reading the view
        /// model or raising OnRefreshRequired. A null previous state is counted as Other.
        /// </summary>
        public void StateHasChanged(JobEvent jobEvent)
        {
            TaskExecutionJobState? previousState = jobEvent.PreviousState;
            var currentState = jobEvent.Job.JobState;

            StateHasChanged(previousState, currentState);

            // re-compute our data as sometimes  the job states do not match, Created/Scheduling 
            UpdateFilterDisplayInformation(true);
        }

        public void StateHasChanged(AnalysisState? oldState, AnalysisState newState)
        {
            // The casts between AnalysisState and TaskExecutionJobState convert by underlying
            // value, so the two enums' members must line up value for value; a null old state
            // stays null.
            TaskExecutionJobState? previousState = oldState is not null ? (TaskExecutionJobState)oldState : null;
            TaskExecutionJobState currentState = (TaskExecutionJobState)newState;

            StateHasChanged(previousState, currentState);
            UpdateFilterDisplayInformation(true);
        }

        // This invoke updates to the main adjustment using the cache is much faster than re-accessing the view model 
        private void StateHasChanged(TaskExecutionJobState? oldState, TaskExecutionJobState newState)
        {
            //Recalc the old state
            var oldFilterKey = oldState is not null ? MapStateToFilterKey((AnalysisState)oldState) : MapStateToFilterKey(null);
            // The shown counter only moves when FilterSelected and the key's filter are checked,
            // because UpdateNoOfItemsShownForState returns early for an unchecked key. The total
            // counter always moves.
            if (FilterSelected)
            {
                UpdateNoOfItemsShownForState(oldFilterKey, -1);
            }
            // The total counter drops whether or not any filter is checked and is clamped at zero.
            // With a null old state it is the Other total that is decremented, so a first
            // transition lowers Other by one only if it is above zero.
            UpdateTotalNoOfItemsForState(oldFilterKey, -1);

            // Recalc the new state
            var newFilterKey = MapStateToFilterKey((AnalysisState)newState);
            // Example with all filters on and counters Processing 3 and Completed 5: a change from
            // Processing to Completed leaves Processing at 2 shown and 2 total, and Completed at 6
            // shown and 6 total.
            if (IsChecked(newFilterKey) && FilterSelected)
            {
                UpdateNoOfItemsShownForState(newFilterKey, 1);
            }
            
            UpdateTotalNoOfItemsForState(newFilterKey, 1);
        }

        /// <summary>
        /// Adjusts the cached counters after the grid selects or unselects a batch of cases,
        /// without a recount. For each case, one is taken from the old selection key and added to
        /// the new one in both the shown and total counters. The three affected headers and the
        /// top-level header are rewritten, and the case raises its AnalysisState change. An empty
        /// list changes nothing, not even the headers.
        /// </summary>
        public void UpdateFilterDisplayInformationCache(GridOperation userOperation, List<SesamWindExtensionSetUpWaveWindCombination> loadCases)
        {
            foreach (var loadCase in loadCases)
            {
                var stateKey = MapStateToFilterKey(loadCase.AnalysisState);

                string oldKey, newKey;
                int noOfItems = 0;
                // Stays zero through the three header updates below, whose returned sums are
                // discarded; the top-level total is rebuilt from the dictionary further down.
                int totalNoOfItemsShown = 0;
                int totalNoOfItemsForFilter;
                // Fixed at -1: the old key gets -1 and the new key gets +1, so the combined count
                // of Selected and Not Selected stays the same.
                var stockToUpdate = -1;

                if (userOperation == GridOperation.Selected)
                {
                    oldKey = NotSelectedKey;
                    newKey = SelectedKey;
                }
                else if (userOperation == GridOperation.Unselected)
                {
                    oldKey = SelectedKey;
                    newKey = NotSelectedKey;
                }
                else
                {
                    // This returns from the whole method, not just this case, so any operation
                    // other than Selected or Unselected leaves all counters and headers untouched.
                    return;
                }

                // If the filter for the state is visible, then remove it from the count
                if (IsChecked(stateKey))
                {
                    /* If the result now returned is not selected and we only show selected (Do not show ones that are not selected,
                     * then we need to remove it from our count
                     * If it's been selected, the opposite
                     */
                    if ((!loadCase.Selected && FilterSelected && !FilterNotSelected) ||
                        (loadCase.Selected && !FilterSelected && FilterNotSelected))
                    {
                        // Either move hides the case, so its state shows one case less.
                        UpdateNoOfItemsShownForState(stateKey, -1);

                        // Example: only Show Selected is checked and a Completed case with a total
                        // of 5 is unselected. The case now fails the selection gate, so
                        // Completed's shown count drops from, say, 4 to 3, and its header becomes
                        // "Show Completed (showing 3 of 5)".
                        noOfItems = IsChecked(stateKey) ? NoOfItemsShownPerState[stateKey] : 0;
                        totalNoOfItemsForFilter = TotalNoOfItemsPerState[stateKey];
                        UpdateMenuTextForItem(stateKey, totalNoOfItemsShown, totalNoOfItemsForFilter, ref noOfItems);
                    }
                }

                // Recalc the old metric
                if (IsChecked(oldKey))
                {
                    // The shown counter of the selection key moves only when its filter is
                    // checked, and UpdateNoOfItemsShownForState ignores unchecked keys as well;
                    // the total below always moves.
                    UpdateNoOfItemsShownForState(oldKey, stockToUpdate);
                }

                UpdateTotalNoOfItemsForState(oldKey, stockToUpdate);

                noOfItems = IsChecked(oldKey) ? NoOfItemsShownPerState[oldKey] : 0;
                totalNoOfItemsForFilter = TotalNoOfItemsPerState[oldKey];
                UpdateMenuTextForItem(oldKey, totalNoOfItemsShown, totalNoOfItemsForFilter, ref noOfItems);

                // Add the new Item
                if (IsChecked(newKey))
                {
                    UpdateNoOfItemsShownForState(newKey, -stockToUpdate);
                }

                UpdateTotalNoOfItemsForState(newKey, -stockToUpdate);

                noOfItems = IsChecked(newKey) ? NoOfItemsShownPerState[newKey] : 0;
                totalNoOfItemsForFilter = TotalNoOfItemsPerState[newKey];
                UpdateMenuTextForItem(newKey, totalNoOfItemsShown, totalNoOfItemsForFilter, ref noOfItems);

                // Update Total total 
                totalNoOfItemsShown = 0;
                // Sums only the five state keys. Each case also sits in one selection key, so
                // adding those would count it twice, and within this class the top-level key's
                // counter stays at zero.
                foreach (var kvp in NoOfItemsShownPerState)
                {
                    if (kvp.Key != SelectedKey && kvp.Key != NotSelectedKey)
                    {
                        totalNoOfItemsShown += kvp.Value;
                    }
                }

                UpdateFilterMenuHeader(totalNoOfItemsShown);

                // Raises the change notification for AnalysisState on the case itself, the one
                // property named in PropertyStringsToFilterOn.
                loadCase.RaisePropertyChangedAnalysisState();
            }
        }

        // This is a more involved lookup to update the information from an invariant grid
        public void UpdateFilterDisplayInformation(bool useCachedStateInformation = false)
        {
            // Because && binds tighter than ||, this returns when the constructor hasn't finished,
            // or when there are no combinations outside test mode. In test mode it goes on, and a
            // full recount finds no combinations and counts zero.
            if (!isInitialized || viewModel?.Model?.WaveWindCombination == null && !IsInTestMode)
            {
                return;
            }

            try
            {
                // We don't use the filter menu key as this is a sum of the other filters
                // Therefore we use a counter to keep  track
                var allItems = DefaultFilterHeaders.Keys;
                int totalNoOfItemsShown = 0;
                // Key order from the concurrent dictionary isn't fixed. That doesn't matter,
                // because each key is handled on its own and the shown total is a plain sum.
                foreach (var menuItemKey in allItems)
                {
                    if (menuItemKey == FilterMenuKey)
                    {
                        continue;
                    }

                    int noOfFilteredItems, totalNoOfItemsInFilter;
                    if (useCachedStateInformation)
                    {
                        // The cached path shows zero for an unchecked key and reads the total as
                        // stored. Both indexers rely on InitializeCache having created the key.
                        noOfFilteredItems = IsChecked(menuItemKey) ? NoOfItemsShownPerState[menuItemKey] : 0;
                        totalNoOfItemsInFilter = TotalNoOfItemsPerState[menuItemKey];
                    }
                    else
                    {
                        noOfFilteredItems = GetNoOfFilteredItemsUsingViewModel(menuItemKey, out totalNoOfItemsInFilter);
                    }

                    totalNoOfItemsShown = UpdateMenuTextForItem(menuItemKey, totalNoOfItemsShown,
                        totalNoOfItemsInFilter, ref noOfFilteredItems);

                    if (useCachedStateInformation)
                    {
                        continue;
                    }

                    // Stores the count after UpdateMenuTextForItem may have zeroed it through the
                    // ref, so the cache holds zero shown for every unchecked filter.
                    SetNoOfItemsShownForState(menuItemKey, noOfFilteredItems);
                    SetTotalNoOfItemsForState(menuItemKey, totalNoOfItemsInFilter);
                }

                if (!useCachedStateInformation)
                {
                    // A null at any link gives zero, and zero shown against zero load cases makes
                    // the top header read "showing all".
                    totalNoOfLoadCases = viewModel?.Model?.WaveWindCombination?.Length ?? 0;
                }

                UpdateFilterMenuHeader(totalNoOfItemsShown);

                if (!useCachedStateInformation)
                {
                    // Only a full recount asks the view to refresh; the cached path changes header
                    // texts and nothing else.
                    RefreshViewRequired();
                }
            }
            catch (Exception e)
            {
                Log.Error("Exception in:UpdateFilterDisplayInformation => ", e);
                // Logs and rethrows, so the caller, often a filter setter, still sees the original
                // exception.
                throw;
            }
        }

        /// <summary>
        /// With 10 load cases and 7 shown, the header becomes "_Filters (showing 7 of 10)"; with 10
        /// of 10, or 0 of 0, it becomes "_Filters (showing all)". A count of -1 makes
        /// GetUpdatedHeader return the plain default text.
        /// </summary>
        private void UpdateFilterMenuHeader(int noOfItemsShown)
        {
            if (noOfItemsShown == totalNoOfLoadCases)
            {
                FilterMenuHeader = GetUpdatedHeader(FilterMenuKey, -1) + " (showing all)";
            }
            else
            {
                FilterMenuHeader = GetUpdatedHeader(FilterMenuKey, -1) ?? "";
                FilterMenuHeader += $" (showing {noOfItemsShown} of {totalNoOfLoadCases})";
            }
        }

        /// <summary>
        /// Writes one filter's header and returns the running total of shown cases, which grows
        /// only for checked state keys. Checked with fewer shown than total gives "Show Completed
        /// (showing 2 of 5)", and checked with all shown gives "Show Completed (5)". Unchecked
        /// forces the caller's count to zero through the ref and gives "Show Completed (showing 0
        /// of 5)".
        /// </summary>
        private int UpdateMenuTextForItem(string menuItemKey, int totalNoOfItemsShown,int totalNoOfItemsForFilter, ref int noOfFilteredItems)
        {
            if (IsChecked(menuItemKey))
            {
                if (menuItemKey != SelectedKey && menuItemKey != NotSelectedKey)
                {
                    totalNoOfItemsShown += noOfFilteredItems;
                }

                if (noOfFilteredItems < totalNoOfItemsForFilter) // Implies we've expanded a sub menu use this option
                {
                    SetHeaderValue(menuItemKey,
                        $"{DefaultFilterHeaders[menuItemKey]} (showing {noOfFilteredItems} of {totalNoOfItemsForFilter})");
                }
                else
                {
                    SetHeaderValue(menuItemKey, GetUpdatedHeader(menuItemKey, noOfFilteredItems));
                }
            }
            else // Menu item not checked
            {
                noOfFilteredItems = 0;
                SetHeaderValue(menuItemKey,
                    $"{DefaultFilterHeaders[menuItemKey]} (showing {noOfFilteredItems} of {totalNoOfItemsForFilter})");
            }

            return totalNoOfItemsShown;
        }
        
        /// <summary>
        /// Does nothing without subscribers. Otherwise Dispatcher.Invoke runs the handlers on the
        /// WPF UI thread and blocks the caller until they return, which needs Application.Current
        /// to be set.
        /// </summary>
        private void RefreshViewRequired()
        {
            if (OnRefreshRequired == null) return;

            // Invoke in UI thread
            System.Windows.Application.Current.Dispatcher.Invoke(() =>
            {
                OnRefreshRequired?.Invoke(this, EventArgs.Empty);
            });
        }

        /// <summary>
        /// Built once per instance on first use and only read afterwards; its eight keys are every
        /// filter key the counters and headers use.
        /// </summary>
        private ConcurrentDictionary<string, string> DefaultFilterHeaders 
            => defaultFilterHeaderNames ??= InitializeDefaultHeaders();

        private ConcurrentDictionary<string, string> defaultFilterHeaderNames;

        /// <summary>
        /// Per-key count of cases the filters currently let through. It is public and created
        /// lazily, and every update in this class clamps it at zero.
        /// </summary>
        public ConcurrentDictionary<string, int> NoOfItemsShownPerState
            => noOfItemsShownPerState ??= new ConcurrentDictionary<string, int>();

        private ConcurrentDictionary<string, int> noOfItemsShownPerState;

        /// <summary>
        /// Per-key count of all cases in that state or selection group, whether or not its filter
        /// is checked; same lazy creation and zero clamp.
        /// </summary>
        public ConcurrentDictionary<string, int> TotalNoOfItemsPerState 
            => totalNoOfItemsPerState ??= new ConcurrentDictionary<string, int>();

        private ConcurrentDictionary<string, int> totalNoOfItemsPerState;

        /// <summary>
        /// Null and any state beyond the four named ones both map to Other, which matches
        /// IsOtherStatus.
        /// </summary>
        private static string MapStateToFilterKey(AnalysisState? state)
        {
            if (state is null)
            {
                return OtherKey;
            }

            return state switch
            {
                AnalysisState.Created => CreatedKey,
                AnalysisState.Processing => ProcessingKey,
                AnalysisState.Completed => CompletedKey,
                AnalysisState.Faulted => FaultedKey,
                _ => OtherKey
            };
        }

        /// <summary>
        /// Ignores unchecked keys, so shown counts never move for hidden filters; a missing key is
        /// first added at zero. Example: a count of 0 changed by -1 is stored as 0, not -1.
        /// </summary>
        private void UpdateNoOfItemsShownForState(string filterKey, int change)
        {
            if (!IsChecked(filterKey))
            {
                return;
            }

            try
            {
                if (!NoOfItemsShownPerState.ContainsKey(filterKey)
                    && !NoOfItemsShownPerState.TryAdd(filterKey, 0))
                {
                    Log.Error($"Error in:{MethodBase.GetCurrentMethod()?.Name}. Could not add {filterKey} to the dictionary");
                    return;
                }

                NoOfItemsShownPerState[filterKey] += change;
                if (NoOfItemsShownPerState[filterKey] < 0)
                {
                    NoOfItemsShownPerState[filterKey] = 0;
                }
            }
            catch (Exception e)
            {
                Log.Error("Exception in:UpdateNoOfItemsShownForState => ", e);
                throw;
            }
        }

        public void SetNoOfItemsShownForState(string filterKey, int value)
        {
            try
            {
                // Negative input is stored as zero. A missing key is added with the value and the
                // indexer then writes the same value, so the result is the same whether or not the
                // key existed.
                var intAdjusted = value >= 0 ? value : 0;
                if (!NoOfItemsShownPerState.ContainsKey(filterKey)
                    && !NoOfItemsShownPerState.TryAdd(filterKey, intAdjusted))
                {
                    Log.Error($"Error in:{MethodBase.GetCurrentMethod()?.Name}. Could not add {filterKey} to the dictionary");
                    return;
                }

                NoOfItemsShownPerState[filterKey] = intAdjusted;
            }
            catch (Exception e)
            {
                Log.Error("Exception in:SetNoOfItemsShownForState => ", e);
                throw;
            }
        }

        /// <summary>
        /// Same add-and-clamp steps as the shown counter, but without the checked test, so totals
        /// track every case.
        /// </summary>
        private void UpdateTotalNoOfItemsForState(string filterKey, int change)
        {
            try
            {
                if (!TotalNoOfItemsPerState.ContainsKey(filterKey)
                    && !TotalNoOfItemsPerState.TryAdd(filterKey, 0))
                {
                    Log.Error($"Error in:{MethodBase.GetCurrentMethod()?.Name}. Could not add {filterKey} to the dictionary");
                    return;
                }

                TotalNoOfItemsPerState[filterKey] += change;
                if (TotalNoOfItemsPerState[filterKey] < 0)
                {
                    TotalNoOfItemsPerState[filterKey] = 0;
                }
            }
            catch (Exception e)
            {
                Log.Error("Exception in:UpdateTotalNoOfItemsForState => ", e);
                throw;
            }
        }

        public void SetTotalNoOfItemsForState(string filterKey, int value)
        {
            try
            {
                // Mirrors SetNoOfItemsShownForState for the totals, with negatives stored as zero.
                var intAdjusted = value >= 0 ? value : 0;
                if (!TotalNoOfItemsPerState.ContainsKey(filterKey)
                    && !TotalNoOfItemsPerState.TryAdd(filterKey, intAdjusted))
                {
                    Log.Error($"Error in:{nameof(SetTotalNoOfItemsForState)}. Could not add {filterKey} to the dictionary");
                    return;
                }

                TotalNoOfItemsPerState[filterKey] = intAdjusted;
            }
            catch (Exception e)
            {
                Log.Error("Exception in:SetTotalNoOfItemsForState => ", e);
                throw;
            }
        }

        /// <summary>
        /// The top-level menu key and any unknown key count as unchecked, which keeps their shown
        /// counters from moving.
        /// </summary>
        private bool IsChecked(string menuItemKey)
        {
            return menuItemKey switch
            {
                SelectedKey => FilterSelected,
                NotSelectedKey => FilterNotSelected,
                CreatedKey => FilterCreated,
                ProcessingKey => FilterProcessing,
                CompletedKey => FilterCompleted,
                FaultedKey => FilterFaulted,
                OtherKey => FilterOther,
                _ => false
            };
        }

        /// <summary>
        /// Unknown keys are ignored. The top-level key is accepted here as well, though
        /// UpdateFilterMenuHeader sets that header directly.
        /// </summary>
        private void SetHeaderValue(string menuItemKey, string headerValue)
        {
            switch (menuItemKey)
            {
                case FilterMenuKey: FilterMenuHeader = headerValue; break;
                case SelectedKey: FilterSelectedHeader = headerValue; break;
                case NotSelectedKey: FilterNotSelectedHeader = headerValue; break;
                case CreatedKey: FilterCreatedHeader = headerValue; break;
                case ProcessingKey: FilterProcessingHeader = headerValue; break;
                case CompletedKey: FilterCompletedHeader = headerValue; break;
                case FaultedKey: FilterFaultedHeader = headerValue; break;
                case OtherKey: FilterOtherHeader = headerValue; break;
                default: return;
            }
        }

        /// <summary>
        /// Empty, null or unknown names give an empty string. A negative count gives the plain
        /// default text; otherwise the result looks like "Show Faulted (3)".
        /// </summary>
        private string GetUpdatedHeader(string menuItemName, int noOfItems)
        {
            if (string.IsNullOrEmpty(menuItemName) || !DefaultFilterHeaders.ContainsKey(menuItemName))
            {
                return string.Empty;
            }

            return noOfItems < 0
                ? $"{DefaultFilterHeaders[menuItemName]}"
                : $"{DefaultFilterHeaders[menuItemName]} ({noOfItems})";
        }

        private static ConcurrentDictionary<string, string> InitializeDefaultHeaders()
        {
            var defaultFilterHeaders = new ConcurrentDictionary<string, string>();
            defaultFilterHeaders.TryAdd(FilterMenuKey, "_Filters");
            defaultFilterHeaders.TryAdd(SelectedKey, "Show Selected");
            defaultFilterHeaders.TryAdd(NotSelectedKey, "Show Not Selected");
            defaultFilterHeaders.TryAdd(CreatedKey, "Show Created / Scheduling");
            defaultFilterHeaders.TryAdd(ProcessingKey, "Show Processing");
            defaultFilterHeaders.TryAdd(CompletedKey, "Show Completed");
            defaultFilterHeaders.TryAdd(FaultedKey, "Show Faulted");
            defaultFilterHeaders.TryAdd(OtherKey, "Show Other");
            return defaultFilterHeaders;
        }

        #region data population methods

        /// <summary>
        /// Lists the checked named states in the order Created, Processing, Faulted, Completed. The
        /// Other filter never adds an entry, so with only Other checked the list is empty.
        /// </summary>
        private List<AnalysisState> GetActiveFilters()
        {
            List<AnalysisState> activeStates = [];

            if (FilterCreated)
            {
                activeStates.Add(AnalysisState.Created);
            }

            if (FilterProcessing)
            {
                activeStates.Add(AnalysisState.Processing);
            }

            if (FilterFaulted)
            {
                activeStates.Add(AnalysisState.Faulted);
            }

            if (FilterCompleted)
            {
                activeStates.Add(AnalysisState.Completed);
            }

            return activeStates;
        }

        /// <summary>
        /// True for a non-null case whose state is none of the four named ones; null is not counted
        /// as Other.
        /// </summary>
        private static bool IsOtherStatus(SesamWindExtensionSetUpWaveWindCombination lc)
        {
            return lc is not null && lc.AnalysisState != AnalysisState.Created
            && lc.AnalysisState != AnalysisState.Processing
            && lc.AnalysisState != AnalysisState.Faulted
            && lc.AnalysisState != AnalysisState.Completed;
        }

        // Does not need to be comprehensive as its an extensive task
        private int GetNoOfFilteredItemsUsingViewModel(List<AnalysisState> filterStates, bool selected, bool notSelected, bool otherStates, out int totalNoOfItems)
        {
            // otherStates turns the list into an exclusion, so passing the four named states with
            // otherStates true counts the Other cases. The out total is the state-matching count
            // before any selection test, and the return value applies the selection flags to it.
            totalNoOfItems = 0;
            if (filterStates == null)
            {
                return 0;
            }

            // An absent or empty combination array gives zero for both the count and the total.
            if (viewModel?.Model?.WaveWindCombination == null || !viewModel.Model.WaveWindCombination.Any())
            {
                return 0;
            }

            // Apply both filter criteria (state and selection) to get the filtered list
            var newList = !otherStates
                ? viewModel.Model.WaveWindCombination.Where(lc => lc is not null && filterStates.Contains(lc.AnalysisState)).ToList()
                : viewModel.Model.WaveWindCombination.Where(lc => lc is not null && !filterStates.Contains(lc.AnalysisState)).ToList();

            totalNoOfItems = newList.Count;

            // Now count the selected and unselected items in the filtered collection
            if (selected && notSelected)
            {
                // Example: 8 cases match the states and 5 of them are selected. Both flags give 8,
                // only selected gives 5, only not-selected gives 3, and neither gives 0.
                return totalNoOfItems;
            }

            if (!selected && !notSelected)
            {
                return 0;
            }

            if (selected)
            {
                // Show only selected items
                return newList.Count(lc => lc.Selected);
            }

            // Show only unselected items
            return newList.Count(lc => !lc.Selected);
        }

        /// <summary>
        /// Maps one menu key to the counting call above. The five state keys return their own total
        /// and the shown count under the current selection flags, whatever the key's own checked
        /// flag; UpdateMenuTextForItem applies that flag afterwards.
        /// </summary>
        private int GetNoOfFilteredItemsUsingViewModel(string menuItemKey, out int totalNoOfItems)
        {
            totalNoOfItems = 0;
            if (string.IsNullOrEmpty(menuItemKey))
            {
                return 0;
            }

            if (viewModel?.Model?.WaveWindCombination == null)
            {
                return 0;
            }

            // Updated the counting here - the itemsshown counter being updated  vis the bool flags
            // as this method actyally counts the total number in the default state
            // The selected category should show the total number of selected items in all states regardless of the order 
            List<AnalysisState> filterStates;
            switch (menuItemKey)
            {
                case SelectedKey:
                {
                    if (!FilterSelected)
                    {
                        // With Show Selected off the shown count is zero, but the total still
                        // reports all selected cases so the header can read "showing 0 of N".
                        totalNoOfItems = viewModel?.Model?.WaveWindCombination?.Count(lc => lc is not null && lc.Selected) ?? 0;
                        return 0;
                    }

                    filterStates = GetActiveFilters();
                    // Adds selected cases in the checked named states to selected cases in Other
                    // states; the second part is added whether or not FilterOther is checked.
                    // Example: 6 selected cases, 2 Created, 1 Completed and 3 Other, with only
                    // Show Created among the named states, give 2 + 3 = 5 shown. Both calls' out
                    // totals are then overwritten by the count of all selected cases, 6 here.
                    var filteredItemsForSelectedState = GetNoOfFilteredItemsUsingViewModel(filterStates, true, false, false, out totalNoOfItems);

                    filterStates = [AnalysisState.Created, AnalysisState.Processing, AnalysisState.Faulted, AnalysisState.Completed];
                    var totalNoOfSelected = filteredItemsForSelectedState + 
                                           GetNoOfFilteredItemsUsingViewModel(filterStates, true, false, true, out totalNoOfItems);
                    totalNoOfItems = viewModel?.Model?.WaveWindCombination?.Count(lc => lc is not null && lc.Selected) ?? 0;
                    return totalNoOfSelected;
                }
                case NotSelectedKey:
                {
                    if (!FilterNotSelected)
                    {
                        totalNoOfItems = viewModel?.Model?.WaveWindCombination?.Count(lc => lc is not null && !lc.Selected) ?? 0;
                        return 0;
                    }

                    filterStates = GetActiveFilters();
                    // Same scheme as the Selected case with the flags swapped, counting unselected
                    // cases instead.
                    var filteredItemsForNotSelectedState = GetNoOfFilteredItemsUsingViewModel(filterStates, false, true, false, out totalNoOfItems);

                    filterStates = [AnalysisState.Created, AnalysisState.Processing, AnalysisState.Faulted, AnalysisState.Completed];
                    var totalNoOfNotSelected = filteredItemsForNotSelectedState +
                                              GetNoOfFilteredItemsUsingViewModel(filterStates, false, true, true, out totalNoOfItems);
                    totalNoOfItems = viewModel?.Model?.WaveWindCombination?.Count(lc => lc is not null && !lc.Selected) ?? 0;
                    return totalNoOfNotSelected;
                }
                case CreatedKey:
                    filterStates = [AnalysisState.Created];
                    // Passes the backing fields directly; they hold the same values as
                    // FilterSelected and FilterNotSelected.
                    return GetNoOfFilteredItemsUsingViewModel(filterStates, filterSelected, filterNotSelected, false, out totalNoOfItems);
                case ProcessingKey:
                    filterStates = [AnalysisState.Processing];
                    return GetNoOfFilteredItemsUsingViewModel(filterStates, filterSelected, filterNotSelected, false, out totalNoOfItems);
                case CompletedKey:
                    filterStates = [AnalysisState.Completed];
                    return GetNoOfFilteredItemsUsingViewModel(filterStates, filterSelected, filterNotSelected, false, out totalNoOfItems);
                case FaultedKey:
                    filterStates = [AnalysisState.Faulted];
                    return GetNoOfFilteredItemsUsingViewModel(filterStates, filterSelected, filterNotSelected, false, out totalNoOfItems);
                case OtherKey:
                    filterStates = [AnalysisState.Created, AnalysisState.Processing, AnalysisState.Faulted, AnalysisState.Completed];
                    // Excluding the four named states counts exactly the non-null cases
                    // IsOtherStatus would report, both for the total and for the shown count.
                    return GetNoOfFilteredItemsUsingViewModel(filterStates, filterSelected, filterNotSelected, true, out totalNoOfItems);
                default:
                    return 0;
            }
        }
        #endregion

    }
}
