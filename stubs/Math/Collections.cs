// Stand-in for Unity.Collections' NativeArray and allocators (backed by a managed array).
using System;
using System.Collections;
using System.Collections.Generic;

namespace Unity.Collections
{
    /// <summary>
    /// Backs NativeArray with a managed array. The allocator argument is only checked and never
    /// kept. Dispose clears the buffer only in the copy it is called on, so other copies can still
    /// read and write the array. In Unity, safety checks invalidate every copy.
    /// </summary>
    public enum Allocator
    {
        None = 1,
        Temp = 2,
        TempJob = 3,
        Persistent = 4
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class DeallocateOnJobCompletionAttribute : Attribute { }

    // Copies of a NativeArray share one managed buffer, as copies of a native one share memory.
    public struct NativeArray<T> : IDisposable, IEnumerable<T>, IEquatable<NativeArray<T>> where T : struct
    {
        private T[] m_Buffer;

        public NativeArray(int length, Allocator allocator)
        {
            if (length < 0)
                throw new ArgumentOutOfRangeException("length", "Length must be >= 0");
            if (allocator <= Allocator.None)
                throw new ArgumentException("Allocator must be Temp, TempJob or Persistent", "allocator");
            m_Buffer = new T[length];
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
        }

        public IEnumerator<T> GetEnumerator() { return ((IEnumerable<T>)Buffer).GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }

        public bool Equals(NativeArray<T> other) { return ReferenceEquals(m_Buffer, other.m_Buffer); }
        public override bool Equals(object obj) { return obj is NativeArray<T> && Equals((NativeArray<T>)obj); }
        public override int GetHashCode() { return m_Buffer == null ? 0 : m_Buffer.GetHashCode(); }
    }
}
