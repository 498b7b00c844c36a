using System;
using System.Runtime.InteropServices;

/// <summary>
/// Managed wrapper over a native vector of double. The native memory is freed only when this
/// wrapper owns it, on Dispose or by the finalizer.
/// </summary>
public class VectorOfDouble : IDisposable {
  private HandleRef swigCPtr;
  private bool swigCMemOwnBase;

  internal VectorOfDouble(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwnBase = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// A null wrapper maps to a zero handle, which is passed to native code as a null pointer.
  /// </summary>
  internal static HandleRef getCPtr(VectorOfDouble obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~VectorOfDouble() {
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
          GHSwigDllWrapperPINVOKE.delete_VectorOfDouble(swigCPtr);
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
  public double this[int index]  {
    get {
      return getitem(index);
    }
  }

  private uint size() {
    uint ret = GHSwigDllWrapperPINVOKE.VectorOfDouble_size(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  private double getitem(int index) {
    double ret = GHSwigDllWrapperPINVOKE.VectorOfDouble_getitem(swigCPtr, index);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

}
