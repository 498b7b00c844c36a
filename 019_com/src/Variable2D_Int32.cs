/*
 * Wraps a native two-dimensional variable of 32-bit integer data for managed callers via
 * GHSwigDllWrapperPINVOKE entry points. Data slices come back as integer vectors, and minimum,
 * maximum and contemporaneous extrema come back as int, while the mean stays a double. Every
 * method forwards the stored handle to a single entry point, then rethrows any exception the
 * native side left pending before the result is returned. Slices of the secondary independent
 * variable are chosen by double value, string value or unsigned index. Dispose is the only place
 * this wrapper deletes the native object it owns.
 */
using System;
using System.Runtime.InteropServices;

/// <summary>
/// The base class receives the upcast pointer with ownership fixed at true, while this class holds
/// the underived pointer for its own entry points.
/// </summary>
public class Variable2D_Int32 : Variable {
  /// <summary>
  /// Handle used by every call here; it becomes a zero handle once Dispose has run.
  /// </summary>
  private HandleRef swigCPtr;
  /// <summary>
  /// Set only from cMemoryOwn and cleared by Dispose before deletion, so the delete entry runs at
  /// most once per owning wrapper.
  /// </summary>
  private bool swigCMemOwnDerived;

  /// <summary>
  /// The base constructor receives the result of the upcast call, so both levels refer to the same
  /// native object through different pointer forms.
  /// </summary>
  internal Variable2D_Int32(IntPtr cPtr, bool cMemoryOwn) : base(GHSwigDllWrapperPINVOKE.Variable2D_Int32_SWIGSmartPtrUpcast(cPtr), true) {
    swigCMemOwnDerived = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// A null wrapper maps to a zero handle, letting native calls receive a null pointer without a
  /// managed exception.
  /// </summary>
  internal static HandleRef getCPtr(Variable2D_Int32 obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  protected override void Dispose(bool disposing) {
    // The lock covers the check, the delete and the reset together, so concurrent Dispose calls
    // cannot interleave between them.
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwnDerived) {
          swigCMemOwnDerived = false;
          // Reached only while the flag was still set; the flag was already cleared, so a second
          // pass cannot delete again.
          GHSwigDllWrapperPINVOKE.delete_Variable2D_Int32(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      // Called whether or not this level still held a pointer, so base disposal also runs on
      // repeated calls.
      base.Dispose(disposing);
    }
  }

  /// <summary>
  /// The owned integer vector must be disposed by the caller to release the native vector; an error
  /// recorded natively replaces the result with an exception.
  /// </summary>
  public VectorOfInt GetDataAtValue(double secondaryIndependentVariableValue) {
    VectorOfInt ret = new VectorOfInt(GHSwigDllWrapperPINVOKE.Variable2D_Int32_GetDataAtValue__SWIG_0(swigCPtr, secondaryIndependentVariableValue), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public VectorOfInt GetDataAtValue(string secondaryIndependentVariableValue) {
    VectorOfInt ret = new VectorOfInt(GHSwigDllWrapperPINVOKE.Variable2D_Int32_GetDataAtValue__SWIG_1(swigCPtr, secondaryIndependentVariableValue), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Positional lookup of one slice; a bad index is handled only by whatever the native side
  /// reports through the pending-exception slot.
  /// </summary>
  public VectorOfInt GetDataAtIndex(uint secondaryIndependentVariableIndex) {
    VectorOfInt ret = new VectorOfInt(GHSwigDllWrapperPINVOKE.Variable2D_Int32_GetDataAtIndex(swigCPtr, secondaryIndependentVariableIndex), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// One inner vector per secondary value, returned together in one owned wrapper.
  /// </summary>
  public VectorOfVectorOfInt GetDataForAllIndependentVariableValues() {
    VectorOfVectorOfInt ret = new VectorOfVectorOfInt(GHSwigDllWrapperPINVOKE.Variable2D_Int32_GetDataForAllIndependentVariableValues(swigCPtr), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The mean is a double even though the data are ints, so for the values 1 and 2 the result is
  /// 1.5 rather than a truncated 1.
  /// </summary>
  public double GetMeanAtValue(double secondaryIndependentVariableValue) {
    double ret = GHSwigDllWrapperPINVOKE.Variable2D_Int32_GetMeanAtValue__SWIG_0(swigCPtr, secondaryIndependentVariableValue);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public double GetMeanAtValue(string secondaryIndependentVariableValue) {
    double ret = GHSwigDllWrapperPINVOKE.Variable2D_Int32_GetMeanAtValue__SWIG_1(swigCPtr, secondaryIndependentVariableValue);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public double GetMeanAtIndex(uint secondaryIndependentVariableIndex) {
    double ret = GHSwigDllWrapperPINVOKE.Variable2D_Int32_GetMeanAtIndex(swigCPtr, secondaryIndependentVariableIndex);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Extrema keep the element type and come back as int.
  /// </summary>
  public int GetMaximumAtValue(double secondaryIndependentVariableValue) {
    int ret = GHSwigDllWrapperPINVOKE.Variable2D_Int32_GetMaximumAtValue__SWIG_0(swigCPtr, secondaryIndependentVariableValue);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public int GetMaximumAtValue(string secondaryIndependentVariableValue) {
    int ret = GHSwigDllWrapperPINVOKE.Variable2D_Int32_GetMaximumAtValue__SWIG_1(swigCPtr, secondaryIndependentVariableValue);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public int GetMaximumAtIndex(uint secondaryIndependentVariableIndex) {
    int ret = GHSwigDllWrapperPINVOKE.Variable2D_Int32_GetMaximumAtIndex(swigCPtr, secondaryIndependentVariableIndex);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public int GetMinimumAtValue(double secondaryIndependentVariableValue) {
    int ret = GHSwigDllWrapperPINVOKE.Variable2D_Int32_GetMinimumAtValue__SWIG_0(swigCPtr, secondaryIndependentVariableValue);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public int GetMinimumAtValue(string secondaryIndependentVariableValue) {
    int ret = GHSwigDllWrapperPINVOKE.Variable2D_Int32_GetMinimumAtValue__SWIG_1(swigCPtr, secondaryIndependentVariableValue);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public int GetMinimumAtIndex(uint secondaryIndependentVariableIndex) {
    int ret = GHSwigDllWrapperPINVOKE.Variable2D_Int32_GetMinimumAtIndex(swigCPtr, secondaryIndependentVariableIndex);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The min/max pair is an owned pointer wrapper of the integer pair type instead of two managed
  /// ints.
  /// </summary>
  public SWIGTYPE_p_std__pairT_int_int_t GetMinAndMaxAtValue(double secondaryIndependentVariableValue) {
    SWIGTYPE_p_std__pairT_int_int_t ret = new SWIGTYPE_p_std__pairT_int_int_t(GHSwigDllWrapperPINVOKE.Variable2D_Int32_GetMinAndMaxAtValue__SWIG_0(swigCPtr, secondaryIndependentVariableValue), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public SWIGTYPE_p_std__pairT_int_int_t GetMinAndMaxAtValue(string secondaryIndependentVariableValue) {
    SWIGTYPE_p_std__pairT_int_int_t ret = new SWIGTYPE_p_std__pairT_int_int_t(GHSwigDllWrapperPINVOKE.Variable2D_Int32_GetMinAndMaxAtValue__SWIG_1(swigCPtr, secondaryIndependentVariableValue), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Returns null when the native lookup gives a zero pointer; otherwise the new wrapper owns the
  /// returned object.
  /// </summary>
  public IndependentVariable GetIndependentVariable(string independentVariableName) {
    IntPtr cPtr = GHSwigDllWrapperPINVOKE.Variable2D_Int32_GetIndependentVariable__SWIG_0(swigCPtr, independentVariableName);
    IndependentVariable ret = (cPtr == IntPtr.Zero) ? null : new IndependentVariable(cPtr, true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public IndependentVariable GetIndependentVariable(IndependentVariableId independentVariableId) {
    // The IndependentVariableId enum is cast to int for the native call.
    IntPtr cPtr = GHSwigDllWrapperPINVOKE.Variable2D_Int32_GetIndependentVariable__SWIG_1(swigCPtr, (int)independentVariableId);
    IndependentVariable ret = (cPtr == IntPtr.Zero) ? null : new IndependentVariable(cPtr, true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// True when the chosen independent variable holds numbers, so the double-valued lookups are the
  /// ones to use.
  /// </summary>
  public bool IndependentVariableHasNumericValues(IndependentVariableId independentVariableId) {
    bool ret = GHSwigDllWrapperPINVOKE.Variable2D_Int32_IndependentVariableHasNumericValues(swigCPtr, (int)independentVariableId);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// String overload bound to entry _0, the reverse of the plain statistics where the string form
  /// is _1.
  /// </summary>
  public int GetMinimumContemporaneousAtValue(string contemporaneousVariableName, string secondaryIndependentVariableValue) {
    int ret = GHSwigDllWrapperPINVOKE.Variable2D_Int32_GetMinimumContemporaneousAtValue__SWIG_0(swigCPtr, contemporaneousVariableName, secondaryIndependentVariableValue);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public int GetMinimumContemporaneousAtValue(string contemporaneousVariableName, double secondaryIndependentVariableValue) {
    int ret = GHSwigDllWrapperPINVOKE.Variable2D_Int32_GetMinimumContemporaneousAtValue__SWIG_1(swigCPtr, contemporaneousVariableName, secondaryIndependentVariableValue);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Integer extremum of the named contemporaneous variable at the slice chosen by index.
  /// </summary>
  public int GetMinimumContemporaneousAtIndex(string contemporaneousVariableName, uint secondaryIndependentVariableIndex) {
    int ret = GHSwigDllWrapperPINVOKE.Variable2D_Int32_GetMinimumContemporaneousAtIndex(swigCPtr, contemporaneousVariableName, secondaryIndependentVariableIndex);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public int GetMaximumContemporaneousAtValue(string contemporaneousVariableName, string secondaryIndependentVariableValue) {
    int ret = GHSwigDllWrapperPINVOKE.Variable2D_Int32_GetMaximumContemporaneousAtValue__SWIG_0(swigCPtr, contemporaneousVariableName, secondaryIndependentVariableValue);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Double overload bound to entry _1, matching the contemporaneous minimum above.
  /// </summary>
  public int GetMaximumContemporaneousAtValue(string contemporaneousVariableName, double secondaryIndependentVariableValue) {
    int ret = GHSwigDllWrapperPINVOKE.Variable2D_Int32_GetMaximumContemporaneousAtValue__SWIG_1(swigCPtr, contemporaneousVariableName, secondaryIndependentVariableValue);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public int GetMaximumContemporaneousAtIndex(string contemporaneousVariableName, uint secondaryIndependentVariableIndex) {
    int ret = GHSwigDllWrapperPINVOKE.Variable2D_Int32_GetMaximumContemporaneousAtIndex(swigCPtr, contemporaneousVariableName, secondaryIndependentVariableIndex);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

}
