using System;
using System.Runtime.InteropServices;

/// <summary>
/// Managed wrapper over a native vector of Run. The native memory is freed only when this
/// wrapper owns it, on Dispose or by the finalizer.
/// </summary>
public class VectorOfRun : IDisposable {
  private HandleRef swigCPtr;
  private bool swigCMemOwnBase;

  internal VectorOfRun(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwnBase = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// A null wrapper maps to a zero handle, which is passed to native code as a null pointer.
  /// </summary>
  internal static HandleRef getCPtr(VectorOfRun obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~VectorOfRun() {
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
          GHSwigDllWrapperPINVOKE.delete_VectorOfRun(swigCPtr);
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
  /// Read-only element access. Each call wraps a fresh native copy of the element, owned by the
  /// returned Run, so dispose it after use.
  /// </summary>
  public Run this[int index]  {
    get {
      return getitem(index);
    }
  }

  private uint size() {
    uint ret = GHSwigDllWrapperPINVOKE.VectorOfRun_size(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  private Run getitem(int index) {
    IntPtr cPtr = GHSwigDllWrapperPINVOKE.VectorOfRun_getitem(swigCPtr, index);
    Run ret = (cPtr == IntPtr.Zero) ? null : new Run(cPtr, true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

}
