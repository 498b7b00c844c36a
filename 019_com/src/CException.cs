/*
 * Wraps one native exception object and reaches its base part through CExceptionBase, so two
 * handles point at the same object. This class keeps the original pointer, and the base keeps the
 * pointer returned by the upcast call. Each constructor allocates the object through its own
 * native entry and marks it owned. Each native call is followed by a check of the wrapper's
 * pending-exception flag, and any exception retrieved there is thrown. Disposal runs here first
 * and then in the base.
 */
using System;
using System.Runtime.InteropServices;

public class CException : CExceptionBase {
  private HandleRef swigCPtr;

  /// <summary>
  /// The base gets the upcast pointer and swigCPtr keeps the original one, so pass the derived
  /// pointer here, not one that has already been upcast.
  /// </summary>
  internal CException(IntPtr cPtr, bool cMemoryOwn) : base(GHSwigDllWrapperPINVOKE.CException_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(CException obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// Hides the base version so that a CException argument is released through this class's handle.
  /// Objects that do not own their memory are refused. Ownership is cleared before Dispose runs, so
  /// Dispose only zeroes the handles, and the caller receives the still-valid pointer. A null
  /// argument yields a zero handle.
  /// </summary>
  internal static new HandleRef swigRelease(CException obj) {
    if (obj != null) {
      if (!obj.swigCMemOwn)
        throw new ApplicationException("Cannot release ownership as memory is not owned");
      HandleRef ptr = obj.swigCPtr;
      obj.swigCMemOwn = false;
      obj.Dispose();
      return ptr;
    } else {
      return new HandleRef(null, IntPtr.Zero);
    }
  }

  protected override void Dispose(bool disposing) {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        // Clearing swigCMemOwn before base.Dispose makes the base find the object unowned, so the
        // base only zeroes its own handle and the native delete happens once.
        if(swigCMemOwn) {
          swigCMemOwn = false;
          GHSwigDllWrapperPINVOKE.delete_CException(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      base.Dispose(disposing);
    }
  }

  public CException() : this(GHSwigDllWrapperPINVOKE.new_CException__SWIG_0(), true) {
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public CException(string customMessage) : this(GHSwigDllWrapperPINVOKE.new_CException__SWIG_1(customMessage), true) {
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// The status code crosses to the native side as its int value.
  /// </summary>
  public CException(CalcResultsStatusCodes statusCode) : this(GHSwigDllWrapperPINVOKE.new_CException__SWIG_2((int)statusCode), true) {
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public CException(CalcResultsStatusCodes statusCode, string suffix) : this(GHSwigDllWrapperPINVOKE.new_CException__SWIG_3((int)statusCode, suffix), true) {
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public CException(CalcResultsStatusCodes statusCode, string suffix, string innerException) : this(GHSwigDllWrapperPINVOKE.new_CException__SWIG_4((int)statusCode, suffix, innerException), true) {
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public override string GetStatusStringFromStatusCode() {
    string ret = GHSwigDllWrapperPINVOKE.CException_GetStatusStringFromStatusCode(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public CalcResultsStatusCodes GetCalcResultsStatusCode() {
    int ret = GHSwigDllWrapperPINVOKE.CException_GetCalcResultsStatusCode(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    // The cast back is unchecked, so an int that the enum does not define comes back as an unnamed
    // enum value rather than failing.
    return (CalcResultsStatusCodes)ret;
  }

}
