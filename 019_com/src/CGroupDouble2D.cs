/*
 * Wraps a native two-dimensional, double-valued group object in a managed class and forwards each
 * operation to a GHSwigDllWrapperPINVOKE entry point, passing the stored native handle. The
 * forwarding methods share one sequence. They marshal the arguments, with enums as int and other
 * wrappers through their getCPtr. They call native code, wrap any returned pointer in a managed
 * object, and then check SWIGPendingException, rethrowing any error the native side recorded
 * before the result is returned. The class holds its own handle next to the one held by
 * CGroupBaseDouble, and Dispose releases the derived handle before passing control to the base.
 */
using System;
using System.Runtime.InteropServices;

public class CGroupDouble2D : CGroupBaseDouble {
  /// <summary>
  /// Handle to the native object seen as this derived type, separate from the upcast handle the
  /// base class keeps. Dispose replaces it with a zero handle, and getCPtr hands it unchanged to
  /// other wrappers that pass this object to native calls.
  /// </summary>
  private HandleRef swigCPtr;
  /// <summary>
  /// True while this wrapper must delete the native derived object. Dispose clears it before
  /// deleting, so a second Dispose cannot delete the object twice.
  /// </summary>
  private bool swigCMemOwnDerived;

  /// <summary>
  /// The base receives the pointer returned by the upcast call and is always told it owns that
  /// pointer, whatever cMemoryOwn says. Only the derived flag follows cMemoryOwn. HandleRef keeps
  /// this wrapper reachable for the length of any native call that receives swigCPtr.
  /// </summary>
  internal CGroupDouble2D(IntPtr cPtr, bool cMemoryOwn) : base(GHSwigDllWrapperPINVOKE.CGroupDouble2D_SWIGSmartPtrUpcast(cPtr), true) {
    swigCMemOwnDerived = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// Null maps to a zero handle, which is how a null argument reaches native code. For example,
  /// Equals(null) sends IntPtr.Zero as its second pointer.
  /// </summary>
  internal static HandleRef getCPtr(CGroupDouble2D obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  protected override void Dispose(bool disposing) {
    // Locking the instance stops two concurrent Dispose calls from both seeing a non-zero handle
    // and deleting the native object twice.
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if(swigCMemOwnDerived) {
          swigCMemOwnDerived = false;
          GHSwigDllWrapperPINVOKE.delete_CGroupDouble2D(swigCPtr);
        }
        // Cleared whether or not this wrapper owned the object, so a repeated Dispose skips the
        // whole block.
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      // Runs after the derived handle is released and inside the same lock, so the base releases
      // its own handle last.
      base.Dispose(disposing);
    }
  }

  
 public override ISeries GetSingleSeries(string seriesNameRequested) {
    // The raw native result goes through WrapSeriesDeleteOnDispose to become an ISeries; no
    // constructor is called on it directly.
    ISeries ret = GHSwigDllWrapperPINVOKE.WrapSeriesDeleteOnDispose(GHSwigDllWrapperPINVOKE.CGroupDouble2D_GetSingleSeries(swigCPtr, seriesNameRequested));
    // The native layer records an error rather than unwinding through the call. Checking here,
    // after ret is built, turns that error into a managed exception and discards ret instead of
    // returning it.
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override VectorOfISeries GetAllSeries(bool excludeNull) {
    // The vector wrapper is built with ownership true, so disposing it releases the native vector
    // it points to.
    VectorOfISeries ret = new VectorOfISeries(GHSwigDllWrapperPINVOKE.CGroupDouble2D_GetAllSeries__SWIG_0(swigCPtr, excludeNull), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override VectorOfISeries GetAllSeries() {
    // Same as the overload above, but calls the native entry point that takes no excludeNull
    // argument, so the native side decides that setting.
    VectorOfISeries ret = new VectorOfISeries(GHSwigDllWrapperPINVOKE.CGroupDouble2D_GetAllSeries__SWIG_1(swigCPtr), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override VectorOfISeries GetMultipleSeries(VectorOfString seriesNamesRequested) {
    // A null seriesNamesRequested is sent as a zero pointer through VectorOfString.getCPtr.
    VectorOfISeries ret = new VectorOfISeries(GHSwigDllWrapperPINVOKE.CGroupDouble2D_GetMultipleSeries(swigCPtr, VectorOfString.getCPtr(seriesNamesRequested)), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override ISeries GetFirstSeries(bool excludeNull) {
    // Same wrapping path as GetSingleSeries, with excludeNull forwarded unchanged.
    ISeries ret = GHSwigDllWrapperPINVOKE.WrapSeriesDeleteOnDispose(GHSwigDllWrapperPINVOKE.CGroupDouble2D_GetFirstSeries__SWIG_0(swigCPtr, excludeNull));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override ISeries GetFirstSeries() {
    // Uses the native overload without excludeNull.
    ISeries ret = GHSwigDllWrapperPINVOKE.WrapSeriesDeleteOnDispose(GHSwigDllWrapperPINVOKE.CGroupDouble2D_GetFirstSeries__SWIG_1(swigCPtr));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override uint GetSeriesCount() {
    uint ret = GHSwigDllWrapperPINVOKE.CGroupDouble2D_GetSeriesCount(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override bool IsPreview() {
    bool ret = GHSwigDllWrapperPINVOKE.CGroupDouble2D_IsPreview(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override bool IsLabelledAxis(AxisIdentifier identifier) {
    // The AxisIdentifier is sent as its underlying int value; the same cast is used by every axis
    // method below.
    bool ret = GHSwigDllWrapperPINVOKE.CGroupDouble2D_IsLabelledAxis(swigCPtr, (int)identifier);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override CLabelledValueAxis GetLabelledValueAxis(AxisIdentifier identifier, bool throwIfNotFound) {
    IntPtr cPtr = GHSwigDllWrapperPINVOKE.CGroupDouble2D_GetLabelledValueAxis__SWIG_0(swigCPtr, (int)identifier, throwIfNotFound);
    // A zero pointer becomes null rather than a wrapper around nothing, and a non-zero result is
    // wrapped as owning. throwIfNotFound is forwarded unchanged, so a caller passing false must
    // handle a null result.
    CLabelledValueAxis ret = (cPtr == IntPtr.Zero) ? null : new CLabelledValueAxis(cPtr, true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override CLabelledValueAxis GetLabelledValueAxis(AxisIdentifier identifier) {
    IntPtr cPtr = GHSwigDllWrapperPINVOKE.CGroupDouble2D_GetLabelledValueAxis__SWIG_1(swigCPtr, (int)identifier);
    // Omits throwIfNotFound, so the native overload's own behaviour for a missing axis applies. A
    // zero result still maps to null.
    CLabelledValueAxis ret = (cPtr == IntPtr.Zero) ? null : new CLabelledValueAxis(cPtr, true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override CAxisBase GetAxis(AxisIdentifier identifier, bool throwIfNotFound) {
    IntPtr cPtr = GHSwigDllWrapperPINVOKE.CGroupDouble2D_GetAxis__SWIG_0(swigCPtr, (int)identifier, throwIfNotFound);
    // Same null mapping as the labelled axis getters, but the result is wrapped as the general
    // CAxisBase type.
    CAxisBase ret = (cPtr == IntPtr.Zero) ? null : new CAxisBase(cPtr, true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override CAxisBase GetAxis(AxisIdentifier identifier) {
    IntPtr cPtr = GHSwigDllWrapperPINVOKE.CGroupDouble2D_GetAxis__SWIG_1(swigCPtr, (int)identifier);
    CAxisBase ret = (cPtr == IntPtr.Zero) ? null : new CAxisBase(cPtr, true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override uint GetAxisValueCount(AxisIdentifier identifier) {
    // The count comes back as uint and is returned without conversion.
    uint ret = GHSwigDllWrapperPINVOKE.CGroupDouble2D_GetAxisValueCount(swigCPtr, (int)identifier);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override CLabelledStringAxis GetLabelledStringAxis(AxisIdentifier identifier, bool throwIfNotFound) {
    IntPtr cPtr = GHSwigDllWrapperPINVOKE.CGroupDouble2D_GetLabelledStringAxis__SWIG_0(swigCPtr, (int)identifier, throwIfNotFound);
    // A zero pointer yields null; anything else is wrapped as an owning CLabelledStringAxis.
    CLabelledStringAxis ret = (cPtr == IntPtr.Zero) ? null : new CLabelledStringAxis(cPtr, true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override CLabelledStringAxis GetLabelledStringAxis(AxisIdentifier identifier) {
    IntPtr cPtr = GHSwigDllWrapperPINVOKE.CGroupDouble2D_GetLabelledStringAxis__SWIG_1(swigCPtr, (int)identifier);
    CLabelledStringAxis ret = (cPtr == IntPtr.Zero) ? null : new CLabelledStringAxis(cPtr, true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override bool IsSerialised() {
    bool ret = GHSwigDllWrapperPINVOKE.CGroupDouble2D_IsSerialised(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override bool HasCachedData() {
    bool ret = GHSwigDllWrapperPINVOKE.CGroupDouble2D_HasCachedData(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Creates the native object first, then chains to the internal constructor with ownership true,
  /// so this wrapper deletes the object when disposed. The pending-exception check runs only after
  /// that chaining has finished. A null axis argument is sent as a zero pointer.
  /// </summary>
  public CGroupDouble2D(string groupPath, DataFormat dataFormat, string groupLabel, string config, string dataSource, CAxisBase primaryAxis, CAxisBase secondaryAxis, string dataFileNameOverride) : this(GHSwigDllWrapperPINVOKE.new_CGroupDouble2D__SWIG_0(groupPath, (int)dataFormat, groupLabel, config, dataSource, CAxisBase.getCPtr(primaryAxis), CAxisBase.getCPtr(secondaryAxis), dataFileNameOverride), true) {
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Same as the constructor above without dataFileNameOverride, which is left to the native
  /// overload.
  /// </summary>
  public CGroupDouble2D(string groupPath, DataFormat dataFormat, string groupLabel, string config, string dataSource, CAxisBase primaryAxis, CAxisBase secondaryAxis) : this(GHSwigDllWrapperPINVOKE.new_CGroupDouble2D__SWIG_1(groupPath, (int)dataFormat, groupLabel, config, dataSource, CAxisBase.getCPtr(primaryAxis), CAxisBase.getCPtr(secondaryAxis)), true) {
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Identifies the group by a numeric groupNumber instead of a path string; all other arguments
  /// are marshalled the same way.
  /// </summary>
  public CGroupDouble2D(uint groupNumber, DataFormat dataFormat, string groupLabel, string config, string dataSource, CAxisBase primaryAxis, CAxisBase secondaryAxis) : this(GHSwigDllWrapperPINVOKE.new_CGroupDouble2D__SWIG_2(groupNumber, (int)dataFormat, groupLabel, config, dataSource, CAxisBase.getCPtr(primaryAxis), CAxisBase.getCPtr(secondaryAxis)), true) {
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// The comparison is done natively on the two handles. This overload takes CGroupDouble2D and
  /// does not override object.Equals, so collections that call object.Equals will not reach it.
  /// </summary>
  public bool Equals(CGroupDouble2D value) {
    bool ret = GHSwigDllWrapperPINVOKE.CGroupDouble2D_Equals(swigCPtr, CGroupDouble2D.getCPtr(value));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public void AddPointsAllSeries(VectorOfVectorOfVectorOfDouble data) {
    // Only the handle of data is passed, and the caller's wrapper is left as it is.
    GHSwigDllWrapperPINVOKE.CGroupDouble2D_AddPointsAllSeries(swigCPtr, VectorOfVectorOfVectorOfDouble.getCPtr(data));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public void AddPointAllSeries(SWIGTYPE_p_std__vectorT_std__pairT_double_const_pconst_double_const_pconst_t_t input) {
    // The input wrapper is opaque here and is sent by its handle through its own getCPtr.
    GHSwigDllWrapperPINVOKE.CGroupDouble2D_AddPointAllSeries__SWIG_0(swigCPtr, SWIGTYPE_p_std__vectorT_std__pairT_double_const_pconst_double_const_pconst_t_t.getCPtr(input));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public void AddPointAllSeries(VectorOfVectorOfDouble data) {
    // Overload taking a two-level vector, passed by handle like AddPointsAllSeries.
    GHSwigDllWrapperPINVOKE.CGroupDouble2D_AddPointAllSeries__SWIG_1(swigCPtr, VectorOfVectorOfDouble.getCPtr(data));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public override void AddSeries(ISeries series, NameCollisionBehaviour nameCollisionBehaviour) {
    // nameCollisionBehaviour is sent as its int value; the overload below leaves that choice to
    // the native side.
    GHSwigDllWrapperPINVOKE.CGroupDouble2D_AddSeries__SWIG_0(swigCPtr, ISeries.getCPtr(series), (int)nameCollisionBehaviour);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public override void AddSeries(ISeries series) {
    GHSwigDllWrapperPINVOKE.CGroupDouble2D_AddSeries__SWIG_1(swigCPtr, ISeries.getCPtr(series));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public VectorOfVectorOfVectorOfDouble GetUltimateLoads(StatsLookupType lookupType) {
    // Unlike most vector-returning methods in this class, this wrapper is built with ownership
    // false, so disposing it does not delete the native three-level vector.
    VectorOfVectorOfVectorOfDouble ret = new VectorOfVectorOfVectorOfDouble(GHSwigDllWrapperPINVOKE.CGroupDouble2D_GetUltimateLoads__SWIG_0(swigCPtr, (int)lookupType), false);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public VectorOfVectorOfVectorOfDouble GetUltimateLoads() {
    // Same non-owning wrapper, using the native overload without lookupType.
    VectorOfVectorOfVectorOfDouble ret = new VectorOfVectorOfVectorOfDouble(GHSwigDllWrapperPINVOKE.CGroupDouble2D_GetUltimateLoads__SWIG_1(swigCPtr), false);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public double GetUltimateLoad(uint seriesIndex, uint labelIndex, Extremum extremum, StatsLookupType lookupType) {
    // The indices are passed as uint without managed range checks. Any native rejection of an
    // out-of-range index reaches the caller through the pending-exception check.
    double ret = GHSwigDllWrapperPINVOKE.CGroupDouble2D_GetUltimateLoad__SWIG_0(swigCPtr, seriesIndex, labelIndex, (int)extremum, (int)lookupType);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public double GetUltimateLoad(uint seriesIndex, uint labelIndex, Extremum extremum) {
    // Omits lookupType, leaving it to the native overload.
    double ret = GHSwigDllWrapperPINVOKE.CGroupDouble2D_GetUltimateLoad__SWIG_1(swigCPtr, seriesIndex, labelIndex, (int)extremum);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public SWIGTYPE_p_std__pairT_double_double_t GetMinAndMaxValues(uint seriesIndex, uint labelIndex, StatsLookupType lookupType) {
    // The pair comes back as an opaque owning wrapper; this class does not expose its two doubles
    // directly.
    SWIGTYPE_p_std__pairT_double_double_t ret = new SWIGTYPE_p_std__pairT_double_double_t(GHSwigDllWrapperPINVOKE.CGroupDouble2D_GetMinAndMaxValues__SWIG_0(swigCPtr, seriesIndex, labelIndex, (int)lookupType), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public SWIGTYPE_p_std__pairT_double_double_t GetMinAndMaxValues(uint seriesIndex, uint labelIndex) {
    SWIGTYPE_p_std__pairT_double_double_t ret = new SWIGTYPE_p_std__pairT_double_double_t(GHSwigDllWrapperPINVOKE.CGroupDouble2D_GetMinAndMaxValues__SWIG_1(swigCPtr, seriesIndex, labelIndex), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public double GetMean(uint seriesIndex, uint labelIndex, StatsLookupType lookupType) {
    // Single mean for one series and label index, with lookupType sent as int.
    double ret = GHSwigDllWrapperPINVOKE.CGroupDouble2D_GetMean__SWIG_0(swigCPtr, seriesIndex, labelIndex, (int)lookupType);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public double GetMean(uint seriesIndex, uint labelIndex) {
    double ret = GHSwigDllWrapperPINVOKE.CGroupDouble2D_GetMean__SWIG_1(swigCPtr, seriesIndex, labelIndex);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public bool HasSpecificSecondaryAxisValueDataCachedForAllSeries(uint secondaryAxisValueIndex) {
    // Takes an index along the secondary axis rather than the secondary axis value itself.
    bool ret = GHSwigDllWrapperPINVOKE.CGroupDouble2D_HasSpecificSecondaryAxisValueDataCachedForAllSeries(swigCPtr, secondaryAxisValueIndex);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public VectorOfVectorOfDouble GetUltimateLoads(uint secondaryAxisValueIndex, StatsLookupType lookupType) {
    // Restricting to one secondaryAxisValueIndex drops one level of nesting compared with
    // GetUltimateLoads(lookupType): a two-level vector instead of three. This result is wrapped as
    // owning.
    VectorOfVectorOfDouble ret = new VectorOfVectorOfDouble(GHSwigDllWrapperPINVOKE.CGroupDouble2D_GetUltimateLoads__SWIG_2(swigCPtr, secondaryAxisValueIndex, (int)lookupType), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public VectorOfVectorOfDouble GetUltimateLoads(uint secondaryAxisValueIndex) {
    VectorOfVectorOfDouble ret = new VectorOfVectorOfDouble(GHSwigDllWrapperPINVOKE.CGroupDouble2D_GetUltimateLoads__SWIG_3(swigCPtr, secondaryAxisValueIndex), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public VectorOfVectorOfDouble GetMinTimes(StatsLookupType lookupType) {
    // Two-level owning result, one level for each of the first two indices.
    VectorOfVectorOfDouble ret = new VectorOfVectorOfDouble(GHSwigDllWrapperPINVOKE.CGroupDouble2D_GetMinTimes__SWIG_0(swigCPtr, (int)lookupType), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public VectorOfVectorOfDouble GetMinTimes() {
    VectorOfVectorOfDouble ret = new VectorOfVectorOfDouble(GHSwigDllWrapperPINVOKE.CGroupDouble2D_GetMinTimes__SWIG_1(swigCPtr), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public VectorOfDouble GetMinTimes(uint secondaryAxisValueIndex, StatsLookupType lookupType) {
    // Adding secondaryAxisValueIndex narrows the result to a flat VectorOfDouble. For example,
    // GetMinTimes(2, t) gives one list where GetMinTimes(t) gives a list of lists.
    VectorOfDouble ret = new VectorOfDouble(GHSwigDllWrapperPINVOKE.CGroupDouble2D_GetMinTimes__SWIG_2(swigCPtr, secondaryAxisValueIndex, (int)lookupType), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public VectorOfDouble GetMinTimes(uint secondaryAxisValueIndex) {
    VectorOfDouble ret = new VectorOfDouble(GHSwigDllWrapperPINVOKE.CGroupDouble2D_GetMinTimes__SWIG_3(swigCPtr, secondaryAxisValueIndex), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public VectorOfVectorOfDouble GetMaxTimes(StatsLookupType lookupType) {
    // Mirrors GetMinTimes in shape and ownership, calling the native max-times entry points.
    VectorOfVectorOfDouble ret = new VectorOfVectorOfDouble(GHSwigDllWrapperPINVOKE.CGroupDouble2D_GetMaxTimes__SWIG_0(swigCPtr, (int)lookupType), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public VectorOfVectorOfDouble GetMaxTimes() {
    VectorOfVectorOfDouble ret = new VectorOfVectorOfDouble(GHSwigDllWrapperPINVOKE.CGroupDouble2D_GetMaxTimes__SWIG_1(swigCPtr), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public VectorOfDouble GetMaxTimes(uint secondaryAxisValueIndex, StatsLookupType lookupType) {
    // Flat per-index variant, mirroring GetMinTimes(uint, StatsLookupType).
    VectorOfDouble ret = new VectorOfDouble(GHSwigDllWrapperPINVOKE.CGroupDouble2D_GetMaxTimes__SWIG_2(swigCPtr, secondaryAxisValueIndex, (int)lookupType), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public VectorOfDouble GetMaxTimes(uint secondaryAxisValueIndex) {
    VectorOfDouble ret = new VectorOfDouble(GHSwigDllWrapperPINVOKE.CGroupDouble2D_GetMaxTimes__SWIG_3(swigCPtr, secondaryAxisValueIndex), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public VectorOfVectorOfDouble GetMeans(StatsLookupType lookupType) {
    // Mirrors the GetMinTimes shapes: two levels for the whole group, one level when an index is
    // given.
    VectorOfVectorOfDouble ret = new VectorOfVectorOfDouble(GHSwigDllWrapperPINVOKE.CGroupDouble2D_GetMeans__SWIG_0(swigCPtr, (int)lookupType), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public VectorOfVectorOfDouble GetMeans() {
    VectorOfVectorOfDouble ret = new VectorOfVectorOfDouble(GHSwigDllWrapperPINVOKE.CGroupDouble2D_GetMeans__SWIG_1(swigCPtr), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public VectorOfDouble GetMeans(uint secondaryAxisValueIndex, StatsLookupType lookupType) {
    // Flat result for a single secondary axis value index.
    VectorOfDouble ret = new VectorOfDouble(GHSwigDllWrapperPINVOKE.CGroupDouble2D_GetMeans__SWIG_2(swigCPtr, secondaryAxisValueIndex, (int)lookupType), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public VectorOfDouble GetMeans(uint secondaryAxisValueIndex) {
    VectorOfDouble ret = new VectorOfDouble(GHSwigDllWrapperPINVOKE.CGroupDouble2D_GetMeans__SWIG_3(swigCPtr, secondaryAxisValueIndex), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Declared virtual rather than override, so this class introduces it and subclasses may replace
  /// it.
  /// </summary>
  public virtual bool IsSymmetric() {
    bool ret = GHSwigDllWrapperPINVOKE.CGroupDouble2D_IsSymmetric(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override PersistedDataState GetPersistedDataState() {
    // The native int is cast straight to PersistedDataState with no range check, so a number
    // outside the enum's named members comes back as an unnamed enum value.
    PersistedDataState ret = (PersistedDataState)GHSwigDllWrapperPINVOKE.CGroupDouble2D_GetPersistedDataState(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

}
