/// <summary>
/// Contains a list of status codes that may be returned when using this API.
/// </summary>
public enum GHIOStatusCodes
{
    /// <summary>
    /// A catch-all value for unspecified errors.
    /// </summary>
    UNSPECIFIED_ERROR = -1,

    /// <summary>
    /// Denotes 'no error'.
    /// </summary>
    STATUS_OK,

    // IO-specific status codes begin here.
    MIN_IO_STATUS_CODE = 4999,
    /// <summary>
    /// MIN_IO_STATUS_CODE is 4999, so this member is 5000, and each code below is one higher than
    /// the line before it. Keeps IO codes clear of the general codes -1 and 0.
    /// </summary>
    FILE_DOES_NOT_EXIST, //!< \brief An attempt was made to open a file that doesn't exist.
    IO_OPERATION_UNKNOWN, //!< \brief Parsing the supplied IO flag failed because it's not a valid OpenBinaryStream::IOOperation value.
    FILENAME_INVALID, //!< \brief OpenBinaryStream must be supplied with a valid filename in its constructor.
    INPUT_BUFFER_EMPTY, //!< \brief The text input buffer is empty.  Has OpenAsciiStream::GetFileContentsAsString been called yet?  Is the file or text empty?
    STREAM_CLOSED, //!< \brief std::istream::read threw std::ios_base::failure.  Causes: reading after you've closed the file; the file has been modified by an external source since this iostream was opened.
    OPEN_STREAM_BEFORE_ENQUIRING_LENGTH, //!< \brief istream's size can't be determined unless the stream has been opened first. Cppref for tellg says "Internal get position to the end of the sequence, if the call isn't successful."
    OPEN_STREAM_BEFORE_ENQUIRING_EMPTY, //!< \brief istream's size can't be determined unless the stream has been opened first. Cppref for tellg says "Internal get position to the end of the sequence, if the call isn't successful."
    STREAM_ERROR_FLAG_SET,
    READ_REQUEST_PAST_EOF,
    READ_FAILED,
    OFFSET_INVALID,
    FAILED_TO_CREATE_ARRAY_FROM_RAW_INPUT_BUFFER,
    BINARY_READ_RETURNS_SINGLE_VALUE,
    FAILED_TO_CHECK_ASCII_UNIFORMITY,
    LABEL_TO_READ_EMPTY,
    STRING_TO_POPULATE_FROM_IS_EMPTY,
    VECTOR_TO_POPULATE_FROM_IS_EMPTY,
    START_INDEX_OF_CONTAINER_TO_POPULATE_INVALID,
    LABEL_NOT_FOUND,
    LABEL_NOT_FOUND_ON_CURRENT_LINE,
    FAILED_TO_DETERMINE_FIRST_LINE_LENGTH,
    CLOSING_DELIMITER_NOT_FOUND,



    // File system specific status codes begin here.
    FILESYSTEM_FILE_NOT_FOUND,
    /// <summary>
    /// Values continue on from the IO block without a new base. Adding an IO code shifts every
    /// filesystem code by one.
    /// </summary>
    FILESYSTEM_DIRECTORY_NOT_FOUND,
    FILESYSTEM_PATH_NORMALISATION_FAILED,
    FILESYSTEM_DIRECTORY_NORMALISATION_FAILED,
    FILESYSTEM_FILE_VALIDITY_CHECK_FAILED,
    FILESYSTEM_DIRECTORY_VALIDITY_CHECK_FAILED,
    FILESYSTEM_FAILED_TO_CREATE_DIRECTORY,
    FILESYSTEM_FAILED_TO_DELETE_DIRECTORY,
};
