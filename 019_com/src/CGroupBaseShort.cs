/// <summary>
/// Wraps a native group object of short data and forwards every call across the P/Invoke boundary
/// through GHSwigDllWrapperPINVOKE, passing swigCPtr as the receiver. Each forwarding method
/// follows the same order: call native, check SWIGPendingException, then return the converted
/// result. A native error is recorded during the call and rethrown here as a managed exception.
/// Enums cross as int and come back cast to their C# enum. Native objects that are returned are
/// wrapped in new managed objects that own them. Dispose releases this object's native pointer when
/// it owns it, then lets the IGroup base release its own handle.
/// </summary>
public class CGroupBaseShort : IGroup {
  /// <summary>
  /// Holds the native pointer together with this wrapper, so the garbage collector cannot finalize
  /// the wrapper while a native call is still using the pointer. It is reset to a zero handle once
  /// disposed.
  /// </summary>
  private global::System.Runtime.InteropServices.HandleRef swigCPtr;
  /// <summary>
  /// Whether Dispose must delete the native object through this class; it is tracked apart from the
  /// base class's ownership, which the constructor always sets to true.
  /// </summary>
  private bool swigCMemOwnDerived;

  /// <summary>
  /// The base receives the pointer returned by CGroupBaseShort_SWIGSmartPtrUpcast, not cPtr itself,
  /// and is always told it owns that pointer. This class keeps the raw cPtr for its own calls, and
  /// its deletion duty comes only from cMemoryOwn.
  /// </summary>
  internal CGroupBaseShort(global::System.IntPtr cPtr, bool cMemoryOwn) : base(GHSwigDllWrapperPINVOKE.CGroupBaseShort_SWIGSmartPtrUpcast(cPtr), true) {
    swigCMemOwnDerived = cMemoryOwn;
    swigCPtr = new global::System.Runtime.InteropServices.HandleRef(this, cPtr);
  }

  /// <summary>
  /// A null wrapper maps to a zero handle, so native code receives a null pointer instead of the
  /// managed side throwing; Equals and AddSeries-style callers rely on this.
  /// </summary>
  internal static global::System.Runtime.InteropServices.HandleRef getCPtr(CGroupBaseShort obj) {
    return (obj == null) ? new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// Runs under a lock on this instance, so concurrent Dispose calls cannot both delete the native
  /// object. A second call finds the handle already zero and skips straight to the base.
  /// </summary>
  protected override void Dispose(bool disposing) {
    lock(this) {
      if(swigCPtr.Handle != global::System.IntPtr.Zero) {
        if (swigCMemOwnDerived) {
          // The flag is cleared before the native delete, so even a re-entrant or repeated call
          // can never issue delete_CGroupBaseShort twice for the same pointer.
          swigCMemOwnDerived = false;
          GHSwigDllWrapperPINVOKE.delete_CGroupBaseShort(swigCPtr);
        }
        // The handle is zeroed whether or not this wrapper owned the object, so a non-owning
        // wrapper also stops referring to native memory after Dispose.
        swigCPtr = new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero);
      }
      // Always reached, even when the handle was already zero, so the base class gets the chance
      // to release the upcast handle it was given in the constructor.
      base.Dispose(disposing);
    }
  }

  /// <summary>
  /// An overload taking CGroupBaseShort, not an override of object.Equals; a null argument reaches
  /// native code as a zero pointer through getCPtr, and native code decides the comparison.
  /// </summary>
  public bool Equals(CGroupBaseShort value) {
    bool ret = GHSwigDllWrapperPINVOKE.CGroupBaseShort_Equals(swigCPtr, CGroupBaseShort.getCPtr(value));
    // The native layer records an error instead of unwinding through managed frames; checking
    // Pending right after the call turns it into a managed exception before any result is
    // returned.
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override string GetHeaderFilePath() {
    string ret = GHSwigDllWrapperPINVOKE.CGroupBaseShort_GetHeaderFilePath(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override string GetHeaderFileName() {
    string ret = GHSwigDllWrapperPINVOKE.CGroupBaseShort_GetHeaderFileName(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override string GetHeaderFileNameWithoutExtension() {
    string ret = GHSwigDllWrapperPINVOKE.CGroupBaseShort_GetHeaderFileNameWithoutExtension(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override string GetDataFilePath() {
    string ret = GHSwigDllWrapperPINVOKE.CGroupBaseShort_GetDataFilePath(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override string GetDataFileName() {
    string ret = GHSwigDllWrapperPINVOKE.CGroupBaseShort_GetDataFileName(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Declared without override, so unlike most members here it is reachable only through a
  /// CGroupBaseShort reference, not through IGroup.
  /// </summary>
  public bool UseGlobalPath() {
    bool ret = GHSwigDllWrapperPINVOKE.CGroupBaseShort_UseGlobalPath(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override string GetOutputDirectory() {
    string ret = GHSwigDllWrapperPINVOKE.CGroupBaseShort_GetOutputDirectory(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Returns the native unsigned value unchanged as uint; no range check or conversion happens on
  /// the managed side.
  /// </summary>
  public override uint GetNumber() {
    uint ret = GHSwigDllWrapperPINVOKE.CGroupBaseShort_GetNumber(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override string GetName() {
    string ret = GHSwigDllWrapperPINVOKE.CGroupBaseShort_GetName(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override string GetConfig() {
    string ret = GHSwigDllWrapperPINVOKE.CGroupBaseShort_GetConfig(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override uint GetHeadRec() {
    uint ret = GHSwigDllWrapperPINVOKE.CGroupBaseShort_GetHeadRec(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override string GetDataSource() {
    string ret = GHSwigDllWrapperPINVOKE.CGroupBaseShort_GetDataSource(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override bool IsBinary() {
    bool ret = GHSwigDllWrapperPINVOKE.CGroupBaseShort_IsBinary(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override DataType GetOutputType() {
    // A C# cast from int to enum does not validate, so a native value with no matching DataType
    // member comes back as an unnamed DataType value rather than throwing.
    DataType ret = (DataType)GHSwigDllWrapperPINVOKE.CGroupBaseShort_GetOutputType(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override void SetOutputType(DataType outputType) {
    // The enum crosses as its underlying int, so the DataType numbering must match the native
    // enumeration.
    GHSwigDllWrapperPINVOKE.CGroupBaseShort_SetOutputType(swigCPtr, (int)outputType);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public override DataType GetPersistedType() {
    DataType ret = (DataType)GHSwigDllWrapperPINVOKE.CGroupBaseShort_GetPersistedType(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override DataType GetDataType() {
    DataType ret = (DataType)GHSwigDllWrapperPINVOKE.CGroupBaseShort_GetDataType(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override uint GetWordLength() {
    uint ret = GHSwigDllWrapperPINVOKE.CGroupBaseShort_GetWordLength(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override VectorOfString GetOptionalVars() {
    // The returned native vector is wrapped with ownership true, so the caller's VectorOfString is
    // responsible for freeing it; each call yields a separate wrapper.
    VectorOfString ret = new VectorOfString(GHSwigDllWrapperPINVOKE.CGroupBaseShort_GetOptionalVars(swigCPtr), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override void AddOptionalVars(VectorOfString optVars) {
    // VectorOfString.getCPtr is used so that a null optVars reaches native code as a zero pointer;
    // the vector is passed by handle, not copied on the managed side.
    GHSwigDllWrapperPINVOKE.CGroupBaseShort_AddOptionalVars(swigCPtr, VectorOfString.getCPtr(optVars));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// The string is marshalled by the P/Invoke declaration; what a null string becomes is decided
  /// there and in native code.
  /// </summary>
  public override void AddOptionalVar(string optVar) {
    GHSwigDllWrapperPINVOKE.CGroupBaseShort_AddOptionalVar(swigCPtr, optVar);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public override bool IsPreview() {
    bool ret = GHSwigDllWrapperPINVOKE.CGroupBaseShort_IsPreview(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override GroupContent GetContent() {
    // Same unchecked int-to-enum cast as GetOutputType; a GroupContent value outside the enum
    // passes through as is.
    GroupContent ret = (GroupContent)GHSwigDllWrapperPINVOKE.CGroupBaseShort_GetContent(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override bool IsLabelledAxis(AxisIdentifier identifier) {
    // AxisIdentifier crosses as int, the pattern every axis lookup below uses.
    bool ret = GHSwigDllWrapperPINVOKE.CGroupBaseShort_IsLabelledAxis(swigCPtr, (int)identifier);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override uint GetAxisCount() {
    uint ret = GHSwigDllWrapperPINVOKE.CGroupBaseShort_GetAxisCount(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// A zero native pointer becomes null instead of a wrapper, so with throwIfNotFound false a
  /// missing axis shows up here as null. A non-zero result is wrapped with ownership true, so
  /// disposing the CAxisBase frees that native object.
  /// </summary>
  public override CAxisBase GetAxis(AxisIdentifier identifier, bool throwIfNotFound) {
    global::System.IntPtr cPtr = GHSwigDllWrapperPINVOKE.CGroupBaseShort_GetAxis__SWIG_0(swigCPtr, (int)identifier, throwIfNotFound);
    CAxisBase ret = (cPtr == global::System.IntPtr.Zero) ? null : new CAxisBase(cPtr, true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Overload without throwIfNotFound; it calls a separate native entry point, so the not-found
  /// behaviour is whatever native code uses by default.
  /// </summary>
  public override CAxisBase GetAxis(AxisIdentifier identifier) {
    global::System.IntPtr cPtr = GHSwigDllWrapperPINVOKE.CGroupBaseShort_GetAxis__SWIG_1(swigCPtr, (int)identifier);
    CAxisBase ret = (cPtr == global::System.IntPtr.Zero) ? null : new CAxisBase(cPtr, true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override uint GetPointCount() {
    uint ret = GHSwigDllWrapperPINVOKE.CGroupBaseShort_GetPointCount(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override uint GetAxisValueCount(AxisIdentifier identifier) {
    uint ret = GHSwigDllWrapperPINVOKE.CGroupBaseShort_GetAxisValueCount(swigCPtr, (int)identifier);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Same null-or-owned wrapping as GetAxis, but the result is typed as a labelled string axis by
  /// the native call chosen, not by any managed check.
  /// </summary>
  public override CLabelledStringAxis GetLabelledStringAxis(AxisIdentifier identifier, bool throwIfNotFound) {
    global::System.IntPtr cPtr = GHSwigDllWrapperPINVOKE.CGroupBaseShort_GetLabelledStringAxis__SWIG_0(swigCPtr, (int)identifier, throwIfNotFound);
    CLabelledStringAxis ret = (cPtr == global::System.IntPtr.Zero) ? null : new CLabelledStringAxis(cPtr, true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override CLabelledStringAxis GetLabelledStringAxis(AxisIdentifier identifier) {
    global::System.IntPtr cPtr = GHSwigDllWrapperPINVOKE.CGroupBaseShort_GetLabelledStringAxis__SWIG_1(swigCPtr, (int)identifier);
    CLabelledStringAxis ret = (cPtr == global::System.IntPtr.Zero) ? null : new CLabelledStringAxis(cPtr, true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Mirrors GetLabelledStringAxis for value labels; zero pointer gives null, anything else an
  /// owning CLabelledValueAxis.
  /// </summary>
  public override CLabelledValueAxis GetLabelledValueAxis(AxisIdentifier identifier, bool throwIfNotFound) {
    global::System.IntPtr cPtr = GHSwigDllWrapperPINVOKE.CGroupBaseShort_GetLabelledValueAxis__SWIG_0(swigCPtr, (int)identifier, throwIfNotFound);
    CLabelledValueAxis ret = (cPtr == global::System.IntPtr.Zero) ? null : new CLabelledValueAxis(cPtr, true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override CLabelledValueAxis GetLabelledValueAxis(AxisIdentifier identifier) {
    global::System.IntPtr cPtr = GHSwigDllWrapperPINVOKE.CGroupBaseShort_GetLabelledValueAxis__SWIG_1(swigCPtr, (int)identifier);
    CLabelledValueAxis ret = (cPtr == global::System.IntPtr.Zero) ? null : new CLabelledValueAxis(cPtr, true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Mirrors the other typed axis lookups; the throwIfNotFound flag is passed straight through to
  /// native code.
  /// </summary>
  public override CIntervalAxis GetIntervalAxis(AxisIdentifier identifier, bool throwIfNotFound) {
    global::System.IntPtr cPtr = GHSwigDllWrapperPINVOKE.CGroupBaseShort_GetIntervalAxis__SWIG_0(swigCPtr, (int)identifier, throwIfNotFound);
    CIntervalAxis ret = (cPtr == global::System.IntPtr.Zero) ? null : new CIntervalAxis(cPtr, true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override CIntervalAxis GetIntervalAxis(AxisIdentifier identifier) {
    global::System.IntPtr cPtr = GHSwigDllWrapperPINVOKE.CGroupBaseShort_GetIntervalAxis__SWIG_1(swigCPtr, (int)identifier);
    CIntervalAxis ret = (cPtr == global::System.IntPtr.Zero) ? null : new CIntervalAxis(cPtr, true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Overload for numeric labels; C# overload resolution picks it when label is a double, and it
  /// reaches the native _SWIG_0 entry point.
  /// </summary>
  public override uint GetAxisIndexForLabel(AxisIdentifier identifier, double label) {
    uint ret = GHSwigDllWrapperPINVOKE.CGroupBaseShort_GetAxisIndexForLabel__SWIG_0(swigCPtr, (int)identifier, label);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// String-label overload mapped to the _SWIG_1 entry point; both return a uint index computed
  /// natively.
  /// </summary>
  public override uint GetAxisIndexForLabel(AxisIdentifier identifier, string label) {
    uint ret = GHSwigDllWrapperPINVOKE.CGroupBaseShort_GetAxisIndexForLabel__SWIG_1(swigCPtr, (int)identifier, label);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override VectorOfDouble GetValueAxisLabels(AxisIdentifier identifier) {
    // Labels come back as a new owned VectorOfDouble; disposing it frees the native copy, not the
    // axis.
    VectorOfDouble ret = new VectorOfDouble(GHSwigDllWrapperPINVOKE.CGroupBaseShort_GetValueAxisLabels(swigCPtr, (int)identifier), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override VectorOfString GetStringAxisLabels(AxisIdentifier identifier) {
    VectorOfString ret = new VectorOfString(GHSwigDllWrapperPINVOKE.CGroupBaseShort_GetStringAxisLabels(swigCPtr, (int)identifier), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override uint GetSeriesCount() {
    uint ret = GHSwigDllWrapperPINVOKE.CGroupBaseShort_GetSeriesCount(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// caseSensitivity crosses as int, so StringKeyCaseSensitivity must match the native numbering.
  /// </summary>
  public override uint GetSeriesIndex(string seriesNameRequested, StringKeyCaseSensitivity caseSensitivity) {
    uint ret = GHSwigDllWrapperPINVOKE.CGroupBaseShort_GetSeriesIndex__SWIG_0(swigCPtr, seriesNameRequested, (int)caseSensitivity);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Overload without a case flag; the comparison rule used is the native default.
  /// </summary>
  public override uint GetSeriesIndex(string seriesNameRequested) {
    uint ret = GHSwigDllWrapperPINVOKE.CGroupBaseShort_GetSeriesIndex__SWIG_1(swigCPtr, seriesNameRequested);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override string GetSeriesQuantityCode(string seriesNameRequested) {
    string ret = GHSwigDllWrapperPINVOKE.CGroupBaseShort_GetSeriesQuantityCode(swigCPtr, seriesNameRequested);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override ISeries GetSingleSeries(string seriesNameRequested) {
    // The raw native result is passed through WrapSeriesDeleteOnDispose to build the ISeries,
    // instead of a direct constructor as the axis getters use.
    ISeries ret = GHSwigDllWrapperPINVOKE.WrapSeriesDeleteOnDispose(GHSwigDllWrapperPINVOKE.CGroupBaseShort_GetSingleSeries(swigCPtr, seriesNameRequested));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override ISeries GetFirstSeries(bool excludeNull) {
    // excludeNull is forwarded unchanged; the same WrapSeriesDeleteOnDispose step produces the
    // returned ISeries.
    ISeries ret = GHSwigDllWrapperPINVOKE.WrapSeriesDeleteOnDispose(GHSwigDllWrapperPINVOKE.CGroupBaseShort_GetFirstSeries__SWIG_0(swigCPtr, excludeNull));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override ISeries GetFirstSeries() {
    ISeries ret = GHSwigDllWrapperPINVOKE.WrapSeriesDeleteOnDispose(GHSwigDllWrapperPINVOKE.CGroupBaseShort_GetFirstSeries__SWIG_1(swigCPtr));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override bool IsFirstSeries(out ISeries series) {
    // series is filled in by the P/Invoke call's out parameter directly, and the bool reports the
    // native result alongside it.
    bool ret = GHSwigDllWrapperPINVOKE.CGroupBaseShort_IsFirstSeries(swigCPtr, out series);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override VectorOfISeries GetMultipleSeries(VectorOfString seriesNamesRequested) {
    // Requested names go in as a native vector handle, where null becomes a zero pointer; the
    // result is a new VectorOfISeries that owns its native storage.
    VectorOfISeries ret = new VectorOfISeries(GHSwigDllWrapperPINVOKE.CGroupBaseShort_GetMultipleSeries(swigCPtr, VectorOfString.getCPtr(seriesNamesRequested)), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override VectorOfISeries GetAllSeries(bool excludeNull) {
    // Like GetMultipleSeries, returns an owning VectorOfISeries; excludeNull is only interpreted
    // by native code.
    VectorOfISeries ret = new VectorOfISeries(GHSwigDllWrapperPINVOKE.CGroupBaseShort_GetAllSeries__SWIG_0(swigCPtr, excludeNull), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override VectorOfISeries GetAllSeries() {
    VectorOfISeries ret = new VectorOfISeries(GHSwigDllWrapperPINVOKE.CGroupBaseShort_GetAllSeries__SWIG_1(swigCPtr), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override VectorOfString GetSeriesNames() {
    VectorOfString ret = new VectorOfString(GHSwigDllWrapperPINVOKE.CGroupBaseShort_GetSeriesNames(swigCPtr), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override bool HasSeriesWithName(string seriesNameRequested, StringKeyCaseSensitivity caseSensitivity) {
    bool ret = GHSwigDllWrapperPINVOKE.CGroupBaseShort_HasSeriesWithName(swigCPtr, seriesNameRequested, (int)caseSensitivity);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override VectorOfUInt GetDimensions() {
    // Dimensions come back as an owned VectorOfUInt copy from native code.
    VectorOfUInt ret = new VectorOfUInt(GHSwigDllWrapperPINVOKE.CGroupBaseShort_GetDimensions(swigCPtr), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override bool IsReadOnly() {
    bool ret = GHSwigDllWrapperPINVOKE.CGroupBaseShort_IsReadOnly(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override PersistedDataState GetPersistedDataState() {
    // Unchecked cast from int, as with the other enum getters.
    PersistedDataState ret = (PersistedDataState)GHSwigDllWrapperPINVOKE.CGroupBaseShort_GetPersistedDataState(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override void RemoveSeries(string seriesName) {
    GHSwigDllWrapperPINVOKE.CGroupBaseShort_RemoveSeries__SWIG_0(swigCPtr, seriesName);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Removes by a vector of names in one native call, using the _SWIG_1 entry point; null becomes a
  /// zero pointer through getCPtr.
  /// </summary>
  public override void RemoveSeries(VectorOfString seriesNames) {
    GHSwigDllWrapperPINVOKE.CGroupBaseShort_RemoveSeries__SWIG_1(swigCPtr, VectorOfString.getCPtr(seriesNames));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public override bool IsSerialised() {
    bool ret = GHSwigDllWrapperPINVOKE.CGroupBaseShort_IsSerialised(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override bool HasCachedData() {
    bool ret = GHSwigDllWrapperPINVOKE.CGroupBaseShort_HasCachedData(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// fromIncrementalWrite is forwarded as is; the parameterless overload below calls a separate
  /// native entry point.
  /// </summary>
  public override void ClearData(bool fromIncrementalWrite) {
    GHSwigDllWrapperPINVOKE.CGroupBaseShort_ClearData__SWIG_0(swigCPtr, fromIncrementalWrite);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public override void ClearData() {
    GHSwigDllWrapperPINVOKE.CGroupBaseShort_ClearData__SWIG_1(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// The series is passed by its native handle through ISeries.getCPtr, so a null series arrives
  /// natively as a zero pointer; nameCollisionBehaviour crosses as int.
  /// </summary>
  public override void AddSeries(ISeries series, NameCollisionBehaviour nameCollisionBehaviour) {
    GHSwigDllWrapperPINVOKE.CGroupBaseShort_AddSeries__SWIG_0(swigCPtr, ISeries.getCPtr(series), (int)nameCollisionBehaviour);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Overload without a collision rule; native code applies its default when a name already exists.
  /// </summary>
  public override void AddSeries(ISeries series) {
    GHSwigDllWrapperPINVOKE.CGroupBaseShort_AddSeries__SWIG_1(swigCPtr, ISeries.getCPtr(series));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Reported by native code as a uint; the managed side neither caches it nor checks it.
  /// </summary>
  public override uint GetReaderBufferSize() {
    uint ret = GHSwigDllWrapperPINVOKE.CGroupBaseShort_GetReaderBufferSize(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Queries native stream state on every call; nothing about the stream is held in this wrapper.
  /// </summary>
  public override bool IsReaderStreamOpen() {
    bool ret = GHSwigDllWrapperPINVOKE.CGroupBaseShort_IsReaderStreamOpen(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

}
