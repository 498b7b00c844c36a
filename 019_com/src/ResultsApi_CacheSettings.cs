/*
 * Reads and sets static options for buffered reads, run caching and the data type used for
 * reading. Each call goes to a GHSwigDllWrapperPINVOKE function and then throws any exception left
 * pending. The options are static, so changing one does not depend on any instance. An instance
 * only owns a native object made by the public constructor and deleted on Dispose or finalization.
 */
using System;
using System.Runtime.InteropServices;

public class ResultsApi_CacheSettings : IDisposable {
  /// <summary>
  /// Native pointer for this instance, zeroed after disposal so later Dispose calls do nothing.
  /// </summary>
  private HandleRef swigCPtr;
  /// <summary>
  /// Controls whether Dispose deletes the native object; cleared before deletion so it happens only
  /// once.
  /// </summary>
  protected bool swigCMemOwn;

  internal ResultsApi_CacheSettings(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(ResultsApi_CacheSettings obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// Throws if this wrapper does not own its memory. Otherwise it clears ownership, disposes
  /// without deleting, and returns the saved handle for the caller to manage.
  /// </summary>
  internal static HandleRef swigRelease(ResultsApi_CacheSettings obj) {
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

  ~ResultsApi_CacheSettings() {
    Dispose(false);
  }

  public void Dispose() {
    Dispose(true);
    GC.SuppressFinalize(this);
  }

  /// <summary>
  /// Guarded by a lock on the instance so that Dispose and the finalizer cannot both reach the
  /// delete call.
  /// </summary>
  protected virtual void Dispose(bool disposing) {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          GHSwigDllWrapperPINVOKE.delete_ResultsApi_CacheSettings(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
    }
  }

  public static void SetBufferedReadEnabled(bool bufferedReadEnabled) {
    GHSwigDllWrapperPINVOKE.ResultsApi_CacheSettings_SetBufferedReadEnabled(bufferedReadEnabled);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public static bool GetBufferedReadEnabled() {
    bool ret = GHSwigDllWrapperPINVOKE.ResultsApi_CacheSettings_GetBufferedReadEnabled();
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static void SetRunCachingEnabled(bool runCachingEnabled) {
    GHSwigDllWrapperPINVOKE.ResultsApi_CacheSettings_SetRunCachingEnabled(runCachingEnabled);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public static bool GetRunCachingEnabled() {
    bool ret = GHSwigDllWrapperPINVOKE.ResultsApi_CacheSettings_GetRunCachingEnabled();
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The enum is sent as an int.
  /// </summary>
  public static void SetDataTypeForReading(DataTypeSpecifier dataTypeSpecifier) {
    GHSwigDllWrapperPINVOKE.ResultsApi_CacheSettings_SetDataTypeForReading((int)dataTypeSpecifier);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public static DataTypeSpecifier GetDataTypeForReading() {
    // The int is cast straight back to DataTypeSpecifier; a value with no named member comes back
    // as an unnamed enum value.
    int ret = GHSwigDllWrapperPINVOKE.ResultsApi_CacheSettings_GetDataTypeForReading();
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return (DataTypeSpecifier)ret;
  }

  /// <summary>
  /// The native object is created first and wrapped as owned; any exception left pending by that
  /// creation is thrown afterwards.
  /// </summary>
  public ResultsApi_CacheSettings() : this(GHSwigDllWrapperPINVOKE.new_ResultsApi_CacheSettings(), true) {
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

}
