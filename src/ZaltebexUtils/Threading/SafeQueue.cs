/*
 * Items are added and removed under a lock on the inner queue. Enqueue wakes one thread waiting in
 * Dequeue, and Dequeue blocks for as long as the queue is empty.
 */
using System.Collections.Generic;
using System.Threading;

namespace ZaltebexUtils.Threading
{
    /// <summary>
    /// A thread-safe queue whose Dequeue waits while the queue is empty.
    /// </summary>
    public class SafeQueue<T>
    {
        private Queue<T> _queue = new Queue<T>();

        public int Size
        {
            get { lock (_queue) return _queue.Count; }
        }

        public void Enqueue(T item)
        {
            lock (_queue)
            {
                _queue.Enqueue(item);
                Monitor.Pulse(_queue);
            }
        }

        public T Dequeue()
        {
            lock (_queue)
            {
                // A loop rather than an if, so a woken thread checks again in case another
                // consumer took the item first.
                while (_queue.Count == 0)
                    Monitor.Wait(_queue);
                return _queue.Dequeue();
            }
        }
    }
}
