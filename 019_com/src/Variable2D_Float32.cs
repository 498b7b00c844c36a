/*
 * Gives managed access to a native two-dimensional float variable whose data is split along a
 * secondary independent variable. Most queries come in three forms that pick one slice of that
 * axis: a numeric value, a string value, or an unsigned index. Each form forwards the derived
 * pointer and the key to its own GHSwigDllWrapperPINVOKE entry point. Every call then rethrows any
 * error left in the shared pending-exception slot. Returned vectors, pairs and
 * independent-variable wrappers own their native objects. Construction and Dispose split ownership
 * between the Variable base and this class in the same way as the one-dimensional wrappers.
 */
using System;
using System.Runtime.InteropServices;

public class Variable2D_Float32 : Variable {
  private HandleRef swigCPtr;
  private bool swigCMemOwnDerived;

  /// <summary>
  /// The upcast pointer always goes to the base as owned; cMemoryOwn decides only whether Dispose
  /// deletes the derived pointer kept here.
  /// </summary>
  internal Variable2D_Float32(IntPtr cPtr, bool cMemoryOwn) : base(GHSwigDllWrapperPINVOKE .Variable2D_Float32_SWIGSmartPtrUpcast(cPtr), true) {
    swigCMemOwnDerived = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(Variable2D_Float32 obj) {
    // Null becomes a zero handle, which native code receives as a null pointer.
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  protected override void Dispose(bool disposing) {
    // The flag is cleared before delete and the handle is zeroed afterwards, so a repeated Dispose
    // skips deletion and only reaches base.Dispose again.
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwnDerived) {
          swigCMemOwnDerived = false;
          GHSwigDllWrapperPINVOKE.delete_Variable2D_Float32(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      base.Dispose(disposing);
    }
  }

  /// <summary>
  /// Overload resolution picks the native function: a double argument goes to __SWIG_0, and a
  /// string argument to __SWIG_1. Passing a string such as "2.5" therefore uses the string lookup,
  /// not the numeric one.
  /// </summary>
  public VectorOfFloat GetDataAtValue(double secondaryIndependentVariableValue) {
    VectorOfFloat ret = new VectorOfFloat(GHSwigDllWrapperPINVOKE.Variable2D_Float32_GetDataAtValue__SWIG_0(swigCPtr, secondaryIndependentVariableValue), true);
    // The pending-exception check follows every native call, because errors are parked in a shared
    // slot instead of unwinding into managed code.
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public VectorOfFloat GetDataAtValue(string secondaryIndependentVariableValue) {
    VectorOfFloat ret = new VectorOfFloat(GHSwigDllWrapperPINVOKE.Variable2D_Float32_GetDataAtValue__SWIG_1(swigCPtr, secondaryIndependentVariableValue), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The index is a uint, so a negative value cannot be passed; what happens past the last index is
  /// decided natively, and any error surfaces through the pending-exception check.
  /// </summary>
  public VectorOfFloat GetDataAtIndex(uint secondaryIndependentVariableIndex) {
    VectorOfFloat ret = new VectorOfFloat(GHSwigDllWrapperPINVOKE.Variable2D_Float32_GetDataAtIndex(swigCPtr, secondaryIndependentVariableIndex), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Returns one inner vector per slice of the secondary axis, wrapped in a single owning outer
  /// vector.
  /// </summary>
  public VectorOfVectorOfFloat GetDataForAllIndependentVariableValues() {
    VectorOfVectorOfFloat ret = new VectorOfVectorOfFloat(GHSwigDllWrapperPINVOKE.Variable2D_Float32_GetDataForAllIndependentVariableValues(swigCPtr), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The mean is returned as double even though the data is float.
  /// </summary>
  public double GetMeanAtValue(double secondaryIndependentVariableValue) {
    double ret = GHSwigDllWrapperPINVOKE.Variable2D_Float32_GetMeanAtValue__SWIG_0(swigCPtr, secondaryIndependentVariableValue);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public double GetMeanAtValue(string secondaryIndependentVariableValue) {
    double ret = GHSwigDllWrapperPINVOKE.Variable2D_Float32_GetMeanAtValue__SWIG_1(swigCPtr, secondaryIndependentVariableValue);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public double GetMeanAtIndex(uint secondaryIndependentVariableIndex) {
    double ret = GHSwigDllWrapperPINVOKE.Variable2D_Float32_GetMeanAtIndex(swigCPtr, secondaryIndependentVariableIndex);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// As with the data accessors, the numeric key uses __SWIG_0 and the string key uses __SWIG_1.
  /// </summary>
  public float GetMaximumAtValue(double secondaryIndependentVariableValue) {
    float ret = GHSwigDllWrapperPINVOKE.Variable2D_Float32_GetMaximumAtValue__SWIG_0(swigCPtr, secondaryIndependentVariableValue);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public float GetMaximumAtValue(string secondaryIndependentVariableValue) {
    float ret = GHSwigDllWrapperPINVOKE.Variable2D_Float32_GetMaximumAtValue__SWIG_1(swigCPtr, secondaryIndependentVariableValue);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public float GetMaximumAtIndex(uint secondaryIndependentVariableIndex) {
    float ret = GHSwigDllWrapperPINVOKE.Variable2D_Float32_GetMaximumAtIndex(swigCPtr, secondaryIndependentVariableIndex);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public float GetMinimumAtValue(double secondaryIndependentVariableValue) {
    float ret = GHSwigDllWrapperPINVOKE.Variable2D_Float32_GetMinimumAtValue__SWIG_0(swigCPtr, secondaryIndependentVariableValue);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public float GetMinimumAtValue(string secondaryIndependentVariableValue) {
    float ret = GHSwigDllWrapperPINVOKE.Variable2D_Float32_GetMinimumAtValue__SWIG_1(swigCPtr, secondaryIndependentVariableValue);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public float GetMinimumAtIndex(uint secondaryIndependentVariableIndex) {
    float ret = GHSwigDllWrapperPINVOKE.Variable2D_Float32_GetMinimumAtIndex(swigCPtr, secondaryIndependentVariableIndex);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The returned pair wrapper owns the native pair; only value-keyed forms exist here.
  /// </summary>
  public SWIGTYPE_p_std__pairT_float_float_t GetMinAndMaxAtValue(double secondaryIndependentVariableValue) {
    SWIGTYPE_p_std__pairT_float_float_t ret = new SWIGTYPE_p_std__pairT_float_float_t(GHSwigDllWrapperPINVOKE.Variable2D_Float32_GetMinAndMaxAtValue__SWIG_0(swigCPtr, secondaryIndependentVariableValue), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public SWIGTYPE_p_std__pairT_float_float_t GetMinAndMaxAtValue(string secondaryIndependentVariableValue) {
    SWIGTYPE_p_std__pairT_float_float_t ret = new SWIGTYPE_p_std__pairT_float_float_t(GHSwigDllWrapperPINVOKE.Variable2D_Float32_GetMinAndMaxAtValue__SWIG_1(swigCPtr, secondaryIndependentVariableValue), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Looks the axis up by name, using __SWIG_0. The id overload below uses __SWIG_1, and a zero
  /// pointer from either comes back as null.
  /// </summary>
  public IndependentVariable GetIndependentVariable(string independentVariableName) {
    IntPtr cPtr = GHSwigDllWrapperPINVOKE.Variable2D_Float32_GetIndependentVariable__SWIG_0(swigCPtr, independentVariableName);
    IndependentVariable ret = (cPtr == IntPtr.Zero) ? null : new IndependentVariable(cPtr, true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public IndependentVariable GetIndependentVariable(IndependentVariableId independentVariableId) {
    // The enum is passed as its underlying int value, so the native side must agree with
    // IndependentVariableId's numbering.
    IntPtr cPtr = GHSwigDllWrapperPINVOKE.Variable2D_Float32_GetIndependentVariable__SWIG_1(swigCPtr, (int)independentVariableId);
    IndependentVariable ret = (cPtr == IntPtr.Zero) ? null : new IndependentVariable(cPtr, true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public Boolean IndependentVariableHasNumericValues(IndependentVariableId independentVariableId) {
    // The axis is chosen by the same int-cast enum as GetIndependentVariable, so both must use the
    // same numbering.
    bool ret = GHSwigDllWrapperPINVOKE.Variable2D_Float32_IndependentVariableHasNumericValues(swigCPtr, (int)independentVariableId);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// In these two-argument methods the string key maps to __SWIG_0 and the double key to __SWIG_1,
  /// the reverse of the single-key methods above. Entry points cannot be matched up by their suffix
  /// alone.
  /// </summary>
  public float GetMinimumContemporaneousAtValue(string contemporaneousVariableName, string secondaryIndependentVariableValue) {
    float ret = GHSwigDllWrapperPINVOKE.Variable2D_Float32_GetMinimumContemporaneousAtValue__SWIG_0(swigCPtr, contemporaneousVariableName, secondaryIndependentVariableValue);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public float GetMinimumContemporaneousAtValue(string contemporaneousVariableName, double secondaryIndependentVariableValue) {
    float ret = GHSwigDllWrapperPINVOKE.Variable2D_Float32_GetMinimumContemporaneousAtValue__SWIG_1(swigCPtr, contemporaneousVariableName, secondaryIndependentVariableValue);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The contemporaneous variable is named by string, and the slice is chosen by unsigned index.
  /// </summary>
  public float GetMinimumContemporaneousAtIndex(string contemporaneousVariableName, uint secondaryIndependentVariableIndex) {
    float ret = GHSwigDllWrapperPINVOKE.Variable2D_Float32_GetMinimumContemporaneousAtIndex(swigCPtr, contemporaneousVariableName, secondaryIndependentVariableIndex);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// As with the minimum, the string key maps to __SWIG_0 and the double key to __SWIG_1.
  /// </summary>
  public float GetMaximumContemporaneousAtValue(string contemporaneousVariableName, string secondaryIndependentVariableValue) {
    float ret = GHSwigDllWrapperPINVOKE.Variable2D_Float32_GetMaximumContemporaneousAtValue__SWIG_0(swigCPtr, contemporaneousVariableName, secondaryIndependentVariableValue);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public float GetMaximumContemporaneousAtValue(string contemporaneousVariableName, double secondaryIndependentVariableValue) {
    float ret = GHSwigDllWrapperPINVOKE.Variable2D_Float32_GetMaximumContemporaneousAtValue__SWIG_1(swigCPtr, contemporaneousVariableName, secondaryIndependentVariableValue);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// This is the index-based counterpart of the maximum above, and it throws any pending native
  /// error before returning.
  /// </summary>
  public float GetMaximumContemporaneousAtIndex(string contemporaneousVariableName, uint secondaryIndependentVariableIndex) {
    float ret = GHSwigDllWrapperPINVOKE.Variable2D_Float32_GetMaximumContemporaneousAtIndex(swigCPtr, contemporaneousVariableName, secondaryIndependentVariableIndex);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

}
