/*
 * Managed wrapper for a native axis whose positions carry string labels, built from a name, a
 * quantity code and a VectorOfString, optionally with a DuplicateLabels setting. Like the interval
 * axis, it holds its own handle plus an upcast handle in CAxisBase. Each member forwards to one
 * GHSwigDllWrapperPINVOKE call followed by a pending-exception check. Lookups run both ways: index
 * to label through GetValueAtIndex, and label to indices through GetIndicesAtValue. Vectors
 * returned to the caller are new wrappers that own their native storage.
 */
using System;
using System.Runtime.InteropServices;

public class CLabelledStringAxis : CAxisBase {
  private HandleRef swigCPtr;
  private bool swigCMemOwnDerived;

  /// <summary>
  /// The base receives the upcast handle with ownership set to true in every case. cMemoryOwn only
  /// controls whether this class deletes the derived handle.
  /// </summary>
  internal CLabelledStringAxis(IntPtr cPtr, bool cMemoryOwn) : base(GHSwigDllWrapperPINVOKE.CLabelledStringAxis_SWIGSmartPtrUpcast(cPtr), true) {
    swigCMemOwnDerived = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(CLabelledStringAxis obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// Deletes the native labelled axis only when swigCMemOwnDerived is set, clearing the flag first
  /// so a repeat call cannot delete twice. It then always disposes the base while still holding the
  /// lock.
  /// </summary>
  protected override void Dispose(bool disposing) {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwnDerived) {
          swigCMemOwnDerived = false;
          GHSwigDllWrapperPINVOKE.delete_CLabelledStringAxis(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      base.Dispose(disposing);
    }
  }

  /// <summary>
  /// labels is passed by its native handle, so a null VectorOfString reaches the native constructor
  /// as a zero pointer. duplicateLabels goes across as its int value.
  /// </summary>
  public CLabelledStringAxis(string name, string quantityCode, VectorOfString labels, DuplicateLabels duplicateLabels) : this(GHSwigDllWrapperPINVOKE.new_CLabelledStringAxis__SWIG_0(name, quantityCode, VectorOfString.getCPtr(labels), (int)duplicateLabels), true) {
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Calls a separate native constructor that takes no DuplicateLabels argument, so how duplicates
  /// are handled here is left to the native side.
  /// </summary>
  public CLabelledStringAxis(string name, string quantityCode, VectorOfString labels) : this(GHSwigDllWrapperPINVOKE.new_CLabelledStringAxis__SWIG_1(name, quantityCode, VectorOfString.getCPtr(labels)), true) {
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Wraps the native result of copying with rhs as an owned object; a null rhs is passed as a zero
  /// handle.
  /// </summary>
  public CLabelledStringAxis Copy(CLabelledStringAxis rhs) {
    CLabelledStringAxis ret = new CLabelledStringAxis(GHSwigDllWrapperPINVOKE.CLabelledStringAxis_Copy(swigCPtr, CLabelledStringAxis.getCPtr(rhs)), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public bool Equals(CLabelledStringAxis value) {
    bool ret = GHSwigDllWrapperPINVOKE.CLabelledStringAxis_Equals(swigCPtr, CLabelledStringAxis.getCPtr(value));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override AxisTypeId GetDataType() {
    AxisTypeId ret = (AxisTypeId)GHSwigDllWrapperPINVOKE.CLabelledStringAxis_GetDataType(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// GetLabelCount and GetSerialisedValueCount are separate native queries, and nothing in this
  /// class ties the two counts together.
  /// </summary>
  public uint GetLabelCount() {
    uint ret = GHSwigDllWrapperPINVOKE.CLabelledStringAxis_GetLabelCount(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override uint GetSerialisedValueCount() {
    uint ret = GHSwigDllWrapperPINVOKE.CLabelledStringAxis_GetSerialisedValueCount(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public VectorOfString GetLabels() {
    VectorOfString ret = new VectorOfString(GHSwigDllWrapperPINVOKE.CLabelledStringAxis_GetLabels(swigCPtr), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public string GetValueAtIndex(uint index) {
    string ret = GHSwigDllWrapperPINVOKE.CLabelledStringAxis_GetValueAtIndex(swigCPtr, index);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Returns a vector of indices rather than a single index. The caller owns the returned
  /// VectorOfUInt.
  /// </summary>
  public VectorOfUInt GetIndicesAtValue(string value) {
    VectorOfUInt ret = new VectorOfUInt(GHSwigDllWrapperPINVOKE.CLabelledStringAxis_GetIndicesAtValue(swigCPtr, value), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The Specialized variants call their own native entry points, distinct from the
  /// GetStringValueAtIndex and GetStringValues overrides. Callers holding a CAxisBase reference
  /// reach only the overrides.
  /// </summary>
  public string GetStringValueAtIndexSpecialized(uint index, DataType outputType) {
    string ret = GHSwigDllWrapperPINVOKE.CLabelledStringAxis_GetStringValueAtIndexSpecialized(swigCPtr, index, (int)outputType);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override string GetStringValueAtIndex(uint index, DataType outputType) {
    string ret = GHSwigDllWrapperPINVOKE.CLabelledStringAxis_GetStringValueAtIndex(swigCPtr, index, (int)outputType);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public VectorOfString GetStringValuesSpecialized(DataType outputType) {
    VectorOfString ret = new VectorOfString(GHSwigDllWrapperPINVOKE.CLabelledStringAxis_GetStringValuesSpecialized(swigCPtr, (int)outputType), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override VectorOfString GetStringValues(DataType outputType) {
    VectorOfString ret = new VectorOfString(GHSwigDllWrapperPINVOKE.CLabelledStringAxis_GetStringValues(swigCPtr, (int)outputType), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Like GetData below, these return raw native pointers that this wrapper neither wraps nor
  /// frees. The bool selects the incremental native overload.
  /// </summary>
  public override IntPtr GetDataAtIndex(uint index, bool incremental) {
    IntPtr ret = GHSwigDllWrapperPINVOKE.CLabelledStringAxis_GetDataAtIndex__SWIG_0(swigCPtr, index, incremental);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override IntPtr GetDataAtIndex(uint index) {
    IntPtr ret = GHSwigDllWrapperPINVOKE.CLabelledStringAxis_GetDataAtIndex__SWIG_1(swigCPtr, index);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public IntPtr GetData(uint index) {
    IntPtr ret = GHSwigDllWrapperPINVOKE.CLabelledStringAxis_GetData(swigCPtr, index);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Not virtual here, unlike GetName in CIntervalAxis, so a subclass can only hide it.
  /// </summary>
  public string GetName() {
    string ret = GHSwigDllWrapperPINVOKE.CLabelledStringAxis_GetName(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public string GetQuantityCode() {
    string ret = GHSwigDllWrapperPINVOKE.CLabelledStringAxis_GetQuantityCode(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

}
