/*
 * Exposes a native one-dimensional group of long-valued series to C# by holding a handle to the
 * native object and forwarding every call through GHSwigDllWrapperPINVOKE. Each forwarding method
 * follows the same order: call the native entry point with swigCPtr, check SWIGPendingException,
 * and only then return the result, so a native error surfaces as a managed exception instead of a
 * bad value. The base class keeps its own upcast handle while this class keeps the derived handle,
 * and Dispose releases the derived one before handing off to the base.
 */
using System;
using System.Runtime.InteropServices;

public class CGroupLong1D : CGroupBaseLong {
  /// <summary>
  /// Handle to the native object as this class sees it, distinct from the upcast handle stored by
  /// the base class; it becomes a zero handle after Dispose.
  /// </summary>
  private HandleRef swigCPtr;
  /// <summary>
  /// True only when this wrapper must delete the native object itself; Dispose clears it so the
  /// delete runs at most once.
  /// </summary>
  private bool swigCMemOwnDerived;

  /// <summary>
  /// The base receives the upcast pointer and always owns it (true), while the derived ownership
  /// follows cMemoryOwn, so the two layers release their handles independently.
  /// </summary>
  internal CGroupLong1D(IntPtr cPtr, bool cMemoryOwn) : base(GHSwigDllWrapperPINVOKE.CGroupLong1D_SWIGSmartPtrUpcast(cPtr), true) {
    swigCMemOwnDerived = cMemoryOwn;
    // Wrapping this object in the HandleRef keeps the wrapper alive while the pointer is in use by
    // a native call.
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// A null wrapper maps to a zero handle, so native code receives a null pointer rather than the
  /// call throwing here.
  /// </summary>
  internal static HandleRef getCPtr(CGroupLong1D obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// Runs under a lock on this instance so concurrent Dispose calls cannot both reach the native
  /// delete.
  /// </summary>
  protected override void Dispose(bool disposing) {
    lock(this) {
      // A zero handle means the object was already released or never owned one, so only the base
      // disposal runs.
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwnDerived) {
          // The flag is cleared before the native delete, so a second Dispose skips the delete
          // even if the handle is still set.
          swigCMemOwnDerived = false;
          GHSwigDllWrapperPINVOKE.delete_CGroupLong1D(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      // Called on every Dispose, whether or not this layer had anything to release, so the base
      // can free its upcast handle.
      base.Dispose(disposing);
    }
  }

  public override ISeries GetSingleSeries(string seriesNameRequested) {
    // The native result goes through WrapSeriesDeleteOnDispose instead of being wrapped directly,
    // as the vector-returning methods do.
    ISeries ret = GHSwigDllWrapperPINVOKE.WrapSeriesDeleteOnDispose(GHSwigDllWrapperPINVOKE.CGroupLong1D_GetSingleSeries(swigCPtr, seriesNameRequested));
    // The native layer records an error rather than throwing across the boundary; it is rethrown
    // here, and the value already in ret is discarded.
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override VectorOfISeries GetAllSeries(bool excludeNull) {
    // Wrapping with true gives the new vector ownership of the native memory, so the caller should
    // dispose it.
    VectorOfISeries ret = new VectorOfISeries(GHSwigDllWrapperPINVOKE.CGroupLong1D_GetAllSeries__SWIG_0(swigCPtr, excludeNull), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override VectorOfISeries GetAllSeries() {
    // Same as the excludeNull overload but without the flag, so the native side picks the
    // behaviour.
    VectorOfISeries ret = new VectorOfISeries(GHSwigDllWrapperPINVOKE.CGroupLong1D_GetAllSeries__SWIG_1(swigCPtr), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override ISeries GetFirstSeries(bool excludeNull) {
    // Like GetSingleSeries, the first series is wrapped by WrapSeriesDeleteOnDispose.
    ISeries ret = GHSwigDllWrapperPINVOKE.WrapSeriesDeleteOnDispose(GHSwigDllWrapperPINVOKE.CGroupLong1D_GetFirstSeries__SWIG_0(swigCPtr, excludeNull));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override ISeries GetFirstSeries() {
    ISeries ret = GHSwigDllWrapperPINVOKE.WrapSeriesDeleteOnDispose(GHSwigDllWrapperPINVOKE.CGroupLong1D_GetFirstSeries__SWIG_1(swigCPtr));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override uint GetSeriesCount() {
    uint ret = GHSwigDllWrapperPINVOKE.CGroupLong1D_GetSeriesCount(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override bool IsPreview() {
    bool ret = GHSwigDllWrapperPINVOKE.CGroupLong1D_IsPreview(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override bool HasCachedData() {
    bool ret = GHSwigDllWrapperPINVOKE.CGroupLong1D_HasCachedData(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Chains to the internal constructor with ownership true, so this wrapper deletes the native
  /// group on Dispose; enum arguments are passed as their int values and a null primaryAxis becomes
  /// a null native pointer.
  /// </summary>
  public CGroupLong1D(string groupPath, DataFormat dataFormat, string name, string config, string dataSource, CAxisBase primaryAxis, string dataFileNameOverride) : this(GHSwigDllWrapperPINVOKE.new_CGroupLong1D__SWIG_0(groupPath, (int)dataFormat, name, config, dataSource, CAxisBase.getCPtr(primaryAxis), dataFileNameOverride), true) {
    // The check runs after the chained constructor has already stored the pointer, so a native
    // failure throws from the constructor and the caller never receives the object.
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public CGroupLong1D(string groupPath, DataFormat dataFormat, string name, string config, string dataSource, CAxisBase primaryAxis) : this(GHSwigDllWrapperPINVOKE.new_CGroupLong1D__SWIG_1(groupPath, (int)dataFormat, name, config, dataSource, CAxisBase.getCPtr(primaryAxis)), true) {
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Identifies the group by a number instead of a path; otherwise the ownership and error handling
  /// match the path-based constructors.
  /// </summary>
  public CGroupLong1D(uint groupNumber, DataFormat dataFormat, string name, string config, string dataSource, CAxisBase primaryAxis) : this(GHSwigDllWrapperPINVOKE.new_CGroupLong1D__SWIG_2(groupNumber, (int)dataFormat, name, config, dataSource, CAxisBase.getCPtr(primaryAxis)), true) {
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Declared with new, so it hides the base Equals only when called through a CGroupLong1D
  /// reference; a null value is sent as a null pointer and compared natively.
  /// </summary>
  public new bool Equals(CGroupLong1D value) {
    bool ret = GHSwigDllWrapperPINVOKE.CGroupLong1D_Equals(swigCPtr, CGroupLong1D.getCPtr(value));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Passes the vector of vectors by handle, so the caller keeps ownership of data and must keep it
  /// alive for the duration of the call.
  /// </summary>
  public void AddPointsAllSeries(VectorOfVectorOfLong data) {
    GHSwigDllWrapperPINVOKE.CGroupLong1D_AddPointsAllSeries(swigCPtr, VectorOfVectorOfLong.getCPtr(data));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// The two pointers bound a half-open range: for three longs starting at p, pass p and p plus
  /// three, and the native side reads exactly those three values.
  /// </summary>
  public void AddPointAllSeries(SWIGTYPE_p_long pFirstInclusive, SWIGTYPE_p_long pLastExclusive) {
    GHSwigDllWrapperPINVOKE.CGroupLong1D_AddPointAllSeries__SWIG_0(swigCPtr, SWIGTYPE_p_long.getCPtr(pFirstInclusive), SWIGTYPE_p_long.getCPtr(pLastExclusive));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public void AddPointAllSeries(VectorOfLong data) {
    GHSwigDllWrapperPINVOKE.CGroupLong1D_AddPointAllSeries__SWIG_1(swigCPtr, VectorOfLong.getCPtr(data));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Takes one value per series in the same shape as AddPointAllSeries(VectorOfLong), but
  /// overwrites the last point instead of appending.
  /// </summary>
  public void ReplaceLastPointAllSeries(VectorOfLong data) {
    GHSwigDllWrapperPINVOKE.CGroupLong1D_ReplaceLastPointAllSeries(swigCPtr, VectorOfLong.getCPtr(data));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public override void AddSeries(ISeries series, NameCollisionBehaviour nameCollisionBehaviour) {
    // The collision behaviour enum crosses as its int value; the overload below lets the native
    // side choose the behaviour.
    GHSwigDllWrapperPINVOKE.CGroupLong1D_AddSeries__SWIG_0(swigCPtr, ISeries.getCPtr(series), (int)nameCollisionBehaviour);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public override void AddSeries(ISeries series) {
    GHSwigDllWrapperPINVOKE.CGroupLong1D_AddSeries__SWIG_1(swigCPtr, ISeries.getCPtr(series));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// The extremum and lookup type are sent as ints; the result is returned as int even though the
  /// series store longs, with any narrowing done natively.
  /// </summary>
  public int GetUltimateLoad(string seriesName, Extremum extremum, StatsLookupType lookupType) {
    int ret = GHSwigDllWrapperPINVOKE.CGroupLong1D_GetUltimateLoad__SWIG_0(swigCPtr, seriesName, (int)extremum, (int)lookupType);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public int GetUltimateLoad(string seriesName, Extremum extremum) {
    int ret = GHSwigDllWrapperPINVOKE.CGroupLong1D_GetUltimateLoad__SWIG_1(swigCPtr, seriesName, (int)extremum);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public SWIGTYPE_p_std__pairT_long_long_t GetMinAndMaxValues(string seriesName, StatsLookupType lookupType) {
    // The pair is returned as an opaque native wrapper owned by the caller (true); it has no
    // managed accessors for its two values here.
    SWIGTYPE_p_std__pairT_long_long_t ret = new SWIGTYPE_p_std__pairT_long_long_t(GHSwigDllWrapperPINVOKE.CGroupLong1D_GetMinAndMaxValues__SWIG_0(swigCPtr, seriesName, (int)lookupType), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public SWIGTYPE_p_std__pairT_long_long_t GetMinAndMaxValues(string seriesName) {
    SWIGTYPE_p_std__pairT_long_long_t ret = new SWIGTYPE_p_std__pairT_long_long_t(GHSwigDllWrapperPINVOKE.CGroupLong1D_GetMinAndMaxValues__SWIG_1(swigCPtr, seriesName), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The mean is computed natively and returned as a double even though the stored values are
  /// longs.
  /// </summary>
  public double GetMean(string seriesName, StatsLookupType lookupType) {
    double ret = GHSwigDllWrapperPINVOKE.CGroupLong1D_GetMean__SWIG_0(swigCPtr, seriesName, (int)lookupType);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public double GetMean(string seriesName) {
    double ret = GHSwigDllWrapperPINVOKE.CGroupLong1D_GetMean__SWIG_1(swigCPtr, seriesName);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public VectorOfVectorOfLong GetUltimateLoads(StatsLookupType lookupType) {
    // One inner vector is returned per series; the outer wrapper owns the native memory.
    VectorOfVectorOfLong ret = new VectorOfVectorOfLong(GHSwigDllWrapperPINVOKE.CGroupLong1D_GetUltimateLoads__SWIG_0(swigCPtr, (int)lookupType), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public VectorOfVectorOfLong GetUltimateLoads() {
    VectorOfVectorOfLong ret = new VectorOfVectorOfLong(GHSwigDllWrapperPINVOKE.CGroupLong1D_GetUltimateLoads__SWIG_1(swigCPtr), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public VectorOfDouble GetMinTimes(StatsLookupType lookupType) {
    // Each entry is a double, matching the pattern of one value per series used by GetMeans and
    // GetMaxTimes.
    VectorOfDouble ret = new VectorOfDouble(GHSwigDllWrapperPINVOKE.CGroupLong1D_GetMinTimes__SWIG_0(swigCPtr, (int)lookupType), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public VectorOfDouble GetMinTimes() {
    VectorOfDouble ret = new VectorOfDouble(GHSwigDllWrapperPINVOKE.CGroupLong1D_GetMinTimes__SWIG_1(swigCPtr), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public VectorOfDouble GetMaxTimes(StatsLookupType lookupType) {
    VectorOfDouble ret = new VectorOfDouble(GHSwigDllWrapperPINVOKE.CGroupLong1D_GetMaxTimes__SWIG_0(swigCPtr, (int)lookupType), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public VectorOfDouble GetMaxTimes() {
    VectorOfDouble ret = new VectorOfDouble(GHSwigDllWrapperPINVOKE.CGroupLong1D_GetMaxTimes__SWIG_1(swigCPtr), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public VectorOfDouble GetMeans(StatsLookupType lookupType) {
    VectorOfDouble ret = new VectorOfDouble(GHSwigDllWrapperPINVOKE.CGroupLong1D_GetMeans__SWIG_0(swigCPtr, (int)lookupType), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public VectorOfDouble GetMeans() {
    VectorOfDouble ret = new VectorOfDouble(GHSwigDllWrapperPINVOKE.CGroupLong1D_GetMeans__SWIG_1(swigCPtr), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Declared virtual rather than override, so it starts a new virtual slot at this class instead
  /// of overriding one in the base.
  /// </summary>
  public virtual bool IsSymmetric() {
    bool ret = GHSwigDllWrapperPINVOKE.CGroupLong1D_IsSymmetric(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override PersistedDataState GetPersistedDataState() {
    // The native state arrives as a plain int and is cast to the enum without any range check, so
    // an unknown code yields an undefined enum value.
    int ret = GHSwigDllWrapperPINVOKE.CGroupLong1D_GetPersistedDataState(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return (PersistedDataState)ret;
  }
}
