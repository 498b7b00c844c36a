/*
 * Wraps a native status-code object and exposes a static lookup that turns a
 * CalcResultsStatusCodes value into text. Instances follow the usual dispose pattern: the
 * finalizer and Dispose both reach Dispose(bool), which deletes the native object only while
 * swigCMemOwn is set.
 */
using System;
using System.Runtime.InteropServices;

public class CStatusCodes : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal CStatusCodes(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(CStatusCodes obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// Hands the raw handle to native code that will own it: clears the ownership flag first so the
  /// following Dispose only zeroes the handle instead of deleting, and throws if this wrapper never
  /// owned it.
  /// </summary>
  internal static HandleRef swigRelease(CStatusCodes obj) {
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

  ~CStatusCodes() {
    Dispose(false);
  }

  public void Dispose() {
    Dispose(true);
    GC.SuppressFinalize(this);
  }

  protected virtual void Dispose(bool disposing) {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          GHSwigDllWrapperPINVOKE.delete_CStatusCodes(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
    }
  }

  public static string GetStatusString(CALVIRA.CalculationResults.Net.CalcResultsStatusCodes statusCode) {
    // The enum is sent as its number, for example ERROR_INVALID_INDEX as 1004, since it follows
    // 1001 in declaration order.
    string ret = GHSwigDllWrapperPINVOKE.CStatusCodes_GetStatusString((int)statusCode);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public CStatusCodes() : this(GHSwigDllWrapperPINVOKE.new_CStatusCodes(), true) {
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

}
