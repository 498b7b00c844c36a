/*
 * Wraps a native independent-variable description, built from a name, an SI unit and either
 * numeric labels, string labels, or a start and a step value. Getters return its name, unit, axis
 * type, value count and values. The value lists come back as new vector wrappers that own what
 * they hold. Every native call is followed by a check that rethrows a pending native error as a
 * managed exception.
 */
using System;
using System.Runtime.InteropServices;

public class IndependentVariable : IDisposable {
  private HandleRef swigCPtr;
  private bool swigCMemOwnBase;

  internal IndependentVariable(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwnBase = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(IndependentVariable obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~IndependentVariable() {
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
          GHSwigDllWrapperPINVOKE.delete_IndependentVariable(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
    }
  }

  public string GetName() {
    string ret = GHSwigDllWrapperPINVOKE.IndependentVariable_GetName(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public string GetSIUnit() {
    string ret = GHSwigDllWrapperPINVOKE.IndependentVariable_GetSIUnit(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public bool HasNumericValues() {
    bool ret = GHSwigDllWrapperPINVOKE.IndependentVariable_HasNumericValues(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The native integer is cast to AxisType without validation, so a value outside the enum still
  /// comes through as a plain number.
  /// </summary>
  public AxisType GetAxisType() {
    AxisType ret = (AxisType)GHSwigDllWrapperPINVOKE.IndependentVariable_GetAxisType(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public uint GetNumberOfValues() {
    uint ret = GHSwigDllWrapperPINVOKE.IndependentVariable_GetNumberOfValues(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The vector wrapper is created as owner of the returned native vector, so the caller should
  /// dispose it. The same holds for GetValuesAsNumber.
  /// </summary>
  public VectorOfString GetValuesAsString() {
    VectorOfString ret = new VectorOfString(GHSwigDllWrapperPINVOKE.IndependentVariable_GetValuesAsString(swigCPtr), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public VectorOfDouble GetValuesAsNumber() {
    VectorOfDouble ret = new VectorOfDouble(GHSwigDllWrapperPINVOKE.IndependentVariable_GetValuesAsNumber(swigCPtr), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Chains through the internal constructor with ownership set, so this wrapper deletes its native
  /// object on disposal. The labels vector is passed by handle and keeps its own managed owner, and
  /// a null vector is sent as a zero handle.
  /// </summary>
  public IndependentVariable(string name, string siUnit, VectorOfDouble numericLabels) : this(GHSwigDllWrapperPINVOKE.new_IndependentVariable__SWIG_0(name, siUnit, VectorOfDouble.getCPtr(numericLabels)), true) {
    // The native object and its owning wrapper already exist when this check runs, so if it
    // throws, that wrapper is left for the finalizer to delete.
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public IndependentVariable(string name, string siUnit, VectorOfString stringLabels) : this(GHSwigDllWrapperPINVOKE.new_IndependentVariable__SWIG_1(name, siUnit, VectorOfString.getCPtr(stringLabels)), true) {
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public IndependentVariable(string name, string siUnit, double startValue, double stepValue) : this(GHSwigDllWrapperPINVOKE.new_IndependentVariable__SWIG_2(name, siUnit, startValue, stepValue), true) {
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

}
