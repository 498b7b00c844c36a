/*
 * Wraps a native two-dimensional variable of 64-bit floating-point data so managed code can query
 * it through GHSwigDllWrapperPINVOKE entry points. Each public method passes the stored native
 * handle and its arguments to one entry point. It then checks the shared pending-exception slot
 * and rethrows any error the native side recorded before returning the result. Queries pick a
 * slice of the secondary independent variable either by value (a double or a string) or by
 * position (an unsigned index). They return the raw data, the mean, minimum, maximum or a min/max
 * pair, or extrema of a named contemporaneous variable. Native memory owned by the instance is
 * released only through Dispose.
 */
using System;
using System.Runtime.InteropServices;

/// <summary>
/// The base class is built from an upcast pointer with ownership always true, while this class
/// keeps the original pointer separately for its own calls and its own delete.
/// </summary>
public class Variable2D_Float64 : Variable {
  /// <summary>
  /// Native pointer passed to every call below; Dispose replaces it with a zero handle, so any call
  /// made afterwards passes a null pointer.
  /// </summary>
  private HandleRef swigCPtr;
  /// <summary>
  /// Whether this wrapper must delete the native object; it comes from the constructor argument and
  /// is independent of the ownership given to the base.
  /// </summary>
  private bool swigCMemOwnDerived;

  /// <summary>
  /// The upcast conversion runs before this body, so the base is built from the converted pointer;
  /// cMemoryOwn only decides whether Dispose here calls the matching delete entry.
  /// </summary>
  internal Variable2D_Float64(IntPtr cPtr, bool cMemoryOwn) : base(GHSwigDllWrapperPINVOKE.Variable2D_Float64_SWIGSmartPtrUpcast(cPtr), true) {
    swigCMemOwnDerived = cMemoryOwn;
    // HandleRef ties the pointer to this instance, so the wrapper stays reachable until each
    // native call that receives it returns.
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// Lets other wrappers pass this object to native calls; a null argument becomes a zero handle
  /// instead of throwing.
  /// </summary>
  internal static HandleRef getCPtr(Variable2D_Float64 obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  protected override void Dispose(bool disposing) {
    // Locking on the instance stops two threads from both seeing an owned handle and deleting the
    // same native object twice.
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwnDerived) {
          // The flag is cleared before the delete, so a later Dispose, even one that follows a
          // throwing delete, never frees the same object again.
          swigCMemOwnDerived = false;
          GHSwigDllWrapperPINVOKE.delete_Variable2D_Float64(swigCPtr);
        }
        // Owned or not, the wrapper forgets the pointer here, so repeated Dispose calls skip this
        // whole block.
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      // Base disposal runs on every call, repeats included, after this class has dropped its own
      // pointer.
      base.Dispose(disposing);
    }
  }

  /// <summary>
  /// The vector wrapper is created with ownership, so disposing it frees the native vector it
  /// wraps; the pending-exception check follows the call so a native error surfaces as a managed
  /// exception instead of a result.
  /// </summary>
  public VectorOfDouble GetDataAtValue(double secondaryIndependentVariableValue) {
    VectorOfDouble ret = new VectorOfDouble(GHSwigDllWrapperPINVOKE.Variable2D_Float64_GetDataAtValue__SWIG_0(swigCPtr, secondaryIndependentVariableValue), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// String form of the value lookup, for secondary values held as text; it maps to entry _1, while
  /// the double form maps to _0.
  /// </summary>
  public VectorOfDouble GetDataAtValue(string secondaryIndependentVariableValue) {
    VectorOfDouble ret = new VectorOfDouble(GHSwigDllWrapperPINVOKE.Variable2D_Float64_GetDataAtValue__SWIG_1(swigCPtr, secondaryIndependentVariableValue), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Picks the slice by position instead of by value; an out-of-range error raised natively reaches
  /// the caller through the pending-exception check.
  /// </summary>
  public VectorOfDouble GetDataAtIndex(uint secondaryIndependentVariableIndex) {
    VectorOfDouble ret = new VectorOfDouble(GHSwigDllWrapperPINVOKE.Variable2D_Float64_GetDataAtIndex(swigCPtr, secondaryIndependentVariableIndex), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Returns all slices at once as a vector of vectors, owned by the returned wrapper.
  /// </summary>
  public VectorOfVectorOfDouble GetDataForAllIndependentVariableValues() {
    VectorOfVectorOfDouble ret = new VectorOfVectorOfDouble(GHSwigDllWrapperPINVOKE.Variable2D_Float64_GetDataForAllIndependentVariableValues(swigCPtr), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Statistics come back as plain doubles, so no native memory changes hands; the value is still
  /// dropped in favour of the exception if one is pending.
  /// </summary>
  public double GetMeanAtValue(double secondaryIndependentVariableValue) {
    double ret = GHSwigDllWrapperPINVOKE.Variable2D_Float64_GetMeanAtValue__SWIG_0(swigCPtr, secondaryIndependentVariableValue);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public double GetMeanAtValue(string secondaryIndependentVariableValue) {
    double ret = GHSwigDllWrapperPINVOKE.Variable2D_Float64_GetMeanAtValue__SWIG_1(swigCPtr, secondaryIndependentVariableValue);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public double GetMeanAtIndex(uint secondaryIndependentVariableIndex) {
    double ret = GHSwigDllWrapperPINVOKE.Variable2D_Float64_GetMeanAtIndex(swigCPtr, secondaryIndependentVariableIndex);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public double GetMaximumAtValue(double secondaryIndependentVariableValue) {
    double ret = GHSwigDllWrapperPINVOKE.Variable2D_Float64_GetMaximumAtValue__SWIG_0(swigCPtr, secondaryIndependentVariableValue);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public double GetMaximumAtValue(string secondaryIndependentVariableValue) {
    double ret = GHSwigDllWrapperPINVOKE.Variable2D_Float64_GetMaximumAtValue__SWIG_1(swigCPtr, secondaryIndependentVariableValue);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public double GetMaximumAtIndex(uint secondaryIndependentVariableIndex) {
    double ret = GHSwigDllWrapperPINVOKE.Variable2D_Float64_GetMaximumAtIndex(swigCPtr, secondaryIndependentVariableIndex);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public double GetMinimumAtValue(double secondaryIndependentVariableValue) {
    double ret = GHSwigDllWrapperPINVOKE.Variable2D_Float64_GetMinimumAtValue__SWIG_0(swigCPtr, secondaryIndependentVariableValue);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public double GetMinimumAtValue(string secondaryIndependentVariableValue) {
    double ret = GHSwigDllWrapperPINVOKE.Variable2D_Float64_GetMinimumAtValue__SWIG_1(swigCPtr, secondaryIndependentVariableValue);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public double GetMinimumAtIndex(uint secondaryIndependentVariableIndex) {
    double ret = GHSwigDllWrapperPINVOKE.Variable2D_Float64_GetMinimumAtIndex(swigCPtr, secondaryIndependentVariableIndex);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The pair comes back as an owned pointer wrapper of the pair type, not as two managed doubles.
  /// </summary>
  public SWIGTYPE_p_std__pairT_double_double_t GetMinAndMaxAtValue(double secondaryIndependentVariableValue) {
    SWIGTYPE_p_std__pairT_double_double_t ret = new SWIGTYPE_p_std__pairT_double_double_t(GHSwigDllWrapperPINVOKE.Variable2D_Float64_GetMinAndMaxAtValue__SWIG_0(swigCPtr, secondaryIndependentVariableValue), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public SWIGTYPE_p_std__pairT_double_double_t GetMinAndMaxAtValue(string secondaryIndependentVariableValue) {
    SWIGTYPE_p_std__pairT_double_double_t ret = new SWIGTYPE_p_std__pairT_double_double_t(GHSwigDllWrapperPINVOKE.Variable2D_Float64_GetMinAndMaxAtValue__SWIG_1(swigCPtr, secondaryIndependentVariableValue), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// A zero native pointer yields null instead of a wrapper, so callers must check for null; a
  /// non-zero result is wrapped with ownership.
  /// </summary>
  public IndependentVariable GetIndependentVariable(string independentVariableName) {
    IntPtr cPtr = GHSwigDllWrapperPINVOKE.Variable2D_Float64_GetIndependentVariable__SWIG_0(swigCPtr, independentVariableName);
    IndependentVariable ret = (cPtr == IntPtr.Zero) ? null : new IndependentVariable(cPtr, true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public IndependentVariable GetIndependentVariable(IndependentVariableId independentVariableId) {
    // The enum crosses the boundary as its underlying int value.
    IntPtr cPtr = GHSwigDllWrapperPINVOKE.Variable2D_Float64_GetIndependentVariable__SWIG_1(swigCPtr, (int)independentVariableId);
    IndependentVariable ret = (cPtr == IntPtr.Zero) ? null : new IndependentVariable(cPtr, true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Reports whether the chosen independent variable holds numeric values, which tells a caller
  /// whether the double or the string lookups apply.
  /// </summary>
  public bool IndependentVariableHasNumericValues(IndependentVariableId independentVariableId) {
    bool ret = GHSwigDllWrapperPINVOKE.Variable2D_Float64_IndependentVariableHasNumericValues(swigCPtr, (int)independentVariableId);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The suffixes flip here: the string overload uses entry _0 and the double one _1, the reverse
  /// of the plain statistics above, so overloads must be matched by signature and not by suffix.
  /// </summary>
  public double GetMinimumContemporaneousAtValue(string contemporaneousVariableName, string secondaryIndependentVariableValue) {
    double ret = GHSwigDllWrapperPINVOKE.Variable2D_Float64_GetMinimumContemporaneousAtValue__SWIG_0(swigCPtr, contemporaneousVariableName, secondaryIndependentVariableValue);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public double GetMinimumContemporaneousAtValue(string contemporaneousVariableName, double secondaryIndependentVariableValue) {
    double ret = GHSwigDllWrapperPINVOKE.Variable2D_Float64_GetMinimumContemporaneousAtValue__SWIG_1(swigCPtr, contemporaneousVariableName, secondaryIndependentVariableValue);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Extremum of the named contemporaneous variable at the slice chosen by position.
  /// </summary>
  public double GetMinimumContemporaneousAtIndex(string contemporaneousVariableName, uint secondaryIndependentVariableIndex) {
    double ret = GHSwigDllWrapperPINVOKE.Variable2D_Float64_GetMinimumContemporaneousAtIndex(swigCPtr, contemporaneousVariableName, secondaryIndependentVariableIndex);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public double GetMaximumContemporaneousAtValue(string contemporaneousVariableName, string secondaryIndependentVariableValue) {
    double ret = GHSwigDllWrapperPINVOKE.Variable2D_Float64_GetMaximumContemporaneousAtValue__SWIG_0(swigCPtr, contemporaneousVariableName, secondaryIndependentVariableValue);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Double overload, which maps to entry _1 like its minimum counterpart.
  /// </summary>
  public double GetMaximumContemporaneousAtValue(string contemporaneousVariableName, double secondaryIndependentVariableValue) {
    double ret = GHSwigDllWrapperPINVOKE.Variable2D_Float64_GetMaximumContemporaneousAtValue__SWIG_1(swigCPtr, contemporaneousVariableName, secondaryIndependentVariableValue);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public double GetMaximumContemporaneousAtIndex(string contemporaneousVariableName, uint secondaryIndependentVariableIndex) {
    double ret = GHSwigDllWrapperPINVOKE.Variable2D_Float64_GetMaximumContemporaneousAtIndex(swigCPtr, contemporaneousVariableName, secondaryIndependentVariableIndex);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

}
