/*
 * Wraps a native status-code object behind a managed handle and offers a static lookup that turns
 * a GHIOStatusCodes value into text. The ownership flag decides whether disposal deletes the
 * native object. Every native call is followed by a check that rethrows any exception the native
 * side left pending.
 */
using System;
using System.Runtime.InteropServices;

public class CIOStatusCodes : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal CIOStatusCodes(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(CIOStatusCodes obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// Hands the native pointer to a new owner. The flag is cleared before Dispose so the object is
  /// not deleted, the wrapper's handle is zeroed, and the old handle is returned. A wrapper that
  /// never owned its memory throws instead.
  /// </summary>
  internal static HandleRef swigRelease(CIOStatusCodes obj) {
    if (obj != null) {
      if (!obj.swigCMemOwn)
        throw new System.ApplicationException("Cannot release ownership as memory is not owned");
      HandleRef ptr = obj.swigCPtr;
      obj.swigCMemOwn = false;
      obj.Dispose();
      return ptr;
    } else {
      return new HandleRef(null, IntPtr.Zero);
    }
  }

  ~CIOStatusCodes() {
    Dispose(false);
  }

  public void Dispose() {
    Dispose(true);
    GC.SuppressFinalize(this);
  }

  protected virtual void Dispose(bool disposing) {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          GHSwigDllWrapperPINVOKE.delete_CIOStatusCodes(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
    }
  }

  public static string GetStatusString(GHIOStatusCodes statusCode) {
    string ret = GHSwigDllWrapperPINVOKE.CIOStatusCodes_GetStatusString((int)statusCode);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public CIOStatusCodes() : this(GHSwigDllWrapperPINVOKE.new_CIOStatusCodes(), true) {
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

}
