using System;
using System.Runtime.InteropServices;

/// <summary>
/// Managed wrapper over a native vector of string. The native memory is freed only when this
/// wrapper owns it, on Dispose or by the finalizer.
/// </summary>
public class VectorOfString : IDisposable {
  private HandleRef swigCPtr;
  private bool swigCMemOwnBase;

  internal VectorOfString(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwnBase = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// A null wrapper maps to a zero handle, which is passed to native code as a null pointer.
  /// </summary>
  internal static HandleRef getCPtr(VectorOfString obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~VectorOfString() {
    Dispose(false);
  }

  public void Dispose() {
    Dispose(true);
    GC.SuppressFinalize(this);
  }

  protected virtual void Dispose(bool disposing) {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwnBase) {
          swigCMemOwnBase = false;
          GHSwigDllWrapperPINVOKE.delete_VectorOfString(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
    }
  }

  public int Count {
    get {
      return (int)size();
    }
  }

  /// <summary>
  /// Read-only element access. An index outside the range is reported through the
  /// pending-exception check.
  /// </summary>
  public string this[int index]  {
    get {
      return getitem(index);
    }
  }

  private uint size() {
    uint ret = GHSwigDllWrapperPINVOKE.VectorOfString_size(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  private string getitem(int index) {
    string ret = GHSwigDllWrapperPINVOKE.VectorOfString_getitem(swigCPtr, index);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

}
