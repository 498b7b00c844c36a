/*
 * Wraps a native long-valued group object so .NET code can query and change it through the
 * GHSwigDllWrapperPINVOKE interop layer. The constructor gives an upcast pointer to the IGroup
 * base and keeps the original pointer in a HandleRef, and each later call passes that HandleRef as
 * its first argument. Each query or mutator forwards its arguments, turning enums into ints and
 * wrapper objects into their handles. It then checks the layer's pending-exception slot and throws
 * any stored exception before returning. Native objects that come back are wrapped in proxies
 * marked as owning them, and Dispose releases the derived pointer once, then hands over to the
 * base.
 */
using System;
using System.Runtime.InteropServices;

/// <summary>
/// Implements IGroup by overriding its members; Equals and UseGlobalPath are the only public
/// methods here that are not overrides, so they can be reached only through a CGroupBaseLong
/// reference.
/// </summary>
public class CGroupBaseLong : IGroup {
	/// <summary>
	/// Native pointer for this derived type. HandleRef keeps this wrapper reachable for the length
	/// of any interop call that receives it, so it cannot be finalized mid-call. Dispose resets it
	/// to a zero handle.
	/// </summary>
	private HandleRef swigCPtr;
	/// <summary>
	/// True while this wrapper is responsible for deleting the native object; Dispose clears it
	/// before the delete, so the delete runs at most once.
	/// </summary>
	private bool swigCMemOwnDerived;

	/// <summary>
	/// The base always receives the upcast pointer with ownership true, whatever cMemoryOwn says,
	/// while this class owns the derived pointer only when cMemoryOwn is true. With false, Dispose
	/// here skips delete_CGroupBaseLong but still zeroes the handle and calls the base Dispose.
	/// </summary>
	internal CGroupBaseLong(IntPtr cPtr, bool cMemoryOwn) : base(GHSwigDllWrapperPINVOKE.CGroupBaseLong_SWIGSmartPtrUpcast(cPtr), true) {
		swigCMemOwnDerived = cMemoryOwn;
		swigCPtr = new HandleRef(this, cPtr);
	}

	/// <summary>
	/// Gives interop calls the raw handle of obj; a null obj yields a zero handle instead of a
	/// NullReferenceException, which is how Equals can pass a null argument through to the native
	/// side.
	/// </summary>
	internal static HandleRef getCPtr(CGroupBaseLong obj) {
		return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
	}

	/// <summary>
	/// Locking on this makes concurrent Dispose calls on one wrapper run one after another, so two
	/// threads cannot both see a nonzero handle and delete twice.
	/// </summary>
	protected override void Dispose(bool disposing) {
		lock(this) {
			// A zero handle means the pointer was already released by an earlier Dispose; the
			// block is skipped, so repeated Dispose calls do not delete again.
			if (swigCPtr.Handle != IntPtr.Zero) {
				if (swigCMemOwnDerived) {
					// The flag is cleared before the delete call, so if delete throws, a later
					// Dispose still finds a nonzero handle but skips the delete and only zeroes
					// the handle.
					swigCMemOwnDerived = false;
					GHSwigDllWrapperPINVOKE.delete_CGroupBaseLong(swigCPtr);
				}
				// The handle is zeroed whether or not this wrapper owned the memory, so any later
				// method call passes a zero handle to the native side.
				swigCPtr = new HandleRef(null, IntPtr.Zero);
			}
			// Runs on every Dispose, repeated ones included, and inside the lock, so the base can
			// release the upcast pointer it was given in the constructor.
			base.Dispose(disposing);
		}
	}
  /// <summary>
  /// The comparison happens on the native side using both handles; a null value is sent as a zero
  /// handle. This is not an override of object.Equals, so it is chosen only when the argument's
  /// static type is CGroupBaseLong or a subclass.
  /// </summary>
  public bool Equals(CGroupBaseLong value) {
    bool ret = GHSwigDllWrapperPINVOKE.CGroupBaseLong_Equals(swigCPtr, CGroupBaseLong.getCPtr(value));
    // If the native call left an exception pending, Retrieve hands it back and it is thrown here
    // instead of returning ret. The same check follows every interop call below, so a failed
    // native call never hands its result value to the caller.
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// None of the path and name getters cache anything; each call crosses the interop boundary again
  /// and reflects the native object's current state.
  /// </summary>
  public override string GetHeaderFilePath() {
    string ret = GHSwigDllWrapperPINVOKE.CGroupBaseLong_GetHeaderFilePath(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override string GetHeaderFileName() {
    string ret = GHSwigDllWrapperPINVOKE.CGroupBaseLong_GetHeaderFileName(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override string GetHeaderFileNameWithoutExtension() {
    string ret = GHSwigDllWrapperPINVOKE.CGroupBaseLong_GetHeaderFileNameWithoutExtension(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override string GetDataFilePath() {
    string ret = GHSwigDllWrapperPINVOKE.CGroupBaseLong_GetDataFilePath(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override string GetDataFileName() {
    string ret = GHSwigDllWrapperPINVOKE.CGroupBaseLong_GetDataFileName(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Not an override, so it is not reachable through an IGroup reference; the bool comes straight
  /// from the native object.
  /// </summary>
  public bool UseGlobalPath() {
    bool ret = GHSwigDllWrapperPINVOKE.CGroupBaseLong_UseGlobalPath(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override string GetOutputDirectory() {
    string ret = GHSwigDllWrapperPINVOKE.CGroupBaseLong_GetOutputDirectory(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The native number comes back as a uint and is passed through unchanged.
  /// </summary>
  public override uint GetNumber() {
    uint ret = GHSwigDllWrapperPINVOKE.CGroupBaseLong_GetNumber(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override string GetName() {
    string ret = GHSwigDllWrapperPINVOKE.CGroupBaseLong_GetName(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override string GetConfig() {
    string ret = GHSwigDllWrapperPINVOKE.CGroupBaseLong_GetConfig(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override uint GetHeadRec() {
    uint ret = GHSwigDllWrapperPINVOKE.CGroupBaseLong_GetHeadRec(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override string GetDataSource() {
    string ret = GHSwigDllWrapperPINVOKE.CGroupBaseLong_GetDataSource(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override bool IsBinary() {
    bool ret = GHSwigDllWrapperPINVOKE.CGroupBaseLong_IsBinary(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The int from the native call is cast to DataType without validation. A number with no matching
  /// member gives an unnamed enum value rather than an exception, so a switch on the result needs a
  /// default branch; the same holds for GetPersistedType, GetDataType, GetContent and
  /// GetPersistedDataState.
  /// </summary>
  public override DataType GetOutputType() {
    DataType ret = (DataType)GHSwigDllWrapperPINVOKE.CGroupBaseLong_GetOutputType(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The enum crosses the boundary as its underlying int, so a DataType member whose value is 3
  /// arrives natively as exactly 3; no range check is made on this side.
  /// </summary>
  public override void SetOutputType(DataType outputType) {
    GHSwigDllWrapperPINVOKE.CGroupBaseLong_SetOutputType(swigCPtr, (int)outputType);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public override DataType GetPersistedType() {
    DataType ret = (DataType)GHSwigDllWrapperPINVOKE.CGroupBaseLong_GetPersistedType(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override DataType GetDataType() {
    DataType ret = (DataType)GHSwigDllWrapperPINVOKE.CGroupBaseLong_GetDataType(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Returned as a uint taken straight from the native object, with no conversion.
  /// </summary>
  public override uint GetWordLength() {
    uint ret = GHSwigDllWrapperPINVOKE.CGroupBaseLong_GetWordLength(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The result is wrapped with ownership true, so the returned VectorOfString is responsible for
  /// the native vector it was given and disposing it releases that vector.
  /// </summary>
  public override VectorOfString GetOptionalVars() {
    VectorOfString ret = new VectorOfString(GHSwigDllWrapperPINVOKE.CGroupBaseLong_GetOptionalVars(swigCPtr), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Only the vector's handle is passed, obtained through VectorOfString.getCPtr, so the elements
  /// themselves are not copied on this side.
  /// </summary>
  public override void AddOptionalVars(VectorOfString optVars) {
    GHSwigDllWrapperPINVOKE.CGroupBaseLong_AddOptionalVars(swigCPtr, VectorOfString.getCPtr(optVars));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public override void AddOptionalVar(string optVar) {
    GHSwigDllWrapperPINVOKE.CGroupBaseLong_AddOptionalVar(swigCPtr, optVar);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public override bool IsPreview() {
    bool ret = GHSwigDllWrapperPINVOKE.CGroupBaseLong_IsPreview(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override GroupContent GetContent() {
    GroupContent ret = (GroupContent)GHSwigDllWrapperPINVOKE.CGroupBaseLong_GetContent(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The axis identifier crosses the boundary as its underlying int, the same conversion every
  /// identifier-taking method here uses.
  /// </summary>
  public override bool IsLabelledAxis(AxisIdentifier identifier) {
    bool ret = GHSwigDllWrapperPINVOKE.CGroupBaseLong_IsLabelledAxis(swigCPtr, (int)identifier);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override uint GetAxisCount() {
    uint ret = GHSwigDllWrapperPINVOKE.CGroupBaseLong_GetAxisCount(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// A zero pointer from the native call becomes null rather than a wrapper, so callers must
  /// null-check the result. throwIfNotFound is forwarded unchanged, and any native error shows up
  /// through the pending-exception check. A non-null result is an owning CAxisBase.
  /// </summary>
  public override CAxisBase GetAxis(AxisIdentifier identifier, bool throwIfNotFound) {
    IntPtr cPtr = GHSwigDllWrapperPINVOKE.CGroupBaseLong_GetAxis__SWIG_0(swigCPtr, (int)identifier, throwIfNotFound);
    CAxisBase ret = (cPtr == IntPtr.Zero) ? null : new CAxisBase(cPtr, true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// This one-argument overload calls its own native entry point, so the not-found behaviour is
  /// whatever that entry point uses when no flag is given.
  /// </summary>
  public override CAxisBase GetAxis(AxisIdentifier identifier) {
    IntPtr cPtr = GHSwigDllWrapperPINVOKE.CGroupBaseLong_GetAxis__SWIG_1(swigCPtr, (int)identifier);
    CAxisBase ret = (cPtr == IntPtr.Zero) ? null : new CAxisBase(cPtr, true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override uint GetPointCount() {
    uint ret = GHSwigDllWrapperPINVOKE.CGroupBaseLong_GetPointCount(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override uint GetAxisValueCount(AxisIdentifier identifier) {
    uint ret = GHSwigDllWrapperPINVOKE.CGroupBaseLong_GetAxisValueCount(swigCPtr, (int)identifier);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Follows the same null and ownership rules as GetAxis, but wraps the pointer as
  /// CLabelledStringAxis; no check is made on this side that the axis really is of that kind.
  /// </summary>
  public override CLabelledStringAxis GetLabelledStringAxis(AxisIdentifier identifier, bool throwIfNotFound) {
    IntPtr cPtr = GHSwigDllWrapperPINVOKE.CGroupBaseLong_GetLabelledStringAxis__SWIG_0(swigCPtr, (int)identifier, throwIfNotFound);
    CLabelledStringAxis ret = (cPtr == IntPtr.Zero) ? null : new CLabelledStringAxis(cPtr, true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override CLabelledStringAxis GetLabelledStringAxis(AxisIdentifier identifier) {
    IntPtr cPtr = GHSwigDllWrapperPINVOKE.CGroupBaseLong_GetLabelledStringAxis__SWIG_1(swigCPtr, (int)identifier);
    CLabelledStringAxis ret = (cPtr == IntPtr.Zero) ? null : new CLabelledStringAxis(cPtr, true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Same pattern as GetLabelledStringAxis, wrapping the result as an owning CLabelledValueAxis, or
  /// null for a zero pointer.
  /// </summary>
  public override CLabelledValueAxis GetLabelledValueAxis(AxisIdentifier identifier, bool throwIfNotFound) {
    IntPtr cPtr = GHSwigDllWrapperPINVOKE.CGroupBaseLong_GetLabelledValueAxis__SWIG_0(swigCPtr, (int)identifier, throwIfNotFound);
    CLabelledValueAxis ret = (cPtr == IntPtr.Zero) ? null : new CLabelledValueAxis(cPtr, true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override CLabelledValueAxis GetLabelledValueAxis(AxisIdentifier identifier) {
    IntPtr cPtr = GHSwigDllWrapperPINVOKE.CGroupBaseLong_GetLabelledValueAxis__SWIG_1(swigCPtr, (int)identifier);
    CLabelledValueAxis ret = (cPtr == IntPtr.Zero) ? null : new CLabelledValueAxis(cPtr, true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Same pattern again, wrapping an owning CIntervalAxis, or null when the native call returns a
  /// zero pointer.
  /// </summary>
  public override CIntervalAxis GetIntervalAxis(AxisIdentifier identifier, bool throwIfNotFound) {
    IntPtr cPtr = GHSwigDllWrapperPINVOKE.CGroupBaseLong_GetIntervalAxis__SWIG_0(swigCPtr, (int)identifier, throwIfNotFound);
    CIntervalAxis ret = (cPtr == IntPtr.Zero) ? null : new CIntervalAxis(cPtr, true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override CIntervalAxis GetIntervalAxis(AxisIdentifier identifier) {
    IntPtr cPtr = GHSwigDllWrapperPINVOKE.CGroupBaseLong_GetIntervalAxis__SWIG_1(swigCPtr, (int)identifier);
    CIntervalAxis ret = (cPtr == IntPtr.Zero) ? null : new CIntervalAxis(cPtr, true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Overload resolution on the label's type picks the native entry point: GetAxisIndexForLabel(id,
  /// 2.5) goes to __SWIG_0 here, while GetAxisIndexForLabel(id, "2.5") goes to __SWIG_1 below.
  /// </summary>
  public override uint GetAxisIndexForLabel(AxisIdentifier identifier, double label) {
    uint ret = GHSwigDllWrapperPINVOKE.CGroupBaseLong_GetAxisIndexForLabel__SWIG_0(swigCPtr, (int)identifier, label);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override uint GetAxisIndexForLabel(AxisIdentifier identifier, string label) {
    uint ret = GHSwigDllWrapperPINVOKE.CGroupBaseLong_GetAxisIndexForLabel__SWIG_1(swigCPtr, (int)identifier, label);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The labels come back in a VectorOfDouble marked as owning its native vector, so each call
  /// yields a new wrapper for the caller to dispose.
  /// </summary>
  public override VectorOfDouble GetValueAxisLabels(AxisIdentifier identifier) {
    VectorOfDouble ret = new VectorOfDouble(GHSwigDllWrapperPINVOKE.CGroupBaseLong_GetValueAxisLabels(swigCPtr, (int)identifier), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override VectorOfString GetStringAxisLabels(AxisIdentifier identifier) {
    VectorOfString ret = new VectorOfString(GHSwigDllWrapperPINVOKE.CGroupBaseLong_GetStringAxisLabels(swigCPtr, (int)identifier), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override uint GetSeriesCount() {
    uint ret = GHSwigDllWrapperPINVOKE.CGroupBaseLong_GetSeriesCount(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// caseSensitivity is sent as its int value. The one-argument overload below uses a separate
  /// entry point and passes no case setting.
  /// </summary>
  public override uint GetSeriesIndex(string seriesNameRequested, StringKeyCaseSensitivity caseSensitivity) {
    uint ret = GHSwigDllWrapperPINVOKE.CGroupBaseLong_GetSeriesIndex__SWIG_0(swigCPtr, seriesNameRequested, (int)caseSensitivity);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override uint GetSeriesIndex(string seriesNameRequested) {
    uint ret = GHSwigDllWrapperPINVOKE.CGroupBaseLong_GetSeriesIndex__SWIG_1(swigCPtr, seriesNameRequested);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override string GetSeriesQuantityCode(string seriesNameRequested) {
    string ret = GHSwigDllWrapperPINVOKE.CGroupBaseLong_GetSeriesQuantityCode(swigCPtr, seriesNameRequested);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The raw native result is passed through WrapSeriesDeleteOnDispose before the pending check, so
  /// the returned ISeries is built by that helper rather than constructed here. The same applies to
  /// both GetFirstSeries overloads.
  /// </summary>
  public override ISeries GetSingleSeries(string seriesNameRequested) {
    ISeries ret = GHSwigDllWrapperPINVOKE.WrapSeriesDeleteOnDispose(GHSwigDllWrapperPINVOKE.CGroupBaseLong_GetSingleSeries(swigCPtr, seriesNameRequested));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override ISeries GetFirstSeries(bool excludeNull) {
    ISeries ret = GHSwigDllWrapperPINVOKE.WrapSeriesDeleteOnDispose(GHSwigDllWrapperPINVOKE.CGroupBaseLong_GetFirstSeries__SWIG_0(swigCPtr, excludeNull));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override ISeries GetFirstSeries() {
    ISeries ret = GHSwigDllWrapperPINVOKE.WrapSeriesDeleteOnDispose(GHSwigDllWrapperPINVOKE.CGroupBaseLong_GetFirstSeries__SWIG_1(swigCPtr));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// series is filled directly by the interop declaration's out parameter rather than going through
  /// WrapSeriesDeleteOnDispose as the GetFirstSeries results do.
  /// </summary>
  public override bool IsFirstSeries(out ISeries series) {
    bool ret = GHSwigDllWrapperPINVOKE.CGroupBaseLong_IsFirstSeries(swigCPtr, out series);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The requested names go in as a single vector handle, and the matches come back as a
  /// VectorOfISeries marked as owning its native vector.
  /// </summary>
  public override VectorOfISeries GetMultipleSeries(VectorOfString seriesNamesRequested) {
    VectorOfISeries ret = new VectorOfISeries(GHSwigDllWrapperPINVOKE.CGroupBaseLong_GetMultipleSeries(swigCPtr, VectorOfString.getCPtr(seriesNamesRequested)), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// excludeNull is forwarded unchanged. The parameterless overload uses its own native entry point
  /// rather than passing a value from here.
  /// </summary>
  public override VectorOfISeries GetAllSeries(bool excludeNull) {
    VectorOfISeries ret = new VectorOfISeries(GHSwigDllWrapperPINVOKE.CGroupBaseLong_GetAllSeries__SWIG_0(swigCPtr, excludeNull), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override VectorOfISeries GetAllSeries() {
    VectorOfISeries ret = new VectorOfISeries(GHSwigDllWrapperPINVOKE.CGroupBaseLong_GetAllSeries__SWIG_1(swigCPtr), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override VectorOfString GetSeriesNames() {
    VectorOfString ret = new VectorOfString(GHSwigDllWrapperPINVOKE.CGroupBaseLong_GetSeriesNames(swigCPtr), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Sends the name and the case-sensitivity int, and returns the native answer without any lookup
  /// on this side.
  /// </summary>
  public override bool HasSeriesWithName(string seriesNameRequested, StringKeyCaseSensitivity caseSensitivity) {
    bool ret = GHSwigDllWrapperPINVOKE.CGroupBaseLong_HasSeriesWithName(swigCPtr, seriesNameRequested, (int)caseSensitivity);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Returned in a VectorOfUInt marked as owning its native vector, like the other vector results
  /// in this class.
  /// </summary>
  public override VectorOfUInt GetDimensions() {
    VectorOfUInt ret = new VectorOfUInt(GHSwigDllWrapperPINVOKE.CGroupBaseLong_GetDimensions(swigCPtr), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override bool IsReadOnly() {
    bool ret = GHSwigDllWrapperPINVOKE.CGroupBaseLong_IsReadOnly(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Cast from int without validation, so an unexpected native value becomes an unnamed
  /// PersistedDataState rather than an error.
  /// </summary>
  public override PersistedDataState GetPersistedDataState() {
    PersistedDataState ret = (PersistedDataState)GHSwigDllWrapperPINVOKE.CGroupBaseLong_GetPersistedDataState(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Both RemoveSeries overloads call separate native entry points, one with a single name and one
  /// with a vector handle from VectorOfString.getCPtr.
  /// </summary>
  public override void RemoveSeries(string seriesName) {
    GHSwigDllWrapperPINVOKE.CGroupBaseLong_RemoveSeries__SWIG_0(swigCPtr, seriesName);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public override void RemoveSeries(VectorOfString seriesNames) {
    GHSwigDllWrapperPINVOKE.CGroupBaseLong_RemoveSeries__SWIG_1(swigCPtr, VectorOfString.getCPtr(seriesNames));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public override bool IsSerialised() {
    bool ret = GHSwigDllWrapperPINVOKE.CGroupBaseLong_IsSerialised(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override bool HasCachedData() {
    bool ret = GHSwigDllWrapperPINVOKE.CGroupBaseLong_HasCachedData(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// fromIncrementalWrite is forwarded as given; the parameterless ClearData below calls a
  /// different entry point and passes no flag.
  /// </summary>
  public override void ClearData(bool fromIncrementalWrite) {
    GHSwigDllWrapperPINVOKE.CGroupBaseLong_ClearData__SWIG_0(swigCPtr, fromIncrementalWrite);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public override void ClearData() {
    GHSwigDllWrapperPINVOKE.CGroupBaseLong_ClearData__SWIG_1(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Only the series handle crosses the boundary, via ISeries.getCPtr, together with the collision
  /// behaviour as an int. Nothing here changes the ownership flag of the series wrapper.
  /// </summary>
  public override void AddSeries(ISeries series, NameCollisionBehaviour nameCollisionBehaviour) {
    GHSwigDllWrapperPINVOKE.CGroupBaseLong_AddSeries__SWIG_0(swigCPtr, ISeries.getCPtr(series), (int)nameCollisionBehaviour);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public override void AddSeries(ISeries series) {
    GHSwigDllWrapperPINVOKE.CGroupBaseLong_AddSeries__SWIG_1(swigCPtr, ISeries.getCPtr(series));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// The reader buffer size and stream-open state are read fresh from the native object on each
  /// call and returned unchanged.
  /// </summary>
  public override uint GetReaderBufferSize() {
    uint ret = GHSwigDllWrapperPINVOKE.CGroupBaseLong_GetReaderBufferSize(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override bool IsReaderStreamOpen() {
    bool ret = GHSwigDllWrapperPINVOKE.CGroupBaseLong_IsReaderStreamOpen(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }
}
