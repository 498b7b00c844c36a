/*
 * Adds group-level queries and settings to the output-specification wrapper: name, data source,
 * config, variable data format, data file path, variable count, and two on/off switches. Each
 * instance holds two handles to one native object, its own and the upcast one kept by the base,
 * and both share the base's ownership flag. Disposal runs from the most derived type down, so only
 * the first level that finds the flag set sends the object to a delete call.
 */
using System;
using System.Runtime.InteropServices;

public class OutputGroup : IOutputSpecification {
  /// <summary>
  /// This field is separate from the base's private field of the same name. It holds the pointer as
  /// OutputGroup, while the base holds the result of OutputGroup_SWIGUpcast.
  /// </summary>
  private HandleRef swigCPtr;

  /// <summary>
  /// The base is given the upcast pointer, so base-level native calls receive a pointer of the base
  /// type.
  /// </summary>
  internal OutputGroup(IntPtr cPtr, bool cMemoryOwn) : base(GHSwigDllWrapperPINVOKE.OutputGroup_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(OutputGroup obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// Hides the base version so the caller gets the OutputGroup handle rather than the upcast one.
  /// Ownership is still cleared first, so the Dispose chain deletes nothing.
  /// </summary>
  internal static new HandleRef swigRelease(OutputGroup obj) {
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

  /// <summary>
  /// For example, an owned group is deleted through delete_OutputGroup and the shared flag is
  /// cleared, so base.Dispose finds it false and only zeroes the base handle. base.Dispose runs
  /// even when this handle was already zero, and re-entering the lock on the same object is
  /// allowed.
  /// </summary>
  protected override void Dispose(bool disposing) {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          GHSwigDllWrapperPINVOKE.delete_OutputGroup(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      base.Dispose(disposing);
    }
  }

  public override string GetPath() {
    string ret = GHSwigDllWrapperPINVOKE.OutputGroup_GetPath(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override FileFormat GetFileFormat() {
    FileFormat ret = (FileFormat)GHSwigDllWrapperPINVOKE.OutputGroup_GetFileFormat(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public string GetGroupName() {
    string ret = GHSwigDllWrapperPINVOKE.OutputGroup_GetGroupName(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public string GetDataSource() {
    string ret = GHSwigDllWrapperPINVOKE.OutputGroup_GetDataSource(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public string GetGroupConfig() {
    string ret = GHSwigDllWrapperPINVOKE.OutputGroup_GetGroupConfig(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The native integer is cast without a range check, so an unknown value still appears as a
  /// VariableDataFormat.
  /// </summary>
  public VariableDataFormat GetVariableDataFormat() {
    VariableDataFormat ret = (VariableDataFormat)GHSwigDllWrapperPINVOKE.OutputGroup_GetVariableDataFormat(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public string GetDataFilePath() {
    string ret = GHSwigDllWrapperPINVOKE.OutputGroup_GetDataFilePath(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public uint GetNumberOfVariables() {
    uint ret = GHSwigDllWrapperPINVOKE.OutputGroup_GetNumberOfVariables(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public void SetTEFileCreationEnabled(bool teFileCreationEnabled) {
    GHSwigDllWrapperPINVOKE.OutputGroup_SetTEFileCreationEnabled(swigCPtr, teFileCreationEnabled);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public bool GetTEFileCreationEnabled() {
    bool ret = GHSwigDllWrapperPINVOKE.OutputGroup_GetTEFileCreationEnabled(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public void SetHeaderFileStatsEnabled(bool headerFileStatsEnabled) {
    GHSwigDllWrapperPINVOKE.OutputGroup_SetHeaderFileStatsEnabled(swigCPtr, headerFileStatsEnabled);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public bool GetHeaderFileStatsEnabled() {
    bool ret = GHSwigDllWrapperPINVOKE.OutputGroup_GetHeaderFileStatsEnabled(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

}
