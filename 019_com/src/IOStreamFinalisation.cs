// When an input/outputstream is opened, should the client call RemovePointer to release the handle onto it, or not?
public enum IOStreamFinalisation
{
    /// <summary>
    /// Close stream and deallocate associated memory once I/O operation completed.
    /// </summary>
    DetructOpenIOStreams = 0,

    /// <summary>
    /// Close stream once I/O operation completed, but not until client explicitly requests it using RemovePointer.
    /// </summary>
    RetainOpenIOStreams = 1
};
