/*
 * Wraps a native group object that holds double-valued data, so managed code can read its header
 * and data file locations, type settings, axes and series through one P/Invoke entry point per
 * operation. Every method follows the same three steps: pass the stored native handle and
 * converted arguments to GHSwigDllWrapperPINVOKE, then check SWIGPendingException, then return the
 * result. If a native exception is pending, it is rethrown in place of the result. Objects
 * returned by the native side come back in new managed wrappers that own them. Dispose releases
 * the native group once and then hands cleanup to the base IGroup.
 */
using System;
using System.Runtime.InteropServices;

public class CGroupBaseDouble : IGroup {
  /// <summary>
  /// Handle to the native object as this class's own type; the base IGroup keeps a separate handle
  /// to the upcast pointer. Dispose sets this to a zero handle, and later calls then pass a null
  /// pointer to the native side.
  /// </summary>
  private HandleRef swigCPtr;
  /// <summary>
  /// Says whether this wrapper must delete the native object on Dispose. It is cleared before the
  /// delete call, so a repeated Dispose never deletes twice.
  /// </summary>
  private bool swigCMemOwnDerived;

  /// <summary>
  /// The base gets the pointer after the native upcast and is always told it owns its handle. The
  /// caller's cMemoryOwn only sets this class's flag, so a non-owning wrapper still passes true to
  /// the base.
  /// </summary>
  internal CGroupBaseDouble(IntPtr cPtr, bool cMemoryOwn) : base(GHSwigDllWrapperPINVOKE.CGroupBaseDouble_SWIGSmartPtrUpcast(cPtr), true) {
    swigCMemOwnDerived = cMemoryOwn;
    // The HandleRef points back to this wrapper, which keeps the wrapper alive for as long as a
    // native call that uses the handle is running.
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// Converts a possibly null wrapper into a handle for native calls. A null wrapper gives a zero
  /// handle rather than a NullReferenceException, so native functions must accept a null pointer
  /// here.
  /// </summary>
  internal static HandleRef getCPtr(CGroupBaseDouble obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// Locks on the instance so two threads cannot both see a non-zero handle and delete the native
  /// object twice. After the first call the handle is zero, so later calls skip straight to
  /// base.Dispose.
  /// </summary>
  protected override void Dispose(bool disposing) {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if(swigCMemOwnDerived) {
          // The flag is reset before the delete call, so the object is not deleted again even if
          // the call does not return normally.
          swigCMemOwnDerived = false;
          GHSwigDllWrapperPINVOKE.delete_CGroupBaseDouble(swigCPtr);
        }
        // The handle is zeroed whether or not this wrapper owned the object, so a non-owning
        // wrapper also stops pointing at it.
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      // Runs inside the lock and after the derived handle is cleared, so the base releases its own
      // handle only after this class has finished with the native pointer.
      base.Dispose(disposing);
    }
  }

  /// <summary>
  /// This is an overload, not an override of object.Equals, so the == operator and
  /// object.Equals(object) keep reference semantics. The comparison itself is done natively, and a
  /// null argument arrives there as a null pointer.
  /// </summary>
  public bool Equals(CGroupBaseDouble value) {
    bool ret = GHSwigDllWrapperPINVOKE.CGroupBaseDouble_Equals(swigCPtr, CGroupBaseDouble.getCPtr(value));
    // The native result is read before this check, and when an exception is pending that result is
    // thrown away. All the other methods below use the same step.
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override string GetHeaderFilePath() {
    string ret = GHSwigDllWrapperPINVOKE.CGroupBaseDouble_GetHeaderFilePath(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override string GetHeaderFileName() {
    string ret = GHSwigDllWrapperPINVOKE.CGroupBaseDouble_GetHeaderFileName(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override string GetHeaderFileNameWithoutExtension() {
    string ret = GHSwigDllWrapperPINVOKE.CGroupBaseDouble_GetHeaderFileNameWithoutExtension(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override string GetDataFilePath() {
    string ret = GHSwigDllWrapperPINVOKE.CGroupBaseDouble_GetDataFilePath(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override string GetDataFileName() {
    string ret = GHSwigDllWrapperPINVOKE.CGroupBaseDouble_GetDataFileName(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Not marked override, unlike the other path getters, so a caller holding only an IGroup
  /// reference cannot reach it.
  /// </summary>
  public bool UseGlobalPath() {
    bool ret = GHSwigDllWrapperPINVOKE.CGroupBaseDouble_UseGlobalPath(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override string GetOutputDirectory() {
    string ret = GHSwigDllWrapperPINVOKE.CGroupBaseDouble_GetOutputDirectory(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The native unsigned value is returned as uint without a range check, so a caller that casts it
  /// to int must allow for values above int.MaxValue.
  /// </summary>
  public override uint GetNumber() {
    uint ret = GHSwigDllWrapperPINVOKE.CGroupBaseDouble_GetNumber(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override string GetName() {
    string ret = GHSwigDllWrapperPINVOKE.CGroupBaseDouble_GetName(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override string GetConfig() {
    string ret = GHSwigDllWrapperPINVOKE.CGroupBaseDouble_GetConfig(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override uint GetHeadRec() {
    uint ret = GHSwigDllWrapperPINVOKE.CGroupBaseDouble_GetHeadRec(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override string GetDataSource() {
    string ret = GHSwigDllWrapperPINVOKE.CGroupBaseDouble_GetDataSource(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override bool IsBinary() {
    bool ret = GHSwigDllWrapperPINVOKE.CGroupBaseDouble_IsBinary(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The native side returns a plain int that is cast to DataType. A C# enum cast does not check
  /// the value, so a value with no named member comes through unchanged.
  /// </summary>
  public override DataType GetOutputType() {
    int ret = GHSwigDllWrapperPINVOKE.CGroupBaseDouble_GetOutputType(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return (DataType)ret;
  }

  /// <summary>
  /// The enum goes to the native side as its underlying int, with no check here on whether the
  /// value is a defined member.
  /// </summary>
  public override void SetOutputType(DataType outputType) {
    GHSwigDllWrapperPINVOKE.CGroupBaseDouble_SetOutputType(swigCPtr, (int)outputType);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public override DataType GetPersistedType() {
    int ret = GHSwigDllWrapperPINVOKE.CGroupBaseDouble_GetPersistedType(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return (DataType)ret;
  }

  public override DataType GetDataType() {
    int ret = GHSwigDllWrapperPINVOKE.CGroupBaseDouble_GetDataType(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return (DataType)ret;
  }

  public override uint GetWordLength() {
    uint ret = GHSwigDllWrapperPINVOKE.CGroupBaseDouble_GetWordLength(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The returned vector wrapper is created with ownership true, so the caller owns the native copy
  /// and should dispose it.
  /// </summary>
  public override VectorOfString GetOptionalVars() {
    VectorOfString ret = new VectorOfString(GHSwigDllWrapperPINVOKE.CGroupBaseDouble_GetOptionalVars(swigCPtr), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Only the vector's handle is passed, so the caller still owns the managed VectorOfString after
  /// the call.
  /// </summary>
  public override void AddOptionalVars(VectorOfString optVars) {
    GHSwigDllWrapperPINVOKE.CGroupBaseDouble_AddOptionalVars(swigCPtr, VectorOfString.getCPtr(optVars));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public override void AddOptionalVar(string optVar) {
    GHSwigDllWrapperPINVOKE.CGroupBaseDouble_AddOptionalVar(swigCPtr, optVar);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public override bool IsPreview() {
    bool ret = GHSwigDllWrapperPINVOKE.CGroupBaseDouble_IsPreview(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The cast to GroupContent does no checking, the same as for the DataType results above.
  /// </summary>
  public override GroupContent GetContent() {
    int ret = GHSwigDllWrapperPINVOKE.CGroupBaseDouble_GetContent(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return (GroupContent)ret;
  }

  /// <summary>
  /// The axis identifier goes to the native side as its int value, as in every axis method below.
  /// </summary>
  public override bool IsLabelledAxis(AxisIdentifier identifier) {
    bool ret = GHSwigDllWrapperPINVOKE.CGroupBaseDouble_IsLabelledAxis(swigCPtr, (int)identifier);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override uint GetAxisCount() {
    uint ret = GHSwigDllWrapperPINVOKE.CGroupBaseDouble_GetAxisCount(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// A zero pointer from the native side becomes null. With throwIfNotFound set, the native side
  /// can instead raise an error, which is rethrown below. A non-null result is a new CAxisBase that
  /// owns its native object, separate from this group's handle.
  /// </summary>
  public override CAxisBase GetAxis(AxisIdentifier identifier, bool throwIfNotFound) {
    IntPtr cPtr = GHSwigDllWrapperPINVOKE.CGroupBaseDouble_GetAxis__SWIG_0(swigCPtr, (int)identifier, throwIfNotFound);
    // The wrapper is built before the pending-exception check, so if the check throws, the wrapper
    // is dropped without being returned.
    CAxisBase ret = (cPtr == IntPtr.Zero) ? null : new CAxisBase(cPtr, true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Calls its own native entry point, so the behaviour when no axis is found is decided natively,
  /// not by a managed default for throwIfNotFound.
  /// </summary>
  public override CAxisBase GetAxis(AxisIdentifier identifier) {
    IntPtr cPtr = GHSwigDllWrapperPINVOKE.CGroupBaseDouble_GetAxis__SWIG_1(swigCPtr, (int)identifier);
    CAxisBase ret = (cPtr == IntPtr.Zero) ? null : new CAxisBase(cPtr, true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override uint GetPointCount() {
    uint ret = GHSwigDllWrapperPINVOKE.CGroupBaseDouble_GetPointCount(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override uint GetAxisValueCount(AxisIdentifier identifier) {
    uint ret = GHSwigDllWrapperPINVOKE.CGroupBaseDouble_GetAxisValueCount(swigCPtr, (int)identifier);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Follows the same pattern as GetAxis: zero gives null, and anything else becomes an owning
  /// CLabelledStringAxis.
  /// </summary>
  public override CLabelledStringAxis GetLabelledStringAxis(AxisIdentifier identifier, bool throwIfNotFound) {
    IntPtr cPtr = GHSwigDllWrapperPINVOKE.CGroupBaseDouble_GetLabelledStringAxis__SWIG_0(swigCPtr, (int)identifier, throwIfNotFound);
    CLabelledStringAxis ret = (cPtr == IntPtr.Zero) ? null : new CLabelledStringAxis(cPtr, true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Calls a separate native overload without a throwIfNotFound argument, so the not-found
  /// behaviour is decided natively.
  /// </summary>
  public override CLabelledStringAxis GetLabelledStringAxis(AxisIdentifier identifier) {
    IntPtr cPtr = GHSwigDllWrapperPINVOKE.CGroupBaseDouble_GetLabelledStringAxis__SWIG_1(swigCPtr, (int)identifier);
    CLabelledStringAxis ret = (cPtr == IntPtr.Zero) ? null : new CLabelledStringAxis(cPtr, true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Zero gives null, and a non-zero pointer is wrapped as an owning CLabelledValueAxis.
  /// </summary>
  public override CLabelledValueAxis GetLabelledValueAxis(AxisIdentifier identifier, bool throwIfNotFound) {
    IntPtr cPtr = GHSwigDllWrapperPINVOKE.CGroupBaseDouble_GetLabelledValueAxis__SWIG_0(swigCPtr, (int)identifier, throwIfNotFound);
    CLabelledValueAxis ret = (cPtr == IntPtr.Zero) ? null : new CLabelledValueAxis(cPtr, true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Calls the native overload without throwIfNotFound, so the lookup policy is set on the native
  /// side.
  /// </summary>
  public override CLabelledValueAxis GetLabelledValueAxis(AxisIdentifier identifier) {
    IntPtr cPtr = GHSwigDllWrapperPINVOKE.CGroupBaseDouble_GetLabelledValueAxis__SWIG_1(swigCPtr, (int)identifier);
    CLabelledValueAxis ret = (cPtr == IntPtr.Zero) ? null : new CLabelledValueAxis(cPtr, true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Zero gives null, and a non-zero pointer is wrapped as an owning CIntervalAxis.
  /// </summary>
  public override CIntervalAxis GetIntervalAxis(AxisIdentifier identifier, bool throwIfNotFound) {
    IntPtr cPtr = GHSwigDllWrapperPINVOKE.CGroupBaseDouble_GetIntervalAxis__SWIG_0(swigCPtr, (int)identifier, throwIfNotFound);
    CIntervalAxis ret = (cPtr == IntPtr.Zero) ? null : new CIntervalAxis(cPtr, true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Calls a separate native overload without throwIfNotFound.
  /// </summary>
  public override CIntervalAxis GetIntervalAxis(AxisIdentifier identifier) {
    IntPtr cPtr = GHSwigDllWrapperPINVOKE.CGroupBaseDouble_GetIntervalAxis__SWIG_1(swigCPtr, (int)identifier);
    CIntervalAxis ret = (cPtr == IntPtr.Zero) ? null : new CIntervalAxis(cPtr, true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The double and string overloads call different native entry points, so the overload C# chooses
  /// from the argument type decides which lookup runs.
  /// </summary>
  public override uint GetAxisIndexForLabel(AxisIdentifier identifier, double label) {
    uint ret = GHSwigDllWrapperPINVOKE.CGroupBaseDouble_GetAxisIndexForLabel__SWIG_0(swigCPtr, (int)identifier, label);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override uint GetAxisIndexForLabel(AxisIdentifier identifier, string label) {
    uint ret = GHSwigDllWrapperPINVOKE.CGroupBaseDouble_GetAxisIndexForLabel__SWIG_1(swigCPtr, (int)identifier, label);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Returns a new VectorOfDouble that owns its native copy, so the caller is responsible for
  /// disposing it.
  /// </summary>
  public override VectorOfDouble GetValueAxisLabels(AxisIdentifier identifier) {
    VectorOfDouble ret = new VectorOfDouble(GHSwigDllWrapperPINVOKE.CGroupBaseDouble_GetValueAxisLabels(swigCPtr, (int)identifier), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Like GetValueAxisLabels, but the owned vector holds string labels.
  /// </summary>
  public override VectorOfString GetStringAxisLabels(AxisIdentifier identifier) {
    VectorOfString ret = new VectorOfString(GHSwigDllWrapperPINVOKE.CGroupBaseDouble_GetStringAxisLabels(swigCPtr, (int)identifier), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override uint GetSeriesCount() {
    uint ret = GHSwigDllWrapperPINVOKE.CGroupBaseDouble_GetSeriesCount(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The case sensitivity enum is sent as an int. The raw uint from the native side is returned as
  /// is, so any not-found code is whatever the native side uses.
  /// </summary>
  public override uint GetSeriesIndex(string seriesNameRequested, StringKeyCaseSensitivity caseSensitivity) {
    uint ret = GHSwigDllWrapperPINVOKE.CGroupBaseDouble_GetSeriesIndex__SWIG_0(swigCPtr, seriesNameRequested, (int)caseSensitivity);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Calls a native overload with no case sensitivity argument, so the default matching rule is set
  /// natively.
  /// </summary>
  public override uint GetSeriesIndex(string seriesNameRequested) {
    uint ret = GHSwigDllWrapperPINVOKE.CGroupBaseDouble_GetSeriesIndex__SWIG_1(swigCPtr, seriesNameRequested);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override string GetSeriesQuantityCode(string seriesNameRequested) {
    string ret = GHSwigDllWrapperPINVOKE.CGroupBaseDouble_GetSeriesQuantityCode(swigCPtr, seriesNameRequested);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The raw native series result is given to WrapSeriesDeleteOnDispose, which picks the managed
  /// ISeries wrapper. This method does not construct the wrapper itself.
  /// </summary>
  public override ISeries GetSingleSeries(string seriesNameRequested) {
    ISeries ret = GHSwigDllWrapperPINVOKE.WrapSeriesDeleteOnDispose(GHSwigDllWrapperPINVOKE.CGroupBaseDouble_GetSingleSeries(swigCPtr, seriesNameRequested));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// excludeNull goes straight to the native side. The result is wrapped through the same helper as
  /// GetSingleSeries.
  /// </summary>
  public override ISeries GetFirstSeries(bool excludeNull) {
    ISeries ret = GHSwigDllWrapperPINVOKE.WrapSeriesDeleteOnDispose(GHSwigDllWrapperPINVOKE.CGroupBaseDouble_GetFirstSeries__SWIG_0(swigCPtr, excludeNull));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Calls a native overload without excludeNull, so its default is decided natively.
  /// </summary>
  public override ISeries GetFirstSeries() {
    ISeries ret = GHSwigDllWrapperPINVOKE.WrapSeriesDeleteOnDispose(GHSwigDllWrapperPINVOKE.CGroupBaseDouble_GetFirstSeries__SWIG_1(swigCPtr));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The out parameter is passed straight to the P/Invoke call, so the native layer and its
  /// marshalling fill series. It is assigned even when an exception is thrown afterwards.
  /// </summary>
  public override bool IsFirstSeries(out ISeries series) {
    bool ret = GHSwigDllWrapperPINVOKE.CGroupBaseDouble_IsFirstSeries(swigCPtr, out series);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Only the handle of the requested names vector is passed. The returned VectorOfISeries owns its
  /// native storage.
  /// </summary>
  public override VectorOfISeries GetMultipleSeries(VectorOfString seriesNamesRequested) {
    VectorOfISeries ret = new VectorOfISeries(GHSwigDllWrapperPINVOKE.CGroupBaseDouble_GetMultipleSeries(swigCPtr, VectorOfString.getCPtr(seriesNamesRequested)), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// excludeNull is passed through. The result is an owning VectorOfISeries that the caller should
  /// dispose.
  /// </summary>
  public override VectorOfISeries GetAllSeries(bool excludeNull) {
    VectorOfISeries ret = new VectorOfISeries(GHSwigDllWrapperPINVOKE.CGroupBaseDouble_GetAllSeries__SWIG_0(swigCPtr, excludeNull), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Calls a native overload without excludeNull, so the default filtering happens natively.
  /// </summary>
  public override VectorOfISeries GetAllSeries() {
    VectorOfISeries ret = new VectorOfISeries(GHSwigDllWrapperPINVOKE.CGroupBaseDouble_GetAllSeries__SWIG_1(swigCPtr), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Returns an owning VectorOfString with the names as they are at the time of the call. Later
  /// changes to the group do not update it.
  /// </summary>
  public override VectorOfString GetSeriesNames() {
    VectorOfString ret = new VectorOfString(GHSwigDllWrapperPINVOKE.CGroupBaseDouble_GetSeriesNames(swigCPtr), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Unlike GetSeriesIndex, this method has no overload without case sensitivity, so callers must
  /// always supply one.
  /// </summary>
  public override bool HasSeriesWithName(string seriesNameRequested, StringKeyCaseSensitivity caseSensitivity) {
    bool ret = GHSwigDllWrapperPINVOKE.CGroupBaseDouble_HasSeriesWithName(swigCPtr, seriesNameRequested, (int)caseSensitivity);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Returns an owning VectorOfUInt that the caller should dispose.
  /// </summary>
  public override VectorOfUInt GetDimensions() {
    VectorOfUInt ret = new VectorOfUInt(GHSwigDllWrapperPINVOKE.CGroupBaseDouble_GetDimensions(swigCPtr), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override bool IsReadOnly() {
    bool ret = GHSwigDllWrapperPINVOKE.CGroupBaseDouble_IsReadOnly(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The int from the native side is cast to PersistedDataState without a range check.
  /// </summary>
  public override PersistedDataState GetPersistedDataState() {
    int ret = GHSwigDllWrapperPINVOKE.CGroupBaseDouble_GetPersistedDataState(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return (PersistedDataState)ret;
  }

  /// <summary>
  /// A single name and a vector of names go to separate native entry points. For the vector, only
  /// its handle is passed, so the caller keeps ownership.
  /// </summary>
  public override void RemoveSeries(string seriesName) {
    GHSwigDllWrapperPINVOKE.CGroupBaseDouble_RemoveSeries__SWIG_0(swigCPtr, seriesName);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public override void RemoveSeries(VectorOfString seriesNames) {
    GHSwigDllWrapperPINVOKE.CGroupBaseDouble_RemoveSeries__SWIG_1(swigCPtr, VectorOfString.getCPtr(seriesNames));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public override bool IsSerialised() {
    bool ret = GHSwigDllWrapperPINVOKE.CGroupBaseDouble_IsSerialised(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override bool HasCachedData() {
    bool ret = GHSwigDllWrapperPINVOKE.CGroupBaseDouble_HasCachedData(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// fromIncrementalWrite is passed through to the native side. The overload below leaves its value
  /// to the native default.
  /// </summary>
  public override void ClearData(bool fromIncrementalWrite) {
    GHSwigDllWrapperPINVOKE.CGroupBaseDouble_ClearData__SWIG_0(swigCPtr, fromIncrementalWrite);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public override void ClearData() {
    GHSwigDllWrapperPINVOKE.CGroupBaseDouble_ClearData__SWIG_1(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Only the series handle is passed, and this call does not change the managed wrapper's
  /// ownership flag. A name clash is handled natively according to the enum value sent as an int.
  /// </summary>
  public override void AddSeries(ISeries series, NameCollisionBehaviour nameCollisionBehaviour) {
    GHSwigDllWrapperPINVOKE.CGroupBaseDouble_AddSeries__SWIG_0(swigCPtr, ISeries.getCPtr(series), (int)nameCollisionBehaviour);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Calls a native overload without a collision behaviour, so clashes are handled by the native
  /// default.
  /// </summary>
  public override void AddSeries(ISeries series) {
    GHSwigDllWrapperPINVOKE.CGroupBaseDouble_AddSeries__SWIG_1(swigCPtr, ISeries.getCPtr(series));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Returns the native uint without conversion.
  /// </summary>
  public override uint GetReaderBufferSize() {
    uint ret = GHSwigDllWrapperPINVOKE.CGroupBaseDouble_GetReaderBufferSize(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Reports the native reader stream state at the time of the call. Nothing is cached on the
  /// managed side.
  /// </summary>
  public override bool IsReaderStreamOpen() {
    bool ret = GHSwigDllWrapperPINVOKE.CGroupBaseDouble_IsReaderStreamOpen(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

}
