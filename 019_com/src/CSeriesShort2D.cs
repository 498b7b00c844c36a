/*
 * Wraps a native two-dimensional series of short values, addressed by a primary-axis index and a
 * secondary-axis index, behind a managed object. Instance methods pass the handle in swigCPtr to a
 * native entry point, then check the pending-exception slot and rethrow it, so a native failure
 * surfaces as a managed exception after the call returns. Ownership is tracked in two places: the
 * ISeries base receives an upcast pointer and is told it owns it, while swigCMemOwnDerived alone
 * decides whether this wrapper deletes its own pointer. Vectors returned to callers are wrapped as
 * owning, so disposing those wrappers releases the native results.
 */
using System;
using System.Runtime.InteropServices;

public class CSeriesShort2D : ISeries {
  /// <summary>
  /// Handle passed to every native call on this object; Dispose resets it to zero, which makes a
  /// later Dispose skip the native delete.
  /// </summary>
  private HandleRef swigCPtr;
  /// <summary>
  /// True when this wrapper must delete its native object; it is cleared before the delete call so
  /// the delete cannot run twice for the same pointer.
  /// </summary>
  private bool swigCMemOwnDerived;

  /// <summary>
  /// The base always gets ownership true for its upcast pointer, whatever cMemoryOwn is; only the
  /// derived flag reflects the caller's choice, so a non-owning wrapper still lets the base release
  /// the upcast handle.
  /// </summary>
  internal CSeriesShort2D(IntPtr cPtr, bool cMemoryOwn) : base(GHSwigDllWrapperPINVOKE.CSeriesShort2D_SWIGSmartPtrUpcast(cPtr), true) {
    swigCMemOwnDerived = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// A null series maps to a zero handle, so callers can pass null through to native code instead
  /// of dereferencing it here.
  /// </summary>
  internal static HandleRef getCPtr(CSeriesShort2D obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// Locking this serialises an explicit Dispose with the finalizer path in the base, so both
  /// cannot reach the delete at once.
  /// </summary>
  protected override void Dispose(bool disposing) {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if(swigCMemOwnDerived) {
          swigCMemOwnDerived = false;
          GHSwigDllWrapperPINVOKE.delete_CSeriesShort2D(swigCPtr);
        }
        // The handle is zeroed even when memory is not owned, so later native calls through this
        // wrapper get a zero handle.
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      // The base is disposed even when this handle was already zero, so the base still releases
      // its own upcast handle.
      base.Dispose(disposing);
    }
  }

  /// <summary>
  /// The wrapper takes ownership of the native pointer before the pending-exception check runs, so
  /// a reported native error is thrown after the object already holds that pointer.
  /// </summary>
  public CSeriesShort2D(string seriesName, string quantityCode) : this(GHSwigDllWrapperPINVOKE.new_CSeriesShort2D__SWIG_0(seriesName, quantityCode), true) {
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Uses a separate native constructor that takes only the name.
  /// </summary>
  public CSeriesShort2D(string seriesName) : this(GHSwigDllWrapperPINVOKE.new_CSeriesShort2D__SWIG_1(seriesName), true) {
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public override bool Equals(ISeries value) {
    // Equality is decided by native code; a null argument is sent as a zero handle through
    // ISeries.getCPtr.
    bool ret = GHSwigDllWrapperPINVOKE.CSeriesShort2D_Equals(swigCPtr, ISeries.getCPtr(value));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override string GetName() {
    string ret = GHSwigDllWrapperPINVOKE.CSeriesShort2D_GetName(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override string GetQuantityCode() {
    string ret = GHSwigDllWrapperPINVOKE.CSeriesShort2D_GetQuantityCode(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override DataType GetDataType() {
    // The native side returns a plain int.
    int ret = GHSwigDllWrapperPINVOKE.CSeriesShort2D_GetDataType(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    // The cast is not range-checked, so a number with no DataType member yields an unnamed enum
    // value rather than an error.
    return (DataType)ret;
  }

  public void AddSeriesPoints(VectorOfVectorOfShort data) {
    // Appends every inner vector of the nested argument in one native call; a null argument is
    // passed as a zero handle.
    GHSwigDllWrapperPINVOKE.CSeriesShort2D_AddSeriesPoints__SWIG_0(swigCPtr, VectorOfVectorOfShort.getCPtr(data));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public void AddSeriesPoints(SWIGTYPE_p_std__vectorT_std__pairT_short_const_pconst_short_const_pconst_t_t input) {
    GHSwigDllWrapperPINVOKE.CSeriesShort2D_AddSeriesPoints__SWIG_1(swigCPtr, SWIGTYPE_p_std__vectorT_std__pairT_short_const_pconst_short_const_pconst_t_t.getCPtr(input));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Both pointers are forwarded unchanged; this wrapper does not check that they bound the same
  /// buffer.
  /// </summary>
  public void AddSeriesPoint(SWIGTYPE_p_short pFirstInclusive, SWIGTYPE_p_short pLastExclusive) {
    GHSwigDllWrapperPINVOKE.CSeriesShort2D_AddSeriesPoint__SWIG_0(swigCPtr, SWIGTYPE_p_short.getCPtr(pFirstInclusive), SWIGTYPE_p_short.getCPtr(pLastExclusive));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public void AddSeriesPoint(VectorOfShort data) {
    GHSwigDllWrapperPINVOKE.CSeriesShort2D_AddSeriesPoint__SWIG_1(swigCPtr, VectorOfShort.getCPtr(data));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public VectorOfVectorOfShort GetSeriesData() {
    // Wrapped with ownership true, so disposing or finalising the returned vector releases the
    // native result.
    VectorOfVectorOfShort ret = new VectorOfVectorOfShort(GHSwigDllWrapperPINVOKE.CSeriesShort2D_GetSeriesData(swigCPtr), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public VectorOfShort GetSeriesDataAtIndexOfSecondaryAxisValue(uint indexOfSecondaryAxisValue) {
    // The index is forwarded unchecked; any bounds error comes back through the pending-exception
    // check.
    VectorOfShort ret = new VectorOfShort(GHSwigDllWrapperPINVOKE.CSeriesShort2D_GetSeriesDataAtIndexOfSecondaryAxisValue(swigCPtr, indexOfSecondaryAxisValue), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Returns a raw native address as IntPtr; nothing in this wrapper tracks or frees it.
  /// </summary>
  public override System.IntPtr GetData(uint primaryAxisValueIndex, uint secondaryAxisValueIndex) {
    System.IntPtr ret = GHSwigDllWrapperPINVOKE.CSeriesShort2D_GetData(swigCPtr, primaryAxisValueIndex, secondaryAxisValueIndex);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public void SetSeriesData(SWIGTYPE_p_std__vectorT_std__pairT_short_const_pconst_short_const_pconst_t_t input) {
    GHSwigDllWrapperPINVOKE.CSeriesShort2D_SetSeriesData__SWIG_0(swigCPtr, SWIGTYPE_p_std__vectorT_std__pairT_short_const_pconst_short_const_pconst_t_t.getCPtr(input));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Same operation as the previous overload but takes a nested vector instead of a pointer-pair
  /// vector.
  /// </summary>
  public void SetSeriesData(VectorOfVectorOfShort data) {
    GHSwigDllWrapperPINVOKE.CSeriesShort2D_SetSeriesData__SWIG_1(swigCPtr, VectorOfVectorOfShort.getCPtr(data));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public void SetSeriesDataAtIndexOfSecondaryAxisValue(uint indexOfSecondaryAxisValue, VectorOfShort data) {
    GHSwigDllWrapperPINVOKE.CSeriesShort2D_SetSeriesDataAtIndexOfSecondaryAxisValue(swigCPtr, indexOfSecondaryAxisValue, VectorOfShort.getCPtr(data));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public void SetSeriesDataWithTranspose(VectorOfVectorOfShort data) {
    GHSwigDllWrapperPINVOKE.CSeriesShort2D_SetSeriesDataWithTranspose__SWIG_0(swigCPtr, VectorOfVectorOfShort.getCPtr(data));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// The four bounds are forwarded unchanged and not compared here, so which end is inclusive and
  /// how an inverted range is handled depend on the native code.
  /// </summary>
  public void SetSeriesData(VectorOfVectorOfShort data, uint inputInnerMinIndexToTake, uint inputInnerMaxIndexToTake, uint inputOuterMinIndexToTake, uint inputOuterMaxIndexToTake) {
    GHSwigDllWrapperPINVOKE.CSeriesShort2D_SetSeriesData__SWIG_2(swigCPtr, VectorOfVectorOfShort.getCPtr(data), inputInnerMinIndexToTake, inputInnerMaxIndexToTake, inputOuterMinIndexToTake, inputOuterMaxIndexToTake);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Same bounds as the range overload of SetSeriesData, but routed to the transposing native
  /// entry.
  /// </summary>
  public void SetSeriesDataWithTranspose(VectorOfVectorOfShort data, uint inputInnerMinIndexToTake, uint inputInnerMaxIndexToTake, uint inputOuterMinIndexToTake, uint inputOuterMaxIndexToTake) {
    GHSwigDllWrapperPINVOKE.CSeriesShort2D_SetSeriesDataWithTranspose__SWIG_1(swigCPtr, VectorOfVectorOfShort.getCPtr(data), inputInnerMinIndexToTake, inputInnerMaxIndexToTake, inputOuterMinIndexToTake, inputOuterMaxIndexToTake);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public override IGroup GetGroup() {
    IntPtr cPtr = GHSwigDllWrapperPINVOKE.CSeriesShort2D_GetGroup(swigCPtr);
    // A zero pointer becomes null; otherwise each call builds a new owning IGroup wrapper, so two
    // calls return two distinct objects.
    IGroup ret = (cPtr == IntPtr.Zero) ? null : new IGroup(cPtr, true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override uint GetPointCount() {
    uint ret = GHSwigDllWrapperPINVOKE.CSeriesShort2D_GetPointCount(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public uint GetPointCountAtIndexOfSecondaryAxisValue(uint indexOfSecondaryAxisValue) {
    uint ret = GHSwigDllWrapperPINVOKE.CSeriesShort2D_GetPointCountAtIndexOfSecondaryAxisValue(swigCPtr, indexOfSecondaryAxisValue);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public uint GetNumSecondaryAxisValues() {
    uint ret = GHSwigDllWrapperPINVOKE.CSeriesShort2D_GetNumSecondaryAxisValues(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Returns the element type short, while GetMean returns double because an average of shorts need
  /// not be whole.
  /// </summary>
  public short GetMaximum(uint secondaryAxisValueIndex) {
    short ret = GHSwigDllWrapperPINVOKE.CSeriesShort2D_GetMaximum(swigCPtr, secondaryAxisValueIndex);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public short GetMinimum(uint secondaryAxisValueIndex) {
    short ret = GHSwigDllWrapperPINVOKE.CSeriesShort2D_GetMinimum(swigCPtr, secondaryAxisValueIndex);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override double GetMean(uint secondaryAxisValueIndex) {
    double ret = GHSwigDllWrapperPINVOKE.CSeriesShort2D_GetMean(swigCPtr, secondaryAxisValueIndex);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Returns a position, not a value; GetData with that position and the same secondary index reads
  /// the value.
  /// </summary>
  public override uint GetIndexOfMaximum(uint secondaryAxisValueIndex) {
    uint ret = GHSwigDllWrapperPINVOKE.CSeriesShort2D_GetIndexOfMaximum(swigCPtr, secondaryAxisValueIndex);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override uint GetIndexOfMinimum(uint secondaryAxisValueIndex) {
    uint ret = GHSwigDllWrapperPINVOKE.CSeriesShort2D_GetIndexOfMinimum__SWIG_0(swigCPtr, secondaryAxisValueIndex);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Parameterless overload uses its own native entry and takes no secondary-axis index.
  /// </summary>
  public uint GetIndexOfMinimum() {
    uint ret = GHSwigDllWrapperPINVOKE.CSeriesShort2D_GetIndexOfMinimum__SWIG_1(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Declared virtual here rather than overriding the base, so it exists only on this type.
  /// </summary>
  public virtual uint GetGlobalIndexOfMaximum(uint secondaryAxisValueIndex) {
    uint ret = GHSwigDllWrapperPINVOKE.CSeriesShort2D_GetGlobalIndexOfMaximum(swigCPtr, secondaryAxisValueIndex);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual uint GetGlobalIndexOfMinimum(uint secondaryAxisValueIndex) {
    uint ret = GHSwigDllWrapperPINVOKE.CSeriesShort2D_GetGlobalIndexOfMinimum__SWIG_0(swigCPtr, secondaryAxisValueIndex);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public uint GetGlobalIndexOfMinimum() {
    uint ret = GHSwigDllWrapperPINVOKE.CSeriesShort2D_GetGlobalIndexOfMinimum__SWIG_1(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The flag is forwarded to native code; the parameterless overload below calls a different
  /// native entry and does not take it.
  /// </summary>
  public override void ClearData(bool fromIncrementalWrite) {
    GHSwigDllWrapperPINVOKE.CSeriesShort2D_ClearData__SWIG_0(swigCPtr, fromIncrementalWrite);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public void ClearData() {
    GHSwigDllWrapperPINVOKE.CSeriesShort2D_ClearData__SWIG_1(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public override bool HasCachedData() {
    bool ret = GHSwigDllWrapperPINVOKE.CSeriesShort2D_HasCachedData(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public bool HasCachedDataAtIndexOfSecondaryAxisValue(uint indexOfSecondaryAxisValue) {
    bool ret = GHSwigDllWrapperPINVOKE.CSeriesShort2D_HasCachedDataAtIndexOfSecondaryAxisValue(swigCPtr, indexOfSecondaryAxisValue);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Looks up cached data by a secondary-axis value rather than by its index; the string overload
  /// does the same for text axis values.
  /// </summary>
  public bool HasCachedDataAtSecondaryAxisValueDouble(double secondaryAxisValue) {
    bool ret = GHSwigDllWrapperPINVOKE.CSeriesShort2D_HasCachedDataAtSecondaryAxisValueDouble(swigCPtr, secondaryAxisValue);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public bool HasCachedDataAtSecondaryAxisValueString(string secondaryAxisValue) {
    bool ret = GHSwigDllWrapperPINVOKE.CSeriesShort2D_HasCachedDataAtSecondaryAxisValueString(swigCPtr, secondaryAxisValue);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The returned vector is owning, as in GetSeriesData.
  /// </summary>
  public VectorOfShort GetSeriesDataAtSecondaryAxisValueDouble(double secondaryAxisValue) {
    VectorOfShort ret = new VectorOfShort(GHSwigDllWrapperPINVOKE.CSeriesShort2D_GetSeriesDataAtSecondaryAxisValueDouble(swigCPtr, secondaryAxisValue), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public VectorOfShort GetSeriesDataAtSecondaryAxisValueString(string secondaryAxisValue) {
    VectorOfShort ret = new VectorOfShort(GHSwigDllWrapperPINVOKE.CSeriesShort2D_GetSeriesDataAtSecondaryAxisValueString(swigCPtr, secondaryAxisValue), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

}
