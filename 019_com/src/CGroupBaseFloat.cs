/*
 * Exposes a native float group object through the IGroup type by forwarding each query and change
 * to a matching CGroupBaseFloat_ entry point in GHSwigDllWrapperPINVOKE, always passing this
 * instance's handle first. Every forwarding method works the same way: enums are cast to int,
 * managed wrappers are turned into handles, and the native call is made. Then
 * SWIGPendingException.Pending is checked, and the retrieved exception is thrown before any result
 * is returned. Native pointers that come back are wrapped in managed axis, vector or series
 * objects. Dispose releases this class's own pointer first and then hands off to the base, which
 * was given a separately obtained pointer at construction.
 */
using System;
using System.Runtime.InteropServices;

/// <summary>
/// IGroup is a class here, not a C# interface, because its members are overridden and its
/// constructor and Dispose are chained to. Most methods below replace its behaviour with a native
/// call.
/// </summary>
public class CGroupBaseFloat : IGroup {
  /// <summary>
  /// This is the handle to the native object as this layer sees it. Dispose replaces it with a zero
  /// handle, and after that every forwarding method passes a zero handle to native code.
  /// </summary>
  private HandleRef swigCPtr;
  /// <summary>
  /// Records whether Dispose must delete the native object behind swigCPtr. It is tracked apart
  /// from the base layer's ownership, which the constructor always sets to true whatever the caller
  /// passes.
  /// </summary>
  private bool swigCMemOwnDerived;

  /// <summary>
  /// The base receives the pointer returned by CGroupBaseFloat_SWIGSmartPtrUpcast for cPtr, with
  /// its ownership argument fixed at true. This class keeps the raw cPtr under the caller's
  /// cMemoryOwn flag, so the two layers track ownership separately.
  /// </summary>
  internal CGroupBaseFloat(IntPtr cPtr, bool cMemoryOwn) : base(GHSwigDllWrapperPINVOKE.CGroupBaseFloat_SWIGSmartPtrUpcast(cPtr), true) {
    swigCMemOwnDerived = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// Lets native calls accept a missing wrapper: a null obj yields a HandleRef with a zero handle
  /// instead of throwing. A non-null obj yields its current handle, which is also zero once that
  /// object has been disposed.
  /// </summary>
  internal static HandleRef getCPtr(CGroupBaseFloat obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// Runs under a lock on the instance so that two concurrent Dispose calls cannot both reach the
  /// native delete for the same pointer.
  /// </summary>
  protected override void Dispose(bool disposing) {
    lock(this) {
      // A second Dispose finds the handle already zeroed and skips this layer's release, but it
      // still falls through to base.Dispose.
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwnDerived) {
          // The flag is cleared before the native delete. If delete_CGroupBaseFloat throws, a
          // later Dispose therefore will not try to delete the same pointer again.
          swigCMemOwnDerived = false;
          GHSwigDllWrapperPINVOKE.delete_CGroupBaseFloat(swigCPtr);
        }
        // The handle is zeroed whether or not this instance owned the pointer, so a non-owning
        // wrapper also stops referring to the native object after disposal.
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      // Called on every Dispose, inside the same lock, so the base layer handles its own pointer
      // only after this layer's pointer has been dealt with.
      base.Dispose(disposing);
    }
  }

  /// <summary>
  /// Equality is decided natively. A null value is not rejected here; getCPtr turns it into a zero
  /// handle that is passed on.
  /// </summary>
  public bool Equals(CGroupBaseFloat value) {
    bool ret = GHSwigDllWrapperPINVOKE.CGroupBaseFloat_Equals(swigCPtr, CGroupBaseFloat.getCPtr(value));
    // Every forwarding method checks this flag right after the native call. When it is set,
    // Retrieve supplies the exception to throw, so ret is never returned in that case.
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override string GetHeaderFilePath() {
    string ret = GHSwigDllWrapperPINVOKE.CGroupBaseFloat_GetHeaderFilePath(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override string GetHeaderFileName() {
    string ret = GHSwigDllWrapperPINVOKE.CGroupBaseFloat_GetHeaderFileName(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override string GetHeaderFileNameWithoutExtension() {
    string ret = GHSwigDllWrapperPINVOKE.CGroupBaseFloat_GetHeaderFileNameWithoutExtension(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override string GetDataFilePath() {
    string ret = GHSwigDllWrapperPINVOKE.CGroupBaseFloat_GetDataFilePath(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override string GetDataFileName() {
    string ret = GHSwigDllWrapperPINVOKE.CGroupBaseFloat_GetDataFileName(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Unlike its neighbours, this method is not an override, so it is reachable only through a
  /// CGroupBaseFloat reference and not through IGroup.
  /// </summary>
  public bool UseGlobalPath() {
    bool ret = GHSwigDllWrapperPINVOKE.CGroupBaseFloat_UseGlobalPath(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override string GetOutputDirectory() {
    string ret = GHSwigDllWrapperPINVOKE.CGroupBaseFloat_GetOutputDirectory(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override uint GetNumber() {
    uint ret = GHSwigDllWrapperPINVOKE.CGroupBaseFloat_GetNumber(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override string GetName() {
    string ret = GHSwigDllWrapperPINVOKE.CGroupBaseFloat_GetName(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override string GetConfig() {
    string ret = GHSwigDllWrapperPINVOKE.CGroupBaseFloat_GetConfig(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override uint GetHeadRec() {
    uint ret = GHSwigDllWrapperPINVOKE.CGroupBaseFloat_GetHeadRec(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override string GetDataSource() {
    string ret = GHSwigDllWrapperPINVOKE.CGroupBaseFloat_GetDataSource(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override bool IsBinary() {
    bool ret = GHSwigDllWrapperPINVOKE.CGroupBaseFloat_IsBinary(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override DataType GetOutputType() {
    // The native int is cast straight to DataType. C# enum casts do no validation, so a value
    // outside the declared members passes through unchanged instead of raising an error.
    DataType ret = (DataType)GHSwigDllWrapperPINVOKE.CGroupBaseFloat_GetOutputType(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override void SetOutputType(DataType outputType) {
    // The enum crosses to native code as its underlying int value. The same conversion is used for
    // every AxisIdentifier, caseSensitivity and nameCollisionBehaviour argument below.
    GHSwigDllWrapperPINVOKE.CGroupBaseFloat_SetOutputType(swigCPtr, (int)outputType);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public override DataType GetPersistedType() {
    DataType ret = (DataType)GHSwigDllWrapperPINVOKE.CGroupBaseFloat_GetPersistedType(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override DataType GetDataType() {
    DataType ret = (DataType)GHSwigDllWrapperPINVOKE.CGroupBaseFloat_GetDataType(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override uint GetWordLength() {
    uint ret = GHSwigDllWrapperPINVOKE.CGroupBaseFloat_GetWordLength(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override VectorOfString GetOptionalVars() {
    // The returned pointer is wrapped in a new VectorOfString with true as its ownership argument.
    // Unlike the axis getters, there is no zero-pointer check first, so a wrapper is built
    // whatever comes back.
    VectorOfString ret = new VectorOfString(GHSwigDllWrapperPINVOKE.CGroupBaseFloat_GetOptionalVars(swigCPtr), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override void AddOptionalVars(VectorOfString optVars) {
    // optVars is passed by its handle through VectorOfString.getCPtr, so a null vector reaches
    // native code as a zero handle.
    GHSwigDllWrapperPINVOKE.CGroupBaseFloat_AddOptionalVars(swigCPtr, VectorOfString.getCPtr(optVars));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public override void AddOptionalVar(string optVar) {
    GHSwigDllWrapperPINVOKE.CGroupBaseFloat_AddOptionalVar(swigCPtr, optVar);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public override bool IsPreview() {
    bool ret = GHSwigDllWrapperPINVOKE.CGroupBaseFloat_IsPreview(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override GroupContent GetContent() {
    GroupContent ret = (GroupContent)GHSwigDllWrapperPINVOKE.CGroupBaseFloat_GetContent(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override bool IsLabelledAxis(AxisIdentifier identifier) {
    bool ret = GHSwigDllWrapperPINVOKE.CGroupBaseFloat_IsLabelledAxis(swigCPtr, (int)identifier);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override uint GetAxisCount() {
    uint ret = GHSwigDllWrapperPINVOKE.CGroupBaseFloat_GetAxisCount(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// This overload forwards throwIfNotFound to its own native entry point. The one-argument
  /// overload below calls a different entry point and leaves that choice to native code.
  /// </summary>
  public override CAxisBase GetAxis(AxisIdentifier identifier, bool throwIfNotFound) {
    IntPtr cPtr = GHSwigDllWrapperPINVOKE.CGroupBaseFloat_GetAxis__SWIG_0(swigCPtr, (int)identifier, throwIfNotFound);
    // A zero pointer becomes null, so a missing axis yields null whenever the native side does not
    // raise an error. Otherwise a new CAxisBase is built with true as its ownership argument, so
    // each call produces a separate wrapper.
    CAxisBase ret = (cPtr == IntPtr.Zero) ? null : new CAxisBase(cPtr, true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override CAxisBase GetAxis(AxisIdentifier identifier) {
    IntPtr cPtr = GHSwigDllWrapperPINVOKE.CGroupBaseFloat_GetAxis__SWIG_1(swigCPtr, (int)identifier);
    CAxisBase ret = (cPtr == IntPtr.Zero) ? null : new CAxisBase(cPtr, true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override uint GetPointCount() {
    uint ret = GHSwigDllWrapperPINVOKE.CGroupBaseFloat_GetPointCount(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override uint GetAxisValueCount(AxisIdentifier identifier) {
    uint ret = GHSwigDllWrapperPINVOKE.CGroupBaseFloat_GetAxisValueCount(swigCPtr, (int)identifier);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Uses the same null-or-wrap handling as GetAxis, but the result is typed as
  /// CLabelledStringAxis. The native entry point with the _0 suffix receives throwIfNotFound.
  /// </summary>
  public override CLabelledStringAxis GetLabelledStringAxis(AxisIdentifier identifier, bool throwIfNotFound) {
    IntPtr cPtr = GHSwigDllWrapperPINVOKE.CGroupBaseFloat_GetLabelledStringAxis__SWIG_0(swigCPtr, (int)identifier, throwIfNotFound);
    CLabelledStringAxis ret = (cPtr == IntPtr.Zero) ? null : new CLabelledStringAxis(cPtr, true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override CLabelledStringAxis GetLabelledStringAxis(AxisIdentifier identifier) {
    IntPtr cPtr = GHSwigDllWrapperPINVOKE.CGroupBaseFloat_GetLabelledStringAxis__SWIG_1(swigCPtr, (int)identifier);
    CLabelledStringAxis ret = (cPtr == IntPtr.Zero) ? null : new CLabelledStringAxis(cPtr, true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// This is the CLabelledValueAxis counterpart, with the same zero-to-null mapping and the same
  /// split between the overloads that take throwIfNotFound and those that do not.
  /// </summary>
  public override CLabelledValueAxis GetLabelledValueAxis(AxisIdentifier identifier, bool throwIfNotFound) {
    IntPtr cPtr = GHSwigDllWrapperPINVOKE.CGroupBaseFloat_GetLabelledValueAxis__SWIG_0(swigCPtr, (int)identifier, throwIfNotFound);
    CLabelledValueAxis ret = (cPtr == IntPtr.Zero) ? null : new CLabelledValueAxis(cPtr, true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override CLabelledValueAxis GetLabelledValueAxis(AxisIdentifier identifier) {
    IntPtr cPtr = GHSwigDllWrapperPINVOKE.CGroupBaseFloat_GetLabelledValueAxis__SWIG_1(swigCPtr, (int)identifier);
    CLabelledValueAxis ret = (cPtr == IntPtr.Zero) ? null : new CLabelledValueAxis(cPtr, true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// This is the CIntervalAxis counterpart. When native code returns a zero pointer, the result is
  /// null rather than an empty axis object.
  /// </summary>
  public override CIntervalAxis GetIntervalAxis(AxisIdentifier identifier, bool throwIfNotFound) {
    IntPtr cPtr = GHSwigDllWrapperPINVOKE.CGroupBaseFloat_GetIntervalAxis__SWIG_0(swigCPtr, (int)identifier, throwIfNotFound);
    CIntervalAxis ret = (cPtr == IntPtr.Zero) ? null : new CIntervalAxis(cPtr, true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override CIntervalAxis GetIntervalAxis(AxisIdentifier identifier) {
    IntPtr cPtr = GHSwigDllWrapperPINVOKE.CGroupBaseFloat_GetIntervalAxis__SWIG_1(swigCPtr, (int)identifier);
    CIntervalAxis ret = (cPtr == IntPtr.Zero) ? null : new CIntervalAxis(cPtr, true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The two GetAxisIndexForLabel overloads are told apart only by the label's type. A double label
  /// and a string label go to separate native entry points.
  /// </summary>
  public override uint GetAxisIndexForLabel(AxisIdentifier identifier, double label) {
    uint ret = GHSwigDllWrapperPINVOKE.CGroupBaseFloat_GetAxisIndexForLabel__SWIG_0(swigCPtr, (int)identifier, label);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override uint GetAxisIndexForLabel(AxisIdentifier identifier, string label) {
    uint ret = GHSwigDllWrapperPINVOKE.CGroupBaseFloat_GetAxisIndexForLabel__SWIG_1(swigCPtr, (int)identifier, label);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override VectorOfDouble GetValueAxisLabels(AxisIdentifier identifier) {
    // The axis labels come back as a freshly wrapped VectorOfDouble with true as its ownership
    // argument. The string-label form below does the same with VectorOfString.
    VectorOfDouble ret = new VectorOfDouble(GHSwigDllWrapperPINVOKE.CGroupBaseFloat_GetValueAxisLabels(swigCPtr, (int)identifier), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override VectorOfString GetStringAxisLabels(AxisIdentifier identifier) {
    VectorOfString ret = new VectorOfString(GHSwigDllWrapperPINVOKE.CGroupBaseFloat_GetStringAxisLabels(swigCPtr, (int)identifier), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override uint GetSeriesCount() {
    uint ret = GHSwigDllWrapperPINVOKE.CGroupBaseFloat_GetSeriesCount(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// caseSensitivity is passed as an int. The one-argument overload below omits it and calls a
  /// different entry point, so the matching rule in that case is set natively.
  /// </summary>
  public override uint GetSeriesIndex(string seriesNameRequested, StringKeyCaseSensitivity caseSensitivity) {
    uint ret = GHSwigDllWrapperPINVOKE.CGroupBaseFloat_GetSeriesIndex__SWIG_0(swigCPtr, seriesNameRequested, (int)caseSensitivity);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override uint GetSeriesIndex(string seriesNameRequested) {
    uint ret = GHSwigDllWrapperPINVOKE.CGroupBaseFloat_GetSeriesIndex__SWIG_1(swigCPtr, seriesNameRequested);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override string GetSeriesQuantityCode(string seriesNameRequested) {
    string ret = GHSwigDllWrapperPINVOKE.CGroupBaseFloat_GetSeriesQuantityCode(swigCPtr, seriesNameRequested);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override ISeries GetSingleSeries(string seriesNameRequested) {
    // The raw native result is handed to GHSwigDllWrapperPINVOKE.WrapSeriesDeleteOnDispose, which
    // builds the ISeries returned. Both GetFirstSeries overloads go through the same helper.
    ISeries ret = GHSwigDllWrapperPINVOKE.WrapSeriesDeleteOnDispose(GHSwigDllWrapperPINVOKE.CGroupBaseFloat_GetSingleSeries(swigCPtr, seriesNameRequested));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override ISeries GetFirstSeries(bool excludeNull) {
    // excludeNull is forwarded unchanged. The parameterless overload below calls its own entry
    // point instead of supplying a value here.
    ISeries ret = GHSwigDllWrapperPINVOKE.WrapSeriesDeleteOnDispose(GHSwigDllWrapperPINVOKE.CGroupBaseFloat_GetFirstSeries__SWIG_0(swigCPtr, excludeNull));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override ISeries GetFirstSeries() {
    ISeries ret = GHSwigDllWrapperPINVOKE.WrapSeriesDeleteOnDispose(GHSwigDllWrapperPINVOKE.CGroupBaseFloat_GetFirstSeries__SWIG_1(swigCPtr));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override bool IsFirstSeries(out ISeries series) {
    // No wrapper helper is used here; series is filled directly by the native call's out
    // parameter, and the bool result is returned as given.
    bool ret = GHSwigDllWrapperPINVOKE.CGroupBaseFloat_IsFirstSeries(swigCPtr, out series);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override VectorOfISeries GetMultipleSeries(VectorOfString seriesNamesRequested) {
    // The requested names go in as a vector handle, where a null vector becomes a zero handle. The
    // result is wrapped in a new VectorOfISeries with true as its ownership argument.
    VectorOfISeries ret = new VectorOfISeries(GHSwigDllWrapperPINVOKE.CGroupBaseFloat_GetMultipleSeries(swigCPtr, VectorOfString.getCPtr(seriesNamesRequested)), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override VectorOfISeries GetAllSeries(bool excludeNull) {
    VectorOfISeries ret = new VectorOfISeries(GHSwigDllWrapperPINVOKE.CGroupBaseFloat_GetAllSeries__SWIG_0(swigCPtr, excludeNull), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override VectorOfISeries GetAllSeries() {
    VectorOfISeries ret = new VectorOfISeries(GHSwigDllWrapperPINVOKE.CGroupBaseFloat_GetAllSeries__SWIG_1(swigCPtr), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override VectorOfString GetSeriesNames() {
    VectorOfString ret = new VectorOfString(GHSwigDllWrapperPINVOKE.CGroupBaseFloat_GetSeriesNames(swigCPtr), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override bool HasSeriesWithName(string seriesNameRequested, StringKeyCaseSensitivity caseSensitivity) {
    // Only the form that takes case sensitivity exists for this query, so every caller must choose
    // the matching rule explicitly.
    bool ret = GHSwigDllWrapperPINVOKE.CGroupBaseFloat_HasSeriesWithName(swigCPtr, seriesNameRequested, (int)caseSensitivity);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override VectorOfUInt GetDimensions() {
    // The dimensions come back as a new VectorOfUInt wrapper with true as its ownership argument,
    // built without a zero-pointer check.
    VectorOfUInt ret = new VectorOfUInt(GHSwigDllWrapperPINVOKE.CGroupBaseFloat_GetDimensions(swigCPtr), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override bool IsReadOnly() {
    bool ret = GHSwigDllWrapperPINVOKE.CGroupBaseFloat_IsReadOnly(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override PersistedDataState GetPersistedDataState() {
    PersistedDataState ret = (PersistedDataState)GHSwigDllWrapperPINVOKE.CGroupBaseFloat_GetPersistedDataState(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override void RemoveSeries(string seriesName) {
    // Removes by a single name. The overload below takes a vector handle of names instead and goes
    // to a separate entry point.
    GHSwigDllWrapperPINVOKE.CGroupBaseFloat_RemoveSeries__SWIG_0(swigCPtr, seriesName);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public override void RemoveSeries(VectorOfString seriesNames) {
    // A null seriesNames reaches native code as a zero handle through VectorOfString.getCPtr.
    GHSwigDllWrapperPINVOKE.CGroupBaseFloat_RemoveSeries__SWIG_1(swigCPtr, VectorOfString.getCPtr(seriesNames));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public override bool IsSerialised() {
    bool ret = GHSwigDllWrapperPINVOKE.CGroupBaseFloat_IsSerialised(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override bool HasCachedData() {
    bool ret = GHSwigDllWrapperPINVOKE.CGroupBaseFloat_HasCachedData(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override void ClearData(bool fromIncrementalWrite) {
    // fromIncrementalWrite is forwarded as given. The parameterless ClearData below uses its own
    // entry point and leaves that flag to native code.
    GHSwigDllWrapperPINVOKE.CGroupBaseFloat_ClearData__SWIG_0(swigCPtr, fromIncrementalWrite);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public override void ClearData() {
    GHSwigDllWrapperPINVOKE.CGroupBaseFloat_ClearData__SWIG_1(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public override void AddSeries(ISeries series, NameCollisionBehaviour nameCollisionBehaviour) {
    // The series is passed by its handle through ISeries.getCPtr, and the managed wrapper is not
    // changed here. nameCollisionBehaviour travels as an int; the one-argument overload below
    // omits it.
    GHSwigDllWrapperPINVOKE.CGroupBaseFloat_AddSeries__SWIG_0(swigCPtr, ISeries.getCPtr(series), (int)nameCollisionBehaviour);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public override void AddSeries(ISeries series) {
    GHSwigDllWrapperPINVOKE.CGroupBaseFloat_AddSeries__SWIG_1(swigCPtr, ISeries.getCPtr(series));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public override uint GetReaderBufferSize() {
    // Both this method and IsReaderStreamOpen only report native reader state. Neither opens,
    // sizes or closes anything from the managed side.
    uint ret = GHSwigDllWrapperPINVOKE.CGroupBaseFloat_GetReaderBufferSize(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override bool IsReaderStreamOpen() {
    // The result comes back only after the pending-exception check, like every other method in
    // this class.
    bool ret = GHSwigDllWrapperPINVOKE.CGroupBaseFloat_IsReaderStreamOpen(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }
}
