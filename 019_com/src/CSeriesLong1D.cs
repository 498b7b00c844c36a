/// <summary>
/// Wraps a native one-dimensional series of integer values behind the ISeries interface. Each
/// public operation is forwarded through GHSwigDllWrapperPINVOKE using the native pointer held in
/// swigCPtr. The internal constructor hands an upcast pointer to the base wrapper and keeps the
/// original pointer and its own ownership flag here. After each native call the wrapper checks
/// SWIGPendingException and rethrows anything the native side left pending, so a result is returned
/// only when that check passes. Once Dispose has run, the handle is zero and any later call passes
/// a null native pointer.
/// </summary>
public class CSeriesLong1D : ISeries {
  /// <summary>
  /// Native pointer to the derived object, bound to this wrapper through HandleRef so the wrapper
  /// stays reachable while each native call runs; Dispose resets it to a zero handle.
  /// </summary>
  private global::System.Runtime.InteropServices.HandleRef swigCPtr;
  /// <summary>
  /// True when this level must delete the native object. It is kept apart from the base wrapper's
  /// own ownership and is cleared before deletion, so the delete can run at most once.
  /// </summary>
  private bool swigCMemOwnDerived;

  /// <summary>
  /// The base receives the pointer converted by CSeriesLong1D_SWIGSmartPtrUpcast, always with
  /// ownership true, while this level records the unconverted cPtr with cMemoryOwn; each level
  /// therefore holds its own handle.
  /// </summary>
  internal CSeriesLong1D(global::System.IntPtr cPtr, bool cMemoryOwn) : base(GHSwigDllWrapperPINVOKE.CSeriesLong1D_SWIGSmartPtrUpcast(cPtr), true) {
    swigCMemOwnDerived = cMemoryOwn;
    swigCPtr = new global::System.Runtime.InteropServices.HandleRef(this, cPtr);
  }

  /// <summary>
  /// Returns a zero handle for a null wrapper, so a missing series can be passed to native code as
  /// a null pointer instead of causing a NullReferenceException.
  /// </summary>
  internal static global::System.Runtime.InteropServices.HandleRef getCPtr(CSeriesLong1D obj) {
    return (obj == null) ? new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// Locking on the instance serialises concurrent disposal. The owned flag is cleared before
  /// delete_CSeriesLong1D, so a second or re-entrant Dispose finds nothing to free. The handle is
  /// zeroed whether or not this level owned it, and base.Dispose runs in every case, including when
  /// the handle was already zero.
  /// </summary>
  protected override void Dispose(bool disposing) {
    lock(this) {
      if(swigCPtr.Handle != global::System.IntPtr.Zero) {
        if(swigCMemOwnDerived) {
          swigCMemOwnDerived = false;
          GHSwigDllWrapperPINVOKE.delete_CSeriesLong1D(swigCPtr);
        }
        swigCPtr = new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero);
      }
      base.Dispose(disposing);
    }
  }

  /// <summary>
  /// Each public constructor creates the native object first and wraps it as owned. The
  /// pending-exception check runs only after the chained constructor has set up both handles, so a
  /// native error is thrown from a wrapper that already holds the pointer.
  /// </summary>
  public CSeriesLong1D(string seriesName) : this(GHSwigDllWrapperPINVOKE.new_CSeriesLong1D__SWIG_0(seriesName), true) {
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// The name, quantity code and unsigned point count are forwarded unchanged; none of them is
  /// checked on the C# side.
  /// </summary>
  public CSeriesLong1D(string seriesName, string quantityCode, uint numPoints) : this(GHSwigDllWrapperPINVOKE.new_CSeriesLong1D__SWIG_1(seriesName, quantityCode, numPoints), true) {
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public CSeriesLong1D(string seriesName, string quantityCode) : this(GHSwigDllWrapperPINVOKE.new_CSeriesLong1D__SWIG_2(seriesName, quantityCode), true) {
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Equality is decided by native code from the two native pointers, not by reference equality.
  /// ISeries.getCPtr lets a null argument reach the native side as a zero pointer.
  /// </summary>
  public override bool Equals(ISeries value) {
    bool ret = GHSwigDllWrapperPINVOKE.CSeriesLong1D_Equals(swigCPtr, ISeries.getCPtr(value));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override string GetName() {
    string ret = GHSwigDllWrapperPINVOKE.CSeriesLong1D_GetName(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override string GetQuantityCode() {
    string ret = GHSwigDllWrapperPINVOKE.CSeriesLong1D_GetQuantityCode(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override DataType GetDataType() {
    // The native integer is cast straight to DataType, so a value with no matching enum member
    // passes through unchecked.
    DataType ret = (DataType)GHSwigDllWrapperPINVOKE.CSeriesLong1D_GetDataType(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Point values cross the boundary as 32-bit int, the same type GetMaximum and GetMinimum return.
  /// </summary>
  public void AddSeriesPoint(int value) {
    GHSwigDllWrapperPINVOKE.CSeriesLong1D_AddSeriesPoint(swigCPtr, value);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public void ReplaceSeriesLastPoint(int value) {
    GHSwigDllWrapperPINVOKE.CSeriesLong1D_ReplaceSeriesLastPoint(swigCPtr, value);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Both SWIGTYPE_p_long handles are unwrapped to raw native pointers and passed unchanged, so the
  /// memory they point to must stay valid for the length of the call.
  /// </summary>
  public void AddSeriesPoints(SWIGTYPE_p_long pFirstInclusive, SWIGTYPE_p_long pLastExclusive) {
    GHSwigDllWrapperPINVOKE.CSeriesLong1D_AddSeriesPoints__SWIG_0(swigCPtr, SWIGTYPE_p_long.getCPtr(pFirstInclusive), SWIGTYPE_p_long.getCPtr(pLastExclusive));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Passes the vector's native handle, so no elements are copied on the C# side.
  /// </summary>
  public void AddSeriesPoints(VectorOfLong data) {
    GHSwigDllWrapperPINVOKE.CSeriesLong1D_AddSeriesPoints__SWIG_1(swigCPtr, VectorOfLong.getCPtr(data));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Takes the same two argument forms as AddSeriesPoints but calls the SetSeriesData native entry
  /// points.
  /// </summary>
  public void SetSeriesData(SWIGTYPE_p_long pFirstInclusive, SWIGTYPE_p_long pLastExclusive) {
    GHSwigDllWrapperPINVOKE.CSeriesLong1D_SetSeriesData__SWIG_0(swigCPtr, SWIGTYPE_p_long.getCPtr(pFirstInclusive), SWIGTYPE_p_long.getCPtr(pLastExclusive));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public void SetSeriesData(VectorOfLong data) {
    GHSwigDllWrapperPINVOKE.CSeriesLong1D_SetSeriesData__SWIG_1(swigCPtr, VectorOfLong.getCPtr(data));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public VectorOfLong GetSeriesData() {
    // The result is wrapped with ownership set to true, which makes the new VectorOfLong wrapper
    // responsible for that native object rather than this series.
    VectorOfLong ret = new VectorOfLong(GHSwigDllWrapperPINVOKE.CSeriesLong1D_GetSeriesData(swigCPtr), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override IGroup GetGroup() {
    // A zero pointer becomes null instead of a wrapper. A non-zero pointer is wrapped with
    // ownership true before the pending-exception check, so a pending error is thrown after that
    // wrapper has been created.
    global::System.IntPtr cPtr = GHSwigDllWrapperPINVOKE.CSeriesLong1D_GetGroup(swigCPtr);
    IGroup ret = (cPtr == global::System.IntPtr.Zero) ? null : new IGroup(cPtr, true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override uint GetPointCount() {
    uint ret = GHSwigDllWrapperPINVOKE.CSeriesLong1D_GetPointCount(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public uint GetIndexInGroup() {
    uint ret = GHSwigDllWrapperPINVOKE.CSeriesLong1D_GetIndexInGroup(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Returns a raw native address for the caller to interpret. This wrapper neither copies nor
  /// tracks the memory it points to.
  /// </summary>
  public override global::System.IntPtr GetData(uint pointIndex, uint arg1) {
    global::System.IntPtr ret = GHSwigDllWrapperPINVOKE.CSeriesLong1D_GetData__SWIG_0(swigCPtr, pointIndex, arg1);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public global::System.IntPtr GetData(uint pointIndex) {
    global::System.IntPtr ret = GHSwigDllWrapperPINVOKE.CSeriesLong1D_GetData__SWIG_1(swigCPtr, pointIndex);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public int GetMaximum() {
    int ret = GHSwigDllWrapperPINVOKE.CSeriesLong1D_GetMaximum(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public int GetMinimum() {
    int ret = GHSwigDllWrapperPINVOKE.CSeriesLong1D_GetMinimum(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Each statistic has two native entry points. The form that takes an argument overrides ISeries,
  /// while the parameterless form belongs only to this class and calls a separate __SWIG_1 function
  /// rather than supplying a default value in C#.
  /// </summary>
  public override double GetMean(uint secondaryAxisValueIndex) {
    double ret = GHSwigDllWrapperPINVOKE.CSeriesLong1D_GetMean__SWIG_0(swigCPtr, secondaryAxisValueIndex);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public double GetMean() {
    double ret = GHSwigDllWrapperPINVOKE.CSeriesLong1D_GetMean__SWIG_1(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override uint GetIndexOfMaximum(uint arg0) {
    uint ret = GHSwigDllWrapperPINVOKE.CSeriesLong1D_GetIndexOfMaximum__SWIG_0(swigCPtr, arg0);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public uint GetIndexOfMaximum() {
    uint ret = GHSwigDllWrapperPINVOKE.CSeriesLong1D_GetIndexOfMaximum__SWIG_1(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override uint GetIndexOfMinimum(uint arg0) {
    uint ret = GHSwigDllWrapperPINVOKE.CSeriesLong1D_GetIndexOfMinimum__SWIG_0(swigCPtr, arg0);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public uint GetIndexOfMinimum() {
    uint ret = GHSwigDllWrapperPINVOKE.CSeriesLong1D_GetIndexOfMinimum__SWIG_1(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Declared virtual rather than override, so these global-index methods are introduced at this
  /// level of the hierarchy and are not part of ISeries.
  /// </summary>
  public virtual uint GetGlobalIndexOfMaximum(uint arg0) {
    uint ret = GHSwigDllWrapperPINVOKE.CSeriesLong1D_GetGlobalIndexOfMaximum__SWIG_0(swigCPtr, arg0);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public uint GetGlobalIndexOfMaximum() {
    uint ret = GHSwigDllWrapperPINVOKE.CSeriesLong1D_GetGlobalIndexOfMaximum__SWIG_1(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual uint GetGlobalIndexOfMinimum(uint arg0) {
    uint ret = GHSwigDllWrapperPINVOKE.CSeriesLong1D_GetGlobalIndexOfMinimum__SWIG_0(swigCPtr, arg0);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public uint GetGlobalIndexOfMinimum() {
    uint ret = GHSwigDllWrapperPINVOKE.CSeriesLong1D_GetGlobalIndexOfMinimum__SWIG_1(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// fromIncrementalWrite is forwarded as given. The parameterless overload below calls its own
  /// native function instead of passing a fixed value here.
  /// </summary>
  public override void ClearData(bool fromIncrementalWrite) {
    GHSwigDllWrapperPINVOKE.CSeriesLong1D_ClearData__SWIG_0(swigCPtr, fromIncrementalWrite);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public void ClearData() {
    GHSwigDllWrapperPINVOKE.CSeriesLong1D_ClearData__SWIG_1(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

}
