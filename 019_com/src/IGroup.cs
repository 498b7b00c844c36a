/*
 * Wraps a native group object behind a pointer and forwards each call through
 * GHSwigDllWrapperPINVOKE. The group holds paths, type settings, axes, series and
 * incremental-write state. Every method follows the same order: it calls the native entry point
 * with swigCPtr, checks SWIGPendingException.Pending, throws the retrieved exception if one is
 * set, and otherwise returns the result. Native results that are objects are wrapped in new C#
 * objects that own their native memory. Those objects need their own Dispose calls. Dispose, or
 * the finalizer, releases the native group only when this wrapper owns it, and after that swigCPtr
 * holds a zero handle.
 */
using System;
using System.Runtime.InteropServices;

/// <summary>
/// The class implements IDisposable because it holds a native pointer. Callers should dispose
/// instances they own instead of leaving the native memory to the finalizer.
/// </summary>
public class IGroup : IDisposable {
  /// <summary>
  /// Holds the native pointer, tied to this object. HandleRef keeps the wrapper reachable until a
  /// native call that receives it has returned. Dispose sets it to a zero handle.
  /// </summary>
  private HandleRef swigCPtr;
  /// <summary>
  /// When true, disposing this wrapper deletes the native object. When false, another owner frees
  /// it, and disposing only drops the pointer.
  /// </summary>
  private bool swigCMemOwnBase;

  /// <summary>
  /// Pass cMemoryOwn as true only when nothing else will delete cPtr. Otherwise the native object
  /// could be deleted twice.
  /// </summary>
  internal IGroup(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwnBase = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// Gives the raw handle to pass into native calls, such as when another wrapper accepts an
  /// IGroup. A null argument becomes a zero handle instead of a NullReferenceException, so what
  /// happens next is up to the native side.
  /// </summary>
  internal static HandleRef getCPtr(IGroup obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// Runs only if Dispose was not called, because Dispose suppresses finalization. It passes false
  /// and reaches the same cleanup path.
  /// </summary>
  ~IGroup() {
    Dispose(false);
  }

  /// <summary>
  /// Suppressing finalization after cleanup stops the finalizer from running Dispose(false) later
  /// on an object that is already released.
  /// </summary>
  public void Dispose() {
    Dispose(true);
    GC.SuppressFinalize(this);
  }

  /// <summary>
  /// The lock on this makes concurrent Dispose calls run one after another, so at most one of them
  /// sees a nonzero handle and deletes. A second call finds Handle equal to IntPtr.Zero and does
  /// nothing.
  /// </summary>
  protected virtual void Dispose(bool disposing) {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwnBase) {
          // The flag is cleared before the delete call. If this path is reached again, ownership
          // is already gone and delete_IGroup is not repeated.
          swigCMemOwnBase = false;
          GHSwigDllWrapperPINVOKE.delete_IGroup(swigCPtr);
        }
        // The handle is reset even when this wrapper did not own the native object, so a disposed
        // wrapper never keeps the old address.
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
    }
  }

  public virtual string GetHeaderFilePath() {
    string ret = GHSwigDllWrapperPINVOKE.IGroup_GetHeaderFilePath(swigCPtr);
    // The native layer records an error as a pending exception rather than throwing across the
    // boundary. This check must come straight after the native call so the error surfaces here,
    // and the same line closes every method below.
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual string GetHeaderFileName() {
    string ret = GHSwigDllWrapperPINVOKE.IGroup_GetHeaderFileName(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual string GetHeaderFileNameWithoutExtension() {
    string ret = GHSwigDllWrapperPINVOKE.IGroup_GetHeaderFileNameWithoutExtension(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual string GetDataFilePath() {
    string ret = GHSwigDllWrapperPINVOKE.IGroup_GetDataFilePath(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual string GetDataFileName() {
    string ret = GHSwigDllWrapperPINVOKE.IGroup_GetDataFileName(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual string GetOutputDirectory() {
    string ret = GHSwigDllWrapperPINVOKE.IGroup_GetOutputDirectory(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The uint result comes straight from native code. It is not range-checked or converted on this
  /// side.
  /// </summary>
  public virtual uint GetNumber() {
    uint ret = GHSwigDllWrapperPINVOKE.IGroup_GetNumber(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual string GetName() {
    string ret = GHSwigDllWrapperPINVOKE.IGroup_GetName(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual string GetConfig() {
    string ret = GHSwigDllWrapperPINVOKE.IGroup_GetConfig(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual string GetDataSource() {
    string ret = GHSwigDllWrapperPINVOKE.IGroup_GetDataSource(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual bool IsBinary() {
    bool ret = GHSwigDllWrapperPINVOKE.IGroup_IsBinary(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The native int is cast to DataType without validation. In C# such a cast never fails, so an
  /// int with no matching member still comes back as a DataType holding that number.
  /// </summary>
  public virtual DataType GetDataType() {
    int ret = GHSwigDllWrapperPINVOKE.IGroup_GetDataType(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return (DataType)ret;
  }

  public virtual uint GetWordLength() {
    uint ret = GHSwigDllWrapperPINVOKE.IGroup_GetWordLength(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual uint GetHeadRec() {
    uint ret = GHSwigDllWrapperPINVOKE.IGroup_GetHeadRec(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// GetOutputType reads the same kind of value that SetOutputType writes, in the same int-cast
  /// form.
  /// </summary>
  public virtual DataType GetOutputType() {
    int ret = GHSwigDllWrapperPINVOKE.IGroup_GetOutputType(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return (DataType)ret;
  }

  public virtual bool IsPreview() {
    bool ret = GHSwigDllWrapperPINVOKE.IGroup_IsPreview(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The cast here is applied to the native return value directly instead of to a local int, but it
  /// follows the same rule: no check that the value is a defined GroupContent member.
  /// </summary>
  public virtual GroupContent GetContent() {
    GroupContent ret = (GroupContent)GHSwigDllWrapperPINVOKE.IGroup_GetContent(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual bool HasCachedData() {
    bool ret = GHSwigDllWrapperPINVOKE.IGroup_HasCachedData(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The enum is sent as its underlying int, so any DataType value, defined or not, reaches the
  /// native setter unchanged.
  /// </summary>
  public virtual void SetOutputType(DataType outputType) {
    GHSwigDllWrapperPINVOKE.IGroup_SetOutputType(swigCPtr, (int)outputType);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// The returned vector wraps new native memory that it owns. Disposing it releases that memory,
  /// and changes made to it do not pass through any method of this class.
  /// </summary>
  public virtual VectorOfString GetOptionalVars() {
    VectorOfString ret = new VectorOfString(GHSwigDllWrapperPINVOKE.IGroup_GetOptionalVars(swigCPtr), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// VectorOfString.getCPtr is used to take the handle, so a null optVars goes across as a zero
  /// pointer, and the native side decides the outcome.
  /// </summary>
  public virtual void AddOptionalVars(VectorOfString optVars) {
    GHSwigDllWrapperPINVOKE.IGroup_AddOptionalVars(swigCPtr, VectorOfString.getCPtr(optVars));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public virtual void AddOptionalVar(string optVar) {
    GHSwigDllWrapperPINVOKE.IGroup_AddOptionalVar(swigCPtr, optVar);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Each AxisIdentifier is passed as its int value. The axis methods below all follow the same
  /// convention.
  /// </summary>
  public virtual bool IsLabelledAxis(AxisIdentifier identifier) {
    bool ret = GHSwigDllWrapperPINVOKE.IGroup_IsLabelledAxis(swigCPtr, (int)identifier);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual uint GetAxisCount() {
    uint ret = GHSwigDllWrapperPINVOKE.IGroup_GetAxisCount(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// A zero pointer from native code becomes null rather than a wrapper. Otherwise the returned
  /// CAxisBase owns its native object. Note that the wrapper is built before the pending-exception
  /// check, so on error it is dropped unreturned.
  /// </summary>
  public virtual CAxisBase GetAxis(AxisIdentifier identifier, bool throwIfNotFound) {
    IntPtr cPtr = GHSwigDllWrapperPINVOKE.IGroup_GetAxis__SWIG_0(swigCPtr, (int)identifier, throwIfNotFound);
    CAxisBase ret = (cPtr == IntPtr.Zero) ? null : new CAxisBase(cPtr, true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// This overload calls a separate native entry point without throwIfNotFound. Whether a missing
  /// axis throws or yields null is decided there.
  /// </summary>
  public virtual CAxisBase GetAxis(AxisIdentifier identifier) {
    IntPtr cPtr = GHSwigDllWrapperPINVOKE.IGroup_GetAxis__SWIG_1(swigCPtr, (int)identifier);
    CAxisBase ret = (cPtr == IntPtr.Zero) ? null : new CAxisBase(cPtr, true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual uint GetAxisValueCount(AxisIdentifier identifier) {
    uint ret = GHSwigDllWrapperPINVOKE.IGroup_GetAxisValueCount(swigCPtr, (int)identifier);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The result is a new owned vector of doubles. GetAxisIndexForLabel with a double argument looks
  /// up the same kind of label.
  /// </summary>
  public virtual VectorOfDouble GetValueAxisLabels(AxisIdentifier identifier) {
    VectorOfDouble ret = new VectorOfDouble(GHSwigDllWrapperPINVOKE.IGroup_GetValueAxisLabels(swigCPtr, (int)identifier), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual VectorOfString GetStringAxisLabels(AxisIdentifier identifier) {
    VectorOfString ret = new VectorOfString(GHSwigDllWrapperPINVOKE.IGroup_GetStringAxisLabels(swigCPtr, (int)identifier), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// This overload and the next take labels of different C# types and go to separate native entry
  /// points. Overload resolution on the label's type decides which one runs, so passing 2.0 selects
  /// this one and "2" selects the string one.
  /// </summary>
  public virtual uint GetAxisIndexForLabel(AxisIdentifier identifier, double label) {
    uint ret = GHSwigDllWrapperPINVOKE.IGroup_GetAxisIndexForLabel__SWIG_0(swigCPtr, (int)identifier, label);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual uint GetAxisIndexForLabel(AxisIdentifier identifier, string label) {
    uint ret = GHSwigDllWrapperPINVOKE.IGroup_GetAxisIndexForLabel__SWIG_1(swigCPtr, (int)identifier, label);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// As with GetAxis, a zero native pointer maps to null, and a nonzero one is wrapped with
  /// ownership set to true.
  /// </summary>
  public virtual CLabelledStringAxis GetLabelledStringAxis(AxisIdentifier identifier, bool throwIfNotFound) {
    IntPtr cPtr = GHSwigDllWrapperPINVOKE.IGroup_GetLabelledStringAxis__SWIG_0(swigCPtr, (int)identifier, throwIfNotFound);
    CLabelledStringAxis ret = (cPtr == IntPtr.Zero) ? null : new CLabelledStringAxis(cPtr, true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual CLabelledStringAxis GetLabelledStringAxis(AxisIdentifier identifier) {
    IntPtr cPtr = GHSwigDllWrapperPINVOKE.IGroup_GetLabelledStringAxis__SWIG_1(swigCPtr, (int)identifier);
    CLabelledStringAxis ret = (cPtr == IntPtr.Zero) ? null : new CLabelledStringAxis(cPtr, true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// This follows the same null-or-owned-wrapper rule as the string-axis lookup above, for the
  /// value-labelled axis type.
  /// </summary>
  public virtual CLabelledValueAxis GetLabelledValueAxis(AxisIdentifier identifier, bool throwIfNotFound) {
    IntPtr cPtr = GHSwigDllWrapperPINVOKE.IGroup_GetLabelledValueAxis__SWIG_0(swigCPtr, (int)identifier, throwIfNotFound);
    CLabelledValueAxis ret = (cPtr == IntPtr.Zero) ? null : new CLabelledValueAxis(cPtr, true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual CLabelledValueAxis GetLabelledValueAxis(AxisIdentifier identifier) {
    IntPtr cPtr = GHSwigDllWrapperPINVOKE.IGroup_GetLabelledValueAxis__SWIG_1(swigCPtr, (int)identifier);
    CLabelledValueAxis ret = (cPtr == IntPtr.Zero) ? null : new CLabelledValueAxis(cPtr, true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// This uses the same mapping for interval axes: a zero pointer gives null, and anything else
  /// gives an owned CIntervalAxis.
  /// </summary>
  public virtual CIntervalAxis GetIntervalAxis(AxisIdentifier identifier, bool throwIfNotFound) {
    IntPtr cPtr = GHSwigDllWrapperPINVOKE.IGroup_GetIntervalAxis__SWIG_0(swigCPtr, (int)identifier, throwIfNotFound);
    CIntervalAxis ret = (cPtr == IntPtr.Zero) ? null : new CIntervalAxis(cPtr, true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual CIntervalAxis GetIntervalAxis(AxisIdentifier identifier) {
    IntPtr cPtr = GHSwigDllWrapperPINVOKE.IGroup_GetIntervalAxis__SWIG_1(swigCPtr, (int)identifier);
    CIntervalAxis ret = (cPtr == IntPtr.Zero) ? null : new CIntervalAxis(cPtr, true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The series goes across by handle, so a null series becomes a zero pointer. The collision
  /// behaviour is sent as its int value.
  /// </summary>
  public virtual void AddSeries(ISeries series, NameCollisionBehaviour nameCollisionBehaviour) {
    GHSwigDllWrapperPINVOKE.IGroup_AddSeries__SWIG_0(swigCPtr, ISeries.getCPtr(series), (int)nameCollisionBehaviour);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Without a NameCollisionBehaviour, this calls a different native entry point, which chooses
  /// what happens on a duplicate name.
  /// </summary>
  public virtual void AddSeries(ISeries series) {
    GHSwigDllWrapperPINVOKE.IGroup_AddSeries__SWIG_1(swigCPtr, ISeries.getCPtr(series));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public virtual uint GetSeriesCount() {
    uint ret = GHSwigDllWrapperPINVOKE.IGroup_GetSeriesCount(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The case-sensitivity setting is sent as an int. The other overload leaves the comparison mode
  /// to the native side.
  /// </summary>
  public virtual uint GetSeriesIndex(string seriesNameRequested, StringKeyCaseSensitivity caseSensitivity) {
    uint ret = GHSwigDllWrapperPINVOKE.IGroup_GetSeriesIndex__SWIG_0(swigCPtr, seriesNameRequested, (int)caseSensitivity);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual uint GetSeriesIndex(string seriesNameRequested) {
    uint ret = GHSwigDllWrapperPINVOKE.IGroup_GetSeriesIndex__SWIG_1(swigCPtr, seriesNameRequested);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual uint GetPointCount() {
    uint ret = GHSwigDllWrapperPINVOKE.IGroup_GetPointCount(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual string GetSeriesQuantityCode(string seriesNameRequested) {
    string ret = GHSwigDllWrapperPINVOKE.IGroup_GetSeriesQuantityCode(swigCPtr, seriesNameRequested);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Unlike the axis getters, the native result is not wrapped by a constructor here. It is passed
  /// through WrapSeriesDeleteOnDispose, which builds the returned ISeries.
  /// </summary>
  public virtual ISeries GetSingleSeries(string seriesNameRequested) {
    ISeries ret = GHSwigDllWrapperPINVOKE.WrapSeriesDeleteOnDispose(GHSwigDllWrapperPINVOKE.IGroup_GetSingleSeries(swigCPtr, seriesNameRequested));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// This uses the same wrapping helper as GetSingleSeries. The excludeNull flag is forwarded as it
  /// is.
  /// </summary>
  public virtual ISeries GetFirstSeries(bool excludeNull) {
    ISeries ret = GHSwigDllWrapperPINVOKE.WrapSeriesDeleteOnDispose(GHSwigDllWrapperPINVOKE.IGroup_GetFirstSeries__SWIG_0(swigCPtr, excludeNull));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual ISeries GetFirstSeries() {
    ISeries ret = GHSwigDllWrapperPINVOKE.WrapSeriesDeleteOnDispose(GHSwigDllWrapperPINVOKE.IGroup_GetFirstSeries__SWIG_1(swigCPtr));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The out parameter is filled by the native call itself, before the pending-exception check. If
  /// that check throws, the value series received is not usable by the caller.
  /// </summary>
  public virtual bool IsFirstSeries(out ISeries series) {
    bool ret = GHSwigDllWrapperPINVOKE.IGroup_IsFirstSeries(swigCPtr, out series);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The names vector is passed by handle, and the result is a new VectorOfISeries that owns its
  /// native storage and should be disposed.
  /// </summary>
  public virtual VectorOfISeries GetMultipleSeries(VectorOfString seriesNamesRequested) {
    VectorOfISeries ret = new VectorOfISeries(GHSwigDllWrapperPINVOKE.IGroup_GetMultipleSeries(swigCPtr, VectorOfString.getCPtr(seriesNamesRequested)), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The bool overload forwards excludeNull. The parameterless overload below uses a separate entry
  /// point, whose choice for that flag is made natively.
  /// </summary>
  public virtual VectorOfISeries GetAllSeries(bool excludeNull) {
    VectorOfISeries ret = new VectorOfISeries(GHSwigDllWrapperPINVOKE.IGroup_GetAllSeries__SWIG_0(swigCPtr, excludeNull), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual VectorOfISeries GetAllSeries() {
    VectorOfISeries ret = new VectorOfISeries(GHSwigDllWrapperPINVOKE.IGroup_GetAllSeries__SWIG_1(swigCPtr), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// This returns a fresh owned copy of the names as a VectorOfString, built the same way as
  /// GetOptionalVars.
  /// </summary>
  public virtual VectorOfString GetSeriesNames() {
    VectorOfString ret = new VectorOfString(GHSwigDllWrapperPINVOKE.IGroup_GetSeriesNames(swigCPtr), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// This uses the same int encoding of StringKeyCaseSensitivity as GetSeriesIndex.
  /// </summary>
  public virtual bool HasSeriesWithName(string seriesNameRequested, StringKeyCaseSensitivity caseSensitivity) {
    bool ret = GHSwigDllWrapperPINVOKE.IGroup_HasSeriesWithName(swigCPtr, seriesNameRequested, (int)caseSensitivity);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The dimensions come back as a new owned vector of unsigned ints.
  /// </summary>
  public virtual VectorOfUInt GetDimensions() {
    VectorOfUInt ret = new VectorOfUInt(GHSwigDllWrapperPINVOKE.IGroup_GetDimensions(swigCPtr), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual bool IsReadOnly() {
    bool ret = GHSwigDllWrapperPINVOKE.IGroup_IsReadOnly(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The native int is cast to PersistedDataState without a range check, as with GetContent.
  /// </summary>
  public virtual PersistedDataState GetPersistedDataState() {
    PersistedDataState ret = (PersistedDataState)GHSwigDllWrapperPINVOKE.IGroup_GetPersistedDataState(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// RemoveSeries has one overload for a single name and one for a vector of names. Each overload
  /// maps to its own native entry point.
  /// </summary>
  public virtual void RemoveSeries(string seriesName) {
    GHSwigDllWrapperPINVOKE.IGroup_RemoveSeries__SWIG_0(swigCPtr, seriesName);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// A null seriesNames reaches native code as a zero handle through getCPtr.
  /// </summary>
  public virtual void RemoveSeries(VectorOfString seriesNames) {
    GHSwigDllWrapperPINVOKE.IGroup_RemoveSeries__SWIG_1(swigCPtr, VectorOfString.getCPtr(seriesNames));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public virtual bool IsSerialised() {
    bool ret = GHSwigDllWrapperPINVOKE.IGroup_IsSerialised(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// This returns the persisted type in the same DataType form as GetDataType and GetOutputType,
  /// cast from an int without validation.
  /// </summary>
  public virtual DataType GetPersistedType() {
    int ret = GHSwigDllWrapperPINVOKE.IGroup_GetPersistedType(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return (DataType)ret;
  }

  public virtual bool IsBeingWrittenIncrementally() {
    bool ret = GHSwigDllWrapperPINVOKE.IGroup_IsBeingWrittenIncrementally(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// This is a uint count read directly from native state. It is related by name to
  /// IsBeingWrittenIncrementally, but this class does not link the two calls.
  /// </summary>
  public virtual uint GetTotalNumPointsWrittenIncrementallyPerSeries() {
    uint ret = GHSwigDllWrapperPINVOKE.IGroup_GetTotalNumPointsWrittenIncrementallyPerSeries(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The flag is forwarded to the native clear. The parameterless overload below calls its own
  /// entry point, which fixes that choice natively.
  /// </summary>
  public virtual void ClearData(bool fromIncrementalWrite) {
    GHSwigDllWrapperPINVOKE.IGroup_ClearData__SWIG_0(swigCPtr, fromIncrementalWrite);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public virtual void ClearData() {
    GHSwigDllWrapperPINVOKE.IGroup_ClearData__SWIG_1(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// This returns the native reader buffer size as a uint, with no conversion.
  /// </summary>
  public virtual uint GetReaderBufferSize() {
    uint ret = GHSwigDllWrapperPINVOKE.IGroup_GetReaderBufferSize(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// This reports the native reader stream state. The class has no method that opens or closes the
  /// stream.
  /// </summary>
  public virtual bool IsReaderStreamOpen() {
    bool ret = GHSwigDllWrapperPINVOKE.IGroup_IsReaderStreamOpen(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

}
