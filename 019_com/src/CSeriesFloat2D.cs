/*
 * Wraps a native two-dimensional float series behind the ISeries base class and forwards each
 * operation through GHSwigDllWrapperPINVOKE, using the native pointer held in swigCPtr. Each
 * wrapper method makes one native call and then checks SWIGPendingException.Pending, so a native
 * error surfaces as a managed exception after the call returns. The base class holds its own
 * upcast pointer and always owns it, while swigCMemOwnDerived decides whether Dispose deletes the
 * derived native object. Most data methods select one inner float vector by a secondary axis index
 * or value. Methods returning VectorOfFloat or VectorOfVectorOfFloat wrap the returned pointer
 * with ownership true, so disposing the returned wrapper frees that native vector.
 */
using System;
using System.Runtime.InteropServices;

public class CSeriesFloat2D : ISeries {
  /// <summary>
  /// Native pointer for the derived object, paired with this wrapper so the wrapper stays reachable
  /// while a P/Invoke call uses it; Dispose resets it to zero.
  /// </summary>
  private HandleRef swigCPtr;
  /// <summary>
  /// True while this wrapper is responsible for deleting the native object; Dispose clears it
  /// before deleting, so a repeated Dispose cannot delete twice.
  /// </summary>
  private bool swigCMemOwnDerived;

  /// <summary>
  /// The base constructor gets the result of CSeriesFloat2D_SWIGSmartPtrUpcast(cPtr) rather than
  /// cPtr, and true makes the base own that pointer in every case; cMemoryOwn governs only the cPtr
  /// kept here.
  /// </summary>
  internal CSeriesFloat2D(IntPtr cPtr, bool cMemoryOwn) : base(GHSwigDllWrapperPINVOKE.CSeriesFloat2D_SWIGSmartPtrUpcast(cPtr), true) {
    swigCMemOwnDerived = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// A null wrapper yields a zero handle instead of a NullReferenceException, so native calls
  /// receive a zero pointer; otherwise the stored handle is returned without passing on ownership.
  /// </summary>
  internal static HandleRef getCPtr(CSeriesFloat2D obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// The lock serialises concurrent disposals; once the handle is zero, later calls skip the native
  /// deletion but still call base.Dispose.
  /// </summary>
  protected override void Dispose(bool disposing) {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if(swigCMemOwnDerived) {
          swigCMemOwnDerived = false;
          // Native deletion happens only when this wrapper owns the object, after the flag was
          // cleared.
          GHSwigDllWrapperPINVOKE.delete_CSeriesFloat2D(swigCPtr);
        }
        // The handle is zeroed even when not owned, so later calls pass a zero pointer rather than
        // one to an object that may be gone.
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      // Base disposal runs last and inside the lock, so the derived pointer is released before the
      // base pointer.
      base.Dispose(disposing);
    }
  }

  /// <summary>
  /// The native object is built first and wrapped with ownership true, so Dispose will delete it;
  /// the pending-exception check runs only after the wrapper exists, surfacing a failure from
  /// native construction.
  /// </summary>
  public CSeriesFloat2D(string seriesName, string quantityCode) : this(GHSwigDllWrapperPINVOKE.new_CSeriesFloat2D__SWIG_0(seriesName, quantityCode), true) {
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Same construction path as the two-argument constructor, but only the series name is passed to
  /// the native side.
  /// </summary>
  public CSeriesFloat2D(string seriesName) : this(GHSwigDllWrapperPINVOKE.new_CSeriesFloat2D__SWIG_1(seriesName), true) {
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public override bool Equals(ISeries value) {
    // The comparison is done natively on the object behind value's pointer, as obtained through
    // ISeries.getCPtr.
    bool ret = GHSwigDllWrapperPINVOKE.CSeriesFloat2D_Equals(swigCPtr, ISeries.getCPtr(value));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override string GetName() {
    string ret = GHSwigDllWrapperPINVOKE.CSeriesFloat2D_GetName(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override string GetQuantityCode() {
    string ret = GHSwigDllWrapperPINVOKE.CSeriesFloat2D_GetQuantityCode(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override DataType GetDataType() {
    // The native integer is cast to DataType without a range check, so an integer outside the
    // enum's members still yields a DataType value.
    DataType ret = (DataType)GHSwigDllWrapperPINVOKE.CSeriesFloat2D_GetDataType(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public void AddSeriesPoints(VectorOfVectorOfFloat data) {
    // Adds every inner vector of data in one native call; data is passed by pointer and not taken
    // over by this wrapper.
    GHSwigDllWrapperPINVOKE.CSeriesFloat2D_AddSeriesPoints__SWIG_0(swigCPtr, VectorOfVectorOfFloat.getCPtr(data));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public void AddSeriesPoints(SWIGTYPE_p_std__vectorT_std__pairT_float_const_pconst_float_const_pconst_t_t input) {
    // Takes an opaque pointer-type wrapper, so the caller must already hold a native vector of
    // pointer pairs.
    GHSwigDllWrapperPINVOKE.CSeriesFloat2D_AddSeriesPoints__SWIG_1(swigCPtr, SWIGTYPE_p_std__vectorT_std__pairT_float_const_pconst_float_const_pconst_t_t.getCPtr(input));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public void AddSeriesPoint(SWIGTYPE_p_float pFirstInclusive, SWIGTYPE_p_float pLastExclusive) {
    // Both pointers go to the native side unchanged; the managed side does not check that they
    // bound a valid range.
    GHSwigDllWrapperPINVOKE.CSeriesFloat2D_AddSeriesPoint__SWIG_0(swigCPtr, SWIGTYPE_p_float.getCPtr(pFirstInclusive), SWIGTYPE_p_float.getCPtr(pLastExclusive));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public void AddSeriesPoint(VectorOfFloat data) {
    // Adds the floats of one vector through a separate native entry from the pointer-pair
    // overload.
    GHSwigDllWrapperPINVOKE.CSeriesFloat2D_AddSeriesPoint__SWIG_1(swigCPtr, VectorOfFloat.getCPtr(data));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public VectorOfVectorOfFloat GetSeriesData() {
    // Ownership true means disposing the returned VectorOfVectorOfFloat frees the native vector it
    // wraps.
    VectorOfVectorOfFloat ret = new VectorOfVectorOfFloat(GHSwigDllWrapperPINVOKE.CSeriesFloat2D_GetSeriesData(swigCPtr), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public VectorOfFloat GetSeriesDataAtIndexOfSecondaryAxisValue(uint indexOfSecondaryAxisValue) {
    // The index is passed as-is; no managed bounds check against GetNumSecondaryAxisValues is made
    // here.
    VectorOfFloat ret = new VectorOfFloat(GHSwigDllWrapperPINVOKE.CSeriesFloat2D_GetSeriesDataAtIndexOfSecondaryAxisValue(swigCPtr, indexOfSecondaryAxisValue), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override IntPtr GetData(uint primaryAxisValueIndex, uint secondaryAxisValueIndex) {
    // Returns a raw pointer with no wrapper or ownership, so the caller must know the element type
    // and must not free it through this class.
    IntPtr ret = GHSwigDllWrapperPINVOKE.CSeriesFloat2D_GetData(swigCPtr, primaryAxisValueIndex, secondaryAxisValueIndex);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public void SetSeriesData(SWIGTYPE_p_std__vectorT_std__pairT_float_const_pconst_float_const_pconst_t_t input) {
    // Replaces the series data from an opaque vector of pointer pairs, in contrast to
    // AddSeriesPoints, which adds.
    GHSwigDllWrapperPINVOKE.CSeriesFloat2D_SetSeriesData__SWIG_0(swigCPtr, SWIGTYPE_p_std__vectorT_std__pairT_float_const_pconst_float_const_pconst_t_t.getCPtr(input));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public void SetSeriesData(VectorOfVectorOfFloat data) {
    // Replaces the data from nested float vectors using a native entry distinct from the ranged
    // overload.
    GHSwigDllWrapperPINVOKE.CSeriesFloat2D_SetSeriesData__SWIG_1(swigCPtr, VectorOfVectorOfFloat.getCPtr(data));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public void SetSeriesDataAtIndexOfSecondaryAxisValue(uint indexOfSecondaryAxisValue, VectorOfFloat data) {
    // Replaces only the inner vector at the given secondary axis index.
    GHSwigDllWrapperPINVOKE.CSeriesFloat2D_SetSeriesDataAtIndexOfSecondaryAxisValue(swigCPtr, indexOfSecondaryAxisValue, VectorOfFloat.getCPtr(data));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public void SetSeriesDataWithTranspose(VectorOfVectorOfFloat data) {
    // Hands the nested vectors to a separate native entry for transposed input; any reordering
    // happens natively.
    GHSwigDllWrapperPINVOKE.CSeriesFloat2D_SetSeriesDataWithTranspose__SWIG_0(swigCPtr, VectorOfVectorOfFloat.getCPtr(data));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public void SetSeriesData(VectorOfVectorOfFloat data, uint inputInnerMinIndexToTake, uint inputInnerMaxIndexToTake, uint inputOuterMinIndexToTake, uint inputOuterMaxIndexToTake) {
    // The four bounds pass through unchanged; being uint they cannot be negative, but their order
    // and range are checked only natively, if at all.
    GHSwigDllWrapperPINVOKE.CSeriesFloat2D_SetSeriesData__SWIG_2(swigCPtr, VectorOfVectorOfFloat.getCPtr(data), inputInnerMinIndexToTake, inputInnerMaxIndexToTake, inputOuterMinIndexToTake, inputOuterMaxIndexToTake);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public void SetSeriesDataWithTranspose(VectorOfVectorOfFloat data, uint inputInnerMinIndexToTake, uint inputInnerMaxIndexToTake, uint inputOuterMinIndexToTake, uint inputOuterMaxIndexToTake) {
    // Combines the transposed entry with the same four unchecked bounds as the ranged
    // SetSeriesData overload.
    GHSwigDllWrapperPINVOKE.CSeriesFloat2D_SetSeriesDataWithTranspose__SWIG_1(swigCPtr, VectorOfVectorOfFloat.getCPtr(data), inputInnerMinIndexToTake, inputInnerMaxIndexToTake, inputOuterMinIndexToTake, inputOuterMaxIndexToTake);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public override IGroup GetGroup() {
    IntPtr cPtr = GHSwigDllWrapperPINVOKE.CSeriesFloat2D_GetGroup(swigCPtr);
    // A zero native pointer becomes null; otherwise a new IGroup wrapper owns the returned
    // pointer, so disposing it frees that native group.
    IGroup ret = (cPtr == IntPtr.Zero) ? null : new IGroup(cPtr, true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override uint GetPointCount() {
    // The count is computed natively; how per-axis counts combine into it is not decided here.
    uint ret = GHSwigDllWrapperPINVOKE.CSeriesFloat2D_GetPointCount(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public uint GetPointCountAtIndexOfSecondaryAxisValue(uint indexOfSecondaryAxisValue) {
    // Gives the point count of one inner vector selected by secondary axis index.
    uint ret = GHSwigDllWrapperPINVOKE.CSeriesFloat2D_GetPointCountAtIndexOfSecondaryAxisValue(swigCPtr, indexOfSecondaryAxisValue);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public uint GetNumSecondaryAxisValues() {
    // Gives the number of secondary axis entries, the count of inner vectors.
    uint ret = GHSwigDllWrapperPINVOKE.CSeriesFloat2D_GetNumSecondaryAxisValues(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public float GetMaximum(uint secondaryAxisValueIndex) {
    // Returns float like the stored data, whereas GetMean returns double.
    float ret = GHSwigDllWrapperPINVOKE.CSeriesFloat2D_GetMaximum(swigCPtr, secondaryAxisValueIndex);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public float GetMinimum(uint secondaryAxisValueIndex) {
    float ret = GHSwigDllWrapperPINVOKE.CSeriesFloat2D_GetMinimum(swigCPtr, secondaryAxisValueIndex);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override double GetMean(uint secondaryAxisValueIndex) {
    double ret = GHSwigDllWrapperPINVOKE.CSeriesFloat2D_GetMean(swigCPtr, secondaryAxisValueIndex);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The index is relative to the chosen inner vector, unlike the Global variants below, which call
  /// other native entries.
  /// </summary>
  public override uint GetIndexOfMaximum(uint secondaryAxisValueIndex) {
    uint ret = GHSwigDllWrapperPINVOKE.CSeriesFloat2D_GetIndexOfMaximum(swigCPtr, secondaryAxisValueIndex);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override uint GetIndexOfMinimum(uint secondaryAxisValueIndex) {
    uint ret = GHSwigDllWrapperPINVOKE.CSeriesFloat2D_GetIndexOfMinimum__SWIG_0(swigCPtr, secondaryAxisValueIndex);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// This parameterless overload calls its own native entry; it does not supply a default index on
  /// the managed side.
  /// </summary>
  public uint GetIndexOfMinimum() {
    uint ret = GHSwigDllWrapperPINVOKE.CSeriesFloat2D_GetIndexOfMinimum__SWIG_1(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Declared virtual rather than override, so it is not reached through an ISeries reference
  /// unless ISeries declares it.
  /// </summary>
  public virtual uint GetGlobalIndexOfMaximum(uint secondaryAxisValueIndex) {
    uint ret = GHSwigDllWrapperPINVOKE.CSeriesFloat2D_GetGlobalIndexOfMaximum(swigCPtr, secondaryAxisValueIndex);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual uint GetGlobalIndexOfMinimum(uint secondaryAxisValueIndex) {
    uint ret = GHSwigDllWrapperPINVOKE.CSeriesFloat2D_GetGlobalIndexOfMinimum__SWIG_0(swigCPtr, secondaryAxisValueIndex);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Parameterless overload with its own native entry, like GetIndexOfMinimum().
  /// </summary>
  public uint GetGlobalIndexOfMinimum() {
    uint ret = GHSwigDllWrapperPINVOKE.CSeriesFloat2D_GetGlobalIndexOfMinimum__SWIG_1(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override void ClearData(bool fromIncrementalWrite) {
    // The flag goes to the native side unchanged; only there does it affect what is cleared.
    GHSwigDllWrapperPINVOKE.CSeriesFloat2D_ClearData__SWIG_0(swigCPtr, fromIncrementalWrite);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public void ClearData() {
    // Separate native entry, not a call to the flagged overload with a managed default.
    GHSwigDllWrapperPINVOKE.CSeriesFloat2D_ClearData__SWIG_1(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public override bool HasCachedData() {
    // Reports whether the native side holds cached data; the managed side keeps no cache of its
    // own.
    bool ret = GHSwigDllWrapperPINVOKE.CSeriesFloat2D_HasCachedData(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public bool HasCachedDataAtIndexOfSecondaryAxisValue(uint indexOfSecondaryAxisValue) {
    // Checks the cache of one inner vector chosen by index, not by axis value.
    bool ret = GHSwigDllWrapperPINVOKE.CSeriesFloat2D_HasCachedDataAtIndexOfSecondaryAxisValue(swigCPtr, indexOfSecondaryAxisValue);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public bool HasCachedDataAtSecondaryAxisValueDouble(double secondaryAxisValue) {
    // Looks up the inner vector by a numeric axis value instead of its index; matching is done
    // natively.
    bool ret = GHSwigDllWrapperPINVOKE.CSeriesFloat2D_HasCachedDataAtSecondaryAxisValueDouble(swigCPtr, secondaryAxisValue);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public bool HasCachedDataAtSecondaryAxisValueString(string secondaryAxisValue) {
    // String form of the axis-value lookup; the string is marshalled to the native side as given.
    bool ret = GHSwigDllWrapperPINVOKE.CSeriesFloat2D_HasCachedDataAtSecondaryAxisValueString(swigCPtr, secondaryAxisValue);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public VectorOfFloat GetSeriesDataAtSecondaryAxisValueDouble(double secondaryAxisValue) {
    // Lookup by numeric axis value; the returned vector is owned by the caller's wrapper like the
    // index-based getter.
    VectorOfFloat ret = new VectorOfFloat(GHSwigDllWrapperPINVOKE.CSeriesFloat2D_GetSeriesDataAtSecondaryAxisValueDouble(swigCPtr, secondaryAxisValue), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public VectorOfFloat GetSeriesDataAtSecondaryAxisValueString(string secondaryAxisValue) {
    // String-keyed counterpart of the numeric lookup, with the same ownership of the returned
    // vector.
    VectorOfFloat ret = new VectorOfFloat(GHSwigDllWrapperPINVOKE.CSeriesFloat2D_GetSeriesDataAtSecondaryAxisValueString(swigCPtr, secondaryAxisValue), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }
}
