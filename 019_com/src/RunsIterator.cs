/*
 * Walks runs under a root directory through a native iterator object. Each public constructor
 * creates the native iterator as its owner, optionally filtered by run name and SearchScope, and
 * GetNextRun pulls one run at a time. Ownership is tracked in a protected flag that the derived
 * regex iterator shares, and swigRelease hands off the raw pointer while leaving this wrapper
 * disposed.
 */
using System;
using System.Runtime.InteropServices;

public class RunsIterator : IDisposable {
  private HandleRef swigCPtr;
  /// <summary>
  /// The flag is protected so that RunsIteratorRegex reads and clears the same flag, which keeps
  /// the base and derived Dispose from both deleting the object.
  /// </summary>
  protected bool swigCMemOwn;

  internal RunsIterator(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(RunsIterator obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// Transfers ownership out: for an owning instance it saves the handle, clears the flag, disposes
  /// (which now only zeroes the handle) and returns the saved pointer. A non-owning instance throws
  /// instead.
  /// </summary>
  internal static HandleRef swigRelease(RunsIterator obj) {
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

  ~RunsIterator() {
    Dispose(false);
  }

  public void Dispose() {
    Dispose(true);
    GC.SuppressFinalize(this);
  }

  protected virtual void Dispose(bool disposing) {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          GHSwigDllWrapperPINVOKE.delete_RunsIterator(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
    }
  }

  /// <summary>
  /// If the native constructor reports an error, the exception is thrown after the wrapper already
  /// holds any non-zero pointer as owner, so the finalizer is what frees it.
  /// </summary>
  public RunsIterator(string rootDirectory, string runName, SearchScope searchScope) : this(GHSwigDllWrapperPINVOKE.new_RunsIterator__SWIG_0(rootDirectory, runName, (int)searchScope), true) {
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public RunsIterator(string rootDirectory, string runName) : this(GHSwigDllWrapperPINVOKE.new_RunsIterator__SWIG_1(rootDirectory, runName), true) {
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public RunsIterator(string rootDirectory, SearchScope searchScope) : this(GHSwigDllWrapperPINVOKE.new_RunsIterator__SWIG_2(rootDirectory, (int)searchScope), true) {
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public RunsIterator(string rootDirectory) : this(GHSwigDllWrapperPINVOKE.new_RunsIterator__SWIG_3(rootDirectory), true) {
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public Run GetNextRun() {
    IntPtr cPtr = GHSwigDllWrapperPINVOKE.RunsIterator_GetNextRun(swigCPtr);
    // A zero pointer from the native iterator becomes null; each Run returned otherwise owns its
    // native object and should be disposed.
    Run ret = (cPtr == IntPtr.Zero) ? null : new Run(cPtr, true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

}
