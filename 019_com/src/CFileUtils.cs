/*
 * Exposes native file-naming helpers as static members: two prefix strings, a builder that makes a
 * complete extension from a group number and an output file type, and a test of a string against
 * header-file rules. None of them needs an instance. An instance only owns a native object, which
 * the constructor creates and marks owned, and which Dispose or the finalizer deletes once.
 */
using System;
using System.Runtime.InteropServices;

public class CFileUtils : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal CFileUtils(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(CFileUtils obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// Refuses an unowned object. Otherwise it clears ownership so that Dispose only zeroes the
  /// handle, and it returns the live pointer to the caller.
  /// </summary>
  internal static HandleRef swigRelease(CFileUtils obj) {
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

  ~CFileUtils() {
    Dispose(false);
  }

  public void Dispose() {
    Dispose(true);
    GC.SuppressFinalize(this);
  }

  protected virtual void Dispose(bool disposing) {
    lock(this) {
      // The handle is zeroed after the owned delete, so later calls, including the finalizer, find
      // nothing to do.
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          GHSwigDllWrapperPINVOKE.delete_CFileUtils(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
    }
  }

  /// <summary>
  /// The value is not cached. Each get makes a native call, and that call can throw through the
  /// pending-exception check.
  /// </summary>
  public static string HEADER_EXTENSION_PREFIX {
    get {
      string ret = GHSwigDllWrapperPINVOKE.CFileUtils_HEADER_EXTENSION_PREFIX_get();
      if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  public static string DATA_EXTENSION_PREFIX {
    get {
      string ret = GHSwigDllWrapperPINVOKE.CFileUtils_DATA_EXTENSION_PREFIX_get();
      if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  /// <summary>
  /// The group number is passed unsigned and the file type as its int value. The native side builds
  /// the whole extension string.
  /// </summary>
  public static string GetCompleteExtension(uint groupNumber, OutputFileType outputFileType) {
    string ret = GHSwigDllWrapperPINVOKE.CFileUtils_GetCompleteExtension(groupNumber, (int)outputFileType);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The result comes straight from the native test. A pending native exception is thrown in place
  /// of a return value.
  /// </summary>
  public static bool IsIllegalForBladedHeaderFile(string str) {
    bool ret = GHSwigDllWrapperPINVOKE.CFileUtils_IsIllegalForBladedHeaderFile(str);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public CFileUtils() : this(GHSwigDllWrapperPINVOKE.new_CFileUtils(), true) {
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }
}
