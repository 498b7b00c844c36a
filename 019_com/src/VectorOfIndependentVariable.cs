/*
 * Exposes a natively allocated list of IndependentVariable objects through a managed collection
 * interface. Each member forwards the wrapper's native handle to a matching
 * GHSwigDllWrapperPINVOKE function. Right after each call it tests SWIGPendingException, so an
 * error raised on the native side becomes a managed exception before any result is used. Whether
 * the native vector is deleted on Dispose or finalization depends on swigCMemOwn, which
 * swigRelease can clear to hand ownership elsewhere. The nested enumerator pulls items through the
 * indexer and gives up as soon as the element count drifts from the value recorded when it was
 * created.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections;
using System.Collections.Generic;

public class VectorOfIndependentVariable :  IDisposable, IEnumerable
    , IEnumerable<IndependentVariable>
{
  /// <summary>
  /// Native vector handle; set to a zero handle once disposed, after which every forwarded call
  /// passes a null pointer.
  /// </summary>
  private HandleRef swigCPtr;
  /// <summary>
  /// Marks that this instance is responsible for deleting the native vector; cleared before the
  /// delete so it cannot run twice.
  /// </summary>
  protected bool swigCMemOwn;

  /// <summary>
  /// Adopts a raw pointer; when cMemoryOwn is false, Dispose just forgets the handle and leaves
  /// deletion to whoever owns it.
  /// </summary>
  internal VectorOfIndependentVariable(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(VectorOfIndependentVariable obj) {
    // Maps a null wrapper to a zero handle so native calls receive a null pointer rather than the
    // managed side dereferencing null.
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// Clears the ownership flag first, so the following Dispose only zeroes the handle and the
  /// native vector survives for the caller, who now owns it. A non-owning wrapper throws
  /// ApplicationException, and a null argument returns a zero handle.
  /// </summary>
  internal static HandleRef swigRelease(VectorOfIndependentVariable obj) {
    if (obj != null) {
      if (!obj.swigCMemOwn)
        throw new System.ApplicationException("Cannot release ownership as memory is not owned");
      HandleRef ptr = obj.swigCPtr;
      obj.swigCMemOwn = false;
      obj.Dispose();
      return ptr;
    } else {
      return new HandleRef(null, IntPtr.Zero);
    }
  }

  ~VectorOfIndependentVariable() {
    // The finalizer path runs the same cleanup; the false argument does not stop the native
    // delete.
    Dispose(false);
  }

  public void Dispose() {
    Dispose(true);
    GC.SuppressFinalize(this);
  }

  /// <summary>
  /// Serialized by locking the instance; because the handle is zeroed, a second Dispose finds
  /// IntPtr.Zero and does nothing.
  /// </summary>
  protected virtual void Dispose(bool disposing) {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          GHSwigDllWrapperPINVOKE.delete_VectorOfIndependentVariable(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
    }
  }

    /// <summary>
    /// Creates an empty native vector through the parameterless constructor, then adds items in
    /// enumeration order. The implicit foreach cast throws InvalidCastException on a
    /// non-IndependentVariable item, leaving the items before it already appended.
    /// </summary>
    public VectorOfIndependentVariable(System.Collections.IEnumerable c) : this() {
      if (c == null)
        throw new ArgumentNullException("c");
      foreach (IndependentVariable element in c) {
        this.Add(element);
      }
    }

    /// <summary>
    /// Typed source, so no cast can fail; a null c still throws before anything is added.
    /// </summary>
    public VectorOfIndependentVariable(System.Collections.Generic.IEnumerable<IndependentVariable> c) : this() {
      if (c == null)
        throw new ArgumentNullException("c");
      foreach (IndependentVariable element in c) {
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

    /// <summary>
    /// Bounds are not checked here; native code reports a bad index and getitem or setitem rethrows
    /// it.
    /// </summary>
    public IndependentVariable this[int index]  {
      get {
        return getitem(index);
      }
      set {
        setitem(index, value);
      }
    }

    /// <summary>
    /// Negative values are refused before casting to uint (a raw cast of -2 would give 4294967294),
    /// as are values below the current size. For example, with 4 items, setting 2 throws while
    /// setting 8 reserves space for 8.
    /// </summary>
    public int Capacity {
      get {
        return (int)capacity();
      }
      set {
        if (value < 0 || (uint)value < size())
          throw new ArgumentOutOfRangeException("Capacity");
        reserve((uint)value);
      }
    }

    public bool IsEmpty {
      get {
        return empty();
      }
    }

    /// <summary>
    /// The native size is cast to int; CopyTo, ToArray and the enumerator's change check all depend
    /// on it.
    /// </summary>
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

    public void CopyTo(IndependentVariable[] array)
    {
      CopyTo(0, array, 0, this.Count);
    }

    public void CopyTo(IndependentVariable[] array, int arrayIndex)
    {
      CopyTo(0, array, arrayIndex, this.Count);
    }

    /// <summary>
    /// All checks complete before the first item is written, so a failed call leaves array
    /// unchanged. With Count 6, index 4 and count 3 give 7 &gt; 6 and throw. Index 0 and count 2
    /// into a 5-slot array at arrayIndex 3 give 5 ≤ 5 and fill slots 3 and 4. Items are fetched
    /// with getitemcopy rather than the indexer.
    /// </summary>
    public void CopyTo(int index, IndependentVariable[] array, int arrayIndex, int count)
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

    public IndependentVariable[] ToArray() {
      // Length equals Count, so an empty vector produces an empty array.
      IndependentVariable[] array = new IndependentVariable[this.Count];
      this.CopyTo(array);
      return array;
    }

    IEnumerator<IndependentVariable> System.Collections.Generic.IEnumerable<IndependentVariable>.GetEnumerator() {
      return new VectorOfIndependentVariableEnumerator(this);
    }

    IEnumerator IEnumerable.GetEnumerator() {
      return new VectorOfIndependentVariableEnumerator(this);
    }

    /// <summary>
    /// The public overload returns the concrete enumerator, so foreach binds to it without an
    /// interface call.
    /// </summary>
    public VectorOfIndependentVariableEnumerator GetEnumerator() {
      return new VectorOfIndependentVariableEnumerator(this);
    }

    // Type-safe enumerator
    /// Note that the IEnumerator documentation requires an InvalidOperationException to be thrown
    /// whenever the collection is modified. This has been done for changes in the size of the
    /// collection but not when one of the elements of the collection is modified as it is a bit
    /// tricky to detect unmanaged code that modifies the collection under our feet.
    public sealed class VectorOfIndependentVariableEnumerator : System.Collections.IEnumerator
    , System.Collections.Generic.IEnumerator<IndependentVariable>
    {
      /// <summary>
      /// The vector being walked; each MoveNext re-reads its Count and indexes it.
      /// </summary>
      private VectorOfIndependentVariable collectionRef;
      /// <summary>
      /// Starts at -1, meaning no successful MoveNext yet.
      /// </summary>
      private int currentIndex;
      private object currentObject;
      /// <summary>
      /// Snapshot of Count at creation, compared on every move and on Reset.
      /// </summary>
      private int currentSize;

      public VectorOfIndependentVariableEnumerator(VectorOfIndependentVariable collection) {
        collectionRef = collection;
        currentIndex = -1;
        currentObject = null;
        currentSize = collectionRef.Count;
      }

      // Type-safe iterator Current
      public IndependentVariable Current {
        // Checks run in order: never started, beyond the snapshot end, then a null currentObject,
        // which is what a failed MoveNext leaves.
        get {
          if (currentIndex == -1)
            throw new System.InvalidOperationException("Enumeration not started.");
          if (currentIndex > currentSize - 1)
            throw new System.InvalidOperationException("Enumeration finished.");
          if (currentObject == null)
            throw new System.InvalidOperationException("Collection modified.");
          return (IndependentVariable)currentObject;
        }
      }

      // Type-unsafe IEnumerator.Current
      object System.Collections.IEnumerator.Current {
        get {
          return Current;
        }
      }

      /// <summary>
      /// Fetches Count again on each call and advances only when the next index is below it and the
      /// count matches the snapshot. For example, with a snapshot of 2 and a RemoveAt that drops
      /// Count to 1, the next call returns false. A failed move keeps currentIndex and clears
      /// currentObject.
      /// </summary>
      public bool MoveNext() {
        int size = collectionRef.Count;
        bool moveOkay = (currentIndex+1 < size) && (size == currentSize);
        if (moveOkay) {
          currentIndex++;
          currentObject = collectionRef[currentIndex];
        } else {
          currentObject = null;
        }
        return moveOkay;
      }

      /// <summary>
      /// The position is reset before the check, so a size change still throws but the enumerator
      /// is left at the start with its stale snapshot.
      /// </summary>
      public void Reset() {
        currentIndex = -1;
        currentObject = null;
        if (collectionRef.Count != currentSize) {
          throw new System.InvalidOperationException("Collection modified.");
        }
      }

      /// <summary>
      /// No native state is involved; this only clears the position fields.
      /// </summary>
      public void Dispose() {
        currentIndex = -1;
        currentObject = null;
      }
    }

    public VectorOfIndependentVariable() : this(GHSwigDllWrapperPINVOKE.new_VectorOfIndependentVariable__SWIG_0(), true) {
      // If native construction recorded an error, it is thrown here after the pointer was already
      // wrapped as owned.
      if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    }

    /// <summary>
    /// Native copy of other; a null other arrives natively as a zero handle.
    /// </summary>
    public VectorOfIndependentVariable(VectorOfIndependentVariable other) : this(GHSwigDllWrapperPINVOKE.new_VectorOfIndependentVariable__SWIG_1(VectorOfIndependentVariable.getCPtr(other)), true) {
      if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    }

    public void Clear() {
      GHSwigDllWrapperPINVOKE.VectorOfIndependentVariable_Clear(swigCPtr);
      if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    }

    public void Add(IndependentVariable x) {
      // A null x is converted to a zero handle by IndependentVariable.getCPtr.
      GHSwigDllWrapperPINVOKE.VectorOfIndependentVariable_Add(swigCPtr, IndependentVariable.getCPtr(x));
      if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    }

    /// <summary>
    /// size, empty, capacity and reserve stay private; callers reach them through Count, IsEmpty
    /// and Capacity.
    /// </summary>
    private uint size() {
      uint ret = GHSwigDllWrapperPINVOKE.VectorOfIndependentVariable_size(swigCPtr);
      if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }

    private bool empty() {
      bool ret = GHSwigDllWrapperPINVOKE.VectorOfIndependentVariable_empty(swigCPtr);
      if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }

    private uint capacity() {
      uint ret = GHSwigDllWrapperPINVOKE.VectorOfIndependentVariable_capacity(swigCPtr);
      if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }

    private void reserve(uint n) {
      GHSwigDllWrapperPINVOKE.VectorOfIndependentVariable_reserve(swigCPtr, n);
      if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    }

    public VectorOfIndependentVariable(int capacity) : this(GHSwigDllWrapperPINVOKE.new_VectorOfIndependentVariable__SWIG_2(capacity), true) {
      if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    }

    /// <summary>
    /// A non-zero pointer is wrapped in a new IndependentVariable that owns it; a zero pointer
    /// yields null.
    /// </summary>
    private IndependentVariable getitemcopy(int index) {
      IntPtr cPtr = GHSwigDllWrapperPINVOKE.VectorOfIndependentVariable_getitemcopy(swigCPtr, index);
      IndependentVariable ret = (cPtr == IntPtr.Zero) ? null : new IndependentVariable(cPtr, true);
      if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }

    private IndependentVariable getitem(int index) {
      IntPtr cPtr = GHSwigDllWrapperPINVOKE.VectorOfIndependentVariable_getitem(swigCPtr, index);
      // Wraps the result exactly as getitemcopy does: an owning wrapper, or null for a zero
      // pointer.
      IndependentVariable ret = (cPtr == IntPtr.Zero) ? null : new IndependentVariable(cPtr, true);
      if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }

    private void setitem(int index, IndependentVariable val) {
      GHSwigDllWrapperPINVOKE.VectorOfIndependentVariable_setitem(swigCPtr, index, IndependentVariable.getCPtr(val));
      if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    }

    public void AddRange(VectorOfIndependentVariable values) {
      // The source vector travels by handle; passing null sends a zero handle.
      GHSwigDllWrapperPINVOKE.VectorOfIndependentVariable_AddRange(swigCPtr, VectorOfIndependentVariable.getCPtr(values));
      if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    }

    public VectorOfIndependentVariable GetRange(int index, int count) {
      IntPtr cPtr = GHSwigDllWrapperPINVOKE.VectorOfIndependentVariable_GetRange(swigCPtr, index, count);
      // The returned vector gets its own owning wrapper, or null if native code returns a zero
      // pointer.
      VectorOfIndependentVariable ret = (cPtr == IntPtr.Zero) ? null : new VectorOfIndependentVariable(cPtr, true);
      if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }

    public void Insert(int index, IndependentVariable x) {
      // The insert position is validated natively; a bad index comes back through the
      // pending-exception check.
      GHSwigDllWrapperPINVOKE.VectorOfIndependentVariable_Insert(swigCPtr, index, IndependentVariable.getCPtr(x));
      if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    }

    public void InsertRange(int index, VectorOfIndependentVariable values) {
      GHSwigDllWrapperPINVOKE.VectorOfIndependentVariable_InsertRange(swigCPtr, index, VectorOfIndependentVariable.getCPtr(values));
      if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    }

    public void RemoveAt(int index) {
      GHSwigDllWrapperPINVOKE.VectorOfIndependentVariable_RemoveAt(swigCPtr, index);
      if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    }

    public void RemoveRange(int index, int count) {
      // Range validity is judged natively and reported as a pending exception.
      GHSwigDllWrapperPINVOKE.VectorOfIndependentVariable_RemoveRange(swigCPtr, index, count);
      if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    }

    public static VectorOfIndependentVariable Repeat(IndependentVariable value, int count) {
      // Static factory: native code fills a new vector with count entries from value's handle, and
      // the result is wrapped as owned or null on a zero pointer.
      IntPtr cPtr = GHSwigDllWrapperPINVOKE.VectorOfIndependentVariable_Repeat(IndependentVariable.getCPtr(value), count);
      VectorOfIndependentVariable ret = (cPtr == IntPtr.Zero) ? null : new VectorOfIndependentVariable(cPtr, true);
      if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }

    public void Reverse() {
      GHSwigDllWrapperPINVOKE.VectorOfIndependentVariable_Reverse__SWIG_0(swigCPtr);
      if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    }

    public void Reverse(int index, int count) {
      // Reverses only the given slice; bad bounds come back as a pending exception.
      GHSwigDllWrapperPINVOKE.VectorOfIndependentVariable_Reverse__SWIG_1(swigCPtr, index, count);
      if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    }

    public void SetRange(int index, VectorOfIndependentVariable values) {
      // Overwrites elements starting at index with the contents of values, passed by handle.
      GHSwigDllWrapperPINVOKE.VectorOfIndependentVariable_SetRange(swigCPtr, index, VectorOfIndependentVariable.getCPtr(values));
      if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    }

}
