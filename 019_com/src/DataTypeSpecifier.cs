/// <summary>
/// An enumeration of the data-types that can be used to write a series out as binary.  Cannot use the DataType enumeration.
/// </summary>
public enum DataTypeSpecifier
{
    /// <summary>
    /// ReadAsSerialisedType keeps whatever type was stored. The other two members convert on read.
    /// </summary>
    ReadAsSerialisedType = 0,
    ReadAsFloat32 = 1,
    ReadAsFloat64 = 2
};
