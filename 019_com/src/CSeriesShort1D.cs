/*
 * Wraps a native series of 16-bit integer values so that managed code can build, fill, query and
 * release it through P/Invoke calls on GHSwigDllWrapperPINVOKE. Each public constructor asks a
 * native factory for a new object and hands the pointer to the internal constructor, which keeps
 * the raw handle and an ownership flag and also passes an upcast pointer to the ISeries base.
 * Every method then forwards the stored handle to one native entry point and checks
 * SWIGPendingException afterwards. If the native side recorded an error, that exception is thrown
 * in place of returning a value. Dispose releases the native object once and zeroes the handle.
 */
using System;
using System.Runtime.InteropServices;

public class CSeriesShort1D : ISeries {
  /// <summary>
  /// Native pointer for this series. HandleRef keeps the wrapper reachable until each native call
  /// returns. It becomes zero after Dispose, and later calls then pass a zero pointer.
  /// </summary>
  private HandleRef swigCPtr;
  /// <summary>
  /// True only while this wrapper must delete the native object. The public constructors set it to
  /// true; internal callers choose the value.
  /// </summary>
  private bool swigCMemOwnDerived;

  /// <summary>
  /// The base receives the pointer as converted by CSeriesShort1D_SWIGSmartPtrUpcast, always with
  /// ownership true. This class keeps the unconverted cPtr and its own flag, so base and derived
  /// clean up separately.
  /// </summary>
  internal CSeriesShort1D(IntPtr cPtr, bool cMemoryOwn) : base(GHSwigDllWrapperPINVOKE.CSeriesShort1D_SWIGSmartPtrUpcast(cPtr), true) {
    swigCMemOwnDerived = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// For a null wrapper this returns a handle holding IntPtr.Zero, so the native call gets a zero
  /// pointer instead of a NullReferenceException being thrown here.
  /// </summary>
  internal static HandleRef getCPtr(CSeriesShort1D obj) {
    if (obj != null)
      return obj.swigCPtr;
    else
      return new HandleRef(null, IntPtr.Zero);
  }

  protected override void Dispose(bool disposing) {
    // Locking on the instance makes concurrent Dispose calls run one after another, so only one of
    // them can see a non-zero handle with ownership set.
    lock (this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwnDerived) {
          // The flag is cleared before delete_CSeriesShort1D runs, so a repeated Dispose skips the
          // delete even though the handle is only zeroed afterwards.
          swigCMemOwnDerived = false;
          GHSwigDllWrapperPINVOKE.delete_CSeriesShort1D(swigCPtr);
        }
        // The handle is zeroed even when this wrapper did not own the object, which detaches it
        // from memory owned elsewhere.
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      // The base Dispose runs on every call, including when the handle was already zero.
      base.Dispose(disposing);
    }
  }

  public CSeriesShort1D(string seriesName) : this(GHSwigDllWrapperPINVOKE.new_CSeriesShort1D__SWIG_0(seriesName), true) {
    // The wrapper is fully constructed before this check runs, so a native failure surfaces as an
    // exception thrown from the constructor.
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// numPoints is an unsigned count forwarded unchanged to the native factory.
  /// </summary>
  public CSeriesShort1D(string seriesName, string quantityCode, uint numPoints) : this(GHSwigDllWrapperPINVOKE.new_CSeriesShort1D__SWIG_1(seriesName, quantityCode, numPoints), true) {
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public CSeriesShort1D(string seriesName, string quantityCode) : this(GHSwigDllWrapperPINVOKE.new_CSeriesShort1D__SWIG_2(seriesName, quantityCode), true) {
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public override bool Equals(ISeries value) {
    // A null value reaches the native comparison as a zero pointer through ISeries.getCPtr.
    bool ret = GHSwigDllWrapperPINVOKE.CSeriesShort1D_Equals(swigCPtr, ISeries.getCPtr(value));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override string GetName() {
    string ret = GHSwigDllWrapperPINVOKE.CSeriesShort1D_GetName(swigCPtr);
    // Every method in this class follows this pattern: the native result is discarded and the
    // stored exception thrown whenever one is pending.
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override string GetQuantityCode() {
    string ret = GHSwigDllWrapperPINVOKE.CSeriesShort1D_GetQuantityCode(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override DataType GetDataType() {
    int ret = GHSwigDllWrapperPINVOKE.CSeriesShort1D_GetDataType(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    // The native int is cast without range checking, so a number with no DataType member still
    // produces a DataType value.
    return (DataType)ret;
  }

  public void AddSeriesPoint(short value) {
    GHSwigDllWrapperPINVOKE.CSeriesShort1D_AddSeriesPoint(swigCPtr, value);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public void ReplaceSeriesLastPoint(short value) {
    GHSwigDllWrapperPINVOKE.CSeriesShort1D_ReplaceSeriesLastPoint(swigCPtr, value);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public void AddSeriesPoints(SWIGTYPE_p_short pFirstInclusive, SWIGTYPE_p_short pLastExclusive) {
    // Both pointer wrappers are forwarded as raw pointers. A null wrapper becomes a zero pointer.
    GHSwigDllWrapperPINVOKE.CSeriesShort1D_AddSeriesPoints__SWIG_0(swigCPtr, SWIGTYPE_p_short.getCPtr(pFirstInclusive), SWIGTYPE_p_short.getCPtr(pLastExclusive));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public void AddSeriesPoints(VectorOfShort data) {
    GHSwigDllWrapperPINVOKE.CSeriesShort1D_AddSeriesPoints__SWIG_1(swigCPtr, VectorOfShort.getCPtr(data));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public void SetSeriesData(SWIGTYPE_p_short pFirstInclusive, SWIGTYPE_p_short pLastExclusive) {
    // Same pointer-pair forwarding as AddSeriesPoints, but it goes to the SetSeriesData entry
    // point.
    GHSwigDllWrapperPINVOKE.CSeriesShort1D_SetSeriesData__SWIG_0(swigCPtr, SWIGTYPE_p_short.getCPtr(pFirstInclusive), SWIGTYPE_p_short.getCPtr(pLastExclusive));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public void SetSeriesData(VectorOfShort data) {
    GHSwigDllWrapperPINVOKE.CSeriesShort1D_SetSeriesData__SWIG_1(swigCPtr, VectorOfShort.getCPtr(data));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public VectorOfShort GetSeriesData() {
    // The returned vector is created with ownership true, so disposing it releases the native copy
    // that GetSeriesData returned.
    VectorOfShort ret = new VectorOfShort(GHSwigDllWrapperPINVOKE.CSeriesShort1D_GetSeriesData(swigCPtr), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override IGroup GetGroup() {
    IntPtr cPtr = GHSwigDllWrapperPINVOKE.CSeriesShort1D_GetGroup(swigCPtr);
    // A zero pointer maps to null. Otherwise each call builds a new IGroup wrapper that claims
    // ownership of the returned pointer.
    IGroup ret = (cPtr == IntPtr.Zero) ? null : new IGroup(cPtr, true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override uint GetPointCount() {
    uint ret = GHSwigDllWrapperPINVOKE.CSeriesShort1D_GetPointCount(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public uint GetIndexInGroup() {
    uint ret = GHSwigDllWrapperPINVOKE.CSeriesShort1D_GetIndexInGroup(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override IntPtr GetData(uint pointIndex, uint arg1) {
    // This returns a raw native address; the caller must interpret it as the series data type.
    IntPtr ret = GHSwigDllWrapperPINVOKE.CSeriesShort1D_GetData__SWIG_0(swigCPtr, pointIndex, arg1);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public IntPtr GetData(uint pointIndex) {
    // This one-argument overload is a separate native entry point and is not an override.
    IntPtr ret = GHSwigDllWrapperPINVOKE.CSeriesShort1D_GetData__SWIG_1(swigCPtr, pointIndex);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public short GetMaximum() {
    short ret = GHSwigDllWrapperPINVOKE.CSeriesShort1D_GetMaximum(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public short GetMinimum() {
    short ret = GHSwigDllWrapperPINVOKE.CSeriesShort1D_GetMinimum(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// This override takes a secondary-axis index; the parameterless GetMean below calls a different
  /// native entry point.
  /// </summary>
  public override double GetMean(uint secondaryAxisValueIndex) {
    double ret = GHSwigDllWrapperPINVOKE.CSeriesShort1D_GetMean__SWIG_0(swigCPtr, secondaryAxisValueIndex);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public double GetMean() {
    double ret = GHSwigDllWrapperPINVOKE.CSeriesShort1D_GetMean__SWIG_1(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override uint GetIndexOfMaximum(uint arg0) {
    // The meaning of arg0 is defined natively; this overload only forwards it.
    uint ret = GHSwigDllWrapperPINVOKE.CSeriesShort1D_GetIndexOfMaximum__SWIG_0(swigCPtr, arg0);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public uint GetIndexOfMaximum() {
    uint ret = GHSwigDllWrapperPINVOKE.CSeriesShort1D_GetIndexOfMaximum__SWIG_1(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override uint GetIndexOfMinimum(uint arg0) {
    uint ret = GHSwigDllWrapperPINVOKE.CSeriesShort1D_GetIndexOfMinimum__SWIG_0(swigCPtr, arg0);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public uint GetIndexOfMinimum() {
    uint ret = GHSwigDllWrapperPINVOKE.CSeriesShort1D_GetIndexOfMinimum__SWIG_1(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// This overload is declared virtual rather than override, unlike GetIndexOfMaximum, so
  /// subclasses can replace it.
  /// </summary>
  public virtual uint GetGlobalIndexOfMaximum(uint arg0) {
    uint ret = GHSwigDllWrapperPINVOKE.CSeriesShort1D_GetGlobalIndexOfMaximum__SWIG_0(swigCPtr, arg0);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public uint GetGlobalIndexOfMaximum() {
    uint ret = GHSwigDllWrapperPINVOKE.CSeriesShort1D_GetGlobalIndexOfMaximum__SWIG_1(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual uint GetGlobalIndexOfMinimum(uint arg0) {
    uint ret = GHSwigDllWrapperPINVOKE.CSeriesShort1D_GetGlobalIndexOfMinimum__SWIG_0(swigCPtr, arg0);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public uint GetGlobalIndexOfMinimum() {
    uint ret = GHSwigDllWrapperPINVOKE.CSeriesShort1D_GetGlobalIndexOfMinimum__SWIG_1(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override void ClearData(bool fromIncrementalWrite) {
    // fromIncrementalWrite is passed straight to the native ClearData. The parameterless overload
    // below uses a separate entry point.
    GHSwigDllWrapperPINVOKE.CSeriesShort1D_ClearData__SWIG_0(swigCPtr, fromIncrementalWrite);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public void ClearData() {
    GHSwigDllWrapperPINVOKE.CSeriesShort1D_ClearData__SWIG_1(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }
}
