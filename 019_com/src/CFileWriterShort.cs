/*
 * Provides static native calls that write a header, a data file, or both, with a path going in and
 * a group coming back through an out parameter. Overloads lacking HeaderStats call a separate
 * native entry and supply no value themselves. The pending-exception flag is checked after each
 * native call, and any exception found is thrown. An instance is just an owned native object that
 * Dispose or the finalizer deletes once.
 */
using System;
using System.Runtime.InteropServices;

public class CFileWriterShort : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal CFileWriterShort(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(CFileWriterShort obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// Throws if the object does not own its memory. Otherwise it drops ownership so that Dispose
  /// only zeroes the handle, and it returns the still-valid pointer.
  /// </summary>
  internal static HandleRef swigRelease(CFileWriterShort obj) {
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

  ~CFileWriterShort() {
    Dispose(false);
  }

  public void Dispose() {
    Dispose(true);
    GC.SuppressFinalize(this);
  }

  protected virtual void Dispose(bool disposing) {
    lock(this) {
      // Setting the handle to zero after the owned delete makes a repeat Dispose or finalizer pass
      // do nothing.
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          GHSwigDllWrapperPINVOKE.delete_CFileWriterShort(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
    }
  }

  /// <summary>
  /// Since group is out, nothing from the caller's variable is passed in; the native call assigns
  /// it.
  /// </summary>
  public static void WriteData(out IGroup group, string path) {
    GHSwigDllWrapperPINVOKE.CFileWriterShort_WriteData(out group, path);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public static void WriteHeader(out IGroup group, string path, HeaderStats statsInclusion) {
    // statsInclusion travels to the native side as an int.
    GHSwigDllWrapperPINVOKE.CFileWriterShort_WriteHeader__SWIG_0(out group, path, (int)statsInclusion);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public static void WriteHeader(out IGroup group, string path) {
    GHSwigDllWrapperPINVOKE.CFileWriterShort_WriteHeader__SWIG_1(out group, path);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Just the header path is forwarded; no data path is passed by this method.
  /// </summary>
  public static void WriteHeaderAndData(out IGroup group, string headerPath, HeaderStats statsInclusion) {
    GHSwigDllWrapperPINVOKE.CFileWriterShort_WriteHeaderAndData__SWIG_0(out group, headerPath, (int)statsInclusion);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public static void WriteHeaderAndData(out IGroup group, string headerPath) {
    GHSwigDllWrapperPINVOKE.CFileWriterShort_WriteHeaderAndData__SWIG_1(out group, headerPath);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public CFileWriterShort() : this(GHSwigDllWrapperPINVOKE.new_CFileWriterShort(), true) {
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

}
