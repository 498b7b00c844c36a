/*
 * Wraps a native one-dimensional output group of 32-bit floats. It is created from a group path,
 * name, data source, config and independent variable, optionally with a variable data format.
 * Variables are added by name and unit, with or without initial data, and further data is appended
 * to a named variable. Its Dispose deletes through the Float32-specific call and then lets
 * OutputGroup and the base zero their handles.
 */
using System;
using System.Runtime.InteropServices;

public class OutputGroup1D_Float32 : OutputGroup {
  private HandleRef swigCPtr;

  /// <summary>
  /// Each level of the chain receives the pointer converted by its own upcast call, while this
  /// field keeps the unconverted one.
  /// </summary>
  internal OutputGroup1D_Float32(IntPtr cPtr, bool cMemoryOwn) : base(GHSwigDllWrapperPINVOKE.OutputGroup1D_Float32_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(OutputGroup1D_Float32 obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  internal static new HandleRef swigRelease(OutputGroup1D_Float32 obj) {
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
  /// Deletes once here when owned. Clearing the shared flag first keeps both base levels from
  /// deleting again.
  /// </summary>
  protected override void Dispose(bool disposing) {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          GHSwigDllWrapperPINVOKE.delete_OutputGroup1D_Float32(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      base.Dispose(disposing);
    }
  }

  /// <summary>
  /// The independent variable is passed with getCPtr, which leaves its managed wrapper as owner,
  /// and the format enum is sent as its integer value.
  /// </summary>
  public OutputGroup1D_Float32(string groupPath, string groupName, string dataSource, string groupConfig, IndependentVariable independentVariable, VariableDataFormat variableDataFormat) : this(GHSwigDllWrapperPINVOKE.new_OutputGroup1D_Float32__SWIG_0(groupPath, groupName, dataSource, groupConfig, IndependentVariable.getCPtr(independentVariable), (int)variableDataFormat), true) {
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public OutputGroup1D_Float32(string groupPath, string groupName, string dataSource, string groupConfig, IndependentVariable independentVariable) : this(GHSwigDllWrapperPINVOKE.new_OutputGroup1D_Float32__SWIG_1(groupPath, groupName, dataSource, groupConfig, IndependentVariable.getCPtr(independentVariable)), true) {
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public void AddVariable(string variableName, string siUnit) {
    GHSwigDllWrapperPINVOKE.OutputGroup1D_Float32_AddVariable(swigCPtr, variableName, siUnit);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public void AddVariableWithData(string variableName, string siUnit, VectorOfFloat data) {
    GHSwigDllWrapperPINVOKE.OutputGroup1D_Float32_AddVariableWithData(swigCPtr, variableName, siUnit, VectorOfFloat.getCPtr(data));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Data goes to the variable selected by name, and a null vector is sent as a zero handle.
  /// </summary>
  public void AppendData(string variableName, VectorOfFloat data) {
    GHSwigDllWrapperPINVOKE.OutputGroup1D_Float32_AppendData(swigCPtr, variableName, VectorOfFloat.getCPtr(data));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

}
