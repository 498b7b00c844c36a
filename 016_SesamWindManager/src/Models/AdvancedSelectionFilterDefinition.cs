/*
 * Holds the editing state of one advanced selection filter in a WPF view and turns what the user
 * typed into a FilterValues object. The static BindingInfo (column header to property name) and
 * ColumnTypesInfo (property name to CLR type) tables are shared by all instances and must be
 * assigned before a header is chosen or values are read. Setting properties cascades: choosing a
 * header enables the first condition and picks the option list through SetFilterType, a first
 * value on a text column reveals the second condition, and a second value reveals the third. The
 * IDataErrorInfo indexer validates the header, the first selection and the first value, and sets
 * FilterIsValid as a side effect.
 */
using SesamWindManager.Mvvm;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq.Expressions;
using System.Windows;

namespace SesamWindManager.Models {
	public class AdvancedSelectionFilterDefinition : NotifyPropertyChangedBase, IDataErrorInfo {

		/// <summary>
		/// The order is significant: GetTextSpecificationType maps the index of a selection in this
		/// list to 0 StartsWith, 1 EndsWith, 2 Contains, so reordering or inserting entries changes
		/// how entered text is matched.
		/// </summary>
		private static readonly List<string> FilterTextValues = new List<string>(3) {
			"Starts with (list of values)",
			"Ends with (list of values)",
			"Contains (list of values)"
		};
		/// <summary>
		/// Numeric columns get this single option, which SetFilterType preselects so the user only
		/// has to type values.
		/// </summary>
		private static readonly List<string> FilterNumberValues = new List<string>(1) { "List of values or ranges" };
		private const string ColumnTypeText = "Text";
		private const string ColumnTypeNumber = "Number";
		/// <summary>
		/// Numeric input is written as tokens separated by ';', for example "1;3:5;&gt;10;&lt;0".
		/// </summary>
		private const char ValueSeparator = ';';
		private const char RangeSeparator = ':';
		private const char GreaterThan = '>';
		private const char LessThan = '<';

		/// <summary>
		/// Only double, int and string are recognised by SetFilterType and GetFilterValues; entries
		/// of any other type get the numeric option set but produce no parsed values.
		/// </summary>
		public static Dictionary<string, Type> ColumnTypesInfo { get; set; }
		/// <summary>
		/// The indexer on this table throws when the header is unknown, so every header offered in
		/// ColumnHeaders needs an entry here and in ColumnTypesInfo.
		/// </summary>
		public static SortedDictionary<string, string> BindingInfo { get; set; }

		/// <summary>
		/// A new Guid per instance, so two definitions with identical settings can still be told
		/// apart.
		/// </summary>
		public Guid Oid {  get; private set; }

		private List<string> columnHeaders = new List<string>();
		public AdvancedSelectionFilterDefinition() {
			Oid = Guid.NewGuid();
			InitializeFilters();
		}
		/// <summary>
		/// Before a header is chosen, all three conditions start disabled, hidden and with
		/// read-only value boxes.
		/// </summary>
		private void InitializeFilters() {
			Filter1OptionsIsEnabled = false;
			Filter1ValueIsReadonly = true;
			Filter1OptionsVisibility = Visibility.Hidden;
			Filter2OptionsIsEnabled = false;
			Filter2ValueIsReadonly = true;
			Filter2OptionsVisibility = Visibility.Hidden;
			Filter3OptionsIsEnabled = false;
			Filter3ValueIsReadonly = true;
			Filter3OptionsVisibility = Visibility.Hidden;
		}
		/// <summary>
		/// Every type other than string, including unrecognised ones, ends up as "Number", with one
		/// option list and no second or third condition lists.
		/// </summary>
		public void SetFilterType(string columnName) {
			if (!string.IsNullOrEmpty(columnName) && BindingInfo.TryGetValue(columnName, out var propertyName)) {
				var columnType = ColumnType.Unknown;
				if (ColumnTypesInfo[propertyName] == typeof(double) || ColumnTypesInfo[propertyName] == typeof(int)) {
					columnType = ColumnType.Number;
				}
				else if (ColumnTypesInfo[propertyName] == typeof(string)) {
					columnType = ColumnType.String;
				}
				FilterType = columnType == ColumnType.String ? ColumnTypeText : ColumnTypeNumber;
				Filter1Options = columnType == ColumnType.String ? FilterTextValues : FilterNumberValues;
				Filter2Options = columnType == ColumnType.String ? FilterTextValues : null;
				Filter3Options = columnType == ColumnType.String ? FilterTextValues : null;
				if (FilterType == ColumnTypeNumber) {
					// The Filter1Selection setter also unlocks the value box, so a numeric column
					// is ready for typing right away.
					Filter1Selection = FilterNumberValues[0];
				}
				// Clearing the values goes through their setters: an empty Filter1Value collapses
				// the second condition and an empty Filter2Value collapses the third, unless the
				// value was already empty and the equality guard skips the cascade.
				Filter1Value = string.Empty;
				Filter2Value = string.Empty;
				Filter3Value = string.Empty;
				// The selection setters always unlock their value box, so a box whose selection is
				// still empty is locked again here.
				if (string.IsNullOrEmpty(Filter1Selection)) {
					Filter1ValueIsReadonly = true;
				}
				if (string.IsNullOrEmpty(Filter2Selection)) {
					Filter2ValueIsReadonly = true;
				}
				if (string.IsNullOrEmpty(Filter3Selection)) {
					Filter3ValueIsReadonly = true;
				}
			}
			else {
				FilterType = string.Empty;
			}
		}
		public List<string> ColumnHeaders {
			get {
				return this.columnHeaders;
			}

			// A new header list restarts the chain: every condition is collapsed and every
			// selection is cleared, while SelectedColumnHeader keeps its value.
			set {
				this.columnHeaders = value;
				OnPropertyChanged(() => ColumnHeaders);
				ColumnHeadersIsEnabled = true;
				Filter1OptionsVisibility = Visibility.Collapsed;
				Filter2OptionsVisibility = Visibility.Collapsed;
				Filter3OptionsVisibility = Visibility.Collapsed;
				Filter1ValueIsReadonly = true;
				Filter2ValueIsReadonly = true;
				Filter3ValueIsReadonly = true;
				Filter1Selection = null;
				Filter2Selection = null;
				Filter3Selection = null;
			}
		}
		private string filterType;
		public string FilterType {
			get {
				return this.filterType;
			}
			set {
				this.filterType = value;
				OnPropertyChanged(() => FilterType);
			}
		}
		private bool columnHeadersIsEnabled;
		public bool ColumnHeadersIsEnabled {
			get {
				return this.columnHeadersIsEnabled;
			}
			set {
				this.columnHeadersIsEnabled = value;
				OnPropertyChanged(() => ColumnHeadersIsEnabled);
			}
		}
		private string selectedColumnHeader;
		public string SelectedColumnHeader {
			get {
				return selectedColumnHeader;
			}
			set {
				if (selectedColumnHeader == value) return;
				selectedColumnHeader = value;
				OnPropertyChanged(() => SelectedColumnHeader);
				// Filter1Selection is cleared before SetFilterType runs, so that the numeric
				// preselection made there is not wiped out afterwards.
				if (!string.IsNullOrEmpty(selectedColumnHeader)) {
					Filter1OptionsIsEnabled = true;
					Filter1OptionsVisibility = Visibility.Visible;
					Filter1Selection = null;
					SetFilterType(selectedColumnHeader);
				}
				else {
					Filter1OptionsIsEnabled = false;
					Filter1OptionsVisibility = Visibility.Collapsed;
					Filter1Selection = null;
				}
			}
		}
		private List<string> filter1Options;
		public List<string> Filter1Options {
			get {
				return this.filter1Options;
			}
			set {
				this.filter1Options = value;
				OnPropertyChanged(() => Filter1Options);
			}
		}
		private bool filter1OptionsIsEnabled;
		public bool Filter1OptionsIsEnabled {
			get {
				return this.filter1OptionsIsEnabled;
			}
			set {
				this.filter1OptionsIsEnabled = value;
				OnPropertyChanged(() => Filter1OptionsIsEnabled);
			}
		}
		private bool filter1ValueIsReadonly;
		public bool Filter1ValueIsReadonly {
			get {
				return this.filter1ValueIsReadonly;
			}
			set {
				this.filter1ValueIsReadonly = value;
				OnPropertyChanged(() => Filter1ValueIsReadonly);
			}
		}
		private Visibility filter1OptionsVisibility;
		public Visibility Filter1OptionsVisibility {
			get {
				return this.filter1OptionsVisibility;
			}
			set {
				this.filter1OptionsVisibility = value;
				OnPropertyChanged(() => Filter1OptionsVisibility);
			}
		}
		private string filter1Selection;
		public string Filter1Selection {
			get {
				return this.filter1Selection;
			}
			// There is no equality guard here, so each assignment, null included, raises the
			// change notification and unlocks the value box.
			set {
				this.filter1Selection = value;
				OnPropertyChanged(() => Filter1Selection);
				Filter1ValueIsReadonly = false;
			}
		}
		private List<string> filter2Options;
		public List<string> Filter2Options {
			get {
				return this.filter2Options;
			}
			set {
				this.filter2Options = value;
				OnPropertyChanged(() => Filter2Options);
			}
		}
		private bool filter2OptionsIsEnabled;
		public bool Filter2OptionsIsEnabled {
			get {
				return this.filter2OptionsIsEnabled;
			}
			set {
				this.filter2OptionsIsEnabled = value;
				OnPropertyChanged(() => Filter2OptionsIsEnabled);
			}
		}
		private bool filter2ValueIsReadonly;
		public bool Filter2ValueIsReadonly {
			get {
				return this.filter2ValueIsReadonly;
			}
			set {
				this.filter2ValueIsReadonly = value;
				OnPropertyChanged(() => Filter2ValueIsReadonly);
			}
		}
		private Visibility filter2OptionsVisibility;
		public Visibility Filter2OptionsVisibility {
			get {
				return this.filter2OptionsVisibility;
			}
			set {
				this.filter2OptionsVisibility = value;
				OnPropertyChanged(() => Filter2OptionsVisibility);
			}
		}
		private string filter2Selection;
		public string Filter2Selection {
			get {
				return this.filter2Selection;
			}
			set {
				if (filter2Selection == value) return;
				this.filter2Selection = value;
				OnPropertyChanged(() => Filter2Selection);
				Filter2ValueIsReadonly = false;
			}
		}
		private List<string> filter3Options;
		public List<string> Filter3Options {
			get {
				return this.filter3Options;
			}
			set {
				this.filter3Options = value;
				OnPropertyChanged(() => Filter3Options);
			}
		}
		private bool filter3OptionsIsEnabled;
		public bool Filter3OptionsIsEnabled {
			get {
				return this.filter3OptionsIsEnabled;
			}
			set {
				this.filter3OptionsIsEnabled = value;
				OnPropertyChanged(() => Filter3OptionsIsEnabled);
			}
		}
		private bool filter3ValueIsReadonly;
		public bool Filter3ValueIsReadonly {
			get {
				return this.filter3ValueIsReadonly;
			}
			set {
				this.filter3ValueIsReadonly = value;
				OnPropertyChanged(() => Filter3ValueIsReadonly);
			}
		}
		private Visibility filter3OptionsVisibility;
		public Visibility Filter3OptionsVisibility {
			get {
				return this.filter3OptionsVisibility;
			}
			set {
				this.filter3OptionsVisibility = value;
				OnPropertyChanged(() => Filter3OptionsVisibility);
			}
		}
		private string filter3Selection;
		public string Filter3Selection {
			get {
				return this.filter3Selection;
			}
			set {
				this.filter3Selection = value;
				OnPropertyChanged(() => Filter3Selection);
				Filter3ValueIsReadonly = false;
			}
		}
		private string filter1Value;
		public string Filter1Value {
			get {
				return this.filter1Value;
			}
			set {
				if (filter1Value == value) return;
				this.filter1Value = value;
				this.filter1Value = this.filter1Value?.Replace(",", string.Empty); // because text box is updated partially - and some text fragments may contain only one '.'
				OnPropertyChanged(() => Filter1Value);
				// Only text columns can chain further conditions; for numeric columns the second
				// condition stays collapsed whatever is typed. The comma removal above applies to
				// text columns too, so "a,b" is stored as "ab".
				if (!string.IsNullOrEmpty(filter1Value) && FilterType == ColumnTypeText) {
					Filter2OptionsVisibility = Visibility.Visible;
					Filter2OptionsIsEnabled = true;
				}
				else {
					Filter2OptionsVisibility = Visibility.Collapsed;
					Filter2OptionsIsEnabled = false;
				}
			}
		}
		private string filter2Value;
		public string Filter2Value {
			get {
				return this.filter2Value;
			}
			set {
				if (filter2Value == value) return;
				this.filter2Value = value;
				OnPropertyChanged(() => Filter2Value);
				// No column-type test is needed here because the second condition can only become
				// visible for text columns.
				if (!string.IsNullOrEmpty(filter2Value)) {
					Filter3OptionsVisibility = Visibility.Visible;
					Filter3OptionsIsEnabled = true;
				}
				else {
					Filter3OptionsVisibility = Visibility.Collapsed;
					Filter3OptionsIsEnabled = false;
				}
			}
		}
		private string filter3Value;
		public string Filter3Value {
			get {
				return this.filter3Value;
			}
			set {
				if (filter3Value == value) return;
				this.filter3Value = value;
				OnPropertyChanged(() => Filter3Value);
			}
		}
		/// <summary>
		/// Returns null when nothing was typed into the first condition. For text columns all three
		/// conditions go into one combined list; for numeric columns only the first condition is
		/// read. Other types yield an object with only PropertyName and PropertyType set.
		/// </summary>
		public FilterValues GetFilterValues() {
			if (string.IsNullOrEmpty(Filter1Value)) {
				return null;
			}
			var values = new FilterValues();
			values.PropertyName = BindingInfo[SelectedColumnHeader];
			values.PropertyType = ColumnTypesInfo[values.PropertyName];
			if (values.PropertyType == typeof(string)) {
				UpdateFilterValuesWithTextFilters(values, Filter1Selection, Filter1Value);
				UpdateFilterValuesWithTextFilters(values, Filter2Selection, Filter2Value);
				UpdateFilterValuesWithTextFilters(values, Filter3Selection, Filter3Value);
			}
			else if (values.PropertyType == typeof(double)) {
				UpdateFilterValuesWithDoubleFilters(values, Filter1Selection, Filter1Value);
			}
			else if (values.PropertyType == typeof(int)) {
				UpdateFilterValuesWithIntFilters(values, Filter1Selection, Filter1Value);
			}
			return values;
		}
		/// <summary>
		/// Each ';'-separated, trimmed token becomes one entry tagged with the kind of its
		/// condition, for example "ab; cd" under Starts with gives (StartsWith, "ab") and
		/// (StartsWith, "cd"). Empty tokens are kept as empty strings, and a selection missing from
		/// FilterTextValues gets index -1 and therefore Unknown. The list is created only once, so
		/// later calls append to it.
		/// </summary>
		private static void UpdateFilterValuesWithTextFilters(FilterValues filterValues, string filterSelection, string filterValue) {
			if (string.IsNullOrEmpty(filterValue)) {
				return;
			}
			var tokens = filterValue.Split(ValueSeparator);
			var specificationType = GetTextSpecificationType(FilterTextValues.IndexOf(filterSelection));
			if (filterValues.ValueListText == null) {
				filterValues.ValueListText = new List<Tuple<TextSpecificationType, string>>();
			}
			foreach (var token in tokens) {
				filterValues.ValueListText.Add(new Tuple<TextSpecificationType, string>(specificationType, token.Trim()));
			}
		}
		private static void UpdateFilterValuesWithDoubleFilters(FilterValues filterValues, string filterSelection, string filterValue) {
			if (string.IsNullOrEmpty(filterValue)) {
				return;
			}
			// Each token is tried in a fixed order: plain number, then '>', then '<', then range.
			// For "2.5;>10;-3:5;4:1;x" this gives ValueListDouble [2.5], ValueGreaterThanDouble 10
			// and the single range (-3, 5); "4:1" is dropped because upper must exceed lower, and
			// "x" is ignored.
			var tokens = filterValue.Split(ValueSeparator);
			filterValues.ValueListDouble = new List<double>();
			filterValues.ValueListRangeDouble = new List<Tuple<double, double>>();
			foreach (var token in tokens) {
				if (double.TryParse(token.Trim(), NumberStyles.Any, CultureInfo.InvariantCulture, out var value)) {
					filterValues.ValueListDouble.Add(value);
				}
				else if (token.Contains(GreaterThan) && double.TryParse(token.Replace(GreaterThan, ' ').Trim(), NumberStyles.Any, CultureInfo.InvariantCulture, out value)) {
					filterValues.ValueGreaterThanDouble = value;
				}
				else if (token.Contains(LessThan) && double.TryParse(token.Replace(LessThan, ' ').Trim(), NumberStyles.Any, CultureInfo.InvariantCulture, out value)) {
					filterValues.ValueLessThanDouble = value;
				}
				else if (token.Contains(RangeSeparator)) {
					var rangeTokens = token.Split(RangeSeparator);
					if (rangeTokens.Length == 2 && double.TryParse(rangeTokens[0].Trim(), NumberStyles.Any, CultureInfo.InvariantCulture, out var lower) && double.TryParse(rangeTokens[1].Trim(), NumberStyles.Any, CultureInfo.InvariantCulture, out var upper) && upper > lower) {
						filterValues.ValueListRangeDouble.Add(new Tuple<double, double>(lower, upper));
					}
				}
			}
		}
		/// <summary>
		/// Same token order as the double version, but int.TryParse uses the current culture and
		/// integer styles, so a token such as "2.5" matches no branch and is dropped.
		/// </summary>
		private static void UpdateFilterValuesWithIntFilters(FilterValues filterValues, string filterSelection, string filterValue) {
			if (string.IsNullOrEmpty(filterValue)) {
				return;
			}
			var tokens = filterValue.Split(ValueSeparator);
			filterValues.ValueListInt = new List<int>();
			filterValues.ValueListRangeInt = new List<Tuple<int, int>>();
			foreach (var token in tokens) {
				if (int.TryParse(token.Trim(), out var value)) {
					filterValues.ValueListInt.Add(value);
				}
				else if (token.Contains(GreaterThan) && int.TryParse(token.Replace(GreaterThan, ' ').Trim(), out value)) {
					filterValues.ValueGreaterThanInt = value;
				}
				else if (token.Contains(LessThan) && int.TryParse(token.Replace(LessThan, ' ').Trim(), out value)) {
					filterValues.ValueLessThanInt = value;
				}
				else if (token.Contains(RangeSeparator)) {
					var rangeTokens = token.Split(RangeSeparator);
					if (rangeTokens.Length == 2 && int.TryParse(rangeTokens[0].Trim(), out var lower) && int.TryParse(rangeTokens[1].Trim(), out var upper) && upper > lower) {
						filterValues.ValueListRangeInt.Add(new Tuple<int, int>(lower, upper));
					}
				}
			}
		}
		/// <summary>
		/// Any index other than 0, 1 or 2, including -1 for a selection that isn't in the list,
		/// yields Unknown.
		/// </summary>
		private static TextSpecificationType GetTextSpecificationType(int filterTypeIndex) {
			var textSpecificationType = TextSpecificationType.Unknown;
			if (filterTypeIndex == 0) {
				textSpecificationType = TextSpecificationType.StartsWith;
			}
			else if (filterTypeIndex == 1) {
				textSpecificationType = TextSpecificationType.EndsWith;
			}
			else if (filterTypeIndex == 2) {
				textSpecificationType = TextSpecificationType.Contains;
			}
			return textSpecificationType;
		}
		/// <summary>
		/// Each validator overwrites FilterIsValid from its own checks, so the value left behind is
		/// decided by whichever indexer call ran last.
		/// </summary>
		private string ValidateColumnHeader() {
			if (string.IsNullOrEmpty(SelectedColumnHeader)) {
				FilterIsValid = false;
				return "Missing column specification";
			}
			FilterIsValid = !(string.IsNullOrEmpty(Filter1Selection) || string.IsNullOrEmpty(Filter1Value));
			return null;
		}
		public string ValidateFilter1Selection() {
			// While the first condition is hidden, no message is shown but the filter still counts
			// as invalid.
			if (Filter1OptionsVisibility != Visibility.Visible) {
				FilterIsValid = false;
				return null;
			}
			if (string.IsNullOrEmpty(Filter1Selection)) {
				FilterIsValid = false;
				return "Missing filter selection";
			}
			FilterIsValid = !string.IsNullOrEmpty(Filter1Value);
			return null;
		}
		public string ValidateFilter1Value() {
			if (string.IsNullOrEmpty(Filter1Selection)) {
				FilterIsValid = false;
				return null;
			}
			if (string.IsNullOrEmpty(Filter1Value)) {
				FilterIsValid = false;
				return "Missing specification.";
			}
			if (FilterType == ColumnTypeText) {
				FilterIsValid = true;
				return null;
			}
			// Numeric input is checked token by token and stops at the first bad one: "1:5;>3"
			// passes, "5:1" and "1:" give "Illegal range", and a trailing ';' leaves an empty
			// token that gives "Only numbers are allowed". Every token is checked as a double,
			// even for int columns.
			var filterValueTokens = Filter1Value.Split(ValueSeparator);
			foreach (var token in filterValueTokens) {
				if (token.Contains(RangeSeparator)) {
					var rangeTokens = token.Split(RangeSeparator);
					if (rangeTokens.Length != 2 || string.IsNullOrEmpty(rangeTokens[0]) || string.IsNullOrEmpty(rangeTokens[1])) {
						FilterIsValid = false;
						return "Illegal range";
					}
					if (!double.TryParse(rangeTokens[0].Trim(), NumberStyles.Any, CultureInfo.InvariantCulture, out var lower) || !double.TryParse(rangeTokens[1].Trim(), NumberStyles.Any, CultureInfo.InvariantCulture, out var upper) || upper <= lower) {
						FilterIsValid = false;
						return "Illegal range";
					}
				}
				else if (token.Contains(GreaterThan)) {
					var message = CheckGreaterLessThan(token, GreaterThan);
					if (!string.IsNullOrEmpty(message)) {
						FilterIsValid = false;
						return message;
					}
				}
				else if (token.Contains(LessThan)) {
					var message = CheckGreaterLessThan(token, LessThan);
					if (!string.IsNullOrEmpty(message)) {
						FilterIsValid = false;
						return message;
					}
				}
				else {
					if (!double.TryParse(token.Trim(), NumberStyles.Any, CultureInfo.InvariantCulture, out var _)) {
						FilterIsValid = false;
						return "Only numbers are allowed";
					}
				}
			}
			FilterIsValid = true;
			return null;
		}
		/// <summary>
		/// Returns null when the trimmed token is exactly the operator followed by a number: "&gt;
		/// 5" passes, while "5&gt;" (text before the operator) and "&gt;&gt;5" (three pieces after
		/// splitting) are rejected.
		/// </summary>
		private string CheckGreaterLessThan(string valueToCheck, char operation) {
			var tokens = valueToCheck.Trim().Split(operation);
			if (tokens.Length != 2 || !string.IsNullOrEmpty(tokens[0])) {
				return $"Invalid '{operation}' specification";
			}
			if (!double.TryParse(tokens[1].Trim(), NumberStyles.Any, CultureInfo.InvariantCulture, out var value)) {
				return $"Invalid '{operation}' specification";
			}
			return null;
		}
		/// <summary>
		/// This is a plain auto-property with no change notification; it is only updated through
		/// the validators.
		/// </summary>
		public bool FilterIsValid { get; set; }
		/// <summary>
		/// Only three property names are validated; any other name returns null, meaning no error.
		/// </summary>
		public string this[string propertyName] {
			get {
				if (propertyName == nameof(SelectedColumnHeader)) {
					return ValidateColumnHeader();
				}
				if (propertyName == nameof(Filter1Selection)) {
					return ValidateFilter1Selection();
				}
				if (propertyName == nameof(Filter1Value)) {
					return ValidateFilter1Value();
				}
				return null; //All fine :)

			}
		}
		public string Error { get; }

	}
	/// <summary>
	/// Filled by GetFilterValues, and which members are set depends on PropertyType: text columns
	/// fill ValueListText, double columns fill the Double lists and bounds, and int columns fill
	/// the Int lists and bounds. A null bound means no '&gt;' or '&lt;' token was given.
	/// </summary>
	public class FilterValues {
		public string PropertyName { get; set; }
		public Type PropertyType { get; set; }
		public List<double> ValueListDouble { get; set; }
		public List<Tuple<double, double>> ValueListRangeDouble { get; set; }
		public List<int> ValueListInt { get; set; }
		public List<Tuple<int, int>> ValueListRangeInt { get; set; }
		public List<Tuple<TextSpecificationType, string>> ValueListText { get; set; }
		public double? ValueGreaterThanDouble { get; set; }
		public double? ValueLessThanDouble { get; set; }
		/// <summary>
		/// The int bounds are stored as nullable doubles, and parsed int values are converted
		/// implicitly on assignment.
		/// </summary>
		public double? ValueGreaterThanInt { get; set; }
		public double? ValueLessThanInt { get; set; }

	}
}
