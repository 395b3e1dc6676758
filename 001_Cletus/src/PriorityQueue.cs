using System;

namespace Cletus
{
    /// <summary>
    /// A heap-backed queue with a fixed array, 4096 slots by default.
    /// </summary>
    public class PriorityQueue<T> where T : IComparable
    {
        private T[] heap;

        public int Count { get; private set; }

        public PriorityQueue(int capacity = 4096)
        {
            this.heap = new T[capacity];
            this.Count = 0;
        }

        // access the element without removing it from the queue.
        public T Peek(int offset)
        {
            return heap[offset];
        }

        internal static void Swap(ref T lhs, ref T rhs)
        {
            var tmp = lhs; lhs = rhs; rhs = tmp;
        }
    }
}
