/*
 * Exposes a native data series to managed code, with each method forwarding its handle to a
 * GHSwigDllWrapperPINVOKE entry and then rethrowing any error the native call left pending.
 * Queries cover point count, group, data type, name, quantity code and per-index statistics, while
 * ClearData acts on the native series itself. The wrapper passes the series to delete_ISeries on
 * disposal only when it was created as owner.
 */
using System;
using System.Runtime.InteropServices;

public class ISeries : IDisposable {
  /// <summary>
  /// HandleRef ties this wrapper to the pointer, so the garbage collector cannot finalize the
  /// object while a native call is still using the pointer.
  /// </summary>
  private HandleRef swigCPtr;
  /// <summary>
  /// When false, disposal drops the handle without calling delete_ISeries.
  /// </summary>
  private bool swigCMemOwnBase;

  internal ISeries(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwnBase = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(ISeries obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~ISeries() {
    Dispose(false);
  }

  public void Dispose() {
    Dispose(true);
    GC.SuppressFinalize(this);
  }

  /// <summary>
  /// Clearing the flag before the delete call and zeroing the handle afterwards make a second
  /// Dispose a no-op, as well as the finalizer after an explicit Dispose. The lock keeps two
  /// threads from deleting at once.
  /// </summary>
  protected virtual void Dispose(bool disposing) {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwnBase) {
          swigCMemOwnBase = false;
          GHSwigDllWrapperPINVOKE.delete_ISeries(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
    }
  }

  /// <summary>
  /// A null argument is sent as a zero handle, so the native comparison receives a null pointer
  /// instead of a managed exception being thrown here.
  /// </summary>
  public virtual bool Equals(ISeries value) {
    bool ret = GHSwigDllWrapperPINVOKE.ISeries_Equals(swigCPtr, ISeries.getCPtr(value));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual uint GetPointCount() {
    uint ret = GHSwigDllWrapperPINVOKE.ISeries_GetPointCount(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// A zero pointer becomes null. Otherwise the new IGroup is marked as owner of what it points to,
  /// so the caller is responsible for disposing it.
  /// </summary>
  public virtual IGroup GetGroup() {
    IntPtr cPtr = GHSwigDllWrapperPINVOKE.ISeries_GetGroup(swigCPtr);
    IGroup ret = (cPtr == IntPtr.Zero) ? null : new IGroup(cPtr, true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual DataType GetDataType() {
    DataType ret = (DataType)GHSwigDllWrapperPINVOKE.ISeries_GetDataType(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual string GetName() {
    string ret = GHSwigDllWrapperPINVOKE.ISeries_GetName(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual string GetQuantityCode() {
    string ret = GHSwigDllWrapperPINVOKE.ISeries_GetQuantityCode(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual uint GetIndexOfMaximum(uint secondaryAxisValueIndex) {
    uint ret = GHSwigDllWrapperPINVOKE.ISeries_GetIndexOfMaximum(swigCPtr, secondaryAxisValueIndex);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual uint GetIndexOfMinimum(uint secondaryAxisValueIndex) {
    uint ret = GHSwigDllWrapperPINVOKE.ISeries_GetIndexOfMinimum(swigCPtr, secondaryAxisValueIndex);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual double GetMean(uint secondaryAxisValueIndex) {
    double ret = GHSwigDllWrapperPINVOKE.ISeries_GetMean(swigCPtr, secondaryAxisValueIndex);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Returns the native pointer as is, with no wrapper or copy, so nothing on this side checks its
  /// element type or its bounds.
  /// </summary>
  public virtual IntPtr GetData(uint pointIndex, uint secondaryAxisValueIndex) {
    IntPtr ret = GHSwigDllWrapperPINVOKE.ISeries_GetData(swigCPtr, pointIndex, secondaryAxisValueIndex);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual bool HasCachedData() {
    bool ret = GHSwigDllWrapperPINVOKE.ISeries_HasCachedData(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual void ClearData(bool fromIncrementalWrite) {
    GHSwigDllWrapperPINVOKE.ISeries_ClearData(swigCPtr, fromIncrementalWrite);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

}
