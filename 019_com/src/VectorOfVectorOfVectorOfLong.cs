/*
 * Wraps a native sequence container whose elements are VectorOfVectorOfLong objects and exposes it
 * through a managed list-like API. Each instance holds a native pointer in swigCPtr and a flag,
 * swigCMemOwn, that says whether Dispose or the finalizer must delete the native object. Every
 * operation forwards to a GHSwigDllWrapperPINVOKE entry point and then checks whether that call
 * left a pending exception, which it retrieves and throws. Reads through the indexer and the
 * enumerator return non-owning element wrappers, while CopyTo and ToArray return owning copies.
 * The nested enumerator records the count when it starts and stops as soon as the count differs.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Implements both IEnumerable forms so foreach and LINQ see VectorOfVectorOfLong elements;
/// IsFixedSize and IsReadOnly report false because Add, Insert, RemoveAt and the other mutators
/// change size and contents.
/// </summary>
public class VectorOfVectorOfVectorOfLong : IDisposable, IEnumerable, IEnumerable<VectorOfVectorOfLong>
{
  /// <summary>
  /// Native pointer held in a HandleRef, which keeps this wrapper reachable until each native call
  /// that receives it returns; a zero handle marks a wrapper that has been disposed or released.
  /// </summary>
  private HandleRef swigCPtr;
  /// <summary>
  /// True when this wrapper must delete the native object on disposal; swigRelease clears it to
  /// pass that duty to its caller.
  /// </summary>
  protected bool swigCMemOwn;

  /// <summary>
  /// Adopts an existing native pointer; cMemoryOwn decides whether disposal deletes it, so pass
  /// true only for a pointer that this wrapper alone is to free.
  /// </summary>
  internal VectorOfVectorOfVectorOfLong(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// Gives the raw handle for native calls; a null wrapper becomes a zero handle instead of
  /// throwing.
  /// </summary>
  internal static HandleRef getCPtr(VectorOfVectorOfVectorOfLong obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// Moves ownership out of obj, which must own its native object or ApplicationException is
  /// thrown. The handle is saved and the flag is cleared, so the following Dispose only zeroes the
  /// handle and does not delete. The saved handle is returned to the caller, who now owns it. A
  /// null obj yields a zero handle.
  /// </summary>
  internal static HandleRef swigRelease(VectorOfVectorOfVectorOfLong obj) {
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
  /// Runs when the wrapper is collected without Dispose and frees the native object if the wrapper
  /// still owns it.
  /// </summary>
  ~VectorOfVectorOfVectorOfLong() {
    Dispose(false);
  }

  /// <summary>
  /// After an explicit release, finalization is suppressed so Dispose(false) does not run a second
  /// time.
  /// </summary>
  public void Dispose() {
    Dispose(true);
    GC.SuppressFinalize(this);
  }

  /// <summary>
  /// The first call deletes an owned native object and zeroes the handle; later calls see the zero
  /// handle and do nothing. The lock keeps two concurrent calls from both reaching the delete.
  /// </summary>
  protected virtual void Dispose(bool disposing) {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        // Non-owning wrappers skip the delete but still drop their handle below.
        if (swigCMemOwn) {
          swigCMemOwn = false;
          GHSwigDllWrapperPINVOKE.delete_VectorOfVectorOfVectorOfLong(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
    }
  }

    /// <summary>
    /// Creates an empty native vector through the parameterless constructor, then appends each
    /// item. The foreach casts every item to VectorOfVectorOfLong, so an item of another type
    /// throws InvalidCastException partway through the loop.
    /// </summary>
    public VectorOfVectorOfVectorOfLong(IEnumerable c) : this() {
      if (c == null)
        throw new ArgumentNullException("c");
      foreach (VectorOfVectorOfLong element in c) {
        this.Add(element);
      }
    }

    /// <summary>
    /// Appends the elements in enumeration order, so an empty sequence leaves an empty vector.
    /// </summary>
    public VectorOfVectorOfVectorOfLong(IEnumerable<VectorOfVectorOfLong> c) : this() {
      if (c == null)
        throw new ArgumentNullException("c");
      foreach (VectorOfVectorOfLong element in c) {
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
    /// A read returns a non-owning wrapper from getitem, so disposing it never deletes the element;
    /// a write passes the value's handle to setitem. Index bounds are left to the native call.
    /// </summary>
    public VectorOfVectorOfLong this[int index]  {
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
        // Rejects negative values and values below the current size, so reserve always receives at
        // least the element count. With 5 elements, setting 3 throws and setting 8 calls
        // reserve(8).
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
    /// The native size is unsigned and is cast to int for the managed API.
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
    /// Copies every element into array, starting at slot 0.
    /// </summary>
    public void CopyTo(VectorOfVectorOfLong[] array) {
      CopyTo(0, array, 0, this.Count);
    }

    public void CopyTo(VectorOfVectorOfLong[] array, int arrayIndex) {
      CopyTo(0, array, arrayIndex, this.Count);
    }

    /// <summary>
    /// All checks run before any copying, so a failed check leaves array untouched. Example: with
    /// Count 4, index 1 and count 3 pass because 1+3 = 4 is not above Count, while count 4 fails.
    /// Each slot receives a wrapper from getitemcopy that owns its native object.
    /// </summary>
    public void CopyTo(int index, VectorOfVectorOfLong[] array, int arrayIndex, int count) {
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
    /// The array is sized from Count, so an empty vector gives an empty array; its elements are the
    /// owning copies made by CopyTo.
    /// </summary>
    public VectorOfVectorOfLong[] ToArray() {
      VectorOfVectorOfLong[] array = new VectorOfVectorOfLong[this.Count];
      this.CopyTo(array);
      return array;
    }

    IEnumerator<VectorOfVectorOfLong> IEnumerable<VectorOfVectorOfLong>.GetEnumerator() {
      return new VectorOfVectorOfVectorOfLongEnumerator(this);
    }

    IEnumerator IEnumerable.GetEnumerator() {
      return new VectorOfVectorOfVectorOfLongEnumerator(this);
    }

    /// <summary>
    /// The public typed GetEnumerator lets foreach use the concrete enumerator directly; both
    /// interface versions return the same enumerator type.
    /// </summary>
    public VectorOfVectorOfVectorOfLongEnumerator GetEnumerator() {
      return new VectorOfVectorOfVectorOfLongEnumerator(this);
    }

    // ENUMERATOR
    public sealed class VectorOfVectorOfVectorOfLongEnumerator : System.Collections.IEnumerator, 
      System.Collections.Generic.IEnumerator<VectorOfVectorOfLong> {
      /// <summary>
      /// collectionRef is the vector being walked; currentSize is its Count when enumeration began,
      /// and modification is detected against it.
      /// </summary>
      private VectorOfVectorOfVectorOfLong collectionRef;
      private int currentIndex;
      private object currentObject;
      private int currentSize;

      /// <summary>
      /// Starts before the first element, at index -1, and records the starting Count.
      /// </summary>
      public VectorOfVectorOfVectorOfLongEnumerator(VectorOfVectorOfVectorOfLong collection) {
        collectionRef = collection;
        currentIndex = -1;
        currentObject = null;
        currentSize = collectionRef.Count;
      }

      // Type-safe iterator Current
      public VectorOfVectorOfLong Current {
        // Throws before the first MoveNext, past the end, and after a failed MoveNext, because
        // that failure sets currentObject to null.
        get {
          if (currentIndex == -1)
            throw new InvalidOperationException("Enumeration not started.");
          if (currentIndex > currentSize - 1)
            throw new InvalidOperationException("Enumeration finished.");
          if (currentObject == null)
            throw new InvalidOperationException("Collection modified.");
          return (VectorOfVectorOfLong)currentObject;
        }
      }

      // Type-unsafe IEnumerator.Current
      object IEnumerator.Current {
        get {
          return Current;
        }
      }

      /// <summary>
      /// Advances only while a next index exists and Count still equals the starting count.
      /// Example: with 3 elements, three calls return true for indexes 0, 1 and 2, and the fourth
      /// returns false. If an Add has raised Count to 4, the next call returns false at once.
      /// </summary>
      public bool MoveNext() {
        int size = collectionRef.Count;
        bool moveOkay = (currentIndex+1 < size) && (size == currentSize);
        if (moveOkay) {
          currentIndex++;
          // Fetches through the indexer, so each element is a non-owning wrapper.
          currentObject = collectionRef[currentIndex];
        } else {
          currentObject = null;
        }
        return moveOkay;
      }

      /// <summary>
      /// Rewinds first, so after a count change the enumerator is back at the start even though it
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
      /// Only resets the position; the collection itself is left alone.
      /// </summary>
      public void Dispose() {
        currentIndex = -1;
        currentObject = null;
      }
    }

  /// <summary>
  /// Creates a new, empty native vector that this wrapper owns.
  /// </summary>
  public VectorOfVectorOfVectorOfLong() : this(GHSwigDllWrapperPINVOKE.new_VectorOfVectorOfVectorOfLong__SWIG_0(), true) {
    // Each native call is followed by this check: if the call left a pending exception, that
    // exception is retrieved and thrown here.
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Copy constructor that passes other's handle, so a null other becomes a zero handle; the result
  /// owns its new native object.
  /// </summary>
  public VectorOfVectorOfVectorOfLong(VectorOfVectorOfVectorOfLong other) : this(GHSwigDllWrapperPINVOKE.new_VectorOfVectorOfVectorOfLong__SWIG_1(VectorOfVectorOfVectorOfLong.getCPtr(other)), true) {
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public void Clear() {
    GHSwigDllWrapperPINVOKE.VectorOfVectorOfVectorOfLong_Clear(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Appends x's handle; a null x is passed as a zero handle.
  /// </summary>
  public void Add(VectorOfVectorOfLong x) {
    GHSwigDllWrapperPINVOKE.VectorOfVectorOfVectorOfLong_Add(swigCPtr, VectorOfVectorOfLong.getCPtr(x));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// The private helpers size, empty, capacity and reserve back Count, IsEmpty and Capacity.
  /// </summary>
  private uint size() {
    uint ret = GHSwigDllWrapperPINVOKE.VectorOfVectorOfVectorOfLong_size(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  private bool empty() {
    bool ret = GHSwigDllWrapperPINVOKE.VectorOfVectorOfVectorOfLong_empty(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  private uint capacity() {
    uint ret = GHSwigDllWrapperPINVOKE.VectorOfVectorOfVectorOfLong_capacity(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  private void reserve(uint n) {
    GHSwigDllWrapperPINVOKE.VectorOfVectorOfVectorOfLong_reserve(swigCPtr, n);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Passes capacity straight to native code; no managed range check is made.
  /// </summary>
  public VectorOfVectorOfVectorOfLong(int capacity) : this(GHSwigDllWrapperPINVOKE.new_VectorOfVectorOfVectorOfLong__SWIG_2(capacity), true) {
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Returns an owning wrapper that deletes its native data when disposed; CopyTo uses it.
  /// </summary>
  private VectorOfVectorOfLong getitemcopy(int index) {
    VectorOfVectorOfLong ret = new VectorOfVectorOfLong(GHSwigDllWrapperPINVOKE.VectorOfVectorOfVectorOfLong_getitemcopy(swigCPtr, index), true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Returns a non-owning wrapper; disposing it only drops the handle. The indexer and the
  /// enumerator use it.
  /// </summary>
  private VectorOfVectorOfLong getitem(int index) {
    VectorOfVectorOfLong ret = new VectorOfVectorOfLong(GHSwigDllWrapperPINVOKE.VectorOfVectorOfVectorOfLong_getitem(swigCPtr, index), false);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  private void setitem(int index, VectorOfVectorOfLong val) {
    GHSwigDllWrapperPINVOKE.VectorOfVectorOfVectorOfLong_setitem(swigCPtr, index, VectorOfVectorOfLong.getCPtr(val));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Appends the elements of values; a null values is passed as a zero handle.
  /// </summary>
  public void AddRange(VectorOfVectorOfVectorOfLong values) {
    GHSwigDllWrapperPINVOKE.VectorOfVectorOfVectorOfLong_AddRange(swigCPtr, VectorOfVectorOfVectorOfLong.getCPtr(values));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Returns a new owning vector, or null when the native call gives back a zero pointer.
  /// </summary>
  public VectorOfVectorOfVectorOfLong GetRange(int index, int count) {
    IntPtr cPtr = GHSwigDllWrapperPINVOKE.VectorOfVectorOfVectorOfLong_GetRange(swigCPtr, index, count);
    VectorOfVectorOfVectorOfLong ret = (cPtr == IntPtr.Zero) ? null : new VectorOfVectorOfVectorOfLong(cPtr, true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public void Insert(int index, VectorOfVectorOfLong x) {
    GHSwigDllWrapperPINVOKE.VectorOfVectorOfVectorOfLong_Insert(swigCPtr, index, VectorOfVectorOfLong.getCPtr(x));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public void InsertRange(int index, VectorOfVectorOfVectorOfLong values) {
    GHSwigDllWrapperPINVOKE.VectorOfVectorOfVectorOfLong_InsertRange(swigCPtr, index, VectorOfVectorOfVectorOfLong.getCPtr(values));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public void RemoveAt(int index) {
    GHSwigDllWrapperPINVOKE.VectorOfVectorOfVectorOfLong_RemoveAt(swigCPtr, index);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public void RemoveRange(int index, int count) {
    GHSwigDllWrapperPINVOKE.VectorOfVectorOfVectorOfLong_RemoveRange(swigCPtr, index, count);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Static factory that builds an owning vector from value and count, or returns null when the
  /// native call gives back a zero pointer.
  /// </summary>
  public static VectorOfVectorOfVectorOfLong Repeat(VectorOfVectorOfLong value, int count) {
    IntPtr cPtr = GHSwigDllWrapperPINVOKE.VectorOfVectorOfVectorOfLong_Repeat(VectorOfVectorOfLong.getCPtr(value), count);
    VectorOfVectorOfVectorOfLong ret = (cPtr == IntPtr.Zero) ? null : new VectorOfVectorOfVectorOfLong(cPtr, true);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public void Reverse() {
    GHSwigDllWrapperPINVOKE.VectorOfVectorOfVectorOfLong_Reverse__SWIG_0(swigCPtr);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Reverses count elements starting at index; range checks are left to the native call.
  /// </summary>
  public void Reverse(int index, int count) {
    GHSwigDllWrapperPINVOKE.VectorOfVectorOfVectorOfLong_Reverse__SWIG_1(swigCPtr, index, count);
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Overwrites the elements from index onward with those of values.
  /// </summary>
  public void SetRange(int index, VectorOfVectorOfVectorOfLong values) {
    GHSwigDllWrapperPINVOKE.VectorOfVectorOfVectorOfLong_SetRange(swigCPtr, index, VectorOfVectorOfVectorOfLong.getCPtr(values));
    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

}

