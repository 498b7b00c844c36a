/*
 * Wraps a native one-dimensional float series so managed code can build it, fill it, read it back
 * and query statistics. Each public method passes the native pointer held in swigCPtr to a
 * matching GHSwigDllWrapperPINVOKE entry point, then checks SWIGPendingException and rethrows any
 * error the native side recorded before returning. The base ISeries gets its own upcast pointer at
 * construction, and this class keeps the raw pointer and its ownership flag separately. Dispose
 * clears this class's pointer first and then hands off to the base, all under one lock.
 */
using System;
using System.Runtime.InteropServices;

public class CSeriesFloat1D : ISeries {
  /// <summary>
  /// The native object's address wrapped in a HandleRef that also references this wrapper, so the
  /// wrapper stays reachable while a native call is using the pointer; it is set to zero after
  /// disposal.
  /// </summary>
  private HandleRef swigCPtr;
  /// <summary>
  /// True when this wrapper must delete the native object; the public constructors set it, while
  /// the internal constructor takes it from the caller.
  /// </summary>
  private bool swigCMemOwnDerived;

  /// <summary>
  /// The base receives the pointer converted by the native upcast and always takes ownership true,
  /// while this class records the caller's cMemoryOwn for its own delete in Dispose.
  /// </summary>
  internal CSeriesFloat1D(IntPtr cPtr, bool cMemoryOwn) : base(GHSwigDllWrapperPINVOKE.CSeriesFloat1D_SWIGSmartPtrUpcast(cPtr), true) {
    swigCMemOwnDerived = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(CSeriesFloat1D obj) {
    // A null wrapper yields a zero handle, so the native side receives a null pointer rather than
    // the call throwing here.
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  protected override void Dispose(bool disposing) {
    // The lock makes the check, delete and reset run as one step, so concurrent or repeated
    // Dispose calls cannot delete the same native object twice.
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwnDerived) {
          // The flag is cleared before the delete, so a later Dispose on this wrapper finds
          // nothing left to free.
          swigCMemOwnDerived = false;
          GHSwigDllWrapperPINVOKE.delete_CSeriesFloat1D(swigCPtr);
        }
        // The pointer is zeroed even when it was not owned, so this wrapper stops referring to the
        // native object after disposal.
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      // Base disposal runs last, inside the same lock, after this class has released its own
      // pointer.
      base.Dispose(disposing);
    }
  }

  /// <summary>
  /// Every public constructor passes true, so the new native object belongs to this wrapper and is
  /// deleted on Dispose.
  /// </summary>
  public CSeriesFloat1D(string seriesName) : this(GHSwigDllWrapperPINVOKE.new_CSeriesFloat1D__SWIG_0(seriesName), true) {
    // The pending-exception check must come after the native call, because native errors are
    // recorded rather than raised across the call boundary.
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public CSeriesFloat1D(string seriesName, string quantityCode, uint numPoints) : this(GHSwigDllWrapperPINVOKE.new_CSeriesFloat1D__SWIG_1(seriesName, quantityCode, numPoints), true) {
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public CSeriesFloat1D(string seriesName, string quantityCode) : this(GHSwigDllWrapperPINVOKE.new_CSeriesFloat1D__SWIG_2(seriesName, quantityCode), true) {
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public override bool Equals(ISeries value) {
    bool ret = GHSwigDllWrapperPINVOKE.CSeriesFloat1D_Equals(swigCPtr, ISeries.getCPtr(value));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override string GetName() {
    string ret = GHSwigDllWrapperPINVOKE.CSeriesFloat1D_GetName(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override string GetQuantityCode() {
    string ret = GHSwigDllWrapperPINVOKE.CSeriesFloat1D_GetQuantityCode(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override DataType GetDataType() {
    int ret = GHSwigDllWrapperPINVOKE.CSeriesFloat1D_GetDataType(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    // The native int is cast straight to DataType with no range check, so an unmatched value still
    // produces a DataType.
    return (DataType)ret;
  }

  public void AddSeriesPoint(float value) {
    GHSwigDllWrapperPINVOKE.CSeriesFloat1D_AddSeriesPoint(swigCPtr, value);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public void ReplaceSeriesLastPoint(float value) {
    GHSwigDllWrapperPINVOKE.CSeriesFloat1D_ReplaceSeriesLastPoint(swigCPtr, value);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// The range is half-open, as the parameter names state: with pointers to elements 0 and 3 of a
  /// native float array, elements 0, 1 and 2 are passed and element 3 is not.
  /// </summary>
  public void AddSeriesPoints(SWIGTYPE_p_float pFirstInclusive, SWIGTYPE_p_float pLastExclusive) {
    GHSwigDllWrapperPINVOKE.CSeriesFloat1D_AddSeriesPoints__SWIG_0(swigCPtr, SWIGTYPE_p_float.getCPtr(pFirstInclusive), SWIGTYPE_p_float.getCPtr(pLastExclusive));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public void AddSeriesPoints(VectorOfFloat data) {
    GHSwigDllWrapperPINVOKE.CSeriesFloat1D_AddSeriesPoints__SWIG_1(swigCPtr, VectorOfFloat.getCPtr(data));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Takes the same half-open pointer range as the pointer overload of AddSeriesPoints, but calls a
  /// different native entry point.
  /// </summary>
  public void SetSeriesData(SWIGTYPE_p_float pFirstInclusive, SWIGTYPE_p_float pLastExclusive) {
    GHSwigDllWrapperPINVOKE.CSeriesFloat1D_SetSeriesData__SWIG_0(swigCPtr, SWIGTYPE_p_float.getCPtr(pFirstInclusive), SWIGTYPE_p_float.getCPtr(pLastExclusive));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public void SetSeriesData(VectorOfFloat data) {
    GHSwigDllWrapperPINVOKE.CSeriesFloat1D_SetSeriesData__SWIG_1(swigCPtr, VectorOfFloat.getCPtr(data));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public VectorOfFloat GetSeriesData() {
    // The returned VectorOfFloat is created with ownership true, so disposing it is the caller's
    // responsibility for that native vector.
    VectorOfFloat ret = new VectorOfFloat(GHSwigDllWrapperPINVOKE.CSeriesFloat1D_GetSeriesData(swigCPtr), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override IGroup GetGroup() {
    IntPtr cPtr = GHSwigDllWrapperPINVOKE.CSeriesFloat1D_GetGroup(swigCPtr);
    // A zero pointer becomes null; otherwise the IGroup wrapper is created with ownership true.
    IGroup ret = (cPtr == IntPtr.Zero) ? null : new IGroup(cPtr, true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override uint GetPointCount() {
    uint ret = GHSwigDllWrapperPINVOKE.CSeriesFloat1D_GetPointCount(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public uint GetIndexInGroup() {
    uint ret = GHSwigDllWrapperPINVOKE.CSeriesFloat1D_GetIndexInGroup(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Returns the raw native address unchanged, so the caller must know what type it points to and
  /// how long it stays valid.
  /// </summary>
  public override IntPtr GetData(uint pointIndex, uint arg1) {
    IntPtr ret = GHSwigDllWrapperPINVOKE.CSeriesFloat1D_GetData__SWIG_0(swigCPtr, pointIndex, arg1);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public IntPtr GetData(uint pointIndex) {
    IntPtr ret = GHSwigDllWrapperPINVOKE.CSeriesFloat1D_GetData__SWIG_1(swigCPtr, pointIndex);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public float GetMaximum() {
    float ret = GHSwigDllWrapperPINVOKE.CSeriesFloat1D_GetMaximum(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public float GetMinimum() {
    float ret = GHSwigDllWrapperPINVOKE.CSeriesFloat1D_GetMinimum(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Each parameterless overload in this class calls its own native entry point instead of
  /// forwarding to the overload that takes an argument.
  /// </summary>
  public override double GetMean(uint secondaryAxisValueIndex) {
    double ret = GHSwigDllWrapperPINVOKE.CSeriesFloat1D_GetMean__SWIG_0(swigCPtr, secondaryAxisValueIndex);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public double GetMean() {
    double ret = GHSwigDllWrapperPINVOKE.CSeriesFloat1D_GetMean__SWIG_1(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Overrides ISeries, taking an argument that is passed to the native side unchanged.
  /// </summary>
  public override uint GetIndexOfMaximum(uint arg0) {
    uint ret = GHSwigDllWrapperPINVOKE.CSeriesFloat1D_GetIndexOfMaximum__SWIG_0(swigCPtr, arg0);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public uint GetIndexOfMaximum() {
    uint ret = GHSwigDllWrapperPINVOKE.CSeriesFloat1D_GetIndexOfMaximum__SWIG_1(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override uint GetIndexOfMinimum(uint arg0) {
    uint ret = GHSwigDllWrapperPINVOKE.CSeriesFloat1D_GetIndexOfMinimum__SWIG_0(swigCPtr, arg0);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public uint GetIndexOfMinimum() {
    uint ret = GHSwigDllWrapperPINVOKE.CSeriesFloat1D_GetIndexOfMinimum__SWIG_1(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Virtual, unlike its parameterless overload, so a subclass can replace only this form.
  /// </summary>
  public virtual uint GetGlobalIndexOfMaximum(uint arg0) {
    uint ret = GHSwigDllWrapperPINVOKE.CSeriesFloat1D_GetGlobalIndexOfMaximum__SWIG_0(swigCPtr, arg0);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public uint GetGlobalIndexOfMaximum() {
    uint ret = GHSwigDllWrapperPINVOKE.CSeriesFloat1D_GetGlobalIndexOfMaximum__SWIG_1(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual uint GetGlobalIndexOfMinimum(uint arg0) {
    uint ret = GHSwigDllWrapperPINVOKE.CSeriesFloat1D_GetGlobalIndexOfMinimum__SWIG_0(swigCPtr, arg0);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public uint GetGlobalIndexOfMinimum() {
    uint ret = GHSwigDllWrapperPINVOKE.CSeriesFloat1D_GetGlobalIndexOfMinimum__SWIG_1(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// fromIncrementalWrite is passed through as is; ClearData() below uses a separate native entry
  /// point and no default flag value.
  /// </summary>
  public override void ClearData(bool fromIncrementalWrite) {
    GHSwigDllWrapperPINVOKE.CSeriesFloat1D_ClearData__SWIG_0(swigCPtr, fromIncrementalWrite);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public void ClearData() {
    GHSwigDllWrapperPINVOKE.CSeriesFloat1D_ClearData__SWIG_1(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

}
