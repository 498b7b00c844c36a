/*
 * Wraps a native two-dimensional double series so C# code can build, fill, query and clear it
 * through P/Invoke calls in GHSwigDllWrapperPINVOKE. Each instance holds a handle to the native
 * object and passes it as the first argument of every native call. After each native call, the
 * public members check SWIGPendingException.Pending and rethrow any exception the native side
 * recorded, so native failures surface as C# exceptions. Vectors returned to the caller are
 * wrapped with ownership set, and Dispose deletes the native series only when this wrapper owns
 * it, then hands off to the ISeries base.
 */
using System;
using System.Runtime.InteropServices;

/// <summary>
/// Derives from ISeries. The base receives its own upcast pointer, while this class keeps the
/// derived pointer and a separate ownership flag, so each level frees only what it tracks.
/// </summary>
public class CSeriesDouble2D : ISeries {
  /// <summary>
  /// Native pointer to the object as a CSeriesDouble2D. Wrapping it in HandleRef keeps this wrapper
  /// from being collected while a native call that uses the pointer is still running.
  /// </summary>
  private HandleRef swigCPtr;
  /// <summary>
  /// True when this wrapper must delete the native object in Dispose. It is set once in the
  /// constructor and cleared before deletion, so a second Dispose cannot delete the object again.
  /// </summary>
  private bool swigCMemOwnDerived;

  /// <summary>
  /// The raw pointer goes through the native upcast function before it reaches the base
  /// constructor, and the base is always given ownership true. The derived flag comes from
  /// cMemoryOwn, so a pointer borrowed from elsewhere is not deleted by this class.
  /// </summary>
  internal CSeriesDouble2D(IntPtr cPtr, bool cMemoryOwn) : base(GHSwigDllWrapperPINVOKE.CSeriesDouble2D_SWIGSmartPtrUpcast(cPtr), true) {
    swigCMemOwnDerived = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// A null wrapper maps to a zero handle, so callers can pass null to native code without causing
  /// a NullReferenceException here.
  /// </summary>
  internal static HandleRef getCPtr(CSeriesDouble2D obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// The lock serialises concurrent Dispose calls on the same instance. If the object is not owned,
  /// the handle is only zeroed and nothing is deleted. Once the handle is zero, later calls skip
  /// the delete but still run base.Dispose.
  /// </summary>
  protected override void Dispose(bool disposing) {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwnDerived) {
          swigCMemOwnDerived = false;
          GHSwigDllWrapperPINVOKE.delete_CSeriesDouble2D(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      base.Dispose(disposing);
    }
  }

  /// <summary>
  /// The native constructor runs before the body, so a pending native exception is thrown only
  /// after the wrapper already holds whatever pointer was returned.
  /// </summary>
  public CSeriesDouble2D(string seriesName, string quantityCode) : this(GHSwigDllWrapperPINVOKE.new_CSeriesDouble2D__SWIG_0(seriesName, quantityCode), true) {
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Same as the two-argument constructor but without a quantity code; it uses a separate native
  /// entry point.
  /// </summary>
  public CSeriesDouble2D(string seriesName) : this(GHSwigDllWrapperPINVOKE.new_CSeriesDouble2D__SWIG_1(seriesName), true) {
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// A null value is passed to native code as a zero pointer by ISeries.getCPtr. How that case is
  /// compared is decided on the native side.
  /// </summary>
  public override bool Equals(ISeries value) {
    bool ret = GHSwigDllWrapperPINVOKE.CSeriesDouble2D_Equals(swigCPtr, ISeries.getCPtr(value));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override string GetName() {
    string ret = GHSwigDllWrapperPINVOKE.CSeriesDouble2D_GetName(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override string GetQuantityCode() {
    string ret = GHSwigDllWrapperPINVOKE.CSeriesDouble2D_GetQuantityCode(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override DataType GetDataType() {
    // The native integer is cast straight to DataType with no range check, so an unknown value
    // becomes an unnamed enum value rather than an error.
    DataType ret = (DataType)GHSwigDllWrapperPINVOKE.CSeriesDouble2D_GetDataType(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Passes the native vector behind data by pointer. A null data becomes a zero pointer.
  /// </summary>
  public void AddSeriesPoints(VectorOfVectorOfDouble data) {
    GHSwigDllWrapperPINVOKE.CSeriesDouble2D_AddSeriesPoints__SWIG_0(swigCPtr, VectorOfVectorOfDouble.getCPtr(data));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// The argument is an opaque pointer type with no C# members; only its handle crosses to native
  /// code.
  /// </summary>
  public void AddSeriesPoints(SWIGTYPE_p_std__vectorT_std__pairT_double_const_pconst_double_const_pconst_t_t input) {
    GHSwigDllWrapperPINVOKE.CSeriesDouble2D_AddSeriesPoints__SWIG_1(swigCPtr, SWIGTYPE_p_std__vectorT_std__pairT_double_const_pconst_double_const_pconst_t_t.getCPtr(input));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// The parameter names describe a half-open range of doubles, and both pointers are forwarded
  /// unchanged. No check is made in C# that they form a valid range.
  /// </summary>
  public void AddSeriesPoint(SWIGTYPE_p_double pFirstInclusive, SWIGTYPE_p_double pLastExclusive) {
    GHSwigDllWrapperPINVOKE.CSeriesDouble2D_AddSeriesPoint__SWIG_0(swigCPtr, SWIGTYPE_p_double.getCPtr(pFirstInclusive), SWIGTYPE_p_double.getCPtr(pLastExclusive));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public void AddSeriesPoint(VectorOfDouble data) {
    GHSwigDllWrapperPINVOKE.CSeriesDouble2D_AddSeriesPoint__SWIG_1(swigCPtr, VectorOfDouble.getCPtr(data));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public VectorOfVectorOfDouble GetSeriesData() {
    // The returned vector is created with ownership true, so disposing it frees the native vector
    // it wraps.
    VectorOfVectorOfDouble ret = new VectorOfVectorOfDouble(GHSwigDllWrapperPINVOKE.CSeriesDouble2D_GetSeriesData(swigCPtr), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The index is forwarded without bounds checking. Any out-of-range case is reported only if the
  /// native side records a pending exception.
  /// </summary>
  public VectorOfDouble GetSeriesDataAtIndexOfSecondaryAxisValue(uint indexOfSecondaryAxisValue) {
    VectorOfDouble ret = new VectorOfDouble(GHSwigDllWrapperPINVOKE.CSeriesDouble2D_GetSeriesDataAtIndexOfSecondaryAxisValue(swigCPtr, indexOfSecondaryAxisValue), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Returns a raw native address with no wrapper and no ownership. The caller must interpret it
  /// and must not outlive the series that produced it.
  /// </summary>
  public override IntPtr GetData(uint primaryAxisValueIndex, uint secondaryAxisValueIndex) {
    IntPtr ret = GHSwigDllWrapperPINVOKE.CSeriesDouble2D_GetData(swigCPtr, primaryAxisValueIndex, secondaryAxisValueIndex);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Replaces the data from an opaque pointer input, in contrast to the Add overloads, which take
  /// the same kind of argument to append.
  /// </summary>
  public void SetSeriesData(SWIGTYPE_p_std__vectorT_std__pairT_double_const_pconst_double_const_pconst_t_t input) {
    GHSwigDllWrapperPINVOKE.CSeriesDouble2D_SetSeriesData__SWIG_0(swigCPtr, SWIGTYPE_p_std__vectorT_std__pairT_double_const_pconst_double_const_pconst_t_t.getCPtr(input));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public void SetSeriesData(VectorOfVectorOfDouble data) {
    GHSwigDllWrapperPINVOKE.CSeriesDouble2D_SetSeriesData__SWIG_1(swigCPtr, VectorOfVectorOfDouble.getCPtr(data));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Sets a single row selected by the secondary-axis index.
  /// </summary>
  public void SetSeriesDataAtIndexOfSecondaryAxisValue(uint indexOfSecondaryAxisValue, VectorOfDouble data) {
    GHSwigDllWrapperPINVOKE.CSeriesDouble2D_SetSeriesDataAtIndexOfSecondaryAxisValue(swigCPtr, indexOfSecondaryAxisValue, VectorOfDouble.getCPtr(data));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Same input shape as SetSeriesData, but it goes to a separate native entry point that
  /// transposes the input.
  /// </summary>
  public void SetSeriesDataWithTranspose(VectorOfVectorOfDouble data) {
    GHSwigDllWrapperPINVOKE.CSeriesDouble2D_SetSeriesDataWithTranspose__SWIG_0(swigCPtr, VectorOfVectorOfDouble.getCPtr(data));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// The four index bounds are forwarded unchanged to select a sub-block of data. Whether the
  /// maximum bounds are inclusive is decided natively.
  /// </summary>
  public void SetSeriesData(VectorOfVectorOfDouble data, uint inputInnerMinIndexToTake, uint inputInnerMaxIndexToTake, uint inputOuterMinIndexToTake, uint inputOuterMaxIndexToTake) {
    GHSwigDllWrapperPINVOKE.CSeriesDouble2D_SetSeriesData__SWIG_2(swigCPtr, VectorOfVectorOfDouble.getCPtr(data), inputInnerMinIndexToTake, inputInnerMaxIndexToTake, inputOuterMinIndexToTake, inputOuterMaxIndexToTake);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Combines the sub-block selection with transposition through a native overload.
  /// </summary>
  public void SetSeriesDataWithTranspose(VectorOfVectorOfDouble data, uint inputInnerMinIndexToTake, uint inputInnerMaxIndexToTake, uint inputOuterMinIndexToTake, uint inputOuterMaxIndexToTake) {
    GHSwigDllWrapperPINVOKE.CSeriesDouble2D_SetSeriesDataWithTranspose__SWIG_1(swigCPtr, VectorOfVectorOfDouble.getCPtr(data), inputInnerMinIndexToTake, inputInnerMaxIndexToTake, inputOuterMinIndexToTake, inputOuterMaxIndexToTake);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public override IGroup GetGroup() {
    IntPtr cPtr = GHSwigDllWrapperPINVOKE.CSeriesDouble2D_GetGroup(swigCPtr);
    // A zero pointer becomes null. Any other pointer becomes a new IGroup that owns it, so each
    // call yields a separate wrapper.
    IGroup ret = (cPtr == IntPtr.Zero) ? null : new IGroup(cPtr, true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override uint GetPointCount() {
    uint ret = GHSwigDllWrapperPINVOKE.CSeriesDouble2D_GetPointCount(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Returns the point count for one secondary-axis index, whereas GetPointCount covers the series
  /// as a whole.
  /// </summary>
  public uint GetPointCountAtIndexOfSecondaryAxisValue(uint indexOfSecondaryAxisValue) {
    uint ret = GHSwigDllWrapperPINVOKE.CSeriesDouble2D_GetPointCountAtIndexOfSecondaryAxisValue(swigCPtr, indexOfSecondaryAxisValue);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public uint GetNumSecondaryAxisValues() {
    uint ret = GHSwigDllWrapperPINVOKE.CSeriesDouble2D_GetNumSecondaryAxisValues(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The minimum, maximum and mean methods each take a secondary-axis index and return the native
  /// result directly.
  /// </summary>
  public double GetMaximum(uint secondaryAxisValueIndex) {
    double ret = GHSwigDllWrapperPINVOKE.CSeriesDouble2D_GetMaximum(swigCPtr, secondaryAxisValueIndex);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public double GetMinimum(uint secondaryAxisValueIndex) {
    double ret = GHSwigDllWrapperPINVOKE.CSeriesDouble2D_GetMinimum(swigCPtr, secondaryAxisValueIndex);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override double GetMean(uint secondaryAxisValueIndex) {
    double ret = GHSwigDllWrapperPINVOKE.CSeriesDouble2D_GetMean(swigCPtr, secondaryAxisValueIndex);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override uint GetIndexOfMaximum(uint secondaryAxisValueIndex) {
    uint ret = GHSwigDllWrapperPINVOKE.CSeriesDouble2D_GetIndexOfMaximum(swigCPtr, secondaryAxisValueIndex);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override uint GetIndexOfMinimum(uint secondaryAxisValueIndex) {
    uint ret = GHSwigDllWrapperPINVOKE.CSeriesDouble2D_GetIndexOfMinimum__SWIG_0(swigCPtr, secondaryAxisValueIndex);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The parameterless overload uses its own native entry point rather than forwarding a default
  /// index to the indexed version.
  /// </summary>
  public uint GetIndexOfMinimum() {
    uint ret = GHSwigDllWrapperPINVOKE.CSeriesDouble2D_GetIndexOfMinimum__SWIG_1(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Declared virtual rather than override, unlike the per-index queries inherited from ISeries.
  /// </summary>
  public virtual uint GetGlobalIndexOfMaximum(uint secondaryAxisValueIndex) {
    uint ret = GHSwigDllWrapperPINVOKE.CSeriesDouble2D_GetGlobalIndexOfMaximum(swigCPtr, secondaryAxisValueIndex);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual uint GetGlobalIndexOfMinimum(uint secondaryAxisValueIndex) {
    uint ret = GHSwigDllWrapperPINVOKE.CSeriesDouble2D_GetGlobalIndexOfMinimum__SWIG_0(swigCPtr, secondaryAxisValueIndex);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Parameterless counterpart of the indexed global minimum, served by a separate native entry
  /// point.
  /// </summary>
  public uint GetGlobalIndexOfMinimum() {
    uint ret = GHSwigDllWrapperPINVOKE.CSeriesDouble2D_GetGlobalIndexOfMinimum__SWIG_1(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The flag is passed to native code unchanged. The parameterless overload below calls a
  /// different native entry point instead of supplying a value here.
  /// </summary>
  public override void ClearData(bool fromIncrementalWrite) {
    GHSwigDllWrapperPINVOKE.CSeriesDouble2D_ClearData__SWIG_0(swigCPtr, fromIncrementalWrite);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public void ClearData() {
    GHSwigDllWrapperPINVOKE.CSeriesDouble2D_ClearData__SWIG_1(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Reports whether any cached data exists. The three variants below narrow this to a single
  /// secondary-axis entry.
  /// </summary>
  public override bool HasCachedData() {
    bool ret = GHSwigDllWrapperPINVOKE.CSeriesDouble2D_HasCachedData(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public bool HasCachedDataAtIndexOfSecondaryAxisValue(uint indexOfSecondaryAxisValue) {
    bool ret = GHSwigDllWrapperPINVOKE.CSeriesDouble2D_HasCachedDataAtIndexOfSecondaryAxisValue(swigCPtr, indexOfSecondaryAxisValue);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The entry is looked up by secondary-axis value rather than by index; a matching string
  /// overload follows.
  /// </summary>
  public bool HasCachedDataAtSecondaryAxisValueDouble(double secondaryAxisValue) {
    bool ret = GHSwigDllWrapperPINVOKE.CSeriesDouble2D_HasCachedDataAtSecondaryAxisValueDouble(swigCPtr, secondaryAxisValue);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public bool HasCachedDataAtSecondaryAxisValueString(string secondaryAxisValue) {
    bool ret = GHSwigDllWrapperPINVOKE.CSeriesDouble2D_HasCachedDataAtSecondaryAxisValueString(swigCPtr, secondaryAxisValue);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// As with GetSeriesData, the returned vector owns its native memory and frees it when disposed.
  /// </summary>
  public VectorOfDouble GetSeriesDataAtSecondaryAxisValueDouble(double secondaryAxisValue) {
    VectorOfDouble ret = new VectorOfDouble(GHSwigDllWrapperPINVOKE.CSeriesDouble2D_GetSeriesDataAtSecondaryAxisValueDouble(swigCPtr, secondaryAxisValue), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// String-keyed variant of the lookup above; the string is marshalled by the P/Invoke
  /// declaration.
  /// </summary>
  public VectorOfDouble GetSeriesDataAtSecondaryAxisValueString(string secondaryAxisValue) {
    VectorOfDouble ret = new VectorOfDouble(GHSwigDllWrapperPINVOKE.CSeriesDouble2D_GetSeriesDataAtSecondaryAxisValueString(swigCPtr, secondaryAxisValue), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

}
