/// <summary>
/// Exposes a native group object to managed code. Each public method forwards to a matching entry
/// point in GHSwigDllWrapperPINVOKE, passing the stored native handle, then checks
/// SWIGPendingException and throws any error the native side left pending, so native failures
/// surface as managed exceptions after the call returns. The instance holds two views of one native
/// object: the IGroup base receives an upcast pointer marked as owned, while this class keeps the
/// raw pointer and its own ownership flag. Dispose releases this class's native object first and
/// then lets the base release its part. Enum values cross the boundary as int, and a zero native
/// pointer comes back as null.
/// </summary>
public class CGroupBaseInt : IGroup {
  /// <summary>
  /// Native pointer for this object, wrapped with this instance as the HandleRef owner so the
  /// wrapper cannot be collected while a native call that receives it is still running; it is reset
  /// to a zero handle once disposed.
  /// </summary>
  private global::System.Runtime.InteropServices.HandleRef swigCPtr;
  /// <summary>
  /// True when this wrapper must delete the native object in Dispose; kept apart from whatever
  /// ownership the IGroup base tracks for its upcast pointer.
  /// </summary>
  private bool swigCMemOwnDerived;

  internal
CGroupBaseInt(global::System.IntPtr cPtr, bool cMemoryOwn) : base(GHSwigDllWrapperPINVOKE.CGroupBaseInt_SWIGSmartPtrUpcast(cPtr), true) {
    swigCMemOwnDerived = cMemoryOwn;
    swigCPtr = new global::System.Runtime.InteropServices.HandleRef(this, cPtr);
  }

  /// <summary>
  /// Lets other wrappers pass a CGroupBaseInt to native calls; a null argument becomes a zero
  /// handle instead of a NullReferenceException, leaving the native side to deal with the zero
  /// pointer.
  /// </summary>
  internal static global::System.Runtime.InteropServices.HandleRef getCPtr(CGroupBaseInt obj) {
  return (obj == null) ? new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// Locking on this serialises concurrent Dispose calls. The flag is cleared before the delete so
  /// a repeated or re-entrant Dispose cannot delete twice, and the handle is zeroed afterwards so a
  /// second call skips the whole block. base.Dispose runs on every call, owned or not, so the base
  /// can release its upcast pointer.
  /// </summary>
  protected override void Dispose(bool disposing) {
    lock(this) {
      if(swigCPtr.Handle != global::System.IntPtr.Zero) {
        if (swigCMemOwnDerived) {
          swigCMemOwnDerived = false;
          GHSwigDllWrapperPINVOKE.delete_CGroupBaseInt(swigCPtr);
        }
        swigCPtr = new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero);
      }
      base.Dispose(disposing);
    }
  }

  /// <summary>
  /// Comparison happens natively, and a null argument is sent as a zero handle through getCPtr.
  /// This is an overload, not an override of object.Equals, so code using default equality never
  /// reaches it.
  /// </summary>
  public bool Equals(CGroupBaseInt value) {
    bool ret = GHSwigDllWrapperPINVOKE.CGroupBaseInt_Equals(swigCPtr, CGroupBaseInt.getCPtr(value));
    // The native result is stored first and SWIGPendingException is checked second; if an error is
    // pending, Retrieve's exception is thrown and the stored result is dropped. Every method below
    // follows this order.
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Each header accessor calls native on every use and nothing is cached on the managed side, so
  /// the results reflect any native change made since the last call.
  /// </summary>
  public override string GetHeaderFilePath() {
    string ret = GHSwigDllWrapperPINVOKE.CGroupBaseInt_GetHeaderFilePath(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override string GetHeaderFileName() {
    string ret = GHSwigDllWrapperPINVOKE.CGroupBaseInt_GetHeaderFileName(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override string GetHeaderFileNameWithoutExtension() {
    string ret = GHSwigDllWrapperPINVOKE.CGroupBaseInt_GetHeaderFileNameWithoutExtension(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Data file path and name are also read through to native on each call.
  /// </summary>
  public override string GetDataFilePath() {
    string ret = GHSwigDllWrapperPINVOKE.CGroupBaseInt_GetDataFilePath(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override string GetDataFileName() {
    string ret = GHSwigDllWrapperPINVOKE.CGroupBaseInt_GetDataFileName(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Unlike its neighbours this method is not an override, so it is only reached through a
  /// CGroupBaseInt reference, not through IGroup.
  /// </summary>
  public bool UseGlobalPath() {
    bool ret = GHSwigDllWrapperPINVOKE.CGroupBaseInt_UseGlobalPath(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override string GetOutputDirectory() {
    string ret = GHSwigDllWrapperPINVOKE.CGroupBaseInt_GetOutputDirectory(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// uint results arrive unchanged from native; nothing here checks their range.
  /// </summary>
  public override uint GetNumber() {
    uint ret = GHSwigDllWrapperPINVOKE.CGroupBaseInt_GetNumber(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override string GetName() {
    string ret = GHSwigDllWrapperPINVOKE.CGroupBaseInt_GetName(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override string GetConfig() {
    string ret = GHSwigDllWrapperPINVOKE.CGroupBaseInt_GetConfig(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override uint GetHeadRec() {
    uint ret = GHSwigDllWrapperPINVOKE.CGroupBaseInt_GetHeadRec(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override string GetDataSource() {
    string ret = GHSwigDllWrapperPINVOKE.CGroupBaseInt_GetDataSource(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override bool IsBinary() {
    bool ret = GHSwigDllWrapperPINVOKE.CGroupBaseInt_IsBinary(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The native int is cast straight to DataType. C# enum casts do not validate, so an int with no
  /// matching member yields an undefined DataType value rather than an exception.
  /// </summary>
  public override DataType GetOutputType() {
    DataType ret = (DataType)GHSwigDllWrapperPINVOKE.CGroupBaseInt_GetOutputType(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Sends the enum's underlying int, defined or not; any rejection by native shows up as the
  /// pending exception thrown on the next line.
  /// </summary>
  public override void SetOutputType(DataType outputType) {
    GHSwigDllWrapperPINVOKE.CGroupBaseInt_SetOutputType(swigCPtr, (int)outputType);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public override DataType GetPersistedType() {
    DataType ret = (DataType)GHSwigDllWrapperPINVOKE.CGroupBaseInt_GetPersistedType(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override DataType GetDataType() {
    DataType ret = (DataType)GHSwigDllWrapperPINVOKE.CGroupBaseInt_GetDataType(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override uint GetWordLength() {
    uint ret = GHSwigDllWrapperPINVOKE.CGroupBaseInt_GetWordLength(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The returned vector wraps its native pointer with ownership true, so disposing it frees the
  /// native storage. The wrapper is built before the pending check, so when an exception is thrown
  /// it is never handed to the caller.
  /// </summary>
  public override VectorOfString GetOptionalVars() {
    VectorOfString ret = new VectorOfString(GHSwigDllWrapperPINVOKE.CGroupBaseInt_GetOptionalVars(swigCPtr), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Passes the caller's vector by handle through VectorOfString.getCPtr; that vector keeps its own
  /// wrapper and must stay alive until the call returns.
  /// </summary>
  public override void AddOptionalVars(VectorOfString optVars) {
    GHSwigDllWrapperPINVOKE.CGroupBaseInt_AddOptionalVars(swigCPtr, VectorOfString.getCPtr(optVars));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public override void AddOptionalVar(string optVar) {
    GHSwigDllWrapperPINVOKE.CGroupBaseInt_AddOptionalVar(swigCPtr, optVar);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public override bool IsPreview() {
    bool ret = GHSwigDllWrapperPINVOKE.CGroupBaseInt_IsPreview(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Same unchecked enum cast as GetOutputType, here to GroupContent.
  /// </summary>
  public override GroupContent GetContent() {
    GroupContent ret = (GroupContent)GHSwigDllWrapperPINVOKE.CGroupBaseInt_GetContent(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// AxisIdentifier is sent as its int value; every axis method below does the same.
  /// </summary>
  public override bool IsLabelledAxis(AxisIdentifier identifier) {
    bool ret = GHSwigDllWrapperPINVOKE.CGroupBaseInt_IsLabelledAxis(swigCPtr, (int)identifier);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override uint GetAxisCount() {
    uint ret = GHSwigDllWrapperPINVOKE.CGroupBaseInt_GetAxisCount(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// A zero pointer maps to null instead of a wrapper, and a non-zero one is wrapped with ownership
  /// true, so the caller disposes the axis. If native signals failure through a pending exception
  /// instead, the check below throws.
  /// </summary>
  public override CAxisBase GetAxis(AxisIdentifier identifier, bool throwIfNotFound) {
    global::System.IntPtr cPtr = GHSwigDllWrapperPINVOKE.CGroupBaseInt_GetAxis__SWIG_0(swigCPtr, (int)identifier, throwIfNotFound);
    CAxisBase ret = (cPtr == global::System.IntPtr.Zero) ? null : new CAxisBase(cPtr, true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The one-argument overload calls a separate native entry point, so its not-found behaviour is
  /// decided natively rather than here.
  /// </summary>
  public override CAxisBase GetAxis(AxisIdentifier identifier) {
    global::System.IntPtr cPtr = GHSwigDllWrapperPINVOKE.CGroupBaseInt_GetAxis__SWIG_1(swigCPtr, (int)identifier);
    CAxisBase ret = (cPtr == global::System.IntPtr.Zero) ? null : new CAxisBase(cPtr, true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override uint GetPointCount() {
    uint ret = GHSwigDllWrapperPINVOKE.CGroupBaseInt_GetPointCount(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override uint GetAxisValueCount(AxisIdentifier identifier) {
    uint ret = GHSwigDllWrapperPINVOKE.CGroupBaseInt_GetAxisValueCount(swigCPtr, (int)identifier);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Uses the same null mapping and ownership as GetAxis. The pointer is wrapped directly as
  /// CLabelledStringAxis, with no managed check of the native object's kind.
  /// </summary>
  public override CLabelledStringAxis GetLabelledStringAxis(AxisIdentifier identifier, bool throwIfNotFound) {
    global::System.IntPtr cPtr = GHSwigDllWrapperPINVOKE.CGroupBaseInt_GetLabelledStringAxis__SWIG_0(swigCPtr, (int)identifier, throwIfNotFound);
    CLabelledStringAxis ret = (cPtr == global::System.IntPtr.Zero) ? null : new CLabelledStringAxis(cPtr, true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override CLabelledStringAxis GetLabelledStringAxis(AxisIdentifier identifier) {
    global::System.IntPtr cPtr = GHSwigDllWrapperPINVOKE.CGroupBaseInt_GetLabelledStringAxis__SWIG_1(swigCPtr, (int)identifier);
    CLabelledStringAxis ret = (cPtr == global::System.IntPtr.Zero) ? null : new CLabelledStringAxis(cPtr, true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Same pattern, wrapping the result as CLabelledValueAxis.
  /// </summary>
  public override CLabelledValueAxis GetLabelledValueAxis(AxisIdentifier identifier, bool throwIfNotFound) {
    global::System.IntPtr cPtr = GHSwigDllWrapperPINVOKE.CGroupBaseInt_GetLabelledValueAxis__SWIG_0(swigCPtr, (int)identifier, throwIfNotFound);
    CLabelledValueAxis ret = (cPtr == global::System.IntPtr.Zero) ? null : new CLabelledValueAxis(cPtr, true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override CLabelledValueAxis GetLabelledValueAxis(AxisIdentifier identifier) {
    global::System.IntPtr cPtr = GHSwigDllWrapperPINVOKE.CGroupBaseInt_GetLabelledValueAxis__SWIG_1(swigCPtr, (int)identifier);
    CLabelledValueAxis ret = (cPtr == global::System.IntPtr.Zero) ? null : new CLabelledValueAxis(cPtr, true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Same pattern, wrapping the result as CIntervalAxis.
  /// </summary>
  public override CIntervalAxis GetIntervalAxis(AxisIdentifier identifier, bool throwIfNotFound) {
    global::System.IntPtr cPtr = GHSwigDllWrapperPINVOKE.CGroupBaseInt_GetIntervalAxis__SWIG_0(swigCPtr, (int)identifier, throwIfNotFound);
    CIntervalAxis ret = (cPtr == global::System.IntPtr.Zero) ? null : new CIntervalAxis(cPtr, true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override CIntervalAxis GetIntervalAxis(AxisIdentifier identifier) {
    global::System.IntPtr cPtr = GHSwigDllWrapperPINVOKE.CGroupBaseInt_GetIntervalAxis__SWIG_1(swigCPtr, (int)identifier);
    CIntervalAxis ret = (cPtr == global::System.IntPtr.Zero) ? null : new CIntervalAxis(cPtr, true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The two overloads reach different native entry points depending on whether the label is a
  /// double or a string. The index is whatever uint native returns, and no not-found value is
  /// interpreted here.
  /// </summary>
  public override uint GetAxisIndexForLabel(AxisIdentifier identifier, double label) {
    uint ret = GHSwigDllWrapperPINVOKE.CGroupBaseInt_GetAxisIndexForLabel__SWIG_0(swigCPtr, (int)identifier, label);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override uint GetAxisIndexForLabel(AxisIdentifier identifier, string label) {
    uint ret = GHSwigDllWrapperPINVOKE.CGroupBaseInt_GetAxisIndexForLabel__SWIG_1(swigCPtr, (int)identifier, label);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Each call yields a new owning vector wrapper, which the caller should dispose to free its
  /// native storage.
  /// </summary>
  public override VectorOfDouble GetValueAxisLabels(AxisIdentifier identifier) {
    VectorOfDouble ret = new VectorOfDouble(GHSwigDllWrapperPINVOKE.CGroupBaseInt_GetValueAxisLabels(swigCPtr, (int)identifier), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override VectorOfString GetStringAxisLabels(AxisIdentifier identifier) {
    VectorOfString ret = new VectorOfString(GHSwigDllWrapperPINVOKE.CGroupBaseInt_GetStringAxisLabels(swigCPtr, (int)identifier), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override uint GetSeriesCount() {
    uint ret = GHSwigDllWrapperPINVOKE.CGroupBaseInt_GetSeriesCount(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Case sensitivity is sent as int. The overload at 286 omits it and leaves the choice to native.
  /// </summary>
  public override uint GetSeriesIndex(string seriesNameRequested, StringKeyCaseSensitivity caseSensitivity) {
    uint ret = GHSwigDllWrapperPINVOKE.CGroupBaseInt_GetSeriesIndex__SWIG_0(swigCPtr, seriesNameRequested, (int)caseSensitivity);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override uint GetSeriesIndex(string seriesNameRequested) {
    uint ret = GHSwigDllWrapperPINVOKE.CGroupBaseInt_GetSeriesIndex__SWIG_1(swigCPtr, seriesNameRequested);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override string GetSeriesQuantityCode(string seriesNameRequested) {
    string ret = GHSwigDllWrapperPINVOKE.CGroupBaseInt_GetSeriesQuantityCode(swigCPtr, seriesNameRequested);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The raw native result goes through WrapSeriesDeleteOnDispose and is then cast to ISeries. An
  /// object of another type makes the cast throw InvalidCastException before the pending check
  /// runs, while a null result stays null.
  /// </summary>
  public override ISeries GetSingleSeries(string seriesNameRequested) {
    ISeries ret = (ISeries)GHSwigDllWrapperPINVOKE.WrapSeriesDeleteOnDispose(GHSwigDllWrapperPINVOKE.CGroupBaseInt_GetSingleSeries(swigCPtr, seriesNameRequested));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// excludeNull is forwarded unchanged; the overload at 310 leaves it to native.
  /// </summary>
  public override ISeries GetFirstSeries(bool excludeNull) {
    ISeries ret = (ISeries)GHSwigDllWrapperPINVOKE.WrapSeriesDeleteOnDispose(GHSwigDllWrapperPINVOKE.CGroupBaseInt_GetFirstSeries__SWIG_0(swigCPtr, excludeNull));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override ISeries GetFirstSeries() {
    ISeries ret = (ISeries)GHSwigDllWrapperPINVOKE.WrapSeriesDeleteOnDispose(GHSwigDllWrapperPINVOKE.CGroupBaseInt_GetFirstSeries__SWIG_1(swigCPtr));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The out series is filled by the interop call itself, and no WrapSeriesDeleteOnDispose step
  /// appears here, unlike GetFirstSeries. One native call supplies both the bool and the series.
  /// </summary>
  public override bool IsFirstSeries(out ISeries series) {
    bool ret = GHSwigDllWrapperPINVOKE.CGroupBaseInt_IsFirstSeries(swigCPtr, out series);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The requested names are passed by handle, and the resulting vector owns its native storage.
  /// </summary>
  public override VectorOfISeries GetMultipleSeries(VectorOfString seriesNamesRequested) {
    VectorOfISeries ret = new VectorOfISeries(GHSwigDllWrapperPINVOKE.CGroupBaseInt_GetMultipleSeries(swigCPtr, VectorOfString.getCPtr(seriesNamesRequested)), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override VectorOfISeries GetAllSeries(bool excludeNull) {
    VectorOfISeries ret = new VectorOfISeries(GHSwigDllWrapperPINVOKE.CGroupBaseInt_GetAllSeries__SWIG_0(swigCPtr, excludeNull), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override VectorOfISeries GetAllSeries() {
    VectorOfISeries ret = new VectorOfISeries(GHSwigDllWrapperPINVOKE.CGroupBaseInt_GetAllSeries__SWIG_1(swigCPtr), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override VectorOfString GetSeriesNames() {
    VectorOfString ret = new VectorOfString(GHSwigDllWrapperPINVOKE.CGroupBaseInt_GetSeriesNames(swigCPtr), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Checks for a series without fetching it; the case rule is sent as int.
  /// </summary>
  public override bool HasSeriesWithName(string seriesNameRequested, StringKeyCaseSensitivity caseSensitivity) {
    bool ret = GHSwigDllWrapperPINVOKE.CGroupBaseInt_HasSeriesWithName(swigCPtr, seriesNameRequested, (int)caseSensitivity);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Dimensions come back as an owning VectorOfUInt.
  /// </summary>
  public override VectorOfUInt GetDimensions() {
    VectorOfUInt ret = new VectorOfUInt(GHSwigDllWrapperPINVOKE.CGroupBaseInt_GetDimensions(swigCPtr), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override bool IsReadOnly() {
    bool ret = GHSwigDllWrapperPINVOKE.CGroupBaseInt_IsReadOnly(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Unchecked enum cast to PersistedDataState, as with the other enum results.
  /// </summary>
  public override PersistedDataState GetPersistedDataState() {
    PersistedDataState ret = (PersistedDataState)GHSwigDllWrapperPINVOKE.CGroupBaseInt_GetPersistedDataState(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The single-name and vector forms use separate native entry points. Missing names are handled
  /// natively, and any error surfaces as the pending exception.
  /// </summary>
  public override void RemoveSeries(string seriesName) {
    GHSwigDllWrapperPINVOKE.CGroupBaseInt_RemoveSeries__SWIG_0(swigCPtr, seriesName);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public override void RemoveSeries(VectorOfString seriesNames) {
    GHSwigDllWrapperPINVOKE.CGroupBaseInt_RemoveSeries__SWIG_1(swigCPtr, VectorOfString.getCPtr(seriesNames));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public override bool IsSerialised() {
    bool ret = GHSwigDllWrapperPINVOKE.CGroupBaseInt_IsSerialised(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override bool HasCachedData() {
    bool ret = GHSwigDllWrapperPINVOKE.CGroupBaseInt_HasCachedData(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// fromIncrementalWrite is forwarded as given; the overload at 397 leaves it to native.
  /// </summary>
  public override void ClearData(bool fromIncrementalWrite) {
    GHSwigDllWrapperPINVOKE.CGroupBaseInt_ClearData__SWIG_0(swigCPtr, fromIncrementalWrite);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public override void ClearData() {
    GHSwigDllWrapperPINVOKE.CGroupBaseInt_ClearData__SWIG_1(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// The series is passed by handle through ISeries.getCPtr, and this call does not touch the
  /// managed wrapper's ownership flag, so the caller still controls its disposal. The collision
  /// behaviour is sent as int.
  /// </summary>
  public override void AddSeries(ISeries series, NameCollisionBehaviour nameCollisionBehaviour) {
    GHSwigDllWrapperPINVOKE.CGroupBaseInt_AddSeries__SWIG_0(swigCPtr, ISeries.getCPtr(series), (int)nameCollisionBehaviour);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public override void AddSeries(ISeries series) {
    GHSwigDllWrapperPINVOKE.CGroupBaseInt_AddSeries__SWIG_1(swigCPtr, ISeries.getCPtr(series));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Buffer size and stream state are read live from native on each call.
  /// </summary>
  public override uint GetReaderBufferSize() {
    uint ret = GHSwigDllWrapperPINVOKE.CGroupBaseInt_GetReaderBufferSize(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override bool IsReaderStreamOpen() {
    bool ret = GHSwigDllWrapperPINVOKE.CGroupBaseInt_IsReaderStreamOpen(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }
}
