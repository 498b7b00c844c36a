/*
 * Wraps a native integer series behind a managed class. Every member forwards to a matching entry
 * point in GHSwigDllWrapperPINVOKE, passing the stored handle swigCPtr, then checks
 * SWIGPendingException.Pending and rethrows any exception the native side queued, so errors
 * surface only after the native call returns. The wrapper keeps two native handles: its own in
 * swigCPtr, and an upcast one handed to the ISeries base. swigCMemOwnDerived tracks whether this
 * class must delete the native object, and Dispose releases it at most once before the base
 * disposes. Points enter as single values, pointer ranges or VectorOfInt, and extrema, mean and
 * index queries are answered by the native object.
 */
using System;
using System.Runtime.InteropServices;

public class CSeriesInt1D : ISeries {
  /// <summary>
  /// Native object handle; HandleRef keeps this wrapper reachable for the duration of each native
  /// call that receives it.
  /// </summary>
  private global::System.Runtime.InteropServices.HandleRef swigCPtr;
  /// <summary>
  /// True while this wrapper must delete the native object; cleared in Dispose just before the
  /// delete call.
  /// </summary>
  private bool swigCMemOwnDerived;

  /// <summary>
  /// The base always receives the upcast pointer with true, whatever cMemoryOwn is, so only this
  /// class's own deletion depends on cMemoryOwn.
  /// </summary>
  internal CSeriesInt1D(global::System.IntPtr cPtr, bool cMemoryOwn) : base(GHSwigDllWrapperPINVOKE.CSeriesInt1D_SWIGSmartPtrUpcast(cPtr), true) {
    swigCMemOwnDerived = cMemoryOwn;
    swigCPtr = new global::System.Runtime.InteropServices.HandleRef(this, cPtr);
  }

  internal static global::System.Runtime.InteropServices.HandleRef getCPtr(CSeriesInt1D obj) {
    // A null wrapper maps to a zero handle, so the native side receives a null pointer instead of
    // the call throwing here.
    return (obj == null) ? new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }

  protected override void Dispose(bool disposing) {
    // Locking on this keeps the check, delete and handle reset from interleaving when Dispose runs
    // from two threads.
    lock(this) {
      if (swigCPtr.Handle != global::System.IntPtr.Zero) {
        if (swigCMemOwnDerived) {
          // The flag is cleared before the delete, so a repeated Dispose finds it false and cannot
          // delete the same object twice.
          swigCMemOwnDerived = false;
          GHSwigDllWrapperPINVOKE.delete_CSeriesInt1D(swigCPtr);
        }
        // The handle is zeroed even when this wrapper did not own the object, so later member
        // calls pass a zero pointer rather than a stale one.
        swigCPtr = new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero);
      }
      // Runs whether or not the handle was already zero, still inside the lock, so the base handle
      // is released on every path.
      base.Dispose(disposing);
    }
  }

  /// <summary>
  /// The chained constructor has already created and taken ownership of the native object when the
  /// pending check runs, so a native failure is thrown from here.
  /// </summary>
  public CSeriesInt1D(string seriesName) : this(GHSwigDllWrapperPINVOKE.new_CSeriesInt1D__SWIG_0(seriesName), true) {
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public CSeriesInt1D(string seriesName, string quantityCode, uint numPoints) : this(GHSwigDllWrapperPINVOKE.new_CSeriesInt1D__SWIG_1(seriesName, quantityCode, numPoints), true) {
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public CSeriesInt1D(string seriesName, string quantityCode) : this(GHSwigDllWrapperPINVOKE.new_CSeriesInt1D__SWIG_2(seriesName, quantityCode), true) {
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public override bool Equals(ISeries value) {
    // Takes ISeries rather than object, so it does not override object.Equals(object), and default
    // equality used by collections does not reach it.
    bool ret = GHSwigDllWrapperPINVOKE.CSeriesInt1D_Equals(swigCPtr, ISeries.getCPtr(value));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override string GetName() {
    string ret = GHSwigDllWrapperPINVOKE.CSeriesInt1D_GetName(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override string GetQuantityCode() {
    string ret = GHSwigDllWrapperPINVOKE.CSeriesInt1D_GetQuantityCode(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override DataType GetDataType() {
    int ret = GHSwigDllWrapperPINVOKE.CSeriesInt1D_GetDataType(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    // The native int is cast straight to DataType with no range check; a value with no matching
    // member still yields a DataType.
    return (DataType)ret;
  }

  public void AddSeriesPoint(int value) {
    GHSwigDllWrapperPINVOKE.CSeriesInt1D_AddSeriesPoint(swigCPtr, value);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public void ReplaceSeriesLastPoint(int value) {
    GHSwigDllWrapperPINVOKE.CSeriesInt1D_ReplaceSeriesLastPoint(swigCPtr, value);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public void AddSeriesPoints(SWIGTYPE_p_int pFirstInclusive, SWIGTYPE_p_int pLastExclusive) {
    // Both pointer wrappers are unwrapped with getCPtr and passed as a begin and end pair; no
    // bounds or element count is checked on this side.
    GHSwigDllWrapperPINVOKE.CSeriesInt1D_AddSeriesPoints__SWIG_0(swigCPtr, SWIGTYPE_p_int.getCPtr(pFirstInclusive), SWIGTYPE_p_int.getCPtr(pLastExclusive));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public void AddSeriesPoints(VectorOfInt data) {
    // Unlike the pointer overload, this passes one VectorOfInt handle and leaves reading its
    // elements to the native side.
    GHSwigDllWrapperPINVOKE.CSeriesInt1D_AddSeriesPoints__SWIG_1(swigCPtr, VectorOfInt.getCPtr(data));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public void SetSeriesData(SWIGTYPE_p_int pFirstInclusive, SWIGTYPE_p_int pLastExclusive) {
    // Same argument handling as the pointer overload of AddSeriesPoints; only the native entry
    // point differs.
    GHSwigDllWrapperPINVOKE.CSeriesInt1D_SetSeriesData__SWIG_0(swigCPtr, SWIGTYPE_p_int.getCPtr(pFirstInclusive), SWIGTYPE_p_int.getCPtr(pLastExclusive));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public void SetSeriesData(VectorOfInt data) {
    GHSwigDllWrapperPINVOKE.CSeriesInt1D_SetSeriesData__SWIG_1(swigCPtr, VectorOfInt.getCPtr(data));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public VectorOfInt GetSeriesData() {
    // The returned pointer is wrapped with true before the pending check, so the wrapper exists
    // even if an exception is then thrown.
    VectorOfInt ret = new VectorOfInt(GHSwigDllWrapperPINVOKE.CSeriesInt1D_GetSeriesData(swigCPtr), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override IGroup GetGroup() {
    global::System.IntPtr cPtr = GHSwigDllWrapperPINVOKE.CSeriesInt1D_GetGroup(swigCPtr);
    // A zero pointer becomes null, so callers must handle a series with no group; any non-zero
    // pointer gets a new IGroup wrapper each call.
    IGroup ret = (cPtr == global::System.IntPtr.Zero) ? null : new IGroup(cPtr, true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override uint GetPointCount() {
    uint ret = GHSwigDllWrapperPINVOKE.CSeriesInt1D_GetPointCount(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public uint GetIndexInGroup() {
    uint ret = GHSwigDllWrapperPINVOKE.CSeriesInt1D_GetIndexInGroup(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override global::System.IntPtr GetData(uint pointIndex, uint arg1) {
    // Returns the raw native address unwrapped; nothing on the managed side takes ownership of
    // what it points to.
    global::System.IntPtr ret = GHSwigDllWrapperPINVOKE.CSeriesInt1D_GetData__SWIG_0(swigCPtr, pointIndex, arg1);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Neither virtual nor an override, so a call through an ISeries reference binds only to the
  /// two-argument form.
  /// </summary>
  public global::System.IntPtr GetData(uint pointIndex) {
    global::System.IntPtr ret = GHSwigDllWrapperPINVOKE.CSeriesInt1D_GetData__SWIG_1(swigCPtr, pointIndex);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public int GetMaximum() {
    int ret = GHSwigDllWrapperPINVOKE.CSeriesInt1D_GetMaximum(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public int GetMinimum() {
    int ret = GHSwigDllWrapperPINVOKE.CSeriesInt1D_GetMinimum(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override double GetMean(uint secondaryAxisValueIndex) {
    double ret = GHSwigDllWrapperPINVOKE.CSeriesInt1D_GetMean__SWIG_0(swigCPtr, secondaryAxisValueIndex);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Parameterless overload is not an override, so it is chosen by the static type of the
  /// reference, not by virtual dispatch.
  /// </summary>
  public double GetMean() {
    double ret = GHSwigDllWrapperPINVOKE.CSeriesInt1D_GetMean__SWIG_1(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override uint GetIndexOfMaximum(uint arg0) {
    uint ret = GHSwigDllWrapperPINVOKE.CSeriesInt1D_GetIndexOfMaximum__SWIG_0(swigCPtr, arg0);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Separate native entry point from the uint overload above; no default index is filled in on
  /// this side.
  /// </summary>
  public uint GetIndexOfMaximum() {
    uint ret = GHSwigDllWrapperPINVOKE.CSeriesInt1D_GetIndexOfMaximum__SWIG_1(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override uint GetIndexOfMinimum(uint arg0) {
    uint ret = GHSwigDllWrapperPINVOKE.CSeriesInt1D_GetIndexOfMinimum__SWIG_0(swigCPtr, arg0);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public uint GetIndexOfMinimum() {
    uint ret = GHSwigDllWrapperPINVOKE.CSeriesInt1D_GetIndexOfMinimum__SWIG_1(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Declared virtual here, so subclasses of this class can replace the per-argument lookup while
  /// the parameterless form stays fixed.
  /// </summary>
  public virtual uint GetGlobalIndexOfMaximum(uint arg0) {
    uint ret = GHSwigDllWrapperPINVOKE.CSeriesInt1D_GetGlobalIndexOfMaximum__SWIG_0(swigCPtr, arg0);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public uint GetGlobalIndexOfMaximum() {
    uint ret = GHSwigDllWrapperPINVOKE.CSeriesInt1D_GetGlobalIndexOfMaximum__SWIG_1(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual uint GetGlobalIndexOfMinimum(uint arg0) {
    uint ret = GHSwigDllWrapperPINVOKE.CSeriesInt1D_GetGlobalIndexOfMinimum__SWIG_0(swigCPtr, arg0);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public uint GetGlobalIndexOfMinimum() {
    uint ret = GHSwigDllWrapperPINVOKE.CSeriesInt1D_GetGlobalIndexOfMinimum__SWIG_1(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override void ClearData(bool fromIncrementalWrite) {
    // Overrides the base method, so ISeries callers reach this form with an explicit
    // fromIncrementalWrite flag.
    GHSwigDllWrapperPINVOKE.CSeriesInt1D_ClearData__SWIG_0(swigCPtr, fromIncrementalWrite);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Calls its own native entry point rather than forwarding to ClearData(bool) with a chosen
  /// default.
  /// </summary>
  public void ClearData() {
    GHSwigDllWrapperPINVOKE.CSeriesInt1D_ClearData__SWIG_1(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

}
