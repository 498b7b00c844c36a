/// <summary>
/// Wraps a native series of double values behind the ISeries base and forwards every operation
/// through GHSwigDllWrapperPINVOKE, passing the native pointer held in swigCPtr. Each forwarding
/// method makes the native call and then checks SWIGPendingException, rethrowing any exception the
/// native side recorded, so a failure surfaces as a managed exception only after the call returns.
/// Each instance holds two native pointers: the base gets an upcast pointer and always owns it,
/// while this class keeps the derived pointer and its own ownership flag. Dispose releases the
/// derived pointer first and then disposes the base, and any call made afterwards passes a zero
/// handle.
/// </summary>
public class CSeriesDouble1D : ISeries {
  /// <summary>
  /// Native pointer to the derived object; wrapping it in a HandleRef with this as owner keeps the
  /// wrapper reachable while a native call is using the pointer.
  /// </summary>
  private System.Runtime.InteropServices.HandleRef swigCPtr;
  /// <summary>
  /// True when Dispose must delete the native object; only the constructor sets it from cMemoryOwn.
  /// </summary>
  private bool swigCMemOwnDerived;

  /// <summary>
  /// A null wrapper maps to a zero handle, so native functions receive a null pointer rather than
  /// the call throwing a NullReferenceException; `new` hides the base class's getCPtr of the same
  /// shape.
  /// </summary>
  internal new static System.Runtime.InteropServices.HandleRef getCPtr(CSeriesDouble1D obj) {
    return (obj == null) ? new System.Runtime.InteropServices.HandleRef(null, System.IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// The base is always given ownership true of the upcast pointer, whatever cMemoryOwn says, and
  /// swigCPtr is only assigned after the base constructor has run.
  /// </summary>
  internal CSeriesDouble1D(System.IntPtr cPtr, bool cMemoryOwn) : base(GHSwigDllWrapperPINVOKE.CSeriesDouble1D_SWIGSmartPtrUpcast(cPtr), true) {
    swigCMemOwnDerived = cMemoryOwn;
    swigCPtr = new System.Runtime.InteropServices.HandleRef(this, cPtr);
  }
  
  /// <summary>
  /// The lock stops two threads from both passing the handle check and deleting the same native
  /// object.
  /// </summary>
  protected override void Dispose(bool disposing) {
    lock(this) {
      if (swigCPtr.Handle != System.IntPtr.Zero) {
        if (swigCMemOwnDerived) {
          // The flag is cleared before the delete, so a repeated Dispose cannot delete the object
          // a second time.
          swigCMemOwnDerived = false;
          GHSwigDllWrapperPINVOKE.delete_CSeriesDouble1D(swigCPtr);
        }
        // The handle is zeroed even when this wrapper did not own the object, so later calls
        // cannot reach a pointer that someone else may free.
        swigCPtr = new System.Runtime.InteropServices.HandleRef(null, System.IntPtr.Zero);
      }
      // Runs on every Dispose, including when the handle was already zero, so the base always
      // releases its own upcast pointer.
      base.Dispose(disposing);
    }
  }

  /// <summary>
  /// The chained constructor stores the pointer before the pending check, so the wrapper already
  /// owns the native object when an exception is thrown here.
  /// </summary>
  public CSeriesDouble1D(string seriesName) : this(GHSwigDllWrapperPINVOKE.new_CSeriesDouble1D__SWIG_0(seriesName), true) {
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Same pattern as the name-only constructor, with the quantity code and point count also handed
  /// to the native constructor.
  /// </summary>
  public CSeriesDouble1D(string seriesName, string quantityCode, uint numPoints) : this(GHSwigDllWrapperPINVOKE.new_CSeriesDouble1D__SWIG_1(seriesName, quantityCode, numPoints), true) {
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public CSeriesDouble1D(string seriesName, string quantityCode) : this(GHSwigDllWrapperPINVOKE.new_CSeriesDouble1D__SWIG_2(seriesName, quantityCode), true) {
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public override bool Equals(ISeries value) {
    // A null value goes through ISeries.getCPtr as a zero handle, leaving the native Equals to
    // handle the null pointer.
    bool ret = GHSwigDllWrapperPINVOKE.CSeriesDouble1D_Equals(swigCPtr, ISeries.getCPtr(value));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override string GetName() {
    string ret = GHSwigDllWrapperPINVOKE.CSeriesDouble1D_GetName(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override string GetQuantityCode() {
    string ret = GHSwigDllWrapperPINVOKE.CSeriesDouble1D_GetQuantityCode(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override DataType GetDataType() {
    // The native integer is cast straight to DataType without a range check, so an unknown native
    // value yields an enum value with no named member.
    DataType ret = (DataType)GHSwigDllWrapperPINVOKE.CSeriesDouble1D_GetDataType(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public void AddSeriesPoint(double value) {
    GHSwigDllWrapperPINVOKE.CSeriesDouble1D_AddSeriesPoint(swigCPtr, value);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public void ReplaceSeriesLastPoint(double value) {
    GHSwigDllWrapperPINVOKE.CSeriesDouble1D_ReplaceSeriesLastPoint(swigCPtr, value);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Both arguments are raw native double pointers, unwrapped to handles; the parameter names
  /// describe a range that includes the first pointer and stops before the last.
  /// </summary>
  public void AddSeriesPoints(SWIGTYPE_p_double pFirstInclusive, SWIGTYPE_p_double pLastExclusive) {
    GHSwigDllWrapperPINVOKE.CSeriesDouble1D_AddSeriesPoints__SWIG_0(swigCPtr, SWIGTYPE_p_double.getCPtr(pFirstInclusive), SWIGTYPE_p_double.getCPtr(pLastExclusive));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// The vector is passed by its native pointer, so a null vector reaches the native side as a zero
  /// handle.
  /// </summary>
  public void AddSeriesPoints(VectorOfDouble data) {
    GHSwigDllWrapperPINVOKE.CSeriesDouble1D_AddSeriesPoints__SWIG_1(swigCPtr, VectorOfDouble.getCPtr(data));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Takes the same pointer pair as AddSeriesPoints but calls a different native function.
  /// </summary>
  public void SetSeriesData(SWIGTYPE_p_double pFirstInclusive, SWIGTYPE_p_double pLastExclusive) {
    GHSwigDllWrapperPINVOKE.CSeriesDouble1D_SetSeriesData__SWIG_0(swigCPtr, SWIGTYPE_p_double.getCPtr(pFirstInclusive), SWIGTYPE_p_double.getCPtr(pLastExclusive));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public void SetSeriesData(VectorOfDouble data) {
    GHSwigDllWrapperPINVOKE.CSeriesDouble1D_SetSeriesData__SWIG_1(swigCPtr, VectorOfDouble.getCPtr(data));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public VectorOfDouble GetSeriesData() {
    // The returned vector is built with ownership true, so that wrapper releases the native vector
    // it points to when disposed.
    VectorOfDouble ret = new VectorOfDouble(GHSwigDllWrapperPINVOKE.CSeriesDouble1D_GetSeriesData(swigCPtr), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override IGroup GetGroup() {
    System.IntPtr cPtr = GHSwigDllWrapperPINVOKE.CSeriesDouble1D_GetGroup(swigCPtr);
    // A zero native pointer becomes null; otherwise each call builds a fresh IGroup wrapper that
    // claims ownership of the returned pointer.
    IGroup ret = (cPtr == System.IntPtr.Zero) ? null : new IGroup(cPtr, true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override uint GetPointCount() {
    uint ret = GHSwigDllWrapperPINVOKE.CSeriesDouble1D_GetPointCount(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public uint GetIndexInGroup() {
    uint ret = GHSwigDllWrapperPINVOKE.CSeriesDouble1D_GetIndexInGroup(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Returns a raw native address with no managed wrapper or ownership; the caller must interpret
  /// and keep track of it.
  /// </summary>
  public override System.IntPtr GetData(uint pointIndex, uint arg1) {
    System.IntPtr ret = GHSwigDllWrapperPINVOKE.CSeriesDouble1D_GetData__SWIG_0(swigCPtr, pointIndex, arg1);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Single-index overload that calls a separate native function from the two-argument override.
  /// </summary>
  public System.IntPtr GetData(uint pointIndex) {
    System.IntPtr ret = GHSwigDllWrapperPINVOKE.CSeriesDouble1D_GetData__SWIG_1(swigCPtr, pointIndex);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public double GetMaximum() {
    double ret = GHSwigDllWrapperPINVOKE.CSeriesDouble1D_GetMaximum(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public double GetMinimum() {
    double ret = GHSwigDllWrapperPINVOKE.CSeriesDouble1D_GetMinimum(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The index overload overrides the base member, while the parameterless GetMean below is a
  /// separate overload with its own native entry point.
  /// </summary>
  public override double GetMean(uint secondaryAxisValueIndex) {
    double ret = GHSwigDllWrapperPINVOKE.CSeriesDouble1D_GetMean__SWIG_0(swigCPtr, secondaryAxisValueIndex);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public double GetMean() {
    double ret = GHSwigDllWrapperPINVOKE.CSeriesDouble1D_GetMean__SWIG_1(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Paired with a parameterless overload; each one calls its own native function.
  /// </summary>
  public override uint GetIndexOfMaximum(uint arg0) {
    uint ret = GHSwigDllWrapperPINVOKE.CSeriesDouble1D_GetIndexOfMaximum__SWIG_0(swigCPtr, arg0);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public uint GetIndexOfMaximum() {
    uint ret = GHSwigDllWrapperPINVOKE.CSeriesDouble1D_GetIndexOfMaximum__SWIG_1(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override uint GetIndexOfMinimum(uint arg0) {
    uint ret = GHSwigDllWrapperPINVOKE.CSeriesDouble1D_GetIndexOfMinimum__SWIG_0(swigCPtr, arg0);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public uint GetIndexOfMinimum() {
    uint ret = GHSwigDllWrapperPINVOKE.CSeriesDouble1D_GetIndexOfMinimum__SWIG_1(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Declared virtual rather than override, so this member starts here rather than overriding one
  /// from ISeries.
  /// </summary>
  public virtual uint GetGlobalIndexOfMaximum(uint arg0) {
    uint ret = GHSwigDllWrapperPINVOKE.CSeriesDouble1D_GetGlobalIndexOfMaximum__SWIG_0(swigCPtr, arg0);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public uint GetGlobalIndexOfMaximum() {
    uint ret = GHSwigDllWrapperPINVOKE.CSeriesDouble1D_GetGlobalIndexOfMaximum__SWIG_1(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual uint GetGlobalIndexOfMinimum(uint arg0) {
    uint ret = GHSwigDllWrapperPINVOKE.CSeriesDouble1D_GetGlobalIndexOfMinimum__SWIG_0(swigCPtr, arg0);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public uint GetGlobalIndexOfMinimum() {
    uint ret = GHSwigDllWrapperPINVOKE.CSeriesDouble1D_GetGlobalIndexOfMinimum__SWIG_1(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Overrides the base member and passes the flag through unchanged; the parameterless ClearData
  /// below uses a separate native function.
  /// </summary>
  public override void ClearData(bool fromIncrementalWrite) {
    GHSwigDllWrapperPINVOKE.CSeriesDouble1D_ClearData__SWIG_0(swigCPtr, fromIncrementalWrite);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public void ClearData() {
    GHSwigDllWrapperPINVOKE.CSeriesDouble1D_ClearData__SWIG_1(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

}
