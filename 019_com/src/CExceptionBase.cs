/*
 * Holds one native object through a HandleRef and an ownership flag, and passes that pointer to
 * native getters for the error string, suffix, code, inner-exception text and message. After each
 * native call, the pending-exception flag is checked and anything retrieved is thrown. Dispose and
 * the finalizer both delete the native object only while it is owned. The class derives from no
 * exception type, so C# cannot throw it.
 */
using System;
using System.Runtime.InteropServices;

public class CExceptionBase : IDisposable {
  private HandleRef swigCPtr;
  /// <summary>
  /// Protected so that CException can clear it before calling this Dispose, which prevents a second
  /// native delete.
  /// </summary>
  protected bool swigCMemOwn;

  internal CExceptionBase(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// A null wrapper maps to a zero handle, so native calls receive a null pointer instead of the
  /// managed side dereferencing null.
  /// </summary>
  internal static HandleRef getCPtr(CExceptionBase obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// The caller takes over the pointer. Ownership is cleared first, so the Dispose call below only
  /// zeroes the handle and deletes nothing.
  /// </summary>
  internal static HandleRef swigRelease(CExceptionBase obj) {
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

  ~CExceptionBase() {
    Dispose(false);
  }

  /// <summary>
  /// Finalization is suppressed after the explicit cleanup, so the finalizer does no second pass.
  /// </summary>
  public void Dispose() {
    Dispose(true);
    GC.SuppressFinalize(this);
  }

  protected virtual void Dispose(bool disposing) {
    lock(this) {
      // Once the handle is zeroed, repeat calls and a late finalizer run do nothing. An unowned
      // object only has its handle cleared.
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          GHSwigDllWrapperPINVOKE.delete_CExceptionBase(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
    }
  }

  /// <summary>
  /// CException overrides this to call its own native entry with the derived pointer.
  /// </summary>
  public virtual string GetStatusStringFromStatusCode() {
    string ret = GHSwigDllWrapperPINVOKE.CExceptionBase_GetStatusStringFromStatusCode(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public void PrepareErrorString() {
    GHSwigDllWrapperPINVOKE.CExceptionBase_PrepareErrorString(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public string GetErrorString() {
    string ret = GHSwigDllWrapperPINVOKE.CExceptionBase_GetErrorString(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public string GetErrorSuffix() {
    string ret = GHSwigDllWrapperPINVOKE.CExceptionBase_GetErrorSuffix(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public int GetErrorCode() {
    int ret = GHSwigDllWrapperPINVOKE.CExceptionBase_GetErrorCode(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public string GetInnerException() {
    string ret = GHSwigDllWrapperPINVOKE.CExceptionBase_GetInnerException(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual string what() {
    string ret = GHSwigDllWrapperPINVOKE.CExceptionBase_what(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

}
