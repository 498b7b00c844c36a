/*
 * Wraps a native one-dimensional series of 32-bit integers behind the Variable base. The
 * constructor splits ownership: the base always owns an upcast pointer, and this class owns its
 * own derived pointer only when the caller says so. Each method sends the derived pointer to a
 * GHSwigDllWrapperPINVOKE function and rethrows any error parked in the pending-exception slot.
 * Dispose frees the derived native object before the base releases the upcast one.
 */
using System;
using System.Runtime.InteropServices;

public class Variable1D_Int32 : Variable {
  private HandleRef swigCPtr;
  private bool swigCMemOwnDerived;

  /// <summary>
  /// The base is always told it owns the upcast pointer; cMemoryOwn applies only to the pointer
  /// kept in swigCPtr.
  /// </summary>
  internal Variable1D_Int32(IntPtr cPtr, bool cMemoryOwn) : base(GHSwigDllWrapperPINVOKE .Variable1D_Int32_SWIGSmartPtrUpcast(cPtr), true) {
    swigCMemOwnDerived = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(Variable1D_Int32 obj) {
    // Null maps to a zero handle so native code receives a null pointer.
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  protected override void Dispose(bool disposing) {
    // Clearing the flag before delete and zeroing the handle afterwards make repeat calls
    // harmless, because later calls find a zero handle and skip to base.Dispose.
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwnDerived) {
          swigCMemOwnDerived = false;
          GHSwigDllWrapperPINVOKE.delete_Variable1D_Int32(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      base.Dispose(disposing);
    }
  }

  public VectorOfInt GetData() {
    VectorOfInt ret = new VectorOfInt(GHSwigDllWrapperPINVOKE.Variable1D_Int32_GetData(swigCPtr), true);
    // Native errors are stored in a shared slot rather than thrown through the call, so each
    // wrapper checks it before returning.
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public IndependentVariable GetIndependentVariable() {
    IntPtr cPtr = GHSwigDllWrapperPINVOKE.Variable1D_Int32_GetIndependentVariable(swigCPtr);
    // A zero pointer returns null; a nonzero one gets a wrapper that owns it.
    IndependentVariable ret = (cPtr == IntPtr.Zero) ? null : new IndependentVariable(cPtr, true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public Boolean IndependentVariableHasNumericValues() {
    bool ret = GHSwigDllWrapperPINVOKE.Variable1D_Int32_IndependentVariableHasNumericValues(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The mean comes back as double while minimum and maximum stay int, so a mean of 1 and 2 arrives
  /// as 1.5 rather than being truncated here.
  /// </summary>
  public Double GetMean() {
    double ret = GHSwigDllWrapperPINVOKE.Variable1D_Int32_GetMean(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public int GetMaximum() {
    int ret = GHSwigDllWrapperPINVOKE.Variable1D_Int32_GetMaximum(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public int GetMinimum() {
    int ret = GHSwigDllWrapperPINVOKE.Variable1D_Int32_GetMinimum(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public SWIGTYPE_p_std__pairT_int_int_t GetMinAndMax() {
    SWIGTYPE_p_std__pairT_int_int_t ret = new SWIGTYPE_p_std__pairT_int_int_t(GHSwigDllWrapperPINVOKE.Variable1D_Int32_GetMinAndMax(swigCPtr), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public int GetMinimumContemporaneous(string contemporaneousVariableName) {
    int ret = GHSwigDllWrapperPINVOKE.Variable1D_Int32_GetMinimumContemporaneous(swigCPtr, contemporaneousVariableName);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public int GetMaximumContemporaneous(string contemporaneousVariableName) {
    int ret = GHSwigDllWrapperPINVOKE.Variable1D_Int32_GetMaximumContemporaneous(swigCPtr, contemporaneousVariableName);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

}
