/*
 * Reads values one after another from a byte buffer, moving rd_pos_ forward, while wr_pos_ marks
 * the end of valid data. Every getter first calls canRead; when too few bytes remain, it returns
 * zero without moving. Values are decoded with BitConverter in the machine's byte order.
 */
using System;
using System.Runtime.InteropServices;

public class GameObjectStream
{
	private byte[] data_;

	private int rd_pos_;

	private int wr_pos_;

	public GameObjectStream()
	{
		data_ = new byte[128];
		rd_pos_ = 0;
		wr_pos_ = 0;
	}

	public GameObjectStream(byte[] data, int wpos)
	{
		data_ = data;
		rd_pos_ = 0;
		wr_pos_ = wpos;
	}

	/// <summary>
	/// Needs size bytes both before wr_pos_ and inside the array. For example, with rd_pos_ 8 and
	/// wr_pos_ 10, a getInt returns 0 and leaves the position, so a following getShort still reads
	/// those two bytes.
	/// </summary>
	private bool canRead(int size)
	{
		return data_ != null && rd_pos_ >= 0 && size <= wr_pos_ - rd_pos_ && size <= data_.Length - rd_pos_;
	}

	public IntPtr getIntPtr()
	{
		if (!canRead(8))
		{
			return IntPtr.Zero;
		}
		byte[] array = new byte[8];
		Array.Copy(data_, rd_pos_, array, 0, 8);
		rd_pos_ += 8;
		GCHandle gCHandle = GCHandle.Alloc(array, GCHandleType.Pinned);
		IntPtr result = new IntPtr(BitConverter.ToInt64(array, 0));
		if (gCHandle.IsAllocated)
		{
			gCHandle.Free();
		}
		return result;
	}

	public long getInt64()
	{
		if (!canRead(8))
		{
			return 0L;
		}
		long result = BitConverter.ToInt64(data_, rd_pos_);
		rd_pos_ += 8;
		return result;
	}

	public int getInt()
	{
		if (!canRead(4))
		{
			return 0;
		}
		int result = BitConverter.ToInt32(data_, rd_pos_);
		rd_pos_ += 4;
		return result;
	}

	public uint getUInt()
	{
		if (!canRead(4))
		{
			return 0u;
		}
		uint result = BitConverter.ToUInt32(data_, rd_pos_);
		rd_pos_ += 4;
		return result;
	}

	public float getFloat()
	{
		if (!canRead(4))
		{
			return 0f;
		}
		float result = BitConverter.ToSingle(data_, rd_pos_);
		rd_pos_ += 4;
		return result;
	}

	public short getShort()
	{
		if (!canRead(2))
		{
			return 0;
		}
		short result = BitConverter.ToInt16(data_, rd_pos_);
		rd_pos_ += 2;
		return result;
	}

	public ushort getUShort()
	{
		if (!canRead(2))
		{
			return 0;
		}
		ushort result = BitConverter.ToUInt16(data_, rd_pos_);
		rd_pos_ += 2;
		return result;
	}

	public char getChar()
	{
		if (!canRead(1))
		{
			return '\0';
		}
		// One raw byte widened to char, with no text decoding.
		char result = (char)data_[rd_pos_];
		rd_pos_++;
		return result;
	}

	public byte getByte()
	{
		if (!canRead(1))
		{
			return 0;
		}
		byte result = data_[rd_pos_];
		rd_pos_++;
		return result;
	}
}
