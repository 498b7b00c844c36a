/// <summary>
/// Wraps a native one-dimensional group of double-valued series so managed code can build it, add
/// points, query series and read per-series statistics. Each method forwards to a
/// GHSwigDllWrapperPINVOKE entry point, passing swigCPtr as the native object. After the call, each
/// method checks the pending-exception flag and rethrows, so native errors surface as managed
/// exceptions only once the call has returned. Returned vectors and pairs are wrapped with
/// ownership set to true, and series go through WrapSeriesDeleteOnDispose. Dispose releases the
/// native object at most once, then hands over to the base class.
/// </summary>
public class CGroupDouble1D : CGroupBaseDouble {
  /// <summary>
  /// Native pointer for this object. HandleRef keeps the wrapper reachable for the length of each
  /// native call. The field is reset to a zero handle in Dispose, so later calls pass a null
  /// pointer.
  /// </summary>
  private System.Runtime.InteropServices.HandleRef swigCPtr;
  /// <summary>
  /// True when this wrapper must delete the native object. It is cleared before the delete so a
  /// repeated Dispose cannot free it twice.
  /// </summary>
  private bool swigCMemOwnDerived;

  /// <summary>
  /// The base receives the upcast pointer with its own ownership flag fixed at true. This class
  /// records the caller's cMemoryOwn separately, so the two levels release their pointers
  /// independently.
  /// </summary>
  internal CGroupDouble1D(System.IntPtr cPtr, bool cMemoryOwn) : base(GHSwigDllWrapperPINVOKE.CGroupDouble1D_SWIGSmartPtrUpcast(cPtr), true) {
    swigCMemOwnDerived = cMemoryOwn;
    swigCPtr = new System.Runtime.InteropServices.HandleRef(this, cPtr);
  }

  /// <summary>
  /// A null wrapper maps to a zero handle, so native calls such as Equals(null) receive a null
  /// pointer instead of throwing in managed code.
  /// </summary>
  internal static System.Runtime.InteropServices.HandleRef getCPtr(CGroupDouble1D obj) {
    return (obj == null) ? new System.Runtime.InteropServices.HandleRef(null, System.IntPtr.Zero) : obj.swigCPtr;
  }

  protected override void Dispose(bool disposing) {
    // The lock makes the check, delete and reset one step, so two threads disposing together
    // cannot both reach the delete.
    lock(this) {
      if(swigCPtr.Handle != System.IntPtr.Zero) {
        if (swigCMemOwnDerived) {
          swigCMemOwnDerived = false;
          // Runs only for an owning wrapper; a non-owning one just drops its handle.
          GHSwigDllWrapperPINVOKE.delete_CGroupDouble1D(swigCPtr);
        }
        swigCPtr = new System.Runtime.InteropServices.HandleRef(null, System.IntPtr.Zero);
      }
      // Called even when the handle was already zero, so the base can release its own upcast
      // pointer.
      base.Dispose(disposing);
    }
  }

  public override ISeries GetSingleSeries(string seriesNameRequested) {
    // The raw series pointer is wrapped before the pending-exception check. If the native call
    // failed, the wrapped value is discarded and the exception is thrown.
    ISeries ret = GHSwigDllWrapperPINVOKE.WrapSeriesDeleteOnDispose(GHSwigDllWrapperPINVOKE.CGroupDouble1D_GetSingleSeries(swigCPtr, seriesNameRequested));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override VectorOfISeries GetAllSeries(bool excludeNull) {
    // The wrapper takes ownership of the returned native vector, so disposing it frees that
    // vector.
    VectorOfISeries ret = new VectorOfISeries(GHSwigDllWrapperPINVOKE.CGroupDouble1D_GetAllSeries__SWIG_0(swigCPtr, excludeNull), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override VectorOfISeries GetAllSeries() {
    // This overload has no excludeNull argument and calls a separate native entry, which decides
    // the behaviour itself.
    VectorOfISeries ret = new VectorOfISeries(GHSwigDllWrapperPINVOKE.CGroupDouble1D_GetAllSeries__SWIG_1(swigCPtr), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override ISeries GetFirstSeries(bool excludeNull) {
    ISeries ret = GHSwigDllWrapperPINVOKE.WrapSeriesDeleteOnDispose(GHSwigDllWrapperPINVOKE.CGroupDouble1D_GetFirstSeries__SWIG_0(swigCPtr, excludeNull));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override ISeries GetFirstSeries() {
    ISeries ret = GHSwigDllWrapperPINVOKE.WrapSeriesDeleteOnDispose(GHSwigDllWrapperPINVOKE.CGroupDouble1D_GetFirstSeries__SWIG_1(swigCPtr));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override uint GetSeriesCount() {
    // The count comes back as an unsigned 32-bit value straight from the native side.
    uint ret = GHSwigDllWrapperPINVOKE.CGroupDouble1D_GetSeriesCount(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override bool IsPreview() {
    bool ret = GHSwigDllWrapperPINVOKE.CGroupDouble1D_IsPreview(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override bool HasCachedData() {
    bool ret = GHSwigDllWrapperPINVOKE.CGroupDouble1D_HasCachedData(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The native object is built first, then this(cPtr, true) makes the wrapper its owner, and only
  /// then is the pending exception checked. A failed native constructor therefore throws after the
  /// wrapper exists.
  /// </summary>
  public CGroupDouble1D(string groupPath, DataFormat dataFormat, string name, string config, string dataSource, CAxisBase primaryAxis, string dataFileNameOverride) : this(GHSwigDllWrapperPINVOKE.new_CGroupDouble1D__SWIG_0(groupPath, (int)dataFormat, name, config, dataSource, CAxisBase.getCPtr(primaryAxis), dataFileNameOverride), true) {
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public CGroupDouble1D(string groupPath, DataFormat dataFormat, string name, string config, string dataSource, CAxisBase primaryAxis) : this(GHSwigDllWrapperPINVOKE.new_CGroupDouble1D__SWIG_1(groupPath, (int)dataFormat, name, config, dataSource, CAxisBase.getCPtr(primaryAxis)), true) {
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Identifies the group by number rather than by path. It also has no data-file-name override.
  /// </summary>
  public CGroupDouble1D(uint groupNumber, DataFormat dataFormat, string name, string config, string dataSource, CAxisBase primaryAxis) : this(GHSwigDllWrapperPINVOKE.new_CGroupDouble1D__SWIG_2(groupNumber, (int)dataFormat, name, config, dataSource, CAxisBase.getCPtr(primaryAxis)), true) {
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public bool Equals(CGroupDouble1D value) {
    // Equality is decided natively on the two pointers; a null argument is sent as a zero handle.
    // This overload does not replace object.Equals.
    bool ret = GHSwigDllWrapperPINVOKE.CGroupDouble1D_Equals(swigCPtr, CGroupDouble1D.getCPtr(value));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public void AddPointsAllSeries(VectorOfVectorOfDouble data) {
    // The outer vector is passed by pointer, so the native side reads the caller's data during the
    // call.
    GHSwigDllWrapperPINVOKE.CGroupDouble1D_AddPointsAllSeries(swigCPtr, VectorOfVectorOfDouble.getCPtr(data));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Takes a half-open range of doubles: pFirstInclusive up to but not including pLastExclusive.
  /// For example, a start pointer and start plus 3 pass three values. The caller must keep that
  /// memory valid for the call.
  /// </summary>
  public void AddPointAllSeries(SWIGTYPE_p_double pFirstInclusive, SWIGTYPE_p_double pLastExclusive) {
    GHSwigDllWrapperPINVOKE.CGroupDouble1D_AddPointAllSeries__SWIG_0(swigCPtr, SWIGTYPE_p_double.getCPtr(pFirstInclusive), SWIGTYPE_p_double.getCPtr(pLastExclusive));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public void AddPointAllSeries(VectorOfDouble data) {
    // Passes one point's values for all series in a VectorOfDouble instead of a raw pointer range.
    GHSwigDllWrapperPINVOKE.CGroupDouble1D_AddPointAllSeries__SWIG_1(swigCPtr, VectorOfDouble.getCPtr(data));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public void ReplaceLastPointAllSeries(VectorOfDouble data) {
    // Sends the values that overwrite the most recent point, by way of the native call.
    GHSwigDllWrapperPINVOKE.CGroupDouble1D_ReplaceLastPointAllSeries(swigCPtr, VectorOfDouble.getCPtr(data));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public override void AddSeries(ISeries series, NameCollisionBehaviour nameCollisionBehaviour) {
    // The collision behaviour is passed as its int value; the native side decides what happens
    // when the name already exists.
    GHSwigDllWrapperPINVOKE.CGroupDouble1D_AddSeries__SWIG_0(swigCPtr, ISeries.getCPtr(series), (int)nameCollisionBehaviour);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public override void AddSeries(ISeries series) {
    // This overload has no collision argument and calls a separate native entry with its own
    // handling.
    GHSwigDllWrapperPINVOKE.CGroupDouble1D_AddSeries__SWIG_1(swigCPtr, ISeries.getCPtr(series));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public double GetUltimateLoad(string seriesName, Extremum extremum, StatsLookupType lookupType) {
    // Both enums are cast to int for the native call; the series is picked by name.
    double ret = GHSwigDllWrapperPINVOKE.CGroupDouble1D_GetUltimateLoad__SWIG_0(swigCPtr, seriesName, (int)extremum, (int)lookupType);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public double GetUltimateLoad(string seriesName, Extremum extremum) {
    // Leaves out the lookup type and calls a different native entry point.
    double ret = GHSwigDllWrapperPINVOKE.CGroupDouble1D_GetUltimateLoad__SWIG_1(swigCPtr, seriesName, (int)extremum);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public SWIGTYPE_p_std__pairT_double_double_t GetMinAndMaxValues(string seriesName, StatsLookupType lookupType) {
    // The native pair of doubles comes back as an opaque wrapper that owns its memory. Its two
    // values are not unpacked in managed code.
    SWIGTYPE_p_std__pairT_double_double_t ret = new SWIGTYPE_p_std__pairT_double_double_t(GHSwigDllWrapperPINVOKE.CGroupDouble1D_GetMinAndMaxValues__SWIG_0(swigCPtr, seriesName, (int)lookupType), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public SWIGTYPE_p_std__pairT_double_double_t GetMinAndMaxValues(string seriesName) {
    SWIGTYPE_p_std__pairT_double_double_t ret = new SWIGTYPE_p_std__pairT_double_double_t(GHSwigDllWrapperPINVOKE.CGroupDouble1D_GetMinAndMaxValues__SWIG_1(swigCPtr, seriesName), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public double GetMean(string seriesName, StatsLookupType lookupType) {
    // Takes a series name and a lookup type, and returns a single double from the native call.
    double ret = GHSwigDllWrapperPINVOKE.CGroupDouble1D_GetMean__SWIG_0(swigCPtr, seriesName, (int)lookupType);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public double GetMean(string seriesName) {
    double ret = GHSwigDllWrapperPINVOKE.CGroupDouble1D_GetMean__SWIG_1(swigCPtr, seriesName);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public VectorOfVectorOfDouble GetUltimateLoads(StatsLookupType lookupType) {
    // Returns an owned vector of vectors holding results for the group as a whole.
    VectorOfVectorOfDouble ret = new VectorOfVectorOfDouble(GHSwigDllWrapperPINVOKE.CGroupDouble1D_GetUltimateLoads__SWIG_0(swigCPtr, (int)lookupType), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public VectorOfVectorOfDouble GetUltimateLoads() {
    VectorOfVectorOfDouble ret = new VectorOfVectorOfDouble(GHSwigDllWrapperPINVOKE.CGroupDouble1D_GetUltimateLoads__SWIG_1(swigCPtr), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public VectorOfDouble GetMinTimes(StatsLookupType lookupType) {
    // Returns an owned VectorOfDouble from the native call; GetMaxTimes and GetMeans follow the
    // same pattern.
    VectorOfDouble ret = new VectorOfDouble(GHSwigDllWrapperPINVOKE.CGroupDouble1D_GetMinTimes__SWIG_0(swigCPtr, (int)lookupType), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public VectorOfDouble GetMinTimes() {
    VectorOfDouble ret = new VectorOfDouble(GHSwigDllWrapperPINVOKE.CGroupDouble1D_GetMinTimes__SWIG_1(swigCPtr), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public VectorOfDouble GetMaxTimes(StatsLookupType lookupType) {
    VectorOfDouble ret = new VectorOfDouble(GHSwigDllWrapperPINVOKE.CGroupDouble1D_GetMaxTimes__SWIG_0(swigCPtr, (int)lookupType), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public VectorOfDouble GetMaxTimes() {
    VectorOfDouble ret = new VectorOfDouble(GHSwigDllWrapperPINVOKE.CGroupDouble1D_GetMaxTimes__SWIG_1(swigCPtr), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public VectorOfDouble GetMeans(StatsLookupType lookupType) {
    VectorOfDouble ret = new VectorOfDouble(GHSwigDllWrapperPINVOKE.CGroupDouble1D_GetMeans__SWIG_0(swigCPtr, (int)lookupType), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public VectorOfDouble GetMeans() {
    VectorOfDouble ret = new VectorOfDouble(GHSwigDllWrapperPINVOKE.CGroupDouble1D_GetMeans__SWIG_1(swigCPtr), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Declared virtual rather than override, so subclasses can replace it.
  /// </summary>
  public virtual bool IsSymmetric() {
    bool ret = GHSwigDllWrapperPINVOKE.CGroupDouble1D_IsSymmetric(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override PersistedDataState GetPersistedDataState() {
    // The native int is cast straight to the enum, and a value outside its members is kept without
    // error.
    PersistedDataState ret = (PersistedDataState)GHSwigDllWrapperPINVOKE.CGroupDouble1D_GetPersistedDataState(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

}
