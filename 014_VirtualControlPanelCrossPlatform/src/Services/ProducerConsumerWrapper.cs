/*
 * Funnels items from any number of producer threads into three blocking queues and hands them one
 * at a time to a consumer. Producers choose a queue through the priority argument or through the
 * express method, and every add runs under one shared mutex. Consume blocks across all three
 * queues until an item arrives or until StopConsumer cancels the shared token.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;

namespace VirtualControlPanel.CrossPlatform.Services
{
    public class ProducerConsumerWrapper<T>
    {
        /// <summary>
        /// Holds the queues in the order Express, High, Low, and Consume passes the array to
        /// TakeFromAny in that order.
        /// </summary>
        private readonly BlockingCollection<T>[] MainBC;
        private Mutex mutex;
        private CancellationTokenSource CancellationToken;

        public ProducerConsumerWrapper()
        {
            mutex = new Mutex();
            ExpressBC = new BlockingCollection<T>();
            HighBC = new BlockingCollection<T>();
            LowBC = new BlockingCollection<T>();
            MainBC = new BlockingCollection<T>[] { ExpressBC, HighBC, LowBC };
            // No timeout is set, so cancellation comes only from StopConsumer.
            CancellationToken = new CancellationTokenSource();
        }

        private BlockingCollection<T> LowBC { get; }
        private BlockingCollection<T> HighBC { get; }
        private BlockingCollection<T> ExpressBC { get; }


        public void Producer(T item)
        {
            // Priority 0 is not int.MaxValue, so a single item given without a priority goes to
            // the high queue.
            AddItem(item, 0);
        }


        public void Producer(T item, int priority)
        {
            AddItem(item, priority);
        }

        public void Producer(IEnumerable<T> items)
        {
            AddItems(items, 0);
        }

        public void Producer(IEnumerable<T> items, int priority = 0)
        {
            AddItems(items, priority);
        }

        public void ProducerExpress(T item)
        {
            AddExpressMessages(item);
        }

        private void AddItems(IEnumerable<T> items, int priority)
        {
            // The mutex is held for the whole loop, so a batch lands in the queue unbroken by
            // other producers. If enumerating the items throws, the mutex is still released.
            mutex.WaitOne();
            try
            {
                foreach (var item in items)
                {
                    if (priority != int.MaxValue)
                        HighBC.Add(item);
                    else
                        LowBC.Add(item);
                }
            }
            finally
            {
                mutex.ReleaseMutex();
            }
        }

        private void AddItem(T item, int priority)
        {
            mutex.WaitOne();
            // Only int.MaxValue sends an item to the low queue, and every other value, negative
            // ones included, goes to the high queue. For example, priority 5 goes to HighBC and
            // int.MaxValue goes to LowBC.
            if (priority != int.MaxValue)
                HighBC.Add(item);
            else
                LowBC.Add(item);
            mutex.ReleaseMutex();
        }

        private void AddExpressMessages(T item)
        {
            mutex.WaitOne();
            ExpressBC.Add(item);
            mutex.ReleaseMutex();
        }

        public T Consume()
        {
            // Blocks until any queue holds an item. After StopConsumer the call throws
            // OperationCanceledException instead of returning a value.
            BlockingCollection<T>.TakeFromAny(MainBC, out var message, CancellationToken.Token);
            return message;
        }

        public bool IsCanceled()
        {
            return CancellationToken.IsCancellationRequested;
        }

        public void StopConsumer()
        {
            // The token source is only ever set in the constructor, so once it is cancelled
            // Consume keeps throwing for the rest of this instance's life.
            CancellationToken.Cancel();
        }
    }
}
