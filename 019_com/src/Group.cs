using System;
using System.Runtime.InteropServices;

/// <summary>
/// Managed view of one native output group of a run: the variables written together under one
/// header file, sharing one primary axis. Run.GetGroup returns it as owning.
/// </summary>
public class Group : IDisposable {
  private HandleRef swigCPtr;
  private bool swigCMemOwnBase;

  internal Group(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwnBase = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(Group obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~Group() {
    Dispose(false);
  }

  public void Dispose() {
    Dispose(true);
    GC.SuppressFinalize(this);
  }

  protected virtual void Dispose(bool disposing) {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwnBase) {
          swigCMemOwnBase = false;
          GHSwigDllWrapperPINVOKE.delete_Group(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
    }
  }

  /// <summary>
  /// The simulated time the group covers: the number of data points times the primary axis step.
  /// </summary>
  public double TimeDomainSimulationLength {
    get {
      double ret = GHSwigDllWrapperPINVOKE.Group_TimeDomainSimulationLength_get(swigCPtr);
      if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }
  }

  /// <summary>
  /// The number of points along the primary axis.
  /// </summary>
  public uint DataPointCount {
    get {
      uint ret = GHSwigDllWrapperPINVOKE.Group_DataPointCount_get(swigCPtr);
      if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }
  }

}
