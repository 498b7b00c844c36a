/*
 * Wraps a native output-specification object behind a HandleRef and forwards path and file-format
 * queries through GHSwigDllWrapperPINVOKE. An ownership flag decides whether disposal passes the
 * handle to delete_IOutputSpecification. Derived wrappers share that flag. After every native
 * call, a pending native error is rethrown as a managed exception.
 */
using System;
using System.Runtime.InteropServices;

public class IOutputSpecification : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal IOutputSpecification(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(IOutputSpecification obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// Hands the native object to the caller. Ownership is cleared before Dispose, so Dispose only
  /// zeroes the handle and the returned copy stays usable. A null argument yields a zero handle,
  /// and a non-owned object throws.
  /// </summary>
  internal static HandleRef swigRelease(IOutputSpecification obj) {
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

  ~IOutputSpecification() {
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
          GHSwigDllWrapperPINVOKE.delete_IOutputSpecification(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
    }
  }

  public virtual string GetPath() {
    string ret = GHSwigDllWrapperPINVOKE.IOutputSpecification_GetPath(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual FileFormat GetFileFormat() {
    FileFormat ret = (FileFormat)GHSwigDllWrapperPINVOKE.IOutputSpecification_GetFileFormat(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

}
