using System;
using System.Text;

/// <summary>
/// A byte buffer with a read and a write position, for one network packet. Numbers are read in the
/// machine's byte order through BitConverter, as GameObjectStream and the frame header are; a string
/// is a uint16 byte count followed by that many UTF-8 bytes.
/// </summary>
public class StreamBuffer
{
    public byte[] m_lstBuffer;
    public int ReadIndex;
    public int WriteIndex;

    public StreamBuffer(int capacity)
    {
        m_lstBuffer = new byte[capacity];
    }

    /// <summary>
    /// Wraps the first size bytes of data without copying them.
    /// </summary>
    public StreamBuffer(byte[] data, int size)
    {
        m_lstBuffer = data;
        WriteIndex = size;
    }

    public void ResetBuffer()
    {
        ReadIndex = 0;
        WriteIndex = 0;
    }

    /// <summary>
    /// Marks count more bytes of m_lstBuffer as written, after a socket filled them in place.
    /// </summary>
    public void Write(int count)
    {
        WriteIndex += count;
    }

    public byte[] Read(int size)
    {
        byte[] data = new byte[size];
        Array.Copy(m_lstBuffer, Take(size), data, 0, size);
        return data;
    }

    public byte ReadByte()
    {
        return m_lstBuffer[Take(1)];
    }

    public ushort ReadUInt16()
    {
        return BitConverter.ToUInt16(m_lstBuffer, Take(2));
    }

    public int ReadInt32()
    {
        return BitConverter.ToInt32(m_lstBuffer, Take(4));
    }

    public uint ReadUInt32()
    {
        return BitConverter.ToUInt32(m_lstBuffer, Take(4));
    }

    public long ReadInt64()
    {
        return BitConverter.ToInt64(m_lstBuffer, Take(8));
    }

    public float ReadFloat()
    {
        return BitConverter.ToSingle(m_lstBuffer, Take(4));
    }

    public string ReadStr()
    {
        int size = ReadUInt16();
        return Encoding.UTF8.GetString(m_lstBuffer, Take(size), size);
    }

    /// <summary>
    /// Returns the read position and moves it size bytes on; reading past WriteIndex throws.
    /// </summary>
    private int Take(int size)
    {
        if (ReadIndex + size > WriteIndex)
        {
            throw new IndexOutOfRangeException("StreamBuffer: read past the written bytes");
        }
        int at = ReadIndex;
        ReadIndex += size;
        return at;
    }
}
