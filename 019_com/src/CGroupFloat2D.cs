/*
 * Wraps a native two-dimensional float group object so managed code can create it, add float
 * points and series, query its axes and series, and read per-series statistics such as extremes,
 * means, the times at which extremes occur and persisted-data state. Every public method forwards
 * the wrapped pointer and its arguments to an entry point on GHSwigDllWrapperPINVOKE. It then
 * checks the shared pending-exception slot, rethrows any recorded error, and otherwise wraps the
 * returned pointer or value in a managed type. The public constructors first create the native
 * object and then chain to the internal constructor, which takes ownership. Dispose frees the
 * native object only while this wrapper still owns it, then hands off to the base class.
 */
using System;
using System.Runtime.InteropServices;

/// <summary>
/// Holds two views of the same native object: the base class keeps an upcast pointer, and this
/// class keeps its own pointer so the CGroupFloat2D-specific entry points get the derived type.
/// </summary>
public class CGroupFloat2D : CGroupBaseFloat {
  /// <summary>
  /// Derived-type pointer passed as the first argument of every call below; it is reset to a zero
  /// handle once disposed.
  /// </summary>
  private HandleRef swigCPtr;
  /// <summary>
  /// Tracks whether this wrapper must delete the native object, separately from the base class's
  /// own ownership flag.
  /// </summary>
  private bool swigCMemOwnDerived;

  /// <summary>
  /// The base receives the upcast pointer with ownership always set to true, while cMemoryOwn only
  /// controls whether this class's Dispose calls delete_CGroupFloat2D.
  /// </summary>
  internal CGroupFloat2D(IntPtr cPtr, bool cMemoryOwn) : base(GHSwigDllWrapperPINVOKE.CGroupFloat2D_SWIGSmartPtrUpcast(cPtr), true) {
    swigCMemOwnDerived = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// A null wrapper maps to a zero handle, so native entry points receive a null pointer instead of
  /// the managed code throwing.
  /// </summary>
  internal static HandleRef getCPtr(CGroupFloat2D obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// Locking on the instance serialises concurrent Dispose calls on the same wrapper.
  /// </summary>
  protected override void Dispose(bool disposing) {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        // The flag is cleared before the delete, so a repeated Dispose can never delete the same
        // native object twice.
        if (swigCMemOwnDerived) {
          swigCMemOwnDerived = false;
          GHSwigDllWrapperPINVOKE.delete_CGroupFloat2D(swigCPtr);
        }
        // Zeroing the handle makes later Dispose calls skip this block, while base.Dispose still
        // runs each time to release the base pointer.
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      base.Dispose(disposing);
    }
  }

  public override ISeries GetSingleSeries(string seriesNameRequested) {
    // The native series pointer is wrapped by WrapSeriesDeleteOnDispose, so the wrapper frees it
    // on dispose; the wrapping happens before the pending-exception check, so a failed call
    // discards an already built wrapper.
    ISeries ret = GHSwigDllWrapperPINVOKE.WrapSeriesDeleteOnDispose(GHSwigDllWrapperPINVOKE.CGroupFloat2D_GetSingleSeries(swigCPtr, seriesNameRequested));
// The native layer records an error in SWIGPendingException instead of unwinding through the
// interop boundary, so this check after the call is what turns it into a managed exception;
// removing it would silently return a meaningless result.
if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override VectorOfISeries GetAllSeries(bool excludeNull) {
    // The returned vector is marked as owning its native storage, so disposing it releases that
    // storage.
    VectorOfISeries ret = new VectorOfISeries(GHSwigDllWrapperPINVOKE.CGroupFloat2D_GetAllSeries__SWIG_0(swigCPtr, excludeNull), true);
if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Without excludeNull, the native overload applies its own default for null series.
  /// </summary>
  public override VectorOfISeries GetAllSeries() {
    VectorOfISeries ret = new VectorOfISeries(GHSwigDllWrapperPINVOKE.CGroupFloat2D_GetAllSeries__SWIG_1(swigCPtr), true);
if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override VectorOfISeries GetMultipleSeries(VectorOfString seriesNamesRequested) {
    // A null name list becomes a zero pointer through VectorOfString.getCPtr and is passed on as
    // such.
    VectorOfISeries ret = new VectorOfISeries(GHSwigDllWrapperPINVOKE.CGroupFloat2D_GetMultipleSeries(swigCPtr, VectorOfString.getCPtr(seriesNamesRequested)), true);
if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override ISeries GetFirstSeries(bool excludeNull) {
    // Same wrapping and ownership as GetSingleSeries; excludeNull is forwarded unchanged.
    ISeries ret = GHSwigDllWrapperPINVOKE.WrapSeriesDeleteOnDispose(GHSwigDllWrapperPINVOKE.CGroupFloat2D_GetFirstSeries__SWIG_0(swigCPtr, excludeNull));
if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override ISeries GetFirstSeries() {
    ISeries ret = GHSwigDllWrapperPINVOKE.WrapSeriesDeleteOnDispose(GHSwigDllWrapperPINVOKE.CGroupFloat2D_GetFirstSeries__SWIG_1(swigCPtr));
if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override uint GetSeriesCount() {
    // The count comes back as a native unsigned value with no managed caching, so each call
    // queries the native object again.
    uint ret = GHSwigDllWrapperPINVOKE.CGroupFloat2D_GetSeriesCount(swigCPtr);
if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override bool IsPreview() {
    bool ret = GHSwigDllWrapperPINVOKE.CGroupFloat2D_IsPreview(swigCPtr);
if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override bool IsLabelledAxis(AxisIdentifier identifier) {
    // The enum is passed as its int value, so the native side must use the same numbering for
    // AxisIdentifier.
    bool ret = GHSwigDllWrapperPINVOKE.CGroupFloat2D_IsLabelledAxis(swigCPtr, (int)identifier);
if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override CLabelledValueAxis GetLabelledValueAxis(AxisIdentifier identifier, bool throwIfNotFound) {
    IntPtr cPtr = GHSwigDllWrapperPINVOKE.CGroupFloat2D_GetLabelledValueAxis__SWIG_0(swigCPtr, (int)identifier, throwIfNotFound);
    // A zero pointer becomes null rather than a wrapper; a non-zero one is wrapped as owning, so
    // the caller should dispose the returned axis.
    CLabelledValueAxis ret = (cPtr == IntPtr.Zero) ? null : new CLabelledValueAxis(cPtr, true);
if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override CLabelledValueAxis GetLabelledValueAxis(AxisIdentifier identifier) {
    IntPtr cPtr = GHSwigDllWrapperPINVOKE.CGroupFloat2D_GetLabelledValueAxis__SWIG_1(swigCPtr, (int)identifier);
    // Same null-or-owning wrapping as the overload above, but throwIfNotFound is left to the
    // native default.
    CLabelledValueAxis ret = (cPtr == IntPtr.Zero) ? null : new CLabelledValueAxis(cPtr, true);
if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override CAxisBase GetAxis(AxisIdentifier identifier, bool throwIfNotFound) {
    IntPtr cPtr = GHSwigDllWrapperPINVOKE.CGroupFloat2D_GetAxis__SWIG_0(swigCPtr, (int)identifier, throwIfNotFound);
    // Axis pointers are wrapped as the general CAxisBase type and marked as owning; a zero pointer
    // yields null.
    CAxisBase ret = (cPtr == IntPtr.Zero) ? null : new CAxisBase(cPtr, true);
if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override CAxisBase GetAxis(AxisIdentifier identifier) {
    IntPtr cPtr = GHSwigDllWrapperPINVOKE.CGroupFloat2D_GetAxis__SWIG_1(swigCPtr, (int)identifier);
    CAxisBase ret = (cPtr == IntPtr.Zero) ? null : new CAxisBase(cPtr, true);
if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override uint GetAxisValueCount(AxisIdentifier identifier) {
    // The axis is chosen by the int value of identifier, as in the other axis lookups.
    uint ret = GHSwigDllWrapperPINVOKE.CGroupFloat2D_GetAxisValueCount(swigCPtr, (int)identifier);
if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override CLabelledStringAxis GetLabelledStringAxis(AxisIdentifier identifier, bool throwIfNotFound) {
    IntPtr cPtr = GHSwigDllWrapperPINVOKE.CGroupFloat2D_GetLabelledStringAxis__SWIG_0(swigCPtr, (int)identifier, throwIfNotFound);
    // Mirrors GetLabelledValueAxis for string-labelled axes: a zero pointer gives null, otherwise
    // an owning wrapper.
    CLabelledStringAxis ret = (cPtr == IntPtr.Zero) ? null : new CLabelledStringAxis(cPtr, true);
if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override CLabelledStringAxis GetLabelledStringAxis(AxisIdentifier identifier) {
    IntPtr cPtr = GHSwigDllWrapperPINVOKE.CGroupFloat2D_GetLabelledStringAxis__SWIG_1(swigCPtr, (int)identifier);
    CLabelledStringAxis ret = (cPtr == IntPtr.Zero) ? null : new CLabelledStringAxis(cPtr, true);
if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override bool IsSerialised() {
    // The native answer is returned directly after the exception check.
    bool ret = GHSwigDllWrapperPINVOKE.CGroupFloat2D_IsSerialised(swigCPtr);
if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override bool HasCachedData() {
    bool ret = GHSwigDllWrapperPINVOKE.CGroupFloat2D_HasCachedData(swigCPtr);
if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The native object is built before the chained constructor runs, and the exception check
  /// happens only after that chain has wrapped the result with ownership set to true; null axes are
  /// passed as zero pointers.
  /// </summary>
  public CGroupFloat2D(string groupPath, DataFormat dataFormat, string groupLabel, string config, string dataSource, CAxisBase primaryAxis, CAxisBase secondaryAxis, string dataFileNameOverride) : this(GHSwigDllWrapperPINVOKE.new_CGroupFloat2D__SWIG_0(groupPath, (int)dataFormat, groupLabel, config, dataSource, CAxisBase.getCPtr(primaryAxis), CAxisBase.getCPtr(secondaryAxis), dataFileNameOverride), true) {
if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Same as the overload above but without dataFileNameOverride, leaving that choice to the native
  /// constructor.
  /// </summary>
  public CGroupFloat2D(string groupPath, DataFormat dataFormat, string groupLabel, string config, string dataSource, CAxisBase primaryAxis, CAxisBase secondaryAxis) : this(GHSwigDllWrapperPINVOKE.new_CGroupFloat2D__SWIG_1(groupPath, (int)dataFormat, groupLabel, config, dataSource, CAxisBase.getCPtr(primaryAxis), CAxisBase.getCPtr(secondaryAxis)), true) {
if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Identifies the group by a number instead of a path string; the remaining arguments are
  /// forwarded as in the other constructors.
  /// </summary>
  public CGroupFloat2D(uint groupNumber, DataFormat dataFormat, string groupLabel, string config, string dataSource, CAxisBase primaryAxis, CAxisBase secondaryAxis) : this(GHSwigDllWrapperPINVOKE.new_CGroupFloat2D__SWIG_2(groupNumber, (int)dataFormat, groupLabel, config, dataSource, CAxisBase.getCPtr(primaryAxis), CAxisBase.getCPtr(secondaryAxis)), true) {
if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// This is an overload, not an override of object.Equals, so Equals(object) and the == operator
  /// keep reference semantics; the comparison itself happens natively, and a null argument is sent
  /// as a zero pointer.
  /// </summary>
  public bool Equals(CGroupFloat2D value) {
    bool ret = GHSwigDllWrapperPINVOKE.CGroupFloat2D_Equals(swigCPtr, CGroupFloat2D.getCPtr(value));
if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public void AddPointsAllSeries(VectorOfVectorOfVectorOfFloat data) {
    // The three-level nested vector is passed by handle, so the native side reads the caller's
    // vector directly; a null argument becomes a zero pointer.
    GHSwigDllWrapperPINVOKE.CGroupFloat2D_AddPointsAllSeries(swigCPtr, VectorOfVectorOfVectorOfFloat.getCPtr(data));
if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public void AddPointAllSeries(SWIGTYPE_p_std__vectorT_std__pairT_float_const_pconst_float_const_pconst_t_t input) {
    // The argument is passed by its raw handle through its own getCPtr, like every other wrapped
    // type here.
    GHSwigDllWrapperPINVOKE.CGroupFloat2D_AddPointAllSeries__SWIG_0(swigCPtr, SWIGTYPE_p_std__vectorT_std__pairT_float_const_pconst_float_const_pconst_t_t.getCPtr(input));
if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public void AddPointAllSeries(VectorOfVectorOfFloat data) {
    // Two-level form of the point data, passed by handle like the other AddPoint overloads.
    GHSwigDllWrapperPINVOKE.CGroupFloat2D_AddPointAllSeries__SWIG_1(swigCPtr, VectorOfVectorOfFloat.getCPtr(data));
if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public override void AddSeries(ISeries series, NameCollisionBehaviour nameCollisionBehaviour) {
    // The collision rule is passed as its int value; the overload below omits it and relies on the
    // native default.
    GHSwigDllWrapperPINVOKE.CGroupFloat2D_AddSeries__SWIG_0(swigCPtr, ISeries.getCPtr(series), (int)nameCollisionBehaviour);
if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public override void AddSeries(ISeries series) {
    GHSwigDllWrapperPINVOKE.CGroupFloat2D_AddSeries__SWIG_1(swigCPtr, ISeries.getCPtr(series));
if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public VectorOfVectorOfVectorOfFloat GetUltimateLoads(StatsLookupType lookupType) {
    // Unlike most results here, this vector is wrapped with ownership false, so disposing it does
    // not free the native storage; the caller should not dispose it expecting that memory to be
    // released.
    VectorOfVectorOfVectorOfFloat ret = new VectorOfVectorOfVectorOfFloat(GHSwigDllWrapperPINVOKE.CGroupFloat2D_GetUltimateLoads__SWIG_0(swigCPtr, (int)lookupType), false);
if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public VectorOfVectorOfVectorOfFloat GetUltimateLoads() {
    // Also non-owning, as in the overload above; lookupType takes the native default.
    VectorOfVectorOfVectorOfFloat ret = new VectorOfVectorOfVectorOfFloat(GHSwigDllWrapperPINVOKE.CGroupFloat2D_GetUltimateLoads__SWIG_1(swigCPtr), false);
if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public float GetUltimateLoad(uint seriesIndex, uint labelIndex, Extremum extremum, StatsLookupType lookupType) {
    // seriesIndex and labelIndex are unsigned and forwarded unchecked, so out-of-range values are
    // handled, or reported through the pending exception, by the native side.
    float ret = GHSwigDllWrapperPINVOKE.CGroupFloat2D_GetUltimateLoad__SWIG_0(swigCPtr, seriesIndex, labelIndex, (int)extremum, (int)lookupType);
if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public float GetUltimateLoad(uint seriesIndex, uint labelIndex, Extremum extremum) {
    // Same lookup with lookupType left to the native default.
    float ret = GHSwigDllWrapperPINVOKE.CGroupFloat2D_GetUltimateLoad__SWIG_1(swigCPtr, seriesIndex, labelIndex, (int)extremum);
if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public SWIGTYPE_p_std__pairT_float_float_t GetMinAndMaxValues(uint seriesIndex, uint labelIndex, StatsLookupType lookupType) {
    // The pair is returned as an opaque owning handle; its two floats are not exposed as managed
    // values by this method.
    SWIGTYPE_p_std__pairT_float_float_t ret = new SWIGTYPE_p_std__pairT_float_float_t(GHSwigDllWrapperPINVOKE.CGroupFloat2D_GetMinAndMaxValues__SWIG_0(swigCPtr, seriesIndex, labelIndex, (int)lookupType), true);
if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public SWIGTYPE_p_std__pairT_float_float_t GetMinAndMaxValues(uint seriesIndex, uint labelIndex) {
    SWIGTYPE_p_std__pairT_float_float_t ret = new SWIGTYPE_p_std__pairT_float_float_t(GHSwigDllWrapperPINVOKE.CGroupFloat2D_GetMinAndMaxValues__SWIG_1(swigCPtr, seriesIndex, labelIndex), true);
if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public double GetMean(uint seriesIndex, uint labelIndex, StatsLookupType lookupType) {
    // The mean is returned as a double even though the stored points are floats.
    double ret = GHSwigDllWrapperPINVOKE.CGroupFloat2D_GetMean__SWIG_0(swigCPtr, seriesIndex, labelIndex, (int)lookupType);
if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public double GetMean(uint seriesIndex, uint labelIndex) {
    double ret = GHSwigDllWrapperPINVOKE.CGroupFloat2D_GetMean__SWIG_1(swigCPtr, seriesIndex, labelIndex);
if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public bool HasSpecificSecondaryAxisValueDataCachedForAllSeries(uint secondaryAxisValueIndex) {
    // Reports, for one index along the secondary axis, whether every series has cached data.
    bool ret = GHSwigDllWrapperPINVOKE.CGroupFloat2D_HasSpecificSecondaryAxisValueDataCachedForAllSeries(swigCPtr, secondaryAxisValueIndex);
if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public VectorOfVectorOfFloat GetUltimateLoads(uint secondaryAxisValueIndex, StatsLookupType lookupType) {
    // Per-secondary-index results are wrapped as owning, unlike the whole-group GetUltimateLoads
    // overloads, which are not.
    VectorOfVectorOfFloat ret = new VectorOfVectorOfFloat(GHSwigDllWrapperPINVOKE.CGroupFloat2D_GetUltimateLoads__SWIG_2(swigCPtr, secondaryAxisValueIndex, (int)lookupType), true);
if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public VectorOfVectorOfFloat GetUltimateLoads(uint secondaryAxisValueIndex) {
    VectorOfVectorOfFloat ret = new VectorOfVectorOfFloat(GHSwigDllWrapperPINVOKE.CGroupFloat2D_GetUltimateLoads__SWIG_3(swigCPtr, secondaryAxisValueIndex), true);
if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public VectorOfVectorOfDouble GetMinTimes(StatsLookupType lookupType) {
    // Whole-group times come back as a nested double vector that owns its storage; the per-index
    // overloads below return a single-level vector.
    VectorOfVectorOfDouble ret = new VectorOfVectorOfDouble(GHSwigDllWrapperPINVOKE.CGroupFloat2D_GetMinTimes__SWIG_0(swigCPtr, (int)lookupType), true);
if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public VectorOfVectorOfDouble GetMinTimes() {
    VectorOfVectorOfDouble ret = new VectorOfVectorOfDouble(GHSwigDllWrapperPINVOKE.CGroupFloat2D_GetMinTimes__SWIG_1(swigCPtr), true);
if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public VectorOfDouble GetMinTimes(uint secondaryAxisValueIndex, StatsLookupType lookupType) {
    // Restricts the result to one secondary-axis index, which drops one nesting level compared
    // with the overloads above.
    VectorOfDouble ret = new VectorOfDouble(GHSwigDllWrapperPINVOKE.CGroupFloat2D_GetMinTimes__SWIG_2(swigCPtr, secondaryAxisValueIndex, (int)lookupType), true);
if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public VectorOfDouble GetMinTimes(uint secondaryAxisValueIndex) {
    VectorOfDouble ret = new VectorOfDouble(GHSwigDllWrapperPINVOKE.CGroupFloat2D_GetMinTimes__SWIG_3(swigCPtr, secondaryAxisValueIndex), true);
if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public VectorOfVectorOfDouble GetMaxTimes(StatsLookupType lookupType) {
    // GetMaxTimes follows the same four-overload shape and ownership as GetMinTimes.
    VectorOfVectorOfDouble ret = new VectorOfVectorOfDouble(GHSwigDllWrapperPINVOKE.CGroupFloat2D_GetMaxTimes__SWIG_0(swigCPtr, (int)lookupType), true);
if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public VectorOfVectorOfDouble GetMaxTimes() {
    VectorOfVectorOfDouble ret = new VectorOfVectorOfDouble(GHSwigDllWrapperPINVOKE.CGroupFloat2D_GetMaxTimes__SWIG_1(swigCPtr), true);
if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public VectorOfDouble GetMaxTimes(uint secondaryAxisValueIndex, StatsLookupType lookupType) {
    VectorOfDouble ret = new VectorOfDouble(GHSwigDllWrapperPINVOKE.CGroupFloat2D_GetMaxTimes__SWIG_2(swigCPtr, secondaryAxisValueIndex, (int)lookupType), true);
if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public VectorOfDouble GetMaxTimes(uint secondaryAxisValueIndex) {
    VectorOfDouble ret = new VectorOfDouble(GHSwigDllWrapperPINVOKE.CGroupFloat2D_GetMaxTimes__SWIG_3(swigCPtr, secondaryAxisValueIndex), true);
if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public VectorOfVectorOfDouble GetMeans(StatsLookupType lookupType) {
    // GetMeans follows the same overload pattern; every result here is owning, whether nested or
    // single-level.
    VectorOfVectorOfDouble ret = new VectorOfVectorOfDouble(GHSwigDllWrapperPINVOKE.CGroupFloat2D_GetMeans__SWIG_0(swigCPtr, (int)lookupType), true);
if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public VectorOfVectorOfDouble GetMeans() {
    VectorOfVectorOfDouble ret = new VectorOfVectorOfDouble(GHSwigDllWrapperPINVOKE.CGroupFloat2D_GetMeans__SWIG_1(swigCPtr), true);
if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public VectorOfDouble GetMeans(uint secondaryAxisValueIndex, StatsLookupType lookupType) {
    VectorOfDouble ret = new VectorOfDouble(GHSwigDllWrapperPINVOKE.CGroupFloat2D_GetMeans__SWIG_2(swigCPtr, secondaryAxisValueIndex, (int)lookupType), true);
if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public VectorOfDouble GetMeans(uint secondaryAxisValueIndex) {
    VectorOfDouble ret = new VectorOfDouble(GHSwigDllWrapperPINVOKE.CGroupFloat2D_GetMeans__SWIG_3(swigCPtr, secondaryAxisValueIndex), true);
if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Declared virtual here, not override, so it is introduced by this class and subclasses can
  /// replace it.
  /// </summary>
  public virtual bool IsSymmetric() {
    bool ret = GHSwigDllWrapperPINVOKE.CGroupFloat2D_IsSymmetric(swigCPtr);
if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override PersistedDataState GetPersistedDataState() {
    // The native int is cast to PersistedDataState without range checking, so an unknown value
    // yields an undefined enum member rather than an exception.
    int ret = GHSwigDllWrapperPINVOKE.CGroupFloat2D_GetPersistedDataState(swigCPtr);
if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return (PersistedDataState)ret;
  }

}
