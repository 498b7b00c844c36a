/*
 * Wraps one native run object behind a pointer and forwards every query to a matching static
 * function on GHSwigDllWrapperPINVOKE, passing the stored handle as the first argument. After each
 * native call the method checks SWIGPendingException.Pending and, if it is set, throws the
 * retrieved exception instead of returning, so native errors surface as managed exceptions at the
 * call site. Single-object lookups turn a zero pointer into null, while the vector results are
 * wrapped without that check. The native memory is released at most once, by Dispose or the
 * finalizer, and only when this instance was created as its owner.
 */
using System;
using System.Runtime.InteropServices;

public class Run : IDisposable {
  /// <summary>
  /// HandleRef keeps this wrapper reachable for the duration of each native call that receives it,
  /// so the finalizer cannot free the native object mid-call; it is set to a zero handle after
  /// disposal.
  /// </summary>
  private HandleRef swigCPtr;
  /// <summary>
  /// True only when this instance must delete the native object; it is cleared before deletion so
  /// that a repeated Dispose or a later finalizer run skips the delete.
  /// </summary>
  private bool swigCMemOwnBase;

  /// <summary>
  /// Used for pointers returned by native calls, with cMemoryOwn deciding whether Dispose deletes
  /// the native object; for example, GetNextRun passes true, so each Run it returns frees its own
  /// object.
  /// </summary>
  internal Run(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwnBase = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// Unwraps the handle for passing to native functions; a null Run becomes a zero handle rather
  /// than throwing NullReferenceException.
  /// </summary>
  internal static HandleRef getCPtr(Run obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// Runs only if Dispose was never called, because Dispose suppresses finalization; it still
  /// deletes an owned native object.
  /// </summary>
  ~Run() {
    Dispose(false);
  }

  public void Dispose() {
    Dispose(true);
    GC.SuppressFinalize(this);
  }

  /// <summary>
  /// The lock serializes concurrent Dispose calls on the same instance, and the zero-handle check
  /// makes a second call a no-op. The disposing flag is never consulted, so the finalizer and an
  /// explicit Dispose free the native object the same way.
  /// </summary>
  protected virtual void Dispose(bool disposing) {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwnBase) {
          // The flag is cleared before the native delete, so even if delete_Run throws, this
          // instance never attempts to delete the same object again.
          swigCMemOwnBase = false;
          GHSwigDllWrapperPINVOKE.delete_Run(swigCPtr);
        }
        // The handle is zeroed for owned and non-owned instances alike, so any later method call
        // passes a zero pointer to the native side.
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
    }
  }

  /// <summary>
  /// A native failure is reported only through SWIGPendingException, so the check must follow the
  /// native call and come before the return; every method below repeats this pattern.
  /// </summary>
  public string GetName() {
    string ret = GHSwigDllWrapperPINVOKE.Run_GetName(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public string GetDirectory() {
    string ret = GHSwigDllWrapperPINVOKE.Run_GetDirectory(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// File contents and paths come back as strings produced by the native object, and this wrapper
  /// does no file I/O of its own.
  /// </summary>
  public string GetTerminationFileContent() {
    string ret = GHSwigDllWrapperPINVOKE.Run_GetTerminationFileContent(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public string GetTerminationFilePath() {
    string ret = GHSwigDllWrapperPINVOKE.Run_GetTerminationFilePath(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public string GetMessageFileContent() {
    string ret = GHSwigDllWrapperPINVOKE.Run_GetMessageFileContent(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public string GetVerificationFileContent() {
    string ret = GHSwigDllWrapperPINVOKE.Run_GetVerificationFileContent(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The timestamp is returned as a string rather than a DateTime, so any parsing is left to the
  /// caller.
  /// </summary>
  public string GetTimestamp() {
    string ret = GHSwigDllWrapperPINVOKE.Run_GetTimestamp(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public double GetExecutionDurationSeconds() {
    double ret = GHSwigDllWrapperPINVOKE.Run_GetExecutionDurationSeconds(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public CompletionState GetCompletionState() {
    // The native integer is cast straight to CompletionState with no range check, so a value with
    // no matching member yields an undefined enum value rather than an exception.
    CompletionState ret = (CompletionState)GHSwigDllWrapperPINVOKE.Run_GetCompletionState(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public bool HasFinished() {
    bool ret = GHSwigDllWrapperPINVOKE.Run_HasFinished(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// WasSuccessful and WasUnsuccessful are separate native queries rather than negations of each
  /// other, and this wrapper does not enforce that exactly one of them returns true.
  /// </summary>
  public bool WasSuccessful() {
    bool ret = GHSwigDllWrapperPINVOKE.Run_WasSuccessful(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public bool WasUnsuccessful() {
    bool ret = GHSwigDllWrapperPINVOKE.Run_WasUnsuccessful(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public string GetCalculationDescriptiveName() {
    string ret = GHSwigDllWrapperPINVOKE.Run_GetCalculationDescriptiveName(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public CalculationType GetCalculationType() {
    // This uses the same unchecked integer-to-enum cast as GetCompletionState.
    CalculationType ret = (CalculationType)GHSwigDllWrapperPINVOKE.Run_GetCalculationType(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public bool IsTurbineSimulation() {
    bool ret = GHSwigDllWrapperPINVOKE.Run_IsTurbineSimulation(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public bool IsSupportingCalculation() {
    bool ret = GHSwigDllWrapperPINVOKE.Run_IsSupportingCalculation(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public bool IsPostProcessingCalculation() {
    bool ret = GHSwigDllWrapperPINVOKE.Run_IsPostProcessingCalculation(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public bool IsCalculationTypeSupported() {
    bool ret = GHSwigDllWrapperPINVOKE.Run_IsCalculationTypeSupported(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public bool ContainsVariable1D(string variableName) {
    bool ret = GHSwigDllWrapperPINVOKE.Run_ContainsVariable1D(swigCPtr, variableName);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public bool ContainsVariable2D(string variableName) {
    bool ret = GHSwigDllWrapperPINVOKE.Run_ContainsVariable2D(swigCPtr, variableName);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The result is null when the native lookup yields a zero pointer, so callers must null-check
  /// it; a non-null result is created as owner of its native object and should be disposed by the
  /// caller.
  /// </summary>
  public Variable GetVariable(string variableName) {
    IntPtr cPtr = GHSwigDllWrapperPINVOKE.Run_GetVariable(swigCPtr, variableName);
    Variable ret = (cPtr == IntPtr.Zero) ? null : new Variable(cPtr, true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// This works like GetVariable but is restricted to the named output group, again returning null
  /// on a zero pointer.
  /// </summary>
  public Variable GetVariableFromSpecificOutputGroup(string variableName, string specificGroupName) {
    IntPtr cPtr = GHSwigDllWrapperPINVOKE.Run_GetVariableFromSpecificOutputGroup(swigCPtr, variableName, specificGroupName);
    Variable ret = (cPtr == IntPtr.Zero) ? null : new Variable(cPtr, true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The native bool is returned unchanged, and what true or false means is decided by the native
  /// function; the other three Unload variants below work the same way.
  /// </summary>
  public bool UnloadVariable(string variableName) {
    bool ret = GHSwigDllWrapperPINVOKE.Run_UnloadVariable(swigCPtr, variableName);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public bool UnloadVariableFromSpecificGroup(string variableName, string specificGroupName) {
    bool ret = GHSwigDllWrapperPINVOKE.Run_UnloadVariableFromSpecificGroup(swigCPtr, variableName, specificGroupName);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public bool UnloadVariableButRetainCachedData(string variableName) {
    bool ret = GHSwigDllWrapperPINVOKE.Run_UnloadVariableButRetainCachedData(swigCPtr, variableName);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public bool UnloadVariableFromSpecificGroupButRetainCachedData(string variableName, string specificGroupName) {
    bool ret = GHSwigDllWrapperPINVOKE.Run_UnloadVariableFromSpecificGroupButRetainCachedData(swigCPtr, variableName, specificGroupName);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The result is null when no group pointer comes back; otherwise the Group wrapper is created as
  /// owner of its native object.
  /// </summary>
  public Group GetGroup(string groupName) {
    IntPtr cPtr = GHSwigDllWrapperPINVOKE.Run_GetGroup(swigCPtr, groupName);
    Group ret = (cPtr == IntPtr.Zero) ? null : new Group(cPtr, true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public VectorOfGroup GetGroups() {
    // Ownership is passed as false, unlike in GetGroupNames, so disposing the returned
    // VectorOfGroup does not delete the native vector, which stays with the native side. There is
    // no zero-pointer check here, so the result is never null.
    VectorOfGroup ret = new VectorOfGroup(GHSwigDllWrapperPINVOKE.Run_GetGroups(swigCPtr), false);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public VectorOfString GetGroupNames() {
    // Ownership is passed as true, so the returned vector is flagged as owner of its native
    // vector, following the same convention as Run's own flag.
    VectorOfString ret = new VectorOfString(GHSwigDllWrapperPINVOKE.Run_GetGroupNames(swigCPtr), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The count is unsigned, so it can never be negative, and the native value is returned
  /// unchanged.
  /// </summary>
  public uint GetCachedVariablesCount() {
    uint ret = GHSwigDllWrapperPINVOKE.Run_GetCachedVariablesCount(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The two overloads map to two distinct native entry points; the parameterless one does not pass
  /// removeDuplicates at all, so its behaviour is fixed on the native side.
  /// </summary>
  public VectorOfString GetVariableNames(bool removeDuplicates) {
    VectorOfString ret = new VectorOfString(GHSwigDllWrapperPINVOKE.Run_GetVariableNames__SWIG_0(swigCPtr, removeDuplicates), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public VectorOfString GetVariableNames() {
    VectorOfString ret = new VectorOfString(GHSwigDllWrapperPINVOKE.Run_GetVariableNames__SWIG_1(swigCPtr), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// This property is static, independent of any Run instance, and read from the native library on
  /// every access with no caching; the same pending-exception check applies.
  /// </summary>
  public static string TERMINATION_FILE_EXTENSION {
    get {
      string ret = GHSwigDllWrapperPINVOKE.Run_TERMINATION_FILE_EXTENSION_get();
      if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  public static string VERIFICATION_FILE_EXTENSION {
    get {
      string ret = GHSwigDllWrapperPINVOKE.Run_VERIFICATION_FILE_EXTENSION_get();
      if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  public static string MESSAGE_FILE_EXTENSION {
    get {
      string ret = GHSwigDllWrapperPINVOKE.Run_MESSAGE_FILE_EXTENSION_get();
      if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  /// <summary>
  /// A typed lookup by name: a zero pointer yields null, and a non-null result owns its native
  /// object.
  /// </summary>
  public Variable1D_Float32 GetVariable1D_Float32(string variableName) {
    IntPtr cPtr = GHSwigDllWrapperPINVOKE.Run_GetVariable1D_Float32__SWIG_0(swigCPtr, variableName);
    Variable1D_Float32 ret = (cPtr == IntPtr.Zero) ? null : new Variable1D_Float32(cPtr, true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// This overload takes an existing Variable; Variable.getCPtr turns a null argument into a zero
  /// handle, so a null Variable reaches the native function instead of throwing here.
  /// </summary>
  public Variable1D_Float32 GetVariable1D_Float32(Variable variable) {
    IntPtr cPtr = GHSwigDllWrapperPINVOKE.Run_GetVariable1D_Float32__SWIG_1(swigCPtr, Variable.getCPtr(variable));
    Variable1D_Float32 ret = (cPtr == IntPtr.Zero) ? null : new Variable1D_Float32(cPtr, true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public Variable1D_Float64 GetVariable1D_Float64(string variableName) {
    IntPtr cPtr = GHSwigDllWrapperPINVOKE.Run_GetVariable1D_Float64__SWIG_0(swigCPtr, variableName);
    Variable1D_Float64 ret = (cPtr == IntPtr.Zero) ? null : new Variable1D_Float64(cPtr, true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public Variable1D_Float64 GetVariable1D_Float64(Variable variable) {
    IntPtr cPtr = GHSwigDllWrapperPINVOKE.Run_GetVariable1D_Float64__SWIG_1(swigCPtr, Variable.getCPtr(variable));
    Variable1D_Float64 ret = (cPtr == IntPtr.Zero) ? null : new Variable1D_Float64(cPtr, true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public Variable1D_Int32 GetVariable1D_Int32(string variableName) {
    IntPtr cPtr = GHSwigDllWrapperPINVOKE.Run_GetVariable1D_Int32__SWIG_0(swigCPtr, variableName);
    Variable1D_Int32 ret = (cPtr == IntPtr.Zero) ? null : new Variable1D_Int32(cPtr, true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public Variable1D_Int32 GetVariable1D_Int32(Variable variable) {
    IntPtr cPtr = GHSwigDllWrapperPINVOKE.Run_GetVariable1D_Int32__SWIG_1(swigCPtr, Variable.getCPtr(variable));
    Variable1D_Int32 ret = (cPtr == IntPtr.Zero) ? null : new Variable1D_Int32(cPtr, true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The group-restricted typed lookups follow the same null-on-zero and ownership rules as
  /// GetVariable1D_Float32.
  /// </summary>
  public Variable1D_Float32 GetVariable1DFromSpecificOutputGroup_Float32(string variableName, string specificGroupName) {
    IntPtr cPtr = GHSwigDllWrapperPINVOKE.Run_GetVariable1DFromSpecificOutputGroup_Float32(swigCPtr, variableName, specificGroupName);
    Variable1D_Float32 ret = (cPtr == IntPtr.Zero) ? null : new Variable1D_Float32(cPtr, true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public Variable1D_Float64 GetVariable1DFromSpecificOutputGroup_Float64(string variableName, string specificGroupName) {
    IntPtr cPtr = GHSwigDllWrapperPINVOKE.Run_GetVariable1DFromSpecificOutputGroup_Float64(swigCPtr, variableName, specificGroupName);
    Variable1D_Float64 ret = (cPtr == IntPtr.Zero) ? null : new Variable1D_Float64(cPtr, true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public Variable1D_Int32 GetVariable1DFromSpecificOutputGroup_Int32(string variableName, string specificGroupName) {
    IntPtr cPtr = GHSwigDllWrapperPINVOKE.Run_GetVariable1DFromSpecificOutputGroup_Int32(swigCPtr, variableName, specificGroupName);
    Variable1D_Int32 ret = (cPtr == IntPtr.Zero) ? null : new Variable1D_Int32(cPtr, true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// These are the 2D counterparts of the 1D typed lookups, with identical null and ownership
  /// handling.
  /// </summary>
  public Variable2D_Float32 GetVariable2D_Float32(string variableName) {
    IntPtr cPtr = GHSwigDllWrapperPINVOKE.Run_GetVariable2D_Float32__SWIG_0(swigCPtr, variableName);
    Variable2D_Float32 ret = (cPtr == IntPtr.Zero) ? null : new Variable2D_Float32(cPtr, true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public Variable2D_Float32 GetVariable2D_Float32(Variable variable) {
    IntPtr cPtr = GHSwigDllWrapperPINVOKE.Run_GetVariable2D_Float32__SWIG_1(swigCPtr, Variable.getCPtr(variable));
    Variable2D_Float32 ret = (cPtr == IntPtr.Zero) ? null : new Variable2D_Float32(cPtr, true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public Variable2D_Float64 GetVariable2D_Float64(string variableName) {
    IntPtr cPtr = GHSwigDllWrapperPINVOKE.Run_GetVariable2D_Float64__SWIG_0(swigCPtr, variableName);
    Variable2D_Float64 ret = (cPtr == IntPtr.Zero) ? null : new Variable2D_Float64(cPtr, true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public Variable2D_Float64 GetVariable2D_Float64(Variable variable) {
    IntPtr cPtr = GHSwigDllWrapperPINVOKE.Run_GetVariable2D_Float64__SWIG_1(swigCPtr, Variable.getCPtr(variable));
    Variable2D_Float64 ret = (cPtr == IntPtr.Zero) ? null : new Variable2D_Float64(cPtr, true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public Variable2D_Int32 GetVariable2D_Int32(string variableName) {
    IntPtr cPtr = GHSwigDllWrapperPINVOKE.Run_GetVariable2D_Int32__SWIG_0(swigCPtr, variableName);
    Variable2D_Int32 ret = (cPtr == IntPtr.Zero) ? null : new Variable2D_Int32(cPtr, true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public Variable2D_Int32 GetVariable2D_Int32(Variable variable) {
    IntPtr cPtr = GHSwigDllWrapperPINVOKE.Run_GetVariable2D_Int32__SWIG_1(swigCPtr, Variable.getCPtr(variable));
    Variable2D_Int32 ret = (cPtr == IntPtr.Zero) ? null : new Variable2D_Int32(cPtr, true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The group-restricted 2D lookups follow the same pattern as the 1D group variants.
  /// </summary>
  public Variable2D_Float32 GetVariable2DFromSpecificOutputGroup_Float32(string variableName, string specificGroupName) {
    IntPtr cPtr = GHSwigDllWrapperPINVOKE.Run_GetVariable2DFromSpecificOutputGroup_Float32(swigCPtr, variableName, specificGroupName);
    Variable2D_Float32 ret = (cPtr == IntPtr.Zero) ? null : new Variable2D_Float32(cPtr, true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public Variable2D_Float64 GetVariable2DFromSpecificOutputGroup_Float64(string variableName, string specificGroupName) {
    IntPtr cPtr = GHSwigDllWrapperPINVOKE.Run_GetVariable2DFromSpecificOutputGroup_Float64(swigCPtr, variableName, specificGroupName);
    Variable2D_Float64 ret = (cPtr == IntPtr.Zero) ? null : new Variable2D_Float64(cPtr, true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public Variable2D_Int32 GetVariable2DFromSpecificOutputGroup_Int32(string variableName, string specificGroupName) {
    IntPtr cPtr = GHSwigDllWrapperPINVOKE.Run_GetVariable2DFromSpecificOutputGroup_Int32(swigCPtr, variableName, specificGroupName);
    Variable2D_Int32 ret = (cPtr == IntPtr.Zero) ? null : new Variable2D_Int32(cPtr, true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

}
