/*
 * Wraps a native integer one-dimensional group object and forwards each public call through
 * GHSwigDllWrapperPINVOKE, passing the stored native pointer as the first argument. Each
 * forwarding method makes the native call, then checks SWIGPendingException and rethrows any
 * exception the native side recorded, so a failure surfaces as a managed exception instead of a
 * bad return value. Vectors and pairs that come back are wrapped with ownership true, so their own
 * wrappers free them, while series go through WrapSeriesDeleteOnDispose. The base class gets an
 * upcast pointer and this class keeps the derived pointer with its own ownership flag, and Dispose
 * releases the derived side before handing off to the base.
 */
using System;
using System.Runtime.InteropServices;

public class CGroupInt1D : CGroupBaseInt {
  /// <summary>
  /// Native pointer to the derived object. Holding it in a HandleRef keeps this wrapper reachable
  /// until each native call returns. Dispose sets it to zero.
  /// </summary>
  private HandleRef swigCPtr;
  /// <summary>
  /// When true, Dispose deletes the native object. It is cleared before the delete, so a second
  /// Dispose cannot delete the object again.
  /// </summary>
  private bool swigCMemOwnDerived;

  /// <summary>
  /// The base class receives the upcast pointer with ownership true whatever cMemoryOwn is. The
  /// caller's ownership choice is kept only in swigCMemOwnDerived.
  /// </summary>
  internal CGroupInt1D(IntPtr cPtr, bool cMemoryOwn) : base(GHSwigDllWrapperPINVOKE.CGroupInt1D_SWIGSmartPtrUpcast(cPtr), true) {
    swigCMemOwnDerived = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// A null wrapper maps to a zero pointer, so native entry points receive a null pointer instead
  /// of a managed NullReferenceException being thrown.
  /// </summary>
  internal static HandleRef getCPtr(CGroupInt1D obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  protected override void Dispose(bool disposing) {
    // Locking on the instance keeps two threads from both seeing a nonzero handle and deleting the
    // native object twice.
    lock(this) {
      // A zero handle means Dispose already ran or the object never held one, so the delete is
      // skipped.
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwnDerived) {
          swigCMemOwnDerived = false;
          GHSwigDllWrapperPINVOKE.delete_CGroupInt1D(swigCPtr);
        }
        // The handle is zeroed even when this wrapper did not own the memory, so later calls pass
        // a null pointer instead of a dangling one.
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      // The base Dispose runs on every call, including repeated ones, so the base releases its own
      // upcast handle independently.
      base.Dispose(disposing);
    }
  }

  public override ISeries GetSingleSeries(string seriesNameRequested) {
    // The native series is wrapped so that disposing the returned ISeries deletes it. If an
    // exception is pending, it is thrown and the wrapped result is discarded.
    ISeries ret = GHSwigDllWrapperPINVOKE.WrapSeriesDeleteOnDispose(GHSwigDllWrapperPINVOKE.CGroupInt1D_GetSingleSeries(swigCPtr, seriesNameRequested));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override VectorOfISeries GetAllSeries(bool excludeNull) {
    // excludeNull is forwarded unchanged. The returned vector is owned by its wrapper and frees
    // its native storage on disposal.
    VectorOfISeries ret = new VectorOfISeries(GHSwigDllWrapperPINVOKE.CGroupInt1D_GetAllSeries__SWIG_0(swigCPtr, excludeNull), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Uses a separate native entry point rather than calling the other overload with a managed
  /// default, so the excludeNull default is chosen natively.
  /// </summary>
  public override VectorOfISeries GetAllSeries() {
    VectorOfISeries ret = new VectorOfISeries(GHSwigDllWrapperPINVOKE.CGroupInt1D_GetAllSeries__SWIG_1(swigCPtr), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override ISeries GetFirstSeries(bool excludeNull) {
    ISeries ret = GHSwigDllWrapperPINVOKE.WrapSeriesDeleteOnDispose(GHSwigDllWrapperPINVOKE.CGroupInt1D_GetFirstSeries__SWIG_0(swigCPtr, excludeNull));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override ISeries GetFirstSeries() {
    ISeries ret = GHSwigDllWrapperPINVOKE.WrapSeriesDeleteOnDispose(GHSwigDllWrapperPINVOKE.CGroupInt1D_GetFirstSeries__SWIG_1(swigCPtr));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The count is unsigned, so an empty group returns 0 and never a negative value.
  /// </summary>
  public override uint GetSeriesCount() {
    uint ret = GHSwigDllWrapperPINVOKE.CGroupInt1D_GetSeriesCount(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override bool IsPreview() {
    bool ret = GHSwigDllWrapperPINVOKE.CGroupInt1D_IsPreview(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override bool HasCachedData() {
    bool ret = GHSwigDllWrapperPINVOKE.CGroupInt1D_HasCachedData(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Each constructor builds the native object, then chains to the internal constructor with
  /// ownership true, so this wrapper deletes it on Dispose. The DataFormat enum crosses the
  /// boundary as its int value.
  /// </summary>
  public CGroupInt1D(string groupPath, DataFormat dataFormat, string name, string config, string dataSource, CAxisBase primaryAxis, string dataFileNameOverride) : this(GHSwigDllWrapperPINVOKE.new_CGroupInt1D__SWIG_0(groupPath, (int)dataFormat, name, config, dataSource, CAxisBase.getCPtr(primaryAxis), dataFileNameOverride), true) {
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public CGroupInt1D(string groupPath, DataFormat dataFormat, string name, string config, string dataSource, CAxisBase primaryAxis) : this(GHSwigDllWrapperPINVOKE.new_CGroupInt1D__SWIG_1(groupPath, (int)dataFormat, name, config, dataSource, CAxisBase.getCPtr(primaryAxis)), true) {
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Identifies the group by number instead of by path, and otherwise passes the same arguments.
  /// </summary>
  public CGroupInt1D(uint groupNumber, DataFormat dataFormat, string name, string config, string dataSource, CAxisBase primaryAxis) : this(GHSwigDllWrapperPINVOKE.new_CGroupInt1D__SWIG_2(groupNumber, (int)dataFormat, name, config, dataSource, CAxisBase.getCPtr(primaryAxis)), true) {
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// This overloads Equals for this type and does not override object.Equals. A null argument
  /// reaches the native comparison as a zero pointer.
  /// </summary>
  public bool Equals(CGroupInt1D value) {
    bool ret = GHSwigDllWrapperPINVOKE.CGroupInt1D_Equals(swigCPtr, CGroupInt1D.getCPtr(value));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The nested vector is passed by pointer. Going by the method name, each inner vector holds
  /// points for the group's series.
  /// </summary>
  public void AddPointsAllSeries(VectorOfVectorOfInt data) {
    GHSwigDllWrapperPINVOKE.CGroupInt1D_AddPointsAllSeries(swigCPtr, VectorOfVectorOfInt.getCPtr(data));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// The parameter names describe a half-open range: pFirstInclusive is read and pLastExclusive is
  /// not. For example, a start pointer p and an end of p+3 cover three ints.
  /// </summary>
  public void AddPointAllSeries(SWIGTYPE_p_int pFirstInclusive, SWIGTYPE_p_int pLastExclusive) {
    GHSwigDllWrapperPINVOKE.CGroupInt1D_AddPointAllSeries__SWIG_0(swigCPtr, SWIGTYPE_p_int.getCPtr(pFirstInclusive), SWIGTYPE_p_int.getCPtr(pLastExclusive));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public void AddPointAllSeries(VectorOfInt data) {
    GHSwigDllWrapperPINVOKE.CGroupInt1D_AddPointAllSeries__SWIG_1(swigCPtr, VectorOfInt.getCPtr(data));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Takes the same vector shape as AddPointAllSeries(VectorOfInt), but calls the native replace
  /// entry point instead of the append one.
  /// </summary>
  public void ReplaceLastPointAllSeries(VectorOfInt data) {
    GHSwigDllWrapperPINVOKE.CGroupInt1D_ReplaceLastPointAllSeries(swigCPtr, VectorOfInt.getCPtr(data));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// The collision behaviour enum is passed as its int value. What happens on a duplicate name is
  /// decided by the native side.
  /// </summary>
  public override void AddSeries(ISeries series, NameCollisionBehaviour nameCollisionBehaviour) {
    GHSwigDllWrapperPINVOKE.CGroupInt1D_AddSeries__SWIG_0(swigCPtr, ISeries.getCPtr(series), (int)nameCollisionBehaviour);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Overload without a collision behaviour, which uses a separate native entry point.
  /// </summary>
  public override void AddSeries(ISeries series) {
    GHSwigDllWrapperPINVOKE.CGroupInt1D_AddSeries__SWIG_1(swigCPtr, ISeries.getCPtr(series));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// The Extremum and StatsLookupType enums are cast to int. The result is a native int read from
  /// the named series.
  /// </summary>
  public int GetUltimateLoad(string seriesName, Extremum extremum, StatsLookupType lookupType) {
    int ret = GHSwigDllWrapperPINVOKE.CGroupInt1D_GetUltimateLoad__SWIG_0(swigCPtr, seriesName, (int)extremum, (int)lookupType);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public int GetUltimateLoad(string seriesName, Extremum extremum) {
    int ret = GHSwigDllWrapperPINVOKE.CGroupInt1D_GetUltimateLoad__SWIG_1(swigCPtr, seriesName, (int)extremum);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The native pair of ints comes back as an opaque owning wrapper, so its two values cannot be
  /// read directly from C#.
  /// </summary>
  public SWIGTYPE_p_std__pairT_int_int_t GetMinAndMaxValues(string seriesName, StatsLookupType lookupType) {
    SWIGTYPE_p_std__pairT_int_int_t ret = new SWIGTYPE_p_std__pairT_int_int_t(GHSwigDllWrapperPINVOKE.CGroupInt1D_GetMinAndMaxValues__SWIG_0(swigCPtr, seriesName, (int)lookupType), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public SWIGTYPE_p_std__pairT_int_int_t GetMinAndMaxValues(string seriesName) {
    SWIGTYPE_p_std__pairT_int_int_t ret = new SWIGTYPE_p_std__pairT_int_int_t(GHSwigDllWrapperPINVOKE.CGroupInt1D_GetMinAndMaxValues__SWIG_1(swigCPtr, seriesName), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The mean comes back as a double even though the group stores ints, so fractional averages are
  /// kept.
  /// </summary>
  public double GetMean(string seriesName, StatsLookupType lookupType) {
    double ret = GHSwigDllWrapperPINVOKE.CGroupInt1D_GetMean__SWIG_0(swigCPtr, seriesName, (int)lookupType);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public double GetMean(string seriesName) {
    double ret = GHSwigDllWrapperPINVOKE.CGroupInt1D_GetMean__SWIG_1(swigCPtr, seriesName);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Returns one value set per call for the whole group, held in an owning nested vector.
  /// </summary>
  public VectorOfVectorOfInt GetUltimateLoads(StatsLookupType lookupType) {
    VectorOfVectorOfInt ret = new VectorOfVectorOfInt(GHSwigDllWrapperPINVOKE.CGroupInt1D_GetUltimateLoads__SWIG_0(swigCPtr, (int)lookupType), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public VectorOfVectorOfInt GetUltimateLoads() {
    VectorOfVectorOfInt ret = new VectorOfVectorOfInt(GHSwigDllWrapperPINVOKE.CGroupInt1D_GetUltimateLoads__SWIG_1(swigCPtr), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Times are doubles, unlike the int values, and the vector owns its native storage.
  /// </summary>
  public VectorOfDouble GetMinTimes(StatsLookupType lookupType) {
    VectorOfDouble ret = new VectorOfDouble(GHSwigDllWrapperPINVOKE.CGroupInt1D_GetMinTimes__SWIG_0(swigCPtr, (int)lookupType), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public VectorOfDouble GetMinTimes() {
    VectorOfDouble ret = new VectorOfDouble(GHSwigDllWrapperPINVOKE.CGroupInt1D_GetMinTimes__SWIG_1(swigCPtr), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public VectorOfDouble GetMaxTimes(StatsLookupType lookupType) {
    VectorOfDouble ret = new VectorOfDouble(GHSwigDllWrapperPINVOKE.CGroupInt1D_GetMaxTimes__SWIG_0(swigCPtr, (int)lookupType), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public VectorOfDouble GetMaxTimes() {
    VectorOfDouble ret = new VectorOfDouble(GHSwigDllWrapperPINVOKE.CGroupInt1D_GetMaxTimes__SWIG_1(swigCPtr), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Returns a vector of means for the whole group, in contrast to GetMean, which reads a single
  /// named series.
  /// </summary>
  public VectorOfDouble GetMeans(StatsLookupType lookupType) {
    VectorOfDouble ret = new VectorOfDouble(GHSwigDllWrapperPINVOKE.CGroupInt1D_GetMeans__SWIG_0(swigCPtr, (int)lookupType), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public VectorOfDouble GetMeans() {
    VectorOfDouble ret = new VectorOfDouble(GHSwigDllWrapperPINVOKE.CGroupInt1D_GetMeans__SWIG_1(swigCPtr), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Declared virtual rather than override, so subclasses of this wrapper may replace it.
  /// </summary>
  public virtual bool IsSymmetric() {
    bool ret = GHSwigDllWrapperPINVOKE.CGroupInt1D_IsSymmetric(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The native int is cast to PersistedDataState without a range check, so an unknown value
  /// becomes an undefined enum member.
  /// </summary>
  public override PersistedDataState GetPersistedDataState() {
    int ret = GHSwigDllWrapperPINVOKE.CGroupInt1D_GetPersistedDataState(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return (PersistedDataState)ret;
  }

}
