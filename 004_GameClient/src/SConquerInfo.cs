/*
 * Conquest state with 4-byte-packed sequential layout; peak_info_ and my_retrospect_ hold raw
 * native pointers.
 */
using System;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public class SConquerInfo
{
	public long token_;

	public byte stage_;

	public IntPtr peak_info_;

	public IntPtr my_retrospect_;

	public byte joined_;

	public int conqueror_count_;

	public byte round_;
}
