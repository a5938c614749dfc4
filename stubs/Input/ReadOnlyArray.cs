// Stand-in for UnityEngine.InputSystem.Utilities.ReadOnlyArray<T> (a read-only view of an array).
using System;

namespace UnityEngine.InputSystem.Utilities
{
    /// <summary>
    /// Views only a whole array; Unity's ReadOnlyArray also keeps a start index and length and can
    /// be enumerated, which this stub lacks.
    /// </summary>
    public struct ReadOnlyArray<TValue>
    {
        internal TValue[] m_Array;

        public ReadOnlyArray(TValue[] array)
        {
            m_Array = array;
        }

        public int Count { get { return m_Array != null ? m_Array.Length : 0; } }

        public TValue this[int index]
        {
            get
            {
                if (index < 0 || index >= Count)
                    throw new ArgumentOutOfRangeException(nameof(index));
                return m_Array[index];
            }
        }
    }
}
