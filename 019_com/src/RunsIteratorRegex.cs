/*
 * Filters run names by a regular-expression pattern while keeping two handles to one native
 * object. The base class holds the pointer converted by RunsIteratorRegex_SWIGUpcast, and this
 * class holds the original. Disposal deletes through the derived handle first and then lets the
 * base clear its own handle.
 */
using System;
using System.Runtime.InteropServices;

public class RunsIteratorRegex : RunsIterator {
  private HandleRef swigCPtr;

  /// <summary>
  /// The base receives the upcast pointer while this class keeps cPtr; both share one ownership
  /// flag, which is set from cMemoryOwn.
  /// </summary>
  internal RunsIteratorRegex(IntPtr cPtr, bool cMemoryOwn) : base(GHSwigDllWrapperPINVOKE.RunsIteratorRegex_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(RunsIteratorRegex obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// Returns the derived handle, not the upcast one held by the base.
  /// </summary>
  internal static HandleRef swigRelease(RunsIteratorRegex obj) {
    if (obj != null) {
      if (!obj.swigCMemOwn)
        throw new global::System.ApplicationException("Cannot release ownership as memory is not owned");
      HandleRef ptr = obj.swigCPtr;
      obj.swigCMemOwn = false;
      obj.Dispose();
      return ptr;
    } else {
      return new HandleRef(null, IntPtr.Zero);
    }
  }

  /// <summary>
  /// Deletes through delete_RunsIteratorRegex and clears the shared flag before calling
  /// base.Dispose, so the base only zeroes its handle and the native object is deleted once.
  /// </summary>
  protected override void Dispose(bool disposing) {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          GHSwigDllWrapperPINVOKE.delete_RunsIteratorRegex(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      base.Dispose(disposing);
    }
  }

  public RunsIteratorRegex(string rootDirectory, string runNameRegexPattern, SearchScope searchScope) : this(GHSwigDllWrapperPINVOKE.new_RunsIteratorRegex__SWIG_0(rootDirectory, runNameRegexPattern, (int)searchScope), true) {
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public RunsIteratorRegex(string rootDirectory, string runNameRegexPattern) : this(GHSwigDllWrapperPINVOKE.new_RunsIteratorRegex__SWIG_1(rootDirectory, runNameRegexPattern), true) {
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

}
