/*
 * Managed wrapper for a native axis labelled by double values rather than strings. It is created
 * from a name, a quantity code and a VectorOfDouble, with an optional DuplicateLabels setting. It
 * keeps a derived handle of its own and passes an upcast handle to CAxisBase, so both the base
 * overrides and the value-specific members act on the native axis behind cPtr. Every member makes
 * one GHSwigDllWrapperPINVOKE call, then throws any exception the native side left pending.
 * GetValueAtIndex and GetIndicesAtValue map between positions and label values.
 */
using System;
using System.Runtime.InteropServices;

public class CLabelledValueAxis : CAxisBase {
  private HandleRef swigCPtr;
  private bool swigCMemOwnDerived;

  /// <summary>
  /// Base ownership is fixed at true for the upcast handle. cMemoryOwn is recorded in
  /// swigCMemOwnDerived and decides only whether Dispose deletes the derived native object.
  /// </summary>
  internal CLabelledValueAxis(IntPtr cPtr, bool cMemoryOwn) : base(GHSwigDllWrapperPINVOKE.CLabelledValueAxis_SWIGSmartPtrUpcast(cPtr), true) {
    swigCMemOwnDerived = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(CLabelledValueAxis obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// Order matters here. The derived handle is released and zeroed before base.Dispose runs, and
  /// both steps happen under one lock on this instance. A wrapper that does not own its memory just
  /// drops the handle.
  /// </summary>
  protected override void Dispose(bool disposing) {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwnDerived) {
          swigCMemOwnDerived = false;
          GHSwigDllWrapperPINVOKE.delete_CLabelledValueAxis(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      base.Dispose(disposing);
    }
  }

  /// <summary>
  /// labels crosses as its native handle and duplicateLabels as an int. The pending-exception check
  /// runs after the handle is already stored, so a native failure is thrown only after the wrapper
  /// has been built.
  /// </summary>
  public CLabelledValueAxis(string name, string quantityCode, VectorOfDouble labels, DuplicateLabels duplicateLabels) : this(GHSwigDllWrapperPINVOKE.new_CLabelledValueAxis__SWIG_0(name, quantityCode, VectorOfDouble.getCPtr(labels), (int)duplicateLabels), true) {
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// A separate native constructor without DuplicateLabels; the duplicate setting is left to the
  /// native side.
  /// </summary>
  public CLabelledValueAxis(string name, string quantityCode, VectorOfDouble labels) : this(GHSwigDllWrapperPINVOKE.new_CLabelledValueAxis__SWIG_1(name, quantityCode, VectorOfDouble.getCPtr(labels)), true) {
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Passes both this axis and rhs to the native copy and wraps the result as owned, so the result
  /// needs its own Dispose.
  /// </summary>
  public CLabelledValueAxis Copy(CLabelledValueAxis rhs) {
    CLabelledValueAxis ret = new CLabelledValueAxis(GHSwigDllWrapperPINVOKE.CLabelledValueAxis_Copy(swigCPtr, CLabelledValueAxis.getCPtr(rhs)), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// An Equals overload for CLabelledValueAxis only; a null argument is sent as a zero handle.
  /// </summary>
  public bool Equals(CLabelledValueAxis value) {
    bool ret = GHSwigDllWrapperPINVOKE.CLabelledValueAxis_Equals(swigCPtr, CLabelledValueAxis.getCPtr(value));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override AxisTypeId GetDataType() {
    AxisTypeId ret = (AxisTypeId)GHSwigDllWrapperPINVOKE.CLabelledValueAxis_GetDataType(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public uint GetLabelCount() {
    uint ret = GHSwigDllWrapperPINVOKE.CLabelledValueAxis_GetLabelCount(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override uint GetSerialisedValueCount() {
    uint ret = GHSwigDllWrapperPINVOKE.CLabelledValueAxis_GetSerialisedValueCount(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The caller owns the returned VectorOfDouble wrapper and its native vector.
  /// </summary>
  public VectorOfDouble GetLabels() {
    VectorOfDouble ret = new VectorOfDouble(GHSwigDllWrapperPINVOKE.CLabelledValueAxis_GetLabels(swigCPtr), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public double GetValueAtIndex(uint index) {
    double ret = GHSwigDllWrapperPINVOKE.CLabelledValueAxis_GetValueAtIndex(swigCPtr, index);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// value is matched natively against the double labels. The result is a caller-owned vector of
  /// indices rather than a single index.
  /// </summary>
  public VectorOfUInt GetIndicesAtValue(double value) {
    VectorOfUInt ret = new VectorOfUInt(GHSwigDllWrapperPINVOKE.CLabelledValueAxis_GetIndicesAtValue(swigCPtr, value), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Each Specialized method reaches a native function separate from the matching override. Callers
  /// holding a CAxisBase reference reach only the overrides.
  /// </summary>
  public string GetStringValueAtIndexSpecialized(uint index, DataType outputType) {
    string ret = GHSwigDllWrapperPINVOKE.CLabelledValueAxis_GetStringValueAtIndexSpecialized(swigCPtr, index, (int)outputType);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override string GetStringValueAtIndex(uint index, DataType outputType) {
    string ret = GHSwigDllWrapperPINVOKE.CLabelledValueAxis_GetStringValueAtIndex(swigCPtr, index, (int)outputType);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public VectorOfString GetStringValuesSpecialized(DataType outputType) {
    VectorOfString ret = new VectorOfString(GHSwigDllWrapperPINVOKE.CLabelledValueAxis_GetStringValuesSpecialized(swigCPtr, (int)outputType), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override VectorOfString GetStringValues(DataType outputType) {
    VectorOfString ret = new VectorOfString(GHSwigDllWrapperPINVOKE.CLabelledValueAxis_GetStringValues(swigCPtr, (int)outputType), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Both GetDataAtIndex forms and GetData return bare IntPtr values; this wrapper keeps no record
  /// of them and never frees them.
  /// </summary>
  public override IntPtr GetDataAtIndex(uint index, bool incremental) {
    IntPtr ret = GHSwigDllWrapperPINVOKE.CLabelledValueAxis_GetDataAtIndex__SWIG_0(swigCPtr, index, incremental);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override IntPtr GetDataAtIndex(uint index) {
    IntPtr ret = GHSwigDllWrapperPINVOKE.CLabelledValueAxis_GetDataAtIndex__SWIG_1(swigCPtr, index);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public IntPtr GetData(uint index) {
    IntPtr ret = GHSwigDllWrapperPINVOKE.CLabelledValueAxis_GetData(swigCPtr, index);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Unlike CIntervalAxis.GetName, this method is not virtual.
  /// </summary>
  public string GetName() {
    string ret = GHSwigDllWrapperPINVOKE.CLabelledValueAxis_GetName(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public string GetQuantityCode() {
    string ret = GHSwigDllWrapperPINVOKE.CLabelledValueAxis_GetQuantityCode(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

}
