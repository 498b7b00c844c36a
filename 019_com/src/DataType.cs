// DataType C# enum wrapper.  GENERATED FILE. DO NOT EDIT. 

/// <summary>
/// Defines the set of scalar types used to define a CalculationResults series.
/// Most reading operations require passing output series range contaniners (CR::SeriesPointContainer, CR::ExtremumPointContainer, CR::DataContainer) of the appropriate DataType to receive the data.
/// </summary>

public enum DataType
{
        Default = 0,

        Float32 = 1,

        Float64 = 2,

        Integer16 = 3,

        Integer32 = 4,

        Integer64 = 5,

        String = 6
};
