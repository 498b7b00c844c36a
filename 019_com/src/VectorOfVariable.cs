/*
 * Wraps a native vector of Variable objects behind a list-like managed API. Each operation passes
 * the native handle in swigCPtr to a GHSwigDllWrapperPINVOKE entry point, then rethrows any
 * exception the native call left pending. Ownership is tracked by swigCMemOwn, and Dispose, the
 * finalizer and swigRelease work together so the native vector is deleted at most once.
 * swigRelease can also hand that duty to a caller. Element reads go through getitem and
 * getitemcopy, which wrap returned pointers in new Variable objects. The nested enumerator fixes
 * Count when created and stops once the size changes.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections;
using System.Collections.Generic;

public class VectorOfVariable : IDisposable, IEnumerable
    , IEnumerable<Variable>
{
  /// <summary>
  /// Handle to the native vector that every native call below targets; it becomes a zero handle
  /// after Dispose.
  /// </summary>
  private HandleRef swigCPtr;
  /// <summary>
  /// When true, Dispose deletes the native vector; Dispose and swigRelease clear it first, so
  /// deletion happens once.
  /// </summary>
  protected bool swigCMemOwn;

  /// <summary>
  /// Wraps an existing native pointer as is; cMemoryOwn decides whether this wrapper is responsible
  /// for deleting it.
  /// </summary>
  internal VectorOfVariable(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(VectorOfVariable obj) {
    // A null wrapper maps to a zero handle, so native calls receive a null pointer instead of
    // failing on a managed null.
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }


    /// <summary>
    /// Throws if this wrapper doesn't own the vector. Otherwise it clears the flag before Dispose,
    /// so Dispose only zeroes the handle and skips deletion, and returns the old handle for the
    /// caller to own; the wrapper can't be used afterwards.
    /// </summary>
    internal static HandleRef swigRelease(VectorOfVariable obj) {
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
  /// The disposing flag isn't read, so the finalizer releases the native vector exactly as an
  /// explicit Dispose does.
  /// </summary>
  ~VectorOfVariable() {
    Dispose(false);
  }

  /// <summary>Releases all resources used by this VectorOfVariable</summary>
  public void Dispose() {
      Dispose(true);
      // After an explicit release the finalizer has nothing left to do.
      GC.SuppressFinalize(this);
  }

  protected virtual void Dispose(bool disposing) {
    // Locking keeps two concurrent Dispose calls from both seeing a nonzero handle and deleting
    // the vector twice.
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          GHSwigDllWrapperPINVOKE.delete_VectorOfVariable(swigCPtr);
        }
        // The handle is zeroed even when not owned, so a repeated Dispose finds a zero handle and
        // does nothing.
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
    }
  }

 /// <summary>
 /// The parameterless constructor has already created an empty native vector before the null check.
 /// The typed foreach casts each item, so a non-Variable element throws InvalidCastException after
 /// earlier elements were added.
 /// </summary>
 public VectorOfVariable(IEnumerable c) : this() {
    if (c == null)
      throw new ArgumentNullException("c");
    foreach (Variable element in c) {
      this.Add(element);
    }
  }

 /// <summary>
 /// Same fill path as the untyped overload, one native Add per element.
 /// </summary>
 public VectorOfVariable(IEnumerable<Variable> c) : this() {
    if (c == null)
      throw new ArgumentNullException("c");
    foreach (Variable element in c) {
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
  /// The getter wraps the returned pointer in a new owning Variable, or null for a zero pointer.
  /// The setter passes the value's handle. No managed bounds check is made here.
  /// </summary>
  public Variable this[int index]  {
    get {
      return getitem(index);
    }
    set {
      setitem(index, value);
    }
  }

  public int Capacity {
    get {
      // The native size and capacity are unsigned and are cast to int for the managed API.
      return (int)capacity();
    } 
    set {
      // The negative check runs before the uint cast, which would turn -1 into 4294967295. Values
      // below the current size also throw: with 5 elements, 3 fails while 5 or 8 reaches reserve.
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

  public void CopyTo(Variable[] array)
  {
    CopyTo(0, array, 0, this.Count);
  }

  public void CopyTo(Variable[] array, int arrayIndex)
  {
    CopyTo(0, array, arrayIndex, this.Count);
  }

  /// <summary>
  /// All arguments are checked before anything is copied, so a throw leaves array untouched.
  /// Example: with Count 4, index 2 and count 3 gives 5 &gt; 4 and throws, while count 2 copies
  /// elements 2 and 3.
  /// </summary>
  public void CopyTo(int index, Variable[] array, int arrayIndex, int count)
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

  public Variable[] ToArray() {
    // The array is sized to the current Count, so the full-length CopyTo passes its size check.
    Variable[] array = new Variable[this.Count];
    this.CopyTo(array);
    return array;
  }

  IEnumerator<Variable> IEnumerable<Variable>.GetEnumerator() {
    return new VectorOfVariableEnumerator(this);
  }

  IEnumerator IEnumerable.GetEnumerator() {
    return new VectorOfVariableEnumerator(this);
  }

  /// <summary>Returns an enumerator that can iterate through a VectorOfVariable</summary>
  public VectorOfVariableEnumerator GetEnumerator() {
    // foreach on a VectorOfVariable variable picks this typed overload; both interface versions
    // return the same enumerator type.
    return new VectorOfVariableEnumerator(this);
  }

  /// <summary>Type-safe enumerator
  /// Note that the IEnumerator documentation requires an InvalidOperationException to be thrown
  /// whenever the collection is modified. This has been done for changes in the size of the
  /// collection but not when one of the elements of the collection is modified as it is a bit
  /// tricky to detect unmanaged code that modifies the collection under our feet.</summary>
  public sealed class VectorOfVariableEnumerator : System.Collections.IEnumerator
    , IEnumerator<Variable>
    , System.IDisposable
  {
    /// <summary>
    /// Vector being iterated; each MoveNext reads its Count and indexer, so each step makes native
    /// calls.
    /// </summary>
    private VectorOfVariable collectionRef;
    /// <summary>
    /// Set to -1 before the first MoveNext and after Reset or Dispose.
    /// </summary>
    private int currentIndex;
    /// <summary>
    /// Cached element; set to null after a failed MoveNext, which is how Current detects that no
    /// element is available.
    /// </summary>
    private object currentObject;
    /// <summary>
    /// Count taken at creation; any later size difference stops iteration.
    /// </summary>
    private int currentSize;

    /// <summary>Type-safe enumerator
    /// Note that the IEnumerator documentation requires an InvalidOperationException to be thrown
    /// whenever the collection is modified. This has been done for changes in the size of the
    /// collection but not when one of the elements of the collection is modified as it is a bit
    /// tricky to detect unmanaged code that modifies the collection under our feet.</summary>
    public VectorOfVariableEnumerator(VectorOfVariable collection) {
      collectionRef = collection;
      currentIndex = -1;
      currentObject = null;
      currentSize = collectionRef.Count;
    }

    /// <summary>Type-safe iterator Current</summary>
    public Variable Current {
      get {
        if (currentIndex == -1)
          throw new InvalidOperationException("Enumeration not started.");
        if (currentIndex > currentSize - 1)
          throw new InvalidOperationException("Enumeration finished.");
        // This also throws when the element itself came back as null from getitem, not only after
        // a size change.
        if (currentObject == null)
          throw new InvalidOperationException("Collection modified.");
        return (Variable)currentObject;
      }
    }

    // Type-unsafe IEnumerator.Current
    object IEnumerator.Current {
      get {
        return Current;
      }
    }

    /// <summary>Type-safe iterator MoveNext</summary>
    public bool MoveNext() {
      int size = collectionRef.Count;
      // A move happens only when another element exists and the size still matches the snapshot.
      // With snapshot 3 and an Add making Count 4, MoveNext returns false even at the start.
      bool moveOkay = (currentIndex+1 < size) && (size == currentSize);
      if (moveOkay) {
        currentIndex++;
        currentObject = collectionRef[currentIndex];
      } else {
        // currentIndex keeps its last value, so Current reaches the null check and throws after
        // iteration ends.
        currentObject = null;
      }
      return moveOkay;
    }

    /// <summary>Type-safe iterator Reset</summary>
    public void Reset() {
      currentIndex = -1;
      currentObject = null;
      // The position is restored before the size check. The snapshot isn't refreshed, so after a
      // size change both Reset and MoveNext keep failing.
      if (collectionRef.Count != currentSize) {
        throw new InvalidOperationException("Collection modified.");
      }
    }

    public void Dispose() {
        // Only the position is reset; the enumerator holds no native resource and leaves the
        // vector alive.
        currentIndex = -1;
        currentObject = null;
    }
  }

  public VectorOfVariable() : this(GHSwigDllWrapperPINVOKE.new_VectorOfVariable__SWIG_0(), true) {
    // This follows every native call in the class: if the native side recorded an exception, it is
    // retrieved and thrown here as a managed exception.
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Copies other into a new owned native vector; a null other is passed as a zero handle.
  /// </summary>
  public VectorOfVariable(VectorOfVariable other) : this(GHSwigDllWrapperPINVOKE.new_VectorOfVariable__SWIG_1(VectorOfVariable.getCPtr(other)), true) {
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public void Clear() {
    GHSwigDllWrapperPINVOKE.VectorOfVariable_Clear(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public void Add(Variable x) {
    GHSwigDllWrapperPINVOKE.VectorOfVariable_Add(swigCPtr, Variable.getCPtr(x));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// size, empty, capacity and reserve stay private; callers use Count, IsEmpty and Capacity
  /// instead.
  /// </summary>
  private uint size() {
    uint ret = GHSwigDllWrapperPINVOKE.VectorOfVariable_size(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  private bool empty() {
    bool ret = GHSwigDllWrapperPINVOKE.VectorOfVariable_empty(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  private uint capacity() {
    uint ret = GHSwigDllWrapperPINVOKE.VectorOfVariable_capacity(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  private void reserve(uint n) {
    GHSwigDllWrapperPINVOKE.VectorOfVariable_reserve(swigCPtr, n);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// capacity is passed to the native constructor with no managed check.
  /// </summary>
  public VectorOfVariable(int capacity) : this(GHSwigDllWrapperPINVOKE.new_VectorOfVariable__SWIG_2(capacity), true) {
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  private Variable getitemcopy(int index) {
    IntPtr cPtr = GHSwigDllWrapperPINVOKE.VectorOfVariable_getitemcopy(swigCPtr, index);
    // A zero pointer yields null; otherwise the new wrapper owns the returned copy.
    Variable ret = (cPtr == IntPtr.Zero) ? null : new Variable(cPtr, true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  private Variable getitem(int index) {
    IntPtr cPtr = GHSwigDllWrapperPINVOKE.VectorOfVariable_getitem(swigCPtr, index);
    Variable ret = (cPtr == IntPtr.Zero) ? null : new Variable(cPtr, true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  private void setitem(int index, Variable val) {
    GHSwigDllWrapperPINVOKE.VectorOfVariable_setitem(swigCPtr, index, Variable.getCPtr(val));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// values goes to the native side as a handle; a null wrapper becomes a zero handle through
  /// getCPtr.
  /// </summary>
  public void AddRange(VectorOfVariable values) {
    GHSwigDllWrapperPINVOKE.VectorOfVariable_AddRange(swigCPtr, VectorOfVariable.getCPtr(values));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public VectorOfVariable GetRange(int index, int count) {
    IntPtr cPtr = GHSwigDllWrapperPINVOKE.VectorOfVariable_GetRange(swigCPtr, index, count);
    // The result is a new owned native vector, or null when the native call returns a zero
    // pointer.
    VectorOfVariable ret = (cPtr == IntPtr.Zero) ? null : new VectorOfVariable(cPtr, true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Index and count arguments in this and the following range methods get no managed check; any
  /// native error comes back through the pending-exception check.
  /// </summary>
  public void Insert(int index, Variable x) {
    GHSwigDllWrapperPINVOKE.VectorOfVariable_Insert(swigCPtr, index, Variable.getCPtr(x));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public void InsertRange(int index, VectorOfVariable values) {
    GHSwigDllWrapperPINVOKE.VectorOfVariable_InsertRange(swigCPtr, index, VectorOfVariable.getCPtr(values));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public void RemoveAt(int index) {
    GHSwigDllWrapperPINVOKE.VectorOfVariable_RemoveAt(swigCPtr, index);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public void RemoveRange(int index, int count) {
    GHSwigDllWrapperPINVOKE.VectorOfVariable_RemoveRange(swigCPtr, index, count);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Static factory: the new vector holds count entries built from value's handle, and the returned
  /// wrapper owns it.
  /// </summary>
  public static VectorOfVariable Repeat(Variable value, int count) {
    IntPtr cPtr = GHSwigDllWrapperPINVOKE.VectorOfVariable_Repeat(Variable.getCPtr(value), count);
    VectorOfVariable ret = (cPtr == IntPtr.Zero) ? null : new VectorOfVariable(cPtr, true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public void Reverse() {
    GHSwigDllWrapperPINVOKE.VectorOfVariable_Reverse__SWIG_0(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public void Reverse(int index, int count) {
    GHSwigDllWrapperPINVOKE.VectorOfVariable_Reverse__SWIG_1(swigCPtr, index, count);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public void SetRange(int index, VectorOfVariable values) {
    GHSwigDllWrapperPINVOKE.VectorOfVariable_SetRange(swigCPtr, index, VectorOfVariable.getCPtr(values));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

}
