/*
 * Reads and sets static search filters: calculation type, whether unsupported calculations are
 * included, completion state, run-name case sensitivity and whether only the first variable match
 * is returned. Every setter and getter passes its value to a GHSwigDllWrapperPINVOKE function and
 * then throws any exception the native call left pending. Enum filters cross as ints and are cast
 * back on return. Instances hold none of these values; they only own a native object made by the
 * public constructor, and Dispose or the finalizer deletes it while swigCMemOwn is true.
 */
using System;
using System.Runtime.InteropServices;

public class ResultsApi_SearchSettings : IDisposable {
  /// <summary>
  /// Native pointer; set to a zero handle on disposal, which turns later Dispose calls into no-ops.
  /// </summary>
  private HandleRef swigCPtr;
  /// <summary>
  /// True while this wrapper owns the native object; cleared before the delete call and by
  /// swigRelease.
  /// </summary>
  protected bool swigCMemOwn;

  internal ResultsApi_SearchSettings(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// Null becomes a zero handle instead of throwing.
  /// </summary>
  internal static HandleRef getCPtr(ResultsApi_SearchSettings obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// Transfers ownership out. Ownership is cleared before Dispose, so the native object survives
  /// and its handle is returned; a wrapper that does not own its memory throws
  /// ApplicationException.
  /// </summary>
  internal static HandleRef swigRelease(ResultsApi_SearchSettings obj) {
    if (obj != null) {
      if (!obj.swigCMemOwn)
        throw new ApplicationException("Cannot release ownership as memory is not owned");
      HandleRef ptr = obj.swigCPtr;
      obj.swigCMemOwn = false;
      obj.Dispose();
      return ptr;
    } else {
      return new HandleRef(null, IntPtr.Zero);
    }
  }

  ~ResultsApi_SearchSettings() {
    Dispose(false);
  }

  public void Dispose() {
    Dispose(true);
    GC.SuppressFinalize(this);
  }

  /// <summary>
  /// The lock makes Dispose and the finalizer exclusive; the zero-handle check makes any repeat a
  /// no-op, whatever disposing is.
  /// </summary>
  protected virtual void Dispose(bool disposing) {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          GHSwigDllWrapperPINVOKE.delete_ResultsApi_SearchSettings(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
    }
  }

  /// <summary>
  /// The filter enum is sent as its int value; GetCalculationTypeFilter casts the returned int back
  /// unchecked.
  /// </summary>
  public static void SetCalculationTypeFilter(CalculationType calculationTypeFilter) {
    GHSwigDllWrapperPINVOKE.ResultsApi_SearchSettings_SetCalculationTypeFilter((int)calculationTypeFilter);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public static CalculationType GetCalculationTypeFilter() {
    int ret = GHSwigDllWrapperPINVOKE.ResultsApi_SearchSettings_GetCalculationTypeFilter();
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return (CalculationType)ret;
  }

  public static void SetIncludeUnsupportedCalculations(bool includeUnsupportedCalculations) {
    GHSwigDllWrapperPINVOKE.ResultsApi_SearchSettings_SetIncludeUnsupportedCalculations(includeUnsupportedCalculations);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public static bool GetIncludeUnsupportedCalculations() {
    bool ret = GHSwigDllWrapperPINVOKE.ResultsApi_SearchSettings_GetIncludeUnsupportedCalculations();
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static void SetCompletionStateFilter(CompletionState completionStateFilter) {
    GHSwigDllWrapperPINVOKE.ResultsApi_SearchSettings_SetCompletionStateFilter((int)completionStateFilter);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// As with the other getters, an int with no named CompletionState member still casts, giving an
  /// unnamed value.
  /// </summary>
  public static CompletionState GetCompletionStateFilter() {
    int ret = GHSwigDllWrapperPINVOKE.ResultsApi_SearchSettings_GetCompletionStateFilter();
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return (CompletionState)ret;
  }

  /// <summary>
  /// Passed as an int; GetRunNameCaseSensitivity reverses the cast on the way back.
  /// </summary>
  public static void SetRunNameCaseSensitivity(CaseSensitivity runNameCaseSensitivity) {
    GHSwigDllWrapperPINVOKE.ResultsApi_SearchSettings_SetRunNameCaseSensitivity((int)runNameCaseSensitivity);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public static CaseSensitivity GetRunNameCaseSensitivity() {
    int ret = GHSwigDllWrapperPINVOKE.ResultsApi_SearchSettings_GetRunNameCaseSensitivity();
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return (CaseSensitivity)ret;
  }

  /// <summary>
  /// A plain bool crosses with no conversion, and the getter returns the native value unchanged.
  /// </summary>
  public static void SetReturnFirstVariableMatch(bool returnFirstVariableMatch) {
    GHSwigDllWrapperPINVOKE.ResultsApi_SearchSettings_SetReturnFirstVariableMatch(returnFirstVariableMatch);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public static bool GetReturnFirstVariableMatch() {
    bool ret = GHSwigDllWrapperPINVOKE.ResultsApi_SearchSettings_GetReturnFirstVariableMatch();
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Builds the native object before chaining to the owning constructor, then throws any exception
  /// that creation left pending.
  /// </summary>
  public ResultsApi_SearchSettings() : this(GHSwigDllWrapperPINVOKE.new_ResultsApi_SearchSettings(), true) {
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

}
