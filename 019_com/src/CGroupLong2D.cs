/*
 * Wraps a native two-dimensional group of long values so managed callers can create one, add
 * series and points, look up its axes and read statistics such as extremes, means and the times of
 * minima and maxima. Every public member forwards to a matching native entry point through the
 * handle held in swigCPtr, then checks the shared pending-exception slot and rethrows any error
 * raised on the native side. Returned native pointers come back as managed wrappers, most of them
 * marked as owning their native data, or as null when the native side hands back a zero pointer.
 * Lifetime is managed through Dispose, which frees the native object only while this wrapper still
 * owns it and then hands off to the base class.
 */
using System;
using System.Runtime.InteropServices;

/// <summary>
/// Keeps two native handles: its own pointer in swigCPtr, and an upcast pointer held by
/// CGroupBaseLong, which the base class uses for the members it implements.
/// </summary>
public class CGroupLong2D : CGroupBaseLong {
  /// <summary>
  /// Native pointer to this group. It is zero once disposed, and every forwarding call passes it
  /// unchanged.
  /// </summary>
  private HandleRef swigCPtr;
  /// <summary>
  /// True while this wrapper must delete the native group. It is kept apart from the base class's
  /// ownership flag because the base always owns its own upcast pointer.
  /// </summary>
  private bool swigCMemOwnDerived;

  /// <summary>
  /// The base receives the pointer from the upcast call together with ownership true, while this
  /// class keeps the original pointer with the caller's cMemoryOwn. Wrapping a borrowed pointer
  /// (cMemoryOwn false) therefore never deletes the group here, though the base still releases its
  /// upcast pointer.
  /// </summary>
  internal CGroupLong2D(IntPtr cPtr, bool cMemoryOwn) : base(GHSwigDllWrapperPINVOKE.CGroupLong2D_SWIGSmartPtrUpcast(cPtr), true) {
    swigCMemOwnDerived = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// Lets callers pass a null CGroupLong2D to native code as a zero handle instead of dereferencing
  /// it. Equals relies on this to accept a null argument.
  /// </summary>
  internal static HandleRef getCPtr(CGroupLong2D obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// Locks on the instance so two threads disposing together cannot both reach the native delete.
  /// </summary>
  protected override void Dispose(bool disposing) {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwnDerived) {
          // The flag is cleared before the delete, so a repeated Dispose, even one reached during
          // the delete, cannot free the same native object twice.
          swigCMemOwnDerived = false;
          GHSwigDllWrapperPINVOKE.delete_CGroupLong2D(swigCPtr);
        }
        // Zeroing the handle makes later Dispose calls skip the native branch. Methods called
        // after disposal will pass a zero pointer to native code.
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      // Runs even when the handle was already zero, so the base always gets the chance to release
      // its own upcast pointer.
      base.Dispose(disposing);
    }
  }

  /// <summary>
  /// The raw series pointer is handed to WrapSeriesDeleteOnDispose rather than wrapped directly, so
  /// the concrete ISeries type returned is chosen there.
  /// </summary>
  public override ISeries GetSingleSeries(string seriesNameRequested) {
    ISeries ret = GHSwigDllWrapperPINVOKE.WrapSeriesDeleteOnDispose(GHSwigDllWrapperPINVOKE.CGroupLong2D_GetSingleSeries(swigCPtr, seriesNameRequested));
// Native errors do not unwind through the call. They are stored in a pending slot, and the check
// right after each call turns them into a managed exception before the result is returned.
if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The vector wrapper is built with ownership true, so the caller disposes the native vector. The
  /// wrapper is created before the pending-exception check runs.
  /// </summary>
  public override VectorOfISeries GetAllSeries(bool excludeNull) {
    VectorOfISeries ret = new VectorOfISeries(GHSwigDllWrapperPINVOKE.CGroupLong2D_GetAllSeries__SWIG_0(swigCPtr, excludeNull), true);
if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Uses a separate native entry point that takes no excludeNull flag, so no default for it is
  /// chosen in this class.
  /// </summary>
  public override VectorOfISeries GetAllSeries() {
    VectorOfISeries ret = new VectorOfISeries(GHSwigDllWrapperPINVOKE.CGroupLong2D_GetAllSeries__SWIG_1(swigCPtr), true);
if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// A null name list reaches native code as a zero handle through VectorOfString.getCPtr.
  /// </summary>
  public override VectorOfISeries GetMultipleSeries(VectorOfString seriesNamesRequested) {
    VectorOfISeries ret = new VectorOfISeries(GHSwigDllWrapperPINVOKE.CGroupLong2D_GetMultipleSeries(swigCPtr, VectorOfString.getCPtr(seriesNamesRequested)), true);
if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override ISeries GetFirstSeries(bool excludeNull) {
    ISeries ret = GHSwigDllWrapperPINVOKE.WrapSeriesDeleteOnDispose(GHSwigDllWrapperPINVOKE.CGroupLong2D_GetFirstSeries__SWIG_0(swigCPtr, excludeNull));
if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override ISeries GetFirstSeries() {
    ISeries ret = GHSwigDllWrapperPINVOKE.WrapSeriesDeleteOnDispose(GHSwigDllWrapperPINVOKE.CGroupLong2D_GetFirstSeries__SWIG_1(swigCPtr));
if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Returns the native count unchanged as an unsigned value.
  /// </summary>
  public override uint GetSeriesCount() {
    uint ret = GHSwigDllWrapperPINVOKE.CGroupLong2D_GetSeriesCount(swigCPtr);
if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override bool IsPreview() {
    bool ret = GHSwigDllWrapperPINVOKE.CGroupLong2D_IsPreview(swigCPtr);
if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The enum is passed to native code as its underlying int value. The same cast is used for every
  /// AxisIdentifier, StatsLookupType, Extremum, DataFormat and NameCollisionBehaviour argument
  /// below.
  /// </summary>
  public override bool IsLabelledAxis(AxisIdentifier identifier) {
    bool ret = GHSwigDllWrapperPINVOKE.CGroupLong2D_IsLabelledAxis(swigCPtr, (int)identifier);
if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// With throwIfNotFound false, a missing axis can come back as a zero pointer, which the next
  /// line turns into null.
  /// </summary>
  public override CLabelledValueAxis GetLabelledValueAxis(AxisIdentifier identifier, bool throwIfNotFound) {
    IntPtr cPtr = GHSwigDllWrapperPINVOKE.CGroupLong2D_GetLabelledValueAxis__SWIG_0(swigCPtr, (int)identifier, throwIfNotFound);
    // A non-zero result is wrapped as owning, so disposing the returned axis wrapper releases that
    // native pointer.
    CLabelledValueAxis ret = (cPtr == IntPtr.Zero) ? null : new CLabelledValueAxis(cPtr, true);
if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Calls the native entry point that takes no throwIfNotFound argument. A zero pointer still maps
  /// to null here.
  /// </summary>
  public override CLabelledValueAxis GetLabelledValueAxis(AxisIdentifier identifier) {
    IntPtr cPtr = GHSwigDllWrapperPINVOKE.CGroupLong2D_GetLabelledValueAxis__SWIG_1(swigCPtr, (int)identifier);
    CLabelledValueAxis ret = (cPtr == IntPtr.Zero) ? null : new CLabelledValueAxis(cPtr, true);
if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Returns the axis as the general CAxisBase wrapper whatever its concrete native type. The
  /// labelled getters above give the typed views.
  /// </summary>
  public override CAxisBase GetAxis(AxisIdentifier identifier, bool throwIfNotFound) {
    IntPtr cPtr = GHSwigDllWrapperPINVOKE.CGroupLong2D_GetAxis__SWIG_0(swigCPtr, (int)identifier, throwIfNotFound);
    // Same rule as the labelled getters: a zero pointer becomes null, and anything else becomes an
    // owning wrapper.
    CAxisBase ret = (cPtr == IntPtr.Zero) ? null : new CAxisBase(cPtr, true);
if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override CAxisBase GetAxis(AxisIdentifier identifier) {
    IntPtr cPtr = GHSwigDllWrapperPINVOKE.CGroupLong2D_GetAxis__SWIG_1(swigCPtr, (int)identifier);
    CAxisBase ret = (cPtr == IntPtr.Zero) ? null : new CAxisBase(cPtr, true);
if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Forwards the axis identifier and returns the native count of values for that axis.
  /// </summary>
  public override uint GetAxisValueCount(AxisIdentifier identifier) {
    uint ret = GHSwigDllWrapperPINVOKE.CGroupLong2D_GetAxisValueCount(swigCPtr, (int)identifier);
if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// A zero pointer maps to null and any other pointer to an owning string-axis wrapper, as with
  /// the value-axis getters.
  /// </summary>
  public override CLabelledStringAxis GetLabelledStringAxis(AxisIdentifier identifier, bool throwIfNotFound) {
    IntPtr cPtr = GHSwigDllWrapperPINVOKE.CGroupLong2D_GetLabelledStringAxis__SWIG_0(swigCPtr, (int)identifier, throwIfNotFound);
    CLabelledStringAxis ret = (cPtr == IntPtr.Zero) ? null : new CLabelledStringAxis(cPtr, true);
if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override CLabelledStringAxis GetLabelledStringAxis(AxisIdentifier identifier) {
    IntPtr cPtr = GHSwigDllWrapperPINVOKE.CGroupLong2D_GetLabelledStringAxis__SWIG_1(swigCPtr, (int)identifier);
    CLabelledStringAxis ret = (cPtr == IntPtr.Zero) ? null : new CLabelledStringAxis(cPtr, true);
if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Pure query forwarded to native code. Nothing is cached on the managed side, so each call reads
  /// the native state again.
  /// </summary>
  public override bool IsSerialised() {
    bool ret = GHSwigDllWrapperPINVOKE.CGroupLong2D_IsSerialised(swigCPtr);
if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Reports the native object's cached-data flag. The managed wrapper stores none of this state.
  /// </summary>
  public override bool HasCachedData() {
    bool ret = GHSwigDllWrapperPINVOKE.CGroupLong2D_HasCachedData(swigCPtr);
if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Builds the native group first and then chains to the internal constructor with ownership true,
  /// so this wrapper deletes it on Dispose. The axes are passed by handle, and a null axis becomes
  /// a zero pointer.
  /// </summary>
  public CGroupLong2D(string groupPath, DataFormat dataFormat, string groupLabel, string config, string dataSource, CAxisBase primaryAxis, CAxisBase secondaryAxis, string dataFileNameOverride) : this(GHSwigDllWrapperPINVOKE.new_CGroupLong2D__SWIG_0(groupPath, (int)dataFormat, groupLabel, config, dataSource, CAxisBase.getCPtr(primaryAxis), CAxisBase.getCPtr(secondaryAxis), dataFileNameOverride), true) {
// Runs only after the chained constructor has stored the handles, so a native construction error
// is thrown from an already-initialised wrapper.
if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Same as the previous overload but without a data file name override, using a different native
  /// entry point.
  /// </summary>
  public CGroupLong2D(string groupPath, DataFormat dataFormat, string groupLabel, string config, string dataSource, CAxisBase primaryAxis, CAxisBase secondaryAxis) : this(GHSwigDllWrapperPINVOKE.new_CGroupLong2D__SWIG_1(groupPath, (int)dataFormat, groupLabel, config, dataSource, CAxisBase.getCPtr(primaryAxis), CAxisBase.getCPtr(secondaryAxis)), true) {
if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Identifies the group by number instead of by path. The other arguments are handled as in the
  /// path-based overloads.
  /// </summary>
  public CGroupLong2D(uint groupNumber, DataFormat dataFormat, string groupLabel, string config, string dataSource, CAxisBase primaryAxis, CAxisBase secondaryAxis) : this(GHSwigDllWrapperPINVOKE.new_CGroupLong2D__SWIG_2(groupNumber, (int)dataFormat, groupLabel, config, dataSource, CAxisBase.getCPtr(primaryAxis), CAxisBase.getCPtr(secondaryAxis)), true) {
if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Comparison happens in native code on the two pointers, so the result reflects native equality,
  /// not managed reference identity. A null argument is sent as a zero handle.
  /// </summary>
  public bool Equals(CGroupLong2D value) {
    bool ret = GHSwigDllWrapperPINVOKE.CGroupLong2D_Equals(swigCPtr, CGroupLong2D.getCPtr(value));
if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Sends a three-level nested vector of longs by handle. The caller keeps ownership of data,
  /// because only its pointer is passed.
  /// </summary>
  public void AddPointsAllSeries(VectorOfVectorOfVectorOfLong data) {
    GHSwigDllWrapperPINVOKE.CGroupLong2D_AddPointsAllSeries(swigCPtr, VectorOfVectorOfVectorOfLong.getCPtr(data));
if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Takes an opaque pointer wrapper for a native vector of pairs. Only its handle is forwarded.
  /// </summary>
  public void AddPointAllSeries(SWIGTYPE_p_std__vectorT_std__pairT_long_const_pconst_long_const_pconst_t_t input) {
    GHSwigDllWrapperPINVOKE.CGroupLong2D_AddPointAllSeries__SWIG_0(swigCPtr, SWIGTYPE_p_std__vectorT_std__pairT_long_const_pconst_long_const_pconst_t_t.getCPtr(input));
if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Overload that takes two-level nested long data for a single point across series and calls a
  /// different native entry point.
  /// </summary>
  public void AddPointAllSeries(VectorOfVectorOfLong data) {
    GHSwigDllWrapperPINVOKE.CGroupLong2D_AddPointAllSeries__SWIG_1(swigCPtr, VectorOfVectorOfLong.getCPtr(data));
if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// NameCollisionBehaviour is passed as an int, and the native side decides what happens when a
  /// series name is already present.
  /// </summary>
  public override void AddSeries(ISeries series, NameCollisionBehaviour nameCollisionBehaviour) {
    GHSwigDllWrapperPINVOKE.CGroupLong2D_AddSeries__SWIG_0(swigCPtr, ISeries.getCPtr(series), (int)nameCollisionBehaviour);
if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Calls the native overload without a collision behaviour, so this class does not pick that
  /// behaviour.
  /// </summary>
  public override void AddSeries(ISeries series) {
    GHSwigDllWrapperPINVOKE.CGroupLong2D_AddSeries__SWIG_1(swigCPtr, ISeries.getCPtr(series));
if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// The returned wrapper is built with ownership false, unlike the two-level GetUltimateLoads
  /// overloads, so disposing it does not free the native nested vector.
  /// </summary>
  public VectorOfVectorOfVectorOfLong GetUltimateLoads(StatsLookupType lookupType) {
    VectorOfVectorOfVectorOfLong ret = new VectorOfVectorOfVectorOfLong(GHSwigDllWrapperPINVOKE.CGroupLong2D_GetUltimateLoads__SWIG_0(swigCPtr, (int)lookupType), false);
if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Same ownership false as the overload above, with no lookup type argument passed to native
  /// code.
  /// </summary>
  public VectorOfVectorOfVectorOfLong GetUltimateLoads() {
    VectorOfVectorOfVectorOfLong ret = new VectorOfVectorOfVectorOfLong(GHSwigDllWrapperPINVOKE.CGroupLong2D_GetUltimateLoads__SWIG_1(swigCPtr), false);
if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Series and label indexes are passed unchecked as unsigned values, so any range check happens
  /// on the native side. The extremum choice arrives as an int.
  /// </summary>
  public int GetUltimateLoad(uint seriesIndex, uint labelIndex, Extremum extremum, StatsLookupType lookupType) {
    int ret = GHSwigDllWrapperPINVOKE.CGroupLong2D_GetUltimateLoad__SWIG_0(swigCPtr, seriesIndex, labelIndex, (int)extremum, (int)lookupType);
if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public int GetUltimateLoad(uint seriesIndex, uint labelIndex, Extremum extremum) {
    int ret = GHSwigDllWrapperPINVOKE.CGroupLong2D_GetUltimateLoad__SWIG_1(swigCPtr, seriesIndex, labelIndex, (int)extremum);
if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Returns the native pair as an opaque owning wrapper, not as a managed tuple, so its elements
  /// are read through that wrapper type.
  /// </summary>
  public SWIGTYPE_p_std__pairT_long_long_t GetMinAndMaxValues(uint seriesIndex, uint labelIndex, StatsLookupType lookupType) {
    SWIGTYPE_p_std__pairT_long_long_t ret = new SWIGTYPE_p_std__pairT_long_long_t(GHSwigDllWrapperPINVOKE.CGroupLong2D_GetMinAndMaxValues__SWIG_0(swigCPtr, seriesIndex, labelIndex, (int)lookupType), true);
if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public SWIGTYPE_p_std__pairT_long_long_t GetMinAndMaxValues(uint seriesIndex, uint labelIndex) {
    SWIGTYPE_p_std__pairT_long_long_t ret = new SWIGTYPE_p_std__pairT_long_long_t(GHSwigDllWrapperPINVOKE.CGroupLong2D_GetMinAndMaxValues__SWIG_1(swigCPtr, seriesIndex, labelIndex), true);
if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Returns a double mean computed natively for one series and label index pair.
  /// </summary>
  public double GetMean(uint seriesIndex, uint labelIndex, StatsLookupType lookupType) {
    double ret = GHSwigDllWrapperPINVOKE.CGroupLong2D_GetMean__SWIG_0(swigCPtr, seriesIndex, labelIndex, (int)lookupType);
if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Calls the native mean overload that takes no lookup type.
  /// </summary>
  public double GetMean(uint seriesIndex, uint labelIndex) {
    double ret = GHSwigDllWrapperPINVOKE.CGroupLong2D_GetMean__SWIG_1(swigCPtr, seriesIndex, labelIndex);
if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Lets callers check cached data for one secondary-axis index across all series before
  /// requesting that slice.
  /// </summary>
  public bool HasSpecificSecondaryAxisValueDataCachedForAllSeries(uint secondaryAxisValueIndex) {
    bool ret = GHSwigDllWrapperPINVOKE.CGroupLong2D_HasSpecificSecondaryAxisValueDataCachedForAllSeries(swigCPtr, secondaryAxisValueIndex);
if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Per-slice overload that returns a two-level vector built with ownership true, which differs
  /// from the whole-group three-level overloads.
  /// </summary>
  public VectorOfVectorOfLong GetUltimateLoads(uint secondaryAxisValueIndex, StatsLookupType lookupType) {
    VectorOfVectorOfLong ret = new VectorOfVectorOfLong(GHSwigDllWrapperPINVOKE.CGroupLong2D_GetUltimateLoads__SWIG_2(swigCPtr, secondaryAxisValueIndex, (int)lookupType), true);
if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Same slice query without a lookup type. The result is still an owning wrapper.
  /// </summary>
  public VectorOfVectorOfLong GetUltimateLoads(uint secondaryAxisValueIndex) {
    VectorOfVectorOfLong ret = new VectorOfVectorOfLong(GHSwigDllWrapperPINVOKE.CGroupLong2D_GetUltimateLoads__SWIG_3(swigCPtr, secondaryAxisValueIndex), true);
if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Whole-group form returns a two-level double vector, and the per-slice overloads below return a
  /// single-level vector. Each result is an owning wrapper.
  /// </summary>
  public VectorOfVectorOfDouble GetMinTimes(StatsLookupType lookupType) {
    VectorOfVectorOfDouble ret = new VectorOfVectorOfDouble(GHSwigDllWrapperPINVOKE.CGroupLong2D_GetMinTimes__SWIG_0(swigCPtr, (int)lookupType), true);
if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public VectorOfVectorOfDouble GetMinTimes() {
    VectorOfVectorOfDouble ret = new VectorOfVectorOfDouble(GHSwigDllWrapperPINVOKE.CGroupLong2D_GetMinTimes__SWIG_1(swigCPtr), true);
if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Restricts the query to one secondary-axis index and passes the lookup type as an int.
  /// </summary>
  public VectorOfDouble GetMinTimes(uint secondaryAxisValueIndex, StatsLookupType lookupType) {
    VectorOfDouble ret = new VectorOfDouble(GHSwigDllWrapperPINVOKE.CGroupLong2D_GetMinTimes__SWIG_2(swigCPtr, secondaryAxisValueIndex, (int)lookupType), true);
if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public VectorOfDouble GetMinTimes(uint secondaryAxisValueIndex) {
    VectorOfDouble ret = new VectorOfDouble(GHSwigDllWrapperPINVOKE.CGroupLong2D_GetMinTimes__SWIG_3(swigCPtr, secondaryAxisValueIndex), true);
if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Mirrors GetMinTimes in shape and ownership, but calls the native maximum-time entry points.
  /// </summary>
  public VectorOfVectorOfDouble GetMaxTimes(StatsLookupType lookupType) {
    VectorOfVectorOfDouble ret = new VectorOfVectorOfDouble(GHSwigDllWrapperPINVOKE.CGroupLong2D_GetMaxTimes__SWIG_0(swigCPtr, (int)lookupType), true);
if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public VectorOfVectorOfDouble GetMaxTimes() {
    VectorOfVectorOfDouble ret = new VectorOfVectorOfDouble(GHSwigDllWrapperPINVOKE.CGroupLong2D_GetMaxTimes__SWIG_1(swigCPtr), true);
if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Per-slice maximum times for one secondary-axis index, returned as an owning single-level
  /// vector.
  /// </summary>
  public VectorOfDouble GetMaxTimes(uint secondaryAxisValueIndex, StatsLookupType lookupType) {
    VectorOfDouble ret = new VectorOfDouble(GHSwigDllWrapperPINVOKE.CGroupLong2D_GetMaxTimes__SWIG_2(swigCPtr, secondaryAxisValueIndex, (int)lookupType), true);
if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public VectorOfDouble GetMaxTimes(uint secondaryAxisValueIndex) {
    VectorOfDouble ret = new VectorOfDouble(GHSwigDllWrapperPINVOKE.CGroupLong2D_GetMaxTimes__SWIG_3(swigCPtr, secondaryAxisValueIndex), true);
if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Means for every series and label, returned as an owning two-level double vector.
  /// </summary>
  public VectorOfVectorOfDouble GetMeans(StatsLookupType lookupType) {
    VectorOfVectorOfDouble ret = new VectorOfVectorOfDouble(GHSwigDllWrapperPINVOKE.CGroupLong2D_GetMeans__SWIG_0(swigCPtr, (int)lookupType), true);
if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public VectorOfVectorOfDouble GetMeans() {
    VectorOfVectorOfDouble ret = new VectorOfVectorOfDouble(GHSwigDllWrapperPINVOKE.CGroupLong2D_GetMeans__SWIG_1(swigCPtr), true);
if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Per-slice means returned as an owning single-level vector, one native call per request.
  /// </summary>
  public VectorOfDouble GetMeans(uint secondaryAxisValueIndex, StatsLookupType lookupType) {
    VectorOfDouble ret = new VectorOfDouble(GHSwigDllWrapperPINVOKE.CGroupLong2D_GetMeans__SWIG_2(swigCPtr, secondaryAxisValueIndex, (int)lookupType), true);
if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public VectorOfDouble GetMeans(uint secondaryAxisValueIndex) {
    VectorOfDouble ret = new VectorOfDouble(GHSwigDllWrapperPINVOKE.CGroupLong2D_GetMeans__SWIG_3(swigCPtr, secondaryAxisValueIndex), true);
if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Declared virtual and not override, so it is introduced at this level and subclasses can
  /// replace it.
  /// </summary>
  public virtual bool IsSymmetric() {
    bool ret = GHSwigDllWrapperPINVOKE.CGroupLong2D_IsSymmetric(swigCPtr);
if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The native entry point returns a plain int.
  /// </summary>
  public override PersistedDataState GetPersistedDataState() {
    int ret = GHSwigDllWrapperPINVOKE.CGroupLong2D_GetPersistedDataState(swigCPtr);
if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    // The int is cast straight to PersistedDataState, so a native value with no matching member
    // still yields that raw number without an error.
    return (PersistedDataState)ret;
  }

}
