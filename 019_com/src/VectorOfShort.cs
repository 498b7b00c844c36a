using System;
using System.Runtime.InteropServices;

/// <summary>
/// Managed wrapper over a native vector of short. The native memory is freed only when this
/// wrapper owns it, on Dispose or by the finalizer.
/// </summary>
public class VectorOfShort : IDisposable {
  private HandleRef swigCPtr;
  private bool swigCMemOwnBase;

  internal VectorOfShort(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwnBase = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// A null wrapper maps to a zero handle, which is passed to native code as a null pointer.
  /// </summary>
  internal static HandleRef getCPtr(VectorOfShort obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~VectorOfShort() {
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
          GHSwigDllWrapperPINVOKE.delete_VectorOfShort(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
    }
  }

}
