using System.Collections.Generic;

/// <summary>
/// A first-in first-out queue that the socket callbacks and the update loop share, so every call
/// takes the same lock.
/// </summary>
public class NetQueue<T>
{
    private readonly Queue<T> m_queue;

    public NetQueue(int capacity)
    {
        m_queue = new Queue<T>(capacity);
    }

    public int Size
    {
        get { lock (m_queue) { return m_queue.Count; } }
    }

    public bool Empty()
    {
        return Size == 0;
    }

    public void Clear()
    {
        lock (m_queue) { m_queue.Clear(); }
    }

    public void Enqueue(T item)
    {
        lock (m_queue) { m_queue.Enqueue(item); }
    }

    public bool Dequeue(out T item)
    {
        lock (m_queue) { return m_queue.TryDequeue(out item); }
    }
}
