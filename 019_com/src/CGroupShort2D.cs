/*
 * Wraps a native two-dimensional group of short-valued series so managed code can query its
 * series, axes and load statistics and push points into it. Every member forwards to a matching
 * GHSwigDllWrapperPINVOKE entry, passing swigCPtr as the native instance. It then checks
 * SWIGPendingException and rethrows anything queued, so a native failure surfaces as a managed
 * exception after the call returns. Returned native objects are wrapped in managed classes, most
 * with ownership set so that disposing them frees the native side. After Dispose the handle is
 * zero, and later calls pass that zero pointer to native code.
 */
using System;
using System.Runtime.InteropServices;

/// <summary>
/// Derives from CGroupBaseShort. Members marked override replace base members; Equals, the Add
/// methods, the statistics getters and IsSymmetric are not marked override.
/// </summary>
public class CGroupShort2D : CGroupBaseShort {
  /// <summary>
  /// Native pointer for this derived view. It is distinct from the upcast pointer handed to the
  /// base constructor, and becomes IntPtr.Zero after Dispose.
  /// </summary>
  private HandleRef swigCPtr;
  /// <summary>
  /// True while this object must delete the native CGroupShort2D. Dispose clears it before
  /// deleting, so a second call cannot delete twice.
  /// </summary>
  private bool swigCMemOwnDerived;

  /// <summary>
  /// The base receives the pointer converted by CGroupShort2D_SWIGSmartPtrUpcast and is always told
  /// it owns it, while the derived ownership comes from cMemoryOwn. The base and derived parts
  /// therefore keep separate handles and ownership flags.
  /// </summary>
  internal CGroupShort2D(IntPtr cPtr, bool cMemoryOwn) : base(GHSwigDllWrapperPINVOKE.CGroupShort2D_SWIGSmartPtrUpcast(cPtr), true) {
    swigCMemOwnDerived = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// Returns an empty HandleRef for null, so native calls such as Equals(null) receive a zero
  /// pointer instead of raising a managed NullReferenceException. The HandleRef also keeps obj
  /// reachable for the duration of the call.
  /// </summary>
  internal static HandleRef getCPtr(CGroupShort2D obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// Runs under a lock on this instance, so concurrent Dispose calls cannot both see a non-zero
  /// handle. base.Dispose is reached on every path, even when this part was already released.
  /// </summary>
  protected override void Dispose(bool disposing) {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        // Only an owning wrapper deletes. A non-owning one (cMemoryOwn false) just forgets the
        // pointer and leaves the native object alive.
        if(swigCMemOwnDerived) {
          // Cleared before the native delete, so if delete_CGroupShort2D throws, a later Dispose
          // sees the flag false and only zeroes the handle.
          swigCMemOwnDerived = false;
          GHSwigDllWrapperPINVOKE.delete_CGroupShort2D(swigCPtr);
        }
        // Zeroing the handle marks this part as released. Any member called afterwards passes a
        // zero pointer to native code.
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      base.Dispose(disposing);
    }
  }

  /// <summary>
  /// The native result is passed to WrapSeriesDeleteOnDispose, whose ISeries is returned. The
  /// pending-exception check comes after that wrapping, so a native error throws with the wrapper
  /// already created.
  /// </summary>
  public override ISeries GetSingleSeries(string seriesNameRequested) {
    ISeries ret = GHSwigDllWrapperPINVOKE.WrapSeriesDeleteOnDispose(GHSwigDllWrapperPINVOKE.CGroupShort2D_GetSingleSeries(swigCPtr, seriesNameRequested));
    // Each method repeats this check. A failure recorded by the native side during the call is
    // retrieved and thrown here, after the return value has been read.
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// excludeNull is passed straight to native code. The resulting vector is wrapped with ownership
  /// true, so disposing it frees the native vector.
  /// </summary>
  public override VectorOfISeries GetAllSeries(bool excludeNull) {
    VectorOfISeries ret = new VectorOfISeries(GHSwigDllWrapperPINVOKE.CGroupShort2D_GetAllSeries__SWIG_0(swigCPtr, excludeNull), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// This overload calls its own native entry (__SWIG_1) instead of forwarding to
  /// GetAllSeries(bool), so the default for excludeNull is decided natively. The other
  /// parameterless overloads below follow the same pattern.
  /// </summary>
  public override VectorOfISeries GetAllSeries() {
    VectorOfISeries ret = new VectorOfISeries(GHSwigDllWrapperPINVOKE.CGroupShort2D_GetAllSeries__SWIG_1(swigCPtr), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Only the native pointer of seriesNamesRequested crosses the boundary, so that vector must not
  /// be disposed before the call returns.
  /// </summary>
  public override VectorOfISeries GetMultipleSeries(VectorOfString seriesNamesRequested) {
    VectorOfISeries ret = new VectorOfISeries(GHSwigDllWrapperPINVOKE.CGroupShort2D_GetMultipleSeries(swigCPtr, VectorOfString.getCPtr(seriesNamesRequested)), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Like GetSingleSeries, the result goes through WrapSeriesDeleteOnDispose before the pending
  /// check.
  /// </summary>
  public override ISeries GetFirstSeries(bool excludeNull) {
    ISeries ret = GHSwigDllWrapperPINVOKE.WrapSeriesDeleteOnDispose(GHSwigDllWrapperPINVOKE.CGroupShort2D_GetFirstSeries__SWIG_0(swigCPtr, excludeNull));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override ISeries GetFirstSeries() {
    ISeries ret = GHSwigDllWrapperPINVOKE.WrapSeriesDeleteOnDispose(GHSwigDllWrapperPINVOKE.CGroupShort2D_GetFirstSeries__SWIG_1(swigCPtr));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The count is a uint, so an empty group reports zero rather than a negative sentinel.
  /// </summary>
  public override uint GetSeriesCount() {
    uint ret = GHSwigDllWrapperPINVOKE.CGroupShort2D_GetSeriesCount(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override bool IsPreview() {
    bool ret = GHSwigDllWrapperPINVOKE.CGroupShort2D_IsPreview(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override bool IsLabelledAxis(AxisIdentifier identifier) {
    // Enum arguments cross the boundary as int casts, so AxisIdentifier values must match the
    // native enumeration number for number.
    bool ret = GHSwigDllWrapperPINVOKE.CGroupShort2D_IsLabelledAxis(swigCPtr, (int)identifier);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override CLabelledValueAxis GetLabelledValueAxis(AxisIdentifier identifier, bool throwIfNotFound) {
    IntPtr cPtr = GHSwigDllWrapperPINVOKE.CGroupShort2D_GetLabelledValueAxis__SWIG_0(swigCPtr, (int)identifier, throwIfNotFound);
    // A zero pointer yields null rather than a wrapper. Any non-null result owns its native axis
    // and frees it when disposed.
    CLabelledValueAxis ret = (cPtr == IntPtr.Zero) ? null : new CLabelledValueAxis(cPtr, true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override CLabelledValueAxis GetLabelledValueAxis(AxisIdentifier identifier) {
    IntPtr cPtr = GHSwigDllWrapperPINVOKE.CGroupShort2D_GetLabelledValueAxis__SWIG_1(swigCPtr, (int)identifier);
    CLabelledValueAxis ret = (cPtr == IntPtr.Zero) ? null : new CLabelledValueAxis(cPtr, true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The result is always built as the generic CAxisBase wrapper. Use GetLabelledValueAxis or
  /// GetLabelledStringAxis to get the typed wrappers.
  /// </summary>
  public override CAxisBase GetAxis(AxisIdentifier identifier, bool throwIfNotFound) {
    IntPtr cPtr = GHSwigDllWrapperPINVOKE.CGroupShort2D_GetAxis__SWIG_0(swigCPtr, (int)identifier, throwIfNotFound);
    CAxisBase ret = (cPtr == IntPtr.Zero) ? null : new CAxisBase(cPtr, true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override CAxisBase GetAxis(AxisIdentifier identifier) {
    IntPtr cPtr = GHSwigDllWrapperPINVOKE.CGroupShort2D_GetAxis__SWIG_1(swigCPtr, (int)identifier);
    CAxisBase ret = (cPtr == IntPtr.Zero) ? null : new CAxisBase(cPtr, true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Returns the native count as a uint. No managed range check is made on identifier.
  /// </summary>
  public override uint GetAxisValueCount(AxisIdentifier identifier) {
    uint ret = GHSwigDllWrapperPINVOKE.CGroupShort2D_GetAxisValueCount(swigCPtr, (int)identifier);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Same null-or-owned wrapping as the value-axis getters, producing a CLabelledStringAxis.
  /// </summary>
  public override CLabelledStringAxis GetLabelledStringAxis(AxisIdentifier identifier, bool throwIfNotFound) {
    IntPtr cPtr = GHSwigDllWrapperPINVOKE.CGroupShort2D_GetLabelledStringAxis__SWIG_0(swigCPtr, (int)identifier, throwIfNotFound);
    CLabelledStringAxis ret = (cPtr == IntPtr.Zero) ? null : new CLabelledStringAxis(cPtr, true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override CLabelledStringAxis GetLabelledStringAxis(AxisIdentifier identifier) {
    IntPtr cPtr = GHSwigDllWrapperPINVOKE.CGroupShort2D_GetLabelledStringAxis__SWIG_1(swigCPtr, (int)identifier);
    CLabelledStringAxis ret = (cPtr == IntPtr.Zero) ? null : new CLabelledStringAxis(cPtr, true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// This flag query and HasCachedData return native booleans unchanged; the only managed work is
  /// the pending-exception check.
  /// </summary>
  public override bool IsSerialised() {
    bool ret = GHSwigDllWrapperPINVOKE.CGroupShort2D_IsSerialised(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override bool HasCachedData() {
    bool ret = GHSwigDllWrapperPINVOKE.CGroupShort2D_HasCachedData(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The native constructor runs first inside the this(...) chain, and the new wrapper owns its
  /// result (ownership true). A pending native exception is thrown only after both handles are set
  /// up. Axes are passed as native pointers via CAxisBase.getCPtr, so a null axis becomes a zero
  /// pointer.
  /// </summary>
  public CGroupShort2D(string groupPath, DataFormat dataFormat, string groupLabel, string config, string dataSource, CAxisBase primaryAxis, CAxisBase secondaryAxis, string dataFileNameOverride) : this(GHSwigDllWrapperPINVOKE.new_CGroupShort2D__SWIG_0(groupPath, (int)dataFormat, groupLabel, config, dataSource, CAxisBase.getCPtr(primaryAxis), CAxisBase.getCPtr(secondaryAxis), dataFileNameOverride), true) {
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Same as the previous constructor without dataFileNameOverride, and it reaches a separate
  /// native overload.
  /// </summary>
  public CGroupShort2D(string groupPath, DataFormat dataFormat, string groupLabel, string config, string dataSource, CAxisBase primaryAxis, CAxisBase secondaryAxis) : this(GHSwigDllWrapperPINVOKE.new_CGroupShort2D__SWIG_1(groupPath, (int)dataFormat, groupLabel, config, dataSource, CAxisBase.getCPtr(primaryAxis), CAxisBase.getCPtr(secondaryAxis)), true) {
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Identifies the group by number instead of path. The other arguments and the ownership are the
  /// same as in the path-based constructors.
  /// </summary>
  public CGroupShort2D(uint groupNumber, DataFormat dataFormat, string groupLabel, string config, string dataSource, CAxisBase primaryAxis, CAxisBase secondaryAxis) : this(GHSwigDllWrapperPINVOKE.new_CGroupShort2D__SWIG_2(groupNumber, (int)dataFormat, groupLabel, config, dataSource, CAxisBase.getCPtr(primaryAxis), CAxisBase.getCPtr(secondaryAxis)), true) {
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// An overload taking CGroupShort2D, not an override of object.Equals, so code relying on object
  /// equality does not reach it. The comparison is done natively, and a null argument is sent as a
  /// zero pointer through getCPtr.
  /// </summary>
  public bool Equals(CGroupShort2D value) {
    bool ret = GHSwigDllWrapperPINVOKE.CGroupShort2D_Equals(swigCPtr, CGroupShort2D.getCPtr(value));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Sends the whole nested vector by pointer in one native call. The managed code does not check
  /// its shape against the series or axes.
  /// </summary>
  public void AddPointsAllSeries(VectorOfVectorOfVectorOfShort data) {
    GHSwigDllWrapperPINVOKE.CGroupShort2D_AddPointsAllSeries(swigCPtr, VectorOfVectorOfVectorOfShort.getCPtr(data));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// The parameter is an opaque SWIG wrapper type; only its native pointer, taken with getCPtr, is
  /// passed.
  /// </summary>
  public void AddPointAllSeries(global::SWIGTYPE_p_std__vectorT_std__pairT_short_const_pconst_short_const_pconst_t_t input) {
    GHSwigDllWrapperPINVOKE.CGroupShort2D_AddPointAllSeries__SWIG_0(swigCPtr, global::SWIGTYPE_p_std__vectorT_std__pairT_short_const_pconst_short_const_pconst_t_t.getCPtr(input));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Two-level vector variant of AddPointAllSeries, passed by its native pointer.
  /// </summary>
  public void AddPointAllSeries(VectorOfVectorOfShort data) {
    GHSwigDllWrapperPINVOKE.CGroupShort2D_AddPointAllSeries__SWIG_1(swigCPtr, VectorOfVectorOfShort.getCPtr(data));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// nameCollisionBehaviour is cast to int, so its values must line up with the native enumeration.
  /// The series is passed by the pointer from ISeries.getCPtr.
  /// </summary>
  public override void AddSeries(ISeries series, NameCollisionBehaviour nameCollisionBehaviour) {
    GHSwigDllWrapperPINVOKE.CGroupShort2D_AddSeries__SWIG_0(swigCPtr, ISeries.getCPtr(series), (int)nameCollisionBehaviour);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Uses a separate native entry, so the collision behaviour applied when none is given is chosen
  /// natively.
  /// </summary>
  public override void AddSeries(ISeries series) {
    GHSwigDllWrapperPINVOKE.CGroupShort2D_AddSeries__SWIG_1(swigCPtr, ISeries.getCPtr(series));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public VectorOfVectorOfVectorOfShort GetUltimateLoads(StatsLookupType lookupType) {
    // Unlike the other vector results, this wrapper is created with ownership false. Disposing it
    // does not free the native vector.
    VectorOfVectorOfVectorOfShort ret = new VectorOfVectorOfVectorOfShort(GHSwigDllWrapperPINVOKE.CGroupShort2D_GetUltimateLoads__SWIG_0(swigCPtr, (int)lookupType), false);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public VectorOfVectorOfVectorOfShort GetUltimateLoads() {
    // Same non-owning wrapping as the overload above, with the lookup type left to the native
    // default.
    VectorOfVectorOfVectorOfShort ret = new VectorOfVectorOfVectorOfShort(GHSwigDllWrapperPINVOKE.CGroupShort2D_GetUltimateLoads__SWIG_1(swigCPtr), false);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Returns one short for a series and label index pair. No managed range check is made on
  /// seriesIndex or labelIndex; any error comes back only through the pending-exception check.
  /// </summary>
  public short GetUltimateLoad(uint seriesIndex, uint labelIndex, Extremum extremum, StatsLookupType lookupType) {
    short ret = GHSwigDllWrapperPINVOKE.CGroupShort2D_GetUltimateLoad__SWIG_0(swigCPtr, seriesIndex, labelIndex, (int)extremum, (int)lookupType);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public short GetUltimateLoad(uint seriesIndex, uint labelIndex, Extremum extremum) {
    short ret = GHSwigDllWrapperPINVOKE.CGroupShort2D_GetUltimateLoad__SWIG_1(swigCPtr, seriesIndex, labelIndex, (int)extremum);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The minimum and maximum come back as an opaque pair wrapper that owns its native memory, not
  /// as two managed shorts.
  /// </summary>
  public global::SWIGTYPE_p_std__pairT_short_short_t GetMinAndMaxValues(uint seriesIndex, uint labelIndex, StatsLookupType lookupType) {
    global::SWIGTYPE_p_std__pairT_short_short_t ret = new global::SWIGTYPE_p_std__pairT_short_short_t(GHSwigDllWrapperPINVOKE.CGroupShort2D_GetMinAndMaxValues__SWIG_0(swigCPtr, seriesIndex, labelIndex, (int)lookupType), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public global::SWIGTYPE_p_std__pairT_short_short_t GetMinAndMaxValues(uint seriesIndex, uint labelIndex) {
    global::SWIGTYPE_p_std__pairT_short_short_t ret = new global::SWIGTYPE_p_std__pairT_short_short_t(GHSwigDllWrapperPINVOKE.CGroupShort2D_GetMinAndMaxValues__SWIG_1(swigCPtr, seriesIndex, labelIndex), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The mean is returned as a double although the samples are short, so it can carry a fractional
  /// value.
  /// </summary>
  public double GetMean(uint seriesIndex, uint labelIndex, StatsLookupType lookupType) {
    double ret = GHSwigDllWrapperPINVOKE.CGroupShort2D_GetMean__SWIG_0(swigCPtr, seriesIndex, labelIndex, (int)lookupType);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public double GetMean(uint seriesIndex, uint labelIndex) {
    double ret = GHSwigDllWrapperPINVOKE.CGroupShort2D_GetMean__SWIG_1(swigCPtr, seriesIndex, labelIndex);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Passes the secondary-axis index straight to native code and returns its bool unchanged. No
  /// managed bounds check is made.
  /// </summary>
  public bool HasSpecificSecondaryAxisValueDataCachedForAllSeries(uint secondaryAxisValueIndex) {
    bool ret = GHSwigDllWrapperPINVOKE.CGroupShort2D_HasSpecificSecondaryAxisValueDataCachedForAllSeries(swigCPtr, secondaryAxisValueIndex);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Fixing one secondary-axis index returns a two-level vector instead of three. Unlike the
  /// GetUltimateLoads overloads without an index, this result owns its native memory.
  /// </summary>
  public VectorOfVectorOfShort GetUltimateLoads(uint secondaryAxisValueIndex, StatsLookupType lookupType) {
    VectorOfVectorOfShort ret = new VectorOfVectorOfShort(GHSwigDllWrapperPINVOKE.CGroupShort2D_GetUltimateLoads__SWIG_2(swigCPtr, secondaryAxisValueIndex, (int)lookupType), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public VectorOfVectorOfShort GetUltimateLoads(uint secondaryAxisValueIndex) {
    VectorOfVectorOfShort ret = new VectorOfVectorOfShort(GHSwigDllWrapperPINVOKE.CGroupShort2D_GetUltimateLoads__SWIG_3(swigCPtr, secondaryAxisValueIndex), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Returns nested double vectors owned by the returned wrapper, with the lookup type chosen by
  /// the caller.
  /// </summary>
  public VectorOfVectorOfDouble GetMinTimes(StatsLookupType lookupType) {
    VectorOfVectorOfDouble ret = new VectorOfVectorOfDouble(GHSwigDllWrapperPINVOKE.CGroupShort2D_GetMinTimes__SWIG_0(swigCPtr, (int)lookupType), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public VectorOfVectorOfDouble GetMinTimes() {
    VectorOfVectorOfDouble ret = new VectorOfVectorOfDouble(GHSwigDllWrapperPINVOKE.CGroupShort2D_GetMinTimes__SWIG_1(swigCPtr), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Fixing secondaryAxisValueIndex drops one level of nesting, giving a flat VectorOfDouble.
  /// </summary>
  public VectorOfDouble GetMinTimes(uint secondaryAxisValueIndex, StatsLookupType lookupType) {
    VectorOfDouble ret = new VectorOfDouble(GHSwigDllWrapperPINVOKE.CGroupShort2D_GetMinTimes__SWIG_2(swigCPtr, secondaryAxisValueIndex, (int)lookupType), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public VectorOfDouble GetMinTimes(uint secondaryAxisValueIndex) {
    VectorOfDouble ret = new VectorOfDouble(GHSwigDllWrapperPINVOKE.CGroupShort2D_GetMinTimes__SWIG_3(swigCPtr, secondaryAxisValueIndex), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Mirrors GetMinTimes, with the same four overload shapes and owned results, calling the
  /// max-time entries.
  /// </summary>
  public VectorOfVectorOfDouble GetMaxTimes(StatsLookupType lookupType) {
    VectorOfVectorOfDouble ret = new VectorOfVectorOfDouble(GHSwigDllWrapperPINVOKE.CGroupShort2D_GetMaxTimes__SWIG_0(swigCPtr, (int)lookupType), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public VectorOfVectorOfDouble GetMaxTimes() {
    VectorOfVectorOfDouble ret = new VectorOfVectorOfDouble(GHSwigDllWrapperPINVOKE.CGroupShort2D_GetMaxTimes__SWIG_1(swigCPtr), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public VectorOfDouble GetMaxTimes(uint secondaryAxisValueIndex, StatsLookupType lookupType) {
    VectorOfDouble ret = new VectorOfDouble(GHSwigDllWrapperPINVOKE.CGroupShort2D_GetMaxTimes__SWIG_2(swigCPtr, secondaryAxisValueIndex, (int)lookupType), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public VectorOfDouble GetMaxTimes(uint secondaryAxisValueIndex) {
    VectorOfDouble ret = new VectorOfDouble(GHSwigDllWrapperPINVOKE.CGroupShort2D_GetMaxTimes__SWIG_3(swigCPtr, secondaryAxisValueIndex), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Collection form of GetMean: nested doubles owned by the wrapper, with the same secondary-axis
  /// and lookup-type overloads as the time getters.
  /// </summary>
  public VectorOfVectorOfDouble GetMeans(StatsLookupType lookupType) {
    VectorOfVectorOfDouble ret = new VectorOfVectorOfDouble(GHSwigDllWrapperPINVOKE.CGroupShort2D_GetMeans__SWIG_0(swigCPtr, (int)lookupType), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public VectorOfVectorOfDouble GetMeans() {
    VectorOfVectorOfDouble ret = new VectorOfVectorOfDouble(GHSwigDllWrapperPINVOKE.CGroupShort2D_GetMeans__SWIG_1(swigCPtr), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public VectorOfDouble GetMeans(uint secondaryAxisValueIndex, StatsLookupType lookupType) {
    VectorOfDouble ret = new VectorOfDouble(GHSwigDllWrapperPINVOKE.CGroupShort2D_GetMeans__SWIG_2(swigCPtr, secondaryAxisValueIndex, (int)lookupType), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public VectorOfDouble GetMeans(uint secondaryAxisValueIndex) {
    VectorOfDouble ret = new VectorOfDouble(GHSwigDllWrapperPINVOKE.CGroupShort2D_GetMeans__SWIG_3(swigCPtr, secondaryAxisValueIndex), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Declared virtual rather than override, so subclasses may replace it; here it only forwards to
  /// CGroupShort2D_IsSymmetric.
  /// </summary>
  public virtual bool IsSymmetric() {
    bool ret = GHSwigDllWrapperPINVOKE.CGroupShort2D_IsSymmetric(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The native int is cast back to PersistedDataState without validation, so a number the enum
  /// does not name still comes through as an unnamed enum value.
  /// </summary>
  public override PersistedDataState GetPersistedDataState() {
    int ret = GHSwigDllWrapperPINVOKE.CGroupShort2D_GetPersistedDataState(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return (PersistedDataState)ret;
  }
}
