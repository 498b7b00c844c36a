/*
 * Holds a bare native pointer to a double without ownership: it has no Dispose or finalizer, and
 * swigRelease just returns the handle, or a zero handle for null.
 */
using System;
using System.Runtime.InteropServices;

public class SWIGTYPE_p_double {
  private HandleRef swigCPtr;

  internal SWIGTYPE_p_double(IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  protected SWIGTYPE_p_double() {
    swigCPtr = new HandleRef(null, IntPtr.Zero);
  }

  internal static HandleRef getCPtr(SWIGTYPE_p_double obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  internal static HandleRef swigRelease(SWIGTYPE_p_double obj) {
    return  ((obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr);
  }
}
