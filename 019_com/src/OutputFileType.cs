/// <summary>
/// Two output file kinds with fixed values: CRHeaderFile is 0 and CRDataFile is 1.
/// </summary>
public enum OutputFileType
{
    CRHeaderFile = 0, 
    CRDataFile = 1
};
