/*
 * Wraps a native two-dimensional series of long values so that managed code can create it, fill
 * it, read it back and query statistics per secondary-axis index. Each public member makes one
 * platform-invoke call with the native handle and then checks the pending-exception slot,
 * rethrowing any error raised on the native side before it returns. Ownership of the native object
 * is tracked twice: the base class holds an upcast pointer, and this class holds its own pointer
 * and flag. Disposing releases the derived pointer first and then lets the base release its own.
 */
using System;
using System.Runtime.InteropServices;

public class CSeriesLong2D : ISeries {
  /// <summary>
  /// Native pointer for this object, wrapped in a HandleRef so the managed wrapper stays reachable
  /// until each platform-invoke call that uses it returns; it is zeroed on dispose.
  /// </summary>
  private HandleRef swigCPtr;
  /// <summary>
  /// True when this wrapper must delete the native object. It is kept apart from the base class's
  /// own ownership flag.
  /// </summary>
  private bool swigCMemOwnDerived;

  /// <summary>
  /// The base receives the pointer converted by the native upcast function, and the base's
  /// ownership flag is always true, whatever cMemoryOwn says. Only the derived flag follows the
  /// caller's choice.
  /// </summary>
  internal CSeriesLong2D(IntPtr cPtr, bool cMemoryOwn) : base(GHSwigDllWrapperPINVOKE.CSeriesLong2D_SWIGSmartPtrUpcast(cPtr), true) {
    swigCMemOwnDerived = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// A null wrapper maps to a zero handle, so native functions receive a null pointer instead of a
  /// managed exception being thrown here.
  /// </summary>
  internal static HandleRef getCPtr(CSeriesLong2D obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// The lock serialises concurrent Dispose calls on the same instance. Clearing the flag before
  /// the delete, and zeroing the handle afterwards, make a second call skip the native delete.
  /// base.Dispose runs every time, even when the handle was already zero, so the base's upcast
  /// pointer is handled on its own terms.
  /// </summary>
  protected override void Dispose(bool disposing) {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwnDerived) {
          swigCMemOwnDerived = false;
          GHSwigDllWrapperPINVOKE.delete_CSeriesLong2D(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      base.Dispose(disposing);
    }
  }

  /// <summary>
  /// The native constructor runs inside the chained this(...) call, so the wrapper already owns the
  /// new object when a pending native exception is rethrown here.
  /// </summary>
  public CSeriesLong2D(string seriesName, string quantityCode) : this(GHSwigDllWrapperPINVOKE.new_CSeriesLong2D__SWIG_0(seriesName, quantityCode), true) {
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Same creation path as the two-argument constructor, but it calls a separate native constructor
  /// that takes only the series name.
  /// </summary>
  public CSeriesLong2D(string seriesName) : this(GHSwigDllWrapperPINVOKE.new_CSeriesLong2D__SWIG_1(seriesName), true) {
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// The argument is passed as its base-class handle; a null argument becomes a zero pointer
  /// through ISeries.getCPtr.
  /// </summary>
  public override bool Equals(ISeries value) {
    bool ret = GHSwigDllWrapperPINVOKE.CSeriesLong2D_Equals(swigCPtr, ISeries.getCPtr(value));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override string GetName() {
    string ret = GHSwigDllWrapperPINVOKE.CSeriesLong2D_GetName(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override string GetQuantityCode() {
    string ret = GHSwigDllWrapperPINVOKE.CSeriesLong2D_GetQuantityCode(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The native int is cast directly to DataType without validation, so a value with no named enum
  /// member still comes back as that number.
  /// </summary>
  public override DataType GetDataType() {
    int ret = GHSwigDllWrapperPINVOKE.CSeriesLong2D_GetDataType(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return (DataType)ret;
  }

  /// <summary>
  /// Each overload goes to its own native entry point; this one takes a vector of vectors, while
  /// the next takes a vector of pointer pairs.
  /// </summary>
  public void AddSeriesPoints(VectorOfVectorOfLong data) {
    GHSwigDllWrapperPINVOKE.CSeriesLong2D_AddSeriesPoints__SWIG_0(swigCPtr, VectorOfVectorOfLong.getCPtr(data));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public void AddSeriesPoints(SWIGTYPE_p_std__vectorT_std__pairT_long_const_pconst_long_const_pconst_t_t input) {
    GHSwigDllWrapperPINVOKE.CSeriesLong2D_AddSeriesPoints__SWIG_1(swigCPtr, SWIGTYPE_p_std__vectorT_std__pairT_long_const_pconst_long_const_pconst_t_t.getCPtr(input));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// The parameter names describe a half-open range from pFirstInclusive up to but not including
  /// pLastExclusive. Both are passed as raw pointers with no managed-side check.
  /// </summary>
  public void AddSeriesPoint(SWIGTYPE_p_long pFirstInclusive, SWIGTYPE_p_long pLastExclusive) {
    GHSwigDllWrapperPINVOKE.CSeriesLong2D_AddSeriesPoint__SWIG_0(swigCPtr, SWIGTYPE_p_long.getCPtr(pFirstInclusive), SWIGTYPE_p_long.getCPtr(pLastExclusive));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public void AddSeriesPoint(VectorOfLong data) {
    GHSwigDllWrapperPINVOKE.CSeriesLong2D_AddSeriesPoint__SWIG_1(swigCPtr, VectorOfLong.getCPtr(data));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public VectorOfVectorOfLong GetSeriesData() {
    // The returned vector wrapper is created with ownership true, so the caller's object is
    // responsible for the native copy. It is built before the exception check, so on error it is
    // simply dropped.
    VectorOfVectorOfLong ret = new VectorOfVectorOfLong(GHSwigDllWrapperPINVOKE.CSeriesLong2D_GetSeriesData(swigCPtr), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Selects one inner vector by index; the uint type rules out negative values, but the upper
  /// bound is not checked here.
  /// </summary>
  public VectorOfLong GetSeriesDataAtIndexOfSecondaryAxisValue(uint indexOfSecondaryAxisValue) {
    VectorOfLong ret = new VectorOfLong(GHSwigDllWrapperPINVOKE.CSeriesLong2D_GetSeriesDataAtIndexOfSecondaryAxisValue(swigCPtr, indexOfSecondaryAxisValue), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Returns the native pointer unchanged. This wrapper takes no ownership of it and does not
  /// interpret what it points to.
  /// </summary>
  public override IntPtr GetData(uint primaryAxisValueIndex, uint secondaryAxisValueIndex) {
    IntPtr ret = GHSwigDllWrapperPINVOKE.CSeriesLong2D_GetData(swigCPtr, primaryAxisValueIndex, secondaryAxisValueIndex);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Replaces the series contents from a vector of pointer pairs, through the first of three
  /// SetSeriesData entry points.
  /// </summary>
  public void SetSeriesData(SWIGTYPE_p_std__vectorT_std__pairT_long_const_pconst_long_const_pconst_t_t input) {
    GHSwigDllWrapperPINVOKE.CSeriesLong2D_SetSeriesData__SWIG_0(swigCPtr, SWIGTYPE_p_std__vectorT_std__pairT_long_const_pconst_long_const_pconst_t_t.getCPtr(input));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public void SetSeriesData(VectorOfVectorOfLong data) {
    GHSwigDllWrapperPINVOKE.CSeriesLong2D_SetSeriesData__SWIG_1(swigCPtr, VectorOfVectorOfLong.getCPtr(data));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Writes one inner vector at the given secondary-axis index. Any range check is left to the
  /// native side.
  /// </summary>
  public void SetSeriesDataAtIndexOfSecondaryAxisValue(uint indexOfSecondaryAxisValue, VectorOfLong data) {
    GHSwigDllWrapperPINVOKE.CSeriesLong2D_SetSeriesDataAtIndexOfSecondaryAxisValue(swigCPtr, indexOfSecondaryAxisValue, VectorOfLong.getCPtr(data));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Uses a separate native entry point from SetSeriesData for the same vector-of-vectors input.
  /// </summary>
  public void SetSeriesDataWithTranspose(VectorOfVectorOfLong data) {
    GHSwigDllWrapperPINVOKE.CSeriesLong2D_SetSeriesDataWithTranspose__SWIG_0(swigCPtr, VectorOfVectorOfLong.getCPtr(data));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// The four index bounds are forwarded as given; this wrapper does not check their order or their
  /// range against the size of data.
  /// </summary>
  public void SetSeriesData(VectorOfVectorOfLong data, uint inputInnerMinIndexToTake, uint inputInnerMaxIndexToTake, uint inputOuterMinIndexToTake, uint inputOuterMaxIndexToTake) {
    GHSwigDllWrapperPINVOKE.CSeriesLong2D_SetSeriesData__SWIG_2(swigCPtr, VectorOfVectorOfLong.getCPtr(data), inputInnerMinIndexToTake, inputInnerMaxIndexToTake, inputOuterMinIndexToTake, inputOuterMaxIndexToTake);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Takes the same four bounds as the bounded SetSeriesData overload, but goes through the
  /// transposing entry point.
  /// </summary>
  public void SetSeriesDataWithTranspose(VectorOfVectorOfLong data, uint inputInnerMinIndexToTake, uint inputInnerMaxIndexToTake, uint inputOuterMinIndexToTake, uint inputOuterMaxIndexToTake) {
    GHSwigDllWrapperPINVOKE.CSeriesLong2D_SetSeriesDataWithTranspose__SWIG_1(swigCPtr, VectorOfVectorOfLong.getCPtr(data), inputInnerMinIndexToTake, inputInnerMaxIndexToTake, inputOuterMinIndexToTake, inputOuterMaxIndexToTake);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public override IGroup GetGroup() {
    IntPtr cPtr = GHSwigDllWrapperPINVOKE.CSeriesLong2D_GetGroup(swigCPtr);
    // A zero pointer means the series has no group and yields null; otherwise the new IGroup
    // wrapper owns the returned pointer.
    IGroup ret = (cPtr == IntPtr.Zero) ? null : new IGroup(cPtr, true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override uint GetPointCount() {
    uint ret = GHSwigDllWrapperPINVOKE.CSeriesLong2D_GetPointCount(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Point count for one secondary-axis index, whereas GetPointCount takes no index.
  /// </summary>
  public uint GetPointCountAtIndexOfSecondaryAxisValue(uint indexOfSecondaryAxisValue) {
    uint ret = GHSwigDllWrapperPINVOKE.CSeriesLong2D_GetPointCountAtIndexOfSecondaryAxisValue(swigCPtr, indexOfSecondaryAxisValue);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public uint GetNumSecondaryAxisValues() {
    uint ret = GHSwigDllWrapperPINVOKE.CSeriesLong2D_GetNumSecondaryAxisValues(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The native result is returned as an int.
  /// </summary>
  public int GetMaximum(uint secondaryAxisValueIndex) {
    int ret = GHSwigDllWrapperPINVOKE.CSeriesLong2D_GetMaximum(swigCPtr, secondaryAxisValueIndex);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public int GetMinimum(uint secondaryAxisValueIndex) {
    int ret = GHSwigDllWrapperPINVOKE.CSeriesLong2D_GetMinimum(swigCPtr, secondaryAxisValueIndex);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override double GetMean(uint secondaryAxisValueIndex) {
    double ret = GHSwigDllWrapperPINVOKE.CSeriesLong2D_GetMean(swigCPtr, secondaryAxisValueIndex);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Returns a position for the given secondary-axis index, in contrast with the GetGlobalIndexOf
  /// methods below, which call separate native functions.
  /// </summary>
  public override uint GetIndexOfMaximum(uint secondaryAxisValueIndex) {
    uint ret = GHSwigDllWrapperPINVOKE.CSeriesLong2D_GetIndexOfMaximum(swigCPtr, secondaryAxisValueIndex);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override uint GetIndexOfMinimum(uint secondaryAxisValueIndex) {
    uint ret = GHSwigDllWrapperPINVOKE.CSeriesLong2D_GetIndexOfMinimum__SWIG_0(swigCPtr, secondaryAxisValueIndex);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// This overload takes no index and calls a different native function from the indexed override
  /// above.
  /// </summary>
  public uint GetIndexOfMinimum() {
    uint ret = GHSwigDllWrapperPINVOKE.CSeriesLong2D_GetIndexOfMinimum__SWIG_1(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Declared virtual, so a subclass can replace the managed forwarding; the base behaviour is one
  /// native call.
  /// </summary>
  public virtual uint GetGlobalIndexOfMaximum(uint secondaryAxisValueIndex) {
    uint ret = GHSwigDllWrapperPINVOKE.CSeriesLong2D_GetGlobalIndexOfMaximum(swigCPtr, secondaryAxisValueIndex);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual uint GetGlobalIndexOfMinimum(uint secondaryAxisValueIndex) {
    uint ret = GHSwigDllWrapperPINVOKE.CSeriesLong2D_GetGlobalIndexOfMinimum__SWIG_0(swigCPtr, secondaryAxisValueIndex);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Takes no index and calls its own native function, distinct from the indexed virtual version.
  /// </summary>
  public uint GetGlobalIndexOfMinimum() {
    uint ret = GHSwigDllWrapperPINVOKE.CSeriesLong2D_GetGlobalIndexOfMinimum__SWIG_1(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The flag is passed straight through; the overload without a flag calls a separate native
  /// function rather than supplying a default here.
  /// </summary>
  public override void ClearData(bool fromIncrementalWrite) {
    GHSwigDllWrapperPINVOKE.CSeriesLong2D_ClearData__SWIG_0(swigCPtr, fromIncrementalWrite);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public void ClearData() {
    GHSwigDllWrapperPINVOKE.CSeriesLong2D_ClearData__SWIG_1(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public override bool HasCachedData() {
    bool ret = GHSwigDllWrapperPINVOKE.CSeriesLong2D_HasCachedData(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The cached-data checks come in three forms of lookup: by secondary-axis index, by double value
  /// and by string value.
  /// </summary>
  public bool HasCachedDataAtIndexOfSecondaryAxisValue(uint indexOfSecondaryAxisValue) {
    bool ret = GHSwigDllWrapperPINVOKE.CSeriesLong2D_HasCachedDataAtIndexOfSecondaryAxisValue(swigCPtr, indexOfSecondaryAxisValue);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public bool HasCachedDataAtSecondaryAxisValueDouble(double secondaryAxisValue) {
    bool ret = GHSwigDllWrapperPINVOKE.CSeriesLong2D_HasCachedDataAtSecondaryAxisValueDouble(swigCPtr, secondaryAxisValue);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public bool HasCachedDataAtSecondaryAxisValueString(string secondaryAxisValue) {
    bool ret = GHSwigDllWrapperPINVOKE.CSeriesLong2D_HasCachedDataAtSecondaryAxisValueString(swigCPtr, secondaryAxisValue);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Looks up the inner vector by a double axis value rather than an index. The returned wrapper
  /// owns the native vector, as in GetSeriesData.
  /// </summary>
  public VectorOfLong GetSeriesDataAtSecondaryAxisValueDouble(double secondaryAxisValue) {
    VectorOfLong ret = new VectorOfLong(GHSwigDllWrapperPINVOKE.CSeriesLong2D_GetSeriesDataAtSecondaryAxisValueDouble(swigCPtr, secondaryAxisValue), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Same lookup keyed by a string axis value; a null string is passed through to the native side.
  /// </summary>
  public VectorOfLong GetSeriesDataAtSecondaryAxisValueString(string secondaryAxisValue) {
    VectorOfLong ret = new VectorOfLong(GHSwigDllWrapperPINVOKE.CSeriesLong2D_GetSeriesDataAtSecondaryAxisValueString(swigCPtr, secondaryAxisValue), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

}
