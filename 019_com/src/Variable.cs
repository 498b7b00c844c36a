/*
 * Wraps native pointers in managed objects so they can be handed to native calls through
 * GHSwigDllWrapperPINVOKE. Every class before Variable only carries an opaque handle: its internal
 * constructor takes an IntPtr, and getCPtr gives the HandleRef back, with a zero handle for a null
 * wrapper. Variable can also own its native object, deleting it at most once through Dispose or
 * the finalizer. Its getters each pass the handle to one native function, then check the
 * pending-exception slot and throw the stored exception instead of returning, so native errors
 * surface as managed exceptions.
 */
using System;
using System.Runtime.InteropServices;

/// <summary>
/// Holds a native pointer without owning it: there is no finalizer or Dispose, so collecting an
/// instance never frees the memory it points to.
/// </summary>
public class SWIGTYPE_p_float {
  /// <summary>
  /// Pairing the pointer with this wrapper in a HandleRef keeps the wrapper from being collected
  /// while a native call that receives the handle is still running.
  /// </summary>
  private HandleRef swigCPtr;

  /// <summary>
  /// The pointer is stored as given, so IntPtr.Zero is accepted and later reaches native calls as a
  /// zero handle.
  /// </summary>
  internal SWIGTYPE_p_float(IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// Lets a subclass exist with no native pointer; the handle's wrapper slot is null and its
  /// pointer zero, the same value getCPtr returns for a null argument.
  /// </summary>
  protected SWIGTYPE_p_float() {
    swigCPtr = new HandleRef(null, IntPtr.Zero);
  }

  /// <summary>
  /// Lets callers pass null where a native pointer is expected: a null wrapper becomes a zero
  /// handle instead of throwing a NullReferenceException.
  /// </summary>
  internal static HandleRef getCPtr(SWIGTYPE_p_float obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// Returns exactly what getCPtr returns; the wrapper's field is left untouched, so the instance
  /// still holds the same pointer afterwards.
  /// </summary>
  internal static HandleRef swigRelease(SWIGTYPE_p_float obj) {
    return getCPtr(obj);
  }
}
/// <summary>
/// The same four members repeat in each wrapper class down to Variable, so a change to the handle
/// logic in one has to be made in each of them to keep their behaviour the same.
/// </summary>
public class SWIGTYPE_p_int {
  private HandleRef swigCPtr;

  internal SWIGTYPE_p_int(IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  protected SWIGTYPE_p_int() {
    swigCPtr = new HandleRef(null, IntPtr.Zero);
  }

  internal static HandleRef getCPtr(SWIGTYPE_p_int obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  internal static HandleRef swigRelease(SWIGTYPE_p_int obj) {
    return getCPtr(obj);
  }
}
public class SWIGTYPE_p_long {
  private HandleRef swigCPtr;

  internal SWIGTYPE_p_long(IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  protected SWIGTYPE_p_long() {
    swigCPtr = new HandleRef(null, IntPtr.Zero);
  }

  internal static HandleRef getCPtr(SWIGTYPE_p_long obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  internal static HandleRef swigRelease(SWIGTYPE_p_long obj) {
    return getCPtr(obj);
  }
}
public class SWIGTYPE_p_short {
  private HandleRef swigCPtr;

  internal SWIGTYPE_p_short(IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  protected SWIGTYPE_p_short() {
    swigCPtr = new HandleRef(null, IntPtr.Zero);
  }

  internal static HandleRef getCPtr(SWIGTYPE_p_short obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  internal static HandleRef swigRelease(SWIGTYPE_p_short obj) {
    return getCPtr(obj);
  }
}
public class SWIGTYPE_p_std__pairT_double_double_t {
  private HandleRef swigCPtr;

  internal SWIGTYPE_p_std__pairT_double_double_t(IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  protected SWIGTYPE_p_std__pairT_double_double_t() {
    swigCPtr = new HandleRef(null, IntPtr.Zero);
  }

  internal static HandleRef getCPtr(SWIGTYPE_p_std__pairT_double_double_t obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  internal static HandleRef swigRelease(SWIGTYPE_p_std__pairT_double_double_t obj) {
    return getCPtr(obj);
  }
}
public class SWIGTYPE_p_std__pairT_float_float_t {
  private HandleRef swigCPtr;

  internal SWIGTYPE_p_std__pairT_float_float_t(IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  protected SWIGTYPE_p_std__pairT_float_float_t() {
    swigCPtr = new HandleRef(null, IntPtr.Zero);
  }

  internal static HandleRef getCPtr(SWIGTYPE_p_std__pairT_float_float_t obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  internal static HandleRef swigRelease(SWIGTYPE_p_std__pairT_float_float_t obj) {
    return getCPtr(obj);
  }
}
public class SWIGTYPE_p_std__pairT_int_int_t {
  private HandleRef swigCPtr;

  internal SWIGTYPE_p_std__pairT_int_int_t(IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  protected SWIGTYPE_p_std__pairT_int_int_t() {
    swigCPtr = new HandleRef(null, IntPtr.Zero);
  }

  internal static HandleRef getCPtr(SWIGTYPE_p_std__pairT_int_int_t obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  internal static HandleRef swigRelease(SWIGTYPE_p_std__pairT_int_int_t obj) {
    return getCPtr(obj);
  }
}
public class SWIGTYPE_p_std__pairT_int_std__string_t {
  private HandleRef swigCPtr;

  internal SWIGTYPE_p_std__pairT_int_std__string_t(IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  protected SWIGTYPE_p_std__pairT_int_std__string_t() {
    swigCPtr = new HandleRef(null, IntPtr.Zero);
  }

  internal static HandleRef getCPtr(SWIGTYPE_p_std__pairT_int_std__string_t obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  internal static HandleRef swigRelease(SWIGTYPE_p_std__pairT_int_std__string_t obj) {
    return getCPtr(obj);
  }
}
public class SWIGTYPE_p_std__pairT_long_long_t {
  private HandleRef swigCPtr;

  internal SWIGTYPE_p_std__pairT_long_long_t(IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  protected SWIGTYPE_p_std__pairT_long_long_t() {
    swigCPtr = new HandleRef(null, IntPtr.Zero);
  }

  internal static HandleRef getCPtr(SWIGTYPE_p_std__pairT_long_long_t obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  internal static HandleRef swigRelease(SWIGTYPE_p_std__pairT_long_long_t obj) {
    return getCPtr(obj);
  }
}
public class SWIGTYPE_p_std__pairT_short_short_t {
  private HandleRef swigCPtr;

  internal SWIGTYPE_p_std__pairT_short_short_t(IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  protected SWIGTYPE_p_std__pairT_short_short_t() {
    swigCPtr = new HandleRef(null, IntPtr.Zero);
  }

  internal static HandleRef getCPtr(SWIGTYPE_p_std__pairT_short_short_t obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  internal static HandleRef swigRelease(SWIGTYPE_p_std__pairT_short_short_t obj) {
    return getCPtr(obj);
  }
}
public class SWIGTYPE_p_std__pairT_std__vectorT_std__string_t_std__vectorT_double_t_t {
  private HandleRef swigCPtr;

  internal SWIGTYPE_p_std__pairT_std__vectorT_std__string_t_std__vectorT_double_t_t(IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  protected SWIGTYPE_p_std__pairT_std__vectorT_std__string_t_std__vectorT_double_t_t() {
    swigCPtr = new HandleRef(null, IntPtr.Zero);
  }

  internal static HandleRef getCPtr(SWIGTYPE_p_std__pairT_std__vectorT_std__string_t_std__vectorT_double_t_t obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  internal static HandleRef swigRelease(SWIGTYPE_p_std__pairT_std__vectorT_std__string_t_std__vectorT_double_t_t obj) {
    return getCPtr(obj);
  }
}
public class SWIGTYPE_p_std__pairT_std__vectorT_std__string_t_std__vectorT_std__string_t_t {
  private HandleRef swigCPtr;

  internal SWIGTYPE_p_std__pairT_std__vectorT_std__string_t_std__vectorT_std__string_t_t(IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  protected SWIGTYPE_p_std__pairT_std__vectorT_std__string_t_std__vectorT_std__string_t_t() {
    swigCPtr = new HandleRef(null, IntPtr.Zero);
  }

  internal static HandleRef getCPtr(SWIGTYPE_p_std__pairT_std__vectorT_std__string_t_std__vectorT_std__string_t_t obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  internal static HandleRef swigRelease(SWIGTYPE_p_std__pairT_std__vectorT_std__string_t_std__vectorT_std__string_t_t obj) {
    return getCPtr(obj);
  }
}
public class SWIGTYPE_p_std__vectorT_bool_t {
  private HandleRef swigCPtr;

  internal SWIGTYPE_p_std__vectorT_bool_t(IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  protected SWIGTYPE_p_std__vectorT_bool_t() {
    swigCPtr = new HandleRef(null, IntPtr.Zero);
  }

  internal static HandleRef getCPtr(SWIGTYPE_p_std__vectorT_bool_t obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  internal static HandleRef swigRelease(SWIGTYPE_p_std__vectorT_bool_t obj) {
    return getCPtr(obj);
  }
}
public class SWIGTYPE_p_std__vectorT_CalculationResults__RequestedVariablesAndSecondaryAxisStringLabels_t {
  private HandleRef swigCPtr;

  internal SWIGTYPE_p_std__vectorT_CalculationResults__RequestedVariablesAndSecondaryAxisStringLabels_t(IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  protected SWIGTYPE_p_std__vectorT_CalculationResults__RequestedVariablesAndSecondaryAxisStringLabels_t() {
    swigCPtr = new HandleRef(null, IntPtr.Zero);
  }

  internal static HandleRef getCPtr(SWIGTYPE_p_std__vectorT_CalculationResults__RequestedVariablesAndSecondaryAxisStringLabels_t obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  internal static HandleRef swigRelease(SWIGTYPE_p_std__vectorT_CalculationResults__RequestedVariablesAndSecondaryAxisStringLabels_t obj) {
    return getCPtr(obj);
  }
}
public class SWIGTYPE_p_std__vectorT_CalculationResults__RequestedVariablesAndSecondaryAxisValueLabels_t {
  private HandleRef swigCPtr;

  internal SWIGTYPE_p_std__vectorT_CalculationResults__RequestedVariablesAndSecondaryAxisValueLabels_t(IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  protected SWIGTYPE_p_std__vectorT_CalculationResults__RequestedVariablesAndSecondaryAxisValueLabels_t() {
    swigCPtr = new HandleRef(null, IntPtr.Zero);
  }

  internal static HandleRef getCPtr(SWIGTYPE_p_std__vectorT_CalculationResults__RequestedVariablesAndSecondaryAxisValueLabels_t obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  internal static HandleRef swigRelease(SWIGTYPE_p_std__vectorT_CalculationResults__RequestedVariablesAndSecondaryAxisValueLabels_t obj) {
    return getCPtr(obj);
  }
}
public class SWIGTYPE_p_std__vectorT_std__pairT_double_const_pconst_double_const_pconst_t_t {
  private HandleRef swigCPtr;

  internal SWIGTYPE_p_std__vectorT_std__pairT_double_const_pconst_double_const_pconst_t_t(IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  protected SWIGTYPE_p_std__vectorT_std__pairT_double_const_pconst_double_const_pconst_t_t() {
    swigCPtr = new HandleRef(null, IntPtr.Zero);
  }

  internal static HandleRef getCPtr(SWIGTYPE_p_std__vectorT_std__pairT_double_const_pconst_double_const_pconst_t_t obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  internal static HandleRef swigRelease(SWIGTYPE_p_std__vectorT_std__pairT_double_const_pconst_double_const_pconst_t_t obj) {
    return getCPtr(obj);
  }
}
public class SWIGTYPE_p_std__vectorT_std__pairT_float_const_pconst_float_const_pconst_t_t {
  private HandleRef swigCPtr;

  internal SWIGTYPE_p_std__vectorT_std__pairT_float_const_pconst_float_const_pconst_t_t(IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  protected SWIGTYPE_p_std__vectorT_std__pairT_float_const_pconst_float_const_pconst_t_t() {
    swigCPtr = new HandleRef(null, IntPtr.Zero);
  }

  internal static HandleRef getCPtr(SWIGTYPE_p_std__vectorT_std__pairT_float_const_pconst_float_const_pconst_t_t obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  internal static HandleRef swigRelease(SWIGTYPE_p_std__vectorT_std__pairT_float_const_pconst_float_const_pconst_t_t obj) {
    return getCPtr(obj);
  }
}
public class SWIGTYPE_p_std__vectorT_std__pairT_int_const_pconst_int_const_pconst_t_t {
  private HandleRef swigCPtr;

  internal SWIGTYPE_p_std__vectorT_std__pairT_int_const_pconst_int_const_pconst_t_t(IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  protected SWIGTYPE_p_std__vectorT_std__pairT_int_const_pconst_int_const_pconst_t_t() {
    swigCPtr = new HandleRef(null, IntPtr.Zero);
  }

  internal static HandleRef getCPtr(SWIGTYPE_p_std__vectorT_std__pairT_int_const_pconst_int_const_pconst_t_t obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  internal static HandleRef swigRelease(SWIGTYPE_p_std__vectorT_std__pairT_int_const_pconst_int_const_pconst_t_t obj) {
    return getCPtr(obj);
  }
}
public class SWIGTYPE_p_std__vectorT_std__pairT_long_const_pconst_long_const_pconst_t_t {
  private HandleRef swigCPtr;

  internal SWIGTYPE_p_std__vectorT_std__pairT_long_const_pconst_long_const_pconst_t_t(IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  protected SWIGTYPE_p_std__vectorT_std__pairT_long_const_pconst_long_const_pconst_t_t() {
    swigCPtr = new HandleRef(null, IntPtr.Zero);
  }

  internal static HandleRef getCPtr(SWIGTYPE_p_std__vectorT_std__pairT_long_const_pconst_long_const_pconst_t_t obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  internal static HandleRef swigRelease(SWIGTYPE_p_std__vectorT_std__pairT_long_const_pconst_long_const_pconst_t_t obj) {
    return getCPtr(obj);
  }
}
public class SWIGTYPE_p_std__vectorT_std__pairT_short_const_pconst_short_const_pconst_t_t {
  private HandleRef swigCPtr;

  internal SWIGTYPE_p_std__vectorT_std__pairT_short_const_pconst_short_const_pconst_t_t(IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  protected SWIGTYPE_p_std__vectorT_std__pairT_short_const_pconst_short_const_pconst_t_t() {
    swigCPtr = new HandleRef(null, IntPtr.Zero);
  }

  internal static HandleRef getCPtr(SWIGTYPE_p_std__vectorT_std__pairT_short_const_pconst_short_const_pconst_t_t obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  internal static HandleRef swigRelease(SWIGTYPE_p_std__vectorT_std__pairT_short_const_pconst_short_const_pconst_t_t obj) {
    return getCPtr(obj);
  }
}
/// <summary>
/// Unlike the handle-only classes above, this wrapper may own its native object and frees it
/// through delete_Variable; callers should Dispose it rather than rely on the finalizer, whose
/// timing is up to the garbage collector.
/// </summary>
public class Variable : IDisposable {
  private HandleRef swigCPtr;
  /// <summary>
  /// True only while this wrapper is responsible for deleting the native object; cleared before the
  /// delete so a second Dispose, or the finalizer after a failed Dispose, cannot delete it again.
  /// </summary>
  private bool swigCMemOwnBase;

  /// <summary>
  /// With cMemoryOwn false the wrapper only borrows the pointer, and Dispose clears the handle
  /// without deleting anything.
  /// </summary>
  internal Variable(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwnBase = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// A null Variable maps to a zero handle, as in the handle-only classes; for a disposed Variable
  /// it also returns a zero handle, because Dispose resets the field.
  /// </summary>
  internal static HandleRef getCPtr(Variable obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// Passes false so cleanup still happens if Dispose was never called; the same single-delete path
  /// is used either way.
  /// </summary>
  ~Variable() {
    Dispose(false);
  }

  /// <summary>
  /// Explicit release path: frees the native object now when owned, then tells the GC the finalizer
  /// no longer needs to run.
  /// </summary>
  public void Dispose() {
    Dispose(true);
    // Runs after Dispose(true) finishes, so if delete_Variable throws, the finalizer is still
    // registered and will call Dispose(false) later.
    GC.SuppressFinalize(this);
  }

  /// <summary>
  /// Calling this more than once is harmless: the first call zeroes the handle, so later calls skip
  /// the whole block.
  /// </summary>
  protected virtual void Dispose(bool disposing) {
    // Locking on the instance keeps an explicit Dispose and another thread's Dispose from both
    // seeing a non-zero handle and deleting twice.
    lock(this) {
      // A zero handle means either no native object was ever attached or it has already been
      // released.
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwnBase) {
          // The flag is cleared before the native delete, so even if that call fails, no later
          // Dispose will try to delete the same pointer again.
          swigCMemOwnBase = false;
          GHSwigDllWrapperPINVOKE.delete_Variable(swigCPtr);
        }
        // After this reset, every getter passes a zero handle to its native function rather than a
        // pointer to freed memory.
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
    }
  }

  /// <summary>
  /// Each getter follows the same pattern: call the native function with this handle, then throw
  /// any exception the native side left pending, discarding the returned value.
  /// </summary>
  public string GetName() {
    string ret = GHSwigDllWrapperPINVOKE.Variable_GetName(swigCPtr);
    // The native call reports errors by leaving an exception pending instead of throwing across
    // the boundary; checking right after the call ties the error to this call, not to a later one.
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public string GetSIUnit() {
    string ret = GHSwigDllWrapperPINVOKE.Variable_GetSIUnit(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public string GetQuantityCode() {
    string ret = GHSwigDllWrapperPINVOKE.Variable_GetQuantityCode(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Returned as an unsigned count, so it is never negative; zero is a valid result and is passed
  /// through unchanged.
  /// </summary>
  public uint GetNumberOfIndependentVariables() {
    uint ret = GHSwigDllWrapperPINVOKE.Variable_GetNumberOfIndependentVariables(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public string GetParentGroupName() {
    string ret = GHSwigDllWrapperPINVOKE.Variable_GetParentGroupName(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public uint GetParentGroupNumber() {
    uint ret = GHSwigDllWrapperPINVOKE.Variable_GetParentGroupNumber(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public string GetParentGroupHeaderFileFullPath() {
    string ret = GHSwigDllWrapperPINVOKE.Variable_GetParentGroupHeaderFileFullPath(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The double comes straight from the native side with no range check, so any value it returns,
  /// including NaN or a negative, reaches the caller as is.
  /// </summary>
  public double GetTimeDomainSimulationLength() {
    double ret = GHSwigDllWrapperPINVOKE.Variable_GetTimeDomainSimulationLength(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Another unsigned count read fresh from the native side on every call; nothing is cached in
  /// this wrapper.
  /// </summary>
  public uint GetDataPointCount() {
    uint ret = GHSwigDllWrapperPINVOKE.Variable_GetDataPointCount(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public VariableDataType GetDataType() {
    // The native integer is cast to the enum without validation, as C# enum casts allow, so a
    // value with no matching member still comes back as a VariableDataType.
    VariableDataType ret = (VariableDataType)GHSwigDllWrapperPINVOKE.Variable_GetDataType(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public VariableDataFormat GetDataFormat() {
    // Same unchecked cast as GetDataType: callers switching on the result should handle values
    // outside the named members.
    VariableDataFormat ret = (VariableDataFormat)GHSwigDllWrapperPINVOKE.Variable_GetDataFormat(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public VectorOfIndependentVariable GetIndependentVariables() {
    // The vector wrapper is built over the pointer the native call returns, with false as its
    // second argument; with the (pointer, owns-memory) shape of Variable's constructor, that
    // leaves the native vector's lifetime to the native side.
    VectorOfIndependentVariable ret = new VectorOfIndependentVariable(GHSwigDllWrapperPINVOKE.Variable_GetIndependentVariables(swigCPtr), false);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Status text is kept on the native object and read on demand; use HasStatusMessage to tell
  /// whether a message exists before reading it.
  /// </summary>
  public string GetLastStatusMessage() {
    string ret = GHSwigDllWrapperPINVOKE.Variable_GetLastStatusMessage(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Reads a flag from the native object; like every getter here, it still throws if the native
  /// call leaves an exception pending, even though the result is only a bool.
  /// </summary>
  public bool HasStatusMessage() {
    bool ret = GHSwigDllWrapperPINVOKE.Variable_HasStatusMessage(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

}
