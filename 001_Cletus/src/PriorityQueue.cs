/*
 * Backs the per-stream timestamp queues with an array-based binary heap. Enqueue places a new item
 * at the end and sifts it up; Dequeue moves the last item to the root and sifts it down, each in
 * logarithmic time. Items with equal priority leave in no guaranteed order.
 */
using System;

namespace Cletus
{
    /// <summary>
    /// A min-heap on CompareTo: the smallest item is at heap[0]. The array starts with 4096 slots
    /// and doubles when full.
    /// </summary>
    public class PriorityQueue<T> where T : IComparable
    {
        private T[] heap;

        public int Count { get; private set; }

        /// <summary>
        /// Capacity must be at least 1, since growth doubles the current length.
        /// </summary>
        public PriorityQueue(int capacity = 4096)
        {
            this.heap = new T[capacity];
            this.Count = 0;
        }

        // access the element without removing it from the queue.
        public T Peek(int offset)
        {
            // Only offset 0 has a defined meaning, the smallest item. Other slots are in heap
            // order, not sorted, and slots at or past Count hold default(T).
            return heap[offset];
        }

        public void Enqueue(ref T item)
        {
            if (Count == heap.Length)
                Array.Resize(ref heap, heap.Length * 2);

            int child = Count++;
            heap[child] = item;
            // The parent of slot i is (i - 1) / 2, so slot 5 compares with slot 2.
            while (child > 0 && heap[child].CompareTo(heap[(child - 1) / 2]) < 0)
            {
                Swap(ref heap[child], ref heap[(child - 1) / 2]);
                child = (child - 1) / 2;
            }
        }

        public T Dequeue()
        {
            if (Count == 0)
                throw new InvalidOperationException("The queue is empty.");

            T result = heap[0];
            heap[0] = heap[--Count];
            // Clears the vacated slot so the heap keeps no reference to a removed item.
            heap[Count] = default(T);

            for (int parent = 0; ; )
            {
                // The children of slot p are 2p + 1 and 2p + 2, so slot 1's children are 3 and 4.
                int smallest = parent, left = 2 * parent + 1, right = left + 1;
                if (left < Count && heap[left].CompareTo(heap[smallest]) < 0) smallest = left;
                if (right < Count && heap[right].CompareTo(heap[smallest]) < 0) smallest = right;
                if (smallest == parent) break;
                Swap(ref heap[parent], ref heap[smallest]);
                parent = smallest;
            }
            return result;
        }

        internal static void Swap(ref T lhs, ref T rhs)
        {
            var tmp = lhs; lhs = rhs; rhs = tmp;
        }
    }
}
