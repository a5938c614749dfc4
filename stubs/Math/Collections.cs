// Stand-in for Unity.Collections' NativeArray and allocators (backed by a managed array).
using System;
using System.Collections;
using System.Collections.Generic;

namespace Unity.Collections
{
    public enum Allocator
    {
        Invalid = 0,
        None = 1,
        Temp = 2,
        TempJob = 3,
        Persistent = 4
    }

    public enum NativeArrayOptions
    {
        UninitializedMemory = 0,
        ClearMemory = 1
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class DeallocateOnJobCompletionAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Parameter)]
    public sealed class ReadOnlyAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Parameter)]
    public sealed class WriteOnlyAttribute : Attribute { }

    // Copies of a NativeArray share one managed buffer, as copies of a native one share memory.
    public struct NativeArray<T> : IDisposable, IEnumerable<T>, IEquatable<NativeArray<T>> where T : struct
    {
        private T[] m_Buffer;
        private Allocator m_AllocatorLabel;

        public NativeArray(int length, Allocator allocator, NativeArrayOptions options = NativeArrayOptions.ClearMemory)
        {
            if (length < 0)
                throw new ArgumentOutOfRangeException("length", "Length must be >= 0");
            if (allocator <= Allocator.None)
                throw new ArgumentException("Allocator must be Temp, TempJob or Persistent", "allocator");
            m_Buffer = new T[length];
            m_AllocatorLabel = allocator;
        }

        public NativeArray(T[] array, Allocator allocator)
        {
            if (array == null)
                throw new ArgumentNullException("array");
            if (allocator <= Allocator.None)
                throw new ArgumentException("Allocator must be Temp, TempJob or Persistent", "allocator");
            m_Buffer = (T[])array.Clone();
            m_AllocatorLabel = allocator;
        }

        public NativeArray(NativeArray<T> array, Allocator allocator)
        {
            if (array.m_Buffer == null)
                throw new ObjectDisposedException("The NativeArray has been deallocated.");
            m_Buffer = (T[])array.m_Buffer.Clone();
            m_AllocatorLabel = allocator;
        }

        public int Length { get { return m_Buffer == null ? 0 : m_Buffer.Length; } }

        public bool IsCreated { get { return m_Buffer != null; } }

        private T[] Buffer
        {
            get
            {
                if (m_Buffer == null)
                    throw new ObjectDisposedException("The NativeArray has been deallocated, it is not allowed to access it");
                return m_Buffer;
            }
        }

        public T this[int index]
        {
            get { return Buffer[index]; }
            set { Buffer[index] = value; }
        }

        public void Dispose()
        {
            if (m_Buffer == null)
                throw new ObjectDisposedException("The NativeArray is already disposed.");
            m_Buffer = null;
            m_AllocatorLabel = Allocator.Invalid;
        }

        public T[] ToArray() { return (T[])Buffer.Clone(); }

        public void CopyFrom(T[] array)
        {
            if (array == null)
                throw new ArgumentNullException("array");
            if (array.Length != Length)
                throw new ArgumentException("source and destination length must be the same");
            Array.Copy(array, Buffer, array.Length);
        }

        public void CopyFrom(NativeArray<T> array) { CopyFrom(array.Buffer); }

        public void CopyTo(T[] array)
        {
            if (array == null)
                throw new ArgumentNullException("array");
            if (array.Length != Length)
                throw new ArgumentException("source and destination length must be the same");
            Array.Copy(Buffer, array, array.Length);
        }

        public void CopyTo(NativeArray<T> array) { CopyTo(array.Buffer); }

        public static void Copy(NativeArray<T> src, NativeArray<T> dst) { Array.Copy(src.Buffer, dst.Buffer, src.Length); }
        public static void Copy(T[] src, NativeArray<T> dst) { Array.Copy(src, dst.Buffer, src.Length); }
        public static void Copy(NativeArray<T> src, T[] dst) { Array.Copy(src.Buffer, dst, src.Length); }

        public IEnumerator<T> GetEnumerator() { return ((IEnumerable<T>)Buffer).GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }

        public bool Equals(NativeArray<T> other) { return ReferenceEquals(m_Buffer, other.m_Buffer); }
        public override bool Equals(object obj) { return obj is NativeArray<T> && Equals((NativeArray<T>)obj); }
        public override int GetHashCode() { return m_Buffer == null ? 0 : m_Buffer.GetHashCode(); }

        public static bool operator ==(NativeArray<T> left, NativeArray<T> right) { return left.Equals(right); }
        public static bool operator !=(NativeArray<T> left, NativeArray<T> right) { return !left.Equals(right); }
    }
}
