/*
 * Turns handle enumeration run by a producer on a thread-pool thread into a lazy sequence, passing
 * each handle through a blocking collection until the producer marks it complete.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;

public static partial class HandleStreams
{
    public static IEnumerable<nint> EnumerateChildHandles(nint parent)
    {
        var producer = new PipeProducer();
        producer.Parent = parent;
        // Capacity 1 makes the producer wait until each handle is taken before adding the next.
        producer.Items = new BlockingCollection<nint>(1);

        // The collection is disposed when enumeration finishes or the caller stops early.
        using (producer.Items)
        {
            ThreadPool.QueueUserWorkItem(producer.Run);

            foreach (var handle in producer.Items.GetConsumingEnumerable())
            {
                yield return handle;
            }
        }
    }

    public static IEnumerable<nint> EnumerateHandles()
    {
        var producer = new PipeProducerAlt();
        producer.Items = new BlockingCollection<nint>(1);

        using (producer.Items)
        {
            ThreadPool.QueueUserWorkItem(producer.Run);

            foreach (var handle in producer.Items.GetConsumingEnumerable())
            {
                yield return handle;
            }
        }
    }
}
