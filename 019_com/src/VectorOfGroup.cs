/*
 * Presents a natively allocated list of Group objects as a managed, list-like collection. Every
 * operation hands the stored native handle to a GHSwigDllWrapperPINVOKE entry point. It then
 * checks SWIGPendingException, so any error recorded by the native call is rethrown as a managed
 * exception. The swigCMemOwn flag decides whether Dispose or the finalizer deletes the native
 * vector, and swigRelease passes that duty to the caller. Enumeration goes through the nested
 * enumerator, which reads items through the indexer and stops once the element count differs from
 * the count it saw at creation.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections;
using System.Collections.Generic;

public class VectorOfGroup :  IDisposable, IEnumerable
    , IEnumerable<Group>
{
  /// <summary>
  /// Handle to the native vector; replaced by a zero handle on disposal, so later calls pass a null
  /// pointer to native code.
  /// </summary>
  private HandleRef swigCPtr;
  /// <summary>
  /// True while this wrapper must delete the native vector; Dispose and swigRelease clear it so the
  /// delete runs at most once.
  /// </summary>
  protected bool swigCMemOwn;

  /// <summary>
  /// Wraps an existing pointer; with cMemoryOwn false, Dispose only drops the handle and never
  /// deletes the native vector.
  /// </summary>
  internal VectorOfGroup(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(VectorOfGroup obj) {
    // A null wrapper maps to a zero handle, so native entry points receive a null pointer instead
    // of the managed side throwing NullReferenceException.
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// Clears ownership before calling Dispose, so Dispose zeroes the handle without deleting
  /// anything and the caller receives a still-live pointer it must now free. Throws when the
  /// wrapper never owned the memory; a null argument yields a zero handle.
  /// </summary>
  internal static HandleRef swigRelease(VectorOfGroup obj) {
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

  ~VectorOfGroup() {
    // The finalizer passes false, but owned native memory is still deleted because Dispose(bool)
    // ignores the flag.
    Dispose(false);
  }

  public void Dispose() {
    Dispose(true);
    GC.SuppressFinalize(this);
  }

  /// <summary>
  /// Locked on the instance; the zero-handle test makes repeated calls no-ops after the first.
  /// </summary>
  protected virtual void Dispose(bool disposing) {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          GHSwigDllWrapperPINVOKE.delete_VectorOfGroup(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
    }
  }

    /// <summary>
    /// Chains to the parameterless constructor for an empty native vector, then appends in
    /// enumeration order. foreach casts each item to Group, so a foreign item throws
    /// InvalidCastException after the earlier items were already added.
    /// </summary>
    public VectorOfGroup(System.Collections.IEnumerable c) : this() {
      if (c == null)
        throw new ArgumentNullException("c");
      foreach (Group element in c) {
        this.Add(element);
      }
    }

    public VectorOfGroup(System.Collections.Generic.IEnumerable<Group> c) : this() {
      if (c == null)
        throw new ArgumentNullException("c");
      foreach (Group element in c) {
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
    /// Bounds are checked natively; an out-of-range index surfaces as the pending exception
    /// rethrown by getitem or setitem.
    /// </summary>
    public Group this[int index]  {
      get {
        return getitem(index);
      }
      set {
        setitem(index, value);
      }
    }

    /// <summary>
    /// The setter rejects negatives before the uint cast, which would turn -1 into 4294967295, and
    /// rejects values below the current count. For example, with 5 items, setting 3 throws while
    /// setting 10 reserves room for 10.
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
    /// Narrows the native size to int; CopyTo bounds, ToArray sizing and the enumerator's change
    /// detection all read it.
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

    public void CopyTo(Group[] array)
    {
      CopyTo(0, array, 0, this.Count);
    }

    public void CopyTo(Group[] array, int arrayIndex)
    {
      CopyTo(0, array, arrayIndex, this.Count);
    }

    /// <summary>
    /// Every argument is validated before any copying, so a rejected call leaves array untouched.
    /// With Count 5, index 3 and count 3 give 6 &gt; 5 and throw. Index 2 and count 3 into a 4-slot
    /// array at arrayIndex 1 give 4 ≤ 4 and fill slots 1..3 from items 2..4. Items come from
    /// getitemcopy, not the indexer.
    /// </summary>
    public void CopyTo(int index, Group[] array, int arrayIndex, int count)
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

    public Group[] ToArray() {
      // Sized exactly to Count, so an empty vector yields a zero-length array.
      Group[] array = new Group[this.Count];
      this.CopyTo(array);
      return array;
    }

    IEnumerator<Group> System.Collections.Generic.IEnumerable<Group>.GetEnumerator() {
      return new VectorOfGroupEnumerator(this);
    }

    IEnumerator IEnumerable.GetEnumerator() {
      return new VectorOfGroupEnumerator(this);
    }

    /// <summary>
    /// Returning the concrete enumerator type lets foreach call it directly instead of going
    /// through the interface.
    /// </summary>
    public VectorOfGroupEnumerator GetEnumerator() {
      return new VectorOfGroupEnumerator(this);
    }

    // Type-safe enumerator
    /// Note that the IEnumerator documentation requires an InvalidOperationException to be thrown
    /// whenever the collection is modified. This has been done for changes in the size of the
    /// collection but not when one of the elements of the collection is modified as it is a bit
    /// tricky to detect unmanaged code that modifies the collection under our feet.
    public sealed class VectorOfGroupEnumerator : System.Collections.IEnumerator
    , System.Collections.Generic.IEnumerator<Group>
    {
      private VectorOfGroup collectionRef;
      /// <summary>
      /// -1 means MoveNext has not yet succeeded.
      /// </summary>
      private int currentIndex;
      private object currentObject;
      /// <summary>
      /// Count captured at construction; any later difference is treated as modification.
      /// </summary>
      private int currentSize;

      public VectorOfGroupEnumerator(VectorOfGroup collection) {
        collectionRef = collection;
        currentIndex = -1;
        currentObject = null;
        currentSize = collectionRef.Count;
      }

      // Type-safe iterator Current
      public Group Current {
        // Checks run in order: not started, past the snapshot end, then a null currentObject,
        // which a failed MoveNext leaves behind.
        get {
          if (currentIndex == -1)
            throw new System.InvalidOperationException("Enumeration not started.");
          if (currentIndex > currentSize - 1)
            throw new System.InvalidOperationException("Enumeration finished.");
          if (currentObject == null)
            throw new System.InvalidOperationException("Collection modified.");
          return (Group)currentObject;
        }
      }

      // Type-unsafe IEnumerator.Current
      object System.Collections.IEnumerator.Current {
        get {
          return Current;
        }
      }

      /// <summary>
      /// Re-reads Count on each call, and a move succeeds only if the next index fits and the count
      /// still equals the snapshot. With a snapshot of 3 and an Add that makes Count 4, the next
      /// call returns false mid-way. On failure the index stays put and currentObject is cleared.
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
      /// Rewinds first and then checks, so a changed count still throws but leaves the enumerator
      /// at the start with its old snapshot.
      /// </summary>
      public void Reset() {
        currentIndex = -1;
        currentObject = null;
        if (collectionRef.Count != currentSize) {
          throw new System.InvalidOperationException("Collection modified.");
        }
      }

      /// <summary>
      /// Holds no native resource; only clears the position.
      /// </summary>
      public void Dispose() {
        currentIndex = -1;
        currentObject = null;
      }
    }

    public VectorOfGroup() : this(GHSwigDllWrapperPINVOKE.new_VectorOfGroup__SWIG_0(), true) {
      // The native pointer is already wrapped as owned when a pending native error is thrown here.
      if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    }

    /// <summary>
    /// A null other reaches native code as a zero handle via getCPtr.
    /// </summary>
    public VectorOfGroup(VectorOfGroup other) : this(GHSwigDllWrapperPINVOKE.new_VectorOfGroup__SWIG_1(VectorOfGroup.getCPtr(other)), true) {
      if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    }

    public void Clear() {
      GHSwigDllWrapperPINVOKE.VectorOfGroup_Clear(swigCPtr);
      if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    }

    public void Add(Group x) {
      // A null x is passed as a zero handle through Group.getCPtr.
      GHSwigDllWrapperPINVOKE.VectorOfGroup_Add(swigCPtr, Group.getCPtr(x));
      if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    }

    /// <summary>
    /// size, empty, capacity and reserve are private and reached only through Count, IsEmpty and
    /// Capacity.
    /// </summary>
    private uint size() {
      uint ret = GHSwigDllWrapperPINVOKE.VectorOfGroup_size(swigCPtr);
      if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }

    private bool empty() {
      bool ret = GHSwigDllWrapperPINVOKE.VectorOfGroup_empty(swigCPtr);
      if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }

    private uint capacity() {
      uint ret = GHSwigDllWrapperPINVOKE.VectorOfGroup_capacity(swigCPtr);
      if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }

    private void reserve(uint n) {
      GHSwigDllWrapperPINVOKE.VectorOfGroup_reserve(swigCPtr, n);
      if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    }

    public VectorOfGroup(int capacity) : this(GHSwigDllWrapperPINVOKE.new_VectorOfGroup__SWIG_2(capacity), true) {
      if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    }

    /// <summary>
    /// A non-zero pointer is wrapped in a new Group marked as owning it; a zero pointer becomes
    /// null.
    /// </summary>
    private Group getitemcopy(int index) {
      IntPtr cPtr = GHSwigDllWrapperPINVOKE.VectorOfGroup_getitemcopy(swigCPtr, index);
      Group ret = (cPtr == IntPtr.Zero) ? null : new Group(cPtr, true);
      if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }

    private Group getitem(int index) {
      IntPtr cPtr = GHSwigDllWrapperPINVOKE.VectorOfGroup_getitem(swigCPtr, index);
      // Same wrapping as getitemcopy: owning Group for a non-zero pointer, null otherwise.
      Group ret = (cPtr == IntPtr.Zero) ? null : new Group(cPtr, true);
      if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }

    private void setitem(int index, Group val) {
      GHSwigDllWrapperPINVOKE.VectorOfGroup_setitem(swigCPtr, index, Group.getCPtr(val));
      if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    }

    public void AddRange(VectorOfGroup values) {
      // The other vector is passed by handle; a null argument becomes a zero handle.
      GHSwigDllWrapperPINVOKE.VectorOfGroup_AddRange(swigCPtr, VectorOfGroup.getCPtr(values));
      if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    }

    public VectorOfGroup GetRange(int index, int count) {
      IntPtr cPtr = GHSwigDllWrapperPINVOKE.VectorOfGroup_GetRange(swigCPtr, index, count);
      // The result gets its own owning wrapper, or is null when native code returns a zero
      // pointer.
      VectorOfGroup ret = (cPtr == IntPtr.Zero) ? null : new VectorOfGroup(cPtr, true);
      if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }

    public void Insert(int index, Group x) {
      GHSwigDllWrapperPINVOKE.VectorOfGroup_Insert(swigCPtr, index, Group.getCPtr(x));
      if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    }

    public void InsertRange(int index, VectorOfGroup values) {
      GHSwigDllWrapperPINVOKE.VectorOfGroup_InsertRange(swigCPtr, index, VectorOfGroup.getCPtr(values));
      if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    }

    public void RemoveAt(int index) {
      GHSwigDllWrapperPINVOKE.VectorOfGroup_RemoveAt(swigCPtr, index);
      if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    }

    public void RemoveRange(int index, int count) {
      GHSwigDllWrapperPINVOKE.VectorOfGroup_RemoveRange(swigCPtr, index, count);
      if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    }

    public static VectorOfGroup Repeat(Group value, int count) {
      // Static: builds a new native vector with count entries from value's handle and returns it
      // as an owning wrapper, or null on a zero pointer.
      IntPtr cPtr = GHSwigDllWrapperPINVOKE.VectorOfGroup_Repeat(Group.getCPtr(value), count);
      VectorOfGroup ret = (cPtr == IntPtr.Zero) ? null : new VectorOfGroup(cPtr, true);
      if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }

    public void Reverse() {
      GHSwigDllWrapperPINVOKE.VectorOfGroup_Reverse__SWIG_0(swigCPtr);
      if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    }

    public void Reverse(int index, int count) {
      // The sub-range is checked natively; errors come back through the pending-exception check.
      GHSwigDllWrapperPINVOKE.VectorOfGroup_Reverse__SWIG_1(swigCPtr, index, count);
      if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    }

    public void SetRange(int index, VectorOfGroup values) {
      // Overwrites elements from index onward with the contents of values, passed by handle.
      GHSwigDllWrapperPINVOKE.VectorOfGroup_SetRange(swigCPtr, index, VectorOfGroup.getCPtr(values));
      if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    }

}
