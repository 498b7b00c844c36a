using System;
using System.Runtime.InteropServices;

/// <summary>
/// The P/Invoke module of the native library GHSwigDllWrapper. Every wrapper class forwards its
/// native handle through one of these entry points and then checks SWIGPendingException, because
/// a native failure is not thrown across the native boundary: the native side reports it through
/// the registered exception callback, which stores it as pending for the calling thread.
/// </summary>
class GHSwigDllWrapperPINVOKE {

  /// <summary>
  /// The exception a native call raised, held per thread until the wrapper that made the call
  /// rethrows it.
  /// </summary>
  public class SWIGPendingException {
    /// <summary>
    /// [ThreadStatic] gives each thread its own slot. An exception raised during a native call on
    /// one thread is never seen by a check on another thread. The "= null" initializer runs only
    /// for the first thread that touches the class; every other thread starts with the default,
    /// which is also null.
    /// </summary>
    [ThreadStatic]
    private static Exception pendingException = null;

    /// <summary>
    /// Reading Pending does not clear the slot; only Retrieve does. A caller that sees true must
    /// call Retrieve, or the exception stays pending and the next Set on this thread throws instead
    /// of storing.
    /// </summary>
    public static bool Pending {
      get {
        return pendingException != null;
      }
    }

    /// <summary>
    /// A second exception raised before the first was retrieved keeps the first as its inner
    /// exception, so nothing is lost.
    /// </summary>
    public static void Set(Exception e) {
      // When an exception is already pending, nothing is stored. An ApplicationException is thrown
      // with the new exception as its inner exception, and the earlier exception stays in the
      // field until Retrieve takes it.
      if (pendingException != null)
        throw new ApplicationException("FATAL: An earlier pending exception from unmanaged code is missing and thus will be lost", e);
      pendingException = e;
    }

    /// <summary>
    /// Returns the pending exception and clears it, so the next call starts clean.
    /// </summary>
    public static Exception Retrieve() {
      // Read first, then clear; swapping the two lines would always return null. When nothing is
      // pending the result is null.
      Exception e = pendingException;
      pendingException = null;
      return e;
    }
  }

  /// <summary>
  /// Signature of the callback the native side calls with the message of an error.
  /// </summary>
  [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
  public delegate void ExceptionDelegate([MarshalAs(UnmanagedType.LPUTF8Str)] string message);

  // Kept in a static field so the garbage collector never collects the delegate the native side
  // still holds.
  static ExceptionDelegate applicationDelegate = new ExceptionDelegate(SetPendingApplicationException);

  /// <summary>
  /// The marshaller passes the native side a function pointer with the Cdecl convention declared on
  /// ExceptionDelegate. The applicationDelegate parameter here is only a parameter; it is not the
  /// static field of the same name.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern void SWIGRegisterExceptionCallback_GHSwigDllWrapper(ExceptionDelegate applicationDelegate);

  /// <summary>
  /// Runs on whichever thread executes the callback and stores into that thread's slot, so only a
  /// check on that same thread sees it. Every native error arrives here as an ApplicationException
  /// holding only the message text; no status code comes with it.
  /// </summary>
  static void SetPendingApplicationException(string message) {
    SWIGPendingException.Set(new ApplicationException(message));
  }

  /// <summary>
  /// Static field initializers run before this body, so applicationDelegate is already set when it
  /// is registered here. The runtime runs this constructor once, before the first use of any static
  /// member of this class, so the callback is in place before any entry point below is called.
  /// Touching only the nested SWIGPendingException class does not run it. If registration throws,
  /// for example because the native library cannot be loaded, every later use of this class throws
  /// TypeInitializationException.
  /// </summary>
  static GHSwigDllWrapperPINVOKE() {
    SWIGRegisterExceptionCallback_GHSwigDllWrapper(applicationDelegate);
  }

  /// <summary>
  /// Wraps a native series pointer in a managed series that deletes the native object on
  /// dispose. A zero pointer gives null.
  /// </summary>
  public static ISeries WrapSeriesDeleteOnDispose(IntPtr cPtr) {
    // A new owning wrapper is made for every non-zero pointer. Wrapping the same pointer twice
    // gives two wrappers that each delete it on dispose.
    return (cPtr == IntPtr.Zero) ? null : new ISeries(cPtr, true);
  }

  /// <summary>
  /// Wraps a native group pointer in a managed group that deletes the native object on dispose.
  /// A zero pointer gives null.
  /// </summary>
  public static IGroup WrapGroupDeleteOnDispose(IntPtr cPtr) {
    // Same rule as WrapSeriesDeleteOnDispose: call it once for each native group pointer whose
    // ownership passes to the caller.
    return (cPtr == IntPtr.Zero) ? null : new IGroup(cPtr, true);
  }

  /// <summary>
  /// Every import below uses the default DllImport settings. HandleRef arguments keep the owning
  /// managed wrapper reachable until the native call returns, so its finalizer cannot delete the
  /// native object while the call runs. jarg1 is the handle of the object the member belongs to;
  /// value is a second object of the same kind.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern bool CAxisBase_Equals(HandleRef jarg1, HandleRef value);

  /// <summary>
  /// An int result stands for a native enumeration value. The managed caller casts it, so the
  /// numbering on both sides must match. The same holds for every enum passed in as an int below.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern int CAxisBase_GetAxisIdentifier(HandleRef jarg1);

  /// <summary>
  /// The __SWIG_n suffix separates native overloads of one member; _1 is the form without
  /// incremental. The result is a raw pointer, which the calling wrapper decides whether to own.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CAxisBase_GetDataAtIndex__SWIG_0(HandleRef jarg1, uint index, bool incremental);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CAxisBase_GetDataAtIndex__SWIG_1(HandleRef jarg1, uint index);

  [DllImport("GHSwigDllWrapper")]
  public static extern int CAxisBase_GetDataType(HandleRef jarg1);

  /// <summary>
  /// The marshaller copies the returned UTF-8 text into a managed string and frees the native
  /// buffer with CoTaskMemFree, so the native side must allocate it that way. A null native pointer
  /// becomes a null string. This applies to every LPUTF8Str return below.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string CAxisBase_GetName(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string CAxisBase_GetQuantityCode(HandleRef jarg1);

  /// <summary>
  /// Counts and indices come back as uint. Converting one to int for a managed collection overflows
  /// above int.MaxValue.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern uint CAxisBase_GetSerialisedValueCount(HandleRef jarg1);

  /// <summary>
  /// outputType is an enum passed as int. The index is unsigned, so a negative managed value cannot
  /// reach the native side without an explicit cast.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string CAxisBase_GetStringValueAtIndex(HandleRef jarg1, uint index, int outputType);

  /// <summary>
  /// Returns a raw pointer to a native string container, with no wrapper attached.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CAxisBase_GetStringValues(HandleRef jarg1, int outputType);

  /// <summary>
  /// The HandleRef keeps the group alive only for the duration of this call. If the native control
  /// keeps the group afterwards, the managed wrapper must be kept alive by the caller as well.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern void CControl_AddGroup(HandleRef jarg1, HandleRef group);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CControl_ClearGlobalDirectoryAndRunName(HandleRef jarg1);

  /// <summary>
  /// Speculative caching is switched on and off by two separate entry points; neither takes an
  /// argument beyond the control handle.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern void CControl_DisableSpeculativeCaching(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CControl_EnableSpeculativeCaching(HandleRef jarg1);

  /// <summary>
  /// Reads the native constant on each call, so every read crosses the native boundary; callers
  /// that compare against it repeatedly can store it once.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern uint CControl_GROUP_NUMBER_NOT_ASSIGNED_get();

  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string CControl_GetGlobalDirectory(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string CControl_GetGlobalPathWithoutExtension(HandleRef jarg1);

  /// <summary>
  /// _0 takes an explicit group number; _1 leaves the group number to the native side.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string CControl_GetGlobalPath__SWIG_0(HandleRef jarg1, int outputFileType, uint groupNumber);

  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string CControl_GetGlobalPath__SWIG_1(HandleRef jarg1, int outputFileType);

  /// <summary>
  /// Same split as GetGlobalPath: _0 with a group number, _1 without.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string CControl_GetGlobalRunName__SWIG_0(HandleRef jarg1, int outputFileType, uint groupNumber);

  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string CControl_GetGlobalRunName__SWIG_1(HandleRef jarg1, int outputFileType);

  /// <summary>
  /// The GetGroup family has 27 overloads. They select a group by header path or by group number,
  /// plus optional request arguments. The suffix numbers do not follow the argument lists (_2 is
  /// path only, _5 is number only), so choose an overload by its signature, never by its number.
  /// Every overload returns a raw pointer for the caller to wrap.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CControl_GetGroup__SWIG_0(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string headerPath, int requestedContent, int targetDataType);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CControl_GetGroup__SWIG_1(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string headerPath, int requestedContent);

  /// <summary>
  /// Same managed signature as __SWIG_14. Both take a header path, two containers and a data type;
  /// they differ only in the native types behind requestedVariables and
  /// requestedSecondaryAxisValues, which HandleRef hides. The suffix alone selects the native
  /// overload, so a container of the other type still compiles and reaches the wrong native
  /// function.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CControl_GetGroup__SWIG_10(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string headerPath, HandleRef requestedVariables, HandleRef requestedSecondaryAxisValues, int targetDataType);

  /// <summary>
  /// Same managed signature as __SWIG_15; as with __SWIG_10 and __SWIG_14, only the suffix
  /// separates the native overloads.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CControl_GetGroup__SWIG_11(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string headerPath, HandleRef requestedVariables, HandleRef requestedSecondaryAxisValues);

  /// <summary>
  /// Same managed signature as __SWIG_16; the group is chosen by number, and the native container
  /// types differ.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CControl_GetGroup__SWIG_12(HandleRef jarg1, uint groupNumber, HandleRef requestedVariables, HandleRef requestedSecondaryAxisValues, int targetDataType);

  /// <summary>
  /// Same managed signature as __SWIG_17; only the suffix picks which native container types are
  /// expected.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CControl_GetGroup__SWIG_13(HandleRef jarg1, uint groupNumber, HandleRef requestedVariables, HandleRef requestedSecondaryAxisValues);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CControl_GetGroup__SWIG_14(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string headerPath, HandleRef requestedVariables, HandleRef requestedSecondaryAxisValues, int targetDataType);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CControl_GetGroup__SWIG_15(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string headerPath, HandleRef requestedVariables, HandleRef requestedSecondaryAxisValues);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CControl_GetGroup__SWIG_16(HandleRef jarg1, uint groupNumber, HandleRef requestedVariables, HandleRef requestedSecondaryAxisValues, int targetDataType);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CControl_GetGroup__SWIG_17(HandleRef jarg1, uint groupNumber, HandleRef requestedVariables, HandleRef requestedSecondaryAxisValues);

  /// <summary>
  /// The only GetGroup overload that takes the requested variable and secondary axis value as
  /// indices rather than containers.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CControl_GetGroup__SWIG_18(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string headerPath, uint requestedVariableIndex, uint requestedSecondaryAxisValueIndex, int targetDataType);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CControl_GetGroup__SWIG_19(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string headerPath, HandleRef compoundRequest, int targetDataType);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CControl_GetGroup__SWIG_2(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string headerPath);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CControl_GetGroup__SWIG_20(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string headerPath, HandleRef compoundRequest);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CControl_GetGroup__SWIG_21(HandleRef jarg1, uint groupNumber, HandleRef compoundRequest, int targetDataType);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CControl_GetGroup__SWIG_22(HandleRef jarg1, uint groupNumber, HandleRef compoundRequest);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CControl_GetGroup__SWIG_23(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string headerPath, HandleRef compoundRequest, int targetDataType);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CControl_GetGroup__SWIG_24(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string headerPath, HandleRef compoundRequest);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CControl_GetGroup__SWIG_25(HandleRef jarg1, uint groupNumber, HandleRef compoundRequest, int targetDataType);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CControl_GetGroup__SWIG_26(HandleRef jarg1, uint groupNumber, HandleRef compoundRequest);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CControl_GetGroup__SWIG_3(HandleRef jarg1, uint groupNumber, int requestedContent, int targetDataType);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CControl_GetGroup__SWIG_4(HandleRef jarg1, uint groupNumber, int requestedContent);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CControl_GetGroup__SWIG_5(HandleRef jarg1, uint groupNumber);

  /// <summary>
  /// Same managed signature as __SWIG_19 and __SWIG_23. All three take a path, one container handle
  /// and a data type; the container's native type decides which one applies.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CControl_GetGroup__SWIG_6(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string headerPath, HandleRef requestedVariables, int targetDataType);

  /// <summary>
  /// Same managed signature as __SWIG_20 and __SWIG_24.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CControl_GetGroup__SWIG_7(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string headerPath, HandleRef requestedVariables);

  /// <summary>
  /// Same managed signature as __SWIG_21 and __SWIG_25.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CControl_GetGroup__SWIG_8(HandleRef jarg1, uint groupNumber, HandleRef requestedVariables, int targetDataType);

  /// <summary>
  /// Same managed signature as __SWIG_22 and __SWIG_26.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CControl_GetGroup__SWIG_9(HandleRef jarg1, uint groupNumber, HandleRef requestedVariables);

  /// <summary>
  /// EntryPoint keeps the real native symbol name while the private declaration takes a _native
  /// suffix. That frees the public name for the managed wrapper below, which turns the raw out
  /// pointer into an IGroup.
  /// </summary>
  [DllImport("GHSwigDllWrapper", EntryPoint="CControl_GetOutputPath")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  private static extern string CControl_GetOutputPath_native(HandleRef jarg1, out IntPtr group, int outputFileType);

  /// <summary>
  /// The returned string comes straight from the native call. The caller owns the group and must
  /// dispose it; a zero pointer gives null.
  /// </summary>
  public static string CControl_GetOutputPath(HandleRef jarg1, out IGroup group, int outputFileType) {
    IntPtr groupPtr;
    string ret = CControl_GetOutputPath_native(jarg1, out groupPtr, outputFileType);
    // The group is wrapped even when the native call reported an error through the callback; with
    // a zero pointer the out value is simply null. This wrapper does not check
    // SWIGPendingException; the calling wrapper class does that after this returns.
    group = WrapGroupDeleteOnDispose(groupPtr);
    return ret;
  }

  /// <summary>
  /// _1 omits content. Both only query the cache and return its state as bool.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern bool CControl_IsGroupCached__SWIG_0(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string headerPath, int content);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CControl_IsGroupCached__SWIG_1(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string headerPath);

  /// <summary>
  /// _0 to _2 select the group by header path and _3 to _5 by number; each step drops the last
  /// argument.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern void CControl_RemoveGroup__SWIG_0(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string headerPath, int content, int ioStreamFinalisation);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CControl_RemoveGroup__SWIG_1(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string headerPath, int content);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CControl_RemoveGroup__SWIG_2(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string headerPath);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CControl_RemoveGroup__SWIG_3(HandleRef jarg1, uint groupNumber, int content, int ioStreamFinalisation);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CControl_RemoveGroup__SWIG_4(HandleRef jarg1, uint groupNumber, int content);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CControl_RemoveGroup__SWIG_5(HandleRef jarg1, uint groupNumber);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CControl_RemoveGroups(HandleRef jarg1);

  /// <summary>
  /// Both strings are marshalled as UTF-8; a null managed string reaches the native side as a null
  /// pointer.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern void CControl_SetGlobalDirectoryAndRunName(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string directory, [MarshalAs(UnmanagedType.LPUTF8Str)] string name);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CControl_WriteDataAllGroups(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CControl_WriteDataAllGroupsIncremental(HandleRef jarg1);

  /// <summary>
  /// Incremental writes come in three forms like WriteData: by header path, by group number, or by
  /// group handle.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern void CControl_WriteDataIncremental__SWIG_0(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string headerPath);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CControl_WriteDataIncremental__SWIG_1(HandleRef jarg1, uint groupNumber);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CControl_WriteDataIncremental__SWIG_2(HandleRef jarg1, HandleRef group);

  /// <summary>
  /// _0 by path, _1 by number, _2 by group handle. The handle form keeps the group alive only for
  /// the call.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern void CControl_WriteData__SWIG_0(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string headerPath);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CControl_WriteData__SWIG_1(HandleRef jarg1, uint groupNumber);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CControl_WriteData__SWIG_2(HandleRef jarg1, HandleRef group);

  /// <summary>
  /// statsInclusion and finalisation are enums passed as int; _1 drops finalisation and _2 drops
  /// both.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern void CControl_WriteHeaderAllGroups__SWIG_0(HandleRef jarg1, int statsInclusion, int finalisation);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CControl_WriteHeaderAllGroups__SWIG_1(HandleRef jarg1, int statsInclusion);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CControl_WriteHeaderAllGroups__SWIG_2(HandleRef jarg1);

  /// <summary>
  /// Path, number and handle forms each come with and without statsInclusion, giving six overloads.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern void CControl_WriteHeader__SWIG_0(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string headerPath, int statsInclusion);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CControl_WriteHeader__SWIG_1(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string headerPath);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CControl_WriteHeader__SWIG_2(HandleRef jarg1, uint groupNumber, int statsInclusion);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CControl_WriteHeader__SWIG_3(HandleRef jarg1, uint groupNumber);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CControl_WriteHeader__SWIG_4(HandleRef jarg1, HandleRef group, int statsInclusion);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CControl_WriteHeader__SWIG_5(HandleRef jarg1, HandleRef group);

  /// <summary>
  /// The CExceptionBase members read from a native exception object; they are separate from the
  /// callback path, which carries only a message string.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern int CExceptionBase_GetErrorCode(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string CExceptionBase_GetErrorString(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string CExceptionBase_GetErrorSuffix(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string CExceptionBase_GetInnerException(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string CExceptionBase_GetStatusStringFromStatusCode(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CExceptionBase_PrepareErrorString(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string CExceptionBase_what(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern int CException_GetCalcResultsStatusCode(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string CException_GetStatusStringFromStatusCode(HandleRef jarg1);

  /// <summary>
  /// Takes and returns raw pointers rather than handles. The base pointer it returns can differ in
  /// value from cPtr, so the base part must always be addressed through the result.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CException_SWIGUpcast(IntPtr cPtr);

  /// <summary>
  /// A constant read through a getter; each call crosses the boundary and allocates a new managed
  /// string.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string CFileUtils_DATA_EXTENSION_PREFIX_get();

  /// <summary>
  /// A free function with no object handle; the result depends only on the two arguments.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string CFileUtils_GetCompleteExtension(uint groupNumber, int outputFileType);

  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string CFileUtils_HEADER_EXTENSION_PREFIX_get();

  /// <summary>
  /// The argument is encoded as UTF-8, so a character outside ASCII takes more than one byte on the
  /// native side.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern bool CFileUtils_IsIllegalForBladedHeaderFile([MarshalAs(UnmanagedType.LPUTF8Str)] string str);

  /// <summary>
  /// Takes no writer handle. The native function hands a group back through the out parameter, and
  /// the public wrapper below wraps it as owning.
  /// </summary>
  [DllImport("GHSwigDllWrapper", EntryPoint="CFileWriterDouble_WriteData")]
  private static extern void CFileWriterDouble_WriteData_native(out IntPtr group, [MarshalAs(UnmanagedType.LPUTF8Str)] string path);

  /// <summary>
  /// The caller owns the returned group and must dispose it; a zero pointer gives null. Errors are
  /// left pending for the caller to check.
  /// </summary>
  public static void CFileWriterDouble_WriteData(out IGroup group, string path) {
    IntPtr groupPtr;
    CFileWriterDouble_WriteData_native(out groupPtr, path);
    group = WrapGroupDeleteOnDispose(groupPtr);
  }

  /// <summary>
  /// _0 takes statsInclusion as an int enum; _1 below omits it.
  /// </summary>
  [DllImport("GHSwigDllWrapper", EntryPoint="CFileWriterDouble_WriteHeaderAndData__SWIG_0")]
  private static extern void CFileWriterDouble_WriteHeaderAndData__SWIG_0_native(out IntPtr group, [MarshalAs(UnmanagedType.LPUTF8Str)] string headerPath, int statsInclusion);

  public static void CFileWriterDouble_WriteHeaderAndData__SWIG_0(out IGroup group, string headerPath, int statsInclusion) {
    IntPtr groupPtr;
    CFileWriterDouble_WriteHeaderAndData__SWIG_0_native(out groupPtr, headerPath, statsInclusion);
    group = WrapGroupDeleteOnDispose(groupPtr);
  }

  [DllImport("GHSwigDllWrapper", EntryPoint="CFileWriterDouble_WriteHeaderAndData__SWIG_1")]
  private static extern void CFileWriterDouble_WriteHeaderAndData__SWIG_1_native(out IntPtr group, [MarshalAs(UnmanagedType.LPUTF8Str)] string headerPath);

  public static void CFileWriterDouble_WriteHeaderAndData__SWIG_1(out IGroup group, string headerPath) {
    IntPtr groupPtr;
    CFileWriterDouble_WriteHeaderAndData__SWIG_1_native(out groupPtr, headerPath);
    group = WrapGroupDeleteOnDispose(groupPtr);
  }

  /// <summary>
  /// Writes the header only; same out-group and ownership rules as WriteData.
  /// </summary>
  [DllImport("GHSwigDllWrapper", EntryPoint="CFileWriterDouble_WriteHeader__SWIG_0")]
  private static extern void CFileWriterDouble_WriteHeader__SWIG_0_native(out IntPtr group, [MarshalAs(UnmanagedType.LPUTF8Str)] string path, int statsInclusion);

  public static void CFileWriterDouble_WriteHeader__SWIG_0(out IGroup group, string path, int statsInclusion) {
    IntPtr groupPtr;
    CFileWriterDouble_WriteHeader__SWIG_0_native(out groupPtr, path, statsInclusion);
    group = WrapGroupDeleteOnDispose(groupPtr);
  }

  [DllImport("GHSwigDllWrapper", EntryPoint="CFileWriterDouble_WriteHeader__SWIG_1")]
  private static extern void CFileWriterDouble_WriteHeader__SWIG_1_native(out IntPtr group, [MarshalAs(UnmanagedType.LPUTF8Str)] string path);

  public static void CFileWriterDouble_WriteHeader__SWIG_1(out IGroup group, string path) {
    IntPtr groupPtr;
    CFileWriterDouble_WriteHeader__SWIG_1_native(out groupPtr, path);
    group = WrapGroupDeleteOnDispose(groupPtr);
  }

  /// <summary>
  /// The Float writer matches the Double writer member for member; only the native entry points
  /// differ.
  /// </summary>
  [DllImport("GHSwigDllWrapper", EntryPoint="CFileWriterFloat_WriteData")]
  private static extern void CFileWriterFloat_WriteData_native(out IntPtr group, [MarshalAs(UnmanagedType.LPUTF8Str)] string path);

  public static void CFileWriterFloat_WriteData(out IGroup group, string path) {
    IntPtr groupPtr;
    CFileWriterFloat_WriteData_native(out groupPtr, path);
    group = WrapGroupDeleteOnDispose(groupPtr);
  }

  [DllImport("GHSwigDllWrapper", EntryPoint="CFileWriterFloat_WriteHeaderAndData__SWIG_0")]
  private static extern void CFileWriterFloat_WriteHeaderAndData__SWIG_0_native(out IntPtr group, [MarshalAs(UnmanagedType.LPUTF8Str)] string headerPath, int statsInclusion);

  public static void CFileWriterFloat_WriteHeaderAndData__SWIG_0(out IGroup group, string headerPath, int statsInclusion) {
    IntPtr groupPtr;
    CFileWriterFloat_WriteHeaderAndData__SWIG_0_native(out groupPtr, headerPath, statsInclusion);
    group = WrapGroupDeleteOnDispose(groupPtr);
  }

  [DllImport("GHSwigDllWrapper", EntryPoint="CFileWriterFloat_WriteHeaderAndData__SWIG_1")]
  private static extern void CFileWriterFloat_WriteHeaderAndData__SWIG_1_native(out IntPtr group, [MarshalAs(UnmanagedType.LPUTF8Str)] string headerPath);

  public static void CFileWriterFloat_WriteHeaderAndData__SWIG_1(out IGroup group, string headerPath) {
    IntPtr groupPtr;
    CFileWriterFloat_WriteHeaderAndData__SWIG_1_native(out groupPtr, headerPath);
    group = WrapGroupDeleteOnDispose(groupPtr);
  }

  [DllImport("GHSwigDllWrapper", EntryPoint="CFileWriterFloat_WriteHeader__SWIG_0")]
  private static extern void CFileWriterFloat_WriteHeader__SWIG_0_native(out IntPtr group, [MarshalAs(UnmanagedType.LPUTF8Str)] string path, int statsInclusion);

  public static void CFileWriterFloat_WriteHeader__SWIG_0(out IGroup group, string path, int statsInclusion) {
    IntPtr groupPtr;
    CFileWriterFloat_WriteHeader__SWIG_0_native(out groupPtr, path, statsInclusion);
    group = WrapGroupDeleteOnDispose(groupPtr);
  }

  [DllImport("GHSwigDllWrapper", EntryPoint="CFileWriterFloat_WriteHeader__SWIG_1")]
  private static extern void CFileWriterFloat_WriteHeader__SWIG_1_native(out IntPtr group, [MarshalAs(UnmanagedType.LPUTF8Str)] string path);

  public static void CFileWriterFloat_WriteHeader__SWIG_1(out IGroup group, string path) {
    IntPtr groupPtr;
    CFileWriterFloat_WriteHeader__SWIG_1_native(out groupPtr, path);
    group = WrapGroupDeleteOnDispose(groupPtr);
  }

  /// <summary>
  /// The Int writer matches the Double writer member for member.
  /// </summary>
  [DllImport("GHSwigDllWrapper", EntryPoint="CFileWriterInt_WriteData")]
  private static extern void CFileWriterInt_WriteData_native(out IntPtr group, [MarshalAs(UnmanagedType.LPUTF8Str)] string path);

  public static void CFileWriterInt_WriteData(out IGroup group, string path) {
    IntPtr groupPtr;
    CFileWriterInt_WriteData_native(out groupPtr, path);
    group = WrapGroupDeleteOnDispose(groupPtr);
  }

  [DllImport("GHSwigDllWrapper", EntryPoint="CFileWriterInt_WriteHeaderAndData__SWIG_0")]
  private static extern void CFileWriterInt_WriteHeaderAndData__SWIG_0_native(out IntPtr group, [MarshalAs(UnmanagedType.LPUTF8Str)] string headerPath, int statsInclusion);

  public static void CFileWriterInt_WriteHeaderAndData__SWIG_0(out IGroup group, string headerPath, int statsInclusion) {
    IntPtr groupPtr;
    CFileWriterInt_WriteHeaderAndData__SWIG_0_native(out groupPtr, headerPath, statsInclusion);
    group = WrapGroupDeleteOnDispose(groupPtr);
  }

  [DllImport("GHSwigDllWrapper", EntryPoint="CFileWriterInt_WriteHeaderAndData__SWIG_1")]
  private static extern void CFileWriterInt_WriteHeaderAndData__SWIG_1_native(out IntPtr group, [MarshalAs(UnmanagedType.LPUTF8Str)] string headerPath);

  public static void CFileWriterInt_WriteHeaderAndData__SWIG_1(out IGroup group, string headerPath) {
    IntPtr groupPtr;
    CFileWriterInt_WriteHeaderAndData__SWIG_1_native(out groupPtr, headerPath);
    group = WrapGroupDeleteOnDispose(groupPtr);
  }

  [DllImport("GHSwigDllWrapper", EntryPoint="CFileWriterInt_WriteHeader__SWIG_0")]
  private static extern void CFileWriterInt_WriteHeader__SWIG_0_native(out IntPtr group, [MarshalAs(UnmanagedType.LPUTF8Str)] string path, int statsInclusion);

  public static void CFileWriterInt_WriteHeader__SWIG_0(out IGroup group, string path, int statsInclusion) {
    IntPtr groupPtr;
    CFileWriterInt_WriteHeader__SWIG_0_native(out groupPtr, path, statsInclusion);
    group = WrapGroupDeleteOnDispose(groupPtr);
  }

  [DllImport("GHSwigDllWrapper", EntryPoint="CFileWriterInt_WriteHeader__SWIG_1")]
  private static extern void CFileWriterInt_WriteHeader__SWIG_1_native(out IntPtr group, [MarshalAs(UnmanagedType.LPUTF8Str)] string path);

  public static void CFileWriterInt_WriteHeader__SWIG_1(out IGroup group, string path) {
    IntPtr groupPtr;
    CFileWriterInt_WriteHeader__SWIG_1_native(out groupPtr, path);
    group = WrapGroupDeleteOnDispose(groupPtr);
  }

  /// <summary>
  /// The Long writer matches the Double writer member for member.
  /// </summary>
  [DllImport("GHSwigDllWrapper", EntryPoint="CFileWriterLong_WriteData")]
  private static extern void CFileWriterLong_WriteData_native(out IntPtr group, [MarshalAs(UnmanagedType.LPUTF8Str)] string path);

  public static void CFileWriterLong_WriteData(out IGroup group, string path) {
    IntPtr groupPtr;
    CFileWriterLong_WriteData_native(out groupPtr, path);
    group = WrapGroupDeleteOnDispose(groupPtr);
  }

  [DllImport("GHSwigDllWrapper", EntryPoint="CFileWriterLong_WriteHeaderAndData__SWIG_0")]
  private static extern void CFileWriterLong_WriteHeaderAndData__SWIG_0_native(out IntPtr group, [MarshalAs(UnmanagedType.LPUTF8Str)] string headerPath, int statsInclusion);

  public static void CFileWriterLong_WriteHeaderAndData__SWIG_0(out IGroup group, string headerPath, int statsInclusion) {
    IntPtr groupPtr;
    CFileWriterLong_WriteHeaderAndData__SWIG_0_native(out groupPtr, headerPath, statsInclusion);
    group = WrapGroupDeleteOnDispose(groupPtr);
  }

  [DllImport("GHSwigDllWrapper", EntryPoint="CFileWriterLong_WriteHeaderAndData__SWIG_1")]
  private static extern void CFileWriterLong_WriteHeaderAndData__SWIG_1_native(out IntPtr group, [MarshalAs(UnmanagedType.LPUTF8Str)] string headerPath);

  public static void CFileWriterLong_WriteHeaderAndData__SWIG_1(out IGroup group, string headerPath) {
    IntPtr groupPtr;
    CFileWriterLong_WriteHeaderAndData__SWIG_1_native(out groupPtr, headerPath);
    group = WrapGroupDeleteOnDispose(groupPtr);
  }

  [DllImport("GHSwigDllWrapper", EntryPoint="CFileWriterLong_WriteHeader__SWIG_0")]
  private static extern void CFileWriterLong_WriteHeader__SWIG_0_native(out IntPtr group, [MarshalAs(UnmanagedType.LPUTF8Str)] string path, int statsInclusion);

  public static void CFileWriterLong_WriteHeader__SWIG_0(out IGroup group, string path, int statsInclusion) {
    IntPtr groupPtr;
    CFileWriterLong_WriteHeader__SWIG_0_native(out groupPtr, path, statsInclusion);
    group = WrapGroupDeleteOnDispose(groupPtr);
  }

  [DllImport("GHSwigDllWrapper", EntryPoint="CFileWriterLong_WriteHeader__SWIG_1")]
  private static extern void CFileWriterLong_WriteHeader__SWIG_1_native(out IntPtr group, [MarshalAs(UnmanagedType.LPUTF8Str)] string path);

  public static void CFileWriterLong_WriteHeader__SWIG_1(out IGroup group, string path) {
    IntPtr groupPtr;
    CFileWriterLong_WriteHeader__SWIG_1_native(out groupPtr, path);
    group = WrapGroupDeleteOnDispose(groupPtr);
  }

  /// <summary>
  /// The Short writer matches the Double writer member for member.
  /// </summary>
  [DllImport("GHSwigDllWrapper", EntryPoint="CFileWriterShort_WriteData")]
  private static extern void CFileWriterShort_WriteData_native(out IntPtr group, [MarshalAs(UnmanagedType.LPUTF8Str)] string path);

  public static void CFileWriterShort_WriteData(out IGroup group, string path) {
    IntPtr groupPtr;
    CFileWriterShort_WriteData_native(out groupPtr, path);
    group = WrapGroupDeleteOnDispose(groupPtr);
  }

  [DllImport("GHSwigDllWrapper", EntryPoint="CFileWriterShort_WriteHeaderAndData__SWIG_0")]
  private static extern void CFileWriterShort_WriteHeaderAndData__SWIG_0_native(out IntPtr group, [MarshalAs(UnmanagedType.LPUTF8Str)] string headerPath, int statsInclusion);

  public static void CFileWriterShort_WriteHeaderAndData__SWIG_0(out IGroup group, string headerPath, int statsInclusion) {
    IntPtr groupPtr;
    CFileWriterShort_WriteHeaderAndData__SWIG_0_native(out groupPtr, headerPath, statsInclusion);
    group = WrapGroupDeleteOnDispose(groupPtr);
  }

  [DllImport("GHSwigDllWrapper", EntryPoint="CFileWriterShort_WriteHeaderAndData__SWIG_1")]
  private static extern void CFileWriterShort_WriteHeaderAndData__SWIG_1_native(out IntPtr group, [MarshalAs(UnmanagedType.LPUTF8Str)] string headerPath);

  public static void CFileWriterShort_WriteHeaderAndData__SWIG_1(out IGroup group, string headerPath) {
    IntPtr groupPtr;
    CFileWriterShort_WriteHeaderAndData__SWIG_1_native(out groupPtr, headerPath);
    group = WrapGroupDeleteOnDispose(groupPtr);
  }

  [DllImport("GHSwigDllWrapper", EntryPoint="CFileWriterShort_WriteHeader__SWIG_0")]
  private static extern void CFileWriterShort_WriteHeader__SWIG_0_native(out IntPtr group, [MarshalAs(UnmanagedType.LPUTF8Str)] string path, int statsInclusion);

  public static void CFileWriterShort_WriteHeader__SWIG_0(out IGroup group, string path, int statsInclusion) {
    IntPtr groupPtr;
    CFileWriterShort_WriteHeader__SWIG_0_native(out groupPtr, path, statsInclusion);
    group = WrapGroupDeleteOnDispose(groupPtr);
  }

  [DllImport("GHSwigDllWrapper", EntryPoint="CFileWriterShort_WriteHeader__SWIG_1")]
  private static extern void CFileWriterShort_WriteHeader__SWIG_1_native(out IntPtr group, [MarshalAs(UnmanagedType.LPUTF8Str)] string path);

  public static void CFileWriterShort_WriteHeader__SWIG_1(out IGroup group, string path) {
    IntPtr groupPtr;
    CFileWriterShort_WriteHeader__SWIG_1_native(out groupPtr, path);
    group = WrapGroupDeleteOnDispose(groupPtr);
  }

  /// <summary>
  /// The CGroupBaseDouble, Float, Int, Long and Short families expose the same members. jarg1 must
  /// wrap a group of the element type in the name, because a HandleRef carries no type that the
  /// marshaller could check.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern void CGroupBaseDouble_AddOptionalVar(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string optVar);

  /// <summary>
  /// optVars is a native string container handle, not a managed collection.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern void CGroupBaseDouble_AddOptionalVars(HandleRef jarg1, HandleRef optVars);

  /// <summary>
  /// nameCollisionBehaviour is an enum passed as int; _1 leaves it to the native side.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern void CGroupBaseDouble_AddSeries__SWIG_0(HandleRef jarg1, HandleRef series, int nameCollisionBehaviour);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CGroupBaseDouble_AddSeries__SWIG_1(HandleRef jarg1, HandleRef series);

  /// <summary>
  /// _0 passes fromIncrementalWrite explicitly; _1 omits it.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern void CGroupBaseDouble_ClearData__SWIG_0(HandleRef jarg1, bool fromIncrementalWrite);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CGroupBaseDouble_ClearData__SWIG_1(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CGroupBaseDouble_Equals(HandleRef jarg1, HandleRef value);

  /// <summary>
  /// excludeNull is passed through as given; the result is a raw pointer to a native series
  /// container.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupBaseDouble_GetAllSeries__SWIG_0(HandleRef jarg1, bool excludeNull);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupBaseDouble_GetAllSeries__SWIG_1(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CGroupBaseDouble_GetAxisCount(HandleRef jarg1);

  /// <summary>
  /// The label is a double even for integer groups. _1 takes the label as a string for
  /// string-labelled axes.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern uint CGroupBaseDouble_GetAxisIndexForLabel__SWIG_0(HandleRef jarg1, int identifier, double label);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CGroupBaseDouble_GetAxisIndexForLabel__SWIG_1(HandleRef jarg1, int identifier, [MarshalAs(UnmanagedType.LPUTF8Str)] string label);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CGroupBaseDouble_GetAxisValueCount(HandleRef jarg1, int identifier);

  /// <summary>
  /// _0 passes throwIfNotFound; _1 omits it. The result is a raw pointer that can be IntPtr.Zero.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupBaseDouble_GetAxis__SWIG_0(HandleRef jarg1, int identifier, bool throwIfNotFound);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupBaseDouble_GetAxis__SWIG_1(HandleRef jarg1, int identifier);

  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string CGroupBaseDouble_GetConfig(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern int CGroupBaseDouble_GetContent(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string CGroupBaseDouble_GetDataFileName(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string CGroupBaseDouble_GetDataFilePath(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string CGroupBaseDouble_GetDataSource(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern int CGroupBaseDouble_GetDataType(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupBaseDouble_GetDimensions(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupBaseDouble_GetFirstSeries__SWIG_0(HandleRef jarg1, bool excludeNull);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupBaseDouble_GetFirstSeries__SWIG_1(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CGroupBaseDouble_GetHeadRec(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string CGroupBaseDouble_GetHeaderFileName(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string CGroupBaseDouble_GetHeaderFileNameWithoutExtension(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string CGroupBaseDouble_GetHeaderFilePath(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupBaseDouble_GetIntervalAxis__SWIG_0(HandleRef jarg1, int identifier, bool throwIfNotFound);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupBaseDouble_GetIntervalAxis__SWIG_1(HandleRef jarg1, int identifier);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupBaseDouble_GetLabelledStringAxis__SWIG_0(HandleRef jarg1, int identifier, bool throwIfNotFound);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupBaseDouble_GetLabelledStringAxis__SWIG_1(HandleRef jarg1, int identifier);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupBaseDouble_GetLabelledValueAxis__SWIG_0(HandleRef jarg1, int identifier, bool throwIfNotFound);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupBaseDouble_GetLabelledValueAxis__SWIG_1(HandleRef jarg1, int identifier);

  /// <summary>
  /// seriesNamesRequested is a native string container handle.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupBaseDouble_GetMultipleSeries(HandleRef jarg1, HandleRef seriesNamesRequested);

  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string CGroupBaseDouble_GetName(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CGroupBaseDouble_GetNumber(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupBaseDouble_GetOptionalVars(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string CGroupBaseDouble_GetOutputDirectory(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern int CGroupBaseDouble_GetOutputType(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern int CGroupBaseDouble_GetPersistedDataState(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern int CGroupBaseDouble_GetPersistedType(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CGroupBaseDouble_GetPointCount(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CGroupBaseDouble_GetReaderBufferSize(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CGroupBaseDouble_GetSeriesCount(HandleRef jarg1);

  /// <summary>
  /// caseSensitivity is an enum passed as int; _1 omits it.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern uint CGroupBaseDouble_GetSeriesIndex__SWIG_0(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string seriesNameRequested, int caseSensitivity);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CGroupBaseDouble_GetSeriesIndex__SWIG_1(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string seriesNameRequested);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupBaseDouble_GetSeriesNames(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string CGroupBaseDouble_GetSeriesQuantityCode(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string seriesNameRequested);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupBaseDouble_GetSingleSeries(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string seriesNameRequested);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupBaseDouble_GetStringAxisLabels(HandleRef jarg1, int identifier);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupBaseDouble_GetValueAxisLabels(HandleRef jarg1, int identifier);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CGroupBaseDouble_GetWordLength(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CGroupBaseDouble_HasCachedData(HandleRef jarg1);

  /// <summary>
  /// Unlike GetSeriesIndex, this has no overload without caseSensitivity.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern bool CGroupBaseDouble_HasSeriesWithName(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string seriesNameRequested, int caseSensitivity);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CGroupBaseDouble_IsBinary(HandleRef jarg1);

  /// <summary>
  /// Private import for the public wrapper below; EntryPoint keeps the native symbol name.
  /// </summary>
  [DllImport("GHSwigDllWrapper", EntryPoint="CGroupBaseDouble_IsFirstSeries")]
  private static extern bool CGroupBaseDouble_IsFirstSeries_native(HandleRef jarg1, out IntPtr series);

  /// <summary>
  /// The bool and the series come from one native call. The series is null whenever the native
  /// pointer is zero, whatever the bool says, and the caller owns a non-null series.
  /// </summary>
  public static bool CGroupBaseDouble_IsFirstSeries(HandleRef jarg1, out ISeries series) {
    IntPtr seriesPtr;
    bool ret = CGroupBaseDouble_IsFirstSeries_native(jarg1, out seriesPtr);
    series = WrapSeriesDeleteOnDispose(seriesPtr);
    return ret;
  }

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CGroupBaseDouble_IsLabelledAxis(HandleRef jarg1, int identifier);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CGroupBaseDouble_IsPreview(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CGroupBaseDouble_IsReadOnly(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CGroupBaseDouble_IsReaderStreamOpen(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CGroupBaseDouble_IsSerialised(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CGroupBaseDouble_RemoveSeries__SWIG_0(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string seriesName);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CGroupBaseDouble_RemoveSeries__SWIG_1(HandleRef jarg1, HandleRef seriesNames);

  /// <summary>
  /// Takes the raw pointer of a CGroupBaseDouble held by a native smart pointer and returns the
  /// base pointer; no HandleRef keeps anything alive here.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupBaseDouble_SWIGSmartPtrUpcast(IntPtr cPtr);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CGroupBaseDouble_SetOutputType(HandleRef jarg1, int outputType);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CGroupBaseDouble_UseGlobalPath(HandleRef jarg1);

  /// <summary>
  /// Same members and rules as CGroupBaseDouble; jarg1 must wrap a float group.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern void CGroupBaseFloat_AddOptionalVar(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string optVar);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CGroupBaseFloat_AddOptionalVars(HandleRef jarg1, HandleRef optVars);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CGroupBaseFloat_AddSeries__SWIG_0(HandleRef jarg1, HandleRef series, int nameCollisionBehaviour);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CGroupBaseFloat_AddSeries__SWIG_1(HandleRef jarg1, HandleRef series);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CGroupBaseFloat_ClearData__SWIG_0(HandleRef jarg1, bool fromIncrementalWrite);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CGroupBaseFloat_ClearData__SWIG_1(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CGroupBaseFloat_Equals(HandleRef jarg1, HandleRef value);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupBaseFloat_GetAllSeries__SWIG_0(HandleRef jarg1, bool excludeNull);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupBaseFloat_GetAllSeries__SWIG_1(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CGroupBaseFloat_GetAxisCount(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CGroupBaseFloat_GetAxisIndexForLabel__SWIG_0(HandleRef jarg1, int identifier, double label);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CGroupBaseFloat_GetAxisIndexForLabel__SWIG_1(HandleRef jarg1, int identifier, [MarshalAs(UnmanagedType.LPUTF8Str)] string label);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CGroupBaseFloat_GetAxisValueCount(HandleRef jarg1, int identifier);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupBaseFloat_GetAxis__SWIG_0(HandleRef jarg1, int identifier, bool throwIfNotFound);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupBaseFloat_GetAxis__SWIG_1(HandleRef jarg1, int identifier);

  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string CGroupBaseFloat_GetConfig(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern int CGroupBaseFloat_GetContent(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string CGroupBaseFloat_GetDataFileName(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string CGroupBaseFloat_GetDataFilePath(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string CGroupBaseFloat_GetDataSource(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern int CGroupBaseFloat_GetDataType(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupBaseFloat_GetDimensions(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupBaseFloat_GetFirstSeries__SWIG_0(HandleRef jarg1, bool excludeNull);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupBaseFloat_GetFirstSeries__SWIG_1(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CGroupBaseFloat_GetHeadRec(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string CGroupBaseFloat_GetHeaderFileName(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string CGroupBaseFloat_GetHeaderFileNameWithoutExtension(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string CGroupBaseFloat_GetHeaderFilePath(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupBaseFloat_GetIntervalAxis__SWIG_0(HandleRef jarg1, int identifier, bool throwIfNotFound);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupBaseFloat_GetIntervalAxis__SWIG_1(HandleRef jarg1, int identifier);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupBaseFloat_GetLabelledStringAxis__SWIG_0(HandleRef jarg1, int identifier, bool throwIfNotFound);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupBaseFloat_GetLabelledStringAxis__SWIG_1(HandleRef jarg1, int identifier);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupBaseFloat_GetLabelledValueAxis__SWIG_0(HandleRef jarg1, int identifier, bool throwIfNotFound);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupBaseFloat_GetLabelledValueAxis__SWIG_1(HandleRef jarg1, int identifier);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupBaseFloat_GetMultipleSeries(HandleRef jarg1, HandleRef seriesNamesRequested);

  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string CGroupBaseFloat_GetName(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CGroupBaseFloat_GetNumber(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupBaseFloat_GetOptionalVars(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string CGroupBaseFloat_GetOutputDirectory(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern int CGroupBaseFloat_GetOutputType(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern int CGroupBaseFloat_GetPersistedDataState(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern int CGroupBaseFloat_GetPersistedType(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CGroupBaseFloat_GetPointCount(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CGroupBaseFloat_GetReaderBufferSize(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CGroupBaseFloat_GetSeriesCount(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CGroupBaseFloat_GetSeriesIndex__SWIG_0(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string seriesNameRequested, int caseSensitivity);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CGroupBaseFloat_GetSeriesIndex__SWIG_1(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string seriesNameRequested);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupBaseFloat_GetSeriesNames(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string CGroupBaseFloat_GetSeriesQuantityCode(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string seriesNameRequested);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupBaseFloat_GetSingleSeries(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string seriesNameRequested);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupBaseFloat_GetStringAxisLabels(HandleRef jarg1, int identifier);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupBaseFloat_GetValueAxisLabels(HandleRef jarg1, int identifier);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CGroupBaseFloat_GetWordLength(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CGroupBaseFloat_HasCachedData(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CGroupBaseFloat_HasSeriesWithName(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string seriesNameRequested, int caseSensitivity);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CGroupBaseFloat_IsBinary(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper", EntryPoint="CGroupBaseFloat_IsFirstSeries")]
  private static extern bool CGroupBaseFloat_IsFirstSeries_native(HandleRef jarg1, out IntPtr series);

  /// <summary>
  /// Same contract as CGroupBaseDouble_IsFirstSeries: a zero pointer gives a null series regardless
  /// of the bool.
  /// </summary>
  public static bool CGroupBaseFloat_IsFirstSeries(HandleRef jarg1, out ISeries series) {
    IntPtr seriesPtr;
    bool ret = CGroupBaseFloat_IsFirstSeries_native(jarg1, out seriesPtr);
    series = WrapSeriesDeleteOnDispose(seriesPtr);
    return ret;
  }

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CGroupBaseFloat_IsLabelledAxis(HandleRef jarg1, int identifier);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CGroupBaseFloat_IsPreview(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CGroupBaseFloat_IsReadOnly(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CGroupBaseFloat_IsReaderStreamOpen(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CGroupBaseFloat_IsSerialised(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CGroupBaseFloat_RemoveSeries__SWIG_0(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string seriesName);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CGroupBaseFloat_RemoveSeries__SWIG_1(HandleRef jarg1, HandleRef seriesNames);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupBaseFloat_SWIGSmartPtrUpcast(IntPtr cPtr);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CGroupBaseFloat_SetOutputType(HandleRef jarg1, int outputType);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CGroupBaseFloat_UseGlobalPath(HandleRef jarg1);

  /// <summary>
  /// Same members and rules as CGroupBaseDouble; jarg1 must wrap an int group.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern void CGroupBaseInt_AddOptionalVar(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string optVar);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CGroupBaseInt_AddOptionalVars(HandleRef jarg1, HandleRef optVars);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CGroupBaseInt_AddSeries__SWIG_0(HandleRef jarg1, HandleRef series, int nameCollisionBehaviour);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CGroupBaseInt_AddSeries__SWIG_1(HandleRef jarg1, HandleRef series);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CGroupBaseInt_ClearData__SWIG_0(HandleRef jarg1, bool fromIncrementalWrite);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CGroupBaseInt_ClearData__SWIG_1(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CGroupBaseInt_Equals(HandleRef jarg1, HandleRef value);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupBaseInt_GetAllSeries__SWIG_0(HandleRef jarg1, bool excludeNull);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupBaseInt_GetAllSeries__SWIG_1(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CGroupBaseInt_GetAxisCount(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CGroupBaseInt_GetAxisIndexForLabel__SWIG_0(HandleRef jarg1, int identifier, double label);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CGroupBaseInt_GetAxisIndexForLabel__SWIG_1(HandleRef jarg1, int identifier, [MarshalAs(UnmanagedType.LPUTF8Str)] string label);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CGroupBaseInt_GetAxisValueCount(HandleRef jarg1, int identifier);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupBaseInt_GetAxis__SWIG_0(HandleRef jarg1, int identifier, bool throwIfNotFound);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupBaseInt_GetAxis__SWIG_1(HandleRef jarg1, int identifier);

  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string CGroupBaseInt_GetConfig(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern int CGroupBaseInt_GetContent(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string CGroupBaseInt_GetDataFileName(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string CGroupBaseInt_GetDataFilePath(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string CGroupBaseInt_GetDataSource(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern int CGroupBaseInt_GetDataType(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupBaseInt_GetDimensions(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupBaseInt_GetFirstSeries__SWIG_0(HandleRef jarg1, bool excludeNull);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupBaseInt_GetFirstSeries__SWIG_1(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CGroupBaseInt_GetHeadRec(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string CGroupBaseInt_GetHeaderFileName(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string CGroupBaseInt_GetHeaderFileNameWithoutExtension(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string CGroupBaseInt_GetHeaderFilePath(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupBaseInt_GetIntervalAxis__SWIG_0(HandleRef jarg1, int identifier, bool throwIfNotFound);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupBaseInt_GetIntervalAxis__SWIG_1(HandleRef jarg1, int identifier);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupBaseInt_GetLabelledStringAxis__SWIG_0(HandleRef jarg1, int identifier, bool throwIfNotFound);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupBaseInt_GetLabelledStringAxis__SWIG_1(HandleRef jarg1, int identifier);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupBaseInt_GetLabelledValueAxis__SWIG_0(HandleRef jarg1, int identifier, bool throwIfNotFound);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupBaseInt_GetLabelledValueAxis__SWIG_1(HandleRef jarg1, int identifier);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupBaseInt_GetMultipleSeries(HandleRef jarg1, HandleRef seriesNamesRequested);

  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string CGroupBaseInt_GetName(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CGroupBaseInt_GetNumber(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupBaseInt_GetOptionalVars(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string CGroupBaseInt_GetOutputDirectory(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern int CGroupBaseInt_GetOutputType(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern int CGroupBaseInt_GetPersistedDataState(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern int CGroupBaseInt_GetPersistedType(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CGroupBaseInt_GetPointCount(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CGroupBaseInt_GetReaderBufferSize(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CGroupBaseInt_GetSeriesCount(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CGroupBaseInt_GetSeriesIndex__SWIG_0(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string seriesNameRequested, int caseSensitivity);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CGroupBaseInt_GetSeriesIndex__SWIG_1(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string seriesNameRequested);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupBaseInt_GetSeriesNames(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string CGroupBaseInt_GetSeriesQuantityCode(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string seriesNameRequested);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupBaseInt_GetSingleSeries(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string seriesNameRequested);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupBaseInt_GetStringAxisLabels(HandleRef jarg1, int identifier);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupBaseInt_GetValueAxisLabels(HandleRef jarg1, int identifier);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CGroupBaseInt_GetWordLength(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CGroupBaseInt_HasCachedData(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CGroupBaseInt_HasSeriesWithName(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string seriesNameRequested, int caseSensitivity);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CGroupBaseInt_IsBinary(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper", EntryPoint="CGroupBaseInt_IsFirstSeries")]
  private static extern bool CGroupBaseInt_IsFirstSeries_native(HandleRef jarg1, out IntPtr series);

  /// <summary>
  /// Same contract as CGroupBaseDouble_IsFirstSeries.
  /// </summary>
  public static bool CGroupBaseInt_IsFirstSeries(HandleRef jarg1, out ISeries series) {
    IntPtr seriesPtr;
    bool ret = CGroupBaseInt_IsFirstSeries_native(jarg1, out seriesPtr);
    series = WrapSeriesDeleteOnDispose(seriesPtr);
    return ret;
  }

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CGroupBaseInt_IsLabelledAxis(HandleRef jarg1, int identifier);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CGroupBaseInt_IsPreview(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CGroupBaseInt_IsReadOnly(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CGroupBaseInt_IsReaderStreamOpen(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CGroupBaseInt_IsSerialised(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CGroupBaseInt_RemoveSeries__SWIG_0(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string seriesName);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CGroupBaseInt_RemoveSeries__SWIG_1(HandleRef jarg1, HandleRef seriesNames);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupBaseInt_SWIGSmartPtrUpcast(IntPtr cPtr);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CGroupBaseInt_SetOutputType(HandleRef jarg1, int outputType);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CGroupBaseInt_UseGlobalPath(HandleRef jarg1);

  /// <summary>
  /// Same members and rules as CGroupBaseDouble; jarg1 must wrap a long group.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern void CGroupBaseLong_AddOptionalVar(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string optVar);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CGroupBaseLong_AddOptionalVars(HandleRef jarg1, HandleRef optVars);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CGroupBaseLong_AddSeries__SWIG_0(HandleRef jarg1, HandleRef series, int nameCollisionBehaviour);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CGroupBaseLong_AddSeries__SWIG_1(HandleRef jarg1, HandleRef series);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CGroupBaseLong_ClearData__SWIG_0(HandleRef jarg1, bool fromIncrementalWrite);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CGroupBaseLong_ClearData__SWIG_1(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CGroupBaseLong_Equals(HandleRef jarg1, HandleRef value);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupBaseLong_GetAllSeries__SWIG_0(HandleRef jarg1, bool excludeNull);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupBaseLong_GetAllSeries__SWIG_1(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CGroupBaseLong_GetAxisCount(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CGroupBaseLong_GetAxisIndexForLabel__SWIG_0(HandleRef jarg1, int identifier, double label);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CGroupBaseLong_GetAxisIndexForLabel__SWIG_1(HandleRef jarg1, int identifier, [MarshalAs(UnmanagedType.LPUTF8Str)] string label);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CGroupBaseLong_GetAxisValueCount(HandleRef jarg1, int identifier);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupBaseLong_GetAxis__SWIG_0(HandleRef jarg1, int identifier, bool throwIfNotFound);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupBaseLong_GetAxis__SWIG_1(HandleRef jarg1, int identifier);

  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string CGroupBaseLong_GetConfig(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern int CGroupBaseLong_GetContent(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string CGroupBaseLong_GetDataFileName(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string CGroupBaseLong_GetDataFilePath(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string CGroupBaseLong_GetDataSource(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern int CGroupBaseLong_GetDataType(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupBaseLong_GetDimensions(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupBaseLong_GetFirstSeries__SWIG_0(HandleRef jarg1, bool excludeNull);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupBaseLong_GetFirstSeries__SWIG_1(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CGroupBaseLong_GetHeadRec(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string CGroupBaseLong_GetHeaderFileName(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string CGroupBaseLong_GetHeaderFileNameWithoutExtension(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string CGroupBaseLong_GetHeaderFilePath(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupBaseLong_GetIntervalAxis__SWIG_0(HandleRef jarg1, int identifier, bool throwIfNotFound);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupBaseLong_GetIntervalAxis__SWIG_1(HandleRef jarg1, int identifier);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupBaseLong_GetLabelledStringAxis__SWIG_0(HandleRef jarg1, int identifier, bool throwIfNotFound);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupBaseLong_GetLabelledStringAxis__SWIG_1(HandleRef jarg1, int identifier);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupBaseLong_GetLabelledValueAxis__SWIG_0(HandleRef jarg1, int identifier, bool throwIfNotFound);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupBaseLong_GetLabelledValueAxis__SWIG_1(HandleRef jarg1, int identifier);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupBaseLong_GetMultipleSeries(HandleRef jarg1, HandleRef seriesNamesRequested);

  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string CGroupBaseLong_GetName(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CGroupBaseLong_GetNumber(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupBaseLong_GetOptionalVars(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string CGroupBaseLong_GetOutputDirectory(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern int CGroupBaseLong_GetOutputType(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern int CGroupBaseLong_GetPersistedDataState(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern int CGroupBaseLong_GetPersistedType(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CGroupBaseLong_GetPointCount(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CGroupBaseLong_GetReaderBufferSize(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CGroupBaseLong_GetSeriesCount(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CGroupBaseLong_GetSeriesIndex__SWIG_0(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string seriesNameRequested, int caseSensitivity);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CGroupBaseLong_GetSeriesIndex__SWIG_1(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string seriesNameRequested);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupBaseLong_GetSeriesNames(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string CGroupBaseLong_GetSeriesQuantityCode(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string seriesNameRequested);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupBaseLong_GetSingleSeries(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string seriesNameRequested);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupBaseLong_GetStringAxisLabels(HandleRef jarg1, int identifier);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupBaseLong_GetValueAxisLabels(HandleRef jarg1, int identifier);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CGroupBaseLong_GetWordLength(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CGroupBaseLong_HasCachedData(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CGroupBaseLong_HasSeriesWithName(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string seriesNameRequested, int caseSensitivity);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CGroupBaseLong_IsBinary(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper", EntryPoint="CGroupBaseLong_IsFirstSeries")]
  private static extern bool CGroupBaseLong_IsFirstSeries_native(HandleRef jarg1, out IntPtr series);

  /// <summary>
  /// Same contract as CGroupBaseDouble_IsFirstSeries.
  /// </summary>
  public static bool CGroupBaseLong_IsFirstSeries(HandleRef jarg1, out ISeries series) {
    IntPtr seriesPtr;
    bool ret = CGroupBaseLong_IsFirstSeries_native(jarg1, out seriesPtr);
    series = WrapSeriesDeleteOnDispose(seriesPtr);
    return ret;
  }

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CGroupBaseLong_IsLabelledAxis(HandleRef jarg1, int identifier);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CGroupBaseLong_IsPreview(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CGroupBaseLong_IsReadOnly(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CGroupBaseLong_IsReaderStreamOpen(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CGroupBaseLong_IsSerialised(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CGroupBaseLong_RemoveSeries__SWIG_0(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string seriesName);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CGroupBaseLong_RemoveSeries__SWIG_1(HandleRef jarg1, HandleRef seriesNames);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupBaseLong_SWIGSmartPtrUpcast(IntPtr cPtr);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CGroupBaseLong_SetOutputType(HandleRef jarg1, int outputType);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CGroupBaseLong_UseGlobalPath(HandleRef jarg1);

  /// <summary>
  /// Same members and rules as CGroupBaseDouble; jarg1 must wrap a short group.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern void CGroupBaseShort_AddOptionalVar(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string optVar);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CGroupBaseShort_AddOptionalVars(HandleRef jarg1, HandleRef optVars);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CGroupBaseShort_AddSeries__SWIG_0(HandleRef jarg1, HandleRef series, int nameCollisionBehaviour);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CGroupBaseShort_AddSeries__SWIG_1(HandleRef jarg1, HandleRef series);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CGroupBaseShort_ClearData__SWIG_0(HandleRef jarg1, bool fromIncrementalWrite);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CGroupBaseShort_ClearData__SWIG_1(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CGroupBaseShort_Equals(HandleRef jarg1, HandleRef value);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupBaseShort_GetAllSeries__SWIG_0(HandleRef jarg1, bool excludeNull);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupBaseShort_GetAllSeries__SWIG_1(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CGroupBaseShort_GetAxisCount(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CGroupBaseShort_GetAxisIndexForLabel__SWIG_0(HandleRef jarg1, int identifier, double label);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CGroupBaseShort_GetAxisIndexForLabel__SWIG_1(HandleRef jarg1, int identifier, [MarshalAs(UnmanagedType.LPUTF8Str)] string label);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CGroupBaseShort_GetAxisValueCount(HandleRef jarg1, int identifier);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupBaseShort_GetAxis__SWIG_0(HandleRef jarg1, int identifier, bool throwIfNotFound);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupBaseShort_GetAxis__SWIG_1(HandleRef jarg1, int identifier);

  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string CGroupBaseShort_GetConfig(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern int CGroupBaseShort_GetContent(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string CGroupBaseShort_GetDataFileName(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string CGroupBaseShort_GetDataFilePath(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string CGroupBaseShort_GetDataSource(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern int CGroupBaseShort_GetDataType(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupBaseShort_GetDimensions(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupBaseShort_GetFirstSeries__SWIG_0(HandleRef jarg1, bool excludeNull);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupBaseShort_GetFirstSeries__SWIG_1(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CGroupBaseShort_GetHeadRec(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string CGroupBaseShort_GetHeaderFileName(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string CGroupBaseShort_GetHeaderFileNameWithoutExtension(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string CGroupBaseShort_GetHeaderFilePath(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupBaseShort_GetIntervalAxis__SWIG_0(HandleRef jarg1, int identifier, bool throwIfNotFound);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupBaseShort_GetIntervalAxis__SWIG_1(HandleRef jarg1, int identifier);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupBaseShort_GetLabelledStringAxis__SWIG_0(HandleRef jarg1, int identifier, bool throwIfNotFound);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupBaseShort_GetLabelledStringAxis__SWIG_1(HandleRef jarg1, int identifier);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupBaseShort_GetLabelledValueAxis__SWIG_0(HandleRef jarg1, int identifier, bool throwIfNotFound);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupBaseShort_GetLabelledValueAxis__SWIG_1(HandleRef jarg1, int identifier);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupBaseShort_GetMultipleSeries(HandleRef jarg1, HandleRef seriesNamesRequested);

  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string CGroupBaseShort_GetName(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CGroupBaseShort_GetNumber(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupBaseShort_GetOptionalVars(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string CGroupBaseShort_GetOutputDirectory(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern int CGroupBaseShort_GetOutputType(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern int CGroupBaseShort_GetPersistedDataState(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern int CGroupBaseShort_GetPersistedType(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CGroupBaseShort_GetPointCount(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CGroupBaseShort_GetReaderBufferSize(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CGroupBaseShort_GetSeriesCount(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CGroupBaseShort_GetSeriesIndex__SWIG_0(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string seriesNameRequested, int caseSensitivity);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CGroupBaseShort_GetSeriesIndex__SWIG_1(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string seriesNameRequested);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupBaseShort_GetSeriesNames(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string CGroupBaseShort_GetSeriesQuantityCode(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string seriesNameRequested);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupBaseShort_GetSingleSeries(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string seriesNameRequested);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupBaseShort_GetStringAxisLabels(HandleRef jarg1, int identifier);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupBaseShort_GetValueAxisLabels(HandleRef jarg1, int identifier);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CGroupBaseShort_GetWordLength(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CGroupBaseShort_HasCachedData(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CGroupBaseShort_HasSeriesWithName(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string seriesNameRequested, int caseSensitivity);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CGroupBaseShort_IsBinary(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper", EntryPoint="CGroupBaseShort_IsFirstSeries")]
  private static extern bool CGroupBaseShort_IsFirstSeries_native(HandleRef jarg1, out IntPtr series);

  /// <summary>
  /// Same contract as CGroupBaseDouble_IsFirstSeries.
  /// </summary>
  public static bool CGroupBaseShort_IsFirstSeries(HandleRef jarg1, out ISeries series) {
    IntPtr seriesPtr;
    bool ret = CGroupBaseShort_IsFirstSeries_native(jarg1, out seriesPtr);
    series = WrapSeriesDeleteOnDispose(seriesPtr);
    return ret;
  }

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CGroupBaseShort_IsLabelledAxis(HandleRef jarg1, int identifier);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CGroupBaseShort_IsPreview(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CGroupBaseShort_IsReadOnly(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CGroupBaseShort_IsReaderStreamOpen(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CGroupBaseShort_IsSerialised(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CGroupBaseShort_RemoveSeries__SWIG_0(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string seriesName);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CGroupBaseShort_RemoveSeries__SWIG_1(HandleRef jarg1, HandleRef seriesNames);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupBaseShort_SWIGSmartPtrUpcast(IntPtr cPtr);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CGroupBaseShort_SetOutputType(HandleRef jarg1, int outputType);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CGroupBaseShort_UseGlobalPath(HandleRef jarg1);

  /// <summary>
  /// A half-open range, as the parameter names state: first points at the first element and last
  /// one past the end. First at index 2 and last at index 5 adds 3 values.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern void CGroupDouble1D_AddPointAllSeries__SWIG_0(HandleRef jarg1, HandleRef pFirstInclusive, HandleRef pLastExclusive);

  /// <summary>
  /// Adds one point from a whole native container rather than a range.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern void CGroupDouble1D_AddPointAllSeries__SWIG_1(HandleRef jarg1, HandleRef data);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CGroupDouble1D_AddPointsAllSeries(HandleRef jarg1, HandleRef data);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CGroupDouble1D_AddSeries__SWIG_0(HandleRef jarg1, HandleRef series, int nameCollisionBehaviour);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CGroupDouble1D_AddSeries__SWIG_1(HandleRef jarg1, HandleRef series);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CGroupDouble1D_Equals(HandleRef jarg1, HandleRef value);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupDouble1D_GetAllSeries__SWIG_0(HandleRef jarg1, bool excludeNull);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupDouble1D_GetAllSeries__SWIG_1(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupDouble1D_GetFirstSeries__SWIG_0(HandleRef jarg1, bool excludeNull);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupDouble1D_GetFirstSeries__SWIG_1(HandleRef jarg1);

  /// <summary>
  /// lookupType is an enum passed as int; _1 omits it. The result is a raw pointer to a native
  /// container.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupDouble1D_GetMaxTimes__SWIG_0(HandleRef jarg1, int lookupType);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupDouble1D_GetMaxTimes__SWIG_1(HandleRef jarg1);

  /// <summary>
  /// The series is chosen by name in 1D groups; the 2D groups use series and label indices instead.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern double CGroupDouble1D_GetMean__SWIG_0(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string seriesName, int lookupType);

  [DllImport("GHSwigDllWrapper")]
  public static extern double CGroupDouble1D_GetMean__SWIG_1(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string seriesName);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupDouble1D_GetMeans__SWIG_0(HandleRef jarg1, int lookupType);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupDouble1D_GetMeans__SWIG_1(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupDouble1D_GetMinAndMaxValues__SWIG_0(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string seriesName, int lookupType);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupDouble1D_GetMinAndMaxValues__SWIG_1(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string seriesName);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupDouble1D_GetMinTimes__SWIG_0(HandleRef jarg1, int lookupType);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupDouble1D_GetMinTimes__SWIG_1(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern int CGroupDouble1D_GetPersistedDataState(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CGroupDouble1D_GetSeriesCount(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupDouble1D_GetSingleSeries(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string seriesNameRequested);

  /// <summary>
  /// extremum and lookupType are enums passed as int. The result has the group's element type; for
  /// Double it is double.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern double CGroupDouble1D_GetUltimateLoad__SWIG_0(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string seriesName, int extremum, int lookupType);

  [DllImport("GHSwigDllWrapper")]
  public static extern double CGroupDouble1D_GetUltimateLoad__SWIG_1(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string seriesName, int extremum);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupDouble1D_GetUltimateLoads__SWIG_0(HandleRef jarg1, int lookupType);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupDouble1D_GetUltimateLoads__SWIG_1(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CGroupDouble1D_HasCachedData(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CGroupDouble1D_IsPreview(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CGroupDouble1D_IsSymmetric(HandleRef jarg1);

  /// <summary>
  /// Replaces the last point of every series in one call; data must hold one value per series.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern void CGroupDouble1D_ReplaceLastPointAllSeries(HandleRef jarg1, HandleRef data);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupDouble1D_SWIGSmartPtrUpcast(IntPtr cPtr);

  /// <summary>
  /// __SWIG_0 and __SWIG_1 have the same managed signature. input and data are different native
  /// types hidden by HandleRef, and only the suffix chooses between them.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern void CGroupDouble2D_AddPointAllSeries__SWIG_0(HandleRef jarg1, HandleRef input);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CGroupDouble2D_AddPointAllSeries__SWIG_1(HandleRef jarg1, HandleRef data);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CGroupDouble2D_AddPointsAllSeries(HandleRef jarg1, HandleRef data);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CGroupDouble2D_AddSeries__SWIG_0(HandleRef jarg1, HandleRef series, int nameCollisionBehaviour);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CGroupDouble2D_AddSeries__SWIG_1(HandleRef jarg1, HandleRef series);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CGroupDouble2D_Equals(HandleRef jarg1, HandleRef value);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupDouble2D_GetAllSeries__SWIG_0(HandleRef jarg1, bool excludeNull);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupDouble2D_GetAllSeries__SWIG_1(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CGroupDouble2D_GetAxisValueCount(HandleRef jarg1, int identifier);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupDouble2D_GetAxis__SWIG_0(HandleRef jarg1, int identifier, bool throwIfNotFound);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupDouble2D_GetAxis__SWIG_1(HandleRef jarg1, int identifier);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupDouble2D_GetFirstSeries__SWIG_0(HandleRef jarg1, bool excludeNull);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupDouble2D_GetFirstSeries__SWIG_1(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupDouble2D_GetLabelledStringAxis__SWIG_0(HandleRef jarg1, int identifier, bool throwIfNotFound);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupDouble2D_GetLabelledStringAxis__SWIG_1(HandleRef jarg1, int identifier);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupDouble2D_GetLabelledValueAxis__SWIG_0(HandleRef jarg1, int identifier, bool throwIfNotFound);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupDouble2D_GetLabelledValueAxis__SWIG_1(HandleRef jarg1, int identifier);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupDouble2D_GetMaxTimes__SWIG_0(HandleRef jarg1, int lookupType);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupDouble2D_GetMaxTimes__SWIG_1(HandleRef jarg1);

  /// <summary>
  /// _2 and _3 restrict the result to one secondary axis value; _0 and _1 cover the whole group.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupDouble2D_GetMaxTimes__SWIG_2(HandleRef jarg1, uint secondaryAxisValueIndex, int lookupType);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupDouble2D_GetMaxTimes__SWIG_3(HandleRef jarg1, uint secondaryAxisValueIndex);

  /// <summary>
  /// In 2D groups the series is chosen by seriesIndex and the entry by labelIndex, both unsigned,
  /// instead of by name.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern double CGroupDouble2D_GetMean__SWIG_0(HandleRef jarg1, uint seriesIndex, uint labelIndex, int lookupType);

  [DllImport("GHSwigDllWrapper")]
  public static extern double CGroupDouble2D_GetMean__SWIG_1(HandleRef jarg1, uint seriesIndex, uint labelIndex);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupDouble2D_GetMeans__SWIG_0(HandleRef jarg1, int lookupType);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupDouble2D_GetMeans__SWIG_1(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupDouble2D_GetMeans__SWIG_2(HandleRef jarg1, uint secondaryAxisValueIndex, int lookupType);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupDouble2D_GetMeans__SWIG_3(HandleRef jarg1, uint secondaryAxisValueIndex);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupDouble2D_GetMinAndMaxValues__SWIG_0(HandleRef jarg1, uint seriesIndex, uint labelIndex, int lookupType);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupDouble2D_GetMinAndMaxValues__SWIG_1(HandleRef jarg1, uint seriesIndex, uint labelIndex);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupDouble2D_GetMinTimes__SWIG_0(HandleRef jarg1, int lookupType);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupDouble2D_GetMinTimes__SWIG_1(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupDouble2D_GetMinTimes__SWIG_2(HandleRef jarg1, uint secondaryAxisValueIndex, int lookupType);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupDouble2D_GetMinTimes__SWIG_3(HandleRef jarg1, uint secondaryAxisValueIndex);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupDouble2D_GetMultipleSeries(HandleRef jarg1, HandleRef seriesNamesRequested);

  [DllImport("GHSwigDllWrapper")]
  public static extern int CGroupDouble2D_GetPersistedDataState(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CGroupDouble2D_GetSeriesCount(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupDouble2D_GetSingleSeries(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string seriesNameRequested);

  [DllImport("GHSwigDllWrapper")]
  public static extern double CGroupDouble2D_GetUltimateLoad__SWIG_0(HandleRef jarg1, uint seriesIndex, uint labelIndex, int extremum, int lookupType);

  [DllImport("GHSwigDllWrapper")]
  public static extern double CGroupDouble2D_GetUltimateLoad__SWIG_1(HandleRef jarg1, uint seriesIndex, uint labelIndex, int extremum);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupDouble2D_GetUltimateLoads__SWIG_0(HandleRef jarg1, int lookupType);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupDouble2D_GetUltimateLoads__SWIG_1(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupDouble2D_GetUltimateLoads__SWIG_2(HandleRef jarg1, uint secondaryAxisValueIndex, int lookupType);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupDouble2D_GetUltimateLoads__SWIG_3(HandleRef jarg1, uint secondaryAxisValueIndex);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CGroupDouble2D_HasCachedData(HandleRef jarg1);

  /// <summary>
  /// Answers for all series at once, for the one secondary axis value given by index.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern bool CGroupDouble2D_HasSpecificSecondaryAxisValueDataCachedForAllSeries(HandleRef jarg1, uint secondaryAxisValueIndex);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CGroupDouble2D_IsLabelledAxis(HandleRef jarg1, int identifier);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CGroupDouble2D_IsPreview(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CGroupDouble2D_IsSerialised(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CGroupDouble2D_IsSymmetric(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupDouble2D_SWIGSmartPtrUpcast(IntPtr cPtr);

  /// <summary>
  /// Same members as CGroupDouble1D. The element type is float here.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern void CGroupFloat1D_AddPointAllSeries__SWIG_0(HandleRef jarg1, HandleRef pFirstInclusive, HandleRef pLastExclusive);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CGroupFloat1D_AddPointAllSeries__SWIG_1(HandleRef jarg1, HandleRef data);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CGroupFloat1D_AddPointsAllSeries(HandleRef jarg1, HandleRef data);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CGroupFloat1D_AddSeries__SWIG_0(HandleRef jarg1, HandleRef series, int nameCollisionBehaviour);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CGroupFloat1D_AddSeries__SWIG_1(HandleRef jarg1, HandleRef series);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CGroupFloat1D_Equals(HandleRef jarg1, HandleRef value);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupFloat1D_GetAllSeries__SWIG_0(HandleRef jarg1, bool excludeNull);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupFloat1D_GetAllSeries__SWIG_1(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupFloat1D_GetFirstSeries__SWIG_0(HandleRef jarg1, bool excludeNull);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupFloat1D_GetFirstSeries__SWIG_1(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupFloat1D_GetMaxTimes__SWIG_0(HandleRef jarg1, int lookupType);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupFloat1D_GetMaxTimes__SWIG_1(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern double CGroupFloat1D_GetMean__SWIG_0(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string seriesName, int lookupType);

  [DllImport("GHSwigDllWrapper")]
  public static extern double CGroupFloat1D_GetMean__SWIG_1(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string seriesName);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupFloat1D_GetMeans__SWIG_0(HandleRef jarg1, int lookupType);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupFloat1D_GetMeans__SWIG_1(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupFloat1D_GetMinAndMaxValues__SWIG_0(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string seriesName, int lookupType);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupFloat1D_GetMinAndMaxValues__SWIG_1(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string seriesName);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupFloat1D_GetMinTimes__SWIG_0(HandleRef jarg1, int lookupType);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupFloat1D_GetMinTimes__SWIG_1(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern int CGroupFloat1D_GetPersistedDataState(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CGroupFloat1D_GetSeriesCount(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupFloat1D_GetSingleSeries(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string seriesNameRequested);

  /// <summary>
  /// Returns float, the group's element type, while GetMean above still returns double.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern float CGroupFloat1D_GetUltimateLoad__SWIG_0(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string seriesName, int extremum, int lookupType);

  [DllImport("GHSwigDllWrapper")]
  public static extern float CGroupFloat1D_GetUltimateLoad__SWIG_1(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string seriesName, int extremum);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupFloat1D_GetUltimateLoads__SWIG_0(HandleRef jarg1, int lookupType);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupFloat1D_GetUltimateLoads__SWIG_1(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CGroupFloat1D_HasCachedData(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CGroupFloat1D_IsPreview(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CGroupFloat1D_IsSymmetric(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CGroupFloat1D_ReplaceLastPointAllSeries(HandleRef jarg1, HandleRef data);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupFloat1D_SWIGSmartPtrUpcast(IntPtr cPtr);

  /// <summary>
  /// Same members as CGroupDouble2D; input and data are again separated only by the suffix.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern void CGroupFloat2D_AddPointAllSeries__SWIG_0(HandleRef jarg1, HandleRef input);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CGroupFloat2D_AddPointAllSeries__SWIG_1(HandleRef jarg1, HandleRef data);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CGroupFloat2D_AddPointsAllSeries(HandleRef jarg1, HandleRef data);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CGroupFloat2D_AddSeries__SWIG_0(HandleRef jarg1, HandleRef series, int nameCollisionBehaviour);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CGroupFloat2D_AddSeries__SWIG_1(HandleRef jarg1, HandleRef series);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CGroupFloat2D_Equals(HandleRef jarg1, HandleRef value);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupFloat2D_GetAllSeries__SWIG_0(HandleRef jarg1, bool excludeNull);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupFloat2D_GetAllSeries__SWIG_1(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CGroupFloat2D_GetAxisValueCount(HandleRef jarg1, int identifier);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupFloat2D_GetAxis__SWIG_0(HandleRef jarg1, int identifier, bool throwIfNotFound);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupFloat2D_GetAxis__SWIG_1(HandleRef jarg1, int identifier);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupFloat2D_GetFirstSeries__SWIG_0(HandleRef jarg1, bool excludeNull);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupFloat2D_GetFirstSeries__SWIG_1(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupFloat2D_GetLabelledStringAxis__SWIG_0(HandleRef jarg1, int identifier, bool throwIfNotFound);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupFloat2D_GetLabelledStringAxis__SWIG_1(HandleRef jarg1, int identifier);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupFloat2D_GetLabelledValueAxis__SWIG_0(HandleRef jarg1, int identifier, bool throwIfNotFound);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupFloat2D_GetLabelledValueAxis__SWIG_1(HandleRef jarg1, int identifier);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupFloat2D_GetMaxTimes__SWIG_0(HandleRef jarg1, int lookupType);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupFloat2D_GetMaxTimes__SWIG_1(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupFloat2D_GetMaxTimes__SWIG_2(HandleRef jarg1, uint secondaryAxisValueIndex, int lookupType);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupFloat2D_GetMaxTimes__SWIG_3(HandleRef jarg1, uint secondaryAxisValueIndex);

  /// <summary>
  /// The mean is returned as double, even though the group holds floats.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern double CGroupFloat2D_GetMean__SWIG_0(HandleRef jarg1, uint seriesIndex, uint labelIndex, int lookupType);

  [DllImport("GHSwigDllWrapper")]
  public static extern double CGroupFloat2D_GetMean__SWIG_1(HandleRef jarg1, uint seriesIndex, uint labelIndex);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupFloat2D_GetMeans__SWIG_0(HandleRef jarg1, int lookupType);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupFloat2D_GetMeans__SWIG_1(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupFloat2D_GetMeans__SWIG_2(HandleRef jarg1, uint secondaryAxisValueIndex, int lookupType);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupFloat2D_GetMeans__SWIG_3(HandleRef jarg1, uint secondaryAxisValueIndex);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupFloat2D_GetMinAndMaxValues__SWIG_0(HandleRef jarg1, uint seriesIndex, uint labelIndex, int lookupType);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupFloat2D_GetMinAndMaxValues__SWIG_1(HandleRef jarg1, uint seriesIndex, uint labelIndex);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupFloat2D_GetMinTimes__SWIG_0(HandleRef jarg1, int lookupType);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupFloat2D_GetMinTimes__SWIG_1(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupFloat2D_GetMinTimes__SWIG_2(HandleRef jarg1, uint secondaryAxisValueIndex, int lookupType);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupFloat2D_GetMinTimes__SWIG_3(HandleRef jarg1, uint secondaryAxisValueIndex);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupFloat2D_GetMultipleSeries(HandleRef jarg1, HandleRef seriesNamesRequested);

  [DllImport("GHSwigDllWrapper")]
  public static extern int CGroupFloat2D_GetPersistedDataState(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CGroupFloat2D_GetSeriesCount(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupFloat2D_GetSingleSeries(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string seriesNameRequested);

  /// <summary>
  /// Returns float, the group's element type.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern float CGroupFloat2D_GetUltimateLoad__SWIG_0(HandleRef jarg1, uint seriesIndex, uint labelIndex, int extremum, int lookupType);

  [DllImport("GHSwigDllWrapper")]
  public static extern float CGroupFloat2D_GetUltimateLoad__SWIG_1(HandleRef jarg1, uint seriesIndex, uint labelIndex, int extremum);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupFloat2D_GetUltimateLoads__SWIG_0(HandleRef jarg1, int lookupType);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupFloat2D_GetUltimateLoads__SWIG_1(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupFloat2D_GetUltimateLoads__SWIG_2(HandleRef jarg1, uint secondaryAxisValueIndex, int lookupType);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupFloat2D_GetUltimateLoads__SWIG_3(HandleRef jarg1, uint secondaryAxisValueIndex);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CGroupFloat2D_HasCachedData(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CGroupFloat2D_HasSpecificSecondaryAxisValueDataCachedForAllSeries(HandleRef jarg1, uint secondaryAxisValueIndex);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CGroupFloat2D_IsLabelledAxis(HandleRef jarg1, int identifier);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CGroupFloat2D_IsPreview(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CGroupFloat2D_IsSerialised(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CGroupFloat2D_IsSymmetric(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupFloat2D_SWIGSmartPtrUpcast(IntPtr cPtr);

  /// <summary>
  /// Same members as CGroupDouble1D, for int elements.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern void CGroupInt1D_AddPointAllSeries__SWIG_0(HandleRef jarg1, HandleRef pFirstInclusive, HandleRef pLastExclusive);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CGroupInt1D_AddPointAllSeries__SWIG_1(HandleRef jarg1, HandleRef data);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CGroupInt1D_AddPointsAllSeries(HandleRef jarg1, HandleRef data);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CGroupInt1D_AddSeries__SWIG_0(HandleRef jarg1, HandleRef series, int nameCollisionBehaviour);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CGroupInt1D_AddSeries__SWIG_1(HandleRef jarg1, HandleRef series);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CGroupInt1D_Equals(HandleRef jarg1, HandleRef value);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupInt1D_GetAllSeries__SWIG_0(HandleRef jarg1, bool excludeNull);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupInt1D_GetAllSeries__SWIG_1(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupInt1D_GetFirstSeries__SWIG_0(HandleRef jarg1, bool excludeNull);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupInt1D_GetFirstSeries__SWIG_1(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupInt1D_GetMaxTimes__SWIG_0(HandleRef jarg1, int lookupType);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupInt1D_GetMaxTimes__SWIG_1(HandleRef jarg1);

  /// <summary>
  /// The mean of int data is returned as double.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern double CGroupInt1D_GetMean__SWIG_0(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string seriesName, int lookupType);

  [DllImport("GHSwigDllWrapper")]
  public static extern double CGroupInt1D_GetMean__SWIG_1(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string seriesName);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupInt1D_GetMeans__SWIG_0(HandleRef jarg1, int lookupType);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupInt1D_GetMeans__SWIG_1(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupInt1D_GetMinAndMaxValues__SWIG_0(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string seriesName, int lookupType);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupInt1D_GetMinAndMaxValues__SWIG_1(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string seriesName);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupInt1D_GetMinTimes__SWIG_0(HandleRef jarg1, int lookupType);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupInt1D_GetMinTimes__SWIG_1(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern int CGroupInt1D_GetPersistedDataState(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CGroupInt1D_GetSeriesCount(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupInt1D_GetSingleSeries(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string seriesNameRequested);

  /// <summary>
  /// Returns int, the group's element type.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern int CGroupInt1D_GetUltimateLoad__SWIG_0(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string seriesName, int extremum, int lookupType);

  [DllImport("GHSwigDllWrapper")]
  public static extern int CGroupInt1D_GetUltimateLoad__SWIG_1(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string seriesName, int extremum);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupInt1D_GetUltimateLoads__SWIG_0(HandleRef jarg1, int lookupType);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupInt1D_GetUltimateLoads__SWIG_1(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CGroupInt1D_HasCachedData(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CGroupInt1D_IsPreview(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CGroupInt1D_IsSymmetric(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CGroupInt1D_ReplaceLastPointAllSeries(HandleRef jarg1, HandleRef data);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupInt1D_SWIGSmartPtrUpcast(IntPtr cPtr);

  /// <summary>
  /// Same members as CGroupDouble2D, for int elements.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern void CGroupInt2D_AddPointAllSeries__SWIG_0(HandleRef jarg1, HandleRef input);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CGroupInt2D_AddPointAllSeries__SWIG_1(HandleRef jarg1, HandleRef data);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CGroupInt2D_AddPointsAllSeries(HandleRef jarg1, HandleRef data);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CGroupInt2D_AddSeries__SWIG_0(HandleRef jarg1, HandleRef series, int nameCollisionBehaviour);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CGroupInt2D_AddSeries__SWIG_1(HandleRef jarg1, HandleRef series);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CGroupInt2D_Equals(HandleRef jarg1, HandleRef value);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupInt2D_GetAllSeries__SWIG_0(HandleRef jarg1, bool excludeNull);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupInt2D_GetAllSeries__SWIG_1(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CGroupInt2D_GetAxisValueCount(HandleRef jarg1, int identifier);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupInt2D_GetAxis__SWIG_0(HandleRef jarg1, int identifier, bool throwIfNotFound);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupInt2D_GetAxis__SWIG_1(HandleRef jarg1, int identifier);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupInt2D_GetFirstSeries__SWIG_0(HandleRef jarg1, bool excludeNull);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupInt2D_GetFirstSeries__SWIG_1(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupInt2D_GetLabelledStringAxis__SWIG_0(HandleRef jarg1, int identifier, bool throwIfNotFound);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupInt2D_GetLabelledStringAxis__SWIG_1(HandleRef jarg1, int identifier);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupInt2D_GetLabelledValueAxis__SWIG_0(HandleRef jarg1, int identifier, bool throwIfNotFound);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupInt2D_GetLabelledValueAxis__SWIG_1(HandleRef jarg1, int identifier);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupInt2D_GetMaxTimes__SWIG_0(HandleRef jarg1, int lookupType);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupInt2D_GetMaxTimes__SWIG_1(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupInt2D_GetMaxTimes__SWIG_2(HandleRef jarg1, uint secondaryAxisValueIndex, int lookupType);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupInt2D_GetMaxTimes__SWIG_3(HandleRef jarg1, uint secondaryAxisValueIndex);

  [DllImport("GHSwigDllWrapper")]
  public static extern double CGroupInt2D_GetMean__SWIG_0(HandleRef jarg1, uint seriesIndex, uint labelIndex, int lookupType);

  [DllImport("GHSwigDllWrapper")]
  public static extern double CGroupInt2D_GetMean__SWIG_1(HandleRef jarg1, uint seriesIndex, uint labelIndex);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupInt2D_GetMeans__SWIG_0(HandleRef jarg1, int lookupType);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupInt2D_GetMeans__SWIG_1(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupInt2D_GetMeans__SWIG_2(HandleRef jarg1, uint secondaryAxisValueIndex, int lookupType);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupInt2D_GetMeans__SWIG_3(HandleRef jarg1, uint secondaryAxisValueIndex);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupInt2D_GetMinAndMaxValues__SWIG_0(HandleRef jarg1, uint seriesIndex, uint labelIndex, int lookupType);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupInt2D_GetMinAndMaxValues__SWIG_1(HandleRef jarg1, uint seriesIndex, uint labelIndex);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupInt2D_GetMinTimes__SWIG_0(HandleRef jarg1, int lookupType);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupInt2D_GetMinTimes__SWIG_1(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupInt2D_GetMinTimes__SWIG_2(HandleRef jarg1, uint secondaryAxisValueIndex, int lookupType);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupInt2D_GetMinTimes__SWIG_3(HandleRef jarg1, uint secondaryAxisValueIndex);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupInt2D_GetMultipleSeries(HandleRef jarg1, HandleRef seriesNamesRequested);

  [DllImport("GHSwigDllWrapper")]
  public static extern int CGroupInt2D_GetPersistedDataState(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CGroupInt2D_GetSeriesCount(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupInt2D_GetSingleSeries(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string seriesNameRequested);

  /// <summary>
  /// Returns int, the group's element type.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern int CGroupInt2D_GetUltimateLoad__SWIG_0(HandleRef jarg1, uint seriesIndex, uint labelIndex, int extremum, int lookupType);

  [DllImport("GHSwigDllWrapper")]
  public static extern int CGroupInt2D_GetUltimateLoad__SWIG_1(HandleRef jarg1, uint seriesIndex, uint labelIndex, int extremum);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupInt2D_GetUltimateLoads__SWIG_0(HandleRef jarg1, int lookupType);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupInt2D_GetUltimateLoads__SWIG_1(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupInt2D_GetUltimateLoads__SWIG_2(HandleRef jarg1, uint secondaryAxisValueIndex, int lookupType);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupInt2D_GetUltimateLoads__SWIG_3(HandleRef jarg1, uint secondaryAxisValueIndex);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CGroupInt2D_HasCachedData(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CGroupInt2D_HasSpecificSecondaryAxisValueDataCachedForAllSeries(HandleRef jarg1, uint secondaryAxisValueIndex);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CGroupInt2D_IsLabelledAxis(HandleRef jarg1, int identifier);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CGroupInt2D_IsPreview(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CGroupInt2D_IsSerialised(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CGroupInt2D_IsSymmetric(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupInt2D_SWIGSmartPtrUpcast(IntPtr cPtr);

  /// <summary>
  /// Same members as CGroupDouble1D, for the Long element type.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern void CGroupLong1D_AddPointAllSeries__SWIG_0(HandleRef jarg1, HandleRef pFirstInclusive, HandleRef pLastExclusive);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CGroupLong1D_AddPointAllSeries__SWIG_1(HandleRef jarg1, HandleRef data);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CGroupLong1D_AddPointsAllSeries(HandleRef jarg1, HandleRef data);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CGroupLong1D_AddSeries__SWIG_0(HandleRef jarg1, HandleRef series, int nameCollisionBehaviour);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CGroupLong1D_AddSeries__SWIG_1(HandleRef jarg1, HandleRef series);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CGroupLong1D_Equals(HandleRef jarg1, HandleRef value);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupLong1D_GetAllSeries__SWIG_0(HandleRef jarg1, bool excludeNull);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupLong1D_GetAllSeries__SWIG_1(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupLong1D_GetFirstSeries__SWIG_0(HandleRef jarg1, bool excludeNull);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupLong1D_GetFirstSeries__SWIG_1(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupLong1D_GetMaxTimes__SWIG_0(HandleRef jarg1, int lookupType);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupLong1D_GetMaxTimes__SWIG_1(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern double CGroupLong1D_GetMean__SWIG_0(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string seriesName, int lookupType);

  [DllImport("GHSwigDllWrapper")]
  public static extern double CGroupLong1D_GetMean__SWIG_1(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string seriesName);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupLong1D_GetMeans__SWIG_0(HandleRef jarg1, int lookupType);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupLong1D_GetMeans__SWIG_1(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupLong1D_GetMinAndMaxValues__SWIG_0(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string seriesName, int lookupType);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupLong1D_GetMinAndMaxValues__SWIG_1(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string seriesName);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupLong1D_GetMinTimes__SWIG_0(HandleRef jarg1, int lookupType);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupLong1D_GetMinTimes__SWIG_1(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern int CGroupLong1D_GetPersistedDataState(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CGroupLong1D_GetSeriesCount(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupLong1D_GetSingleSeries(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string seriesNameRequested);

  /// <summary>
  /// The Long variants exchange values as 32-bit int, the same width as the Int variants.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern int CGroupLong1D_GetUltimateLoad__SWIG_0(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string seriesName, int extremum, int lookupType);

  [DllImport("GHSwigDllWrapper")]
  public static extern int CGroupLong1D_GetUltimateLoad__SWIG_1(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string seriesName, int extremum);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupLong1D_GetUltimateLoads__SWIG_0(HandleRef jarg1, int lookupType);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupLong1D_GetUltimateLoads__SWIG_1(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CGroupLong1D_HasCachedData(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CGroupLong1D_IsPreview(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CGroupLong1D_IsSymmetric(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CGroupLong1D_ReplaceLastPointAllSeries(HandleRef jarg1, HandleRef data);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupLong1D_SWIGSmartPtrUpcast(IntPtr cPtr);

  /// <summary>
  /// Same members as CGroupDouble2D, for the Long element type.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern void CGroupLong2D_AddPointAllSeries__SWIG_0(HandleRef jarg1, HandleRef input);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CGroupLong2D_AddPointAllSeries__SWIG_1(HandleRef jarg1, HandleRef data);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CGroupLong2D_AddPointsAllSeries(HandleRef jarg1, HandleRef data);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CGroupLong2D_AddSeries__SWIG_0(HandleRef jarg1, HandleRef series, int nameCollisionBehaviour);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CGroupLong2D_AddSeries__SWIG_1(HandleRef jarg1, HandleRef series);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CGroupLong2D_Equals(HandleRef jarg1, HandleRef value);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupLong2D_GetAllSeries__SWIG_0(HandleRef jarg1, bool excludeNull);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupLong2D_GetAllSeries__SWIG_1(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CGroupLong2D_GetAxisValueCount(HandleRef jarg1, int identifier);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupLong2D_GetAxis__SWIG_0(HandleRef jarg1, int identifier, bool throwIfNotFound);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupLong2D_GetAxis__SWIG_1(HandleRef jarg1, int identifier);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupLong2D_GetFirstSeries__SWIG_0(HandleRef jarg1, bool excludeNull);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupLong2D_GetFirstSeries__SWIG_1(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupLong2D_GetLabelledStringAxis__SWIG_0(HandleRef jarg1, int identifier, bool throwIfNotFound);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupLong2D_GetLabelledStringAxis__SWIG_1(HandleRef jarg1, int identifier);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupLong2D_GetLabelledValueAxis__SWIG_0(HandleRef jarg1, int identifier, bool throwIfNotFound);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupLong2D_GetLabelledValueAxis__SWIG_1(HandleRef jarg1, int identifier);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupLong2D_GetMaxTimes__SWIG_0(HandleRef jarg1, int lookupType);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupLong2D_GetMaxTimes__SWIG_1(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupLong2D_GetMaxTimes__SWIG_2(HandleRef jarg1, uint secondaryAxisValueIndex, int lookupType);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupLong2D_GetMaxTimes__SWIG_3(HandleRef jarg1, uint secondaryAxisValueIndex);

  [DllImport("GHSwigDllWrapper")]
  public static extern double CGroupLong2D_GetMean__SWIG_0(HandleRef jarg1, uint seriesIndex, uint labelIndex, int lookupType);

  [DllImport("GHSwigDllWrapper")]
  public static extern double CGroupLong2D_GetMean__SWIG_1(HandleRef jarg1, uint seriesIndex, uint labelIndex);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupLong2D_GetMeans__SWIG_0(HandleRef jarg1, int lookupType);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupLong2D_GetMeans__SWIG_1(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupLong2D_GetMeans__SWIG_2(HandleRef jarg1, uint secondaryAxisValueIndex, int lookupType);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupLong2D_GetMeans__SWIG_3(HandleRef jarg1, uint secondaryAxisValueIndex);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupLong2D_GetMinAndMaxValues__SWIG_0(HandleRef jarg1, uint seriesIndex, uint labelIndex, int lookupType);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupLong2D_GetMinAndMaxValues__SWIG_1(HandleRef jarg1, uint seriesIndex, uint labelIndex);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupLong2D_GetMinTimes__SWIG_0(HandleRef jarg1, int lookupType);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupLong2D_GetMinTimes__SWIG_1(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupLong2D_GetMinTimes__SWIG_2(HandleRef jarg1, uint secondaryAxisValueIndex, int lookupType);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupLong2D_GetMinTimes__SWIG_3(HandleRef jarg1, uint secondaryAxisValueIndex);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupLong2D_GetMultipleSeries(HandleRef jarg1, HandleRef seriesNamesRequested);

  [DllImport("GHSwigDllWrapper")]
  public static extern int CGroupLong2D_GetPersistedDataState(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CGroupLong2D_GetSeriesCount(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupLong2D_GetSingleSeries(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string seriesNameRequested);

  /// <summary>
  /// Returned as 32-bit int, as in the Long 1D group.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern int CGroupLong2D_GetUltimateLoad__SWIG_0(HandleRef jarg1, uint seriesIndex, uint labelIndex, int extremum, int lookupType);

  [DllImport("GHSwigDllWrapper")]
  public static extern int CGroupLong2D_GetUltimateLoad__SWIG_1(HandleRef jarg1, uint seriesIndex, uint labelIndex, int extremum);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupLong2D_GetUltimateLoads__SWIG_0(HandleRef jarg1, int lookupType);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupLong2D_GetUltimateLoads__SWIG_1(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupLong2D_GetUltimateLoads__SWIG_2(HandleRef jarg1, uint secondaryAxisValueIndex, int lookupType);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupLong2D_GetUltimateLoads__SWIG_3(HandleRef jarg1, uint secondaryAxisValueIndex);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CGroupLong2D_HasCachedData(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CGroupLong2D_HasSpecificSecondaryAxisValueDataCachedForAllSeries(HandleRef jarg1, uint secondaryAxisValueIndex);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CGroupLong2D_IsLabelledAxis(HandleRef jarg1, int identifier);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CGroupLong2D_IsPreview(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CGroupLong2D_IsSerialised(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CGroupLong2D_IsSymmetric(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupLong2D_SWIGSmartPtrUpcast(IntPtr cPtr);

  /// <summary>
  /// Same members as CGroupDouble1D, for short elements.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern void CGroupShort1D_AddPointAllSeries__SWIG_0(HandleRef jarg1, HandleRef pFirstInclusive, HandleRef pLastExclusive);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CGroupShort1D_AddPointAllSeries__SWIG_1(HandleRef jarg1, HandleRef data);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CGroupShort1D_AddPointsAllSeries(HandleRef jarg1, HandleRef data);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CGroupShort1D_AddSeries__SWIG_0(HandleRef jarg1, HandleRef series, int nameCollisionBehaviour);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CGroupShort1D_AddSeries__SWIG_1(HandleRef jarg1, HandleRef series);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CGroupShort1D_Equals(HandleRef jarg1, HandleRef value);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupShort1D_GetAllSeries__SWIG_0(HandleRef jarg1, bool excludeNull);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupShort1D_GetAllSeries__SWIG_1(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupShort1D_GetFirstSeries__SWIG_0(HandleRef jarg1, bool excludeNull);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupShort1D_GetFirstSeries__SWIG_1(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupShort1D_GetMaxTimes__SWIG_0(HandleRef jarg1, int lookupType);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupShort1D_GetMaxTimes__SWIG_1(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern double CGroupShort1D_GetMean__SWIG_0(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string seriesName, int lookupType);

  [DllImport("GHSwigDllWrapper")]
  public static extern double CGroupShort1D_GetMean__SWIG_1(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string seriesName);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupShort1D_GetMeans__SWIG_0(HandleRef jarg1, int lookupType);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupShort1D_GetMeans__SWIG_1(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupShort1D_GetMinAndMaxValues__SWIG_0(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string seriesName, int lookupType);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupShort1D_GetMinAndMaxValues__SWIG_1(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string seriesName);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupShort1D_GetMinTimes__SWIG_0(HandleRef jarg1, int lookupType);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupShort1D_GetMinTimes__SWIG_1(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern int CGroupShort1D_GetPersistedDataState(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CGroupShort1D_GetSeriesCount(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupShort1D_GetSingleSeries(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string seriesNameRequested);

  /// <summary>
  /// Returned as 16-bit short. A managed caller that widens it gets the same value, but arithmetic
  /// on short promotes to int.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern short CGroupShort1D_GetUltimateLoad__SWIG_0(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string seriesName, int extremum, int lookupType);

  [DllImport("GHSwigDllWrapper")]
  public static extern short CGroupShort1D_GetUltimateLoad__SWIG_1(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string seriesName, int extremum);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupShort1D_GetUltimateLoads__SWIG_0(HandleRef jarg1, int lookupType);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupShort1D_GetUltimateLoads__SWIG_1(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CGroupShort1D_HasCachedData(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CGroupShort1D_IsPreview(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CGroupShort1D_IsSymmetric(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CGroupShort1D_ReplaceLastPointAllSeries(HandleRef jarg1, HandleRef data);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupShort1D_SWIGSmartPtrUpcast(IntPtr cPtr);

  /// <summary>
  /// Same members as CGroupDouble2D, for short elements.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern void CGroupShort2D_AddPointAllSeries__SWIG_0(HandleRef jarg1, HandleRef input);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CGroupShort2D_AddPointAllSeries__SWIG_1(HandleRef jarg1, HandleRef data);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CGroupShort2D_AddPointsAllSeries(HandleRef jarg1, HandleRef data);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CGroupShort2D_AddSeries__SWIG_0(HandleRef jarg1, HandleRef series, int nameCollisionBehaviour);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CGroupShort2D_AddSeries__SWIG_1(HandleRef jarg1, HandleRef series);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CGroupShort2D_Equals(HandleRef jarg1, HandleRef value);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupShort2D_GetAllSeries__SWIG_0(HandleRef jarg1, bool excludeNull);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupShort2D_GetAllSeries__SWIG_1(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CGroupShort2D_GetAxisValueCount(HandleRef jarg1, int identifier);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupShort2D_GetAxis__SWIG_0(HandleRef jarg1, int identifier, bool throwIfNotFound);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupShort2D_GetAxis__SWIG_1(HandleRef jarg1, int identifier);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupShort2D_GetFirstSeries__SWIG_0(HandleRef jarg1, bool excludeNull);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupShort2D_GetFirstSeries__SWIG_1(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupShort2D_GetLabelledStringAxis__SWIG_0(HandleRef jarg1, int identifier, bool throwIfNotFound);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupShort2D_GetLabelledStringAxis__SWIG_1(HandleRef jarg1, int identifier);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupShort2D_GetLabelledValueAxis__SWIG_0(HandleRef jarg1, int identifier, bool throwIfNotFound);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupShort2D_GetLabelledValueAxis__SWIG_1(HandleRef jarg1, int identifier);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupShort2D_GetMaxTimes__SWIG_0(HandleRef jarg1, int lookupType);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupShort2D_GetMaxTimes__SWIG_1(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupShort2D_GetMaxTimes__SWIG_2(HandleRef jarg1, uint secondaryAxisValueIndex, int lookupType);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupShort2D_GetMaxTimes__SWIG_3(HandleRef jarg1, uint secondaryAxisValueIndex);

  [DllImport("GHSwigDllWrapper")]
  public static extern double CGroupShort2D_GetMean__SWIG_0(HandleRef jarg1, uint seriesIndex, uint labelIndex, int lookupType);

  [DllImport("GHSwigDllWrapper")]
  public static extern double CGroupShort2D_GetMean__SWIG_1(HandleRef jarg1, uint seriesIndex, uint labelIndex);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupShort2D_GetMeans__SWIG_0(HandleRef jarg1, int lookupType);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupShort2D_GetMeans__SWIG_1(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupShort2D_GetMeans__SWIG_2(HandleRef jarg1, uint secondaryAxisValueIndex, int lookupType);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupShort2D_GetMeans__SWIG_3(HandleRef jarg1, uint secondaryAxisValueIndex);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupShort2D_GetMinAndMaxValues__SWIG_0(HandleRef jarg1, uint seriesIndex, uint labelIndex, int lookupType);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupShort2D_GetMinAndMaxValues__SWIG_1(HandleRef jarg1, uint seriesIndex, uint labelIndex);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupShort2D_GetMinTimes__SWIG_0(HandleRef jarg1, int lookupType);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupShort2D_GetMinTimes__SWIG_1(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupShort2D_GetMinTimes__SWIG_2(HandleRef jarg1, uint secondaryAxisValueIndex, int lookupType);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupShort2D_GetMinTimes__SWIG_3(HandleRef jarg1, uint secondaryAxisValueIndex);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupShort2D_GetMultipleSeries(HandleRef jarg1, HandleRef seriesNamesRequested);

  [DllImport("GHSwigDllWrapper")]
  public static extern int CGroupShort2D_GetPersistedDataState(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CGroupShort2D_GetSeriesCount(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupShort2D_GetSingleSeries(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string seriesNameRequested);

  /// <summary>
  /// Returned as 16-bit short, the group's element type.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern short CGroupShort2D_GetUltimateLoad__SWIG_0(HandleRef jarg1, uint seriesIndex, uint labelIndex, int extremum, int lookupType);

  [DllImport("GHSwigDllWrapper")]
  public static extern short CGroupShort2D_GetUltimateLoad__SWIG_1(HandleRef jarg1, uint seriesIndex, uint labelIndex, int extremum);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupShort2D_GetUltimateLoads__SWIG_0(HandleRef jarg1, int lookupType);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupShort2D_GetUltimateLoads__SWIG_1(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupShort2D_GetUltimateLoads__SWIG_2(HandleRef jarg1, uint secondaryAxisValueIndex, int lookupType);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupShort2D_GetUltimateLoads__SWIG_3(HandleRef jarg1, uint secondaryAxisValueIndex);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CGroupShort2D_HasCachedData(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CGroupShort2D_HasSpecificSecondaryAxisValueDataCachedForAllSeries(HandleRef jarg1, uint secondaryAxisValueIndex);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CGroupShort2D_IsLabelledAxis(HandleRef jarg1, int identifier);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CGroupShort2D_IsPreview(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CGroupShort2D_IsSerialised(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CGroupShort2D_IsSymmetric(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CGroupShort2D_SWIGSmartPtrUpcast(IntPtr cPtr);

  /// <summary>
  /// A free function; the status code is a plain int with no handle.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string CIOStatusCodes_GetStatusString(int statusCode);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CIntervalAxis_Copy(HandleRef jarg1, HandleRef arg0);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CIntervalAxis_Equals(HandleRef jarg1, HandleRef value);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CIntervalAxis_GetDataAtIndex__SWIG_0(HandleRef jarg1, uint index, bool incremental);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CIntervalAxis_GetDataAtIndex__SWIG_1(HandleRef jarg1, uint index);

  [DllImport("GHSwigDllWrapper")]
  public static extern int CIntervalAxis_GetDataType(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string CIntervalAxis_GetName(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string CIntervalAxis_GetQuantityCode(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CIntervalAxis_GetSerialisedValueCount(HandleRef jarg1);

  /// <summary>
  /// The interval axis is defined by a start value and a step size, as its constructor takes them,
  /// rather than by a stored list of labels.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern double CIntervalAxis_GetStartValue(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern double CIntervalAxis_GetStepSize(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string CIntervalAxis_GetStringValueAtIndex(HandleRef jarg1, uint index, int outputType);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CIntervalAxis_GetStringValues(HandleRef jarg1, int outputType);

  /// <summary>
  /// The index is unsigned; the result is always a double for this axis type.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern double CIntervalAxis_GetValueAtIndex(HandleRef jarg1, uint index);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CIntervalAxis_GetValues(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CIntervalAxis_SWIGSmartPtrUpcast(IntPtr cPtr);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CLabelledStringAxis_Copy(HandleRef jarg1, HandleRef rhs);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CLabelledStringAxis_Equals(HandleRef jarg1, HandleRef value);

  /// <summary>
  /// Returns a raw pointer to the label data at the unsigned index.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CLabelledStringAxis_GetData(HandleRef jarg1, uint index);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CLabelledStringAxis_GetDataAtIndex__SWIG_0(HandleRef jarg1, uint index, bool incremental);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CLabelledStringAxis_GetDataAtIndex__SWIG_1(HandleRef jarg1, uint index);

  [DllImport("GHSwigDllWrapper")]
  public static extern int CLabelledStringAxis_GetDataType(HandleRef jarg1);

  /// <summary>
  /// Returns a container of indices rather than one index. The axis constructor accepts a
  /// duplicateLabels setting, so one label can occur more than once.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CLabelledStringAxis_GetIndicesAtValue(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string value);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CLabelledStringAxis_GetLabelCount(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CLabelledStringAxis_GetLabels(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string CLabelledStringAxis_GetName(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string CLabelledStringAxis_GetQuantityCode(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CLabelledStringAxis_GetSerialisedValueCount(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string CLabelledStringAxis_GetStringValueAtIndex(HandleRef jarg1, uint index, int outputType);

  /// <summary>
  /// A separate native entry point from GetStringValueAtIndex with the same arguments; the two are
  /// not interchangeable by signature alone.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string CLabelledStringAxis_GetStringValueAtIndexSpecialized(HandleRef jarg1, uint index, int outputType);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CLabelledStringAxis_GetStringValues(HandleRef jarg1, int outputType);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CLabelledStringAxis_GetStringValuesSpecialized(HandleRef jarg1, int outputType);

  /// <summary>
  /// For a string axis, the value at an index comes back as a string; the value axis below returns
  /// a double.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string CLabelledStringAxis_GetValueAtIndex(HandleRef jarg1, uint index);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CLabelledStringAxis_SWIGSmartPtrUpcast(IntPtr cPtr);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CLabelledValueAxis_Copy(HandleRef jarg1, HandleRef rhs);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CLabelledValueAxis_Equals(HandleRef jarg1, HandleRef value);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CLabelledValueAxis_GetData(HandleRef jarg1, uint index);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CLabelledValueAxis_GetDataAtIndex__SWIG_0(HandleRef jarg1, uint index, bool incremental);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CLabelledValueAxis_GetDataAtIndex__SWIG_1(HandleRef jarg1, uint index);

  [DllImport("GHSwigDllWrapper")]
  public static extern int CLabelledValueAxis_GetDataType(HandleRef jarg1);

  /// <summary>
  /// The value is matched as a double.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CLabelledValueAxis_GetIndicesAtValue(HandleRef jarg1, double value);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CLabelledValueAxis_GetLabelCount(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CLabelledValueAxis_GetLabels(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string CLabelledValueAxis_GetName(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string CLabelledValueAxis_GetQuantityCode(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CLabelledValueAxis_GetSerialisedValueCount(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string CLabelledValueAxis_GetStringValueAtIndex(HandleRef jarg1, uint index, int outputType);

  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string CLabelledValueAxis_GetStringValueAtIndexSpecialized(HandleRef jarg1, uint index, int outputType);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CLabelledValueAxis_GetStringValues(HandleRef jarg1, int outputType);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CLabelledValueAxis_GetStringValuesSpecialized(HandleRef jarg1, int outputType);

  [DllImport("GHSwigDllWrapper")]
  public static extern double CLabelledValueAxis_GetValueAtIndex(HandleRef jarg1, uint index);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CLabelledValueAxis_SWIGSmartPtrUpcast(IntPtr cPtr);

  /// <summary>
  /// Adds one double point; the 1D series families of other element types take their own element
  /// type here.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern void CSeriesDouble1D_AddSeriesPoint(HandleRef jarg1, double value);

  /// <summary>
  /// Half-open range, as the parameter names state: first at index 0 and last at index 4 adds 4
  /// values.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern void CSeriesDouble1D_AddSeriesPoints__SWIG_0(HandleRef jarg1, HandleRef pFirstInclusive, HandleRef pLastExclusive);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CSeriesDouble1D_AddSeriesPoints__SWIG_1(HandleRef jarg1, HandleRef data);

  /// <summary>
  /// _0 passes fromIncrementalWrite; _1 omits it.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern void CSeriesDouble1D_ClearData__SWIG_0(HandleRef jarg1, bool fromIncrementalWrite);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CSeriesDouble1D_ClearData__SWIG_1(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CSeriesDouble1D_Equals(HandleRef jarg1, HandleRef value);

  [DllImport("GHSwigDllWrapper")]
  public static extern int CSeriesDouble1D_GetDataType(HandleRef jarg1);

  /// <summary>
  /// _0 takes a second unsigned index named arg1; _1 omits it.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CSeriesDouble1D_GetData__SWIG_0(HandleRef jarg1, uint pointIndex, uint arg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CSeriesDouble1D_GetData__SWIG_1(HandleRef jarg1, uint pointIndex);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CSeriesDouble1D_GetGlobalIndexOfMaximum__SWIG_0(HandleRef jarg1, uint arg0);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CSeriesDouble1D_GetGlobalIndexOfMaximum__SWIG_1(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CSeriesDouble1D_GetGlobalIndexOfMinimum__SWIG_0(HandleRef jarg1, uint arg0);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CSeriesDouble1D_GetGlobalIndexOfMinimum__SWIG_1(HandleRef jarg1);

  /// <summary>
  /// Returns a raw pointer to the owning group; the caller decides whether to wrap it as owning.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CSeriesDouble1D_GetGroup(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CSeriesDouble1D_GetIndexInGroup(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CSeriesDouble1D_GetIndexOfMaximum__SWIG_0(HandleRef jarg1, uint arg0);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CSeriesDouble1D_GetIndexOfMaximum__SWIG_1(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CSeriesDouble1D_GetIndexOfMinimum__SWIG_0(HandleRef jarg1, uint arg0);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CSeriesDouble1D_GetIndexOfMinimum__SWIG_1(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern double CSeriesDouble1D_GetMaximum(HandleRef jarg1);

  /// <summary>
  /// _0 takes a secondaryAxisValueIndex even on a one-dimensional series; _1 omits it. The mean is
  /// a double.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern double CSeriesDouble1D_GetMean__SWIG_0(HandleRef jarg1, uint secondaryAxisValueIndex);

  [DllImport("GHSwigDllWrapper")]
  public static extern double CSeriesDouble1D_GetMean__SWIG_1(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern double CSeriesDouble1D_GetMinimum(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string CSeriesDouble1D_GetName(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CSeriesDouble1D_GetPointCount(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string CSeriesDouble1D_GetQuantityCode(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CSeriesDouble1D_GetSeriesData(HandleRef jarg1);

  /// <summary>
  /// Overwrites the last point in place instead of appending.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern void CSeriesDouble1D_ReplaceSeriesLastPoint(HandleRef jarg1, double value);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CSeriesDouble1D_SWIGSmartPtrUpcast(IntPtr cPtr);

  /// <summary>
  /// Half-open range like AddSeriesPoints__SWIG_0, replacing the data instead of appending to it.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern void CSeriesDouble1D_SetSeriesData__SWIG_0(HandleRef jarg1, HandleRef pFirstInclusive, HandleRef pLastExclusive);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CSeriesDouble1D_SetSeriesData__SWIG_1(HandleRef jarg1, HandleRef data);

  /// <summary>
  /// _0 adds one point from a half-open range; _1 from a whole native container.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern void CSeriesDouble2D_AddSeriesPoint__SWIG_0(HandleRef jarg1, HandleRef pFirstInclusive, HandleRef pLastExclusive);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CSeriesDouble2D_AddSeriesPoint__SWIG_1(HandleRef jarg1, HandleRef data);

  /// <summary>
  /// __SWIG_0 and __SWIG_1 have the same managed signature. data and input are different native
  /// types, chosen only by the suffix.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern void CSeriesDouble2D_AddSeriesPoints__SWIG_0(HandleRef jarg1, HandleRef data);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CSeriesDouble2D_AddSeriesPoints__SWIG_1(HandleRef jarg1, HandleRef input);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CSeriesDouble2D_ClearData__SWIG_0(HandleRef jarg1, bool fromIncrementalWrite);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CSeriesDouble2D_ClearData__SWIG_1(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CSeriesDouble2D_Equals(HandleRef jarg1, HandleRef value);

  /// <summary>
  /// A 2D series is addressed by a primary and a secondary axis value index, both unsigned.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CSeriesDouble2D_GetData(HandleRef jarg1, uint primaryAxisValueIndex, uint secondaryAxisValueIndex);

  [DllImport("GHSwigDllWrapper")]
  public static extern int CSeriesDouble2D_GetDataType(HandleRef jarg1);

  /// <summary>
  /// Maximum comes in one form with a secondaryAxisValueIndex; Minimum below also has a form
  /// without it.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern uint CSeriesDouble2D_GetGlobalIndexOfMaximum(HandleRef jarg1, uint secondaryAxisValueIndex);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CSeriesDouble2D_GetGlobalIndexOfMinimum__SWIG_0(HandleRef jarg1, uint secondaryAxisValueIndex);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CSeriesDouble2D_GetGlobalIndexOfMinimum__SWIG_1(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CSeriesDouble2D_GetGroup(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CSeriesDouble2D_GetIndexOfMaximum(HandleRef jarg1, uint secondaryAxisValueIndex);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CSeriesDouble2D_GetIndexOfMinimum__SWIG_0(HandleRef jarg1, uint secondaryAxisValueIndex);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CSeriesDouble2D_GetIndexOfMinimum__SWIG_1(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern double CSeriesDouble2D_GetMaximum(HandleRef jarg1, uint secondaryAxisValueIndex);

  [DllImport("GHSwigDllWrapper")]
  public static extern double CSeriesDouble2D_GetMean(HandleRef jarg1, uint secondaryAxisValueIndex);

  [DllImport("GHSwigDllWrapper")]
  public static extern double CSeriesDouble2D_GetMinimum(HandleRef jarg1, uint secondaryAxisValueIndex);

  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string CSeriesDouble2D_GetName(HandleRef jarg1);

  /// <summary>
  /// The number of secondary axis values bounds every secondaryAxisValueIndex passed to this
  /// series.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern uint CSeriesDouble2D_GetNumSecondaryAxisValues(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CSeriesDouble2D_GetPointCount(HandleRef jarg1);

  /// <summary>
  /// The point count can be asked for one secondary axis value; GetPointCount above takes no index.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern uint CSeriesDouble2D_GetPointCountAtIndexOfSecondaryAxisValue(HandleRef jarg1, uint indexOfSecondaryAxisValue);

  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string CSeriesDouble2D_GetQuantityCode(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CSeriesDouble2D_GetSeriesData(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CSeriesDouble2D_GetSeriesDataAtIndexOfSecondaryAxisValue(HandleRef jarg1, uint indexOfSecondaryAxisValue);

  /// <summary>
  /// Lookup by secondary axis value uses separate entry points for double and string values.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CSeriesDouble2D_GetSeriesDataAtSecondaryAxisValueDouble(HandleRef jarg1, double secondaryAxisValue);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CSeriesDouble2D_GetSeriesDataAtSecondaryAxisValueString(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string secondaryAxisValue);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CSeriesDouble2D_HasCachedData(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CSeriesDouble2D_HasCachedDataAtIndexOfSecondaryAxisValue(HandleRef jarg1, uint indexOfSecondaryAxisValue);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CSeriesDouble2D_HasCachedDataAtSecondaryAxisValueDouble(HandleRef jarg1, double secondaryAxisValue);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CSeriesDouble2D_HasCachedDataAtSecondaryAxisValueString(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string secondaryAxisValue);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CSeriesDouble2D_SWIGSmartPtrUpcast(IntPtr cPtr);

  /// <summary>
  /// Replaces the data for one secondary axis value given by index.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern void CSeriesDouble2D_SetSeriesDataAtIndexOfSecondaryAxisValue(HandleRef jarg1, uint indexOfSecondaryAxisValue, HandleRef data);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CSeriesDouble2D_SetSeriesDataWithTranspose__SWIG_0(HandleRef jarg1, HandleRef data);

  /// <summary>
  /// Four unsigned bounds select part of the input: the inner and outer minimum and maximum indices
  /// to take.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern void CSeriesDouble2D_SetSeriesDataWithTranspose__SWIG_1(HandleRef jarg1, HandleRef data, uint inputInnerMinIndexToTake, uint inputInnerMaxIndexToTake, uint inputOuterMinIndexToTake, uint inputOuterMaxIndexToTake);

  /// <summary>
  /// __SWIG_0 and __SWIG_1 have the same managed signature; input and data are separate native
  /// types chosen by the suffix.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern void CSeriesDouble2D_SetSeriesData__SWIG_0(HandleRef jarg1, HandleRef input);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CSeriesDouble2D_SetSeriesData__SWIG_1(HandleRef jarg1, HandleRef data);

  /// <summary>
  /// Same four bounds as SetSeriesDataWithTranspose__SWIG_1, without the transpose.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern void CSeriesDouble2D_SetSeriesData__SWIG_2(HandleRef jarg1, HandleRef data, uint inputInnerMinIndexToTake, uint inputInnerMaxIndexToTake, uint inputOuterMinIndexToTake, uint inputOuterMaxIndexToTake);

  /// <summary>
  /// The Float 1D series matches the Double 1D series; points cross as float.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern void CSeriesFloat1D_AddSeriesPoint(HandleRef jarg1, float value);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CSeriesFloat1D_AddSeriesPoints__SWIG_0(HandleRef jarg1, HandleRef pFirstInclusive, HandleRef pLastExclusive);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CSeriesFloat1D_AddSeriesPoints__SWIG_1(HandleRef jarg1, HandleRef data);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CSeriesFloat1D_ClearData__SWIG_0(HandleRef jarg1, bool fromIncrementalWrite);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CSeriesFloat1D_ClearData__SWIG_1(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CSeriesFloat1D_Equals(HandleRef jarg1, HandleRef value);

  [DllImport("GHSwigDllWrapper")]
  public static extern int CSeriesFloat1D_GetDataType(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CSeriesFloat1D_GetData__SWIG_0(HandleRef jarg1, uint pointIndex, uint arg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CSeriesFloat1D_GetData__SWIG_1(HandleRef jarg1, uint pointIndex);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CSeriesFloat1D_GetGlobalIndexOfMaximum__SWIG_0(HandleRef jarg1, uint arg0);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CSeriesFloat1D_GetGlobalIndexOfMaximum__SWIG_1(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CSeriesFloat1D_GetGlobalIndexOfMinimum__SWIG_0(HandleRef jarg1, uint arg0);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CSeriesFloat1D_GetGlobalIndexOfMinimum__SWIG_1(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CSeriesFloat1D_GetGroup(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CSeriesFloat1D_GetIndexInGroup(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CSeriesFloat1D_GetIndexOfMaximum__SWIG_0(HandleRef jarg1, uint arg0);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CSeriesFloat1D_GetIndexOfMaximum__SWIG_1(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CSeriesFloat1D_GetIndexOfMinimum__SWIG_0(HandleRef jarg1, uint arg0);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CSeriesFloat1D_GetIndexOfMinimum__SWIG_1(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern float CSeriesFloat1D_GetMaximum(HandleRef jarg1);

  /// <summary>
  /// The mean is returned as double while GetMaximum and GetMinimum return float.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern double CSeriesFloat1D_GetMean__SWIG_0(HandleRef jarg1, uint secondaryAxisValueIndex);

  [DllImport("GHSwigDllWrapper")]
  public static extern double CSeriesFloat1D_GetMean__SWIG_1(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern float CSeriesFloat1D_GetMinimum(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string CSeriesFloat1D_GetName(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CSeriesFloat1D_GetPointCount(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string CSeriesFloat1D_GetQuantityCode(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CSeriesFloat1D_GetSeriesData(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CSeriesFloat1D_ReplaceSeriesLastPoint(HandleRef jarg1, float value);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CSeriesFloat1D_SWIGSmartPtrUpcast(IntPtr cPtr);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CSeriesFloat1D_SetSeriesData__SWIG_0(HandleRef jarg1, HandleRef pFirstInclusive, HandleRef pLastExclusive);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CSeriesFloat1D_SetSeriesData__SWIG_1(HandleRef jarg1, HandleRef data);

  /// <summary>
  /// The Float 2D series matches the Double 2D series, including the overloads that the suffix
  /// alone separates.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern void CSeriesFloat2D_AddSeriesPoint__SWIG_0(HandleRef jarg1, HandleRef pFirstInclusive, HandleRef pLastExclusive);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CSeriesFloat2D_AddSeriesPoint__SWIG_1(HandleRef jarg1, HandleRef data);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CSeriesFloat2D_AddSeriesPoints__SWIG_0(HandleRef jarg1, HandleRef data);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CSeriesFloat2D_AddSeriesPoints__SWIG_1(HandleRef jarg1, HandleRef input);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CSeriesFloat2D_ClearData__SWIG_0(HandleRef jarg1, bool fromIncrementalWrite);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CSeriesFloat2D_ClearData__SWIG_1(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CSeriesFloat2D_Equals(HandleRef jarg1, HandleRef value);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CSeriesFloat2D_GetData(HandleRef jarg1, uint primaryAxisValueIndex, uint secondaryAxisValueIndex);

  [DllImport("GHSwigDllWrapper")]
  public static extern int CSeriesFloat2D_GetDataType(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CSeriesFloat2D_GetGlobalIndexOfMaximum(HandleRef jarg1, uint secondaryAxisValueIndex);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CSeriesFloat2D_GetGlobalIndexOfMinimum__SWIG_0(HandleRef jarg1, uint secondaryAxisValueIndex);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CSeriesFloat2D_GetGlobalIndexOfMinimum__SWIG_1(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CSeriesFloat2D_GetGroup(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CSeriesFloat2D_GetIndexOfMaximum(HandleRef jarg1, uint secondaryAxisValueIndex);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CSeriesFloat2D_GetIndexOfMinimum__SWIG_0(HandleRef jarg1, uint secondaryAxisValueIndex);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CSeriesFloat2D_GetIndexOfMinimum__SWIG_1(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern float CSeriesFloat2D_GetMaximum(HandleRef jarg1, uint secondaryAxisValueIndex);

  [DllImport("GHSwigDllWrapper")]
  public static extern double CSeriesFloat2D_GetMean(HandleRef jarg1, uint secondaryAxisValueIndex);

  [DllImport("GHSwigDllWrapper")]
  public static extern float CSeriesFloat2D_GetMinimum(HandleRef jarg1, uint secondaryAxisValueIndex);

  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string CSeriesFloat2D_GetName(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CSeriesFloat2D_GetNumSecondaryAxisValues(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CSeriesFloat2D_GetPointCount(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CSeriesFloat2D_GetPointCountAtIndexOfSecondaryAxisValue(HandleRef jarg1, uint indexOfSecondaryAxisValue);

  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string CSeriesFloat2D_GetQuantityCode(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CSeriesFloat2D_GetSeriesData(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CSeriesFloat2D_GetSeriesDataAtIndexOfSecondaryAxisValue(HandleRef jarg1, uint indexOfSecondaryAxisValue);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CSeriesFloat2D_GetSeriesDataAtSecondaryAxisValueDouble(HandleRef jarg1, double secondaryAxisValue);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CSeriesFloat2D_GetSeriesDataAtSecondaryAxisValueString(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string secondaryAxisValue);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CSeriesFloat2D_HasCachedData(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CSeriesFloat2D_HasCachedDataAtIndexOfSecondaryAxisValue(HandleRef jarg1, uint indexOfSecondaryAxisValue);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CSeriesFloat2D_HasCachedDataAtSecondaryAxisValueDouble(HandleRef jarg1, double secondaryAxisValue);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CSeriesFloat2D_HasCachedDataAtSecondaryAxisValueString(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string secondaryAxisValue);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CSeriesFloat2D_SWIGSmartPtrUpcast(IntPtr cPtr);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CSeriesFloat2D_SetSeriesDataAtIndexOfSecondaryAxisValue(HandleRef jarg1, uint indexOfSecondaryAxisValue, HandleRef data);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CSeriesFloat2D_SetSeriesDataWithTranspose__SWIG_0(HandleRef jarg1, HandleRef data);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CSeriesFloat2D_SetSeriesDataWithTranspose__SWIG_1(HandleRef jarg1, HandleRef data, uint inputInnerMinIndexToTake, uint inputInnerMaxIndexToTake, uint inputOuterMinIndexToTake, uint inputOuterMaxIndexToTake);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CSeriesFloat2D_SetSeriesData__SWIG_0(HandleRef jarg1, HandleRef input);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CSeriesFloat2D_SetSeriesData__SWIG_1(HandleRef jarg1, HandleRef data);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CSeriesFloat2D_SetSeriesData__SWIG_2(HandleRef jarg1, HandleRef data, uint inputInnerMinIndexToTake, uint inputInnerMaxIndexToTake, uint inputOuterMinIndexToTake, uint inputOuterMaxIndexToTake);

  /// <summary>
  /// The Int 1D series matches the Double 1D series; points cross as int.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern void CSeriesInt1D_AddSeriesPoint(HandleRef jarg1, int value);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CSeriesInt1D_AddSeriesPoints__SWIG_0(HandleRef jarg1, HandleRef pFirstInclusive, HandleRef pLastExclusive);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CSeriesInt1D_AddSeriesPoints__SWIG_1(HandleRef jarg1, HandleRef data);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CSeriesInt1D_ClearData__SWIG_0(HandleRef jarg1, bool fromIncrementalWrite);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CSeriesInt1D_ClearData__SWIG_1(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CSeriesInt1D_Equals(HandleRef jarg1, HandleRef value);

  [DllImport("GHSwigDllWrapper")]
  public static extern int CSeriesInt1D_GetDataType(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CSeriesInt1D_GetData__SWIG_0(HandleRef jarg1, uint pointIndex, uint arg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CSeriesInt1D_GetData__SWIG_1(HandleRef jarg1, uint pointIndex);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CSeriesInt1D_GetGlobalIndexOfMaximum__SWIG_0(HandleRef jarg1, uint arg0);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CSeriesInt1D_GetGlobalIndexOfMaximum__SWIG_1(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CSeriesInt1D_GetGlobalIndexOfMinimum__SWIG_0(HandleRef jarg1, uint arg0);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CSeriesInt1D_GetGlobalIndexOfMinimum__SWIG_1(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CSeriesInt1D_GetGroup(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CSeriesInt1D_GetIndexInGroup(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CSeriesInt1D_GetIndexOfMaximum__SWIG_0(HandleRef jarg1, uint arg0);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CSeriesInt1D_GetIndexOfMaximum__SWIG_1(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CSeriesInt1D_GetIndexOfMinimum__SWIG_0(HandleRef jarg1, uint arg0);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CSeriesInt1D_GetIndexOfMinimum__SWIG_1(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern int CSeriesInt1D_GetMaximum(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern double CSeriesInt1D_GetMean__SWIG_0(HandleRef jarg1, uint secondaryAxisValueIndex);

  [DllImport("GHSwigDllWrapper")]
  public static extern double CSeriesInt1D_GetMean__SWIG_1(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern int CSeriesInt1D_GetMinimum(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string CSeriesInt1D_GetName(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CSeriesInt1D_GetPointCount(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string CSeriesInt1D_GetQuantityCode(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CSeriesInt1D_GetSeriesData(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CSeriesInt1D_ReplaceSeriesLastPoint(HandleRef jarg1, int value);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CSeriesInt1D_SWIGSmartPtrUpcast(IntPtr cPtr);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CSeriesInt1D_SetSeriesData__SWIG_0(HandleRef jarg1, HandleRef pFirstInclusive, HandleRef pLastExclusive);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CSeriesInt1D_SetSeriesData__SWIG_1(HandleRef jarg1, HandleRef data);

  /// <summary>
  /// The Int 2D series matches the Double 2D series.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern void CSeriesInt2D_AddSeriesPoint__SWIG_0(HandleRef jarg1, HandleRef pFirstInclusive, HandleRef pLastExclusive);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CSeriesInt2D_AddSeriesPoint__SWIG_1(HandleRef jarg1, HandleRef data);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CSeriesInt2D_AddSeriesPoints__SWIG_0(HandleRef jarg1, HandleRef data);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CSeriesInt2D_AddSeriesPoints__SWIG_1(HandleRef jarg1, HandleRef input);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CSeriesInt2D_ClearData__SWIG_0(HandleRef jarg1, bool fromIncrementalWrite);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CSeriesInt2D_ClearData__SWIG_1(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CSeriesInt2D_Equals(HandleRef jarg1, HandleRef value);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CSeriesInt2D_GetData(HandleRef jarg1, uint primaryAxisValueIndex, uint secondaryAxisValueIndex);

  [DllImport("GHSwigDllWrapper")]
  public static extern int CSeriesInt2D_GetDataType(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CSeriesInt2D_GetGlobalIndexOfMaximum(HandleRef jarg1, uint secondaryAxisValueIndex);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CSeriesInt2D_GetGlobalIndexOfMinimum__SWIG_0(HandleRef jarg1, uint secondaryAxisValueIndex);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CSeriesInt2D_GetGlobalIndexOfMinimum__SWIG_1(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CSeriesInt2D_GetGroup(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CSeriesInt2D_GetIndexOfMaximum(HandleRef jarg1, uint secondaryAxisValueIndex);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CSeriesInt2D_GetIndexOfMinimum__SWIG_0(HandleRef jarg1, uint secondaryAxisValueIndex);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CSeriesInt2D_GetIndexOfMinimum__SWIG_1(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern int CSeriesInt2D_GetMaximum(HandleRef jarg1, uint secondaryAxisValueIndex);

  [DllImport("GHSwigDllWrapper")]
  public static extern double CSeriesInt2D_GetMean(HandleRef jarg1, uint secondaryAxisValueIndex);

  [DllImport("GHSwigDllWrapper")]
  public static extern int CSeriesInt2D_GetMinimum(HandleRef jarg1, uint secondaryAxisValueIndex);

  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string CSeriesInt2D_GetName(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CSeriesInt2D_GetNumSecondaryAxisValues(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CSeriesInt2D_GetPointCount(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CSeriesInt2D_GetPointCountAtIndexOfSecondaryAxisValue(HandleRef jarg1, uint indexOfSecondaryAxisValue);

  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string CSeriesInt2D_GetQuantityCode(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CSeriesInt2D_GetSeriesData(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CSeriesInt2D_GetSeriesDataAtIndexOfSecondaryAxisValue(HandleRef jarg1, uint indexOfSecondaryAxisValue);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CSeriesInt2D_GetSeriesDataAtSecondaryAxisValueDouble(HandleRef jarg1, double secondaryAxisValue);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CSeriesInt2D_GetSeriesDataAtSecondaryAxisValueString(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string secondaryAxisValue);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CSeriesInt2D_HasCachedData(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CSeriesInt2D_HasCachedDataAtIndexOfSecondaryAxisValue(HandleRef jarg1, uint indexOfSecondaryAxisValue);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CSeriesInt2D_HasCachedDataAtSecondaryAxisValueDouble(HandleRef jarg1, double secondaryAxisValue);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CSeriesInt2D_HasCachedDataAtSecondaryAxisValueString(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string secondaryAxisValue);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CSeriesInt2D_SWIGSmartPtrUpcast(IntPtr cPtr);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CSeriesInt2D_SetSeriesDataAtIndexOfSecondaryAxisValue(HandleRef jarg1, uint indexOfSecondaryAxisValue, HandleRef data);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CSeriesInt2D_SetSeriesDataWithTranspose__SWIG_0(HandleRef jarg1, HandleRef data);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CSeriesInt2D_SetSeriesDataWithTranspose__SWIG_1(HandleRef jarg1, HandleRef data, uint inputInnerMinIndexToTake, uint inputInnerMaxIndexToTake, uint inputOuterMinIndexToTake, uint inputOuterMaxIndexToTake);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CSeriesInt2D_SetSeriesData__SWIG_0(HandleRef jarg1, HandleRef input);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CSeriesInt2D_SetSeriesData__SWIG_1(HandleRef jarg1, HandleRef data);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CSeriesInt2D_SetSeriesData__SWIG_2(HandleRef jarg1, HandleRef data, uint inputInnerMinIndexToTake, uint inputInnerMaxIndexToTake, uint inputOuterMinIndexToTake, uint inputOuterMaxIndexToTake);

  /// <summary>
  /// The Long 1D series takes and returns 32-bit int values, like the Int series.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern void CSeriesLong1D_AddSeriesPoint(HandleRef jarg1, int value);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CSeriesLong1D_AddSeriesPoints__SWIG_0(HandleRef jarg1, HandleRef pFirstInclusive, HandleRef pLastExclusive);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CSeriesLong1D_AddSeriesPoints__SWIG_1(HandleRef jarg1, HandleRef data);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CSeriesLong1D_ClearData__SWIG_0(HandleRef jarg1, bool fromIncrementalWrite);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CSeriesLong1D_ClearData__SWIG_1(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CSeriesLong1D_Equals(HandleRef jarg1, HandleRef value);

  [DllImport("GHSwigDllWrapper")]
  public static extern int CSeriesLong1D_GetDataType(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CSeriesLong1D_GetData__SWIG_0(HandleRef jarg1, uint pointIndex, uint arg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CSeriesLong1D_GetData__SWIG_1(HandleRef jarg1, uint pointIndex);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CSeriesLong1D_GetGlobalIndexOfMaximum__SWIG_0(HandleRef jarg1, uint arg0);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CSeriesLong1D_GetGlobalIndexOfMaximum__SWIG_1(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CSeriesLong1D_GetGlobalIndexOfMinimum__SWIG_0(HandleRef jarg1, uint arg0);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CSeriesLong1D_GetGlobalIndexOfMinimum__SWIG_1(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CSeriesLong1D_GetGroup(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CSeriesLong1D_GetIndexInGroup(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CSeriesLong1D_GetIndexOfMaximum__SWIG_0(HandleRef jarg1, uint arg0);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CSeriesLong1D_GetIndexOfMaximum__SWIG_1(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CSeriesLong1D_GetIndexOfMinimum__SWIG_0(HandleRef jarg1, uint arg0);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CSeriesLong1D_GetIndexOfMinimum__SWIG_1(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern int CSeriesLong1D_GetMaximum(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern double CSeriesLong1D_GetMean__SWIG_0(HandleRef jarg1, uint secondaryAxisValueIndex);

  [DllImport("GHSwigDllWrapper")]
  public static extern double CSeriesLong1D_GetMean__SWIG_1(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern int CSeriesLong1D_GetMinimum(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string CSeriesLong1D_GetName(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CSeriesLong1D_GetPointCount(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string CSeriesLong1D_GetQuantityCode(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CSeriesLong1D_GetSeriesData(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CSeriesLong1D_ReplaceSeriesLastPoint(HandleRef jarg1, int value);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CSeriesLong1D_SWIGSmartPtrUpcast(IntPtr cPtr);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CSeriesLong1D_SetSeriesData__SWIG_0(HandleRef jarg1, HandleRef pFirstInclusive, HandleRef pLastExclusive);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CSeriesLong1D_SetSeriesData__SWIG_1(HandleRef jarg1, HandleRef data);

  /// <summary>
  /// The Long 2D series matches the Double 2D series, with 32-bit int values.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern void CSeriesLong2D_AddSeriesPoint__SWIG_0(HandleRef jarg1, HandleRef pFirstInclusive, HandleRef pLastExclusive);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CSeriesLong2D_AddSeriesPoint__SWIG_1(HandleRef jarg1, HandleRef data);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CSeriesLong2D_AddSeriesPoints__SWIG_0(HandleRef jarg1, HandleRef data);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CSeriesLong2D_AddSeriesPoints__SWIG_1(HandleRef jarg1, HandleRef input);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CSeriesLong2D_ClearData__SWIG_0(HandleRef jarg1, bool fromIncrementalWrite);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CSeriesLong2D_ClearData__SWIG_1(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CSeriesLong2D_Equals(HandleRef jarg1, HandleRef value);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CSeriesLong2D_GetData(HandleRef jarg1, uint primaryAxisValueIndex, uint secondaryAxisValueIndex);

  [DllImport("GHSwigDllWrapper")]
  public static extern int CSeriesLong2D_GetDataType(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CSeriesLong2D_GetGlobalIndexOfMaximum(HandleRef jarg1, uint secondaryAxisValueIndex);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CSeriesLong2D_GetGlobalIndexOfMinimum__SWIG_0(HandleRef jarg1, uint secondaryAxisValueIndex);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CSeriesLong2D_GetGlobalIndexOfMinimum__SWIG_1(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CSeriesLong2D_GetGroup(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CSeriesLong2D_GetIndexOfMaximum(HandleRef jarg1, uint secondaryAxisValueIndex);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CSeriesLong2D_GetIndexOfMinimum__SWIG_0(HandleRef jarg1, uint secondaryAxisValueIndex);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CSeriesLong2D_GetIndexOfMinimum__SWIG_1(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern int CSeriesLong2D_GetMaximum(HandleRef jarg1, uint secondaryAxisValueIndex);

  [DllImport("GHSwigDllWrapper")]
  public static extern double CSeriesLong2D_GetMean(HandleRef jarg1, uint secondaryAxisValueIndex);

  [DllImport("GHSwigDllWrapper")]
  public static extern int CSeriesLong2D_GetMinimum(HandleRef jarg1, uint secondaryAxisValueIndex);

  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string CSeriesLong2D_GetName(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CSeriesLong2D_GetNumSecondaryAxisValues(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CSeriesLong2D_GetPointCount(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CSeriesLong2D_GetPointCountAtIndexOfSecondaryAxisValue(HandleRef jarg1, uint indexOfSecondaryAxisValue);

  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string CSeriesLong2D_GetQuantityCode(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CSeriesLong2D_GetSeriesData(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CSeriesLong2D_GetSeriesDataAtIndexOfSecondaryAxisValue(HandleRef jarg1, uint indexOfSecondaryAxisValue);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CSeriesLong2D_GetSeriesDataAtSecondaryAxisValueDouble(HandleRef jarg1, double secondaryAxisValue);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CSeriesLong2D_GetSeriesDataAtSecondaryAxisValueString(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string secondaryAxisValue);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CSeriesLong2D_HasCachedData(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CSeriesLong2D_HasCachedDataAtIndexOfSecondaryAxisValue(HandleRef jarg1, uint indexOfSecondaryAxisValue);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CSeriesLong2D_HasCachedDataAtSecondaryAxisValueDouble(HandleRef jarg1, double secondaryAxisValue);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CSeriesLong2D_HasCachedDataAtSecondaryAxisValueString(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string secondaryAxisValue);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CSeriesLong2D_SWIGSmartPtrUpcast(IntPtr cPtr);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CSeriesLong2D_SetSeriesDataAtIndexOfSecondaryAxisValue(HandleRef jarg1, uint indexOfSecondaryAxisValue, HandleRef data);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CSeriesLong2D_SetSeriesDataWithTranspose__SWIG_0(HandleRef jarg1, HandleRef data);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CSeriesLong2D_SetSeriesDataWithTranspose__SWIG_1(HandleRef jarg1, HandleRef data, uint inputInnerMinIndexToTake, uint inputInnerMaxIndexToTake, uint inputOuterMinIndexToTake, uint inputOuterMaxIndexToTake);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CSeriesLong2D_SetSeriesData__SWIG_0(HandleRef jarg1, HandleRef input);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CSeriesLong2D_SetSeriesData__SWIG_1(HandleRef jarg1, HandleRef data);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CSeriesLong2D_SetSeriesData__SWIG_2(HandleRef jarg1, HandleRef data, uint inputInnerMinIndexToTake, uint inputInnerMaxIndexToTake, uint inputOuterMinIndexToTake, uint inputOuterMaxIndexToTake);

  /// <summary>
  /// The Short 1D series takes and returns 16-bit short values.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern void CSeriesShort1D_AddSeriesPoint(HandleRef jarg1, short value);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CSeriesShort1D_AddSeriesPoints__SWIG_0(HandleRef jarg1, HandleRef pFirstInclusive, HandleRef pLastExclusive);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CSeriesShort1D_AddSeriesPoints__SWIG_1(HandleRef jarg1, HandleRef data);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CSeriesShort1D_ClearData__SWIG_0(HandleRef jarg1, bool fromIncrementalWrite);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CSeriesShort1D_ClearData__SWIG_1(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CSeriesShort1D_Equals(HandleRef jarg1, HandleRef value);

  [DllImport("GHSwigDllWrapper")]
  public static extern int CSeriesShort1D_GetDataType(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CSeriesShort1D_GetData__SWIG_0(HandleRef jarg1, uint pointIndex, uint arg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CSeriesShort1D_GetData__SWIG_1(HandleRef jarg1, uint pointIndex);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CSeriesShort1D_GetGlobalIndexOfMaximum__SWIG_0(HandleRef jarg1, uint arg0);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CSeriesShort1D_GetGlobalIndexOfMaximum__SWIG_1(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CSeriesShort1D_GetGlobalIndexOfMinimum__SWIG_0(HandleRef jarg1, uint arg0);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CSeriesShort1D_GetGlobalIndexOfMinimum__SWIG_1(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CSeriesShort1D_GetGroup(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CSeriesShort1D_GetIndexInGroup(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CSeriesShort1D_GetIndexOfMaximum__SWIG_0(HandleRef jarg1, uint arg0);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CSeriesShort1D_GetIndexOfMaximum__SWIG_1(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CSeriesShort1D_GetIndexOfMinimum__SWIG_0(HandleRef jarg1, uint arg0);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CSeriesShort1D_GetIndexOfMinimum__SWIG_1(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern short CSeriesShort1D_GetMaximum(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern double CSeriesShort1D_GetMean__SWIG_0(HandleRef jarg1, uint secondaryAxisValueIndex);

  [DllImport("GHSwigDllWrapper")]
  public static extern double CSeriesShort1D_GetMean__SWIG_1(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern short CSeriesShort1D_GetMinimum(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string CSeriesShort1D_GetName(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CSeriesShort1D_GetPointCount(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string CSeriesShort1D_GetQuantityCode(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CSeriesShort1D_GetSeriesData(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CSeriesShort1D_ReplaceSeriesLastPoint(HandleRef jarg1, short value);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CSeriesShort1D_SWIGSmartPtrUpcast(IntPtr cPtr);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CSeriesShort1D_SetSeriesData__SWIG_0(HandleRef jarg1, HandleRef pFirstInclusive, HandleRef pLastExclusive);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CSeriesShort1D_SetSeriesData__SWIG_1(HandleRef jarg1, HandleRef data);

  /// <summary>
  /// The Short 2D series matches the Double 2D series, with short values.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern void CSeriesShort2D_AddSeriesPoint__SWIG_0(HandleRef jarg1, HandleRef pFirstInclusive, HandleRef pLastExclusive);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CSeriesShort2D_AddSeriesPoint__SWIG_1(HandleRef jarg1, HandleRef data);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CSeriesShort2D_AddSeriesPoints__SWIG_0(HandleRef jarg1, HandleRef data);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CSeriesShort2D_AddSeriesPoints__SWIG_1(HandleRef jarg1, HandleRef input);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CSeriesShort2D_ClearData__SWIG_0(HandleRef jarg1, bool fromIncrementalWrite);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CSeriesShort2D_ClearData__SWIG_1(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CSeriesShort2D_Equals(HandleRef jarg1, HandleRef value);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CSeriesShort2D_GetData(HandleRef jarg1, uint primaryAxisValueIndex, uint secondaryAxisValueIndex);

  [DllImport("GHSwigDllWrapper")]
  public static extern int CSeriesShort2D_GetDataType(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CSeriesShort2D_GetGlobalIndexOfMaximum(HandleRef jarg1, uint secondaryAxisValueIndex);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CSeriesShort2D_GetGlobalIndexOfMinimum__SWIG_0(HandleRef jarg1, uint secondaryAxisValueIndex);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CSeriesShort2D_GetGlobalIndexOfMinimum__SWIG_1(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CSeriesShort2D_GetGroup(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CSeriesShort2D_GetIndexOfMaximum(HandleRef jarg1, uint secondaryAxisValueIndex);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CSeriesShort2D_GetIndexOfMinimum__SWIG_0(HandleRef jarg1, uint secondaryAxisValueIndex);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CSeriesShort2D_GetIndexOfMinimum__SWIG_1(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern short CSeriesShort2D_GetMaximum(HandleRef jarg1, uint secondaryAxisValueIndex);

  [DllImport("GHSwigDllWrapper")]
  public static extern double CSeriesShort2D_GetMean(HandleRef jarg1, uint secondaryAxisValueIndex);

  [DllImport("GHSwigDllWrapper")]
  public static extern short CSeriesShort2D_GetMinimum(HandleRef jarg1, uint secondaryAxisValueIndex);

  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string CSeriesShort2D_GetName(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CSeriesShort2D_GetNumSecondaryAxisValues(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CSeriesShort2D_GetPointCount(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint CSeriesShort2D_GetPointCountAtIndexOfSecondaryAxisValue(HandleRef jarg1, uint indexOfSecondaryAxisValue);

  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string CSeriesShort2D_GetQuantityCode(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CSeriesShort2D_GetSeriesData(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CSeriesShort2D_GetSeriesDataAtIndexOfSecondaryAxisValue(HandleRef jarg1, uint indexOfSecondaryAxisValue);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CSeriesShort2D_GetSeriesDataAtSecondaryAxisValueDouble(HandleRef jarg1, double secondaryAxisValue);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CSeriesShort2D_GetSeriesDataAtSecondaryAxisValueString(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string secondaryAxisValue);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CSeriesShort2D_HasCachedData(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CSeriesShort2D_HasCachedDataAtIndexOfSecondaryAxisValue(HandleRef jarg1, uint indexOfSecondaryAxisValue);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CSeriesShort2D_HasCachedDataAtSecondaryAxisValueDouble(HandleRef jarg1, double secondaryAxisValue);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool CSeriesShort2D_HasCachedDataAtSecondaryAxisValueString(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string secondaryAxisValue);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr CSeriesShort2D_SWIGSmartPtrUpcast(IntPtr cPtr);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CSeriesShort2D_SetSeriesDataAtIndexOfSecondaryAxisValue(HandleRef jarg1, uint indexOfSecondaryAxisValue, HandleRef data);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CSeriesShort2D_SetSeriesDataWithTranspose__SWIG_0(HandleRef jarg1, HandleRef data);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CSeriesShort2D_SetSeriesDataWithTranspose__SWIG_1(HandleRef jarg1, HandleRef data, uint inputInnerMinIndexToTake, uint inputInnerMaxIndexToTake, uint inputOuterMinIndexToTake, uint inputOuterMaxIndexToTake);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CSeriesShort2D_SetSeriesData__SWIG_0(HandleRef jarg1, HandleRef input);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CSeriesShort2D_SetSeriesData__SWIG_1(HandleRef jarg1, HandleRef data);

  [DllImport("GHSwigDllWrapper")]
  public static extern void CSeriesShort2D_SetSeriesData__SWIG_2(HandleRef jarg1, HandleRef data, uint inputInnerMinIndexToTake, uint inputInnerMaxIndexToTake, uint inputOuterMinIndexToTake, uint inputOuterMaxIndexToTake);

  /// <summary>
  /// A free function mapping an int status code to text; it takes no handle.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string CStatusCodes_GetStatusString(int statusCode);

  /// <summary>
  /// A free function; the group number comes back as uint.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern uint GetGroupNumberFromFileName([MarshalAs(UnmanagedType.LPUTF8Str)] string filename);

  /// <summary>
  /// Property getters on Group are imported as functions with a _get suffix.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern uint Group_DataPointCount_get(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern double Group_TimeDomainSimulationLength_get(HandleRef jarg1);

  /// <summary>
  /// The IGroup entry points carry no element type in their names. Only this set has
  /// GetTotalNumPointsWrittenIncrementallyPerSeries and IsBeingWrittenIncrementally, and it has no
  /// Equals.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern void IGroup_AddOptionalVar(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string optVar);

  [DllImport("GHSwigDllWrapper")]
  public static extern void IGroup_AddOptionalVars(HandleRef jarg1, HandleRef optVars);

  [DllImport("GHSwigDllWrapper")]
  public static extern void IGroup_AddSeries__SWIG_0(HandleRef jarg1, HandleRef series, int nameCollisionBehaviour);

  [DllImport("GHSwigDllWrapper")]
  public static extern void IGroup_AddSeries__SWIG_1(HandleRef jarg1, HandleRef series);

  [DllImport("GHSwigDllWrapper")]
  public static extern void IGroup_ClearData__SWIG_0(HandleRef jarg1, bool fromIncrementalWrite);

  [DllImport("GHSwigDllWrapper")]
  public static extern void IGroup_ClearData__SWIG_1(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr IGroup_GetAllSeries__SWIG_0(HandleRef jarg1, bool excludeNull);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr IGroup_GetAllSeries__SWIG_1(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint IGroup_GetAxisCount(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint IGroup_GetAxisIndexForLabel__SWIG_0(HandleRef jarg1, int identifier, double label);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint IGroup_GetAxisIndexForLabel__SWIG_1(HandleRef jarg1, int identifier, [MarshalAs(UnmanagedType.LPUTF8Str)] string label);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint IGroup_GetAxisValueCount(HandleRef jarg1, int identifier);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr IGroup_GetAxis__SWIG_0(HandleRef jarg1, int identifier, bool throwIfNotFound);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr IGroup_GetAxis__SWIG_1(HandleRef jarg1, int identifier);

  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string IGroup_GetConfig(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern int IGroup_GetContent(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string IGroup_GetDataFileName(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string IGroup_GetDataFilePath(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string IGroup_GetDataSource(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern int IGroup_GetDataType(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr IGroup_GetDimensions(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr IGroup_GetFirstSeries__SWIG_0(HandleRef jarg1, bool excludeNull);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr IGroup_GetFirstSeries__SWIG_1(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint IGroup_GetHeadRec(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string IGroup_GetHeaderFileName(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string IGroup_GetHeaderFileNameWithoutExtension(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string IGroup_GetHeaderFilePath(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr IGroup_GetIntervalAxis__SWIG_0(HandleRef jarg1, int identifier, bool throwIfNotFound);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr IGroup_GetIntervalAxis__SWIG_1(HandleRef jarg1, int identifier);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr IGroup_GetLabelledStringAxis__SWIG_0(HandleRef jarg1, int identifier, bool throwIfNotFound);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr IGroup_GetLabelledStringAxis__SWIG_1(HandleRef jarg1, int identifier);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr IGroup_GetLabelledValueAxis__SWIG_0(HandleRef jarg1, int identifier, bool throwIfNotFound);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr IGroup_GetLabelledValueAxis__SWIG_1(HandleRef jarg1, int identifier);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr IGroup_GetMultipleSeries(HandleRef jarg1, HandleRef seriesNamesRequested);

  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string IGroup_GetName(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint IGroup_GetNumber(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr IGroup_GetOptionalVars(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string IGroup_GetOutputDirectory(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern int IGroup_GetOutputType(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern int IGroup_GetPersistedDataState(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern int IGroup_GetPersistedType(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint IGroup_GetPointCount(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint IGroup_GetReaderBufferSize(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint IGroup_GetSeriesCount(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint IGroup_GetSeriesIndex__SWIG_0(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string seriesNameRequested, int caseSensitivity);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint IGroup_GetSeriesIndex__SWIG_1(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string seriesNameRequested);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr IGroup_GetSeriesNames(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string IGroup_GetSeriesQuantityCode(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string seriesNameRequested);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr IGroup_GetSingleSeries(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string seriesNameRequested);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr IGroup_GetStringAxisLabels(HandleRef jarg1, int identifier);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint IGroup_GetTotalNumPointsWrittenIncrementallyPerSeries(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr IGroup_GetValueAxisLabels(HandleRef jarg1, int identifier);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint IGroup_GetWordLength(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool IGroup_HasCachedData(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool IGroup_HasSeriesWithName(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string seriesNameRequested, int caseSensitivity);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool IGroup_IsBeingWrittenIncrementally(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool IGroup_IsBinary(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper", EntryPoint="IGroup_IsFirstSeries")]
  private static extern bool IGroup_IsFirstSeries_native(HandleRef jarg1, out IntPtr series);

  /// <summary>
  /// Same contract as CGroupBaseDouble_IsFirstSeries: a zero pointer gives a null series, and the
  /// caller owns a non-null one.
  /// </summary>
  public static bool IGroup_IsFirstSeries(HandleRef jarg1, out ISeries series) {
    IntPtr seriesPtr;
    bool ret = IGroup_IsFirstSeries_native(jarg1, out seriesPtr);
    series = WrapSeriesDeleteOnDispose(seriesPtr);
    return ret;
  }

  [DllImport("GHSwigDllWrapper")]
  public static extern bool IGroup_IsLabelledAxis(HandleRef jarg1, int identifier);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool IGroup_IsPreview(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool IGroup_IsReadOnly(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool IGroup_IsReaderStreamOpen(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool IGroup_IsSerialised(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern void IGroup_RemoveSeries__SWIG_0(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string seriesName);

  [DllImport("GHSwigDllWrapper")]
  public static extern void IGroup_RemoveSeries__SWIG_1(HandleRef jarg1, HandleRef seriesNames);

  [DllImport("GHSwigDllWrapper")]
  public static extern void IGroup_SetOutputType(HandleRef jarg1, int outputType);

  [DllImport("GHSwigDllWrapper")]
  public static extern int IOutputSpecification_GetFileFormat(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string IOutputSpecification_GetPath(HandleRef jarg1);

  /// <summary>
  /// Unlike the concrete series, ISeries_ClearData has no overload without fromIncrementalWrite.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern void ISeries_ClearData(HandleRef jarg1, bool fromIncrementalWrite);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool ISeries_Equals(HandleRef jarg1, HandleRef value);

  /// <summary>
  /// ISeries always takes a secondaryAxisValueIndex, even for one-dimensional series.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr ISeries_GetData(HandleRef jarg1, uint pointIndex, uint secondaryAxisValueIndex);

  [DllImport("GHSwigDllWrapper")]
  public static extern int ISeries_GetDataType(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr ISeries_GetGroup(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint ISeries_GetIndexOfMaximum(HandleRef jarg1, uint secondaryAxisValueIndex);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint ISeries_GetIndexOfMinimum(HandleRef jarg1, uint secondaryAxisValueIndex);

  [DllImport("GHSwigDllWrapper")]
  public static extern double ISeries_GetMean(HandleRef jarg1, uint secondaryAxisValueIndex);

  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string ISeries_GetName(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint ISeries_GetPointCount(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string ISeries_GetQuantityCode(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool ISeries_HasCachedData(HandleRef jarg1);

  /// <summary>
  /// The axis type is an enum passed as int.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern int IndependentVariable_GetAxisType(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string IndependentVariable_GetName(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint IndependentVariable_GetNumberOfValues(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string IndependentVariable_GetSIUnit(HandleRef jarg1);

  /// <summary>
  /// Both value getters return raw pointers to native containers.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr IndependentVariable_GetValuesAsNumber(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr IndependentVariable_GetValuesAsString(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool IndependentVariable_HasNumericValues(HandleRef jarg1);

  /// <summary>
  /// Declares a variable by name and SI unit; data is added later with AppendData or at once with
  /// AddVariableWithData.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern void OutputGroup1D_Float32_AddVariable(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string variableName, [MarshalAs(UnmanagedType.LPUTF8Str)] string siUnit);

  [DllImport("GHSwigDllWrapper")]
  public static extern void OutputGroup1D_Float32_AddVariableWithData(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string variableName, [MarshalAs(UnmanagedType.LPUTF8Str)] string siUnit, HandleRef data);

  /// <summary>
  /// The variable is chosen by name, so it must already have been added.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern void OutputGroup1D_Float32_AppendData(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string variableName, HandleRef data);

  /// <summary>
  /// Converts a raw OutputGroup1D_Float32 pointer to its OutputGroup base pointer; the result can
  /// differ in value from cPtr.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr OutputGroup1D_Float32_SWIGUpcast(IntPtr cPtr);

  [DllImport("GHSwigDllWrapper")]
  public static extern void OutputGroup1D_Float64_AddVariable(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string variableName, [MarshalAs(UnmanagedType.LPUTF8Str)] string siUnit);

  [DllImport("GHSwigDllWrapper")]
  public static extern void OutputGroup1D_Float64_AddVariableWithData(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string variableName, [MarshalAs(UnmanagedType.LPUTF8Str)] string siUnit, HandleRef data);

  [DllImport("GHSwigDllWrapper")]
  public static extern void OutputGroup1D_Float64_AppendData(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string variableName, HandleRef data);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr OutputGroup1D_Float64_SWIGUpcast(IntPtr cPtr);

  [DllImport("GHSwigDllWrapper")]
  public static extern void OutputGroup1D_Int32_AddVariable(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string variableName, [MarshalAs(UnmanagedType.LPUTF8Str)] string siUnit);

  [DllImport("GHSwigDllWrapper")]
  public static extern void OutputGroup1D_Int32_AddVariableWithData(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string variableName, [MarshalAs(UnmanagedType.LPUTF8Str)] string siUnit, HandleRef data);

  [DllImport("GHSwigDllWrapper")]
  public static extern void OutputGroup1D_Int32_AppendData(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string variableName, HandleRef data);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr OutputGroup1D_Int32_SWIGUpcast(IntPtr cPtr);

  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string OutputGroup_GetDataFilePath(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string OutputGroup_GetDataSource(HandleRef jarg1);

  /// <summary>
  /// The file format is an enum returned as int.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern int OutputGroup_GetFileFormat(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string OutputGroup_GetGroupConfig(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string OutputGroup_GetGroupName(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool OutputGroup_GetHeaderFileStatsEnabled(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint OutputGroup_GetNumberOfVariables(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string OutputGroup_GetPath(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool OutputGroup_GetTEFileCreationEnabled(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern int OutputGroup_GetVariableDataFormat(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr OutputGroup_SWIGUpcast(IntPtr cPtr);

  /// <summary>
  /// The setters take a plain bool with no return value; any failure is reported through the
  /// callback.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern void OutputGroup_SetHeaderFileStatsEnabled(HandleRef jarg1, bool headerFileStatsEnabled);

  [DllImport("GHSwigDllWrapper")]
  public static extern void OutputGroup_SetTEFileCreationEnabled(HandleRef jarg1, bool teFileCreationEnabled);

  /// <summary>
  /// The ResultsApi settings take no handle, so they are not tied to any managed object's lifetime;
  /// every caller in the process reads and writes the same native settings.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern bool ResultsApi_CacheSettings_GetBufferedReadEnabled();

  [DllImport("GHSwigDllWrapper")]
  public static extern int ResultsApi_CacheSettings_GetDataTypeForReading();

  [DllImport("GHSwigDllWrapper")]
  public static extern bool ResultsApi_CacheSettings_GetRunCachingEnabled();

  [DllImport("GHSwigDllWrapper")]
  public static extern void ResultsApi_CacheSettings_SetBufferedReadEnabled(bool bufferedReadEnabled);

  /// <summary>
  /// dataTypeSpecifier is an enum passed as int.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern void ResultsApi_CacheSettings_SetDataTypeForReading(int dataTypeSpecifier);

  [DllImport("GHSwigDllWrapper")]
  public static extern void ResultsApi_CacheSettings_SetRunCachingEnabled(bool runCachingEnabled);

  [DllImport("GHSwigDllWrapper")]
  public static extern void ResultsApi_ClearRuns();

  [DllImport("GHSwigDllWrapper")]
  public static extern uint ResultsApi_GetCachedRunsCount();

  /// <summary>
  /// Looks a run up by directory and name; the result is a raw pointer.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr ResultsApi_GetRun([MarshalAs(UnmanagedType.LPUTF8Str)] string directory, [MarshalAs(UnmanagedType.LPUTF8Str)] string runName);

  /// <summary>
  /// _0 takes searchScope as an int enum; _1 omits it. The pattern is passed as UTF-8 text.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr ResultsApi_GetRunsMatchingNameRegex__SWIG_0([MarshalAs(UnmanagedType.LPUTF8Str)] string rootDirectory, [MarshalAs(UnmanagedType.LPUTF8Str)] string runNameRegexPattern, int searchScope);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr ResultsApi_GetRunsMatchingNameRegex__SWIG_1([MarshalAs(UnmanagedType.LPUTF8Str)] string rootDirectory, [MarshalAs(UnmanagedType.LPUTF8Str)] string runNameRegexPattern);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr ResultsApi_GetRunsMatchingName__SWIG_0([MarshalAs(UnmanagedType.LPUTF8Str)] string rootDirectory, [MarshalAs(UnmanagedType.LPUTF8Str)] string runName, int searchScope);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr ResultsApi_GetRunsMatchingName__SWIG_1([MarshalAs(UnmanagedType.LPUTF8Str)] string rootDirectory, [MarshalAs(UnmanagedType.LPUTF8Str)] string runName);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr ResultsApi_GetRuns__SWIG_0([MarshalAs(UnmanagedType.LPUTF8Str)] string rootDirectory, int searchScope);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr ResultsApi_GetRuns__SWIG_1([MarshalAs(UnmanagedType.LPUTF8Str)] string rootDirectory);

  /// <summary>
  /// The filters are enums exchanged as int.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern int ResultsApi_SearchSettings_GetCalculationTypeFilter();

  [DllImport("GHSwigDllWrapper")]
  public static extern int ResultsApi_SearchSettings_GetCompletionStateFilter();

  [DllImport("GHSwigDllWrapper")]
  public static extern bool ResultsApi_SearchSettings_GetIncludeUnsupportedCalculations();

  [DllImport("GHSwigDllWrapper")]
  public static extern bool ResultsApi_SearchSettings_GetReturnFirstVariableMatch();

  [DllImport("GHSwigDllWrapper")]
  public static extern int ResultsApi_SearchSettings_GetRunNameCaseSensitivity();

  [DllImport("GHSwigDllWrapper")]
  public static extern void ResultsApi_SearchSettings_SetCalculationTypeFilter(int calculationTypeFilter);

  [DllImport("GHSwigDllWrapper")]
  public static extern void ResultsApi_SearchSettings_SetCompletionStateFilter(int completionStateFilter);

  [DllImport("GHSwigDllWrapper")]
  public static extern void ResultsApi_SearchSettings_SetIncludeUnsupportedCalculations(bool includeUnsupportedCalculations);

  [DllImport("GHSwigDllWrapper")]
  public static extern void ResultsApi_SearchSettings_SetReturnFirstVariableMatch(bool returnFirstVariableMatch);

  [DllImport("GHSwigDllWrapper")]
  public static extern void ResultsApi_SearchSettings_SetRunNameCaseSensitivity(int runNameCaseSensitivity);

  /// <summary>
  /// overwriteBehaviour is an enum passed as int; _1 omits it. The bool reports the native result.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern bool ResultsApi_WriteOutput__SWIG_0(HandleRef outputSpec, int overwriteBehaviour);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool ResultsApi_WriteOutput__SWIG_1(HandleRef outputSpec);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool Run_ContainsVariable1D(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string variableName);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool Run_ContainsVariable2D(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string variableName);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint Run_GetCachedVariablesCount(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string Run_GetCalculationDescriptiveName(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern int Run_GetCalculationType(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern int Run_GetCompletionState(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string Run_GetDirectory(HandleRef jarg1);

  /// <summary>
  /// The duration is returned in seconds as a double.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern double Run_GetExecutionDurationSeconds(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr Run_GetGroup(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string groupName);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr Run_GetGroupNames(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr Run_GetGroups(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string Run_GetMessageFileContent(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string Run_GetName(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string Run_GetTerminationFileContent(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string Run_GetTerminationFilePath(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string Run_GetTimestamp(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr Run_GetVariable(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string variableName);

  /// <summary>
  /// Takes the group name as a second string to pick one output group when the variable name alone
  /// is not enough.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr Run_GetVariable1DFromSpecificOutputGroup_Float32(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string variableName, [MarshalAs(UnmanagedType.LPUTF8Str)] string specificGroupName);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr Run_GetVariable1DFromSpecificOutputGroup_Float64(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string variableName, [MarshalAs(UnmanagedType.LPUTF8Str)] string specificGroupName);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr Run_GetVariable1DFromSpecificOutputGroup_Int32(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string variableName, [MarshalAs(UnmanagedType.LPUTF8Str)] string specificGroupName);

  /// <summary>
  /// _0 finds the variable by name; _1 takes a variable handle instead.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr Run_GetVariable1D_Float32__SWIG_0(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string variableName);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr Run_GetVariable1D_Float32__SWIG_1(HandleRef jarg1, HandleRef variable);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr Run_GetVariable1D_Float64__SWIG_0(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string variableName);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr Run_GetVariable1D_Float64__SWIG_1(HandleRef jarg1, HandleRef variable);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr Run_GetVariable1D_Int32__SWIG_0(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string variableName);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr Run_GetVariable1D_Int32__SWIG_1(HandleRef jarg1, HandleRef variable);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr Run_GetVariable2DFromSpecificOutputGroup_Float32(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string variableName, [MarshalAs(UnmanagedType.LPUTF8Str)] string specificGroupName);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr Run_GetVariable2DFromSpecificOutputGroup_Float64(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string variableName, [MarshalAs(UnmanagedType.LPUTF8Str)] string specificGroupName);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr Run_GetVariable2DFromSpecificOutputGroup_Int32(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string variableName, [MarshalAs(UnmanagedType.LPUTF8Str)] string specificGroupName);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr Run_GetVariable2D_Float32__SWIG_0(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string variableName);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr Run_GetVariable2D_Float32__SWIG_1(HandleRef jarg1, HandleRef variable);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr Run_GetVariable2D_Float64__SWIG_0(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string variableName);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr Run_GetVariable2D_Float64__SWIG_1(HandleRef jarg1, HandleRef variable);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr Run_GetVariable2D_Int32__SWIG_0(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string variableName);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr Run_GetVariable2D_Int32__SWIG_1(HandleRef jarg1, HandleRef variable);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr Run_GetVariableFromSpecificOutputGroup(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string variableName, [MarshalAs(UnmanagedType.LPUTF8Str)] string specificGroupName);

  /// <summary>
  /// removeDuplicates is passed through; _1 omits it.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr Run_GetVariableNames__SWIG_0(HandleRef jarg1, bool removeDuplicates);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr Run_GetVariableNames__SWIG_1(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string Run_GetVerificationFileContent(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool Run_HasFinished(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool Run_IsCalculationTypeSupported(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool Run_IsPostProcessingCalculation(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool Run_IsSupportingCalculation(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool Run_IsTurbineSimulation(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string Run_MESSAGE_FILE_EXTENSION_get();

  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string Run_TERMINATION_FILE_EXTENSION_get();

  /// <summary>
  /// Each unload variant returns a bool from the native side. The "ButRetainCachedData" forms are
  /// separate entry points.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern bool Run_UnloadVariable(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string variableName);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool Run_UnloadVariableButRetainCachedData(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string variableName);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool Run_UnloadVariableFromSpecificGroup(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string variableName, [MarshalAs(UnmanagedType.LPUTF8Str)] string specificGroupName);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool Run_UnloadVariableFromSpecificGroupButRetainCachedData(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string variableName, [MarshalAs(UnmanagedType.LPUTF8Str)] string specificGroupName);

  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string Run_VERIFICATION_FILE_EXTENSION_get();

  [DllImport("GHSwigDllWrapper")]
  public static extern bool Run_WasSuccessful(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool Run_WasUnsuccessful(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr RunsIteratorRegex_SWIGUpcast(IntPtr cPtr);

  /// <summary>
  /// Returns the next run as a raw pointer; the iterator handle keeps its position on the native
  /// side.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr RunsIterator_GetNextRun(HandleRef jarg1);

  /// <summary>
  /// Returns a raw pointer to the variable's data container.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr Variable1D_Float32_GetData(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr Variable1D_Float32_GetIndependentVariable(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern float Variable1D_Float32_GetMaximum(HandleRef jarg1);

  /// <summary>
  /// Takes the name of a second variable to read alongside this one.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern float Variable1D_Float32_GetMaximumContemporaneous(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string contemporaneousVariableName);

  /// <summary>
  /// The mean is a double even for Float32 data.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern double Variable1D_Float32_GetMean(HandleRef jarg1);

  /// <summary>
  /// Minimum and maximum come back together through one raw container pointer.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr Variable1D_Float32_GetMinAndMax(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern float Variable1D_Float32_GetMinimum(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern float Variable1D_Float32_GetMinimumContemporaneous(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string contemporaneousVariableName);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool Variable1D_Float32_IndependentVariableHasNumericValues(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr Variable1D_Float32_SWIGSmartPtrUpcast(IntPtr cPtr);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr Variable1D_Float64_GetData(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr Variable1D_Float64_GetIndependentVariable(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern double Variable1D_Float64_GetMaximum(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern double Variable1D_Float64_GetMaximumContemporaneous(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string contemporaneousVariableName);

  [DllImport("GHSwigDllWrapper")]
  public static extern double Variable1D_Float64_GetMean(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr Variable1D_Float64_GetMinAndMax(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern double Variable1D_Float64_GetMinimum(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern double Variable1D_Float64_GetMinimumContemporaneous(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string contemporaneousVariableName);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool Variable1D_Float64_IndependentVariableHasNumericValues(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr Variable1D_Float64_SWIGSmartPtrUpcast(IntPtr cPtr);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr Variable1D_Int32_GetData(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr Variable1D_Int32_GetIndependentVariable(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern int Variable1D_Int32_GetMaximum(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern int Variable1D_Int32_GetMaximumContemporaneous(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string contemporaneousVariableName);

  [DllImport("GHSwigDllWrapper")]
  public static extern double Variable1D_Int32_GetMean(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr Variable1D_Int32_GetMinAndMax(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern int Variable1D_Int32_GetMinimum(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern int Variable1D_Int32_GetMinimumContemporaneous(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string contemporaneousVariableName);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool Variable1D_Int32_IndependentVariableHasNumericValues(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr Variable1D_Int32_SWIGSmartPtrUpcast(IntPtr cPtr);

  /// <summary>
  /// Data is selected either by unsigned index or by value. Values come in double and string forms
  /// with separate entry points.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr Variable2D_Float32_GetDataAtIndex(HandleRef jarg1, uint secondaryIndependentVariableIndex);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr Variable2D_Float32_GetDataAtValue__SWIG_0(HandleRef jarg1, double secondaryIndependentVariableValue);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr Variable2D_Float32_GetDataAtValue__SWIG_1(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string secondaryIndependentVariableValue);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr Variable2D_Float32_GetDataForAllIndependentVariableValues(HandleRef jarg1);

  /// <summary>
  /// _0 looks the independent variable up by name; _1 by an int id.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr Variable2D_Float32_GetIndependentVariable__SWIG_0(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string independentVariableName);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr Variable2D_Float32_GetIndependentVariable__SWIG_1(HandleRef jarg1, int independentVariableId);

  [DllImport("GHSwigDllWrapper")]
  public static extern float Variable2D_Float32_GetMaximumAtIndex(HandleRef jarg1, uint secondaryIndependentVariableIndex);

  [DllImport("GHSwigDllWrapper")]
  public static extern float Variable2D_Float32_GetMaximumAtValue__SWIG_0(HandleRef jarg1, double secondaryIndependentVariableValue);

  [DllImport("GHSwigDllWrapper")]
  public static extern float Variable2D_Float32_GetMaximumAtValue__SWIG_1(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string secondaryIndependentVariableValue);

  [DllImport("GHSwigDllWrapper")]
  public static extern float Variable2D_Float32_GetMaximumContemporaneousAtIndex(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string contemporaneousVariableName, uint secondaryIndependentVariableIndex);

  /// <summary>
  /// The suffix order here is the reverse of GetMaximumAtValue: _0 takes the secondary value as a
  /// string and _1 as a double. A suffix number carries no meaning across families.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern float Variable2D_Float32_GetMaximumContemporaneousAtValue__SWIG_0(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string contemporaneousVariableName, [MarshalAs(UnmanagedType.LPUTF8Str)] string secondaryIndependentVariableValue);

  [DllImport("GHSwigDllWrapper")]
  public static extern float Variable2D_Float32_GetMaximumContemporaneousAtValue__SWIG_1(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string contemporaneousVariableName, double secondaryIndependentVariableValue);

  /// <summary>
  /// The mean is a double even for Float32 data.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern double Variable2D_Float32_GetMeanAtIndex(HandleRef jarg1, uint secondaryIndependentVariableIndex);

  [DllImport("GHSwigDllWrapper")]
  public static extern double Variable2D_Float32_GetMeanAtValue__SWIG_0(HandleRef jarg1, double secondaryIndependentVariableValue);

  [DllImport("GHSwigDllWrapper")]
  public static extern double Variable2D_Float32_GetMeanAtValue__SWIG_1(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string secondaryIndependentVariableValue);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr Variable2D_Float32_GetMinAndMaxAtValue__SWIG_0(HandleRef jarg1, double secondaryIndependentVariableValue);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr Variable2D_Float32_GetMinAndMaxAtValue__SWIG_1(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string secondaryIndependentVariableValue);

  [DllImport("GHSwigDllWrapper")]
  public static extern float Variable2D_Float32_GetMinimumAtIndex(HandleRef jarg1, uint secondaryIndependentVariableIndex);

  [DllImport("GHSwigDllWrapper")]
  public static extern float Variable2D_Float32_GetMinimumAtValue__SWIG_0(HandleRef jarg1, double secondaryIndependentVariableValue);

  [DllImport("GHSwigDllWrapper")]
  public static extern float Variable2D_Float32_GetMinimumAtValue__SWIG_1(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string secondaryIndependentVariableValue);

  [DllImport("GHSwigDllWrapper")]
  public static extern float Variable2D_Float32_GetMinimumContemporaneousAtIndex(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string contemporaneousVariableName, uint secondaryIndependentVariableIndex);

  /// <summary>
  /// Same reversed order as GetMaximumContemporaneousAtValue: _0 is the string form, _1 the double
  /// form.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern float Variable2D_Float32_GetMinimumContemporaneousAtValue__SWIG_0(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string contemporaneousVariableName, [MarshalAs(UnmanagedType.LPUTF8Str)] string secondaryIndependentVariableValue);

  [DllImport("GHSwigDllWrapper")]
  public static extern float Variable2D_Float32_GetMinimumContemporaneousAtValue__SWIG_1(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string contemporaneousVariableName, double secondaryIndependentVariableValue);

  /// <summary>
  /// Takes the id of the independent variable to test.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern bool Variable2D_Float32_IndependentVariableHasNumericValues(HandleRef jarg1, int independentVariableId);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr Variable2D_Float32_SWIGSmartPtrUpcast(IntPtr cPtr);

  /// <summary>
  /// The Float64 2D variable matches the Float32 one, with double results.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr Variable2D_Float64_GetDataAtIndex(HandleRef jarg1, uint secondaryIndependentVariableIndex);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr Variable2D_Float64_GetDataAtValue__SWIG_0(HandleRef jarg1, double secondaryIndependentVariableValue);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr Variable2D_Float64_GetDataAtValue__SWIG_1(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string secondaryIndependentVariableValue);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr Variable2D_Float64_GetDataForAllIndependentVariableValues(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr Variable2D_Float64_GetIndependentVariable__SWIG_0(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string independentVariableName);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr Variable2D_Float64_GetIndependentVariable__SWIG_1(HandleRef jarg1, int independentVariableId);

  [DllImport("GHSwigDllWrapper")]
  public static extern double Variable2D_Float64_GetMaximumAtIndex(HandleRef jarg1, uint secondaryIndependentVariableIndex);

  [DllImport("GHSwigDllWrapper")]
  public static extern double Variable2D_Float64_GetMaximumAtValue__SWIG_0(HandleRef jarg1, double secondaryIndependentVariableValue);

  [DllImport("GHSwigDllWrapper")]
  public static extern double Variable2D_Float64_GetMaximumAtValue__SWIG_1(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string secondaryIndependentVariableValue);

  [DllImport("GHSwigDllWrapper")]
  public static extern double Variable2D_Float64_GetMaximumContemporaneousAtIndex(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string contemporaneousVariableName, uint secondaryIndependentVariableIndex);

  [DllImport("GHSwigDllWrapper")]
  public static extern double Variable2D_Float64_GetMaximumContemporaneousAtValue__SWIG_0(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string contemporaneousVariableName, [MarshalAs(UnmanagedType.LPUTF8Str)] string secondaryIndependentVariableValue);

  [DllImport("GHSwigDllWrapper")]
  public static extern double Variable2D_Float64_GetMaximumContemporaneousAtValue__SWIG_1(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string contemporaneousVariableName, double secondaryIndependentVariableValue);

  [DllImport("GHSwigDllWrapper")]
  public static extern double Variable2D_Float64_GetMeanAtIndex(HandleRef jarg1, uint secondaryIndependentVariableIndex);

  [DllImport("GHSwigDllWrapper")]
  public static extern double Variable2D_Float64_GetMeanAtValue__SWIG_0(HandleRef jarg1, double secondaryIndependentVariableValue);

  [DllImport("GHSwigDllWrapper")]
  public static extern double Variable2D_Float64_GetMeanAtValue__SWIG_1(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string secondaryIndependentVariableValue);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr Variable2D_Float64_GetMinAndMaxAtValue__SWIG_0(HandleRef jarg1, double secondaryIndependentVariableValue);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr Variable2D_Float64_GetMinAndMaxAtValue__SWIG_1(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string secondaryIndependentVariableValue);

  [DllImport("GHSwigDllWrapper")]
  public static extern double Variable2D_Float64_GetMinimumAtIndex(HandleRef jarg1, uint secondaryIndependentVariableIndex);

  [DllImport("GHSwigDllWrapper")]
  public static extern double Variable2D_Float64_GetMinimumAtValue__SWIG_0(HandleRef jarg1, double secondaryIndependentVariableValue);

  [DllImport("GHSwigDllWrapper")]
  public static extern double Variable2D_Float64_GetMinimumAtValue__SWIG_1(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string secondaryIndependentVariableValue);

  [DllImport("GHSwigDllWrapper")]
  public static extern double Variable2D_Float64_GetMinimumContemporaneousAtIndex(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string contemporaneousVariableName, uint secondaryIndependentVariableIndex);

  [DllImport("GHSwigDllWrapper")]
  public static extern double Variable2D_Float64_GetMinimumContemporaneousAtValue__SWIG_0(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string contemporaneousVariableName, [MarshalAs(UnmanagedType.LPUTF8Str)] string secondaryIndependentVariableValue);

  [DllImport("GHSwigDllWrapper")]
  public static extern double Variable2D_Float64_GetMinimumContemporaneousAtValue__SWIG_1(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string contemporaneousVariableName, double secondaryIndependentVariableValue);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool Variable2D_Float64_IndependentVariableHasNumericValues(HandleRef jarg1, int independentVariableId);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr Variable2D_Float64_SWIGSmartPtrUpcast(IntPtr cPtr);

  /// <summary>
  /// The Int32 2D variable matches the Float32 one, with int results; means stay double.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr Variable2D_Int32_GetDataAtIndex(HandleRef jarg1, uint secondaryIndependentVariableIndex);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr Variable2D_Int32_GetDataAtValue__SWIG_0(HandleRef jarg1, double secondaryIndependentVariableValue);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr Variable2D_Int32_GetDataAtValue__SWIG_1(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string secondaryIndependentVariableValue);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr Variable2D_Int32_GetDataForAllIndependentVariableValues(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr Variable2D_Int32_GetIndependentVariable__SWIG_0(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string independentVariableName);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr Variable2D_Int32_GetIndependentVariable__SWIG_1(HandleRef jarg1, int independentVariableId);

  [DllImport("GHSwigDllWrapper")]
  public static extern int Variable2D_Int32_GetMaximumAtIndex(HandleRef jarg1, uint secondaryIndependentVariableIndex);

  [DllImport("GHSwigDllWrapper")]
  public static extern int Variable2D_Int32_GetMaximumAtValue__SWIG_0(HandleRef jarg1, double secondaryIndependentVariableValue);

  [DllImport("GHSwigDllWrapper")]
  public static extern int Variable2D_Int32_GetMaximumAtValue__SWIG_1(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string secondaryIndependentVariableValue);

  [DllImport("GHSwigDllWrapper")]
  public static extern int Variable2D_Int32_GetMaximumContemporaneousAtIndex(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string contemporaneousVariableName, uint secondaryIndependentVariableIndex);

  [DllImport("GHSwigDllWrapper")]
  public static extern int Variable2D_Int32_GetMaximumContemporaneousAtValue__SWIG_0(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string contemporaneousVariableName, [MarshalAs(UnmanagedType.LPUTF8Str)] string secondaryIndependentVariableValue);

  [DllImport("GHSwigDllWrapper")]
  public static extern int Variable2D_Int32_GetMaximumContemporaneousAtValue__SWIG_1(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string contemporaneousVariableName, double secondaryIndependentVariableValue);

  [DllImport("GHSwigDllWrapper")]
  public static extern double Variable2D_Int32_GetMeanAtIndex(HandleRef jarg1, uint secondaryIndependentVariableIndex);

  [DllImport("GHSwigDllWrapper")]
  public static extern double Variable2D_Int32_GetMeanAtValue__SWIG_0(HandleRef jarg1, double secondaryIndependentVariableValue);

  [DllImport("GHSwigDllWrapper")]
  public static extern double Variable2D_Int32_GetMeanAtValue__SWIG_1(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string secondaryIndependentVariableValue);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr Variable2D_Int32_GetMinAndMaxAtValue__SWIG_0(HandleRef jarg1, double secondaryIndependentVariableValue);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr Variable2D_Int32_GetMinAndMaxAtValue__SWIG_1(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string secondaryIndependentVariableValue);

  [DllImport("GHSwigDllWrapper")]
  public static extern int Variable2D_Int32_GetMinimumAtIndex(HandleRef jarg1, uint secondaryIndependentVariableIndex);

  [DllImport("GHSwigDllWrapper")]
  public static extern int Variable2D_Int32_GetMinimumAtValue__SWIG_0(HandleRef jarg1, double secondaryIndependentVariableValue);

  [DllImport("GHSwigDllWrapper")]
  public static extern int Variable2D_Int32_GetMinimumAtValue__SWIG_1(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string secondaryIndependentVariableValue);

  [DllImport("GHSwigDllWrapper")]
  public static extern int Variable2D_Int32_GetMinimumContemporaneousAtIndex(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string contemporaneousVariableName, uint secondaryIndependentVariableIndex);

  [DllImport("GHSwigDllWrapper")]
  public static extern int Variable2D_Int32_GetMinimumContemporaneousAtValue__SWIG_0(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string contemporaneousVariableName, [MarshalAs(UnmanagedType.LPUTF8Str)] string secondaryIndependentVariableValue);

  [DllImport("GHSwigDllWrapper")]
  public static extern int Variable2D_Int32_GetMinimumContemporaneousAtValue__SWIG_1(HandleRef jarg1, [MarshalAs(UnmanagedType.LPUTF8Str)] string contemporaneousVariableName, double secondaryIndependentVariableValue);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool Variable2D_Int32_IndependentVariableHasNumericValues(HandleRef jarg1, int independentVariableId);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr Variable2D_Int32_SWIGSmartPtrUpcast(IntPtr cPtr);

  /// <summary>
  /// The data format and data type come back as separate int enums.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern int Variable_GetDataFormat(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint Variable_GetDataPointCount(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern int Variable_GetDataType(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr Variable_GetIndependentVariables(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string Variable_GetLastStatusMessage(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string Variable_GetName(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint Variable_GetNumberOfIndependentVariables(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string Variable_GetParentGroupHeaderFileFullPath(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string Variable_GetParentGroupName(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint Variable_GetParentGroupNumber(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string Variable_GetQuantityCode(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string Variable_GetSIUnit(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern double Variable_GetTimeDomainSimulationLength(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool Variable_HasStatusMessage(HandleRef jarg1);

  /// <summary>
  /// The index is a signed int while size returns uint. Valid indices run from 0 to size - 1, so a
  /// size of 3 allows 0, 1 and 2.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern double VectorOfDouble_getitem(HandleRef jarg1, int index);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint VectorOfDouble_size(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern float VectorOfFloat_getitem(HandleRef jarg1, int index);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint VectorOfFloat_size(HandleRef jarg1);

  /// <summary>
  /// Handles passed to Add, Insert and setitem are kept alive only for the call.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern void VectorOfGroup_Add(HandleRef jarg1, HandleRef x);

  [DllImport("GHSwigDllWrapper")]
  public static extern void VectorOfGroup_AddRange(HandleRef jarg1, HandleRef values);

  [DllImport("GHSwigDllWrapper")]
  public static extern void VectorOfGroup_Clear(HandleRef jarg1);

  /// <summary>
  /// index and count are signed ints; GetRange returns a new native vector as a raw pointer.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr VectorOfGroup_GetRange(HandleRef jarg1, int index, int count);

  [DllImport("GHSwigDllWrapper")]
  public static extern void VectorOfGroup_Insert(HandleRef jarg1, int index, HandleRef x);

  [DllImport("GHSwigDllWrapper")]
  public static extern void VectorOfGroup_InsertRange(HandleRef jarg1, int index, HandleRef values);

  [DllImport("GHSwigDllWrapper")]
  public static extern void VectorOfGroup_RemoveAt(HandleRef jarg1, int index);

  [DllImport("GHSwigDllWrapper")]
  public static extern void VectorOfGroup_RemoveRange(HandleRef jarg1, int index, int count);

  /// <summary>
  /// Static: it takes the value to repeat instead of a vector handle, and returns a new native
  /// vector.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr VectorOfGroup_Repeat(HandleRef value, int count);

  /// <summary>
  /// _0 reverses the whole vector; _1 only count elements starting at index.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern void VectorOfGroup_Reverse__SWIG_0(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern void VectorOfGroup_Reverse__SWIG_1(HandleRef jarg1, int index, int count);

  [DllImport("GHSwigDllWrapper")]
  public static extern void VectorOfGroup_SetRange(HandleRef jarg1, int index, HandleRef values);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint VectorOfGroup_capacity(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool VectorOfGroup_empty(HandleRef jarg1);

  /// <summary>
  /// getitem and getitemcopy are separate entry points; both return raw pointers.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr VectorOfGroup_getitem(HandleRef jarg1, int index);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr VectorOfGroup_getitemcopy(HandleRef jarg1, int index);

  /// <summary>
  /// n is unsigned, while the constructors take capacity as a signed int.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern void VectorOfGroup_reserve(HandleRef jarg1, uint n);

  [DllImport("GHSwigDllWrapper")]
  public static extern void VectorOfGroup_setitem(HandleRef jarg1, int index, HandleRef val);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint VectorOfGroup_size(HandleRef jarg1);

  /// <summary>
  /// VectorOfIndependentVariable has the same member set as VectorOfGroup.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern void VectorOfIndependentVariable_Add(HandleRef jarg1, HandleRef x);

  [DllImport("GHSwigDllWrapper")]
  public static extern void VectorOfIndependentVariable_AddRange(HandleRef jarg1, HandleRef values);

  [DllImport("GHSwigDllWrapper")]
  public static extern void VectorOfIndependentVariable_Clear(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr VectorOfIndependentVariable_GetRange(HandleRef jarg1, int index, int count);

  [DllImport("GHSwigDllWrapper")]
  public static extern void VectorOfIndependentVariable_Insert(HandleRef jarg1, int index, HandleRef x);

  [DllImport("GHSwigDllWrapper")]
  public static extern void VectorOfIndependentVariable_InsertRange(HandleRef jarg1, int index, HandleRef values);

  [DllImport("GHSwigDllWrapper")]
  public static extern void VectorOfIndependentVariable_RemoveAt(HandleRef jarg1, int index);

  [DllImport("GHSwigDllWrapper")]
  public static extern void VectorOfIndependentVariable_RemoveRange(HandleRef jarg1, int index, int count);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr VectorOfIndependentVariable_Repeat(HandleRef value, int count);

  [DllImport("GHSwigDllWrapper")]
  public static extern void VectorOfIndependentVariable_Reverse__SWIG_0(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern void VectorOfIndependentVariable_Reverse__SWIG_1(HandleRef jarg1, int index, int count);

  [DllImport("GHSwigDllWrapper")]
  public static extern void VectorOfIndependentVariable_SetRange(HandleRef jarg1, int index, HandleRef values);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint VectorOfIndependentVariable_capacity(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool VectorOfIndependentVariable_empty(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr VectorOfIndependentVariable_getitem(HandleRef jarg1, int index);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr VectorOfIndependentVariable_getitemcopy(HandleRef jarg1, int index);

  [DllImport("GHSwigDllWrapper")]
  public static extern void VectorOfIndependentVariable_reserve(HandleRef jarg1, uint n);

  [DllImport("GHSwigDllWrapper")]
  public static extern void VectorOfIndependentVariable_setitem(HandleRef jarg1, int index, HandleRef val);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint VectorOfIndependentVariable_size(HandleRef jarg1);

  /// <summary>
  /// Only item access and size are imported for VectorOfInt.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern int VectorOfInt_getitem(HandleRef jarg1, int index);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint VectorOfInt_size(HandleRef jarg1);

  /// <summary>
  /// Only item access and size are imported; the run comes back as a raw pointer.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr VectorOfRun_getitem(HandleRef jarg1, int index);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint VectorOfRun_size(HandleRef jarg1);

  /// <summary>
  /// Items come back as managed strings copied from UTF-8.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  [return: MarshalAs(UnmanagedType.LPUTF8Str)]
  public static extern string VectorOfString_getitem(HandleRef jarg1, int index);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint VectorOfString_size(HandleRef jarg1);

  /// <summary>
  /// VectorOfVariable has the same member set as VectorOfGroup.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern void VectorOfVariable_Add(HandleRef jarg1, HandleRef x);

  [DllImport("GHSwigDllWrapper")]
  public static extern void VectorOfVariable_AddRange(HandleRef jarg1, HandleRef values);

  [DllImport("GHSwigDllWrapper")]
  public static extern void VectorOfVariable_Clear(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr VectorOfVariable_GetRange(HandleRef jarg1, int index, int count);

  [DllImport("GHSwigDllWrapper")]
  public static extern void VectorOfVariable_Insert(HandleRef jarg1, int index, HandleRef x);

  [DllImport("GHSwigDllWrapper")]
  public static extern void VectorOfVariable_InsertRange(HandleRef jarg1, int index, HandleRef values);

  [DllImport("GHSwigDllWrapper")]
  public static extern void VectorOfVariable_RemoveAt(HandleRef jarg1, int index);

  [DllImport("GHSwigDllWrapper")]
  public static extern void VectorOfVariable_RemoveRange(HandleRef jarg1, int index, int count);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr VectorOfVariable_Repeat(HandleRef value, int count);

  [DllImport("GHSwigDllWrapper")]
  public static extern void VectorOfVariable_Reverse__SWIG_0(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern void VectorOfVariable_Reverse__SWIG_1(HandleRef jarg1, int index, int count);

  [DllImport("GHSwigDllWrapper")]
  public static extern void VectorOfVariable_SetRange(HandleRef jarg1, int index, HandleRef values);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint VectorOfVariable_capacity(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool VectorOfVariable_empty(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr VectorOfVariable_getitem(HandleRef jarg1, int index);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr VectorOfVariable_getitemcopy(HandleRef jarg1, int index);

  [DllImport("GHSwigDllWrapper")]
  public static extern void VectorOfVariable_reserve(HandleRef jarg1, uint n);

  [DllImport("GHSwigDllWrapper")]
  public static extern void VectorOfVariable_setitem(HandleRef jarg1, int index, HandleRef val);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint VectorOfVariable_size(HandleRef jarg1);

  /// <summary>
  /// The nested vector types share the VectorOfGroup member set; items are themselves vectors
  /// returned as raw pointers.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern void VectorOfVectorOfDouble_Add(HandleRef jarg1, HandleRef x);

  [DllImport("GHSwigDllWrapper")]
  public static extern void VectorOfVectorOfDouble_AddRange(HandleRef jarg1, HandleRef values);

  [DllImport("GHSwigDllWrapper")]
  public static extern void VectorOfVectorOfDouble_Clear(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr VectorOfVectorOfDouble_GetRange(HandleRef jarg1, int index, int count);

  [DllImport("GHSwigDllWrapper")]
  public static extern void VectorOfVectorOfDouble_Insert(HandleRef jarg1, int index, HandleRef x);

  [DllImport("GHSwigDllWrapper")]
  public static extern void VectorOfVectorOfDouble_InsertRange(HandleRef jarg1, int index, HandleRef values);

  [DllImport("GHSwigDllWrapper")]
  public static extern void VectorOfVectorOfDouble_RemoveAt(HandleRef jarg1, int index);

  [DllImport("GHSwigDllWrapper")]
  public static extern void VectorOfVectorOfDouble_RemoveRange(HandleRef jarg1, int index, int count);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr VectorOfVectorOfDouble_Repeat(HandleRef value, int count);

  [DllImport("GHSwigDllWrapper")]
  public static extern void VectorOfVectorOfDouble_Reverse__SWIG_0(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern void VectorOfVectorOfDouble_Reverse__SWIG_1(HandleRef jarg1, int index, int count);

  [DllImport("GHSwigDllWrapper")]
  public static extern void VectorOfVectorOfDouble_SetRange(HandleRef jarg1, int index, HandleRef values);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint VectorOfVectorOfDouble_capacity(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool VectorOfVectorOfDouble_empty(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr VectorOfVectorOfDouble_getitem(HandleRef jarg1, int index);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr VectorOfVectorOfDouble_getitemcopy(HandleRef jarg1, int index);

  [DllImport("GHSwigDllWrapper")]
  public static extern void VectorOfVectorOfDouble_reserve(HandleRef jarg1, uint n);

  [DllImport("GHSwigDllWrapper")]
  public static extern void VectorOfVectorOfDouble_setitem(HandleRef jarg1, int index, HandleRef val);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint VectorOfVectorOfDouble_size(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern void VectorOfVectorOfVectorOfDouble_Add(HandleRef jarg1, HandleRef x);

  [DllImport("GHSwigDllWrapper")]
  public static extern void VectorOfVectorOfVectorOfDouble_AddRange(HandleRef jarg1, HandleRef values);

  [DllImport("GHSwigDllWrapper")]
  public static extern void VectorOfVectorOfVectorOfDouble_Clear(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr VectorOfVectorOfVectorOfDouble_GetRange(HandleRef jarg1, int index, int count);

  [DllImport("GHSwigDllWrapper")]
  public static extern void VectorOfVectorOfVectorOfDouble_Insert(HandleRef jarg1, int index, HandleRef x);

  [DllImport("GHSwigDllWrapper")]
  public static extern void VectorOfVectorOfVectorOfDouble_InsertRange(HandleRef jarg1, int index, HandleRef values);

  [DllImport("GHSwigDllWrapper")]
  public static extern void VectorOfVectorOfVectorOfDouble_RemoveAt(HandleRef jarg1, int index);

  [DllImport("GHSwigDllWrapper")]
  public static extern void VectorOfVectorOfVectorOfDouble_RemoveRange(HandleRef jarg1, int index, int count);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr VectorOfVectorOfVectorOfDouble_Repeat(HandleRef value, int count);

  [DllImport("GHSwigDllWrapper")]
  public static extern void VectorOfVectorOfVectorOfDouble_Reverse__SWIG_0(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern void VectorOfVectorOfVectorOfDouble_Reverse__SWIG_1(HandleRef jarg1, int index, int count);

  [DllImport("GHSwigDllWrapper")]
  public static extern void VectorOfVectorOfVectorOfDouble_SetRange(HandleRef jarg1, int index, HandleRef values);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint VectorOfVectorOfVectorOfDouble_capacity(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool VectorOfVectorOfVectorOfDouble_empty(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr VectorOfVectorOfVectorOfDouble_getitem(HandleRef jarg1, int index);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr VectorOfVectorOfVectorOfDouble_getitemcopy(HandleRef jarg1, int index);

  [DllImport("GHSwigDllWrapper")]
  public static extern void VectorOfVectorOfVectorOfDouble_reserve(HandleRef jarg1, uint n);

  [DllImport("GHSwigDllWrapper")]
  public static extern void VectorOfVectorOfVectorOfDouble_setitem(HandleRef jarg1, int index, HandleRef val);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint VectorOfVectorOfVectorOfDouble_size(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern void VectorOfVectorOfVectorOfLong_Add(HandleRef jarg1, HandleRef x);

  [DllImport("GHSwigDllWrapper")]
  public static extern void VectorOfVectorOfVectorOfLong_AddRange(HandleRef jarg1, HandleRef values);

  [DllImport("GHSwigDllWrapper")]
  public static extern void VectorOfVectorOfVectorOfLong_Clear(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr VectorOfVectorOfVectorOfLong_GetRange(HandleRef jarg1, int index, int count);

  [DllImport("GHSwigDllWrapper")]
  public static extern void VectorOfVectorOfVectorOfLong_Insert(HandleRef jarg1, int index, HandleRef x);

  [DllImport("GHSwigDllWrapper")]
  public static extern void VectorOfVectorOfVectorOfLong_InsertRange(HandleRef jarg1, int index, HandleRef values);

  [DllImport("GHSwigDllWrapper")]
  public static extern void VectorOfVectorOfVectorOfLong_RemoveAt(HandleRef jarg1, int index);

  [DllImport("GHSwigDllWrapper")]
  public static extern void VectorOfVectorOfVectorOfLong_RemoveRange(HandleRef jarg1, int index, int count);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr VectorOfVectorOfVectorOfLong_Repeat(HandleRef value, int count);

  [DllImport("GHSwigDllWrapper")]
  public static extern void VectorOfVectorOfVectorOfLong_Reverse__SWIG_0(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern void VectorOfVectorOfVectorOfLong_Reverse__SWIG_1(HandleRef jarg1, int index, int count);

  [DllImport("GHSwigDllWrapper")]
  public static extern void VectorOfVectorOfVectorOfLong_SetRange(HandleRef jarg1, int index, HandleRef values);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint VectorOfVectorOfVectorOfLong_capacity(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool VectorOfVectorOfVectorOfLong_empty(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr VectorOfVectorOfVectorOfLong_getitem(HandleRef jarg1, int index);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr VectorOfVectorOfVectorOfLong_getitemcopy(HandleRef jarg1, int index);

  [DllImport("GHSwigDllWrapper")]
  public static extern void VectorOfVectorOfVectorOfLong_reserve(HandleRef jarg1, uint n);

  [DllImport("GHSwigDllWrapper")]
  public static extern void VectorOfVectorOfVectorOfLong_setitem(HandleRef jarg1, int index, HandleRef val);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint VectorOfVectorOfVectorOfLong_size(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern void VectorOfVectorOfVectorOfShort_Add(HandleRef jarg1, HandleRef x);

  [DllImport("GHSwigDllWrapper")]
  public static extern void VectorOfVectorOfVectorOfShort_AddRange(HandleRef jarg1, HandleRef values);

  [DllImport("GHSwigDllWrapper")]
  public static extern void VectorOfVectorOfVectorOfShort_Clear(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr VectorOfVectorOfVectorOfShort_GetRange(HandleRef jarg1, int index, int count);

  [DllImport("GHSwigDllWrapper")]
  public static extern void VectorOfVectorOfVectorOfShort_Insert(HandleRef jarg1, int index, HandleRef x);

  [DllImport("GHSwigDllWrapper")]
  public static extern void VectorOfVectorOfVectorOfShort_InsertRange(HandleRef jarg1, int index, HandleRef values);

  [DllImport("GHSwigDllWrapper")]
  public static extern void VectorOfVectorOfVectorOfShort_RemoveAt(HandleRef jarg1, int index);

  [DllImport("GHSwigDllWrapper")]
  public static extern void VectorOfVectorOfVectorOfShort_RemoveRange(HandleRef jarg1, int index, int count);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr VectorOfVectorOfVectorOfShort_Repeat(HandleRef value, int count);

  [DllImport("GHSwigDllWrapper")]
  public static extern void VectorOfVectorOfVectorOfShort_Reverse__SWIG_0(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern void VectorOfVectorOfVectorOfShort_Reverse__SWIG_1(HandleRef jarg1, int index, int count);

  [DllImport("GHSwigDllWrapper")]
  public static extern void VectorOfVectorOfVectorOfShort_SetRange(HandleRef jarg1, int index, HandleRef values);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint VectorOfVectorOfVectorOfShort_capacity(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern bool VectorOfVectorOfVectorOfShort_empty(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr VectorOfVectorOfVectorOfShort_getitem(HandleRef jarg1, int index);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr VectorOfVectorOfVectorOfShort_getitemcopy(HandleRef jarg1, int index);

  [DllImport("GHSwigDllWrapper")]
  public static extern void VectorOfVectorOfVectorOfShort_reserve(HandleRef jarg1, uint n);

  [DllImport("GHSwigDllWrapper")]
  public static extern void VectorOfVectorOfVectorOfShort_setitem(HandleRef jarg1, int index, HandleRef val);

  [DllImport("GHSwigDllWrapper")]
  public static extern uint VectorOfVectorOfVectorOfShort_size(HandleRef jarg1);

  /// <summary>
  /// Each delete_ call frees the native object. It must run at most once per object, and the handle
  /// must not be used afterwards.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern void delete_CAxisBase(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern void delete_CControl(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern void delete_CException(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern void delete_CExceptionBase(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern void delete_CFileUtils(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern void delete_CFileWriterDouble(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern void delete_CFileWriterFloat(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern void delete_CFileWriterInt(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern void delete_CFileWriterLong(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern void delete_CFileWriterShort(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern void delete_CGroupBaseDouble(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern void delete_CGroupBaseFloat(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern void delete_CGroupBaseInt(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern void delete_CGroupBaseLong(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern void delete_CGroupBaseShort(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern void delete_CGroupDouble1D(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern void delete_CGroupDouble2D(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern void delete_CGroupFloat1D(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern void delete_CGroupFloat2D(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern void delete_CGroupInt1D(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern void delete_CGroupInt2D(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern void delete_CGroupLong1D(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern void delete_CGroupLong2D(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern void delete_CGroupShort1D(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern void delete_CGroupShort2D(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern void delete_CIOStatusCodes(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern void delete_CIntervalAxis(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern void delete_CLabelledStringAxis(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern void delete_CLabelledValueAxis(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern void delete_CSeriesDouble1D(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern void delete_CSeriesDouble2D(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern void delete_CSeriesFloat1D(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern void delete_CSeriesFloat2D(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern void delete_CSeriesInt1D(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern void delete_CSeriesInt2D(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern void delete_CSeriesLong1D(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern void delete_CSeriesLong2D(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern void delete_CSeriesShort1D(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern void delete_CSeriesShort2D(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern void delete_CStatusCodes(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern void delete_Group(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern void delete_IGroup(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern void delete_IOutputSpecification(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern void delete_ISeries(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern void delete_IndependentVariable(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern void delete_OutputGroup(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern void delete_OutputGroup1D_Float32(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern void delete_OutputGroup1D_Float64(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern void delete_OutputGroup1D_Int32(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern void delete_ResultsApi(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern void delete_ResultsApi_CacheSettings(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern void delete_ResultsApi_SearchSettings(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern void delete_Run(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern void delete_RunsIterator(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern void delete_RunsIteratorRegex(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern void delete_Variable(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern void delete_Variable1D_Float32(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern void delete_Variable1D_Float64(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern void delete_Variable1D_Int32(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern void delete_Variable2D_Float32(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern void delete_Variable2D_Float64(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern void delete_Variable2D_Int32(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern void delete_VectorOfDouble(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern void delete_VectorOfFloat(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern void delete_VectorOfGroup(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern void delete_VectorOfISeries(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern void delete_VectorOfIndependentVariable(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern void delete_VectorOfInt(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern void delete_VectorOfLong(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern void delete_VectorOfRun(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern void delete_VectorOfShort(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern void delete_VectorOfString(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern void delete_VectorOfUInt(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern void delete_VectorOfVariable(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern void delete_VectorOfVectorOfDouble(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern void delete_VectorOfVectorOfFloat(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern void delete_VectorOfVectorOfInt(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern void delete_VectorOfVectorOfLong(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern void delete_VectorOfVectorOfShort(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern void delete_VectorOfVectorOfVectorOfDouble(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern void delete_VectorOfVectorOfVectorOfFloat(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern void delete_VectorOfVectorOfVectorOfInt(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern void delete_VectorOfVectorOfVectorOfLong(HandleRef jarg1);

  [DllImport("GHSwigDllWrapper")]
  public static extern void delete_VectorOfVectorOfVectorOfShort(HandleRef jarg1);

  /// <summary>
  /// Returns a new native object as a raw pointer, to be paired with exactly one delete_CControl.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr new_CControl();

  /// <summary>
  /// The CException constructors build up from nothing to a status code with a suffix and an inner
  /// exception text.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr new_CException__SWIG_0();

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr new_CException__SWIG_1([MarshalAs(UnmanagedType.LPUTF8Str)] string customMessage);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr new_CException__SWIG_2(int statusCode);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr new_CException__SWIG_3(int statusCode, [MarshalAs(UnmanagedType.LPUTF8Str)] string suffix);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr new_CException__SWIG_4(int statusCode, [MarshalAs(UnmanagedType.LPUTF8Str)] string suffix, [MarshalAs(UnmanagedType.LPUTF8Str)] string innerException);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr new_CFileUtils();

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr new_CFileWriterDouble();

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr new_CFileWriterFloat();

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr new_CFileWriterInt();

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr new_CFileWriterLong();

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr new_CFileWriterShort();

  /// <summary>
  /// _0 takes a data file name override; _1 is the same without it.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr new_CGroupDouble1D__SWIG_0([MarshalAs(UnmanagedType.LPUTF8Str)] string groupPath, int dataFormat, [MarshalAs(UnmanagedType.LPUTF8Str)] string name, [MarshalAs(UnmanagedType.LPUTF8Str)] string config, [MarshalAs(UnmanagedType.LPUTF8Str)] string dataSource, HandleRef primaryAxis, [MarshalAs(UnmanagedType.LPUTF8Str)] string dataFileNameOverride);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr new_CGroupDouble1D__SWIG_1([MarshalAs(UnmanagedType.LPUTF8Str)] string groupPath, int dataFormat, [MarshalAs(UnmanagedType.LPUTF8Str)] string name, [MarshalAs(UnmanagedType.LPUTF8Str)] string config, [MarshalAs(UnmanagedType.LPUTF8Str)] string dataSource, HandleRef primaryAxis);

  /// <summary>
  /// _2 names the group by number instead of by path.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr new_CGroupDouble1D__SWIG_2(uint groupNumber, int dataFormat, [MarshalAs(UnmanagedType.LPUTF8Str)] string name, [MarshalAs(UnmanagedType.LPUTF8Str)] string config, [MarshalAs(UnmanagedType.LPUTF8Str)] string dataSource, HandleRef primaryAxis);

  /// <summary>
  /// The 2D constructors take a secondary axis handle in addition to the primary one; the axes are
  /// kept alive only for the call.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr new_CGroupDouble2D__SWIG_0([MarshalAs(UnmanagedType.LPUTF8Str)] string groupPath, int dataFormat, [MarshalAs(UnmanagedType.LPUTF8Str)] string groupLabel, [MarshalAs(UnmanagedType.LPUTF8Str)] string config, [MarshalAs(UnmanagedType.LPUTF8Str)] string dataSource, HandleRef primaryAxis, HandleRef secondaryAxis, [MarshalAs(UnmanagedType.LPUTF8Str)] string dataFileNameOverride);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr new_CGroupDouble2D__SWIG_1([MarshalAs(UnmanagedType.LPUTF8Str)] string groupPath, int dataFormat, [MarshalAs(UnmanagedType.LPUTF8Str)] string groupLabel, [MarshalAs(UnmanagedType.LPUTF8Str)] string config, [MarshalAs(UnmanagedType.LPUTF8Str)] string dataSource, HandleRef primaryAxis, HandleRef secondaryAxis);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr new_CGroupDouble2D__SWIG_2(uint groupNumber, int dataFormat, [MarshalAs(UnmanagedType.LPUTF8Str)] string groupLabel, [MarshalAs(UnmanagedType.LPUTF8Str)] string config, [MarshalAs(UnmanagedType.LPUTF8Str)] string dataSource, HandleRef primaryAxis, HandleRef secondaryAxis);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr new_CGroupFloat1D__SWIG_0([MarshalAs(UnmanagedType.LPUTF8Str)] string groupPath, int dataFormat, [MarshalAs(UnmanagedType.LPUTF8Str)] string name, [MarshalAs(UnmanagedType.LPUTF8Str)] string config, [MarshalAs(UnmanagedType.LPUTF8Str)] string dataSource, HandleRef primaryAxis, [MarshalAs(UnmanagedType.LPUTF8Str)] string dataFileNameOverride);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr new_CGroupFloat1D__SWIG_1([MarshalAs(UnmanagedType.LPUTF8Str)] string groupPath, int dataFormat, [MarshalAs(UnmanagedType.LPUTF8Str)] string name, [MarshalAs(UnmanagedType.LPUTF8Str)] string config, [MarshalAs(UnmanagedType.LPUTF8Str)] string dataSource, HandleRef primaryAxis);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr new_CGroupFloat1D__SWIG_2(uint groupNumber, int dataFormat, [MarshalAs(UnmanagedType.LPUTF8Str)] string name, [MarshalAs(UnmanagedType.LPUTF8Str)] string config, [MarshalAs(UnmanagedType.LPUTF8Str)] string dataSource, HandleRef primaryAxis);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr new_CGroupFloat2D__SWIG_0([MarshalAs(UnmanagedType.LPUTF8Str)] string groupPath, int dataFormat, [MarshalAs(UnmanagedType.LPUTF8Str)] string groupLabel, [MarshalAs(UnmanagedType.LPUTF8Str)] string config, [MarshalAs(UnmanagedType.LPUTF8Str)] string dataSource, HandleRef primaryAxis, HandleRef secondaryAxis, [MarshalAs(UnmanagedType.LPUTF8Str)] string dataFileNameOverride);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr new_CGroupFloat2D__SWIG_1([MarshalAs(UnmanagedType.LPUTF8Str)] string groupPath, int dataFormat, [MarshalAs(UnmanagedType.LPUTF8Str)] string groupLabel, [MarshalAs(UnmanagedType.LPUTF8Str)] string config, [MarshalAs(UnmanagedType.LPUTF8Str)] string dataSource, HandleRef primaryAxis, HandleRef secondaryAxis);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr new_CGroupFloat2D__SWIG_2(uint groupNumber, int dataFormat, [MarshalAs(UnmanagedType.LPUTF8Str)] string groupLabel, [MarshalAs(UnmanagedType.LPUTF8Str)] string config, [MarshalAs(UnmanagedType.LPUTF8Str)] string dataSource, HandleRef primaryAxis, HandleRef secondaryAxis);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr new_CGroupInt1D__SWIG_0([MarshalAs(UnmanagedType.LPUTF8Str)] string groupPath, int dataFormat, [MarshalAs(UnmanagedType.LPUTF8Str)] string name, [MarshalAs(UnmanagedType.LPUTF8Str)] string config, [MarshalAs(UnmanagedType.LPUTF8Str)] string dataSource, HandleRef primaryAxis, [MarshalAs(UnmanagedType.LPUTF8Str)] string dataFileNameOverride);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr new_CGroupInt1D__SWIG_1([MarshalAs(UnmanagedType.LPUTF8Str)] string groupPath, int dataFormat, [MarshalAs(UnmanagedType.LPUTF8Str)] string name, [MarshalAs(UnmanagedType.LPUTF8Str)] string config, [MarshalAs(UnmanagedType.LPUTF8Str)] string dataSource, HandleRef primaryAxis);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr new_CGroupInt1D__SWIG_2(uint groupNumber, int dataFormat, [MarshalAs(UnmanagedType.LPUTF8Str)] string name, [MarshalAs(UnmanagedType.LPUTF8Str)] string config, [MarshalAs(UnmanagedType.LPUTF8Str)] string dataSource, HandleRef primaryAxis);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr new_CGroupInt2D__SWIG_0([MarshalAs(UnmanagedType.LPUTF8Str)] string groupPath, int dataFormat, [MarshalAs(UnmanagedType.LPUTF8Str)] string groupLabel, [MarshalAs(UnmanagedType.LPUTF8Str)] string config, [MarshalAs(UnmanagedType.LPUTF8Str)] string dataSource, HandleRef primaryAxis, HandleRef secondaryAxis, [MarshalAs(UnmanagedType.LPUTF8Str)] string dataFileNameOverride);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr new_CGroupInt2D__SWIG_1([MarshalAs(UnmanagedType.LPUTF8Str)] string groupPath, int dataFormat, [MarshalAs(UnmanagedType.LPUTF8Str)] string groupLabel, [MarshalAs(UnmanagedType.LPUTF8Str)] string config, [MarshalAs(UnmanagedType.LPUTF8Str)] string dataSource, HandleRef primaryAxis, HandleRef secondaryAxis);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr new_CGroupInt2D__SWIG_2(uint groupNumber, int dataFormat, [MarshalAs(UnmanagedType.LPUTF8Str)] string groupLabel, [MarshalAs(UnmanagedType.LPUTF8Str)] string config, [MarshalAs(UnmanagedType.LPUTF8Str)] string dataSource, HandleRef primaryAxis, HandleRef secondaryAxis);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr new_CGroupLong1D__SWIG_0([MarshalAs(UnmanagedType.LPUTF8Str)] string groupPath, int dataFormat, [MarshalAs(UnmanagedType.LPUTF8Str)] string name, [MarshalAs(UnmanagedType.LPUTF8Str)] string config, [MarshalAs(UnmanagedType.LPUTF8Str)] string dataSource, HandleRef primaryAxis, [MarshalAs(UnmanagedType.LPUTF8Str)] string dataFileNameOverride);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr new_CGroupLong1D__SWIG_1([MarshalAs(UnmanagedType.LPUTF8Str)] string groupPath, int dataFormat, [MarshalAs(UnmanagedType.LPUTF8Str)] string name, [MarshalAs(UnmanagedType.LPUTF8Str)] string config, [MarshalAs(UnmanagedType.LPUTF8Str)] string dataSource, HandleRef primaryAxis);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr new_CGroupLong1D__SWIG_2(uint groupNumber, int dataFormat, [MarshalAs(UnmanagedType.LPUTF8Str)] string name, [MarshalAs(UnmanagedType.LPUTF8Str)] string config, [MarshalAs(UnmanagedType.LPUTF8Str)] string dataSource, HandleRef primaryAxis);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr new_CGroupLong2D__SWIG_0([MarshalAs(UnmanagedType.LPUTF8Str)] string groupPath, int dataFormat, [MarshalAs(UnmanagedType.LPUTF8Str)] string groupLabel, [MarshalAs(UnmanagedType.LPUTF8Str)] string config, [MarshalAs(UnmanagedType.LPUTF8Str)] string dataSource, HandleRef primaryAxis, HandleRef secondaryAxis, [MarshalAs(UnmanagedType.LPUTF8Str)] string dataFileNameOverride);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr new_CGroupLong2D__SWIG_1([MarshalAs(UnmanagedType.LPUTF8Str)] string groupPath, int dataFormat, [MarshalAs(UnmanagedType.LPUTF8Str)] string groupLabel, [MarshalAs(UnmanagedType.LPUTF8Str)] string config, [MarshalAs(UnmanagedType.LPUTF8Str)] string dataSource, HandleRef primaryAxis, HandleRef secondaryAxis);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr new_CGroupLong2D__SWIG_2(uint groupNumber, int dataFormat, [MarshalAs(UnmanagedType.LPUTF8Str)] string groupLabel, [MarshalAs(UnmanagedType.LPUTF8Str)] string config, [MarshalAs(UnmanagedType.LPUTF8Str)] string dataSource, HandleRef primaryAxis, HandleRef secondaryAxis);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr new_CGroupShort1D__SWIG_0([MarshalAs(UnmanagedType.LPUTF8Str)] string groupPath, int dataFormat, [MarshalAs(UnmanagedType.LPUTF8Str)] string name, [MarshalAs(UnmanagedType.LPUTF8Str)] string config, [MarshalAs(UnmanagedType.LPUTF8Str)] string dataSource, HandleRef primaryAxis, [MarshalAs(UnmanagedType.LPUTF8Str)] string dataFileNameOverride);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr new_CGroupShort1D__SWIG_1([MarshalAs(UnmanagedType.LPUTF8Str)] string groupPath, int dataFormat, [MarshalAs(UnmanagedType.LPUTF8Str)] string name, [MarshalAs(UnmanagedType.LPUTF8Str)] string config, [MarshalAs(UnmanagedType.LPUTF8Str)] string dataSource, HandleRef primaryAxis);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr new_CGroupShort1D__SWIG_2(uint groupNumber, int dataFormat, [MarshalAs(UnmanagedType.LPUTF8Str)] string name, [MarshalAs(UnmanagedType.LPUTF8Str)] string config, [MarshalAs(UnmanagedType.LPUTF8Str)] string dataSource, HandleRef primaryAxis);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr new_CGroupShort2D__SWIG_0([MarshalAs(UnmanagedType.LPUTF8Str)] string groupPath, int dataFormat, [MarshalAs(UnmanagedType.LPUTF8Str)] string groupLabel, [MarshalAs(UnmanagedType.LPUTF8Str)] string config, [MarshalAs(UnmanagedType.LPUTF8Str)] string dataSource, HandleRef primaryAxis, HandleRef secondaryAxis, [MarshalAs(UnmanagedType.LPUTF8Str)] string dataFileNameOverride);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr new_CGroupShort2D__SWIG_1([MarshalAs(UnmanagedType.LPUTF8Str)] string groupPath, int dataFormat, [MarshalAs(UnmanagedType.LPUTF8Str)] string groupLabel, [MarshalAs(UnmanagedType.LPUTF8Str)] string config, [MarshalAs(UnmanagedType.LPUTF8Str)] string dataSource, HandleRef primaryAxis, HandleRef secondaryAxis);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr new_CGroupShort2D__SWIG_2(uint groupNumber, int dataFormat, [MarshalAs(UnmanagedType.LPUTF8Str)] string groupLabel, [MarshalAs(UnmanagedType.LPUTF8Str)] string config, [MarshalAs(UnmanagedType.LPUTF8Str)] string dataSource, HandleRef primaryAxis, HandleRef secondaryAxis);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr new_CIOStatusCodes();

  /// <summary>
  /// The interval axis is fixed by name, quantity code, start value and step size.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr new_CIntervalAxis([MarshalAs(UnmanagedType.LPUTF8Str)] string name, [MarshalAs(UnmanagedType.LPUTF8Str)] string quantityCode, double startValue, double stepSize);

  /// <summary>
  /// duplicateLabels is an enum passed as int; _1 omits it.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr new_CLabelledStringAxis__SWIG_0([MarshalAs(UnmanagedType.LPUTF8Str)] string name, [MarshalAs(UnmanagedType.LPUTF8Str)] string quantityCode, HandleRef labels, int duplicateLabels);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr new_CLabelledStringAxis__SWIG_1([MarshalAs(UnmanagedType.LPUTF8Str)] string name, [MarshalAs(UnmanagedType.LPUTF8Str)] string quantityCode, HandleRef labels);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr new_CLabelledValueAxis__SWIG_0([MarshalAs(UnmanagedType.LPUTF8Str)] string name, [MarshalAs(UnmanagedType.LPUTF8Str)] string quantityCode, HandleRef labels, int duplicateLabels);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr new_CLabelledValueAxis__SWIG_1([MarshalAs(UnmanagedType.LPUTF8Str)] string name, [MarshalAs(UnmanagedType.LPUTF8Str)] string quantityCode, HandleRef labels);

  /// <summary>
  /// _0 takes only the name; _1 adds a quantity code and an unsigned point count; _2 takes name and
  /// quantity code.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr new_CSeriesDouble1D__SWIG_0([MarshalAs(UnmanagedType.LPUTF8Str)] string seriesName);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr new_CSeriesDouble1D__SWIG_1([MarshalAs(UnmanagedType.LPUTF8Str)] string seriesName, [MarshalAs(UnmanagedType.LPUTF8Str)] string quantityCode, uint numPoints);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr new_CSeriesDouble1D__SWIG_2([MarshalAs(UnmanagedType.LPUTF8Str)] string seriesName, [MarshalAs(UnmanagedType.LPUTF8Str)] string quantityCode);

  /// <summary>
  /// The order is the reverse of the 1D series constructors: here _0 takes name and quantity code
  /// and _1 only the name, while for CSeriesDouble1D _0 is the name-only form.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr new_CSeriesDouble2D__SWIG_0([MarshalAs(UnmanagedType.LPUTF8Str)] string seriesName, [MarshalAs(UnmanagedType.LPUTF8Str)] string quantityCode);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr new_CSeriesDouble2D__SWIG_1([MarshalAs(UnmanagedType.LPUTF8Str)] string seriesName);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr new_CSeriesFloat1D__SWIG_0([MarshalAs(UnmanagedType.LPUTF8Str)] string seriesName);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr new_CSeriesFloat1D__SWIG_1([MarshalAs(UnmanagedType.LPUTF8Str)] string seriesName, [MarshalAs(UnmanagedType.LPUTF8Str)] string quantityCode, uint numPoints);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr new_CSeriesFloat1D__SWIG_2([MarshalAs(UnmanagedType.LPUTF8Str)] string seriesName, [MarshalAs(UnmanagedType.LPUTF8Str)] string quantityCode);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr new_CSeriesFloat2D__SWIG_0([MarshalAs(UnmanagedType.LPUTF8Str)] string seriesName, [MarshalAs(UnmanagedType.LPUTF8Str)] string quantityCode);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr new_CSeriesFloat2D__SWIG_1([MarshalAs(UnmanagedType.LPUTF8Str)] string seriesName);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr new_CSeriesInt1D__SWIG_0([MarshalAs(UnmanagedType.LPUTF8Str)] string seriesName);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr new_CSeriesInt1D__SWIG_1([MarshalAs(UnmanagedType.LPUTF8Str)] string seriesName, [MarshalAs(UnmanagedType.LPUTF8Str)] string quantityCode, uint numPoints);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr new_CSeriesInt1D__SWIG_2([MarshalAs(UnmanagedType.LPUTF8Str)] string seriesName, [MarshalAs(UnmanagedType.LPUTF8Str)] string quantityCode);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr new_CSeriesInt2D__SWIG_0([MarshalAs(UnmanagedType.LPUTF8Str)] string seriesName, [MarshalAs(UnmanagedType.LPUTF8Str)] string quantityCode);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr new_CSeriesInt2D__SWIG_1([MarshalAs(UnmanagedType.LPUTF8Str)] string seriesName);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr new_CSeriesLong1D__SWIG_0([MarshalAs(UnmanagedType.LPUTF8Str)] string seriesName);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr new_CSeriesLong1D__SWIG_1([MarshalAs(UnmanagedType.LPUTF8Str)] string seriesName, [MarshalAs(UnmanagedType.LPUTF8Str)] string quantityCode, uint numPoints);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr new_CSeriesLong1D__SWIG_2([MarshalAs(UnmanagedType.LPUTF8Str)] string seriesName, [MarshalAs(UnmanagedType.LPUTF8Str)] string quantityCode);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr new_CSeriesLong2D__SWIG_0([MarshalAs(UnmanagedType.LPUTF8Str)] string seriesName, [MarshalAs(UnmanagedType.LPUTF8Str)] string quantityCode);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr new_CSeriesLong2D__SWIG_1([MarshalAs(UnmanagedType.LPUTF8Str)] string seriesName);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr new_CSeriesShort1D__SWIG_0([MarshalAs(UnmanagedType.LPUTF8Str)] string seriesName);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr new_CSeriesShort1D__SWIG_1([MarshalAs(UnmanagedType.LPUTF8Str)] string seriesName, [MarshalAs(UnmanagedType.LPUTF8Str)] string quantityCode, uint numPoints);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr new_CSeriesShort1D__SWIG_2([MarshalAs(UnmanagedType.LPUTF8Str)] string seriesName, [MarshalAs(UnmanagedType.LPUTF8Str)] string quantityCode);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr new_CSeriesShort2D__SWIG_0([MarshalAs(UnmanagedType.LPUTF8Str)] string seriesName, [MarshalAs(UnmanagedType.LPUTF8Str)] string quantityCode);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr new_CSeriesShort2D__SWIG_1([MarshalAs(UnmanagedType.LPUTF8Str)] string seriesName);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr new_CStatusCodes();

  /// <summary>
  /// __SWIG_0 and __SWIG_1 have the same managed signature. Numeric or string labels are told apart
  /// only by the native type of the container passed, so the container must match the suffix.
  /// __SWIG_2 defines the values by a start and a step instead of a list.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr new_IndependentVariable__SWIG_0([MarshalAs(UnmanagedType.LPUTF8Str)] string name, [MarshalAs(UnmanagedType.LPUTF8Str)] string siUnit, HandleRef numericLabels);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr new_IndependentVariable__SWIG_1([MarshalAs(UnmanagedType.LPUTF8Str)] string name, [MarshalAs(UnmanagedType.LPUTF8Str)] string siUnit, HandleRef stringLabels);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr new_IndependentVariable__SWIG_2([MarshalAs(UnmanagedType.LPUTF8Str)] string name, [MarshalAs(UnmanagedType.LPUTF8Str)] string siUnit, double startValue, double stepValue);

  /// <summary>
  /// variableDataFormat is an enum passed as int; _1 omits it.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr new_OutputGroup1D_Float32__SWIG_0([MarshalAs(UnmanagedType.LPUTF8Str)] string groupPath, [MarshalAs(UnmanagedType.LPUTF8Str)] string groupName, [MarshalAs(UnmanagedType.LPUTF8Str)] string dataSource, [MarshalAs(UnmanagedType.LPUTF8Str)] string groupConfig, HandleRef independentVariable, int variableDataFormat);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr new_OutputGroup1D_Float32__SWIG_1([MarshalAs(UnmanagedType.LPUTF8Str)] string groupPath, [MarshalAs(UnmanagedType.LPUTF8Str)] string groupName, [MarshalAs(UnmanagedType.LPUTF8Str)] string dataSource, [MarshalAs(UnmanagedType.LPUTF8Str)] string groupConfig, HandleRef independentVariable);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr new_OutputGroup1D_Float64__SWIG_0([MarshalAs(UnmanagedType.LPUTF8Str)] string groupPath, [MarshalAs(UnmanagedType.LPUTF8Str)] string groupName, [MarshalAs(UnmanagedType.LPUTF8Str)] string dataSource, [MarshalAs(UnmanagedType.LPUTF8Str)] string groupConfig, HandleRef independentVariable, int variableDataFormat);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr new_OutputGroup1D_Float64__SWIG_1([MarshalAs(UnmanagedType.LPUTF8Str)] string groupPath, [MarshalAs(UnmanagedType.LPUTF8Str)] string groupName, [MarshalAs(UnmanagedType.LPUTF8Str)] string dataSource, [MarshalAs(UnmanagedType.LPUTF8Str)] string groupConfig, HandleRef independentVariable);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr new_OutputGroup1D_Int32__SWIG_0([MarshalAs(UnmanagedType.LPUTF8Str)] string groupPath, [MarshalAs(UnmanagedType.LPUTF8Str)] string groupName, [MarshalAs(UnmanagedType.LPUTF8Str)] string dataSource, [MarshalAs(UnmanagedType.LPUTF8Str)] string groupConfig, HandleRef independentVariable, int variableDataFormat);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr new_OutputGroup1D_Int32__SWIG_1([MarshalAs(UnmanagedType.LPUTF8Str)] string groupPath, [MarshalAs(UnmanagedType.LPUTF8Str)] string groupName, [MarshalAs(UnmanagedType.LPUTF8Str)] string dataSource, [MarshalAs(UnmanagedType.LPUTF8Str)] string groupConfig, HandleRef independentVariable);

  /// <summary>
  /// Settings objects are created without arguments; the settings getters and setters above are
  /// static and take no handle.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr new_ResultsApi_CacheSettings();

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr new_ResultsApi_SearchSettings();

  /// <summary>
  /// _0 takes searchScope as an int enum; _1 omits it.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr new_RunsIteratorRegex__SWIG_0([MarshalAs(UnmanagedType.LPUTF8Str)] string rootDirectory, [MarshalAs(UnmanagedType.LPUTF8Str)] string runNameRegexPattern, int searchScope);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr new_RunsIteratorRegex__SWIG_1([MarshalAs(UnmanagedType.LPUTF8Str)] string rootDirectory, [MarshalAs(UnmanagedType.LPUTF8Str)] string runNameRegexPattern);

  /// <summary>
  /// _0 and _1 filter by run name, _2 and _3 take only the root directory; the even-numbered forms
  /// add searchScope.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr new_RunsIterator__SWIG_0([MarshalAs(UnmanagedType.LPUTF8Str)] string rootDirectory, [MarshalAs(UnmanagedType.LPUTF8Str)] string runName, int searchScope);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr new_RunsIterator__SWIG_1([MarshalAs(UnmanagedType.LPUTF8Str)] string rootDirectory, [MarshalAs(UnmanagedType.LPUTF8Str)] string runName);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr new_RunsIterator__SWIG_2([MarshalAs(UnmanagedType.LPUTF8Str)] string rootDirectory, int searchScope);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr new_RunsIterator__SWIG_3([MarshalAs(UnmanagedType.LPUTF8Str)] string rootDirectory);

  /// <summary>
  /// _0 makes an empty vector, _1 copies the vector behind other, _2 takes an int capacity.
  /// </summary>
  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr new_VectorOfGroup__SWIG_0();

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr new_VectorOfGroup__SWIG_1(HandleRef other);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr new_VectorOfGroup__SWIG_2(int capacity);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr new_VectorOfIndependentVariable__SWIG_0();

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr new_VectorOfIndependentVariable__SWIG_1(HandleRef other);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr new_VectorOfIndependentVariable__SWIG_2(int capacity);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr new_VectorOfVariable__SWIG_0();

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr new_VectorOfVariable__SWIG_1(HandleRef other);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr new_VectorOfVariable__SWIG_2(int capacity);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr new_VectorOfVectorOfDouble__SWIG_0();

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr new_VectorOfVectorOfDouble__SWIG_1(HandleRef other);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr new_VectorOfVectorOfDouble__SWIG_2(int capacity);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr new_VectorOfVectorOfVectorOfDouble__SWIG_0();

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr new_VectorOfVectorOfVectorOfDouble__SWIG_1(HandleRef other);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr new_VectorOfVectorOfVectorOfDouble__SWIG_2(int capacity);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr new_VectorOfVectorOfVectorOfLong__SWIG_0();

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr new_VectorOfVectorOfVectorOfLong__SWIG_1(HandleRef other);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr new_VectorOfVectorOfVectorOfLong__SWIG_2(int capacity);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr new_VectorOfVectorOfVectorOfShort__SWIG_0();

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr new_VectorOfVectorOfVectorOfShort__SWIG_1(HandleRef other);

  [DllImport("GHSwigDllWrapper")]
  public static extern IntPtr new_VectorOfVectorOfVectorOfShort__SWIG_2(int capacity);
}
