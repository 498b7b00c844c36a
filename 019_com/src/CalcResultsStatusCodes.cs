/// <summary>
/// Contains a list of status codes that may be returned when using this API.
/// </summary>
public enum CalcResultsStatusCodes
{
    /// <summary>
    /// A catch-all value for unspecified errors.
    /// </summary>
    UNSPECIFIED_ERROR = -1,

    /// <summary>
    /// Denotes 'no error'.
    /// </summary>
    STATUS_OK = 0,


    // --------------- Series
    /// <summary>
    /// Generic error when a requested series cannot be found.
    /// </summary>
    REQUESTED_SERIES_NOT_FOUND,

    /// <summary>
    /// Cannot have two identically-named series in a group.
    /// </summary>
    DUPLICATE_SERIES_ILLEGAL,

    /// <summary>
    /// Series name must be non-empty.
    /// </summary>
    SERIES_NAME_ILLEGAL,

    /// <summary>
    /// Series must be assigned a valid quantity code.
    /// </summary>
    SERIES_QUANTITY_CODE_ILLEGAL,

    /// Attempt to acquire statistics from an empty series.
    CANNOT_GET_STATS_FOR_EMPTY_SERIES,

    /// <summary>
    /// Series must be added to a group before they can be populated.
    /// </summary>
    SERIES_MUST_BELONG_TO_GROUP_BEFORE_ADDING_DATA,

    /// <summary>
    /// Series cannot be modified once they have been serialised.
    /// </summary>
    UNABLE_TO_MODIFY_SERIALISED_SERIES,

    /// <summary>
    /// Attempt to modify group-controlled series property,
    /// </summary>
    SERIES_GROUP_PROPERTY_CANNOT_BE_MODIFIED,

    /// <summary>
    /// Requested an invalid series index.
    /// </summary>
    SERIES_INVALID_INDEX_REQUESTED,

    /// <summary>
    /// A 2D-series index for the second axis was outside the valid range.
    /// </summary>
    SERIES_2D_INVALID_SECONDARY_AXIS_DATA_INDEX_REQUESTED,

    /// <summary>
    /// Invalid data type.
    /// </summary>
    INVALID_DATA_TYPE_USED_TO_CREATE_SERIES,

    /// <summary>
    /// Attempt to overwrite existing data.
    /// </summary>
    UNABLE_TO_OVERWRITE_EXISTING_SERIES_DATA,

    /// <summary>
    /// Empty series
    /// </summary>
    SERIES_INPUT_DATA_EMPTY,

    /// <summary>
    /// Trying to append too many data-points.
    /// </summary>
    SERIES_APPEND_DATA_POINT_COUNT_CANNOT_EXCEED_NUMBER_OF_PRIMARY_AXIS_LABELS,

    /// <summary>
    /// Incompatible series data.
    /// </summary>
    SERIES_SET_DATA_MUST_CONTAIN_EXACTLY_ONE_DATA_POINT_FOR_EACH_PRIMARY_AXIS_LABEL,

    /// <summary>
    /// Incompatible series data.
    /// </summary>
    SERIES_DATA_MUST_CONTAIN_EXACTLY_ONE_VECTOR_OF_DATA_POINTS_FOR_EACH_SECONDARY_AXIS_LABEL,

    /// <summary>
    /// Incompatible series data.
    /// </summary>
    SERIES_AND_GROUP_DATATYPE_AND_NUMBER_OF_DIMENSIONS_SHOULD_MATCH,

    /// <summary>
    /// Series empty, unable to overwrite point.
    /// </summary>
    SERIES_MUST_NOT_BE_EMPTY_TO_REPLACE_DATA_POINT,



    // --------------- Multiple series

    /// <summary>
    /// Request for more series than are present.
    /// </summary>
    NUMBER_OF_REQUESTED_SERIES_GREATER_THAN_NUMBER_SERIES_PRESENT,

    /// <summary>
    /// Request for more values than are in the axis.
    /// </summary>
    NUMBER_OF_REQUESTED_VALUES_GREATER_THAN_NUMBER_LABELS_PRESENT,



    // --------------- Read
    /// <summary>
    /// Variable set vector must contain data.
    /// </summary>
    REQUESTED_VARIABLES_VECTOR_EMPTY,

    /// <summary>
    /// Requested values of secondary independent variable cannot be blank for 2D files.
    /// </summary>
    REQUESTED_SECONDARY_AXIS_VALUES_VECTOR_EMPTY,

    /// <summary>
    /// Must list at least one variable to be able to read a set (Bladed tool).
    /// </summary>
    COMPOUND_REQUEST_VECTOR_EMPTY,

    /// <summary>
    /// Thrown when calls are made to get individual max/mins using plain set, or get both max/min at once using extremum point containers.
    /// </summary>
    SETDATA_MIN_MAX_INDEX_ARGUMENTS_INVALID,

    /// <summary>
    /// Catchall for errors encountered when reading data.
    /// </summary>
    ERROR_READING_SERIES_DATA,

    /// <summary>
    /// Temporary vector used for 1D ASCII data read into is empty after attempting to read.
    /// </summary>
    ASCII_SERIES_1D_TRANSIENT_DATA_CONTAINER_EMPTY_FOLLOWING_READ,

    /// <summary>
    /// Temporary vector used for 2D ASCII data read into is empty after attempting to read.
    /// </summary>
    ASCII_SERIES_2D_TRANSIENT_DATA_CONTAINER_EMPTY_FOLLOWING_READ,

    /// <summary>
    /// Failed to populate transient ASCII data container.
    /// </summary>
    ASCII_SERIES_1D_DATA_CONTAINER_POPULATION_FAILED,

    /// <summary>
    /// Failed to populate transient ASCII data container.
    /// </summary>
    ASCII_SERIES_2D_DATA_CONTAINER_POPULATION_FAILED,




    




    /// <summary>
    /// Axes must have valid names.
    /// </summary>
    AXIS_NAME_ILLEGAL,

    /// <summary>
    /// The quantity code assigned to an axis is not one of the defined values.
    /// </summary>
    AXIS_QUANTITY_CODE_ILLEGAL,

    /// <summary>
    /// Labelled-axis must have labels
    /// </summary>
    LABELLED_AXIS_LABELS_NOT_SPECIFIED,

    /// <summary>
    /// Interval axis must have non-zero step size.
    /// </summary>
    INTERVAL_AXIS_STEP_SIZE_MUST_BE_NONZERO,

    /// <summary>
    /// Labelled-axis have ought to be populated with labels.
    /// </summary>
    LABELLED_AXIS_HAS_NO_LABELS,

    /// <summary>
    /// Cannot have undefined/non-positive number of secondary axis values to read 2D group.
    /// </summary>
    REQUIRE_NUMBER_OF_SECONDARY_AXIS_VALUES_TO_READ_2D_GROUP,

    /// <summary>
    /// Labelled-axis assigned a data type that it doesn't support.
    /// </summary>
    INVALID_DATA_TYPE_USED_TO_CREATE_LABELLED_AXIS,

    /// <summary>
    /// API call to get a particular axis failed.
    /// </summary>
    SPECIFIED_AXIS_NOT_FOUND,

    /// <summary>
    /// API call to get a particular axis failed.
    /// </summary>
    AXIS_FOUND_DOES_NOT_MATCH_TYPE_OF_AXIS_REQUESTED,

    /// <summary>
    /// API call to obtain data pointer to actual values of a labelled/labelled-value axis failed.
    /// </summary>
    CANNOT_GET_NUMERIC_VALUES_FROM_LABELLED_STRING_AXIS,

    /// <summary>
    /// Requested an axis value at an invalid index.
    /// </summary>
    AXIS_INVALID_INDEX_REQUESTED,

    /// <summary>
    /// Cannot call this function on a axis populated from serialised data.
    /// </summary>
    GETTING_LABELLED_STRING_AXIS_VALUES_VIA_INCREMENTABLE_POINTER_NOT_SUPPORTED,

    /// <summary>
    /// Requested an axis value that does not exist in the list of axis values.
    /// </summary>
    AXIS_VALUE_NOT_FOUND,

    /// <summary>
    /// Requested a secondary axis label that does not exist.
    /// </summary>
    SECONDARY_AXIS_LABEL_NOT_FOUND,

    /// <summary>
    /// When this library is asked to dynamically generate axis labels (i.e. via the minimum/step values in an interval axis or copying primary axis ranges), it assumes the result vector should have no duplicate entries.
    /// </summary>
    AXIS_LABELS_ARE_NOT_UNIQUE,



    // --------------- Stats
    /// <summary>
    /// Zero-length arrays cannot be summarised with, for example, a mean value.
    /// </summary>
    CANNOT_GET_STATS_FOR_EMPTY_GROUP,

    /// <summary>
    /// A 2D Group must have the secondary axis populated with at least 1 label before stats can be calculated.
    /// </summary>
    CANNOT_GET_STATS_FOR_2D_GROUP_WITH_UNPOPULATED_SECONDARY_AXIS,







    // --------------- Group
    /// <summary>
    /// Cannot have two identically-named groups.
    /// </summary>
    DUPLICATE_GROUP_ILLEGAL,

    /// <summary>
    /// Specifying a series by string failed because it either doesn't exist, or is not unique.
    /// </summary>
    REQUESTED_GROUP_NOT_FOUND,

    /// <summary>
    /// The supplied group string doesn't correspond to a group in this CR::Group.
    /// </summary>
    GROUP_TO_REMOVE_NOT_FOUND,

    /// <summary>
    /// CR::Group must have at least one series.
    /// </summary>
    GROUP_CONTAINS_NO_SERIES,

    /// <summary>
    /// CR::Group must have at least one axis.
    /// </summary>
    GROUP_CONTAINS_NO_AXES,

    /// <summary>
    /// CR::Group cannot be modified once it has been serialised.
    /// </summary>
    UNABLE_TO_MODIFY_SERIALISED_GROUP,

    /// <summary>
    /// Cannot request series from preview group that doesn't have any.
    /// </summary>
    CANNOT_REQUEST_SERIES_FROM_PREVIEW_GROUP,

    /// <summary>
    /// Series must be added to a CR::Group after the axis have been added.
    /// </summary>
    GROUP_MUST_HAVE_AXIS_BEFORE_ADDING_SERIES,

    /// <summary>
    /// Series needed to calculate stats could not be found.
    /// </summary>
    REQUESTED_SERIES_NOT_PRESENT_IN_GROUP,

    /// <summary>
    /// Groups must have valid name.
    /// </summary>
    GROUP_NAME_ILLEGAL,

    /// <summary>
    /// CR::Group must have one of several valid configurations of the Independent variables and data dimensions.
    /// </summary>
    GROUP_CONFIG_ILLEGAL,

    /// <summary>
    /// CR::Group must have one of several legal source types to obtain series values from.
    /// </summary>
    GROUP_DATASOURCE_ILLEGAL,

    /// <summary>
    /// Every member from here on takes its value from its position, so inserting or reordering a
    /// line renumbers every code below it. Callers that stored or compared the numbers would then
    /// read a different meaning.
    /// </summary>
    GROUP_PATH_EMPTY,

    /// <summary>
    /// Kept apart from the path check so a caller can tell an empty file name from an empty
    /// directory path.
    /// </summary>
    GROUP_FILENAME_EMPTY,

    /// <summary>
    /// Reported when the group's declared type and the data type it is given disagree, as distinct
    /// from an invalid data type on its own.
    /// </summary>
    GROUP_TYPE_DOES_NOT_CORRESPOND_TO_DATA_TYPE,

    /// <summary>
    /// When constructing a CR::Group from frame's worth of data read from .$CA+ files, need to make sure the data has been read in.
    /// </summary>
    DATA_FILE_UNEXPECTEDLY_EMPTY,

    /// <summary>
    /// When the user asks to construct a Group from a frame for example, they get an object that might be invalid, so cannot call functions on it.
    /// </summary>
    GROUP_OBJECT_NULL,

    /// <summary>
    /// CR::Group has DataType that isn't 1D/2D Float32/Float64.
    /// </summary>
    GROUP_HAS_INVALID_NUM_DIMENSIONS,

    /// <summary>
    /// To create a Group object, the DataType must be valid.
    /// </summary>
    INVALID_DATA_TYPE_USED_TO_CREATE_GROUP,

    /// <summary>
    /// CR::Group can save either the 1D or 2D type of data; can't change it once it's been indicated to the time history repository whether we wish to cache as 1D or 2D.
    /// </summary>
    GROUP_TARGET_TYPE_CANNOT_BE_CHANGED_WHEN_GROUP_ALREADY_CACHED,

    /// <summary>
    /// Covers both a group number that was never set and one that is out of range; the one code
    /// does not say which.
    /// </summary>
    GROUP_NUMBER_UNASSIGNED_OR_INVALID,

    /// <summary>
    /// These append checks are split by dimension (1D or 2D) and by level: the outer container
    /// being empty or an inner data-point vector being empty. Each case keeps its own code so the
    /// caller can see which level failed.
    /// </summary>
    GROUP_APPEND_1D_VECTOR_CONTAINER_EMPTY,
    GROUP_APPEND_1D_DATA_POINT_VECTOR_EMPTY,
    GROUP_APPEND_2D_VECTOR_CONTAINER_EMPTY,
    GROUP_APPEND_2D_DATA_POINT_VECTOR_EMPTY,
    /// <summary>
    /// Raised when the series being appended together are given different numbers of data points,
    /// for example 10 points for one series and 9 for another.
    /// </summary>
    GROUP_APPEND_SERIES_MUST_CONTAIN_EQUAL_NUMBER_OF_DATA_POINTS,
    /// <summary>
    /// The 1D append forms expect exactly one entry per series in the group. With 3 series, the
    /// outer vector must hold 3 entries.
    /// </summary>
    GROUP_APPEND_1D_VECTOR_SHOULD_CONTAIN_ONE_DATA_POINT_PER_SERIES,
    GROUP_APPEND_1D_VECTOR_SHOULD_CONTAIN_ONE_1D_DATA_POINT_VECTOR_PER_SERIES,
    /// <summary>
    /// For 2D appends, each series needs one 2D vector. Passing 1D vectors per series gives this
    /// code rather than the 1D one.
    /// </summary>
    GROUP_APPEND_2D_VECTOR_SHOULD_CONTAIN_ONE_1D_DATA_POINT_VECTOR_PER_SERIES,
    GROUP_APPEND_2D_VECTOR_SHOULD_CONTAIN_ONE_2D_DATA_POINT_VECTOR_PER_SERIES,

    /// <summary>
    /// Both downcast codes carry a prefix that marks them as raised on the scripting-wrapper side.
    /// Their order still shifts every later value.
    /// </summary>
    SWIG_EXCEPTION_GROUP_MUST_HAVE_VALID_NUMBER_OF_AXES_BEFORE_DOWNCAST_IS_ALLOWED,
    /// <summary>
    /// A series with no owning group cannot be downcast, because its dimensionality comes from the
    /// group's axes.
    /// </summary>
    SWIG_EXCEPTION_SERIES_MUST_HAVE_GROUP_BEFORE_DOWNCAST_IS_ALLOWED,



    /// <summary>
    /// When using a SuffixedFileDataReader, can't have a particular leading extension type assigned more than once.
    /// </summary>
    EXTENSION_ALREADY_ALLOCATED,

    /// <summary>
    /// Only extensions matching portions of the filename are valid when using a SuffixedFileDataReader.
    /// </summary>
    INVALID_EXTENSION,



    // --------------- File I/O

    /// <summary>
    /// FileDataReader unable to load/open specified file.
    /// </summary>
    FAILED_TO_OPEN_FILE,

    /// <summary>
    /// Invalid path passed to reader.
    /// </summary>
    DATA_FILE_PATH_INVALID,

    /// <summary>
    /// The directory, global path and global name checks sit together. Each keeps its own code so
    /// that path setup failures can be told apart.
    /// </summary>
    DIRECTORY_DOES_NOT_EXIST,
    GLOBAL_PATH_NOT_SET,
    GLOBAL_NAME_EMPTY,
    
    /// <summary>
    /// Reader has been deleted or has not been instantiated.
    /// </summary>
    DATA_READER_NULL,
    
    /// <summary>
    /// The TimeHistoryRepository deserialisation code encountered a serialised reader whose type cannot be mapped to one of the sub-types it supports.
    /// </summary>
    DATA_READER_TYPE_INVALID,

    

    // --------------- Writing
    /// <summary>
    /// There are situations in which you cannot write asymmetric groups (those where the description/komments differ significantly.)
    /// </summary>
    UNABLE_TO_SERIALISE_ASYMMETRIC_GROUP,

    /// <summary>
    /// Preview groups cannot be serialised.
    /// </summary>
    UNABLE_TO_SERIALISE_PREVIEW_GROUP,

    /// <summary>
    /// Overwriting a file already saved has undefined behaviour, e.g. if the new file has shrunk, the remainder of the old file contents will remain.
    /// </summary>
    UNABLE_TO_SERIALISE_OVER_GROUP_ALREADY_SERIALISED,

    /// <summary>
    /// A Group must have at least one series included to be able to save data for it.
    /// </summary>
    UNABLE_TO_SERIALISE_GROUP_CONTAINING_NO_SERIES,

    // Incremental writing
    /// <summary>
    /// To write data out using SetDataIncremental(), must first have called PrepareToWriteData().
    /// </summary>
    NO_GROUPS_ELIGIBLE_FOR_WRITING_DATA,

    /// <summary>
    /// Distinguishes having no cached groups when writing data from the same condition when writing
    /// headers.
    /// </summary>
    NO_GROUPS_CACHED_UNABLE_TO_WRITE_DATA,
    NO_GROUPS_CACHED_UNABLE_TO_WRITE_HEADERS,

    /// <summary>
    /// Setting whole-series data is refused while an incremental write is in progress.
    /// </summary>
    UNABLE_TO_SET_SERIES_DATA_WHEN_WRITING_INCREMENTALLY,

    /// <summary>
    /// One code covers both looking up an existing writer and creating a new one for the group.
    /// </summary>
    ERROR_GETTING_OR_CREATING_WRITER_FOR_REQUESTED_GROUP,



    // --------------- Deserialisation

    HEADER_DOES_NOT_SPECIFY_ACCESS_TYPE,
    /// <summary>
    /// One code per mandatory header field, so a parse failure names exactly which field was
    /// missing.
    /// </summary>
    HEADER_DOES_NOT_SPECIFY_DATA_FORMAT,
    HEADER_DOES_NOT_SPECIFY_CONTENT,
    HEADER_DOES_NOT_SPECIFY_CONFIG,
    HEADER_DOES_NOT_SPECIFY_NDIMENS,
    HEADER_DOES_NOT_SPECIFY_GENLAB,


    /// <summary>
    /// Possible data corruption
    /// </summary>
    UNABLE_TO_READ_SPECIFIED_NUMBER_OPTIONAL_VARS,



    /// <summary>
    /// The axis header codes separate a field that is absent (DOES_NOT_SPECIFY) from one that is
    /// present but unusable (DOES_NOT_SPECIFY_VALID). The misspelt name here must stay as it is,
    /// because the member name is part of the public surface.
    /// </summary>
    HEADER_DOES_NOT_SPECIFY_AXIS_DECRIPTION,
    HEADER_DOES_NOT_SPECIFY_AXIS_QUANTITY_CODE,
    HEADER_DOES_NOT_SPECIFY_AXIS_TYPE,
    HEADER_DOES_NOT_SPECIFY_AXIS_VALUE_INTERVALS,
    HEADER_DOES_NOT_SPECIFY_VALID_AXIS_VALUE_INTERVALS,
    HEADER_DOES_NOT_SPECIFY_AXIS_STRING_INTERVALS,
    HEADER_DOES_NOT_SPECIFY_VALID_AXIS_STRING_INTERVALS,
    /// <summary>
    /// The minimum and step codes apply to interval axes, which are described by start, end and
    /// step.
    /// </summary>
    HEADER_DOES_NOT_SPECIFY_AXIS_MIN_VALUE,
    HEADER_DOES_NOT_SPECIFY_AXIS_STEP_VALUE,

    /// <summary>
    /// Variables and their quantity codes are checked one by one, then against each other. Unequal
    /// counts give the mismatch code on line 512.
    /// </summary>
    HEADER_DOES_NOT_SPECIFY_VARIABLES,
    HEADER_DOES_NOT_SPECIFY_VALID_VARIABLES,
    HEADER_DOES_NOT_SPECIFY_VARIABLE_QUANTITY_CODE,
    HEADER_DOES_NOT_SPECIFY_VALID_VARIABLE_QUANTITY_CODE,
    HEADER_VARIABLES_AND_QUANTITY_CODES_MISMATCH,
    HEADER_DOES_NOT_SPECIFY_DATA_DIMENSIONS,

    /// <summary>
    /// One code per statistics block in the header, raised when the block is missing or cut short.
    /// </summary>
    HEADER_HAS_MISSING_OR_INCOMPLETE_ULOADS_BLOCKS,
    HEADER_HAS_MISSING_OR_INCOMPLETE_MAXTIME_BLOCKS,
    HEADER_HAS_MISSING_OR_INCOMPLETE_MINTIME_BLOCKS,
    HEADER_HAS_MISSING_OR_INCOMPLETE_MEANS_BLOCKS,

    /// <summary>
    /// Differs from HEADER_STATS_OMITTED_BY_REQUEST: that code means the statistics were left out
    /// on purpose, while this one means they were expected and are not there.
    /// </summary>
    HEADER_STATS_MISSING,

    /// <summary>
    /// It's possible for stats to be omitted from the header text, even when present in the data, in which case the software expects that RequestData() will include a stats block which the user should then access with GetStats-type data-area member functions.
    /// </summary>
    HEADER_STATS_OMITTED_BY_REQUEST,

    ERROR_POPULATING_VECTOR_FROM_STATS,
    ERROR_POPULATING_VECTOR_FROM_DIMENS,

    /// <summary>
    /// These are generic invalid-value codes for deserialised enumerations and dimensions. They are
    /// separate from the missing-field codes above.
    /// </summary>
    DATA_FORMAT_INVALID,
    NUM_DIMENS_INVALID,
    AXIS_TYPE_INVALID,
    DIMENS_INVALID,
    UNSUPPORTED_DATA_TYPE,
    UNSUPPORTED_STATS_TYPE,
    UNSUPPORTED_EXTREMUM_TYPE,

    /// <summary>
    /// Raised before any copy is attempted, when the source or destination handle is null.
    /// </summary>
    POINTER_TO_DATA_FOR_VECTOR_POPULATION_NULL,
    POINTER_TO_OUTPUT_CR_DATA_WRITER_NULL,
    VECTOR_ASSIGNMENT_FAILED,

    /// <summary>
    /// Matches NUMBER_OF_REQUESTED_SERIES_GREATER_THAN_NUMBER_SERIES_PRESENT in meaning but is not
    /// tied to series.
    /// </summary>
    NUMBER_OF_ITEMS_REQUESTED_GREATER_THAN_NUMBER_PRESENT,
    REQUESTED_ITEM_NOT_PRESENT,


    // -------------- API
    API_RUN_DIRECTORY_NOT_FOUND,
    /// <summary>
    /// A failure while walking the file system during a run search. This is separate from the run
    /// directory being absent, which is the code just above.
    /// </summary>
    API_FIND_RUNS_FILESYSTEM_ERROR,
    API_RUN_NOT_FOUND,
    /// <summary>
    /// Covers a run that was found earlier but has since disappeared from disk. API_RUN_NOT_FOUND
    /// is for a run that was never found.
    /// </summary>
    API_RUN_NO_LONGER_EXISTS,

    /// <summary>
    /// Each API getter has its own failure code. A caller can therefore map the status back to the
    /// call that produced it without extra context.
    /// </summary>
    API_GET_RUN_EXECUTION_TIME_FAILED,
    API_GET_VARIABLE_QUANTITY_CODE_FAILED,
    API_GET_VARIABLE_SI_UNIT_FAILED,
    API_GET_SI_UNIT_FROM_QUANTITY_CODE_FAILED,
    API_GET_VARIABLE_1D_DATA_FAILED,
    /// <summary>
    /// The 2D data getters are split by whether one independent-variable value or all of them were
    /// requested.
    /// </summary>
    API_GET_VARIABLE_2D_DATA_FOR_SPECIFIED_INDEPENDENT_VARIABLE_FAILED,
    API_GET_VARIABLE_2D_DATA_FOR_ALL_INDEPENDENT_VARIABLES_FAILED,
    API_GET_MEAN_VALUE_FAILED,
    API_GET_MAXIMUM_VALUE_FAILED,
    API_GET_MINIMUM_VALUE_FAILED,
    API_GET_MINMAX_VALUE_FAILED,
    /// <summary>
    /// The contemporaneous codes are separate from the plain maximum and minimum codes on lines 560
    /// and 561.
    /// </summary>
    API_GET_CONTEMPORANEOUS_MAXIMUM_VALUE_FAILED,
    API_GET_CONTEMPORANEOUS_MINIMUM_VALUE_FAILED,

    /// <summary>
    /// Group lookup by name is checked in two steps: first that a name was given, then that it
    /// exists.
    /// </summary>
    API_SPECIFIC_GROUP_NAME_NOT_SPECIFIED,
    API_SPECIFIC_GROUP_NOT_FOUND,

    API_VARIABLE_NAME_NOT_SPECIFIED,
    API_VARIABLE_NOT_FOUND,
    API_VARIABLE_TO_REMOVE_NOT_FOUND,
    /// <summary>
    /// The dimension codes say which way the mismatch goes, so the caller knows which accessor to
    /// use instead.
    /// </summary>
    API_VARIABLE_IS_2D_NOT_1D_AS_REQUESTED,
    API_VARIABLE_IS_1D_NOT_2D_AS_REQUESTED,
    API_VARIABLE_DATA_TYPE_DOES_NOT_MATCH_REQUEST,
    /// <summary>
    /// The variable name was found, but in another output group than the one named. The next code
    /// covers a name found in several groups with none specified.
    /// </summary>
    API_VARIABLE_FOUND_IN_OUTPUT_GROUP_OTHER_THAN_THE_ONE_SPECIFIED,
    API_VARIABLE_REQUIRES_OUTPUT_GROUP_DISAMBUIGUATION,
    API_VARIABLE_SUPPLIED_NULL,

    API_INDEPENDENT_VARIABLE_NOT_FOUND,
    API_GET_SIMULATION_LENGTH_IN_SECONDS_FAILED,
    /// <summary>
    /// Returned when the run name pattern cannot be parsed as a regular expression, which is not
    /// the same as the pattern matching no runs.
    /// </summary>
    API_RUN_NAME_REGEX_INVALID,

    /// <summary>
    /// The group has an axis count that the API does not handle.
    /// </summary>
    API_GROUP_HAS_UNSUPPORTED_NUM_AXES,

    API_GROUP_RUN_NULL,
    API_UNSUPPORTED_DATA_TYPE,
    API_UNRECOGNISED_FILE_FORMAT,

    /// <summary>
    /// The write-side validation codes follow. They run before an output group is written and are
    /// split by what is invalid: variable name, unit or labels.
    /// </summary>
    API_OUTPUT_GROUP_TO_WRITE_CONTAINS_NO_VARIABLES,
    API_VARIABLE_NAME_INVALID,
    API_VARIABLE_UNIT_INVALID,
    API_INDEPENDENT_VARIABLE_NAME_INVALID,
    API_INDEPENDENT_VARIABLE_UNIT_INVALID,
    API_INDEPENDENT_VARIABLE_LABELS_EMPTY,

    /// <summary>
    /// Keep any new code below this one. Adding it elsewhere shifts the values of the codes that
    /// follow.
    /// </summary>
    API_NOT_AVAILABLE_FOR_UNSUPPORTED_CALCULATION,

    // New status codes are added at the bottom of this enum to preserve scripting language compatibility.
};
