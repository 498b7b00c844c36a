/*
 * Managed wrapper for a native interval axis described by a name, a quantity code, a start value
 * and a step size. It keeps two native handles derived from the same pointer: its own, and an
 * upcast one held by CAxisBase. This lets the base-class overrides and the interval-specific
 * getters both reach the axis. Each method forwards to one GHSwigDllWrapperPINVOKE entry point and
 * then rethrows any pending native exception, so failures surface only after the call returns.
 */
using System;
using System.Runtime.InteropServices;

public class CIntervalAxis : CAxisBase {
  private HandleRef swigCPtr;
  private bool swigCMemOwnDerived;

  /// <summary>
  /// The base always receives ownership (true) of the upcast handle, whatever cMemoryOwn is.
  /// cMemoryOwn only sets swigCMemOwnDerived, which decides whether this class deletes its own
  /// handle.
  /// </summary>
  internal CIntervalAxis(IntPtr cPtr, bool cMemoryOwn) : base(GHSwigDllWrapperPINVOKE.CIntervalAxis_SWIGSmartPtrUpcast(cPtr), true) {
    swigCMemOwnDerived = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(CIntervalAxis obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// Releases this class's handle first, deleting the native axis only if it owns it. It then
  /// always calls base.Dispose inside the same lock so the upcast handle is released too. Zeroing
  /// the handle makes a second call skip the delete.
  /// </summary>
  protected override void Dispose(bool disposing) {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwnDerived) {
          swigCMemOwnDerived = false;
          GHSwigDllWrapperPINVOKE.delete_CIntervalAxis(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      base.Dispose(disposing);
    }
  }

  /// <summary>
  /// The new native axis is owned by this wrapper. The pending-exception check runs only after the
  /// chained constructor has already stored the returned handle.
  /// </summary>
  public CIntervalAxis(string name, string quantityCode, double startValue, double stepSize) : this(GHSwigDllWrapperPINVOKE.new_CIntervalAxis(name, quantityCode, startValue, stepSize), true) {
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// An overload taking CIntervalAxis, not an override of object.Equals. A null argument is passed
  /// as a zero handle, and the comparison itself is done natively.
  /// </summary>
  public bool Equals(CIntervalAxis value) {
    bool ret = GHSwigDllWrapperPINVOKE.CIntervalAxis_Equals(swigCPtr, CIntervalAxis.getCPtr(value));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Both this axis and arg0 are passed to the native copy, and the returned native object is
  /// wrapped with ownership. The result therefore has its own Dispose to call when it is no longer
  /// needed.
  /// </summary>
  public CIntervalAxis Copy(CIntervalAxis arg0) {
    CIntervalAxis ret = new CIntervalAxis(GHSwigDllWrapperPINVOKE.CIntervalAxis_Copy(swigCPtr, CIntervalAxis.getCPtr(arg0)), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual string GetName() {
    string ret = GHSwigDllWrapperPINVOKE.CIntervalAxis_GetName(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual string GetQuantityCode() {
    string ret = GHSwigDllWrapperPINVOKE.CIntervalAxis_GetQuantityCode(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public double GetStartValue() {
    double ret = GHSwigDllWrapperPINVOKE.CIntervalAxis_GetStartValue(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public double GetStepSize() {
    double ret = GHSwigDllWrapperPINVOKE.CIntervalAxis_GetStepSize(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override uint GetSerialisedValueCount() {
    uint ret = GHSwigDllWrapperPINVOKE.CIntervalAxis_GetSerialisedValueCount(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public double GetValueAtIndex(uint index) {
    double ret = GHSwigDllWrapperPINVOKE.CIntervalAxis_GetValueAtIndex(swigCPtr, index);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The returned VectorOfDouble is a separate wrapper that owns its native vector and has its own
  /// Dispose.
  /// </summary>
  public VectorOfDouble GetValues() {
    VectorOfDouble ret = new VectorOfDouble(GHSwigDllWrapperPINVOKE.CIntervalAxis_GetValues(swigCPtr), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// outputType is marshalled as its int value; how the string is formatted is decided natively.
  /// </summary>
  public override string GetStringValueAtIndex(uint index, DataType outputType) {
    string ret = GHSwigDllWrapperPINVOKE.CIntervalAxis_GetStringValueAtIndex(swigCPtr, index, (int)outputType);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override VectorOfString GetStringValues(DataType outputType) {
    VectorOfString ret = new VectorOfString(GHSwigDllWrapperPINVOKE.CIntervalAxis_GetStringValues(swigCPtr, (int)outputType), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Returns a raw native pointer with no wrapper or ownership flag, so this class never frees it.
  /// The incremental flag selects a native overload separate from the one-argument form below.
  /// </summary>
  public override IntPtr GetDataAtIndex(uint index, bool incremental) {
    IntPtr ret = GHSwigDllWrapperPINVOKE.CIntervalAxis_GetDataAtIndex__SWIG_0(swigCPtr, index, incremental);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override IntPtr GetDataAtIndex(uint index) {
    IntPtr ret = GHSwigDllWrapperPINVOKE.CIntervalAxis_GetDataAtIndex__SWIG_1(swigCPtr, index);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override AxisTypeId GetDataType() {
    AxisTypeId ret = (AxisTypeId)GHSwigDllWrapperPINVOKE.CIntervalAxis_GetDataType(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

}
