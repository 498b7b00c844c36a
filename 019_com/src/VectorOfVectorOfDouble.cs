/*
 * Wraps a native vector whose elements are themselves VectorOfDouble vectors. It offers list
 * operations that pass swigCPtr to GHSwigDllWrapperPINVOKE and rethrow any exception left pending
 * by the native call. swigCMemOwnBase records whether Dispose or the finalizer deletes the native
 * vector, and no method here releases that ownership to a caller. Element reads differ by path:
 * the indexer and enumerator get non-owning VectorOfDouble wrappers from getitem, while CopyTo and
 * ToArray get owning ones from getitemcopy. The nested enumerator fixes Count at creation and
 * stops once the size changes.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections;
using System.Collections.Generic;

public class VectorOfVectorOfDouble : IDisposable, IEnumerable
    , IEnumerable<VectorOfDouble>
{
  /// <summary>
  /// Native vector handle targeted by every call below; it is set to a zero handle once Dispose
  /// runs.
  /// </summary>
  private HandleRef swigCPtr;
  /// <summary>
  /// Private ownership flag; only Dispose clears it, just before the single native delete.
  /// </summary>
  private bool swigCMemOwnBase;

  /// <summary>
  /// Adopts the pointer without copying; cMemoryOwn false leaves deletion to whoever owns the
  /// native vector.
  /// </summary>
  internal VectorOfVectorOfDouble(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwnBase = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(VectorOfVectorOfDouble obj) {
    // Null maps to a zero handle, which lets null wrappers be passed to native calls.
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~VectorOfVectorOfDouble() {
    // The finalizer releases the same way as Dispose, because the disposing argument is never
    // consulted.
    Dispose(false);
  }

  /// <summary>Releases all resources used by this VectorOfVectorOfDouble</summary>
  public void Dispose() {
      Dispose(true);
      // Suppressing finalization after an explicit release avoids a second, empty pass.
      GC.SuppressFinalize(this);
  }

  protected virtual void Dispose(bool disposing) {
    // The lock makes the check-then-delete step atomic between concurrent Dispose calls.
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwnBase) {
          swigCMemOwnBase = false;
          GHSwigDllWrapperPINVOKE.delete_VectorOfVectorOfDouble(swigCPtr);
        }
        // Zeroed whether owned or not, so later Dispose calls skip everything.
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
    }
  }

 /// <summary>
 /// The empty native vector exists before c is checked. Each item is cast to VectorOfDouble, and a
 /// wrong type throws partway through the fill.
 /// </summary>
 public VectorOfVectorOfDouble(IEnumerable c) : this() {
    if (c == null)
      throw new ArgumentNullException("c");
    foreach (VectorOfDouble element in c) {
      this.Add(element);
    }
  }

 /// <summary>
 /// Appends each inner vector through Add, one native call per element.
 /// </summary>
 public VectorOfVectorOfDouble(IEnumerable<VectorOfDouble> c) : this() {
    if (c == null)
      throw new ArgumentNullException("c");
    foreach (VectorOfDouble element in c) {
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
  /// The getter returns a wrapper built with ownership false, so disposing it never deletes the
  /// native element. Assignment passes the value's handle to setitem.
  /// </summary>
  public VectorOfDouble this[int index]  {
    get {
      return getitem(index);
    }
    set {
      setitem(index, value);
    }
  }

  public int Capacity {
    get {
      return (int)capacity();
    } 
    set {
      // Order matters: negatives are rejected before the uint cast. A target below the current
      // size throws, e.g. 2 when holding 4 rows.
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
      // The unsigned native size is cast to int.
      return (int)size();
    }
  }

  public bool IsSynchronized {
    get {
      return false;
    }
  }

  public void CopyTo(VectorOfDouble[] array)
  {
    CopyTo(0, array, 0, this.Count);
  }

  public void CopyTo(VectorOfDouble[] array, int arrayIndex)
  {
    CopyTo(0, array, arrayIndex, this.Count);
  }

  /// <summary>
  /// Every argument is checked before copying, so a failure writes nothing. Example: Count 3, index
  /// 1 and count 2 copies rows 1 and 2; count 3 fails because 1+3 &gt; 3.
  /// </summary>
  public void CopyTo(int index, VectorOfDouble[] array, int arrayIndex, int count)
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

  public VectorOfDouble[] ToArray() {
    // The array is sized from Count, so the full-length CopyTo fits exactly.
    VectorOfDouble[] array = new VectorOfDouble[this.Count];
    this.CopyTo(array);
    return array;
  }

  IEnumerator<VectorOfDouble> IEnumerable<VectorOfDouble>.GetEnumerator() {
    return new VectorOfVectorOfDoubleEnumerator(this);
  }

  IEnumerator IEnumerable.GetEnumerator() {
    return new VectorOfVectorOfDoubleEnumerator(this);
  }

  /// <summary>Returns an enumerator that can iterate through a VectorOfVectorOfDouble</summary>
  public VectorOfVectorOfDoubleEnumerator GetEnumerator() {
    // The typed enumerator is returned directly here and through both interface implementations.
    return new VectorOfVectorOfDoubleEnumerator(this);
  }

  /// <summary>Type-safe enumerator
  /// Note that the IEnumerator documentation requires an InvalidOperationException to be thrown
  /// whenever the collection is modified. This has been done for changes in the size of the
  /// collection but not when one of the elements of the collection is modified as it is a bit
  /// tricky to detect unmanaged code that modifies the collection under our feet.</summary>
  public sealed class VectorOfVectorOfDoubleEnumerator : System.Collections.IEnumerator
    , IEnumerator<VectorOfDouble>
    , System.IDisposable
  {
    /// <summary>
    /// Vector being walked; Count and the indexer are queried on it at each step.
    /// </summary>
    private VectorOfVectorOfDouble collectionRef;
    /// <summary>
    /// Set to -1 before the first MoveNext.
    /// </summary>
    private int currentIndex;
    /// <summary>
    /// Last fetched element, or null once a move fails.
    /// </summary>
    private object currentObject;
    /// <summary>
    /// Snapshot of Count from construction, compared on every MoveNext.
    /// </summary>
    private int currentSize;

    /// <summary>Type-safe enumerator
    /// Note that the IEnumerator documentation requires an InvalidOperationException to be thrown
    /// whenever the collection is modified. This has been done for changes in the size of the
    /// collection but not when one of the elements of the collection is modified as it is a bit
    /// tricky to detect unmanaged code that modifies the collection under our feet.</summary>
    public VectorOfVectorOfDoubleEnumerator(VectorOfVectorOfDouble collection) {
      collectionRef = collection;
      currentIndex = -1;
      currentObject = null;
      currentSize = collectionRef.Count;
    }

    /// <summary>Type-safe iterator Current</summary>
    public VectorOfDouble Current {
      get {
        // These checks run in order: not started, past the snapshot end, then no cached element.
        if (currentIndex == -1)
          throw new InvalidOperationException("Enumeration not started.");
        if (currentIndex > currentSize - 1)
          throw new InvalidOperationException("Enumeration finished.");
        // After MoveNext returns false, currentIndex stays on the last row, so this check is the
        // one that throws.
        if (currentObject == null)
          throw new InvalidOperationException("Collection modified.");
        return (VectorOfDouble)currentObject;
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
      // Example: with snapshot 2, moves succeed for indexes 0 and 1; a third call fails because 2
      // < 2 is false, and any Add or RemoveAt before that also fails it.
      bool moveOkay = (currentIndex+1 < size) && (size == currentSize);
      if (moveOkay) {
        currentIndex++;
        // The indexer hands back a non-owning wrapper, so the cached element doesn't delete native
        // data when collected.
        currentObject = collectionRef[currentIndex];
      } else {
        currentObject = null;
      }
      return moveOkay;
    }

    /// <summary>Type-safe iterator Reset</summary>
    public void Reset() {
      currentIndex = -1;
      currentObject = null;
      // The snapshot stays as it was, so Reset can't revive an enumerator whose vector changed
      // size.
      if (collectionRef.Count != currentSize) {
        throw new InvalidOperationException("Collection modified.");
      }
    }

    public void Dispose() {
        // Clears only the position and cache; the vector itself stays usable.
        currentIndex = -1;
        currentObject = null;
    }
  }

  public VectorOfVectorOfDouble() : this(GHSwigDllWrapperPINVOKE.new_VectorOfVectorOfDouble__SWIG_0(), true) {
    // Same pending-exception step as every native call below, thrown once the native vector has
    // been created.
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Builds an owned native copy of other; null becomes a zero handle.
  /// </summary>
  public VectorOfVectorOfDouble(VectorOfVectorOfDouble other) : this(GHSwigDllWrapperPINVOKE.new_VectorOfVectorOfDouble__SWIG_1(VectorOfVectorOfDouble.getCPtr(other)), true) {
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public void Clear() {
    GHSwigDllWrapperPINVOKE.VectorOfVectorOfDouble_Clear(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public void Add(VectorOfDouble x) {
    // The inner vector is passed by handle.
    GHSwigDllWrapperPINVOKE.VectorOfVectorOfDouble_Add(swigCPtr, VectorOfDouble.getCPtr(x));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// size, empty, capacity and reserve are private helpers behind Count, IsEmpty and Capacity.
  /// </summary>
  private uint size() {
    uint ret = GHSwigDllWrapperPINVOKE.VectorOfVectorOfDouble_size(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  private bool empty() {
    bool ret = GHSwigDllWrapperPINVOKE.VectorOfVectorOfDouble_empty(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  private uint capacity() {
    uint ret = GHSwigDllWrapperPINVOKE.VectorOfVectorOfDouble_capacity(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  private void reserve(uint n) {
    GHSwigDllWrapperPINVOKE.VectorOfVectorOfDouble_reserve(swigCPtr, n);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// capacity goes to the native constructor unchecked.
  /// </summary>
  public VectorOfVectorOfDouble(int capacity) : this(GHSwigDllWrapperPINVOKE.new_VectorOfVectorOfDouble__SWIG_2(capacity), true) {
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  private VectorOfDouble getitemcopy(int index) {
    // The copy is wrapped as owning, with no zero-pointer check, unlike GetRange and Repeat.
    VectorOfDouble ret = new VectorOfDouble(GHSwigDllWrapperPINVOKE.VectorOfVectorOfDouble_getitemcopy(swigCPtr, index), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  private VectorOfDouble getitem(int index) {
    // Ownership false: disposing this wrapper leaves the element inside the native vector.
    VectorOfDouble ret = new VectorOfDouble(GHSwigDllWrapperPINVOKE.VectorOfVectorOfDouble_getitem(swigCPtr, index), false);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  private void setitem(int index, VectorOfDouble val) {
    GHSwigDllWrapperPINVOKE.VectorOfVectorOfDouble_setitem(swigCPtr, index, VectorOfDouble.getCPtr(val));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public void AddRange(VectorOfVectorOfDouble values) {
    // values is passed by handle; a null wrapper becomes a zero handle through getCPtr.
    GHSwigDllWrapperPINVOKE.VectorOfVectorOfDouble_AddRange(swigCPtr, VectorOfVectorOfDouble.getCPtr(values));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public VectorOfVectorOfDouble GetRange(int index, int count) {
    IntPtr cPtr = GHSwigDllWrapperPINVOKE.VectorOfVectorOfDouble_GetRange(swigCPtr, index, count);
    // A new owned vector of the selected rows, or null for a zero pointer.
    VectorOfVectorOfDouble ret = (cPtr == IntPtr.Zero) ? null : new VectorOfVectorOfDouble(cPtr, true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// This and the later range methods pass index and count with no managed check, relying on the
  /// pending-exception step for errors.
  /// </summary>
  public void Insert(int index, VectorOfDouble x) {
    GHSwigDllWrapperPINVOKE.VectorOfVectorOfDouble_Insert(swigCPtr, index, VectorOfDouble.getCPtr(x));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public void InsertRange(int index, VectorOfVectorOfDouble values) {
    GHSwigDllWrapperPINVOKE.VectorOfVectorOfDouble_InsertRange(swigCPtr, index, VectorOfVectorOfDouble.getCPtr(values));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public void RemoveAt(int index) {
    GHSwigDllWrapperPINVOKE.VectorOfVectorOfDouble_RemoveAt(swigCPtr, index);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public void RemoveRange(int index, int count) {
    GHSwigDllWrapperPINVOKE.VectorOfVectorOfDouble_RemoveRange(swigCPtr, index, count);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public static VectorOfVectorOfDouble Repeat(VectorOfDouble value, int count) {
    // Static: builds a new owned vector of count entries from value's handle, or returns null for
    // a zero pointer.
    IntPtr cPtr = GHSwigDllWrapperPINVOKE.VectorOfVectorOfDouble_Repeat(VectorOfDouble.getCPtr(value), count);
    VectorOfVectorOfDouble ret = (cPtr == IntPtr.Zero) ? null : new VectorOfVectorOfDouble(cPtr, true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public void Reverse() {
    GHSwigDllWrapperPINVOKE.VectorOfVectorOfDouble_Reverse__SWIG_0(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public void Reverse(int index, int count) {
    GHSwigDllWrapperPINVOKE.VectorOfVectorOfDouble_Reverse__SWIG_1(swigCPtr, index, count);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public void SetRange(int index, VectorOfVectorOfDouble values) {
    GHSwigDllWrapperPINVOKE.VectorOfVectorOfDouble_SetRange(swigCPtr, index, VectorOfVectorOfDouble.getCPtr(values));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

}
