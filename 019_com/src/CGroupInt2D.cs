/*
 * Exposes a native two-axis integer group object to C#: each instance holds a pointer to that
 * object, and every method passes its arguments to a matching GHSwigDllWrapperPINVOKE entry point
 * and wraps the result as a managed vector, axis, series or plain value. Enum arguments are cast
 * to int for the call, and the one enum result is cast back. After every native call the code
 * checks SWIGPendingException and rethrows any exception the native side recorded, so callers see
 * native failures as managed exceptions. Disposal deletes the native object only when this wrapper
 * owns it, then passes control to the base class.
 */
using System;
using System.Runtime.InteropServices;

/// <summary>
/// Derives from CGroupBaseInt, which is given its own upcast pointer, while this class keeps a
/// separate pointer for its own entry points, so both sides clear their pointer on disposal.
/// </summary>
public class CGroupInt2D : CGroupBaseInt {
  /// <summary>
  /// Pointer passed to every CGroupInt2D_ entry point; the HandleRef keeps this wrapper reachable
  /// for the duration of each native call, and it is zero after Dispose.
  /// </summary>
  private HandleRef swigCPtr;
  /// <summary>
  /// True when this wrapper must delete the native object; it comes from the constructor and is
  /// cleared before deletion.
  /// </summary>
  private bool swigCMemOwnDerived;

  /// <summary>
  /// The base always receives the upcast pointer with ownership true, whatever cMemoryOwn says,
  /// while deletion through delete_CGroupInt2D here is governed only by swigCMemOwnDerived.
  /// </summary>
  internal CGroupInt2D(IntPtr cPtr, bool cMemoryOwn) : base(GHSwigDllWrapperPINVOKE.CGroupInt2D_SWIGSmartPtrUpcast(cPtr), true) {
    swigCMemOwnDerived = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// Returns a zero handle for a null wrapper, so callers such as Equals and the constructors can
  /// pass null and the native side receives a null pointer instead of this line throwing.
  /// </summary>
  internal static HandleRef getCPtr(CGroupInt2D obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// Runs under a lock on this instance so concurrent calls see one consistent handle. Example: a
  /// first call with ownership true clears the flag, deletes, and zeroes the handle; a second call
  /// finds the handle already zero and only calls the base.
  /// </summary>
  protected override void Dispose(bool disposing) {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwnDerived) {
          // Cleared before delete_CGroupInt2D, so the flag is already false even if the delete
          // call throws, and no later call can attempt a second delete.
          swigCMemOwnDerived = false;
          GHSwigDllWrapperPINVOKE.delete_CGroupInt2D(swigCPtr);
        }
        // The handle is zeroed even when this wrapper did not own the object, so any later method
        // call passes a null pointer to the native side.
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      // Base disposal runs on every path, including when this handle was already zero from an
      // earlier call.
      base.Dispose(disposing);
    }
  }

  /// <summary>
  /// Series results are built by WrapSeriesDeleteOnDispose rather than a constructor, so that
  /// helper picks the managed wrapper; the pending-exception check runs only after wrapping.
  /// </summary>
  public override ISeries GetSingleSeries(string seriesNameRequested) { ISeries ret = GHSwigDllWrapperPINVOKE.WrapSeriesDeleteOnDispose(GHSwigDllWrapperPINVOKE.CGroupInt2D_GetSingleSeries(swigCPtr, seriesNameRequested));if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve(); return ret; } 
  /// <summary>
  /// This overload and the parameterless one below call distinct native entry points, so the
  /// behaviour without excludeNull is decided natively, not by a default here. Each returned vector
  /// is wrapped with ownership true.
  /// </summary>
  public override VectorOfISeries GetAllSeries(bool excludeNull) { VectorOfISeries ret = new VectorOfISeries(GHSwigDllWrapperPINVOKE.CGroupInt2D_GetAllSeries__SWIG_0(swigCPtr, excludeNull), true);if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve(); return ret; }
  public override VectorOfISeries GetAllSeries() { VectorOfISeries ret = new VectorOfISeries(GHSwigDllWrapperPINVOKE.CGroupInt2D_GetAllSeries__SWIG_1(swigCPtr), true);if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve(); return ret; }
  /// <summary>
  /// The requested names are passed as the VectorOfString's native pointer; a null list becomes a
  /// zero handle through getCPtr.
  /// </summary>
  public override VectorOfISeries GetMultipleSeries(VectorOfString seriesNamesRequested) { VectorOfISeries ret = new VectorOfISeries(GHSwigDllWrapperPINVOKE.CGroupInt2D_GetMultipleSeries(swigCPtr, VectorOfString.getCPtr(seriesNamesRequested)), true);if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve(); return ret; }
  public override ISeries GetFirstSeries(bool excludeNull) { ISeries ret = GHSwigDllWrapperPINVOKE.WrapSeriesDeleteOnDispose(GHSwigDllWrapperPINVOKE.CGroupInt2D_GetFirstSeries__SWIG_0(swigCPtr, excludeNull));if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve(); return ret; }
  public override ISeries GetFirstSeries() { ISeries ret = GHSwigDllWrapperPINVOKE.WrapSeriesDeleteOnDispose(GHSwigDllWrapperPINVOKE.CGroupInt2D_GetFirstSeries__SWIG_1(swigCPtr));if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve(); return ret; }
  /// <summary>
  /// The count comes back as uint, so it is never negative on the managed side.
  /// </summary>
  public override uint GetSeriesCount() { uint ret = GHSwigDllWrapperPINVOKE.CGroupInt2D_GetSeriesCount(swigCPtr);if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve(); return ret; }
  public override bool IsPreview() { bool ret = GHSwigDllWrapperPINVOKE.CGroupInt2D_IsPreview(swigCPtr);if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve(); return ret; }
  /// <summary>
  /// AxisIdentifier is marshalled as its int value, the same as in every axis method below.
  /// </summary>
  public override bool IsLabelledAxis(AxisIdentifier identifier) { bool ret = GHSwigDllWrapperPINVOKE.CGroupInt2D_IsLabelledAxis(swigCPtr, (int)identifier);if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve(); return ret; }
  /// <summary>
  /// A zero pointer from the native call becomes null rather than a wrapper; a non-zero one is
  /// wrapped with ownership true. The overload without throwIfNotFound below uses a separate native
  /// entry point.
  /// </summary>
  public override CLabelledValueAxis GetLabelledValueAxis(AxisIdentifier identifier, bool throwIfNotFound) { IntPtr cPtr = GHSwigDllWrapperPINVOKE.CGroupInt2D_GetLabelledValueAxis__SWIG_0(swigCPtr, (int)identifier, throwIfNotFound);CLabelledValueAxis ret = (cPtr == IntPtr.Zero) ? null : new CLabelledValueAxis(cPtr, true);if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve(); return ret; }
  public override CLabelledValueAxis GetLabelledValueAxis(AxisIdentifier identifier) { IntPtr cPtr = GHSwigDllWrapperPINVOKE.CGroupInt2D_GetLabelledValueAxis__SWIG_1(swigCPtr, (int)identifier);CLabelledValueAxis ret = (cPtr == IntPtr.Zero) ? null : new CLabelledValueAxis(cPtr, true);if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve(); return ret; }
  /// <summary>
  /// Wraps the result as CAxisBase, not as a labelled subtype; the labelled getters wrap their
  /// results as the specific axis types.
  /// </summary>
  public override CAxisBase GetAxis(AxisIdentifier identifier, bool throwIfNotFound) { IntPtr cPtr = GHSwigDllWrapperPINVOKE.CGroupInt2D_GetAxis__SWIG_0(swigCPtr, (int)identifier, throwIfNotFound);CAxisBase ret = (cPtr == IntPtr.Zero) ? null : new CAxisBase(cPtr, true);if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve(); return ret; }
  public override CAxisBase GetAxis(AxisIdentifier identifier) { IntPtr cPtr = GHSwigDllWrapperPINVOKE.CGroupInt2D_GetAxis__SWIG_1(swigCPtr, (int)identifier);CAxisBase ret = (cPtr == IntPtr.Zero) ? null : new CAxisBase(cPtr, true);if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve(); return ret; }
  /// <summary>
  /// Counts values on the axis chosen by identifier, returned as uint.
  /// </summary>
  public override uint GetAxisValueCount(AxisIdentifier identifier) { uint ret = GHSwigDllWrapperPINVOKE.CGroupInt2D_GetAxisValueCount(swigCPtr, (int)identifier);if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve(); return ret; }
  /// <summary>
  /// Same null-for-zero-pointer rule as the other axis getters, here wrapping a CLabelledStringAxis
  /// with ownership true.
  /// </summary>
  public override CLabelledStringAxis GetLabelledStringAxis(AxisIdentifier identifier, bool throwIfNotFound) { IntPtr cPtr = GHSwigDllWrapperPINVOKE.CGroupInt2D_GetLabelledStringAxis__SWIG_0(swigCPtr, (int)identifier, throwIfNotFound);CLabelledStringAxis ret = (cPtr == IntPtr.Zero) ? null : new CLabelledStringAxis(cPtr, true);if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve(); return ret; }
  public override CLabelledStringAxis GetLabelledStringAxis(AxisIdentifier identifier) { IntPtr cPtr = GHSwigDllWrapperPINVOKE.CGroupInt2D_GetLabelledStringAxis__SWIG_1(swigCPtr, (int)identifier);CLabelledStringAxis ret = (cPtr == IntPtr.Zero) ? null : new CLabelledStringAxis(cPtr, true);if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve(); return ret; }
  /// <summary>
  /// This and HasCachedData below each return a bool straight from the native object, after the
  /// usual pending-exception check.
  /// </summary>
  public override bool IsSerialised() { bool ret = GHSwigDllWrapperPINVOKE.CGroupInt2D_IsSerialised(swigCPtr);if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve(); return ret; }
  public override bool HasCachedData() { bool ret = GHSwigDllWrapperPINVOKE.CGroupInt2D_HasCachedData(swigCPtr);if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve(); return ret; }

  /// <summary>
  /// Native construction happens in the chained this(...) call, so the native object and its owning
  /// wrapper already exist before the pending-exception check in the body can throw. Null axes are
  /// passed as zero pointers through CAxisBase.getCPtr.
  /// </summary>
  public CGroupInt2D(string groupPath, DataFormat dataFormat, string groupLabel, string config, string dataSource, CAxisBase primaryAxis, CAxisBase secondaryAxis, string dataFileNameOverride) : this(GHSwigDllWrapperPINVOKE.new_CGroupInt2D__SWIG_0(groupPath, (int)dataFormat, groupLabel, config, dataSource, CAxisBase.getCPtr(primaryAxis), CAxisBase.getCPtr(secondaryAxis), dataFileNameOverride), true) {
     if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Same as the overload above without dataFileNameOverride; it calls a separate native
  /// constructor rather than passing a managed default.
  /// </summary>
  public CGroupInt2D(string groupPath, DataFormat dataFormat, string groupLabel, string config, string dataSource, CAxisBase primaryAxis, CAxisBase secondaryAxis) : this(GHSwigDllWrapperPINVOKE.new_CGroupInt2D__SWIG_1(groupPath, (int)dataFormat, groupLabel, config, dataSource, CAxisBase.getCPtr(primaryAxis), CAxisBase.getCPtr(secondaryAxis)), true) {
     if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Identifies the group by a uint number instead of a path string; the remaining arguments are
  /// marshalled as in the path-based constructors.
  /// </summary>
  public CGroupInt2D(uint groupNumber, DataFormat dataFormat, string groupLabel, string config, string dataSource, CAxisBase primaryAxis, CAxisBase secondaryAxis) : this(GHSwigDllWrapperPINVOKE.new_CGroupInt2D__SWIG_2(groupNumber, (int)dataFormat, groupLabel, config, dataSource, CAxisBase.getCPtr(primaryAxis), CAxisBase.getCPtr(secondaryAxis)), true) {
     if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Equality is decided by the native CGroupInt2D_Equals on the two pointers, and a null argument
  /// is passed as a zero pointer. This overload does not override object.Equals or GetHashCode, so
  /// code using default equality still compares references.
  /// </summary>
  public bool Equals(CGroupInt2D value) {
    bool ret = GHSwigDllWrapperPINVOKE.CGroupInt2D_Equals(swigCPtr, CGroupInt2D.getCPtr(value));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Adds data for all series in one call, passing the three-level nested vector by its native
  /// pointer rather than copying it on the managed side.
  /// </summary>
  public void AddPointsAllSeries(VectorOfVectorOfVectorOfInt data) {
    GHSwigDllWrapperPINVOKE.CGroupInt2D_AddPointsAllSeries(swigCPtr, VectorOfVectorOfVectorOfInt.getCPtr(data));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Only a wrapper of this opaque SWIG pointer type, a vector of pairs of const int pointers, can
  /// be passed; a null wrapper becomes a zero pointer through getCPtr.
  /// </summary>
  public void AddPointAllSeries(SWIGTYPE_p_std__vectorT_std__pairT_int_const_pconst_int_const_pconst_t_t input) {
    GHSwigDllWrapperPINVOKE.CGroupInt2D_AddPointAllSeries__SWIG_0(swigCPtr, SWIGTYPE_p_std__vectorT_std__pairT_int_const_pconst_int_const_pconst_t_t.getCPtr(input));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Two-level variant that adds one point across all series from nested int vectors, calling a
  /// distinct native overload from the one above.
  /// </summary>
  public void AddPointAllSeries(VectorOfVectorOfInt data) {
    GHSwigDllWrapperPINVOKE.CGroupInt2D_AddPointAllSeries__SWIG_1(swigCPtr, VectorOfVectorOfInt.getCPtr(data));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// NameCollisionBehaviour is cast to int; the overload below calls a separate native entry point
  /// that takes no behaviour argument.
  /// </summary>
  public override void AddSeries(ISeries series, NameCollisionBehaviour nameCollisionBehaviour) {
    GHSwigDllWrapperPINVOKE.CGroupInt2D_AddSeries__SWIG_0(swigCPtr, ISeries.getCPtr(series), (int)nameCollisionBehaviour);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// A null series is passed to the native side as a zero pointer through ISeries.getCPtr.
  /// </summary>
  public override void AddSeries(ISeries series) {
    GHSwigDllWrapperPINVOKE.CGroupInt2D_AddSeries__SWIG_1(swigCPtr, ISeries.getCPtr(series));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Returns a three-level vector for the whole group; unlike the per-index GetUltimateLoads
  /// overloads further down, which pass true, this wraps the result with ownership false.
  /// </summary>
  public VectorOfVectorOfVectorOfInt GetUltimateLoads(StatsLookupType lookupType) {
    VectorOfVectorOfVectorOfInt ret = new VectorOfVectorOfVectorOfInt(GHSwigDllWrapperPINVOKE.CGroupInt2D_GetUltimateLoads__SWIG_0(swigCPtr, (int)lookupType), false);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Parameterless variant with its own native entry point, also wrapping the result with ownership
  /// false.
  /// </summary>
  public VectorOfVectorOfVectorOfInt GetUltimateLoads() {
    VectorOfVectorOfVectorOfInt ret = new VectorOfVectorOfVectorOfInt(GHSwigDllWrapperPINVOKE.CGroupInt2D_GetUltimateLoads__SWIG_1(swigCPtr), false);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Indices are uint, so negative values cannot be passed, and they are not range-checked here;
  /// any native error surfaces through the pending-exception check.
  /// </summary>
  public int GetUltimateLoad(uint seriesIndex, uint labelIndex, Extremum extremum, StatsLookupType lookupType) {
    int ret = GHSwigDllWrapperPINVOKE.CGroupInt2D_GetUltimateLoad__SWIG_0(swigCPtr, seriesIndex, labelIndex, (int)extremum, (int)lookupType);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Same lookup without a StatsLookupType argument, served by a separate native entry point.
  /// </summary>
  public int GetUltimateLoad(uint seriesIndex, uint labelIndex, Extremum extremum) {
    int ret = GHSwigDllWrapperPINVOKE.CGroupInt2D_GetUltimateLoad__SWIG_1(swigCPtr, seriesIndex, labelIndex, (int)extremum);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Returns the minimum and maximum as an opaque SWIG pair wrapper created with ownership true.
  /// </summary>
  public SWIGTYPE_p_std__pairT_int_int_t GetMinAndMaxValues(uint seriesIndex, uint labelIndex, StatsLookupType lookupType) {
    SWIGTYPE_p_std__pairT_int_int_t ret = new SWIGTYPE_p_std__pairT_int_int_t(GHSwigDllWrapperPINVOKE.CGroupInt2D_GetMinAndMaxValues__SWIG_0(swigCPtr, seriesIndex, labelIndex, (int)lookupType), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public SWIGTYPE_p_std__pairT_int_int_t GetMinAndMaxValues(uint seriesIndex, uint labelIndex) {
    SWIGTYPE_p_std__pairT_int_int_t ret = new SWIGTYPE_p_std__pairT_int_int_t(GHSwigDllWrapperPINVOKE.CGroupInt2D_GetMinAndMaxValues__SWIG_1(swigCPtr, seriesIndex, labelIndex), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The mean comes back as a double even though the stored values are int.
  /// </summary>
  public double GetMean(uint seriesIndex, uint labelIndex, StatsLookupType lookupType) {
    double ret = GHSwigDllWrapperPINVOKE.CGroupInt2D_GetMean__SWIG_0(swigCPtr, seriesIndex, labelIndex, (int)lookupType);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public double GetMean(uint seriesIndex, uint labelIndex) {
    double ret = GHSwigDllWrapperPINVOKE.CGroupInt2D_GetMean__SWIG_1(swigCPtr, seriesIndex, labelIndex);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Takes an index into the secondary axis values, the same kind of index the per-index
  /// GetUltimateLoads, GetMinTimes, GetMaxTimes and GetMeans overloads accept.
  /// </summary>
  public bool HasSpecificSecondaryAxisValueDataCachedForAllSeries(uint secondaryAxisValueIndex) {
    bool ret = GHSwigDllWrapperPINVOKE.CGroupInt2D_HasSpecificSecondaryAxisValueDataCachedForAllSeries(swigCPtr, secondaryAxisValueIndex);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Per-index variant: returns one nesting level fewer than the whole-group overloads, owned by
  /// the returned wrapper.
  /// </summary>
  public VectorOfVectorOfInt GetUltimateLoads(uint secondaryAxisValueIndex, StatsLookupType lookupType) {
    VectorOfVectorOfInt ret = new VectorOfVectorOfInt(GHSwigDllWrapperPINVOKE.CGroupInt2D_GetUltimateLoads__SWIG_2(swigCPtr, secondaryAxisValueIndex, (int)lookupType), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public VectorOfVectorOfInt GetUltimateLoads(uint secondaryAxisValueIndex) {
    VectorOfVectorOfInt ret = new VectorOfVectorOfInt(GHSwigDllWrapperPINVOKE.CGroupInt2D_GetUltimateLoads__SWIG_3(swigCPtr, secondaryAxisValueIndex), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Times are returned as doubles; the whole-group overloads return two-level vectors and the
  /// per-index overloads return one level, each wrapped with ownership true.
  /// </summary>
  public VectorOfVectorOfDouble GetMinTimes(StatsLookupType lookupType) {
    VectorOfVectorOfDouble ret = new VectorOfVectorOfDouble(GHSwigDllWrapperPINVOKE.CGroupInt2D_GetMinTimes__SWIG_0(swigCPtr, (int)lookupType), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public VectorOfVectorOfDouble GetMinTimes() {
    VectorOfVectorOfDouble ret = new VectorOfVectorOfDouble(GHSwigDllWrapperPINVOKE.CGroupInt2D_GetMinTimes__SWIG_1(swigCPtr), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Limits the result to one secondary axis value, chosen by secondaryAxisValueIndex.
  /// </summary>
  public VectorOfDouble GetMinTimes(uint secondaryAxisValueIndex, StatsLookupType lookupType) {
    VectorOfDouble ret = new VectorOfDouble(GHSwigDllWrapperPINVOKE.CGroupInt2D_GetMinTimes__SWIG_2(swigCPtr, secondaryAxisValueIndex, (int)lookupType), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public VectorOfDouble GetMinTimes(uint secondaryAxisValueIndex) {
    VectorOfDouble ret = new VectorOfDouble(GHSwigDllWrapperPINVOKE.CGroupInt2D_GetMinTimes__SWIG_3(swigCPtr, secondaryAxisValueIndex), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Mirrors GetMinTimes in shape and ownership, calling the max-time entry points instead.
  /// </summary>
  public VectorOfVectorOfDouble GetMaxTimes(StatsLookupType lookupType) {
    VectorOfVectorOfDouble ret = new VectorOfVectorOfDouble(GHSwigDllWrapperPINVOKE.CGroupInt2D_GetMaxTimes__SWIG_0(swigCPtr, (int)lookupType), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public VectorOfVectorOfDouble GetMaxTimes() {
    VectorOfVectorOfDouble ret = new VectorOfVectorOfDouble(GHSwigDllWrapperPINVOKE.CGroupInt2D_GetMaxTimes__SWIG_1(swigCPtr), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public VectorOfDouble GetMaxTimes(uint secondaryAxisValueIndex, StatsLookupType lookupType) {
    VectorOfDouble ret = new VectorOfDouble(GHSwigDllWrapperPINVOKE.CGroupInt2D_GetMaxTimes__SWIG_2(swigCPtr, secondaryAxisValueIndex, (int)lookupType), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public VectorOfDouble GetMaxTimes(uint secondaryAxisValueIndex) {
    VectorOfDouble ret = new VectorOfDouble(GHSwigDllWrapperPINVOKE.CGroupInt2D_GetMaxTimes__SWIG_3(swigCPtr, secondaryAxisValueIndex), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Follows the same four-overload pattern as GetMinTimes and GetMaxTimes, returning means as
  /// doubles.
  /// </summary>
  public VectorOfVectorOfDouble GetMeans(StatsLookupType lookupType) {
    VectorOfVectorOfDouble ret = new VectorOfVectorOfDouble(GHSwigDllWrapperPINVOKE.CGroupInt2D_GetMeans__SWIG_0(swigCPtr, (int)lookupType), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public VectorOfVectorOfDouble GetMeans() {
    VectorOfVectorOfDouble ret = new VectorOfVectorOfDouble(GHSwigDllWrapperPINVOKE.CGroupInt2D_GetMeans__SWIG_1(swigCPtr), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public VectorOfDouble GetMeans(uint secondaryAxisValueIndex, StatsLookupType lookupType) {
    VectorOfDouble ret = new VectorOfDouble(GHSwigDllWrapperPINVOKE.CGroupInt2D_GetMeans__SWIG_2(swigCPtr, secondaryAxisValueIndex, (int)lookupType), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public VectorOfDouble GetMeans(uint secondaryAxisValueIndex) {
    VectorOfDouble ret = new VectorOfDouble(GHSwigDllWrapperPINVOKE.CGroupInt2D_GetMeans__SWIG_3(swigCPtr, secondaryAxisValueIndex), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Declared virtual, unlike the other non-override methods here, so a subclass can replace it.
  /// </summary>
  public virtual bool IsSymmetric() {
    bool ret = GHSwigDllWrapperPINVOKE.CGroupInt2D_IsSymmetric(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The native int is cast to PersistedDataState without range checking, so a value with no named
  /// member comes back as an unnamed enum value rather than an error.
  /// </summary>
  public override PersistedDataState GetPersistedDataState() {
    int ret = GHSwigDllWrapperPINVOKE.CGroupInt2D_GetPersistedDataState(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return (PersistedDataState)ret;
  }

}
