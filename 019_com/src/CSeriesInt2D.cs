/// <summary>
/// Wraps a native two-dimensional integer series behind the ISeries base class, with swigCPtr as
/// the handle to the native object. Each public member forwards to a matching
/// GHSwigDllWrapperPINVOKE entry, then checks SWIGPendingException, so a native failure reaches the
/// caller as a managed exception and any return value is dropped. Vector arguments cross by their
/// handles, while vector and group results come back in new wrappers that own the returned native
/// memory. The native object lasts until Dispose, which deletes it only when owned and always
/// clears the handle before the base releases its own upcast handle.
/// </summary>
public class CSeriesInt2D : ISeries {
  /// <summary>
  /// Typed as this derived class, and held as a HandleRef so the wrapper stays reachable while a
  /// P/Invoke call is running. It becomes a zero handle after Dispose.
  /// </summary>
  private System.Runtime.InteropServices.HandleRef swigCPtr;
  /// <summary>
  /// Decides whether Dispose deletes the native object. It is tracked apart from the base class's
  /// ownership of its upcast handle.
  /// </summary>
  private bool swigCMemOwnDerived;

  /// <summary>
  /// The base receives the upcast pointer with ownership always true, so it manages its own handle,
  /// while deletion of this object follows cMemoryOwn. Both handles are set before any member can
  /// run.
  /// </summary>
  internal CSeriesInt2D(System.IntPtr cPtr, bool cMemoryOwn) : base(GHSwigDllWrapperPINVOKE.CSeriesInt2D_SWIGSmartPtrUpcast(cPtr), true) {
    swigCMemOwnDerived = cMemoryOwn;
    swigCPtr = new System.Runtime.InteropServices.HandleRef(this, cPtr);
  }

  internal static System.Runtime.InteropServices.HandleRef getCPtr(CSeriesInt2D obj) {
    // A null wrapper maps to a zero handle, so native calls receive a null pointer instead of the
    // managed side throwing NullReferenceException.
    return (obj == null) ? new System.Runtime.InteropServices.HandleRef(null, System.IntPtr.Zero) : obj.swigCPtr;
  }

  protected override void Dispose(bool disposing) {
    // Locking on the instance serializes concurrent Dispose calls on the same object.
    lock(this) {
      // A repeat call is harmless. For example, the first call on an owned object deletes it and
      // zeroes the handle, and a second call finds Zero and goes straight to base.Dispose.
      if (swigCPtr.Handle != System.IntPtr.Zero) {
        if (swigCMemOwnDerived) {
          // The flag is cleared before the delete, so a re-entrant call cannot delete the same
          // native object twice.
          swigCMemOwnDerived = false;
          GHSwigDllWrapperPINVOKE.delete_CSeriesInt2D(swigCPtr);
        }
        // The handle is reset even when the object was not owned, so later calls pass a null
        // pointer instead of a stale one.
        swigCPtr = new System.Runtime.InteropServices.HandleRef(null, System.IntPtr.Zero);
      }
      // This runs on every call, including when the handle is already zero, so the base always
      // gets to release its upcast handle.
      base.Dispose(disposing);
    }
  }

  /// <summary>
  /// The new native object is passed with ownership true, so Dispose deletes it. The pending check
  /// runs only after the this(...) chain has built both handles.
  /// </summary>
  public CSeriesInt2D(string seriesName, string quantityCode) : this(GHSwigDllWrapperPINVOKE.new_CSeriesInt2D__SWIG_0(seriesName, quantityCode), true) {
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Calls its own native constructor overload and does not delegate to the two-argument
  /// constructor.
  /// </summary>
  public CSeriesInt2D(string seriesName) : this(GHSwigDllWrapperPINVOKE.new_CSeriesInt2D__SWIG_1(seriesName), true) {
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public override bool Equals(ISeries value) {
    // A null value becomes a zero handle through ISeries.getCPtr, and the comparison is done
    // entirely in native code.
    bool ret = GHSwigDllWrapperPINVOKE.CSeriesInt2D_Equals(swigCPtr, ISeries.getCPtr(value));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override string GetName() {
    string ret = GHSwigDllWrapperPINVOKE.CSeriesInt2D_GetName(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override string GetQuantityCode() {
    string ret = GHSwigDllWrapperPINVOKE.CSeriesInt2D_GetQuantityCode(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override DataType GetDataType() {
    // The native integer is cast without validation, so an unknown code yields an unnamed DataType
    // value and not an exception.
    DataType ret = (DataType)GHSwigDllWrapperPINVOKE.CSeriesInt2D_GetDataType(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public void AddSeriesPoints(VectorOfVectorOfInt data) {
    // Only the vector's handle is passed. Nothing is copied on the managed side.
    GHSwigDllWrapperPINVOKE.CSeriesInt2D_AddSeriesPoints__SWIG_0(swigCPtr, VectorOfVectorOfInt.getCPtr(data));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public void AddSeriesPoints(SWIGTYPE_p_std__vectorT_std__pairT_int_const_pconst_int_const_pconst_t_t input) {
    // The argument is an opaque pointer type with no managed accessors, so callers can only supply
    // a handle they already hold.
    GHSwigDllWrapperPINVOKE.CSeriesInt2D_AddSeriesPoints__SWIG_1(swigCPtr, SWIGTYPE_p_std__vectorT_std__pairT_int_const_pconst_int_const_pconst_t_t.getCPtr(input));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public void AddSeriesPoint(SWIGTYPE_p_int pFirstInclusive, SWIGTYPE_p_int pLastExclusive) {
    // Both int pointers are forwarded unchanged. Their order and bounds are not checked here.
    GHSwigDllWrapperPINVOKE.CSeriesInt2D_AddSeriesPoint__SWIG_0(swigCPtr, SWIGTYPE_p_int.getCPtr(pFirstInclusive), SWIGTYPE_p_int.getCPtr(pLastExclusive));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public void AddSeriesPoint(VectorOfInt data) {
    GHSwigDllWrapperPINVOKE.CSeriesInt2D_AddSeriesPoint__SWIG_1(swigCPtr, VectorOfInt.getCPtr(data));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public VectorOfVectorOfInt GetSeriesData() {
    // The result is wrapped with ownership true, so disposing the returned vector frees its native
    // memory, independently of this series.
    VectorOfVectorOfInt ret = new VectorOfVectorOfInt(GHSwigDllWrapperPINVOKE.CSeriesInt2D_GetSeriesData(swigCPtr), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public VectorOfInt GetSeriesDataAtIndexOfSecondaryAxisValue(uint indexOfSecondaryAxisValue) {
    // The index is a uint, so negative values cannot be expressed. No range check is made before
    // the native call.
    VectorOfInt ret = new VectorOfInt(GHSwigDllWrapperPINVOKE.CSeriesInt2D_GetSeriesDataAtIndexOfSecondaryAxisValue(swigCPtr, indexOfSecondaryAxisValue), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override System.IntPtr GetData(uint primaryAxisValueIndex, uint secondaryAxisValueIndex) {
    // A bare address is returned. Nothing on the managed side wraps, tracks or frees it.
    System.IntPtr ret = GHSwigDllWrapperPINVOKE.CSeriesInt2D_GetData(swigCPtr, primaryAxisValueIndex, secondaryAxisValueIndex);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public void SetSeriesData(SWIGTYPE_p_std__vectorT_std__pairT_int_const_pconst_int_const_pconst_t_t input) {
    GHSwigDllWrapperPINVOKE.CSeriesInt2D_SetSeriesData__SWIG_0(swigCPtr, SWIGTYPE_p_std__vectorT_std__pairT_int_const_pconst_int_const_pconst_t_t.getCPtr(input));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public void SetSeriesData(VectorOfVectorOfInt data) {
    GHSwigDllWrapperPINVOKE.CSeriesInt2D_SetSeriesData__SWIG_1(swigCPtr, VectorOfVectorOfInt.getCPtr(data));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public void SetSeriesDataAtIndexOfSecondaryAxisValue(uint indexOfSecondaryAxisValue, VectorOfInt data) {
    // The index and the vector handle are forwarded in the order the native entry expects.
    GHSwigDllWrapperPINVOKE.CSeriesInt2D_SetSeriesDataAtIndexOfSecondaryAxisValue(swigCPtr, indexOfSecondaryAxisValue, VectorOfInt.getCPtr(data));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public void SetSeriesDataWithTranspose(VectorOfVectorOfInt data) {
    GHSwigDllWrapperPINVOKE.CSeriesInt2D_SetSeriesDataWithTranspose__SWIG_0(swigCPtr, VectorOfVectorOfInt.getCPtr(data));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public void SetSeriesData(VectorOfVectorOfInt data, uint inputInnerMinIndexToTake, uint inputInnerMaxIndexToTake, uint inputOuterMinIndexToTake, uint inputOuterMaxIndexToTake) {
    // The four bounds are forwarded as inner min, inner max, outer min, outer max. Because all
    // four are uint, swapping two arguments compiles and silently changes what is taken.
    GHSwigDllWrapperPINVOKE.CSeriesInt2D_SetSeriesData__SWIG_2(swigCPtr, VectorOfVectorOfInt.getCPtr(data), inputInnerMinIndexToTake, inputInnerMaxIndexToTake, inputOuterMinIndexToTake, inputOuterMaxIndexToTake);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public void SetSeriesDataWithTranspose(VectorOfVectorOfInt data, uint inputInnerMinIndexToTake, uint inputInnerMaxIndexToTake, uint inputOuterMinIndexToTake, uint inputOuterMaxIndexToTake) {
    // Uses the same bound order as the five-argument SetSeriesData, but calls the transposing
    // native entry.
    GHSwigDllWrapperPINVOKE.CSeriesInt2D_SetSeriesDataWithTranspose__SWIG_1(swigCPtr, VectorOfVectorOfInt.getCPtr(data), inputInnerMinIndexToTake, inputInnerMaxIndexToTake, inputOuterMinIndexToTake, inputOuterMaxIndexToTake);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public override IGroup GetGroup() {
    global::System.IntPtr cPtr = GHSwigDllWrapperPINVOKE.CSeriesInt2D_GetGroup(swigCPtr);
    // A zero pointer maps to null. Otherwise a new owning IGroup is created, so each call returns
    // a distinct wrapper object.
    IGroup ret = (cPtr == global::System.IntPtr.Zero) ? null : new IGroup(cPtr, true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override uint GetPointCount() {
    uint ret = GHSwigDllWrapperPINVOKE.CSeriesInt2D_GetPointCount(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public uint GetPointCountAtIndexOfSecondaryAxisValue(uint indexOfSecondaryAxisValue) {
    uint ret = GHSwigDllWrapperPINVOKE.CSeriesInt2D_GetPointCountAtIndexOfSecondaryAxisValue(swigCPtr, indexOfSecondaryAxisValue);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public uint GetNumSecondaryAxisValues() {
    uint ret = GHSwigDllWrapperPINVOKE.CSeriesInt2D_GetNumSecondaryAxisValues(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Unlike GetMean, this is not an override, and it returns the series' int type rather than a
  /// double.
  /// </summary>
  public int GetMaximum(uint secondaryAxisValueIndex) {
    int ret = GHSwigDllWrapperPINVOKE.CSeriesInt2D_GetMaximum(swigCPtr, secondaryAxisValueIndex);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public int GetMinimum(uint secondaryAxisValueIndex) {
    int ret = GHSwigDllWrapperPINVOKE.CSeriesInt2D_GetMinimum(swigCPtr, secondaryAxisValueIndex);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override double GetMean(uint secondaryAxisValueIndex) {
    double ret = GHSwigDllWrapperPINVOKE.CSeriesInt2D_GetMean(swigCPtr, secondaryAxisValueIndex);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Overrides the ISeries member. The global-index variants below are introduced here as virtual.
  /// </summary>
  public override uint GetIndexOfMaximum(uint secondaryAxisValueIndex) {
    uint ret = GHSwigDllWrapperPINVOKE.CSeriesInt2D_GetIndexOfMaximum(swigCPtr, secondaryAxisValueIndex);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override uint GetIndexOfMinimum(uint secondaryAxisValueIndex) {
    uint ret = GHSwigDllWrapperPINVOKE.CSeriesInt2D_GetIndexOfMinimum__SWIG_0(swigCPtr, secondaryAxisValueIndex);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// This parameterless overload has its own native entry and does not call the indexed overload.
  /// </summary>
  public uint GetIndexOfMinimum() {
    uint ret = GHSwigDllWrapperPINVOKE.CSeriesInt2D_GetIndexOfMinimum__SWIG_1(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Declared virtual rather than override, so it starts a new virtual chain in this class.
  /// </summary>
  public virtual uint GetGlobalIndexOfMaximum(uint secondaryAxisValueIndex) {
    uint ret = GHSwigDllWrapperPINVOKE.CSeriesInt2D_GetGlobalIndexOfMaximum(swigCPtr, secondaryAxisValueIndex);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual uint GetGlobalIndexOfMinimum(uint secondaryAxisValueIndex) {
    uint ret = GHSwigDllWrapperPINVOKE.CSeriesInt2D_GetGlobalIndexOfMinimum__SWIG_0(swigCPtr, secondaryAxisValueIndex);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Non-virtual, and it uses a native entry separate from the indexed overload.
  /// </summary>
  public uint GetGlobalIndexOfMinimum() {
    uint ret = GHSwigDllWrapperPINVOKE.CSeriesInt2D_GetGlobalIndexOfMinimum__SWIG_1(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override void ClearData(bool fromIncrementalWrite) {
    // The flag is passed straight to native code. The parameterless ClearData below calls a
    // different native entry rather than this overload.
    GHSwigDllWrapperPINVOKE.CSeriesInt2D_ClearData__SWIG_0(swigCPtr, fromIncrementalWrite);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public void ClearData() {
    GHSwigDllWrapperPINVOKE.CSeriesInt2D_ClearData__SWIG_1(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public override bool HasCachedData() {
    bool ret = GHSwigDllWrapperPINVOKE.CSeriesInt2D_HasCachedData(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public bool HasCachedDataAtIndexOfSecondaryAxisValue(uint indexOfSecondaryAxisValue) {
    bool ret = GHSwigDllWrapperPINVOKE.CSeriesInt2D_HasCachedDataAtIndexOfSecondaryAxisValue(swigCPtr, indexOfSecondaryAxisValue);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public bool HasCachedDataAtSecondaryAxisValueDouble(double secondaryAxisValue) {
    // The double lookup key is matched in native code. Nothing on the managed side rounds it or
    // compares tolerance.
    bool ret = GHSwigDllWrapperPINVOKE.CSeriesInt2D_HasCachedDataAtSecondaryAxisValueDouble(swigCPtr, secondaryAxisValue);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public bool HasCachedDataAtSecondaryAxisValueString(string secondaryAxisValue) {
    // A string key goes through its own native entry and is not converted to the double form.
    bool ret = GHSwigDllWrapperPINVOKE.CSeriesInt2D_HasCachedDataAtSecondaryAxisValueString(swigCPtr, secondaryAxisValue);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public VectorOfInt GetSeriesDataAtSecondaryAxisValueDouble(double secondaryAxisValue) {
    // Ownership matches GetSeriesDataAtIndexOfSecondaryAxisValue: the returned vector frees its
    // native memory when disposed.
    VectorOfInt ret = new VectorOfInt(GHSwigDllWrapperPINVOKE.CSeriesInt2D_GetSeriesDataAtSecondaryAxisValueDouble(swigCPtr, secondaryAxisValue), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public VectorOfInt GetSeriesDataAtSecondaryAxisValueString(string secondaryAxisValue) {
    // The string-keyed lookup returns an owning vector, just like the double-keyed variant.
    VectorOfInt ret = new VectorOfInt(GHSwigDllWrapperPINVOKE.CSeriesInt2D_GetSeriesDataAtSecondaryAxisValueString(swigCPtr, secondaryAxisValue), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }
}
