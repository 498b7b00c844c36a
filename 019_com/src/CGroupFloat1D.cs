/*
 * Wraps a native float one-dimensional group object, which the C# side reaches only through
 * P/Invoke calls on GHSwigDllWrapperPINVOKE. A constructor creates the native object and hands an
 * upcast pointer to the base class, while this class keeps its own handle and its own ownership
 * flag. Each public method passes swigCPtr to one native function, then checks the wrapper's
 * pending-exception slot and rethrows any error recorded there. Returned series, vectors and pairs
 * come back as new wrapper objects, and Dispose releases this class's native object before the
 * base class releases its own handle.
 */
using System;
using System.Runtime.InteropServices;

/// <summary>
/// Holds two handles to the same native object: its own in swigCPtr, and the upcast one kept by
/// CGroupBaseFloat.
/// </summary>
public class CGroupFloat1D : CGroupBaseFloat {
  /// <summary>
  /// The raw native pointer is paired with this wrapper, so the wrapper is kept alive for the
  /// length of each native call. Dispose sets it back to zero.
  /// </summary>
  private HandleRef swigCPtr;
  /// <summary>
  /// Decides whether Dispose deletes the native object through delete_CGroupFloat1D. It is kept
  /// apart from the base class's own ownership flag.
  /// </summary>
  private bool swigCMemOwnDerived;

  /// <summary>
  /// The base class always receives the upcast pointer with ownership true, whatever cMemoryOwn is.
  /// Only this class's delete depends on cMemoryOwn.
  /// </summary>
  internal CGroupFloat1D(IntPtr cPtr, bool cMemoryOwn) : base(GHSwigDllWrapperPINVOKE.CGroupFloat1D_SWIGSmartPtrUpcast(cPtr), true) {
    swigCMemOwnDerived = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// A null wrapper maps to a zero handle, so native code receives a null pointer instead of a null
  /// reference exception being raised here. Equals relies on this for a null argument.
  /// </summary>
  internal static HandleRef getCPtr(CGroupFloat1D obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// The lock makes concurrent Dispose calls run one after another. The ownership flag is cleared
  /// before the delete, so a repeated call never deletes twice. The handle is zeroed even when it
  /// is not owned, and base.Dispose runs on every call so the base handle is released as well.
  /// </summary>
  protected override void Dispose(bool disposing) {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwnDerived) {
          swigCMemOwnDerived = false;
          GHSwigDllWrapperPINVOKE.delete_CGroupFloat1D(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      base.Dispose(disposing);
    }
  }

  /// <summary>
  /// The native result goes through WrapSeriesDeleteOnDispose before the pending check, so the
  /// check runs only after the returned series has been wrapped.
  /// </summary>
  public override ISeries GetSingleSeries(string seriesNameRequested) {
    ISeries ret = GHSwigDllWrapperPINVOKE.WrapSeriesDeleteOnDispose(GHSwigDllWrapperPINVOKE.CGroupFloat1D_GetSingleSeries(swigCPtr, seriesNameRequested));
    // Native errors are stored in the pending slot instead of crossing the native boundary.
    // Retrieve hands the stored exception over so it is thrown here, on the caller's thread.
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override VectorOfISeries GetAllSeries(bool excludeNull) {
    // The returned vector is wrapped with true, the same ownership flag this class's constructors
    // pass for their own native object.
    VectorOfISeries ret = new VectorOfISeries(GHSwigDllWrapperPINVOKE.CGroupFloat1D_GetAllSeries__SWIG_0(swigCPtr, excludeNull), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Calls the second native overload, which takes no excludeNull argument from C#.
  /// </summary>
  public override VectorOfISeries GetAllSeries() {
    VectorOfISeries ret = new VectorOfISeries(GHSwigDllWrapperPINVOKE.CGroupFloat1D_GetAllSeries__SWIG_1(swigCPtr), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override ISeries GetFirstSeries(bool excludeNull) {
    ISeries ret = GHSwigDllWrapperPINVOKE.WrapSeriesDeleteOnDispose(GHSwigDllWrapperPINVOKE.CGroupFloat1D_GetFirstSeries__SWIG_0(swigCPtr, excludeNull));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override ISeries GetFirstSeries() {
    ISeries ret = GHSwigDllWrapperPINVOKE.WrapSeriesDeleteOnDispose(GHSwigDllWrapperPINVOKE.CGroupFloat1D_GetFirstSeries__SWIG_1(swigCPtr));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The count comes back as an unsigned int and is returned unchanged.
  /// </summary>
  public override uint GetSeriesCount() {
    uint ret = GHSwigDllWrapperPINVOKE.CGroupFloat1D_GetSeriesCount(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override bool IsPreview() {
    bool ret = GHSwigDllWrapperPINVOKE.CGroupFloat1D_IsPreview(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override bool HasCachedData() {
    bool ret = GHSwigDllWrapperPINVOKE.CGroupFloat1D_HasCachedData(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The chained this(..., true) builds the wrapper from the native pointer before this body runs.
  /// The pending check therefore happens after the wrapper already exists, and on error it throws
  /// from the constructor.
  /// </summary>
  public CGroupFloat1D(string groupPath, DataFormat dataFormat, string name, string config, string dataSource, CAxisBase primaryAxis, string dataFileNameOverride) : this(GHSwigDllWrapperPINVOKE.new_CGroupFloat1D__SWIG_0(groupPath, (int)dataFormat, name, config, dataSource, CAxisBase.getCPtr(primaryAxis), dataFileNameOverride), true) {
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Same as the previous constructor, but it calls a different native overload that takes no
  /// dataFileNameOverride.
  /// </summary>
  public CGroupFloat1D(string groupPath, DataFormat dataFormat, string name, string config, string dataSource, CAxisBase primaryAxis) : this(GHSwigDllWrapperPINVOKE.new_CGroupFloat1D__SWIG_1(groupPath, (int)dataFormat, name, config, dataSource, CAxisBase.getCPtr(primaryAxis)), true) {
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Identifies the group by a number instead of a path string.
  /// </summary>
  public CGroupFloat1D(uint groupNumber, DataFormat dataFormat, string name, string config, string dataSource, CAxisBase primaryAxis) : this(GHSwigDllWrapperPINVOKE.new_CGroupFloat1D__SWIG_2(groupNumber, (int)dataFormat, name, config, dataSource, CAxisBase.getCPtr(primaryAxis)), true) {
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// The comparison happens on the native side. A null value is passed as a zero pointer through
  /// getCPtr.
  /// </summary>
  public bool Equals(CGroupFloat1D value) {
    bool ret = GHSwigDllWrapperPINVOKE.CGroupFloat1D_Equals(swigCPtr, CGroupFloat1D.getCPtr(value));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Passes the nested vector by native pointer, so the data is not copied on the C# side before
  /// the call.
  /// </summary>
  public void AddPointsAllSeries(VectorOfVectorOfFloat data) {
    GHSwigDllWrapperPINVOKE.CGroupFloat1D_AddPointsAllSeries(swigCPtr, VectorOfVectorOfFloat.getCPtr(data));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Both pointers are forwarded as they are, as a first-inclusive, last-exclusive pair. For a
  /// block of 3 floats, the second pointer is the first pointer plus 3.
  /// </summary>
  public void AddPointAllSeries(SWIGTYPE_p_float pFirstInclusive, SWIGTYPE_p_float pLastExclusive) {
    GHSwigDllWrapperPINVOKE.CGroupFloat1D_AddPointAllSeries__SWIG_0(swigCPtr, SWIGTYPE_p_float.getCPtr(pFirstInclusive), SWIGTYPE_p_float.getCPtr(pLastExclusive));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public void AddPointAllSeries(VectorOfFloat data) {
    GHSwigDllWrapperPINVOKE.CGroupFloat1D_AddPointAllSeries__SWIG_1(swigCPtr, VectorOfFloat.getCPtr(data));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Forwards the vector pointer to native code, which performs the replacement.
  /// </summary>
  public void ReplaceLastPointAllSeries(VectorOfFloat data) {
    GHSwigDllWrapperPINVOKE.CGroupFloat1D_ReplaceLastPointAllSeries(swigCPtr, VectorOfFloat.getCPtr(data));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// The enum is cast to int so it can be marshalled as a plain integer.
  /// </summary>
  public override void AddSeries(ISeries series, NameCollisionBehaviour nameCollisionBehaviour) {
    GHSwigDllWrapperPINVOKE.CGroupFloat1D_AddSeries__SWIG_0(swigCPtr, ISeries.getCPtr(series), (int)nameCollisionBehaviour);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public override void AddSeries(ISeries series) {
    GHSwigDllWrapperPINVOKE.CGroupFloat1D_AddSeries__SWIG_1(swigCPtr, ISeries.getCPtr(series));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Both enums are sent as ints. The float result comes back directly.
  /// </summary>
  public float GetUltimateLoad(string seriesName, Extremum extremum, StatsLookupType lookupType) {
    float ret = GHSwigDllWrapperPINVOKE.CGroupFloat1D_GetUltimateLoad__SWIG_0(swigCPtr, seriesName, (int)extremum, (int)lookupType);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Calls the native overload that takes no lookupType argument.
  /// </summary>
  public float GetUltimateLoad(string seriesName, Extremum extremum) {
    float ret = GHSwigDllWrapperPINVOKE.CGroupFloat1D_GetUltimateLoad__SWIG_1(swigCPtr, seriesName, (int)extremum);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The native pair is returned as an opaque wrapper marked as owning. C# code gets no direct
  /// access to the two floats through this type.
  /// </summary>
  public SWIGTYPE_p_std__pairT_float_float_t GetMinAndMaxValues(string seriesName, StatsLookupType lookupType) {
    SWIGTYPE_p_std__pairT_float_float_t ret = new SWIGTYPE_p_std__pairT_float_float_t(GHSwigDllWrapperPINVOKE.CGroupFloat1D_GetMinAndMaxValues__SWIG_0(swigCPtr, seriesName, (int)lookupType), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public SWIGTYPE_p_std__pairT_float_float_t GetMinAndMaxValues(string seriesName) {
    SWIGTYPE_p_std__pairT_float_float_t ret = new SWIGTYPE_p_std__pairT_float_float_t(GHSwigDllWrapperPINVOKE.CGroupFloat1D_GetMinAndMaxValues__SWIG_1(swigCPtr, seriesName), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The mean is returned as a double, although the series data is float.
  /// </summary>
  public double GetMean(string seriesName, StatsLookupType lookupType) {
    double ret = GHSwigDllWrapperPINVOKE.CGroupFloat1D_GetMean__SWIG_0(swigCPtr, seriesName, (int)lookupType);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public double GetMean(string seriesName) {
    double ret = GHSwigDllWrapperPINVOKE.CGroupFloat1D_GetMean__SWIG_1(swigCPtr, seriesName);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Returns a nested float vector from native code, wrapped with ownership true.
  /// </summary>
  public VectorOfVectorOfFloat GetUltimateLoads(StatsLookupType lookupType) {
    VectorOfVectorOfFloat ret = new VectorOfVectorOfFloat(GHSwigDllWrapperPINVOKE.CGroupFloat1D_GetUltimateLoads__SWIG_0(swigCPtr, (int)lookupType), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public VectorOfVectorOfFloat GetUltimateLoads() {
    VectorOfVectorOfFloat ret = new VectorOfVectorOfFloat(GHSwigDllWrapperPINVOKE.CGroupFloat1D_GetUltimateLoads__SWIG_1(swigCPtr), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The times are returned as doubles in a vector wrapped with ownership true.
  /// </summary>
  public VectorOfDouble GetMinTimes(StatsLookupType lookupType) {
    VectorOfDouble ret = new VectorOfDouble(GHSwigDllWrapperPINVOKE.CGroupFloat1D_GetMinTimes__SWIG_0(swigCPtr, (int)lookupType), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public VectorOfDouble GetMinTimes() {
    VectorOfDouble ret = new VectorOfDouble(GHSwigDllWrapperPINVOKE.CGroupFloat1D_GetMinTimes__SWIG_1(swigCPtr), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Works like GetMinTimes, but calls the native functions for the maximum times.
  /// </summary>
  public VectorOfDouble GetMaxTimes(StatsLookupType lookupType) {
    VectorOfDouble ret = new VectorOfDouble(GHSwigDllWrapperPINVOKE.CGroupFloat1D_GetMaxTimes__SWIG_0(swigCPtr, (int)lookupType), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public VectorOfDouble GetMaxTimes() {
    VectorOfDouble ret = new VectorOfDouble(GHSwigDllWrapperPINVOKE.CGroupFloat1D_GetMaxTimes__SWIG_1(swigCPtr), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Returns a vector of means as doubles, one call to native code for the whole group.
  /// </summary>
  public VectorOfDouble GetMeans(StatsLookupType lookupType) {
    VectorOfDouble ret = new VectorOfDouble(GHSwigDllWrapperPINVOKE.CGroupFloat1D_GetMeans__SWIG_0(swigCPtr, (int)lookupType), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public VectorOfDouble GetMeans() {
    VectorOfDouble ret = new VectorOfDouble(GHSwigDllWrapperPINVOKE.CGroupFloat1D_GetMeans__SWIG_1(swigCPtr), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Declared virtual, not override, so it first appears at this level of the class hierarchy.
  /// </summary>
  public virtual bool IsSymmetric() {
    bool ret = GHSwigDllWrapperPINVOKE.CGroupFloat1D_IsSymmetric(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The native code returns an int that is cast to PersistedDataState. In C#, a value outside the
  /// enum's named members still casts without error.
  /// </summary>
  public override PersistedDataState GetPersistedDataState() {
    int ret = GHSwigDllWrapperPINVOKE.CGroupFloat1D_GetPersistedDataState(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return (PersistedDataState)ret;
  }
}
