/*
 * Presents a native sequence container of VectorOfVectorOfShort elements as a managed list with
 * indexing, range operations and enumeration. The wrapper keeps the native pointer in swigCPtr,
 * and swigCMemOwn records whether disposal or finalization deletes the native object. Each method
 * calls a matching GHSwigDllWrapperPINVOKE entry point and then rethrows any exception that the
 * call left pending. Element reads by index or enumeration produce non-owning wrappers, whereas
 * CopyTo and ToArray produce wrappers that own their native data. The nested enumerator notes
 * Count when it is created and refuses to advance once Count has changed.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Both the generic and non-generic IEnumerable are implemented so foreach yields typed
/// VectorOfVectorOfShort items; the fixed-size, read-only and synchronized flags below are all
/// false.
/// </summary>
public class VectorOfVectorOfVectorOfShort : IDisposable, IEnumerable, IEnumerable<VectorOfVectorOfShort>
{
  /// <summary>
  /// HandleRef pairing the native pointer with this wrapper, so the wrapper cannot be collected
  /// during a native call; it is zeroed once the wrapper is disposed or released.
  /// </summary>
  private HandleRef swigCPtr;
  /// <summary>
  /// When true, disposal deletes the native object; swigRelease sets it to false before handing the
  /// pointer out.
  /// </summary>
  protected bool swigCMemOwn;

  /// <summary>
  /// Wraps a pointer obtained elsewhere; only pass true for cMemoryOwn when this wrapper alone
  /// should free that pointer.
  /// </summary>
  internal VectorOfVectorOfVectorOfShort(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// Gives the handle that native calls expect; null maps to a zero handle.
  /// </summary>
  internal static HandleRef getCPtr(VectorOfVectorOfVectorOfShort obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// Hands ownership to the caller: a non-owning obj throws ApplicationException. Otherwise the
  /// handle is copied, the owner flag is cleared so Dispose drops the handle without deleting, and
  /// the copy is returned. A null obj returns a zero handle.
  /// </summary>
  internal static HandleRef swigRelease(VectorOfVectorOfVectorOfShort obj) {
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
  /// The finalizer frees an owned native object when Dispose was never called.
  /// </summary>
  ~VectorOfVectorOfVectorOfShort() {
    Dispose(false);
  }

  /// <summary>
  /// Releases now and suppresses the finalizer, whose work is already done.
  /// </summary>
  public void Dispose() {
    Dispose(true);
    GC.SuppressFinalize(this);
  }

  /// <summary>
  /// Safe to call repeatedly: only the first call with a live handle can delete, and every call
  /// ends with a zero handle. The lock on this serializes concurrent callers so the delete runs at
  /// most once.
  /// </summary>
  protected virtual void Dispose(bool disposing) {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        // A wrapper that does not own its pointer skips the delete but still forgets the handle.
        if (swigCMemOwn) {
          swigCMemOwn = false;
          GHSwigDllWrapperPINVOKE.delete_VectorOfVectorOfVectorOfShort(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
    }
  }

    /// <summary>
    /// Starts from an empty native vector and appends items one by one. foreach casts each item to
    /// VectorOfVectorOfShort, so a foreign element type throws InvalidCastException after earlier
    /// items were already added.
    /// </summary>
    public VectorOfVectorOfVectorOfShort(IEnumerable c) : this() {
      if (c == null)
        throw new ArgumentNullException("c");
      foreach (VectorOfVectorOfShort element in c) {
        this.Add(element);
      }
    }

    /// <summary>
    /// Appends elements in the order the sequence yields them; an empty sequence gives an empty
    /// vector.
    /// </summary>
    public VectorOfVectorOfVectorOfShort(IEnumerable<VectorOfVectorOfShort> c) : this() {
      if (c == null)
        throw new ArgumentNullException("c");
      foreach (VectorOfVectorOfShort element in c) {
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
    /// The getter wraps the element without ownership, so disposing it leaves the stored data
    /// alone; the setter sends value's handle to setitem. Out-of-range handling is up to the native
    /// call.
    /// </summary>
    public VectorOfVectorOfShort this[int index]  {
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
      // Negative values and values smaller than the element count throw. For example, with 4
      // elements, 2 is refused and 10 leads to reserve(10).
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
    /// Casts the unsigned native size to int.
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

    /// <summary>
    /// Copies the whole vector into array, starting at array index 0.
    /// </summary>
    public void CopyTo(VectorOfVectorOfShort[] array) {
      CopyTo(0, array, 0, this.Count);
    }

    /// <summary>
    /// Copies the whole vector into array, starting at arrayIndex.
    /// </summary>
    public void CopyTo(VectorOfVectorOfShort[] array, int arrayIndex) {
      CopyTo(0, array, arrayIndex, this.Count);
    }

    /// <summary>
    /// Nothing is written until all checks pass. Example: with Count 5 and a 5-slot array, index 0,
    /// arrayIndex 2 and count 3 pass (0+3 = 3 and 2+3 = 5), but count 4 fails on the array side
    /// because 2+4 = 6. Each slot gets an owning copy from getitemcopy.
    /// </summary>
    public void CopyTo(int index, VectorOfVectorOfShort[] array, int arrayIndex, int count) {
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
      // Both source and destination ranges must fit, as the sums here compare against Count and
      // array.Length.
      if (index+count > this.Count || arrayIndex+count > array.Length)
        throw new ArgumentException("Number of elements to copy is too large.");
      for (int i=0; i<count; i++)
        array.SetValue(getitemcopy(index+i), arrayIndex+i);
    }

    /// <summary>
    /// Returns a new array of owning copies, empty when Count is 0.
    /// </summary>
    public VectorOfVectorOfShort[] ToArray() {
      VectorOfVectorOfShort[] array = new VectorOfVectorOfShort[this.Count];
      this.CopyTo(array);
      return array;
    }

    IEnumerator<VectorOfVectorOfShort> IEnumerable<VectorOfVectorOfShort>.GetEnumerator() {
      return new VectorOfVectorOfVectorOfShortEnumerator(this);
    }

    IEnumerator IEnumerable.GetEnumerator() {
      return new VectorOfVectorOfVectorOfShortEnumerator(this);
    }

    /// <summary>
    /// Returns the concrete enumerator so foreach avoids interface dispatch; the two explicit
    /// interface methods return the same type.
    /// </summary>
    public VectorOfVectorOfVectorOfShortEnumerator GetEnumerator() {
      return new VectorOfVectorOfVectorOfShortEnumerator(this);
    }

    // ENUMERATOR
    public sealed class VectorOfVectorOfVectorOfShortEnumerator : System.Collections.IEnumerator, 
      System.Collections.Generic.IEnumerator<VectorOfVectorOfShort> {
      /// <summary>
      /// currentSize holds the Count seen at creation; MoveNext and Reset compare against it to
      /// detect changes.
      /// </summary>
      private VectorOfVectorOfVectorOfShort collectionRef;
      private int currentIndex;
      private object currentObject;
      private int currentSize;

      /// <summary>
      /// Begins at index -1, before the first element, and captures the current Count.
      /// </summary>
      public VectorOfVectorOfVectorOfShortEnumerator(VectorOfVectorOfVectorOfShort collection) {
        collectionRef = collection;
        currentIndex = -1;
        currentObject = null;
        currentSize = collectionRef.Count;
      }

      // Type-safe iterator Current
      public VectorOfVectorOfShort Current {
        // Throws when MoveNext has not been called, when the index is past the end, or when the
        // last MoveNext failed and cleared currentObject.
        get {
          if (currentIndex == -1)
            throw new InvalidOperationException("Enumeration not started.");
          if (currentIndex > currentSize - 1)
            throw new InvalidOperationException("Enumeration finished.");
          if (currentObject == null)
            throw new InvalidOperationException("Collection modified.");
          return (VectorOfVectorOfShort)currentObject;
        }
      }

      // Type-unsafe IEnumerator.Current
      object IEnumerator.Current {
        get {
          return Current;
        }
      }

      /// <summary>
      /// Steps forward only if another element exists and Count has not changed. Example: with 2
      /// elements the calls return true, true, false; if RemoveAt drops Count to 1 mid-walk, the
      /// next call returns false.
      /// </summary>
      public bool MoveNext() {
        int size = collectionRef.Count;
        bool moveOkay = (currentIndex+1 < size) && (size == currentSize);
        if (moveOkay) {
          currentIndex++;
          // Reads through the indexer, so the element wrapper does not own its data.
          currentObject = collectionRef[currentIndex];
        } else {
          currentObject = null;
        }
        return moveOkay;
      }

      /// <summary>
      /// Position is reset before the count check, so a throw still leaves the enumerator rewound.
      /// </summary>
      public void Reset() {
        currentIndex = -1;
        currentObject = null;
        if (collectionRef.Count != currentSize) {
          throw new InvalidOperationException("Collection modified.");
        }
      }

      /// <summary>
      /// Clears only the enumerator's own position; the vector is unaffected.
      /// </summary>
      public void Dispose() {
        currentIndex = -1;
        currentObject = null;
      }
    }

  /// <summary>
  /// Allocates an empty native vector owned by this wrapper.
  /// </summary>
  public VectorOfVectorOfVectorOfShort() : this(GHSwigDllWrapperPINVOKE.new_VectorOfVectorOfVectorOfShort__SWIG_0(), true) {
    // Every native call here is followed by this check, which retrieves and throws any exception
    // the call left pending.
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Copies other through its handle, so a null other is sent as a zero handle; the new wrapper
  /// owns the result.
  /// </summary>
  public VectorOfVectorOfVectorOfShort(VectorOfVectorOfVectorOfShort other) : this(GHSwigDllWrapperPINVOKE.new_VectorOfVectorOfVectorOfShort__SWIG_1(VectorOfVectorOfVectorOfShort.getCPtr(other)), true) {
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public void Clear() {
    GHSwigDllWrapperPINVOKE.VectorOfVectorOfVectorOfShort_Clear(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Appends x by handle; null becomes a zero handle.
  /// </summary>
  public void Add(VectorOfVectorOfShort x) {
    GHSwigDllWrapperPINVOKE.VectorOfVectorOfVectorOfShort_Add(swigCPtr, VectorOfVectorOfShort.getCPtr(x));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// size, empty, capacity and reserve are private and are reached through Count, IsEmpty and
  /// Capacity.
  /// </summary>
  private uint size() {
    uint ret = GHSwigDllWrapperPINVOKE.VectorOfVectorOfVectorOfShort_size(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  private bool empty() {
    bool ret = GHSwigDllWrapperPINVOKE.VectorOfVectorOfVectorOfShort_empty(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  private uint capacity() {
    uint ret = GHSwigDllWrapperPINVOKE.VectorOfVectorOfVectorOfShort_capacity(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  private void reserve(uint n) {
    GHSwigDllWrapperPINVOKE.VectorOfVectorOfVectorOfShort_reserve(swigCPtr, n);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// The initial capacity goes to native code unchecked.
  /// </summary>
  public VectorOfVectorOfVectorOfShort(int capacity) : this(GHSwigDllWrapperPINVOKE.new_VectorOfVectorOfVectorOfShort__SWIG_2(capacity), true) {
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// The wrapper owns its native data and deletes it when disposed; CopyTo relies on this.
  /// </summary>
  private VectorOfVectorOfShort getitemcopy(int index) {
    VectorOfVectorOfShort ret = new VectorOfVectorOfShort(GHSwigDllWrapperPINVOKE.VectorOfVectorOfVectorOfShort_getitemcopy(swigCPtr, index), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The wrapper does not own the pointer; disposing it just clears the handle. The indexer uses
  /// this path.
  /// </summary>
  private VectorOfVectorOfShort getitem(int index) {
    VectorOfVectorOfShort ret = new VectorOfVectorOfShort(GHSwigDllWrapperPINVOKE.VectorOfVectorOfVectorOfShort_getitem(swigCPtr, index), false);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  private void setitem(int index, VectorOfVectorOfShort val) {
    GHSwigDllWrapperPINVOKE.VectorOfVectorOfVectorOfShort_setitem(swigCPtr, index, VectorOfVectorOfShort.getCPtr(val));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Appends the elements of values; a null values is sent as a zero handle.
  /// </summary>
  public void AddRange(VectorOfVectorOfVectorOfShort values) {
    GHSwigDllWrapperPINVOKE.VectorOfVectorOfVectorOfShort_AddRange(swigCPtr, VectorOfVectorOfVectorOfShort.getCPtr(values));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Gives an owning vector, or null when the native call returns a zero pointer.
  /// </summary>
  public VectorOfVectorOfVectorOfShort GetRange(int index, int count) {
    IntPtr cPtr = GHSwigDllWrapperPINVOKE.VectorOfVectorOfVectorOfShort_GetRange(swigCPtr, index, count);
    VectorOfVectorOfVectorOfShort ret = (cPtr == IntPtr.Zero) ? null : new VectorOfVectorOfVectorOfShort(cPtr, true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public void Insert(int index, VectorOfVectorOfShort x) {
    GHSwigDllWrapperPINVOKE.VectorOfVectorOfVectorOfShort_Insert(swigCPtr, index, VectorOfVectorOfShort.getCPtr(x));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Inserts the elements of values at index; a null values is sent as a zero handle.
  /// </summary>
  public void InsertRange(int index, VectorOfVectorOfVectorOfShort values) {
    GHSwigDllWrapperPINVOKE.VectorOfVectorOfVectorOfShort_InsertRange(swigCPtr, index, VectorOfVectorOfVectorOfShort.getCPtr(values));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Removes the element at index; bounds are checked only by the native call, if at all.
  /// </summary>
  public void RemoveAt(int index) {
    GHSwigDllWrapperPINVOKE.VectorOfVectorOfVectorOfShort_RemoveAt(swigCPtr, index);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public void RemoveRange(int index, int count) {
    GHSwigDllWrapperPINVOKE.VectorOfVectorOfVectorOfShort_RemoveRange(swigCPtr, index, count);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Static factory that returns an owning vector built from value and count, or null for a zero
  /// pointer.
  /// </summary>
  public static VectorOfVectorOfVectorOfShort Repeat(VectorOfVectorOfShort value, int count) {
    IntPtr cPtr = GHSwigDllWrapperPINVOKE.VectorOfVectorOfVectorOfShort_Repeat(VectorOfVectorOfShort.getCPtr(value), count);
    VectorOfVectorOfVectorOfShort ret = (cPtr == IntPtr.Zero) ? null : new VectorOfVectorOfVectorOfShort(cPtr, true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public void Reverse() {
    GHSwigDllWrapperPINVOKE.VectorOfVectorOfVectorOfShort_Reverse__SWIG_0(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Reverses the count elements that start at index; range handling is native.
  /// </summary>
  public void Reverse(int index, int count) {
    GHSwigDllWrapperPINVOKE.VectorOfVectorOfVectorOfShort_Reverse__SWIG_1(swigCPtr, index, count);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Replaces the elements from index onward with those of values.
  /// </summary>
  public void SetRange(int index, VectorOfVectorOfVectorOfShort values) {
    GHSwigDllWrapperPINVOKE.VectorOfVectorOfVectorOfShort_SetRange(swigCPtr, index, VectorOfVectorOfVectorOfShort.getCPtr(values));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

}

