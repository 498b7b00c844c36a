// FileFormat C# enum wrapper.  GENERATED FILE. DO NOT EDIT. 

/// <summary>
/// Bladed file formats.
/// </summary>

public enum FileFormat
{
        Bladed = 0
};
