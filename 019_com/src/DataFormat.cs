/// <summary>
/// An enumeration of the supported serialisation formats.
/// </summary>
public enum DataFormat
{
    /// <summary>
    /// Series data is encoded as ASCII text.
    /// </summary>
    ASCII = 0, 
    
    /// <summary>
    /// Series data is encoded as binary.  The content type of the binary format is described by a supplementary enum value.
    /// </summary>
    Binary = 1
};
