/// <summary>
/// Wraps a native axis object behind a handle and forwards each query to a matching native call.
/// After every call it throws any error the native side left pending before returning the result.
/// Disposal, whether explicit or from the finalizer, deletes the native object only when this
/// wrapper owns it. Afterwards the handle is zeroed, so later calls pass a null pointer.
/// </summary>
public class CAxisBase : System.IDisposable {
  private System.Runtime.InteropServices.HandleRef swigCPtr;
  /// <summary>
  /// True when this wrapper is responsible for deleting the native object; a wrapper built with
  /// false never deletes it.
  /// </summary>
  private bool swigCMemOwnBase;

  internal CAxisBase(global::System.IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwnBase = cMemoryOwn;
    swigCPtr = new global::System.Runtime.InteropServices.HandleRef(this, cPtr);
  }

  /// <summary>
  /// A null wrapper maps to a zero handle, so a call such as Equals(null) passes a null pointer
  /// instead of throwing here.
  /// </summary>
  internal static global::System.Runtime.InteropServices.HandleRef getCPtr(CAxisBase obj) {
    return (obj == null) ? new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }

  ~CAxisBase() {
    Dispose(false);
  }

  public void Dispose() {
    Dispose(true);
    // Once the native object is released explicitly, the finalizer has nothing left to do, so it
    // is skipped.
    global::System.GC.SuppressFinalize(this);
  }

  protected virtual void Dispose(bool disposing) {
    // The lock keeps two concurrent Dispose calls from both seeing a live handle and deleting the
    // same native object.
    lock(this) {
      if (swigCPtr.Handle != global::System.IntPtr.Zero) {
        if (swigCMemOwnBase) {
          // The flag is cleared before the delete, so a repeated Dispose cannot delete the object
          // a second time.
          swigCMemOwnBase = false;
          GHSwigDllWrapperPINVOKE.delete_CAxisBase(swigCPtr);
        }
        // Zeroing the handle makes any later Dispose a no-op, whether or not this wrapper owned
        // the object.
        swigCPtr = new System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero);
      }
    }
  }

  public bool Equals(CAxisBase value) {
    bool ret = GHSwigDllWrapperPINVOKE.CAxisBase_Equals(swigCPtr, CAxisBase.getCPtr(value));
    // The native call reports failure only by leaving a pending exception, so it is checked before
    // the result is used.
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public string GetName() {
    string ret = GHSwigDllWrapperPINVOKE.CAxisBase_GetName(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public string GetQuantityCode() {
    string ret = GHSwigDllWrapperPINVOKE.CAxisBase_GetQuantityCode(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual uint GetSerialisedValueCount() {
    uint ret = GHSwigDllWrapperPINVOKE.CAxisBase_GetSerialisedValueCount(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual global::System.IntPtr GetDataAtIndex(uint index, bool incremental) {
    global::System.IntPtr ret = GHSwigDllWrapperPINVOKE.CAxisBase_GetDataAtIndex__SWIG_0(swigCPtr, index, incremental);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual global::System.IntPtr GetDataAtIndex(uint index) {
    global::System.IntPtr ret = GHSwigDllWrapperPINVOKE.CAxisBase_GetDataAtIndex__SWIG_1(swigCPtr, index);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual string GetStringValueAtIndex(uint index, DataType outputType) {
    // The enum travels to the native side as its underlying int value.
    string ret = GHSwigDllWrapperPINVOKE.CAxisBase_GetStringValueAtIndex(swigCPtr, index, (int)outputType);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual VectorOfString GetStringValues(DataType outputType) {
    // Passing true makes the returned vector own its native copy, so the caller should dispose it.
    VectorOfString ret = new VectorOfString(GHSwigDllWrapperPINVOKE.CAxisBase_GetStringValues(swigCPtr, (int)outputType), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual AxisTypeId GetDataType() {
    // The native int is cast directly, so a value with no named AxisTypeId member still comes back
    // unchanged.
    AxisTypeId ret = (AxisTypeId)GHSwigDllWrapperPINVOKE.CAxisBase_GetDataType(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public AxisIdentifier GetAxisIdentifier() {
    AxisIdentifier ret = (AxisIdentifier)GHSwigDllWrapperPINVOKE.CAxisBase_GetAxisIdentifier(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

}
