/*
 * Wraps a native results object behind a HandleRef and offers static calls that find runs by
 * directory, exact name or regex pattern, clear or count cached runs, and write output from an
 * output specification. Each static method passes its arguments to a GHSwigDllWrapperPINVOKE
 * function, with enums sent as their int values. It then checks SWIGPendingException.Pending and
 * throws the recorded exception before returning. An instance deletes its native object only while
 * swigCMemOwn is true, and disposal leaves a zero handle, so disposing again does nothing.
 */
using System;
using System.Runtime.InteropServices;

public class ResultsApi : IDisposable {
  /// <summary>
  /// Pairs the native pointer with this wrapper, which keeps the wrapper reachable while the handle
  /// is in a native call; reset to a zero handle once disposed.
  /// </summary>
  private HandleRef swigCPtr;
  /// <summary>
  /// True while this wrapper must delete the native object; swigRelease and Dispose clear it, so
  /// the delete call runs at most once.
  /// </summary>
  protected bool swigCMemOwn;

  internal ResultsApi(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// A null wrapper maps to a zero handle, so null can be passed on to native calls.
  /// </summary>
  internal static HandleRef getCPtr(ResultsApi obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// Hands ownership to the caller: the flag is cleared before Dispose, so Dispose only zeroes the
  /// handle and skips the delete, and the pointer captured beforehand is returned intact.
  /// </summary>
  internal static HandleRef swigRelease(ResultsApi obj) {
    if (obj != null) {
      if (!obj.swigCMemOwn)
        throw new ApplicationException("Cannot release ownership as memory is not owned");
      HandleRef ptr = obj.swigCPtr;
      obj.swigCMemOwn = false;
      obj.Dispose();
      return ptr;
    } else {
      return new HandleRef(null, IntPtr.Zero);
    }
  }

  /// <summary>
  /// Runs only if Dispose was never called, because Dispose suppresses finalization.
  /// </summary>
  ~ResultsApi() {
    Dispose(false);
  }

  public void Dispose() {
    Dispose(true);
    GC.SuppressFinalize(this);
  }

  /// <summary>
  /// The lock stops a Dispose call and the finalizer from both deleting; disposing is not read, so
  /// both paths do the same work.
  /// </summary>
  protected virtual void Dispose(bool disposing) {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          GHSwigDllWrapperPINVOKE.delete_ResultsApi(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
    }
  }

  public static Run GetRun(string directory, string runName) {
    IntPtr cPtr = GHSwigDllWrapperPINVOKE.ResultsApi_GetRun(directory, runName);
    // A zero pointer gives null; any other pointer becomes a Run that owns it. The
    // pending-exception check comes after the wrapper is built.
    Run ret = (cPtr == IntPtr.Zero) ? null : new Run(cPtr, true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static VectorOfRun GetRuns(string rootDirectory, SearchScope searchScope) {
    // The result is always wrapped as an owning VectorOfRun, and this holds even when it is empty.
    VectorOfRun ret = new VectorOfRun(GHSwigDllWrapperPINVOKE.ResultsApi_GetRuns__SWIG_0(rootDirectory, (int)searchScope), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// No scope is passed; this calls the separate __SWIG_1 native function.
  /// </summary>
  public static VectorOfRun GetRuns(string rootDirectory) {
    VectorOfRun ret = new VectorOfRun(GHSwigDllWrapperPINVOKE.ResultsApi_GetRuns__SWIG_1(rootDirectory), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static VectorOfRun GetRunsMatchingName(string rootDirectory, string runName, SearchScope searchScope) {
    VectorOfRun ret = new VectorOfRun(GHSwigDllWrapperPINVOKE.ResultsApi_GetRunsMatchingName__SWIG_0(rootDirectory, runName, (int)searchScope), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static VectorOfRun GetRunsMatchingName(string rootDirectory, string runName) {
    VectorOfRun ret = new VectorOfRun(GHSwigDllWrapperPINVOKE.ResultsApi_GetRunsMatchingName__SWIG_1(rootDirectory, runName), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static VectorOfRun GetRunsMatchingNameRegex(string rootDirectory, string runNameRegexPattern, SearchScope searchScope) {
    VectorOfRun ret = new VectorOfRun(GHSwigDllWrapperPINVOKE.ResultsApi_GetRunsMatchingNameRegex__SWIG_0(rootDirectory, runNameRegexPattern, (int)searchScope), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static VectorOfRun GetRunsMatchingNameRegex(string rootDirectory, string runNameRegexPattern) {
    VectorOfRun ret = new VectorOfRun(GHSwigDllWrapperPINVOKE.ResultsApi_GetRunsMatchingNameRegex__SWIG_1(rootDirectory, runNameRegexPattern), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// This class has no static fields, so the runs cleared here and counted by GetCachedRunsCount
  /// live on the native side.
  /// </summary>
  public static void ClearRuns() {
    GHSwigDllWrapperPINVOKE.ResultsApi_ClearRuns();
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public static uint GetCachedRunsCount() {
    uint ret = GHSwigDllWrapperPINVOKE.ResultsApi_GetCachedRunsCount();
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static bool WriteOutput(IOutputSpecification outputSpec, OverwriteBehaviour overwriteBehaviour) {
    // A null outputSpec reaches native code as a zero handle through getCPtr; the bool result is
    // returned as given.
    bool ret = GHSwigDllWrapperPINVOKE.ResultsApi_WriteOutput__SWIG_0(IOutputSpecification.getCPtr(outputSpec), (int)overwriteBehaviour);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static bool WriteOutput(IOutputSpecification outputSpec) {
    bool ret = GHSwigDllWrapperPINVOKE.ResultsApi_WriteOutput__SWIG_1(IOutputSpecification.getCPtr(outputSpec));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

}
