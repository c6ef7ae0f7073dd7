namespace VirtualControlPanel.DeviceAccess.ProducerConsumer;

using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Threading;
using System.Linq;

/// <summary>
/// Holds task entries in three queues keyed by task id. Consume serves the express queue first,
/// then the high-priority queue, then the original queue. Producers and FilteredBy serialize on one
/// mutex; Consume does not take it.
/// </summary>
public class ProducerConsumerCore<T> where T : IPCObject
{
    #region Field

    /// <summary>
    /// Filled only by ProducerExpress. FilteredBy never removes entries from this queue.
    /// </summary>
    private readonly BlockingCollection<KeyValuePair<Guid, IEnumerable<T>>> blockingCollectionHandlerMachineQ2;

    private readonly BlockingCollection<KeyValuePair<Guid, IEnumerable<T>>> blockingCollectionHigherPriorityQ1;

    private readonly BlockingCollection<KeyValuePair<Guid, IEnumerable<T>>> blockingCollectionOriginalPriorityQ0;

    private BlockingCollection<KeyValuePair<Guid, IEnumerable<T>>>[] m_BlockingCollections;

    /// <summary>
    /// A Mutex is owned by a thread, so ReleaseMutex must run on the same thread that called
    /// WaitOne.
    /// </summary>
    private Mutex m_Mutex;

    private CancellationTokenSource m_CancellationTokenSource;

    #endregion Field


    #region Constructor

    /// <summary>
    /// Initializes a new instance of the <see cref="ProducerConsumerCore{T}"/> class.
    /// Default: Unbounded capacity.
    /// </summary>
    public ProducerConsumerCore()
    {
        this.m_Mutex = new Mutex();

        this.blockingCollectionOriginalPriorityQ0 = new BlockingCollection<KeyValuePair<Guid, IEnumerable<T>>>();

        this.blockingCollectionHigherPriorityQ1 = new BlockingCollection<KeyValuePair<Guid, IEnumerable<T>>>();

        this.blockingCollectionHandlerMachineQ2 = new BlockingCollection<KeyValuePair<Guid, IEnumerable<T>>>();

        // TakeFromAny checks the collections in array order, so this order sets the priority: Q2
        // before Q1 before Q0. Reordering the array changes which waiting task is served first.
        this.m_BlockingCollections = new[] { this.HandlerQ2, this.HighPriorityQ1, this.OriginalQ0 };

        // No timeout is set, so cancellation comes only from StopConsumer.
        this.m_CancellationTokenSource = new CancellationTokenSource();
    }

    #endregion Constructor

    #region Property

    /// <summary>
    /// Gets the original blocking collection.
    /// </summary>
    /// <value>
    /// The original blocking collection.
    /// </value>
    private BlockingCollection<KeyValuePair<Guid, IEnumerable<T>>> OriginalQ0 => this.blockingCollectionOriginalPriorityQ0;

    /// <summary>
    /// Gets the high priority blocking collection.
    /// </summary>
    /// <value>
    /// The high priority blocking collection.
    /// </value>
    private BlockingCollection<KeyValuePair<Guid, IEnumerable<T>>> HighPriorityQ1 => this.blockingCollectionHigherPriorityQ1;

    /// <summary>
    /// Gets the handler blocking collection.
    /// </summary>
    /// <value>
    /// The handler blocking collection.
    /// </value>
    private BlockingCollection<KeyValuePair<Guid, IEnumerable<T>>> HandlerQ2 => this.blockingCollectionHandlerMachineQ2;

    #endregion Property

    #region Method

    /// <summary>
    /// Delete tasks of handler by key in the original and high priority queues.
    /// </summary>
    /// <param name="key">The key.</param>
    public void FilteredBy(Guid key)
    {
        this.m_Mutex.WaitOne();

        var temporaryStorage = new List<KeyValuePair<Guid, IEnumerable<T>>>();

        // 删掉该任务Q0
        {
            // The count is taken once, so at most that many entries are taken. Entries re-added
            // below are not scanned a second time.
            var queueCount = this.OriginalQ0.Count;

            for (int i = 0; i < queueCount; i++)
            {
                if (!this.OriginalQ0.TryTake(out var item)) { break; }
                // 取出不是目标任务的
                if (item.Key != key)
                {
                    temporaryStorage.Add(item);
                }
            }
        }

        // 恢复正常任务
        foreach (var item in temporaryStorage) { this.OriginalQ0.Add(item); }

        // Must be cleared here, or the kept Q0 entries would be copied into Q1 as well.
        temporaryStorage.Clear();

        // 删掉该任务服务机Q1
        {
            var queueCount = this.HighPriorityQ1.Count;

            for (int i = 0; i < queueCount; i++)
            {
                if (!this.HighPriorityQ1.TryTake(out var item)) { break; }
                // 取出不是目标任务的
                if (item.Key != key)
                {
                    temporaryStorage.Add(item);
                }
            }
        }

        // 恢复正常任务
        foreach (var item in temporaryStorage) { this.HighPriorityQ1.Add(item); }

        this.m_Mutex.ReleaseMutex();
    }

    /// <summary>
    /// 生产者.
    /// </summary>
    /// <param name="message">message.</param>
    public void Producer(KeyValuePair<Guid, T> message)
    {
        // A single message is wrapped in a one-element list, so it is queued as a task entry under
        // its key.
        var feed = new KeyValuePair<Guid, IEnumerable<T>>(message.Key,
            new List<T>() { message.Value });

        this.Producer(feed);
    }

    /// <summary>
    /// Producer Express
    /// </summary>
    /// <param name="message">message.</param>
    public void ProducerExpress(KeyValuePair<Guid, T> message)
    {
        var feed = new KeyValuePair<Guid, IEnumerable<T>>(message.Key,
            new List<T>() { message.Value });

        this.ProducerExpress(feed);
    }

    /// <summary>
    /// Producer.
    /// </summary>
    /// <param name="messages">messages.</param>
    public void Producer(KeyValuePair<Guid, IEnumerable<T>> messages)
    {
        this.m_Mutex.WaitOne();

        var high = new List<T>();
        var original = new List<T>();

        foreach (var message in messages.Value)
        {
            // A priority of int.MaxValue marks a normal message for Q0, and any other value goes
            // to Q1. One task can therefore be split across both queues under the same key.
            if (message.GetPriority() != int.MaxValue)
            {
                high.Add(message);
            }
            else
            {
                original.Add(message);
            }
        }

        // Empty halves are not queued, so an empty message list adds nothing.
        if (high.Any()) { this.HighPriorityQ1.Add(new KeyValuePair<Guid, IEnumerable<T>>(messages.Key, high)); }

        if (original.Any()) { this.OriginalQ0.Add(new KeyValuePair<Guid, IEnumerable<T>>(messages.Key, original)); }

        this.m_Mutex.ReleaseMutex();
    }

    /// <summary>
    /// Producer Express
    /// </summary>
    /// <param name="messages">messages.</param>
    private void ProducerExpress(KeyValuePair<Guid, IEnumerable<T>> messages)
    {
        this.m_Mutex.WaitOne();

        // Copying fixes the contents at enqueue time, so later changes to the caller's sequence
        // don't reach the queued entry.
        var queue = new List<T>(messages.Value);

        if (queue.Any()) { this.HandlerQ2.Add(new KeyValuePair<Guid, IEnumerable<T>>(messages.Key, queue)); }

        this.m_Mutex.ReleaseMutex();
    }

    /// <summary>
    /// Consumer.
    /// </summary>
    /// <returns>task.</returns>
    public KeyValuePair<Guid, IEnumerable<T>> Consume()
    {
        // Blocks until some queue has an entry or the token is cancelled; cancellation surfaces as
        // OperationCanceledException.
        BlockingCollection<KeyValuePair<Guid, IEnumerable<T>>>.TakeFromAny(this.m_BlockingCollections,
            out KeyValuePair<Guid, IEnumerable<T>> task, this.m_CancellationTokenSource.Token);
        return task;
    }

    /// <summary>
    /// Determines whether the instance is cancel.
    /// </summary>
    /// <returns>
    ///   <c>true</c> if [is cancelled]; otherwise, <c>false</c>.
    /// </returns>
    public bool IsCanceled()
    {
        return this.m_CancellationTokenSource.IsCancellationRequested;
    }

    /// <summary>
    /// Stops the consumer.
    /// </summary>
    public void StopConsumer()
    {
        // Wakes a Consume call blocked on the token. From then on, IsCanceled returns true and
        // every later Consume throws.
        this.m_CancellationTokenSource.Cancel();
    }

    #endregion Method
}
