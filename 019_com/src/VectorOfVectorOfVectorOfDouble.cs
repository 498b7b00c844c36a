/*
 * Wraps a native vector of VectorOfVectorOfDouble elements behind a HandleRef and exposes it as a
 * .NET list-like collection. Operations pass the handle to GHSwigDllWrapperPINVOKE and then check
 * SWIGPendingException, so an error recorded during the native call is rethrown as a managed
 * exception. The swigCMemOwn flag decides whether Dispose or the finalizer deletes the native
 * vector, and swigRelease hands that ownership to a caller. The nested enumerator reads elements
 * through the indexer and stops once it sees the element count change between steps.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Linq;

public class VectorOfVectorOfVectorOfDouble : IDisposable, System.Collections.IEnumerable, System.Collections.Generic.IEnumerable<VectorOfVectorOfDouble> {
  /// <summary>
  /// Native pointer held as a HandleRef so this wrapper stays reachable while the pointer is inside
  /// a native call; reset to a zero handle on disposal.
  /// </summary>
  private HandleRef swigCPtr;
  /// <summary>
  /// True when this wrapper must delete the native vector; false when it only views memory owned
  /// elsewhere.
  /// </summary>
  protected bool swigCMemOwn;

  /// <summary>
  /// Adopts an existing native pointer; cMemoryOwn decides whether disposing this object later
  /// deletes it.
  /// </summary>
  internal VectorOfVectorOfVectorOfDouble(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// A null wrapper maps to a zero handle, so callers can pass null through to native calls instead
  /// of dereferencing a null object.
  /// </summary>
  internal static HandleRef getCPtr(VectorOfVectorOfVectorOfDouble obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// Clears the ownership flag before calling Dispose, so Dispose only zeroes this wrapper's handle
  /// without deleting the memory; the returned handle's native memory now belongs to the caller.
  /// Throws if this wrapper never owned the memory, since there is no ownership to hand over.
  /// </summary>
  internal static HandleRef swigRelease(VectorOfVectorOfVectorOfDouble obj) {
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

  /// <summary>
  /// Runs only when Dispose was never called, because Dispose suppresses finalization.
  /// </summary>
  ~VectorOfVectorOfVectorOfDouble() {
    Dispose(false);
  }

  public void Dispose() {
    Dispose(true);
    GC.SuppressFinalize(this);
  }


  /// <summary>
  /// The lock keeps Dispose and the finalizer from deleting twice; clearing swigCMemOwn before the
  /// delete and zeroing the handle afterwards make any later call a no-op.
  /// </summary>
  protected virtual void Dispose(bool disposing) {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          GHSwigDllWrapperPINVOKE.delete_VectorOfVectorOfVectorOfDouble(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
    }
  }

  /// <summary>
  /// Starts from an empty owned native vector and appends elements in order; an element of another
  /// type makes the foreach cast throw InvalidCastException.
  /// </summary>
  public VectorOfVectorOfVectorOfDouble(System.Collections.IEnumerable c)
    : this() {
    if (c == null)
      throw new ArgumentNullException("c");
    foreach (VectorOfVectorOfDouble element in c) {
      this.Add(element);
    }
  }

  /// <summary>
  /// Same as the non-generic overload, but with the element type checked at compile time.
  /// </summary>
  public VectorOfVectorOfVectorOfDouble(System.Collections.Generic.IEnumerable<VectorOfVectorOfDouble> c)
    : this() {
    if (c == null)
      throw new ArgumentNullException("c");
    foreach (VectorOfVectorOfDouble element in c) {
      this.Add(element);
    }
  }

  public bool IsFixedSize {
    get {
      return false;
    }
  }

  public bool IsReadOnly {
    get {
      return false;
    }
  }

  public VectorOfVectorOfDouble this[int index]  {
    get {
      return getitem(index);
    }
    set {
      setitem(index, value);
    }
  }

  /// <summary>
  /// The getter reads the native unsigned capacity and casts it to int.
  /// </summary>
  public int Capacity {
    get {
      return (int)capacity();
    }
    set {
      // The negative check runs before the uint cast so the cast cannot wrap, and a value below
      // the current size is rejected; for example, with 5 elements, setting 3 throws.
      if (value < 0 || (uint)value < size())
        throw new ArgumentOutOfRangeException("Capacity");
      this.reserve((uint)value);
    }
  }

  public bool IsEmpty {
    get {
      return empty();
    }
  }

  public int Count {
    get {
      return (int)size();
    }
  }

  public bool IsSynchronized {
    get {
      return false;
    }
  }

  public void CopyTo(VectorOfVectorOfDouble[] array)
  {
    CopyTo(0, array, 0, this.Count);
  }

  public void CopyTo(VectorOfVectorOfDouble[] array, int arrayIndex)
  {
    CopyTo(0, array, arrayIndex, this.Count);
  }

  /// <summary>
  /// All arguments are validated before any copying, so a failure leaves the array untouched; for
  /// example, index 2 and count 3 on a 4-element vector throws because 2+3 exceeds 4. Elements come
  /// from getitemcopy, so each slot holds an owning copy.
  /// </summary>
  public void CopyTo(int index, VectorOfVectorOfDouble[] array, int arrayIndex, int count)
  {
    if (array == null)
      throw new ArgumentNullException("array");
    if (index < 0)
      throw new ArgumentOutOfRangeException("index", "Value is less than zero");
    if (arrayIndex < 0)
      throw new ArgumentOutOfRangeException("arrayIndex", "Value is less than zero");
    if (count < 0)
      throw new ArgumentOutOfRangeException("count", "Value is less than zero");
    if (array.Rank > 1)
      throw new ArgumentException("Multi dimensional array.", "array");
    if (index+count > this.Count || arrayIndex+count > array.Length)
      throw new ArgumentException("Number of elements to copy is too large.");
    for (int i=0; i<count; i++)
      array.SetValue(getitemcopy(index+i), arrayIndex+i);
  }
  /// <summary>
  /// Each entry is an independent owning copy, because CopyTo reads through getitemcopy.
  /// </summary>
  public VectorOfVectorOfDouble[] ToArray() {
    VectorOfVectorOfDouble[] array = new VectorOfVectorOfDouble[this.Count];
    this.CopyTo(array);
    return array;
  }

  System.Collections.Generic.IEnumerator<VectorOfVectorOfDouble> System.Collections.Generic.IEnumerable<VectorOfVectorOfDouble>.GetEnumerator() {
    return new VectorOfVectorOfVectorOfDoubleEnumerator(this);
  }

  System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
    return new VectorOfVectorOfVectorOfDoubleEnumerator(this);
  }

  /// <summary>
  /// foreach binds to this public overload and gets the concrete enumerator type; the two interface
  /// forms above return the same type.
  /// </summary>
  public VectorOfVectorOfVectorOfDoubleEnumerator GetEnumerator() {
    return new VectorOfVectorOfVectorOfDoubleEnumerator(this);
  }

  // Type-safe enumerator
  /// Note that the IEnumerator documentation requires an InvalidOperationException to be thrown
  /// whenever the collection is modified. This has been done for changes in the size of the
  /// collection but not when one of the elements of the collection is modified as it is a bit
  /// tricky to detect unmanaged code that modifies the collection under our feet.
  public sealed class VectorOfVectorOfVectorOfDoubleEnumerator : System.Collections.IEnumerator, System.Collections.Generic.IEnumerator<VectorOfVectorOfDouble>, IDisposable {
    private VectorOfVectorOfVectorOfDouble collectionRef;
    /// <summary>
    /// Set to -1 before the first MoveNext and again after Reset or Dispose.
    /// </summary>
    private int currentIndex;
    /// <summary>
    /// Element fetched by the last successful MoveNext; any failed move sets it to null.
    /// </summary>
    private object currentObject;
    /// <summary>
    /// Count captured at construction; MoveNext compares the live count with it.
    /// </summary>
    private int currentSize;

    public VectorOfVectorOfVectorOfDoubleEnumerator(VectorOfVectorOfVectorOfDouble collection) {
      collectionRef = collection;
      currentIndex = -1;
      currentObject = null;
      currentSize = collectionRef.Count;
    }

    // Type-safe iterator Current
    public VectorOfVectorOfDouble Current {
      get {
        if (currentIndex == -1)
          throw new InvalidOperationException("Enumeration not started.");
        if (currentIndex > currentSize - 1)
          throw new InvalidOperationException("Enumeration finished.");
        // currentObject is also null after MoveNext fails at the normal end, so this message is
        // thrown in that case too.
        if (currentObject == null)
          throw new InvalidOperationException("Collection modified.");
        return (VectorOfVectorOfDouble)currentObject;
      }
    }

    // Type-unsafe IEnumerator.Current
    object System.Collections.IEnumerator.Current {
      get {
        return Current;
      }
    }

    /// <summary>
    /// Reads the live count on each step and will not advance if it differs from the captured
    /// count. For example, created over 3 elements, if an Add makes 4, the next call returns false
    /// rather than throwing. Elements come through the indexer, so each is a non-owning view.
    /// </summary>
    public bool MoveNext() {
      int size = collectionRef.Count;
      bool moveOkay = (currentIndex+1 < size) && (size == currentSize);
      if (moveOkay) {
        currentIndex++;
        currentObject = collectionRef[currentIndex];
        return true;
      } else {
        currentObject = null;
        return false;
      }
    }

    /// <summary>
    /// Position is cleared before the size check, so the enumerator is reset even when the check
    /// then throws.
    /// </summary>
    public void Reset() {
      currentIndex = -1;
      currentObject = null;
      if (collectionRef.Count != currentSize) {
        throw new InvalidOperationException("Collection modified.");
      }
    }

    /// <summary>
    /// Only resets the position; the enumerated collection itself is not disposed.
    /// </summary>
    public void Dispose() {
        currentIndex = -1;
        currentObject = null;
    }
  }

  /// <summary>
  /// Creates a new empty native vector that this wrapper owns.
  /// </summary>
  public VectorOfVectorOfVectorOfDouble() : this(GHSwigDllWrapperPINVOKE.new_VectorOfVectorOfVectorOfDouble__SWIG_0(), true) {
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Builds a new owned native vector from other's handle; a null other passes a zero handle.
  /// </summary>
  public VectorOfVectorOfVectorOfDouble(VectorOfVectorOfVectorOfDouble other) : this(GHSwigDllWrapperPINVOKE.new_VectorOfVectorOfVectorOfDouble__SWIG_1(VectorOfVectorOfVectorOfDouble.getCPtr(other)), true) {
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public void Clear() {
    GHSwigDllWrapperPINVOKE.VectorOfVectorOfVectorOfDouble_Clear(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Only x's handle is passed; x keeps its own ownership flag and remains responsible for its own
  /// memory.
  /// </summary>
  public void Add(VectorOfVectorOfDouble x) {
    GHSwigDllWrapperPINVOKE.VectorOfVectorOfVectorOfDouble_Add(swigCPtr, VectorOfVectorOfDouble.getCPtr(x));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// size, capacity and empty return native values; Count and Capacity cast the unsigned results to
  /// int.
  /// </summary>
  private uint size() {
    uint ret = GHSwigDllWrapperPINVOKE.VectorOfVectorOfVectorOfDouble_size(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  private bool empty() {
    bool ret = GHSwigDllWrapperPINVOKE.VectorOfVectorOfVectorOfDouble_empty(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  private uint capacity() {
    uint ret = GHSwigDllWrapperPINVOKE.VectorOfVectorOfVectorOfDouble_capacity(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  private void reserve(uint n) {
    GHSwigDllWrapperPINVOKE.VectorOfVectorOfVectorOfDouble_reserve(swigCPtr, n);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Unlike the Capacity setter, this constructor does no managed range check on capacity.
  /// </summary>
  public VectorOfVectorOfVectorOfDouble(int capacity) : this(GHSwigDllWrapperPINVOKE.new_VectorOfVectorOfVectorOfDouble__SWIG_2(capacity), true) {
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// The returned wrapper owns its memory, so the caller can keep or dispose it independently of
  /// this vector.
  /// </summary>
  private VectorOfVectorOfDouble getitemcopy(int index) {
    VectorOfVectorOfDouble ret = new VectorOfVectorOfDouble(GHSwigDllWrapperPINVOKE.VectorOfVectorOfVectorOfDouble_getitemcopy(swigCPtr, index), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  private VectorOfVectorOfDouble getitem(int index) {
    // The returned wrapper does not own its pointer, so disposing or finalizing it leaves the
    // element to the parent vector.
    VectorOfVectorOfDouble ret = new VectorOfVectorOfDouble(GHSwigDllWrapperPINVOKE.VectorOfVectorOfVectorOfDouble_getitem(swigCPtr, index), false);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Passes val's handle for the native side to store at index; val's ownership flag is left
  /// unchanged.
  /// </summary>
  private void setitem(int index, VectorOfVectorOfDouble val) {
    GHSwigDllWrapperPINVOKE.VectorOfVectorOfVectorOfDouble_setitem(swigCPtr, index, VectorOfVectorOfDouble.getCPtr(val));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// values' handle is read, not released, so values keeps ownership; a null values passes a zero
  /// handle.
  /// </summary>
  public void AddRange(VectorOfVectorOfVectorOfDouble values) {
    GHSwigDllWrapperPINVOKE.VectorOfVectorOfVectorOfDouble_AddRange(swigCPtr, VectorOfVectorOfVectorOfDouble.getCPtr(values));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// A zero pointer yields null; otherwise the returned vector owns the new memory. The
  /// pending-exception check runs after the wrapper is built, so if it throws, the finalizer is
  /// left to delete that wrapper.
  /// </summary>
  public VectorOfVectorOfVectorOfDouble GetRange(int index, int count) {
    IntPtr cPtr = GHSwigDllWrapperPINVOKE.VectorOfVectorOfVectorOfDouble_GetRange(swigCPtr, index, count);
    VectorOfVectorOfVectorOfDouble ret = (cPtr == IntPtr.Zero) ? null : new VectorOfVectorOfVectorOfDouble(cPtr, true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Index is not checked here; any error recorded during the native call is rethrown by the check
  /// that follows.
  /// </summary>
  public void Insert(int index, VectorOfVectorOfDouble x) {
    GHSwigDllWrapperPINVOKE.VectorOfVectorOfVectorOfDouble_Insert(swigCPtr, index, VectorOfVectorOfDouble.getCPtr(x));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// values is only read through its handle; like Insert, the index is not checked on the managed
  /// side.
  /// </summary>
  public void InsertRange(int index, VectorOfVectorOfVectorOfDouble values) {
    GHSwigDllWrapperPINVOKE.VectorOfVectorOfVectorOfDouble_InsertRange(swigCPtr, index, VectorOfVectorOfVectorOfDouble.getCPtr(values));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Index is not checked here; the following check rethrows any recorded native error.
  /// </summary>
  public void RemoveAt(int index) {
    GHSwigDllWrapperPINVOKE.VectorOfVectorOfVectorOfDouble_RemoveAt(swigCPtr, index);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Neither index nor count is checked on the managed side before the native call.
  /// </summary>
  public void RemoveRange(int index, int count) {
    GHSwigDllWrapperPINVOKE.VectorOfVectorOfVectorOfDouble_RemoveRange(swigCPtr, index, count);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Builds a new owned vector from value's handle and count; a zero pointer yields null, as in
  /// GetRange.
  /// </summary>
  public static VectorOfVectorOfVectorOfDouble Repeat(VectorOfVectorOfDouble value, int count) {
    IntPtr cPtr = GHSwigDllWrapperPINVOKE.VectorOfVectorOfVectorOfDouble_Repeat(VectorOfVectorOfDouble.getCPtr(value), count);
    VectorOfVectorOfVectorOfDouble ret = (cPtr == IntPtr.Zero) ? null : new VectorOfVectorOfVectorOfDouble(cPtr, true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Reverses the whole vector in place on the native side.
  /// </summary>
  public void Reverse() {
    GHSwigDllWrapperPINVOKE.VectorOfVectorOfVectorOfDouble_Reverse__SWIG_0(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Reverses count elements starting at index; the arguments go to the native call without managed
  /// checks.
  /// </summary>
  public void Reverse(int index, int count) {
    GHSwigDllWrapperPINVOKE.VectorOfVectorOfVectorOfDouble_Reverse__SWIG_1(swigCPtr, index, count);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// values is only read through its handle; index is passed through unchecked, as in InsertRange.
  /// </summary>
  public void SetRange(int index, VectorOfVectorOfVectorOfDouble values) {
    GHSwigDllWrapperPINVOKE.VectorOfVectorOfVectorOfDouble_SetRange(swigCPtr, index, VectorOfVectorOfVectorOfDouble.getCPtr(values));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

}
