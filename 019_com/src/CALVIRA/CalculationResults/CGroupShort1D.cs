/*
 * Wraps a native group object that holds one-dimensional series of short values and forwards every
 * call through the GHSwigDllWrapperPINVOKE P/Invoke layer, using the native pointer stored in
 * swigCPtr. After each native call, the wrapper checks a pending-exception slot and rethrows it,
 * so native errors surface as managed exceptions once the call returns. The base class gets its
 * own converted pointer with ownership, while this class tracks separately whether it owns the
 * derived pointer. Dispose releases the derived object first, then the base object. Vectors and
 * pairs are returned in wrappers that own their native memory.
 */
namespace CALVIRA.CalculationResults {

using System;
using System.Runtime.InteropServices;

public class CGroupShort1D : CGroupBaseShort {
  /// <summary>
  /// Native pointer to the derived object. Dispose resets it to zero, so a repeated Dispose skips
  /// the delete, and any later call passes a zero pointer to the native side.
  /// </summary>
  private HandleRef swigCPtr;
  /// <summary>
  /// Tells whether this wrapper must delete the native derived object. Only the constructors taking
  /// data pass true for it.
  /// </summary>
  private bool swigCMemOwnDerived;

  /// <summary>
  /// The base receives the pointer converted by CGroupShort1D_SWIGSmartPtrUpcast, always with
  /// ownership true. Only the derived ownership follows cMemoryOwn, so a non-owning wrapper still
  /// lets the base release its converted pointer.
  /// </summary>
  internal CGroupShort1D(IntPtr cPtr, bool cMemoryOwn) : base(GHSwigDllWrapperPINVOKE.CGroupShort1D_SWIGSmartPtrUpcast(cPtr), true) {
    swigCMemOwnDerived = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(CGroupShort1D obj) {
    // A null wrapper becomes a zero handle, so a call such as Equals(null) sends a null pointer to
    // native code instead of throwing a NullReferenceException here.
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  protected override void Dispose(bool disposing) {
    // Locking on the instance keeps two threads disposing at once from both seeing a non-zero
    // handle and deleting the native object twice.
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwnDerived) {
          // The flag is cleared before the delete, so even re-entry into Dispose cannot release
          // the same native object a second time.
          swigCMemOwnDerived = false;
          GHSwigDllWrapperPINVOKE.delete_CGroupShort1D(swigCPtr);
        }
        // The handle is cleared even when this wrapper did not own the object, so later disposal
        // never touches that pointer.
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      // The base object is disposed inside the same lock and after the derived object. This keeps
      // the order of release fixed.
      base.Dispose(disposing);
    }
  }

  public override ISeries GetSingleSeries(string seriesNameRequested) {
    // The returned native pointer is turned into an ISeries by WrapSeriesDeleteOnDispose before
    // the pending-exception check runs.
    ISeries ret = GHSwigDllWrapperPINVOKE.WrapSeriesDeleteOnDispose(GHSwigDllWrapperPINVOKE.CGroupShort1D_GetSingleSeries(swigCPtr, seriesNameRequested));
    // Native errors cannot cross the P/Invoke boundary as exceptions, so they are recorded in
    // SWIGPendingException. This check turns them into a managed throw, and every method below
    // repeats it.
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }


  public override VectorOfISeries GetAllSeries(bool excludeNull) {
    // excludeNull is passed straight to native code. Because the vector wrapper is created with
    // ownership true, the caller should dispose it.
    VectorOfISeries ret = new VectorOfISeries(GHSwigDllWrapperPINVOKE.CGroupShort1D_GetAllSeries__SWIG_0(swigCPtr, excludeNull), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }


  /// <summary>
  /// This overload calls a separate native entry point, so the default for excluding null series is
  /// decided on the native side, not here.
  /// </summary>
  public override VectorOfISeries GetAllSeries() {
    VectorOfISeries ret = new VectorOfISeries(GHSwigDllWrapperPINVOKE.CGroupShort1D_GetAllSeries__SWIG_1(swigCPtr), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }


  public override ISeries GetFirstSeries(bool excludeNull) {
    ISeries ret = GHSwigDllWrapperPINVOKE.WrapSeriesDeleteOnDispose(GHSwigDllWrapperPINVOKE.CGroupShort1D_GetFirstSeries__SWIG_0(swigCPtr, excludeNull));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }


  public override ISeries GetFirstSeries() {
    ISeries ret = GHSwigDllWrapperPINVOKE.WrapSeriesDeleteOnDispose(GHSwigDllWrapperPINVOKE.CGroupShort1D_GetFirstSeries__SWIG_1(swigCPtr));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }


  public override uint GetSeriesCount() {
    uint ret = GHSwigDllWrapperPINVOKE.CGroupShort1D_GetSeriesCount(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }


  public override bool IsPreview() {
    bool ret = GHSwigDllWrapperPINVOKE.CGroupShort1D_IsPreview(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }


  public override bool HasCachedData() {
    bool ret = GHSwigDllWrapperPINVOKE.CGroupShort1D_HasCachedData(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }


  /// <summary>
  /// new_CGroupShort1D__SWIG_0 allocates the native object, and the chained constructor takes
  /// ownership of it with true. DataFormat is passed as its int value. Of the data constructors,
  /// only this one accepts dataFileNameOverride.
  /// </summary>
  public CGroupShort1D(string groupPath, DataFormat dataFormat, string name, string config, string dataSource, CAxisBase primaryAxis, string dataFileNameOverride) : this(GHSwigDllWrapperPINVOKE.new_CGroupShort1D__SWIG_0(groupPath, (int)dataFormat, name, config, dataSource, CAxisBase.getCPtr(primaryAxis), dataFileNameOverride), true) {
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }


  public CGroupShort1D(string groupPath, DataFormat dataFormat, string name, string config, string dataSource, CAxisBase primaryAxis) : this(GHSwigDllWrapperPINVOKE.new_CGroupShort1D__SWIG_1(groupPath, (int)dataFormat, name, config, dataSource, CAxisBase.getCPtr(primaryAxis)), true) {
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }


  /// <summary>
  /// Same as the path-based overload, except the group is identified by groupNumber instead of
  /// groupPath.
  /// </summary>
  public CGroupShort1D(uint groupNumber, DataFormat dataFormat, string name, string config, string dataSource, CAxisBase primaryAxis) : this(GHSwigDllWrapperPINVOKE.new_CGroupShort1D__SWIG_2(groupNumber, (int)dataFormat, name, config, dataSource, CAxisBase.getCPtr(primaryAxis)), true) {
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }


  /// <summary>
  /// Compares the native objects, not the managed references. It is an overload, not an override of
  /// object.Equals, so collections and == that rely on object.Equals do not use it.
  /// </summary>
  public bool Equals(CGroupShort1D value) {
    bool ret = GHSwigDllWrapperPINVOKE.CGroupShort1D_Equals(swigCPtr, CGroupShort1D.getCPtr(value));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }


  /// <summary>
  /// Each inner vector is passed by native pointer, with no copy or length check on the managed
  /// side.
  /// </summary>
  public void AddPointsAllSeries(VectorOfVectorOfShort data) {
    GHSwigDllWrapperPINVOKE.CGroupShort1D_AddPointsAllSeries(swigCPtr, VectorOfVectorOfShort.getCPtr(data));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }


  /// <summary>
  /// Both pointers are passed unchanged as raw native pointers. The wrapper does no bounds or
  /// ordering check between them.
  /// </summary>
  public void AddPointAllSeries(SWIGTYPE_p_short pFirstInclusive, SWIGTYPE_p_short pLastExclusive) {
    GHSwigDllWrapperPINVOKE.CGroupShort1D_AddPointAllSeries__SWIG_0(swigCPtr, SWIGTYPE_p_short.getCPtr(pFirstInclusive), SWIGTYPE_p_short.getCPtr(pLastExclusive));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }


  public void AddPointAllSeries(VectorOfShort data) {
    GHSwigDllWrapperPINVOKE.CGroupShort1D_AddPointAllSeries__SWIG_1(swigCPtr, VectorOfShort.getCPtr(data));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }


  /// <summary>
  /// Forwards the vector to native code, which decides how the last point is replaced, including
  /// when there are no points.
  /// </summary>
  public void ReplaceLastPointAllSeries(VectorOfShort data) {
    GHSwigDllWrapperPINVOKE.CGroupShort1D_ReplaceLastPointAllSeries(swigCPtr, VectorOfShort.getCPtr(data));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }


  /// <summary>
  /// nameCollisionBehaviour is passed as its int value. The overload without it leaves the
  /// collision rule to the native default.
  /// </summary>
  public override void AddSeries(ISeries series, NameCollisionBehaviour nameCollisionBehaviour) {
    GHSwigDllWrapperPINVOKE.CGroupShort1D_AddSeries__SWIG_0(swigCPtr, ISeries.getCPtr(series), (int)nameCollisionBehaviour);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }


  public override void AddSeries(ISeries series) {
    GHSwigDllWrapperPINVOKE.CGroupShort1D_AddSeries__SWIG_1(swigCPtr, ISeries.getCPtr(series));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }


  /// <summary>
  /// Both enums are passed as int values. The overload without lookupType leaves that choice to
  /// native code.
  /// </summary>
  public short GetUltimateLoad(string seriesName, Extremum extremum, StatsLookupType lookupType) {
    short ret = GHSwigDllWrapperPINVOKE.CGroupShort1D_GetUltimateLoad__SWIG_0(swigCPtr, seriesName, (int)extremum, (int)lookupType);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }


  public short GetUltimateLoad(string seriesName, Extremum extremum) {
    short ret = GHSwigDllWrapperPINVOKE.CGroupShort1D_GetUltimateLoad__SWIG_1(swigCPtr, seriesName, (int)extremum);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }


  /// <summary>
  /// The min/max pair comes back as an opaque type that owns its native memory. The managed side
  /// cannot read its members without further helpers.
  /// </summary>
  public SWIGTYPE_p_std__pairT_short_short_t GetMinAndMaxValues(string seriesName, StatsLookupType lookupType) {
    SWIGTYPE_p_std__pairT_short_short_t ret = new SWIGTYPE_p_std__pairT_short_short_t(GHSwigDllWrapperPINVOKE.CGroupShort1D_GetMinAndMaxValues__SWIG_0(swigCPtr, seriesName, (int)lookupType), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }


  public SWIGTYPE_p_std__pairT_short_short_t GetMinAndMaxValues(string seriesName) {
    SWIGTYPE_p_std__pairT_short_short_t ret = new SWIGTYPE_p_std__pairT_short_short_t(GHSwigDllWrapperPINVOKE.CGroupShort1D_GetMinAndMaxValues__SWIG_1(swigCPtr, seriesName), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }


  /// <summary>
  /// The mean is returned as a double even though the samples are short, so fractional averages are
  /// not truncated.
  /// </summary>
  public double GetMean(string seriesName, StatsLookupType lookupType) {
    double ret = GHSwigDllWrapperPINVOKE.CGroupShort1D_GetMean__SWIG_0(swigCPtr, seriesName, (int)lookupType);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }


  public double GetMean(string seriesName) {
    double ret = GHSwigDllWrapperPINVOKE.CGroupShort1D_GetMean__SWIG_1(swigCPtr, seriesName);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }


  /// <summary>
  /// Returns a vector of vectors that owns its native memory, so the caller should dispose it.
  /// </summary>
  public VectorOfVectorOfShort GetUltimateLoads(StatsLookupType lookupType) {
    VectorOfVectorOfShort ret = new VectorOfVectorOfShort(GHSwigDllWrapperPINVOKE.CGroupShort1D_GetUltimateLoads__SWIG_0(swigCPtr, (int)lookupType), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }


  public VectorOfVectorOfShort GetUltimateLoads() {
    VectorOfVectorOfShort ret = new VectorOfVectorOfShort(GHSwigDllWrapperPINVOKE.CGroupShort1D_GetUltimateLoads__SWIG_1(swigCPtr), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }


  /// <summary>
  /// Times are returned as doubles in a vector that owns its native memory.
  /// </summary>
  public VectorOfDouble GetMinTimes(StatsLookupType lookupType) {
    VectorOfDouble ret = new VectorOfDouble(GHSwigDllWrapperPINVOKE.CGroupShort1D_GetMinTimes__SWIG_0(swigCPtr, (int)lookupType), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }


  public VectorOfDouble GetMinTimes() {
    VectorOfDouble ret = new VectorOfDouble(GHSwigDllWrapperPINVOKE.CGroupShort1D_GetMinTimes__SWIG_1(swigCPtr), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }


  public VectorOfDouble GetMaxTimes(StatsLookupType lookupType) {
    VectorOfDouble ret = new VectorOfDouble(GHSwigDllWrapperPINVOKE.CGroupShort1D_GetMaxTimes__SWIG_0(swigCPtr, (int)lookupType), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }


  public VectorOfDouble GetMaxTimes() {
    VectorOfDouble ret = new VectorOfDouble(GHSwigDllWrapperPINVOKE.CGroupShort1D_GetMaxTimes__SWIG_1(swigCPtr), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }


  /// <summary>
  /// Returns a vector of doubles that owns its native memory.
  /// </summary>
  public VectorOfDouble GetMeans(StatsLookupType lookupType) {
    VectorOfDouble ret = new VectorOfDouble(GHSwigDllWrapperPINVOKE.CGroupShort1D_GetMeans__SWIG_0(swigCPtr, (int)lookupType), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }


  public VectorOfDouble GetMeans() {
    VectorOfDouble ret = new VectorOfDouble(GHSwigDllWrapperPINVOKE.CGroupShort1D_GetMeans__SWIG_1(swigCPtr), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }


  /// <summary>
  /// Declared virtual rather than override, so subclasses of this wrapper can replace the native
  /// query.
  /// </summary>
  public virtual bool IsSymmetric() {
    bool ret = GHSwigDllWrapperPINVOKE.CGroupShort1D_IsSymmetric(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }


  public override PersistedDataState GetPersistedDataState() {
    // The int from native code is cast directly to PersistedDataState. C# does not check the cast,
    // so a value outside the enum passes through unchanged.
    PersistedDataState ret = (PersistedDataState)GHSwigDllWrapperPINVOKE.CGroupShort1D_GetPersistedDataState(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

}

}
